/*
 * Static helpers that feed a multi-parameter QC trend control and style the QC menu buttons.
 * RefreshGraph first clears the control, then loads the display parameters and a batch model from
 * the QC management service. It sends LJ and XB batches through RefreshMutiQCGraph. That method
 * walks the sorted set of test times and builds, per date, the header info (GetOneqcInfo) and one
 * value per shown parameter and channel (GetDisplayParams, GetOneqcValue). It then adds one series
 * per display name with its target and limits (GetTargetLimitNode), marks new bottles and calls
 * Render last. GetPreValues reads the control's computed pre-values back, using the same display
 * names, so it depends on the graph having been filled this way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;
using System.Drawing;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.ClientCommonTypes;
using System.Windows.Forms;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 质控图帮助类，生成分布图及左侧菜单项
    /// </summary>
    public class QCGraphHelper
    {
        /// <summary>
        /// One font instance is created when the type initializes, and every menu item styled by
        /// InitMenuStyle is given that same instance.
        /// </summary>
        private static Font menuFont = LabXpertThemeManager.GetLanguageFont(9f, FontStyle.Bold, GraphicsUnit.Point);

        #region 多参数图
        /// <summary>
        /// 加载多参数图多语言
        /// </summary>
        /// <param name="multiQCTrend"></param>
        public static void LoadMultiLang(MultiQCTrendCtrl2D multiQCTrend)
        {
            // Each navigation caption of the control is filled from a resource key. Calling this
            // again re-reads the keys, so the captions follow the current language.
            multiQCTrend.QCNavigation.CV = ResManager.GetStrOrId("IDS_CV");
            multiQCTrend.QCNavigation.LowerLimit = ResManager.GetStrOrId("IDS_SET_LOWER_LIMIT");
            multiQCTrend.QCNavigation.Mean = ResManager.GetStrOrId("IDS_LJ_QC_Mean");
            multiQCTrend.QCNavigation.Parameter = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            multiQCTrend.QCNavigation.SD = ResManager.GetStrOrId("IDS_LJ_QC_SD");
            multiQCTrend.QCNavigation.TargetValue = ResManager.GetStrOrId("IDS_QC_REFERENCE");
            multiQCTrend.QCNavigation.UpperLimit = ResManager.GetStrOrId("IDS_SET_UPPER_LIMIT");
        }

        #endregion

        #region 左侧菜单按钮初始化

        /// <summary>
        /// 初始化左侧菜单按钮样式
        /// </summary>
        /// <param name="item"></param>
        /// <param name="menuType"></param>
        public static void InitMenuStyle(CommandMenuItem item, QCPanelBase.QCMenuType menuType)
        {
            // These style settings are applied to every item whatever its menu type, before the
            // switch picks the type-specific parts.
            item.Font = menuFont;
            item.BackColor = System.Drawing.Color.Transparent;
            item.CheckedForeColor = System.Drawing.Color.White;
            item.ForeColor = System.Drawing.Color.White;
            item.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            item.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            item.UnCheckedForeColor = System.Drawing.Color.White;
            item.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            // The height is fixed at 58 here, so it overrides any height the item had from a
            // designer.
            item.Height = 58;
            // The switch sets the control Name and the five state images (available, float, focus,
            // invalid, press). A menu type not listed below keeps the common style but leaves Name
            // and the images unchanged.
            switch (menuType)
            {
                case QCPanelBase.QCMenuType.Delete:
                    item.Name = "lxmDelete";
                    item.AvaiableImg = Properties.Resources.Delete_Available;
                    item.FloatImg = Properties.Resources.Delete_Float;
                    item.FocusImg = Properties.Resources.Delete_Focus;
                    item.InvalidImg = Properties.Resources.Delete_Invalid;
                    item.PressImg = Properties.Resources.Delete_Press;
                    break;
                case QCPanelBase.QCMenuType.NewBottle:
                    item.Name = "lxmNewBottle";
                    item.AvaiableImg = Properties.Resources.NewBottleAvailable;
                    item.FloatImg = Properties.Resources.NewBottleFloat;
                    item.FocusImg = Properties.Resources.NewBottleFocus;
                    item.InvalidImg = Properties.Resources.NewBottleInvalid;
                    item.PressImg = Properties.Resources.NewBottlePress;
                    break;
                case QCPanelBase.QCMenuType.CalPrevalue:
                    item.Name = "lxmCalPrevalue";
                    item.AvaiableImg = Properties.Resources.CalculatePreValueAvailable;
                    item.FloatImg = Properties.Resources.CalculatePreValueFloat;
                    item.FocusImg = Properties.Resources.CalculatePreValueFocus;
                    item.InvalidImg = Properties.Resources.CalculatePreValueInvalid;
                    item.PressImg = Properties.Resources.CalculatePreValuePress;
                    break;
                case QCPanelBase.QCMenuType.SavePrevalue:
                    item.Name = "lxmSavePrevalue";
                    item.AvaiableImg = Properties.Resources.SavePreValueAvailable;
                    item.FloatImg = Properties.Resources.SavePreValueFloat;
                    item.FocusImg = Properties.Resources.SavePreValueFocus;
                    item.InvalidImg = Properties.Resources.SavePreValueInvalid;
                    item.PressImg = Properties.Resources.SavePreValuePress;
                    break;
                case QCPanelBase.QCMenuType.LoseControl:
                    item.Name = "lxmLoseControl";
                    item.AvaiableImg = Properties.Resources.LoseControlAvailable;
                    item.FloatImg = Properties.Resources.LoseControlFloat;
                    item.FocusImg = Properties.Resources.LoseControlFocus;
                    item.InvalidImg = Properties.Resources.LoseControlInvalid;
                    item.PressImg = Properties.Resources.LoseControlPress;
                    break;
                case QCPanelBase.QCMenuType.Print:
                    item.Name = "lxmPrint";
                    item.AvaiableImg = Properties.Resources.Print_Available;
                    item.FloatImg = Properties.Resources.Print_Float;
                    item.FocusImg = Properties.Resources.Print_Focus;
                    item.InvalidImg = Properties.Resources.Print_Invalid;
                    item.PressImg = Properties.Resources.Print_Press;
                    break;
                case QCPanelBase.QCMenuType.Preview:
                    item.Name = "lxmPreview";
                    item.AvaiableImg = Properties.Resources.PrintPreview_Available;
                    item.FloatImg = Properties.Resources.PrintPreview_Float;
                    item.FocusImg = Properties.Resources.PrintPreview_Focus;
                    item.InvalidImg = Properties.Resources.PrintPreview_Invalid;
                    item.PressImg = Properties.Resources.PrintPreview_Press;
                    break;
                case QCPanelBase.QCMenuType.Communicate:
                    item.Name = "lxmCommunicate";
                    item.AvaiableImg = Properties.Resources.Communication_Available;
                    item.FloatImg = Properties.Resources.Communication_Float;
                    item.FocusImg = Properties.Resources.Communication_Focus;
                    item.InvalidImg = Properties.Resources.Communication_Invalid;
                    item.PressImg = Properties.Resources.Communication_Press;
                    break;
                case QCPanelBase.QCMenuType.Export:
                    item.Name = "lxmExport";
                    item.AvaiableImg = Properties.Resources.Export_Available;
                    item.FloatImg = Properties.Resources.Export_Float;
                    item.FocusImg = Properties.Resources.Export_Focus;
                    item.InvalidImg = Properties.Resources.Export_Invalid;
                    item.PressImg = Properties.Resources.Export_Press;
                    break;
                case QCPanelBase.QCMenuType.HCPExport:
                    item.Name = "lxmHcpExport";
                    item.AvaiableImg = Properties.Resources.HCP_DataExport_Available;
                    item.FloatImg = Properties.Resources.HCP_DataExport_Float;
                    item.FocusImg = Properties.Resources.HCP_DataExport_Focus;
                    item.InvalidImg = Properties.Resources.HCP_DataExport_Invalid;
                    item.PressImg = Properties.Resources.HCP_DataExport_Press;
                    break;
                case QCPanelBase.QCMenuType.Recover:
                    item.Name = "lxmRecover";
                    item.AvaiableImg = Properties.Resources.Revert_Available;
                    item.FloatImg = Properties.Resources.Revert_Float;
                    item.FocusImg = Properties.Resources.Revert_Focus;
                    item.InvalidImg = Properties.Resources.Revert_Invalid;
                    item.PressImg = Properties.Resources.Revert_Press;
                    break;
                case QCPanelBase.QCMenuType.Save:
                    item.Name = "lxmSave";
                    item.AvaiableImg = Properties.Resources.Save_Available;
                    item.FloatImg = Properties.Resources.Save_Float;
                    item.FocusImg = Properties.Resources.Save_Focus;
                    item.InvalidImg = Properties.Resources.Save_Invalid;
                    item.PressImg = Properties.Resources.Save_Press;
                    break;
                case QCPanelBase.QCMenuType.ReadFile:
                    item.Name = "lxmReadFile";
                    item.AvaiableImg = Properties.Resources.ReadFile_Available;
                    item.FloatImg = Properties.Resources.ReadFile_Float;
                    item.FocusImg = Properties.Resources.ReadFile_Focus;
                    item.InvalidImg = Properties.Resources.ReadFile_Invalid;
                    item.PressImg = Properties.Resources.ReadFile_Press;
                    break;
                case QCPanelBase.QCMenuType.Copy:
                    item.Name = "lxmCopySet";
                    item.AvaiableImg = Properties.Resources.Copy_Available;
                    item.FloatImg = Properties.Resources.Copy_Float;
                    item.FocusImg = Properties.Resources.Copy_Focus;
                    item.InvalidImg = Properties.Resources.Copy_Invalid;
                    item.PressImg = Properties.Resources.Copy_Press;
                    break;
                case QCPanelBase.QCMenuType.OnLineReadFile:
                    item.Name = "lxmOnLineReadFile";
                    item.AvaiableImg = Properties.Resources.OnlineImport_Available;
                    item.FloatImg = Properties.Resources.OnlineImport_Float;
                    item.FocusImg = Properties.Resources.OnlineImport_Focus;
                    item.InvalidImg = Properties.Resources.OnlineImport__Invalid;
                    item.PressImg = Properties.Resources.OnlineImport_Press;
                    break;
                case QCPanelBase.QCMenuType.GetPreValue:
                    item.Name = "lxmGetPreValue";
                    item.AvaiableImg = Properties.Resources.GetPreValue_Available;
                    item.FloatImg = Properties.Resources.GetPreValue_Float;
                    item.FocusImg = Properties.Resources.GetPreValue_Focus;
                    item.InvalidImg = Properties.Resources.GetPreValue_Invalid;
                    item.PressImg = Properties.Resources.GetPreValue_Press;
                    break;
                case QCPanelBase.QCMenuType.EditDot:
                    item.Name = "lxmEditDot";
                    item.AvaiableImg = Properties.Resources.EditingDots_Available;
                    item.FloatImg = Properties.Resources.EditingDots_Float;
                    item.FocusImg = Properties.Resources.EditingDots_Focus;
                    item.InvalidImg = Properties.Resources.EditingDots_Invalid;
                    item.PressImg = Properties.Resources.EditingDots_Press;
                    break;
                case QCPanelBase.QCMenuType.EndEditDot:
                    // EndEditDot is given the same Name as EditDot, so only the images tell the
                    // two states apart.
                    item.Name = "lxmEditDot";
                    item.AvaiableImg = Properties.Resources.ExitEditor_Available;
                    item.FloatImg = Properties.Resources.ExitEditor_Float;
                    item.FocusImg = Properties.Resources.ExitEditor_Focus;
                    item.InvalidImg = Properties.Resources.ExitEditor_Invalid;
                    item.PressImg = Properties.Resources.ExitEditor_Press;
                    break;
                case QCPanelBase.QCMenuType.SyncQCSet:
                    item.Name = "lxmSyncQCSet";
                    item.AvaiableImg = Properties.Resources.QCSync_Available;
                    item.FloatImg = Properties.Resources.QCSync_Float;
                    item.FocusImg = Properties.Resources.QCSync_Focus;
                    item.InvalidImg = Properties.Resources.QCSync_Invalid;
                    item.PressImg = Properties.Resources.QCSync_Press;
                    break;
                case QCPanelBase.QCMenuType.ParamDisplay:
                    item.Name = "lxmParamDisplaySet";
                    item.AvaiableImg = Properties.Resources.QCParamSetAvailable;
                    item.FloatImg = Properties.Resources.QCParamSetFloat;
                    item.FocusImg = Properties.Resources.QCParamSetFocus;
                    item.InvalidImg = Properties.Resources.QCParamSetInvalid;
                    item.PressImg = Properties.Resources.QCParamSetPress;
                    break;
            }
        }
        #endregion

        #region 质控图所需数据

        /// <summary>
        /// 获取靶值限值
        /// </summary>
        /// <param name="refLimit"></param>
        /// <returns></returns>
        public static TargetLimitNode GetTargetLimitNode(QCParamRefLimit refLimit, string targetFmt, string meanFmt)
        {
            // A null refLimit yields a null node, so callers must accept null. Otherwise a new
            // node is filled from the reference value and limit.
            TargetLimitNode node = null;
            if (refLimit != null)
            {
                node = new TargetLimitNode();
                // Rounding is done by formatting with targetFmt and parsing the text back. For
                // example, 4.567 with format "0.00" becomes "4.57" and then 4.57. Both sides use
                // the current culture. RefValue and Limit must have values, because reading Value
                // on an empty nullable throws.
                double target = double.Parse(refLimit.RefValue.Value.ToString(targetFmt)), //四舍五入计算
                    limit = double.Parse(refLimit.Limit.Value.ToString(targetFmt)),  //四舍五入计算
                    low = target - limit,
                    high = target + limit;
                // The lower bound is clamped at zero. For example, target 5 with limit 6 gives low
                // -1, which becomes 0, and high 11.
                low = low < 0 ? 0 : low;
                // A change to either the limit or the reference value sets both modified flags.
                // The control cannot tell which one was edited.
                bool isModified = QCParamRefLimitStatus.Modified == refLimit.LimitStatus ||
                    QCParamRefLimitStatus.Modified == refLimit.RefStatus;

                node.Target = target;
                node.UpLimit = high;
                node.LowLimit = low;
                node.IsRangeModified = isModified;
                node.IsTargetModified = isModified;
                node.TargetFormat = targetFmt;
                node.MeanFormat = meanFmt;          //保证多参数质控左侧菜单项的格式一致
            }

            return node;
        }

        /// <summary>
        /// 获取需要显示的参数名称集
        /// </summary>
        /// <param name="allParams"></param>
        /// <param name="refLimits"></param>
        /// <returns></returns>
        public static List<string> GetDisplayParams(string[] allParams, IList<QCParamRefLimit> refLimits)
        {
            // Results keep the order of allParams, and a repeated name in allParams is added
            // again.
            List<string> parameters = new List<string>();

            foreach (string paraName in allParams)
            {
                // A parameter is kept only if at least one reference limit with the same name has
                // a non-null RefValue and a Limit that has a value. This is the same condition
                // GetTargetLimitNode needs to read both values.
                if (refLimits.Where(a =>
                    a.ParamName == paraName && null != a.RefValue && a.Limit.HasValue).Count() > 0)
                {
                    parameters.Add(paraName);
                }
            }

            return parameters;
        }

        /// <summary>
        /// 获取通道质控时间信息
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="validDate"></param>
        /// <param name="channelInfos"></param>
        /// <param name="isnewBottle"></param>
        /// <returns></returns>
        public static OneqcInfo GetOneqcInfo(DateTime dateTime, DateTime validDate, IList<QCChannelInfo> channelInfos, ref bool isnewBottle)
        {
            // QCTime is always the given time. The operator is filled only if a matching test
            // point is found below.
            OneqcInfo info = new OneqcInfo();
            info.QCTime = dateTime;
            // Only the date part of the test time is compared, and the test must be strictly later
            // than validDate. A test on the valid date itself is not flagged when validDate has no
            // time of day. XB callers pass DateTime.MaxValue, so their tests are never flagged.
            info.IsreagentOutofDate = dateTime.Date > validDate ? true : false;

            // Channels are searched in list order, and the first channel with a point at exactly
            // this time supplies the operator and the new-bottle flag. Points in later channels
            // are ignored.
            foreach (QCChannelInfo channelInfo in channelInfos)  //固定顺序显示通道信息
            {
                // The match is on the full time value, not just the date, so dateTime must come
                // from the same test points.
                if (channelInfo.TestPoints != null && channelInfo.TestPoints.Count(a => a.Time == dateTime) > 0)
                {
                    QCPointInfo pInfo = channelInfo.TestPoints.First(a => a.Time == dateTime);
                    info.StrOperator = pInfo.Operater;
                    isnewBottle = pInfo.IsNewBottle;

                    return info;
                }
            }
            // When no channel has a point at this time, isnewBottle is left as the caller set it
            // and StrOperator stays unset.
            return info;
        }

        /// <summary>
        /// 获取参数质控值信息
        /// </summary>
        /// <param name="channelInfo"></param>
        /// <param name="refLimit"></param>
        /// <param name="paramName"></param>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static OneqcValue GetOneqcValue(QCChannelInfo channelInfo, QCParamRefLimit refLimit, string paramName, DateTime dateTime)
        {
            // These defaults (not valid, not in control, value 0) are what callers get when the
            // channel is null, no point has this time, refLimit is null, or the point has no
            // result for paramName. refLimit is only checked for null and is not otherwise used.
            OneqcValue value = new OneqcValue();
            value.IsInControl = false;
            value.IsValid = false;
            value.QCValue = 0;
            if (channelInfo != null && channelInfo.TestPoints != null && channelInfo.TestPoints.Count(
                a => a.Time == dateTime) > 0 && refLimit != null)
            {
                QCPointInfo pInfo = channelInfo.TestPoints.First(a => a.Time == dateTime);
                if (pInfo.ParamResults != null && pInfo.ParamResults.Count > 0
                    && pInfo.ParamResults.Count(a => a.Name == paramName) > 0)
                {
                    // When several results share the name, only the first is used.
                    QCPointParamFinalResult paramResult = pInfo.ParamResults.First(a => a.Name == paramName);
                    value.IsValid = paramResult.IsResultValid;
                    // An invalid result is reported as 0, so the IsValid flag, not the value,
                    // tells a real zero apart from a missing one.
                    value.QCValue = paramResult.IsResultValid ? (double)paramResult.Result : 0;
                    Dictionary<string, QCPointControlStatus> dict = pInfo.ParamControlStatus;
                    // A parameter missing from the status dictionary, or a null dictionary, is
                    // treated as Invalid, so the point is drawn as not in control.
                    QCPointControlStatus controlStatus = dict != null && dict.ContainsKey(paramResult.Name)
                        ? dict[paramResult.Name] : QCPointControlStatus.Invalid;
                    // A point counts as in control only when its result is valid and its status is
                    // exactly InControl. For example, a valid result with any other status gives
                    // false.
                    value.IsInControl = paramResult.IsResultValid && QCPointControlStatus.InControl == controlStatus;
                }
            }

            return value;
        }

        /// <summary>
        /// 获取质控单位
        /// </summary>
        /// <param name="points"></param>
        /// <param name="paraName"></param>
        /// <returns></returns>
        public static string GetUnit(QCPointInfo[] points, string paraName)
        {
            // A null or empty points array gives an empty unit rather than throwing.
            if (points == null || points.Length <= 0)
            {
                return String.Empty;
            }
            // Points are scanned in array order, and the unit comes from the first point that has
            // a result for this parameter.
            foreach (QCPointInfo pInfo in points)   //按顺序获取
            {
                if (pInfo.ParamResults != null && pInfo.ParamResults.Count(a => a.Name == paraName) > 0)
                {
                    QCPointParamFinalResult paramResult = pInfo.ParamResults.First(a => a.Name == paraName);
                    return paramResult.Unit;
                }
            }

            // An empty string is returned when no point carries the parameter.
            return String.Empty;
        }

        /// <summary>
        /// Returns the index of the first entry whose date is on or after t's date, comparing dates
        /// only, or -1 if there is none or the set is empty. For example, with {Jan 1 10:00, Jan 3
        /// 09:00} and t = Jan 2 23:00, the result is 1.
        /// </summary>
        public static int GetStartIndex(SortedSet<DateTime> set, DateTime t)
        {
            int startIndex = -1;
            for (int i = 0; i < set.Count; i++)
            {
                if (set.ElementAt(i).Date >= t.Date)
                {
                    startIndex = i;
                    break;
                }
            }

            return startIndex;
        }

        /// <summary>
        /// Returns the index of the last entry whose date is on or before t's date, scanning from
        /// the end, or -1 if none. With the same set and t = Jan 2, the result is 0. Used with
        /// GetStartIndex, it bounds an inclusive range of whole days.
        /// </summary>
        public static int GetEndIndex(SortedSet<DateTime> set, DateTime t)
        {
            int endIndex = -1;
            for (int i = set.Count - 1; i >= 0; i--)
            {
                if (set.ElementAt(i).Date <= t.Date)
                {
                    endIndex = i;
                    break;
                }
            }

            return endIndex;
        }

        #endregion

        #region 质控图

        /// <summary>
        /// 刷新质控图
        /// </summary>
        /// <param name="multiQCTrend"></param>
        /// <param name="qcType"></param>
        /// <param name="batchIdentifer"></param>
        /// <param name="qcChannelType"></param>
        /// <param name="analyseMode"></param>
        /// <param name="isFileInUse"></param>
        public static void RefreshGraph(MultiQCTrendCtrl2D multiQCTrend, QCType qcType, string batchIdentifer, InstrumentQCChannelType qcChannelType, string analyseMode, bool isFileInUse)
        {
            // The control is cleared before any check. When the file is not in use, the method
            // returns with the control empty and without calling Render.
            multiQCTrend.ClearData();
            if (!isFileInUse)
            {
                return;
            }

            // The parameter list depends on both the channel type and the analyse mode. A null
            // dictionary or an empty list leaves the cleared control as it is.
            Dictionary<CountChannelType, string[]> paramsDict = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParams(qcChannelType, new string[] { analyseMode });
            string[] allParams = paramsDict == null ? null : QCHelper.GetSequenceQCParams(paramsDict);
            if (null != allParams && allParams.Length > 0)
            {
                // The batch model is loaded for exactly these parameters. The switch draws only LJ
                // and XB, and any other QC type leaves the control cleared.
                QCBatchModelBase batchModel = ClientServiceOP.Instance.QCManagementService.GetMultiQCModelOnlyReadToQueryControlStatus(batchIdentifer, qcType, allParams);
                switch (qcType)
                {
                    case QCType.LJ:
                        RefreshLJ(batchModel, multiQCTrend, allParams);
                        break;
                    case QCType.XB:
                        RefreshXB(batchModel, multiQCTrend, allParams);
                        break;
                }
            }
        }

        /// <summary>
        /// 刷新质控剂质控
        /// </summary>
        /// <param name="batchModel"></param>
        /// <param name="multiQCTrend"></param>
        /// <param name="parameters"></param>
        private static void RefreshLJ(QCBatchModelBase batchModel, MultiQCTrendCtrl2D multiQCTrend, string[] parameters)
        {
            // A null batch model leaves the control cleared and not rendered.
            if (null == batchModel)
            {
                return;
            }

            // The LJ batch supplies its analysing channels, its per-channel reference limits and
            // the material's valid date, so reagent expiry is checked against real test dates.
            LJQCBatchModel ljbatchModel = batchModel as LJQCBatchModel;
            RefreshMutiQCGraph(multiQCTrend, parameters,
                ljbatchModel.AnalyzingChannelInfo, ljbatchModel.QCSetInfo.RefLimits,
                LJMultiQCViewModel.Instance.GetSortedDateSet(ljbatchModel), ljbatchModel.QCSetInfo.QCMaterialInfo.ValidDate);
        }

        /// <summary>
        /// 刷新血球质控
        /// </summary>
        /// <param name="batchModel"></param>
        /// <param name="multiQCTrend"></param>
        /// <param name="parameters"></param>
        private static void RefreshXB(QCBatchModelBase batchModel, MultiQCTrendCtrl2D multiQCTrend, string[] parameters)
        {
            if (null == batchModel)
            {
                return;
            }

            // The model is cast to the XB type, and its channel list and single reference-limit
            // list are passed on.
            XBQCBatchModel xbbatchModel = batchModel as XBQCBatchModel;
            // XB has a single limit set keyed by Default, so every XB channel must report that
            // type. Passing DateTime.MaxValue means the reagent is never flagged as out of date.
            RefreshMutiQCGraph(multiQCTrend, parameters,
                xbbatchModel.ChannelInfo,
                new Dictionary<Quavito.Hematology.CommonTypes.CountChannelType, IList<QCParamRefLimit>> { { Quavito.Hematology.CommonTypes.CountChannelType.Default, xbbatchModel.QCSetInfo.RefLimits } },
                XBMultiQCViewModel.Instance.GetSortedDateSet(xbbatchModel),
                DateTime.MaxValue);
        }

        /// <summary>
        /// 刷新多参数质控图
        /// </summary>
        private static void RefreshMutiQCGraph(MultiQCTrendCtrl2D multiQCTrend, string[] parameters,
            IList<QCChannelInfo> channelInfos, Dictionary<Quavito.Hematology.CommonTypes.CountChannelType, IList<QCParamRefLimit>> refLimitsDict, SortedSet<DateTime> dateSet, DateTime validDate)
        {
            // Values are gathered in two passes. The first pass fills one value array per display
            // name, one slot per date. The second pass turns each array into a series with its
            // target and limits.
            List<string> displayParameters = null;
            int count = dateSet.Count;
            // GetChannelCount returns 1 for a null or empty list, otherwise the list's count.
            int channelCount = GetChannelCount(channelInfos);
            // With no dates, nothing is added, but Render below still runs on the cleared control.
            if (count > 0)
            {
                List<bool> isBottleList = new List<bool>();
                Dictionary<string, OneqcValue[]> dictData = new Dictionary<string, OneqcValue[]>();
                Dictionary<string, string> dispParamDict = new Dictionary<string, string>();
                bool isNewBottle;
                OneqcInfo oneqcInfo;
                // The index i is the date column, shared by AddQCInfo, every value array and
                // isBottleList, so all three stay aligned.
                for (int i = 0; i < count; i++)
                {
                    // The flag is reset for each date because GetOneqcInfo leaves it untouched
                    // when no channel has a point at that time.
                    isNewBottle = false;
                    oneqcInfo = GetOneqcInfo(dateSet.ElementAt(i), validDate, channelInfos, ref isNewBottle);
                    isBottleList.Add(isNewBottle);
                    multiQCTrend.AddQCInfo(i, oneqcInfo);

                    for (int j = 0; j < channelCount; j++)
                    {
                        QCChannelInfo channelInfo = channelInfos[j];
                        // Reference limits are looked up by the channel's Type, so every channel's
                        // Type must be a key in refLimitsDict. For XB, the only key is Default.
                        displayParameters = QCGraphHelper.GetDisplayParams(parameters, refLimitsDict[channelInfo.Type]);
                        foreach (string dispParamName in displayParameters)
                        {
                            // The display name is built from the channel index and the parameter's
                            // name. dispParamDict maps it back to the internal parameter name,
                            // which the second pass needs to find the reference limit.
                            string displayName = QCHelper.GetParamDisplayName(channelInfos, j, DataDictionary.GetParamName(dispParamName));
                            dispParamDict[displayName] = dispParamName;
                            // Each array is created with length count the first time its display
                            // name appears. Slots for dates that are never written keep their
                            // default value.
                            if (!dictData.ContainsKey(displayName))
                            {
                                dictData[displayName] = new OneqcValue[count];
                            }
                            // First cannot fail here, because GetDisplayParams kept only
                            // parameters that have a matching reference limit in this list.
                            dictData[displayName][i] = QCGraphHelper.GetOneqcValue(channelInfo,
                                refLimitsDict[channelInfo.Type].First(a => a.ParamName == dispParamName), dispParamName, dateSet.ElementAt(i));
                        }
                    }
                }

                // Each display name becomes one series. Its reference limit is found again from
                // the channel type encoded in the display name, not from the channel loop above.
                foreach (KeyValuePair<string, OneqcValue[]> pair in dictData)
                {
                    string displayName = pair.Key;
                    string actualName = dispParamDict[displayName];
                    // QCHelper.GetChannelType must give a type that is a key in refLimitsDict, or
                    // the lookup throws.
                    QCParamRefLimit refLimit = refLimitsDict[(Quavito.Hematology.CommonTypes.CountChannelType)QCHelper.GetChannelType(displayName)].First(a => a.ParamName == actualName);
                    // Both formats come from the parameter name and the unit. The second call
                    // differs only by the extra argument 1. targetFmt drives the rounding in
                    // GetTargetLimitNode and is also passed to QCResult.
                    string targetFmt = ParamResultHelper.GetResultFormat(actualName, refLimit.Unit),
                        meanFmt = ParamResultHelper.GetResultFormat(actualName, refLimit.Unit, 1);
                    multiQCTrend.AddData(displayName,
                        new QCResult(displayName, QCGraphHelper.GetTargetLimitNode(refLimit, targetFmt, meanFmt), pair.Value, targetFmt));
                }

                // Each date that a new bottle started is marked on the control.
                for (int i = 0; i < isBottleList.Count; i++)
                {
                    if (isBottleList[i])
                    {
                        // The control is given a one-based position, so the first date (i = 0) is
                        // passed as 1.
                        multiQCTrend.NewBottle(i + 1);
                    }
                }
            }

            // Render runs even when there were no dates, so the control redraws its cleared state.
            multiQCTrend.Render();
        }

        #endregion

        #region 质控参数

        /// <summary>
        /// 获取均值、标准差、CV值
        /// </summary>
        /// <param name="multiQCTrend"></param>
        /// <param name="channelInfos"></param>
        /// <param name="refLimitsDict"></param>
        /// <param name="dateSet"></param>
        /// <param name="qcChannelType"></param>
        /// <param name="analyseMode"></param>
        /// <returns></returns>
        public static Dictionary<CountChannelType, QCParamVariableRange[]> GetPreValues(MultiQCTrendCtrl2D multiQCTrend,
            IList<QCChannelInfo> channelInfos, Dictionary<Quavito.Hematology.CommonTypes.CountChannelType, IList<QCParamRefLimit>> refLimitsDict, SortedSet<DateTime> dateSet,
            InstrumentQCChannelType qcChannelType, string analyseMode)
        {
            // The result maps each channel type to the pre-values the control computed for that
            // channel. A channel is included only if at least one of its parameters has a usable
            // mean and SD.
            Dictionary<CountChannelType, QCParamVariableRange[]> dict = new Dictionary<CountChannelType, QCParamVariableRange[]>();
            Dictionary<CountChannelType, string[]> paramsDict = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParams(qcChannelType, new string[] { analyseMode });
            string[] allParams = paramsDict == null ? null : QCHelper.GetSequenceQCParams(paramsDict);
            // The parameters are fetched the same way as in RefreshGraph. If none come back, an
            // empty dictionary is returned.
            if (null != allParams && allParams.Length > 0)
            {
                List<string> displayParameters = null;
                int count = dateSet.Count;
                int channelCount = GetChannelCount(channelInfos);
                if (count > 0)
                {
                    for (int j = 0; j < channelCount; j++)
                    {
                        List<QCParamVariableRange> ranges = new List<QCParamVariableRange>();
                        QCChannelInfo channelInfo = channelInfos[j];
                        // The same display filter and display-name building as RefreshMutiQCGraph
                        // are used, so each name matches a series key already added to the
                        // control.
                        displayParameters = QCGraphHelper.GetDisplayParams(allParams, refLimitsDict[channelInfo.Type]);
                        foreach (string para in displayParameters)
                        {
                            string paramDispName = QCHelper.GetParamDisplayName(channelInfos, j, DataDictionary.GetParamName(para));
                            PreValue preValue = multiQCTrend.GetPreValue(paramDispName);
                            // A parameter is skipped unless the control returns a pre-value whose
                            // mean and SD both pass QCHelper.IsDouble.
                            if (null != preValue && QCHelper.IsDouble(preValue.PreMean) && QCHelper.IsDouble(preValue.PreSD))
                            {
                                QCParamVariableRange range = new QCParamVariableRange();
                                range.Name = para;
                                // A CV that is NaN is stored as 0, while the mean and SD are
                                // copied as they are.
                                range.CV = double.IsNaN(preValue.PreCV) ? 0 : preValue.PreCV;
                                range.Mean = preValue.PreMean;
                                range.SD = preValue.PreSD;
                                // The unit comes from the first test point of this channel that
                                // carries the parameter, or an empty string if no point does.
                                range.Unit = QCGraphHelper.GetUnit(channelInfo.TestPoints.ToArray(), para);
                                ranges.Add(range);
                            }
                        }
                        if (ranges.Count > 0)
                        {
                            // Channel types must be distinct across channels with results, because
                            // Dictionary.Add throws on a repeated key.
                            dict.Add((CountChannelType)channelInfo.Type, ranges.ToArray());
                        }
                    }
                }
            }
            return dict;
        }

        public static int GetChannelCount(IList<QCChannelInfo> channelInfos)
        {
            // A null or empty list still counts as one channel. For example, three channels give
            // 3, and null gives 1.
            int channelCount = 1;
            if (null != channelInfos && channelInfos.Count > 0)
            {
                channelCount = channelInfos.Count;
            }

            return channelCount;
        }

        #endregion
    }
}
