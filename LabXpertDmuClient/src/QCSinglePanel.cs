/*
 * Shows a quality-control chart for one parameter of one QC file, plus its mean and SD, the
 * triggered rule lines and a free-text conclusion. RefreshFileInfo fills the grid with usable
 * batch summaries from QCManagementService and picks a current row. The channel combo (shown only
 * for a CRP IVD) and the parameter combo then select which channel and parameter the computed
 * properties read from the singleton QCLJSingleGraphViewModel DTO. The Refresh methods push that
 * data into the chart, text boxes, list box and tips box. Every combo change, row change and leave
 * goes through AttentionSave, and the handlers are detached while the controls are repopulated by
 * code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using LabXpertDmuClient.Properties;
using System.Drawing;
using MessageBox = Quavito.Hematology.PublicControls.MRMessageBox;
using System.ComponentModel;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using QCLostRuleCode = Quavito.Hematology.CommonTypes.QCLostRuleCode;
    public partial class QCSinglePanel : QCPanelBase
    {
        /// <summary>
        /// Extra decimal places passed to the format and digit helpers, so mean, SD and chart
        /// values show one more digit than the parameter's base result format.
        /// </summary>
        private const int AddDigit = 1;
        /// <summary>
        /// Tolerance for Compare in IsContentChanged, so mean/SD text that round-trips through
        /// formatting counts as unchanged when it differs from the stored value by no more than
        /// 0.000001.
        /// </summary>
        private const double Delta = 0.000001;
        /// <summary>
        /// Set by SetModel through SetViewModel, and unsubscribed in OnHandleDestroyed; its change
        /// event drives OnGraphModelQCLJSingleGraphViewModelChanged.
        /// </summary>
        private IQCLJSingleGraphViewModel graphModel;

        #region control menu
        /// <summary>
        /// Command-bar items. Their click handlers and styles are set in InitMenuItems, their texts
        /// in LoadCtrlsText, and the new-bottle item's text and images are swapped by
        /// UpdateNewBottleState.
        /// </summary>
        private CommandMenuItem lxmNewBottle = new CommandMenuItem();
        private CommandMenuItem lxmSave = new CommandMenuItem();
        private CommandMenuItem lxmLostControl = new CommandMenuItem();
        private CommandMenuItem lxmPrint = new CommandMenuItem();
        private CommandMenuItem lxmPreview = new CommandMenuItem();
        /// <summary>
        /// Last index pushed to the view model by the point combo. It starts at -1 and InitCmbPoint
        /// sets it to 0, so the change handler only reacts to a real change of selection.
        /// </summary>
        private int lastPointConditionSelectedIndex = -1;
        /// <summary>
        /// Key of the parameter shown in the chart. Every DTO lookup in this class filters by it,
        /// and it is set by RefreshParamComboxItems and OnCmbParamSelectedIndexChanged; an empty
        /// value makes most lookups return empty or null.
        /// </summary>
        private string curParaName = String.Empty;

        /// <summary>
        /// 所有菜单项
        /// </summary>
        /// <returns></returns>
        private List<CommandMenuItem> AllMenuItems
        {
            // A new list is built on each call, in the order that GetMenus hands the items to the
            // command bar and InitMenuItems subscribes them.
            get
            {
                return new List<CommandMenuItem> { lxmNewBottle, lxmLostControl, lxmSave, lxmPrint, lxmPreview };
            }
        }

        /// <summary>
        /// True when there is no DTO or it has no analyzing-channel entries. Note that this tests
        /// AnalyzingChannelInfo, while the other properties test ChannelInfo.
        /// </summary>
        private bool ISDtoEmpty
        {
            get
            {
                if (null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto
                    || null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.AnalyzingChannelInfo
                    || 0 >= QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.AnalyzingChannelInfo.Count)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Unit of the current parameter, taken from the first test point that has both a
        /// control-status entry and a result for it. It returns an empty string when the parameter,
        /// the DTO, the channel or such a point is missing.
        /// </summary>
        private string CurParaUnit
        {
            get
            {
                bool isSucceed = false;
                if (String.IsNullOrEmpty(curParaName) || ISDtoEmpty)
                {
                    return string.Empty;
                }

                try
                {   
                    QCChannelInfo qcChannelInfo = QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.
                        FirstOrDefault(item => (CountChannelType)item.Type == CurChannelType);
                    if (null == qcChannelInfo)
                    {
                        return string.Empty;
                    }

                    // The Count check rejects the case where no point carries this parameter in
                    // both ParamControlStatus and ParamResults, before the FirstOrDefault below
                    // searches with the same predicate.
                    QCPointInfo[] testPoints = qcChannelInfo.TestPoints.ToArray();
                    int testPointsLen = testPoints.Length;

                    if (testPointsLen <= 0
                        || testPoints.Count(p => p.ParamControlStatus.Keys.Contains(curParaName)
                                                 && p.ParamResults.Count(n => n.Name == curParaName) > 0) <= 0)
                    {
                        return string.Empty;
                    }

                    QCPointInfo info = testPoints.FirstOrDefault(
                                     p => p.ParamControlStatus.Keys.Contains(curParaName)
                                     && p.ParamResults.Count(n => n.Name == curParaName) > 0);

                    QCPointParamFinalResult model = info == null ? null 
                                                : info.ParamResults.FirstOrDefault(n => n.Name == curParaName);

                    if (null == model)
                    {
                        return string.Empty;
                    }

                    isSucceed = true;
                    return model.Unit;
                }
                finally
                {
                    // Inside the try, every path that ends without reaching the unit leaves
                    // isSucceed false, so the finally logs the parameter name for those cases and
                    // for exceptions.
                    GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSucceed
                    , @"QCSinglePanel CurParaUnit,paraName is {0}"
                    , curParaName);
                }
            }
        }

        /// <summary>
        /// Channel used to pick the QCChannelInfo entry. Only a CRP IVD distinguishes channels; it
        /// combines the combo's display text with the analyze mode of the selected grid row, and
        /// any other instrument uses Default.
        /// </summary>
        private CountChannelType CurChannelType
        {
            get
            {
                if (!IsCrpIVD)
                {
                    return CountChannelType.Default;
                }

                string choosedChannelType = cmbChannel.Text;
                string sampleMode = QCTableHelper.GetCurQCAnalyzeMode(fileDgv);
                return GetChannelTypeEnum(choosedChannelType, sampleMode);
            }
        }

        /// <summary>
        /// Maps the point combo's index as filled by InitCmbPoint: 0 gives Date, 1 gives One, and
        /// 2, -1 or any other index gives All.
        /// </summary>
        private QCPointSelectCondition CurPointSelectCondition
        {
            get
            {
                QCPointSelectCondition temp = QCPointSelectCondition.All;
                switch (cmbQcGraphDrawType.SelectedIndex)
                {
                    case 0:
                        temp = QCPointSelectCondition.Date;
                        break;
                    case 1:
                        temp = QCPointSelectCondition.One;
                        break;
                    case 2:

                        temp = QCPointSelectCondition.All;
                        break;
                }

                return temp;
            }
        }

        /// <summary>
        /// This maps the point condition to the chart's show type: Date shows the last point per
        /// date, One the first point per date, and All every point.
        /// </summary>
        private SingleQCPoint ControlPointSelectCondition
        {
            get
            {
                SingleQCPoint temp = SingleQCPoint.All;
                switch (CurPointSelectCondition)
                {
                    case QCPointSelectCondition.All:
                        temp = SingleQCPoint.All;
                        break;
                    case QCPointSelectCondition.Date:
                        temp = SingleQCPoint.LastPointPerDate;
                        break;
                    case QCPointSelectCondition.One:
                        temp = SingleQCPoint.FirstPointPerDate;
                        break;
                }

                return temp;
            }
        }

        /// <summary>
        /// Mean/SD range of the current parameter in the current channel, read from ParamRangeInfo.
        /// It returns null when the DTO, the channel or the parameter key is missing; RefreshMeanSd
        /// and IsContentChanged depend on that null.
        /// </summary>
        private QCParamVariableRange CurrentParamRange
        {
            get
            {
                if (null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto
                    || null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo
                    || 0 >= QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.Count)
                {
                    return null;
                }

                QCChannelInfo qcChannelInfo = QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.
                                                FirstOrDefault(item => (CountChannelType)item.Type == CurChannelType);
                if (null == qcChannelInfo)
                {
                    return null;
                }

                Dictionary<string, QCParamVariableRange> dic = qcChannelInfo.ParamRangeInfo;
                if (null == dic || !dic.Keys.Contains(curParaName))
                {
                    return null;
                }
                return dic[curParaName];
            }
        }

        /// <summary>
        /// Channels that each analyze mode can offer. RefreshCmbChannel lists only the types that
        /// are both in this list and supported by the instrument, in this order; a mode with no key
        /// here gives an empty channel combo.
        /// </summary>
        private Dictionary<string, List<CountChannelType>> analyseModeCountChannelTypeMap
            = CollectionAdditory.CreateDictionary<string, List<CountChannelType>>(
                    DictionaryServiceOP.AnalyzeModeWords.CRP
                    , new List<CountChannelType>() 
                        { 
                            CountChannelType.Crp1, CountChannelType.Crp2, CountChannelType.Crp3, CountChannelType.Crp4
                        },
                    DictionaryServiceOP.AnalyzeModeWords.SAA
                    , new List<CountChannelType>() { CountChannelType.Saa1, CountChannelType.Saa2 });

        /// <summary>
        /// Turns the channel combo text into an enum for the CRP or SAA mode; any other analyze
        /// mode gives Default.
        /// </summary>
        private CountChannelType GetChannelTypeEnum(string channelStr, string analyseMode)
        {
            if (analyseMode == DictionaryServiceOP.AnalyzeModeWords.CRP)
            {
                return GetCrpChannelTypeEnum(channelStr);
            }
            else if (analyseMode == DictionaryServiceOP.AnalyzeModeWords.SAA)
            {
                return GetSaaChannelTypeEnum(channelStr);
            }

            return CountChannelType.Default;
        }

        /// <summary>
        /// Stored conclusion text for the current parameter and point condition in the current
        /// channel, or an empty string. RefreshComment shows it in the tips box, and
        /// IsContentChanged compares the box against it to detect edits.
        /// </summary>
        private string ChannelLostControlComment
        {
            get
            {
                string temp = string.Empty;
                if (null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto
                    || null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo
                    || 0 >= QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.Count)
                {
                    return temp;
                }

                QCChannelInfo qcChannelInfo = QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.
                                FirstOrDefault(item => (CountChannelType)item.Type == CurChannelType);
                if (null == qcChannelInfo)
                {
                    return temp;
                }

                QCParamOutOfControlConclusion[] pocc = qcChannelInfo.ParamOutOfControlConclusion.ToArray();
                if (null == pocc)
                {
                    return temp;
                }

                // The match needs both name and condition, so each point-selection mode (Date,
                // One, All) has its own conclusion for the same parameter.
                QCParamOutOfControlConclusion model = pocc.FirstOrDefault(item => null != item
                        && item.Name == curParaName && item.Condition == CurPointSelectCondition);

                return null == model ? temp : model.Conclusion;
            }
        }

        /// <summary>
        /// None is the value RefreshReason tests each flag against, so every fallback here
        /// lists no rule lines.
        /// </summary>
        private QCLostRuleCode ChannelLostControlReason
        {
            get
            {
                if (null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto
                    || null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo
                    || 0 >= QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.Count)
                {
                    return QCLostRuleCode.None;
                }

                QCChannelInfo qcChannelInfo = QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.
                        FirstOrDefault(item => (CountChannelType)item.Type == CurChannelType);

                if (null == qcChannelInfo)
                {
                    return QCLostRuleCode.None;
                }

                QCParamLostRuleCode[] pocc = qcChannelInfo.ParamLostRuleCode.ToArray();
                if (null == pocc)
                {
                    return QCLostRuleCode.None;
                }

                QCParamLostRuleCode model = pocc.FirstOrDefault(item => null != item
                        && item.Name == curParaName && item.Condition == CurPointSelectCondition);

                return null == model ? QCLostRuleCode.None : model.LostRoleCode;
            }
        }

        /// <summary>
        /// Display bounds from DictionaryServiceOP, passed as the last two numeric arguments of
        /// each SqcResult built here.
        /// </summary>
        private double ParamShowHigh
        {
            get
            {
                return DictionaryServiceOP.ParamConstValues.ParamHigh;
            }
        }

        private double ParamShowLow
        {
            get
            {
                return DictionaryServiceOP.ParamConstValues.ParamLow;
            }
        }

        /// <summary>
        /// Builds the chart data for the current parameter: one entry per test point, plus mean, SD
        /// and CV from the stored range. It returns null when the DTO, channel, parameter range or
        /// any point with this parameter is missing, or when the range lacks a mean or SD.
        /// </summary>
        private SqcResult CurrSqcResult
        {
            get
            {
                SqcResult temp = null;
                if (null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto
                    || null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo
                    || 0 >= QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.Count)
                {
                    return temp;
                }

                string paraName = curParaName;
                string unit = String.Empty;
                QCChannelInfo qcChannelInfo = QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.
                       FirstOrDefault(item => (CountChannelType)item.Type == CurChannelType);

                if (null == qcChannelInfo 
                    || !qcChannelInfo.ParamRangeInfo.Keys.Contains(paraName)
                    || qcChannelInfo.TestPoints == null 
                    || 0 >= qcChannelInfo.TestPoints.Count)
                {
                    return temp;
                }

                QCPointInfo[] testPoints = qcChannelInfo.TestPoints.ToArray();
                int testPointsLen = testPoints.Length;

                if (testPoints.Count(p => p.ParamControlStatus.Keys.Contains(paraName)
                                    && p.ParamResults.Count(n => n.Name == paraName) > 0) <= 0)
                {
                    return temp;
                }

                // The array has one slot per test point, including points with no result for this
                // parameter, so chart positions line up with TestPoints indices;
                // SelectPointIdentifier relies on this.
                OneSqcResult[] arr = new OneSqcResult[testPointsLen];
                for (int i = 0; i < testPointsLen; i++)
                {
                    QCPointParamFinalResult model =
                        testPoints[i].ParamResults.FirstOrDefault(n => n.Name == paraName);
                    // Each element is read out of the array, filled in and then written back into
                    // the same slot.
                    OneSqcResult item = arr[i];
                    // A point without a result for this parameter still appears, marked invalid
                    // and in control with EmptyParamValue, and it keeps its date, operator and
                    // new-bottle flag.
                    if (null == model)
                    {
                        item.Isvalid = false;
                        item.PointStatus = QCPointStatus.InControl;
                        item.SqcOperator = testPoints[i].Operater;
                        item.SqcDate = testPoints[i].Time;
                        item.NewBottle = testPoints[i].IsNewBottle;
                        item.SqcValue = EmptyParamValue;
                        item.IsCurrent = testPoints[i].Show;
                        arr[i] = item;
                        unit = string.IsNullOrEmpty(unit) ? string.Empty : unit;
                    }
                    else
                    {
                        item.Isvalid = model.IsResultValid;
                        // Control status comes from the point's status map when it has this
                        // parameter, and defaults to in control otherwise.
                        item.PointStatus = testPoints[i].ParamControlStatus.Keys.Contains(paraName) ? QCHelper.ToQCPointStatus(testPoints[i].ParamControlStatus[paraName]) : QCPointStatus.InControl;
                        item.SqcOperator = testPoints[i].Operater;
                        item.SqcDate = testPoints[i].Time;
                        item.NewBottle = testPoints[i].IsNewBottle;
                        double temDouble = 0;
                        // The result is parsed from its string form; text that does not parse
                        // leaves 0 as the plotted value.
                        double.TryParse((model.Result).ToString(), out temDouble);
                        item.SqcValue = temDouble;
                        item.IsCurrent = testPoints[i].Show;
                        arr[i] = item;
                        unit = model.Unit;
                    }
                }

                // The range is checked only after the points loop, so a range with a missing SD or
                // mean discards the array and returns null.
                if (null == qcChannelInfo.ParamRangeInfo[paraName]
                    || null == qcChannelInfo.ParamRangeInfo[paraName].SD
                    || null == qcChannelInfo.ParamRangeInfo[paraName].Mean)
                {
                    return null;
                }

                // The chart gets three formats: the parameter's base format, the same with one
                // extra digit, and fixed three decimals for SD and CV.
                string showFmt = GetParamFmt(paraName, unit);
                string digitFmt = GetParamFmt(paraName, unit, AddDigit);
                string sdCvFmt = "F3";

                // CV is SD divided by mean times 100; for example mean 5.0 and SD 0.2 give a CV of
                // 4.
                temp = new SqcResult(DataDictionary.GetParamName(paraName), showFmt, digitFmt, sdCvFmt, qcChannelInfo.ParamRangeInfo[paraName].Mean.Value,
                    qcChannelInfo.ParamRangeInfo[paraName].SD.Value, qcChannelInfo.ParamRangeInfo[paraName].SD.Value
                    / qcChannelInfo.ParamRangeInfo[paraName].Mean.Value * 100, ParamShowHigh, ParamShowLow, arr);

                return temp;
            }
        }

        /// <summary>
        /// True when the mean, SD or tips text differs from what is stored for the current
        /// parameter. It is false when there is no DTO, channel, range entry or point carrying the
        /// parameter, so nothing is offered for saving.
        /// </summary>
        private bool IsContentChanged
        {
            get
            {
                if (null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto
                    || null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo
                    || 0 >= QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.Count)
                {
                    return false;
                }

                string paraName = curParaName;

                QCChannelInfo qcChannelInfo = QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.
                                FirstOrDefault(item => (CountChannelType)item.Type == CurChannelType);

                if (null == qcChannelInfo 
                    || !qcChannelInfo.ParamRangeInfo.Keys.Contains(paraName)
                    || qcChannelInfo.TestPoints == null 
                    || 0 >= qcChannelInfo.TestPoints.Count)
                {
                    return false;
                }

                QCPointInfo[] testPoints = qcChannelInfo.TestPoints.ToArray();

                if (testPoints.Count(p => p.ParamControlStatus.Keys.Contains(paraName)
                                    && p.ParamResults.Count(n => n.Name == paraName) > 0) <= 0)
                {
                    return false;
                }

                // Empty boxes keep double.MaxValue. A missing stored range also becomes MaxValue
                // below, so an empty box matches a missing value. Non-empty text that fails
                // TryParse becomes 0.
                double mean = double.MaxValue;
                double sd = double.MaxValue;
                if (!String.IsNullOrEmpty(tbxXmean.Text))
                {
                    double.TryParse(tbxXmean.Text, out mean);
                }
                if (!String.IsNullOrEmpty(tbxSd.Text))
                {
                    double.TryParse(tbxSd.Text, out sd);
                }

                QCParamVariableRange curParaRnage = new QCParamVariableRange();
                QCParamVariableRange range = CurrentParamRange;
                // Example: stored mean 5.12 and box text "5.120" compare equal within Delta, while
                // box text "5.13" differs by 0.01 and counts as changed.
                curParaRnage.Mean = null == range || !range.Mean.HasValue ? double.MaxValue : range.Mean;
                curParaRnage.SD = null == range || !range.SD.HasValue ? double.MaxValue : range.SD;

                // Any edit to the conclusion text counts as a change by itself; mean and SD are
                // only compared when the tips match the stored comment.
                if (tbxTips.Text.Equals(ChannelLostControlComment))
                {
                    if (0 == Compare(curParaRnage.Mean.Value, mean, Delta) && 0 == Compare(curParaRnage.SD.Value, sd, Delta))
                    {
                        return false;
                    }
                }

                return true;
            }
        }
        #endregion
        /// <summary>
        /// The point combo is filled before the grid is set up, so CurPointSelectCondition has a
        /// valid index the first time data is drawn.
        /// </summary>
        public QCSinglePanel()
        {
            InitializeComponent();
            InitMenuItems();
            InitCmbPoint();

            QCTableHelper.InitDataGridView(fileDgv);

            singleQcCtrl.FocusLineEvent += OnSingleQcCtrlFocusLineEvent;
            // Undocked so that its size can follow the list box through the SizeChanged handler
            // below, not the fixed 300-pixel column of its layout table.
            tbxTips.Dock = DockStyle.None;
            listBoxAnalyzeText.SizeChanged += OnlistBoxAnalyzeText_SizeChanged;

            // Draws the empty chart once before the font is replaced with the language-specific
            // one.
            singleQcCtrl.Render();
            singleQcCtrl.SqcFont = LabXpertThemeManager.GetLanguageFont(9.75F, FontStyle.Regular, GraphicsUnit.Point);

            // Registers the columns listed for H50 instruments in the base class's per-instrument
            // column table.
            instrumentInVisibleItems.Add(InstrumentType.H50, new List<DataGridViewColumn>()
                                                               {
                                                                   colSubType, colSampleID, colOpearator
                                                               });
        }

        /// <summary>
        /// Replaces the designer's placeholder texts with localized strings. Resetting the
        /// new-bottle item to the "new bottle" text also resets the value that
        /// HandleLxmNewBottleClickerEvent compares against to choose between marking and
        /// cancelling.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            lxmNewBottle.Text = ResManager.GetStrOrId(@"IDS_QC_NEW_BOTTLE");
            lxmLostControl.Text = ResManager.GetStrOrId(@"IDS_QC_LOSECONTROLRULE");
            lxmSave.Text = ResManager.GetStrOrId(@"IDS_SAVE");
            lxmPrint.Text = ResManager.GetStrOrId(@"IDS_MENU_PRINT");
            lxmPreview.Text = ResManager.GetStrOrId(@"IDS_MENU_PREVIEW");
            lblSelectChannel.Text = ResManager.GetStrOrId(@"IDS_OPT_GAIN_CAL_CHANNAL");
            colFileNo.HeaderText = ResManager.GetStrOrId(@"IDS_STATIC_FILE_NO");
            colSubType.HeaderText = ResManager.GetStrOrId(@"IDS_ LJ_QC_CS");
            lblParam.Text = ResManager.GetStrOrId(@"IDS_TITLE_PARAMETER");
            colLotNo.HeaderText = ResManager.GetStrOrId(@"IDS_LOT_NO");
            colQcMode.HeaderText = ResManager.GetStrOrId(@"IDS_LABEL_MODE");
            lblQcGraphDrawType.Text = ResManager.GetStrOrId(@"IDS_QC_POINT");
            colLevel.HeaderText = ResManager.GetStrOrId(@"IDS_LABEL_LEVEL");
            colOpearator.HeaderText = ResManager.GetStrOrId(@"IDS_STATIC_SETTER");
            lblXmean.Text = ResManager.GetStrOrId(@"IDS_QC_XBAR");
            colDate.HeaderText = ResManager.GetStrOrId(@"IDS_LICENCE_EXPIRYDATE");
            colSampleID.HeaderText = ResManager.GetStrOrId(@"IDS_ LJ_QC_ID");
            lblSd.Text = ResManager.GetStrOrId(@"IDS_LJ_QC_SD");
            btnComputeTarget.Text = ResManager.GetStrOrId(@"IDS_QC_COMPUTE_TARGET");
            gbxQcAnalyzeAndTips.Text = ResManager.GetStrOrId(@"IDS_QC_ANALYSE_AND_TIP");
            singleQcCtrl.SeqStr = ResManager.GetStrOrId(@"IDS_SEQ_NUM");
            singleQcCtrl.ValueStr = ResManager.GetStrOrId(@"IDS_SINGLE_QC_VALUE");
            singleQcCtrl.OperatorStr = ResManager.GetStrOrId(@"IDS_OPERATOR");
            singleQcCtrl.SDStr = ResManager.GetStrOrId(@"IDS_LJ_QC_SD");
        }

        /// <summary>
        /// The flag given to CreateCommandBarItem is false only for lxmNewBottle and true for the
        /// other items.
        /// </summary>
        public override List<QCCommandBarItem> GetMenus()
        {
            IEnumerable<CommandMenuItem> hidingCommands = new CommandMenuItem[] { lxmNewBottle, };

            List<CommandMenuItem> items = AllMenuItems;

            return items.Select(c => CreateCommandBarItem(c, !hidingCommands.Contains(c))).ToList();
        }

        #region 方法
        /// <summary>
        /// Reloads the multi-file view model before rebuilding the grid, because SetCurrentQCFile
        /// reads LastUseableQCBatchNo from it.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            LJMultiQCViewModel.Instance.RefreshViewModel();
            RefreshFileInfo();
        }

        /// <summary>
        /// Leaving the panel is blocked when the user cancels the save prompt or when a save fails.
        /// </summary>
        public override bool CanLeave()
        {
            return AttentionSave();
        }

        protected override void OnInstrumentChanged()
        {
            base.OnInstrumentChanged();
            RefreshAll();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Subscribes to the singleton graph view model so that its change event refreshes this
        /// panel.
        /// </summary>
        protected override void SetModel()
        {
            SetViewModel(QCLJSingleGraphViewModel.Instance);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Unsubscribes so that the singleton no longer holds this panel through its event
            // after the handle is gone.
            graphModel.QCLJSingleGraphViewModelChanged -= OnGraphModelQCLJSingleGraphViewModelChanged;
        }

        /// <summary>
        /// Full reload after an instrument change. The graph model is reset to the All condition,
        /// column visibility is reapplied, and the grid and views are rebuilt before the channel
        /// combo is refilled for the selected row's analyze mode.
        /// </summary>
        private void RefreshAll()
        {
            QCLJSingleGraphViewModel.Instance.RefreshViewModel(QCPointSelectCondition.All);
            SetFileInfoVisiable();
            LJMultiQCViewModel.Instance.RefreshViewModel();
            RefreshFileInfo();
            RefreshDataInfo();
            RefreshMeanSd();
            RefreshReason(ChannelLostControlReason);
            RefreshComment();
            RefreshCmbChannel();
        }

        /// <summary>
        /// Refills the parameter combo from the display parameters for the selected row's channel
        /// type and analyze mode, and keeps the previous parameter if it is still offered. Handlers
        /// are detached so that setting SelectedIndex neither redraws nor prompts to save, and the
        /// finally reattaches them even on an early return or exception.
        /// </summary>
        private void RefreshParamComboxItems()
        {
            try
            {
                cmbParam.SelectedIndexChanged -= OnCmbParamSelectedIndexChanged;
                cmbParam.SelectedIndexChanging -= OnCmbSelectedChangingEvent;
                cmbParam.Items.Clear();

                Dictionary<CountChannelType, string[]> dicParamInfo
                    = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParams(
                        QCTableHelper.GetCurQcChannelType(fileDgv), new string[] { QCTableHelper.GetCurQCAnalyzeMode(fileDgv) });
 
                string[] paramNames = dicParamInfo == null ? null : QCHelper.GetSequenceQCParams(dicParamInfo);
                if (null == paramNames || paramNames.Length <= 0)
                {
                    curParaName = string.Empty;
                    return;
                }

                foreach (string param in paramNames)
                {
                    cmbParam.Items.Add(new ParamComboxItem(DataDictionary.GetParamName(param), param));
                }

                // Example: when the previous parameter is not among the new items, IndexOf gives
                // -1 and Math.Max clamps it to 0, so the first parameter is selected.
                int index = string.IsNullOrEmpty(curParaName)?-1
                            : cmbParam.Items.IndexOf(new ParamComboxItem(DataDictionary.GetParamName(curParaName), curParaName));
                
                index = Math.Max(0, index);
                cmbParam.SelectedIndex = index;
                // Items were added in paramNames order, so the combo index also indexes
                // paramNames.
                curParaName = paramNames[index];

            }
            finally
            {
                cmbParam.SelectedIndexChanged += OnCmbParamSelectedIndexChanged;
                cmbParam.SelectedIndexChanging += OnCmbSelectedChangingEvent;
            }
        }

        private void RefreshFileInfo()
        {
            // The token sync runs before the grid rebuild; SaveCurrentContent stops and restarts
            // the base class's token timer around saves.
            SynQcSetToken(SerialNo);   
            // Detached so that clearing and refilling rows neither triggers the save prompt in
            // RowValidating nor runs the batch-switch logic in SelectionChanged; SetCurrentQCFile
            // sets the current batch directly instead.
            fileDgv.RowValidating -= OnFileDgvRowValidating;
            fileDgv.SelectionChanged -= OnFileDgvSelectionChanged;
            cmbChannel.SelectedIndexChanging -= OnCmbSelectedChangingEvent;

            fileDgv.Rows.Clear();
            QCBatchSummary[] dataSource 
                = ClientServiceOP.Instance.QCManagementService.QueryLJBatchSummaries();

            List<QCBatchSummary> qcData = dataSource == null ? new List<QCBatchSummary>() : new List<QCBatchSummary>(dataSource);

            // Only usable batches are shown, ordered by batch number; a null service result gives
            // an empty grid.
            IEnumerable<QCBatchSummary> useAbleSource = from p in qcData
                                                        where p.Useable
                                                        orderby p.BatchNo ascending
                                                        select p;

            foreach (QCBatchSummary model in useAbleSource)
            {
                if (model.Useable)
                {
                    int addedRowIndex = fileDgv.Rows.Add();
                    SetFileRow(fileDgv.Rows[addedRowIndex], model);
                }
            }

            // The current row is chosen before the parameter combo is refilled, because that
            // refill reads the channel type and analyze mode of the selected row.
            SetCurrentQCFile();

            RefreshParamComboxItems();
            RefreshDataInfo();
            RefreshMeanSd();
            RefreshReason(ChannelLostControlReason);
            RefreshComment();

            fileDgv.RowValidating += OnFileDgvRowValidating;
            fileDgv.SelectionChanged += OnFileDgvSelectionChanged;
            cmbChannel.SelectedIndexChanging += OnCmbSelectedChangingEvent;
        }

        /// <summary>
        /// Fills one grid row from a batch summary and keeps the summary in Tag. The expiry cell
        /// gets the expiry color for both normal and selected states, and is otherwise reset to the
        /// row's back color so that reused styles don't keep a stale highlight.
        /// </summary>
        private void SetFileRow(DataGridViewRow row, QCBatchSummary model)
        {
            row.Cells[colFileNo.Index].Value = model.BatchNo;
            row.Cells[colLotNo.Index].Value = model.QCMaterialInfo.LotNo;
            row.Cells[colLevel.Index].Value = QCHelper.GetLevelStr(model.QCMaterialInfo.Level);
            row.Cells[colDate.Index].Value = model.QCMaterialInfo.ValidDate;

            if (QCHelper.IsExpiry(model.QCMaterialInfo.ValidDate))
            {
                row.Cells[colDate.Name].Style.BackColor = QCHelper.ExpiryColor;
                row.Cells[colDate.Name].Style.SelectionBackColor = QCHelper.ExpiryColor;
            }
            else
            {
                row.Cells[colDate.Name].Style.BackColor = row.DefaultCellStyle.BackColor;
                row.Cells[colDate.Name].Style.SelectionBackColor = row.DefaultCellStyle.BackColor;
            }
            
            row.Cells[colOpearator.Index].Value = model.InputPerson;
            row.Cells[colSampleID.Index].Value = model.SampleID;
            row.Cells[colSubType.Index].Value = QCHelper.GetQCMaterialSourceStr(model.QCMaterialInfo.Source);
            row.Cells[colQcMode.Index].Value = QCHelper.GetModeString(model.QCCountInfo, instrumentType);
            row.Tag = model;
        }

        /// <summary>
        /// Selects the row of the last used batch, or the first row when that batch is unknown or
        /// absent, then scrolls it into view and tells the multi-file model which batch is current.
        /// An empty grid does nothing.
        /// </summary>
        private void SetCurrentQCFile()
        {
            var rowCount = fileDgv.RowCount;

            if(rowCount <= 0)
                return;

            int lastQCBatchNo = LJMultiQCViewModel.Instance.LastUseableQCBatchNo;
            int rowIndex = -1;

            if (lastQCBatchNo > 0)
            {
                rowIndex = QCTableHelper.FindRowIndexByBatchNo(fileDgv, colFileNo.Index, lastQCBatchNo);
            }

            // Fallback path: the first row's file number is parsed into lastQCBatchNo so that the
            // value given to SetCurrentBatchNo matches the selected row; a missing or non-numeric
            // value aborts with a log entry.
            if (0 > rowIndex)
            {
                object value = fileDgv[colFileNo.Index, 0].Value;
                if (value == null || !int.TryParse(value.ToString(), out lastQCBatchNo))
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCSinglePanel.SetCurrentQCFile: First Row Value is null.");
                    return;
                }
                rowIndex = 0;
            }

            // With FullRowSelect, setting CurrentCell to the row's first column selects the whole
            // row.
            fileDgv.CurrentCell = fileDgv[0, rowIndex];

            int visitbleCount = fileDgv.DisplayedRowCount(false);
            if (fileDgv.SelectedRows.Count > 0 && fileDgv.RowCount > visitbleCount)
            {
                // Centers the row when the grid scrolls. Example: with 10 visible rows, row 12
                // gives 12 - 5 + 1 = 8 as the first displayed row, while row 3 (below 5) leaves
                // the grid at the top.
                fileDgv.FirstDisplayedScrollingRowIndex = rowIndex < visitbleCount / 2 ? 0 : rowIndex - visitbleCount / 2 + 1;
            }

            LJMultiQCViewModel.Instance.SetCurrentBatchNo(lastQCBatchNo);
        }

        /// <summary>
        /// Runs when the graph view model reports a change, and redraws the chart, tips, rule list
        /// and mean/SD from the updated DTO.
        /// </summary>
        private void OnGraphModelQCLJSingleGraphViewModelChanged(object sender, EventArgs e)
        {
            SetFileInfoVisiable();
            RefreshDataInfo();
            RefreshComment();
            RefreshReason(ChannelLostControlReason);
            RefreshMeanSd();
        }

        /// <summary>
        /// When the focused position has no new-bottle lines, the menu offers marking; otherwise it
        /// offers cancelling.
        /// </summary>
        private void OnSingleQcCtrlFocusLineEvent(object sender, FocusLineEventArgs e)
        {
            int[] lines = singleQcCtrl.GetCurrentNewBottleLines();
            if (null == lines || lines.Length == 0)
            {
                UpdateNewBottleState(true);
                return;
            }
            UpdateNewBottleState(false);
        }

        private void OnlistBoxAnalyzeText_SizeChanged(object sender, EventArgs e)
        {
            tbxTips.Size = listBoxAnalyzeText.Size;
        }

        /// <summary>
        /// Switches the new-bottle item between its mark and cancel forms by changing its text and
        /// all five images. The width is then reset to fit the new text, and the command bar is
        /// laid out again.
        /// </summary>
        private void UpdateNewBottleState(bool newBottle)
        {
            if (newBottle)
            {
                lxmNewBottle.Text = ResManager.GetStrOrId(@"IDS_QC_NEW_BOTTLE");
                lxmNewBottle.AvaiableImg = Resources.NewBottleAvailable;
                lxmNewBottle.FloatImg = Resources.NewBottleFloat;
                lxmNewBottle.FocusImg = Resources.NewBottleFocus;
                lxmNewBottle.InvalidImg = Resources.NewBottleInvalid;
                lxmNewBottle.PressImg = Resources.NewBottlePress;
            }
            else
            {
                lxmNewBottle.Text = ResManager.GetStrOrId(@"IDS_QC_CANCEL_NEW_BOTTLE");
                lxmNewBottle.AvaiableImg = Resources.CancelNewBottleAvailable;
                lxmNewBottle.FloatImg = Resources.CancelNewBottleFloat;
                lxmNewBottle.FocusImg = Resources.CancelNewBottleFocus;
                lxmNewBottle.InvalidImg = Resources.CancelNewBottleInvalid;
                lxmNewBottle.PressImg = Resources.CancelNewBottlePress;
            }

            lxmNewBottle.Width = lxmNewBottle.NeedWidth;
            LayoutCommands(GetMenus(), false);
        }

        /// <summary>
        /// A null model is stored but not subscribed.
        /// </summary>
        private void SetViewModel(IQCLJSingleGraphViewModel model)
        {
            graphModel = model;
            if (graphModel != null)
            {
                graphModel.QCLJSingleGraphViewModelChanged += OnGraphModelQCLJSingleGraphViewModelChanged;
            }
        }

        /// <summary>
        /// All five items share one click handler, which tells them apart by reference.
        /// </summary>
        private void InitMenuItems()
        {
            List<CommandMenuItem> items = AllMenuItems;

            foreach (CommandMenuItem item in items)
            {
                item.Click += OnMenuItemClick;
            }

            QCGraphHelper.InitMenuStyle(lxmNewBottle, QCMenuType.NewBottle);
            QCGraphHelper.InitMenuStyle(lxmSave, QCMenuType.Save);
            QCGraphHelper.InitMenuStyle(lxmLostControl, QCMenuType.LoseControl);
            QCGraphHelper.InitMenuStyle(lxmPrint, QCMenuType.Print);
            QCGraphHelper.InitMenuStyle(lxmPreview, QCMenuType.Preview);
        }

        /// <summary>
        /// Fills the three point-selection choices in the order CurPointSelectCondition maps them,
        /// and selects the first with handlers detached, so the save prompt and the view-model
        /// update don't run during construction.
        /// </summary>
        private void InitCmbPoint()
        {
            cmbQcGraphDrawType.SelectedIndexChanged -= OnCmbQcGraphDrawTypeSelectedIndexChanged;
            cmbQcGraphDrawType.SelectedIndexChanging -= OnCmbSelectedChangingEvent;
            cmbQcGraphDrawType.Items.Clear();
            cmbQcGraphDrawType.Items.Add(ResManager.GetStrOrId(@"IDS_QC_BY_QCDATE"));
            cmbQcGraphDrawType.Items.Add(ResManager.GetStrOrId(@"IDS_QC_ONE_PER_DAY"));
            cmbQcGraphDrawType.Items.Add(ResManager.GetStrOrId(@"IDS_LOG_ALL"));
            cmbQcGraphDrawType.SelectedIndex = 0;
            lastPointConditionSelectedIndex = cmbQcGraphDrawType.SelectedIndex;

            cmbQcGraphDrawType.SelectedIndexChanged += OnCmbQcGraphDrawTypeSelectedIndexChanged;
            cmbQcGraphDrawType.SelectedIndexChanging += OnCmbSelectedChangingEvent;
        }

        /// <summary>
        /// Refills the channel combo with the channels that the selected row's analyze mode allows
        /// and the instrument supports. Example: mode CRP with instrument support for Crp1 and Crp3
        /// gives those two items in that order, and the first is selected; no match leaves
        /// SelectedIndex at -1.
        /// </summary>
        private void RefreshCmbChannel()
        {
            cmbChannel.SelectedIndexChanged -= OnCmbChannelSelectedIndexChanged;
            cmbChannel.SelectedIndexChanging -= OnCmbSelectedChangingEvent;

            cmbChannel.Items.Clear();
            CountChannelType[] countChannelTypes = CountChannelTypes;
            if (null == countChannelTypes)
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "QCSinglePanel.RefreshCmbChannel: CountChannelType is null");
                return;
            }
            string curAnalyzeMode = QCTableHelper.GetCurQCAnalyzeMode(fileDgv);
            List<CountChannelType> curCountChannelTypes = new List<CountChannelType>();
            // An analyze mode with no key in the map leaves the list empty, so the combo stays
            // empty.
            if (analyseModeCountChannelTypeMap.ContainsKey(curAnalyzeMode))
            {
                List<CountChannelType> supportChannelTypes = analyseModeCountChannelTypeMap[curAnalyzeMode];
                foreach (CountChannelType type in supportChannelTypes)
                {
                    if (countChannelTypes.Contains(type))
                    {
                        curCountChannelTypes.Add(type);
                    }
                }
            }
            for (int i = 0; i < curCountChannelTypes.Count; i++)
            {
                string channelTypeResName = GetChannelTypeString(curCountChannelTypes[i]);
                cmbChannel.Items.Add(ResManager.GetStrOrId(channelTypeResName));
            }
            cmbChannel.SelectedIndex = cmbChannel.Items.Count > 0 ? 0 : -1;

            cmbChannel.SelectedIndexChanged += OnCmbChannelSelectedIndexChanged;
            cmbChannel.SelectedIndexChanging += OnCmbSelectedChangingEvent;
        }
        #endregion

        #region 控件事件订阅
        /// <summary>
        /// One handler for all command-bar items. A click is ignored when the item cannot take
        /// focus, and the lost-control dialog opens only after the save prompt has been passed.
        /// </summary>
        private void OnMenuItemClick(object sender, EventArgs e)
        {
            CommandMenuItem mItem = sender as CommandMenuItem;
            if (!mItem.Focus())
            {
                return;
            }

            if (mItem == lxmNewBottle)
            {
                HandleLxmNewBottleClickerEvent();
            }
            else if (mItem == lxmSave)
            {
                SaveCurrentContent();
            }
            else if (mItem == lxmLostControl)
            {
                if (!AttentionSave())
                {
                    return;
                }

                using (QCLostRuleSelectForm lostCtrl = new QCLostRuleSelectForm())
                {
                    lostCtrl.ShowDialog();
                }
            }
            else if (mItem == lxmPrint)
            {
                Print(false);
            }
            else if (mItem == lxmPreview)
            {
                Print(true);
            }
        }

        /// <summary>
        /// Builds the print job for the current parameter, channel and point condition. It returns
        /// null when there is no IVD info, and in that case, or on an exception, the finally logs
        /// the batch, IVD info and parameter.
        /// </summary>
        private QCSingleParameterGraphPrint CreatePrintTask()
        {
            LJQCBatchModel batchModel = null;
            QCDetailInstrumentInfo qcSupportIVD = null;
            // The local copy shadows the field so that the finally block can log the exact
            // parameter used.
            string curParaName = string.Empty;
            bool isSucceed = false;
            try
            {
                batchModel = QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto;
                qcSupportIVD = CurrentQCSupportIVDInfo;
                curParaName = this.curParaName;

                if (null == qcSupportIVD)
                {
                    return null;
                }

                // The statistics request covers the whole time range, from DateTime.MinValue to
                // DateTime.MaxValue.
                QCComputeTargetValueCondition qcCondition = new QCComputeTargetValueCondition
                {
                    ParaName = curParaName,
                    ChannelType = (Quavito.Hematology.CommonTypes.CountChannelType)CurChannelType,
                    StartTime = DateTime.MinValue,
                    EndTime = DateTime.MaxValue,
                    PointSelectCondition = CurPointSelectCondition
                };

                QCStatisticCalResult calResult = ClientServiceOP.Instance.QCManagementService.GetLJParamStatisticCalResult(qcCondition);

                // The format with one extra digit comes from the result's range; without a range
                // it falls back to two decimals.
                string addDigitFmt = (calResult != null && calResult.Range != null) ? GetParamFmt(calResult.Range.Name, calResult.Range.Unit, 1) : "F2";

                isSucceed = true;
                // The statistics go to the printout only when the chart currently holds data.
                return new QCSingleParameterGraphPrint(qcSupportIVD, batchModel, curParaName, listBoxAnalyzeText.Items.Cast<string>().ToArray(),
                                                                    ChannelLostControlComment, singleQcCtrl
                                                                    , singleQcCtrl.Result == null ? null : calResult
                                                                    , addDigitFmt
                                                                    , QCHelper.GetChannel((CountChannelType)qcCondition.ChannelType));
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                !isSucceed
                , @"QCSinglePanel.CreatePrintTask:fail, batch is {0}, ivd is {1}, currentParamName is {2}, isSuccess is {3}."
                , batchModel, qcSupportIVD, curParaName, isSucceed);
            }
        }

        /// <summary>
        /// Print and preview share this path; a null print task ends it early, and the finally logs
        /// that outcome.
        /// </summary>
        private void Print(bool isPreview)
        {
            QCSingleParameterGraphPrint print = null;
            bool isSucceed = false;
            try
            {
                print = CreatePrintTask();
                if (print == null)
                {
                    return;
                }

                PrintHelper.Print(print, isPreview);

                isSucceed = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                !isSucceed
                , @"QCSinglePanel.Print:fail, isPreview is {0}, print is {1}."
                , isPreview, print);
            }
        }

        /// <summary>
        /// Marks the focused point as a new bottle or cancels the marks, depending on the menu's
        /// current text, and saves the change through the view model before flipping the menu.
        /// </summary>
        private void HandleLxmNewBottleClickerEvent()
        {
            // The mode comes from the menu text, which UpdateNewBottleState and LoadCtrlsText set.
            bool isMarking = lxmNewBottle.Text.Equals(ResManager.GetStrOrId(@"IDS_QC_NEW_BOTTLE"));
            List<string> curPoints = new List<string>();
            bool useNewBottle = false;
            int[] lines;
            // Marking calls NewBottle first and reads the lines afterwards, so the new line is
            // included. Cancelling reads the lines before calling CancelNewBottle, so the lines
            // being cancelled are captured.
            if (isMarking)
            {
                useNewBottle = singleQcCtrl.NewBottle();
                lines = singleQcCtrl.GetCurrentNewBottleLines();
            }
            else
            {
                lines = singleQcCtrl.GetCurrentNewBottleLines();
                useNewBottle = singleQcCtrl.CancelNewBottle();
            }

            // Nothing is saved when the chart refused the action or reports no lines.
            if (!useNewBottle || lines == null || lines.Length <= 0)
            {
                return;
            }

            if (null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto
                    || null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo
                    || 0 >= QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.Count)
            {
                return;
            }

            QCChannelInfo qcChannelInfo = QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.
                FirstOrDefault(item => (CountChannelType)item.Type == CurChannelType);
            if (null == qcChannelInfo
                || !qcChannelInfo.ParamRangeInfo.Keys.Contains(curParaName))
            {
                return;
            }
            if (isMarking)
            {
                // Only the last line's point is marked. Example: lines {3, 7} while marking send
                // the identifier of point 7; while cancelling, both 3 and 7 are sent.
                curPoints.Add(SelectPointIdentifier(lines[lines.Length - 1]));
                if (QCLJSingleGraphViewModel.Instance.SetLJSingleGraphModelNewBottlePoint(curPoints.ToArray(),
                    true, CurChannelType))
                {
                    UpdateNewBottleState(false);
                }
            }
            else
            {
                for (int i = 0; i < (lines.Length); i++)
                {
                    curPoints.Add(SelectPointIdentifier(lines[i]));
                }

                if (QCLJSingleGraphViewModel.Instance.SetLJSingleGraphModelNewBottlePoint(
                    curPoints.ToArray(), false, CurChannelType))
                {
                    UpdateNewBottleState(true);
                }
            }
        }

        /// <summary>
        /// Switches to a newly selected batch. The channel combo is refilled before the parameter
        /// combo, because both read the new row's analyze mode. LastUseableQCBatchNo is updated so
        /// that reselecting the same batch does nothing.
        /// </summary>
        private void OnFileDgvSelectionChanged(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection rows = fileDgv.SelectedRows;
            if (rows.Count <= 0)
            {
                return;
            }

            int batchNo = 0;

            if (null == rows[0].Cells[colFileNo.Index].Value
                || !int.TryParse(rows[0].Cells[colFileNo.Index].Value.ToString(), out batchNo))
            {
                return;
            }

            if (batchNo != LJMultiQCViewModel.Instance.LastUseableQCBatchNo)
            {
                RefreshCmbChannel();
                RefreshParamComboxItems();
                LJMultiQCViewModel.Instance.SetCurrentBatchNo(batchNo);
                LJMultiQCViewModel.Instance.LastUseableQCBatchNo = batchNo;
            }
        }

        /// <summary>
        /// Leaving the row is cancelled when the user cancels the save prompt or the save fails;
        /// the grid is told of that outcome.
        /// </summary>
        private void OnFileDgvRowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = !AttentionSave();
            fileDgv.SetValidating(e.Cancel);
        }

        /// <summary>
        /// The new condition is pushed only when the index differs from the last one pushed. With
        /// no DTO the change is ignored, and the remembered index is not updated.
        /// </summary>
        private void OnCmbQcGraphDrawTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            if (ISDtoEmpty)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"OnCmbQcGraphDrawTypeSelectedIndexChanged dto empty");
                return;
            }

            if (cmbQcGraphDrawType.SelectedIndex != lastPointConditionSelectedIndex)
            {
                lastPointConditionSelectedIndex = cmbQcGraphDrawType.SelectedIndex;
                QCLJSingleGraphViewModel.Instance.SetLJSingleGraphModelPointSelectCondition(CurPointSelectCondition);
            }
        }

        /// <summary>
        /// Redraws everything for the newly chosen channel, because CurChannelType reads the combo
        /// text.
        /// </summary>
        private void OnCmbChannelSelectedIndexChanged(object sender, EventArgs e)
        {
            if (ISDtoEmpty)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"OnCmbChannelSelectedIndexChanged dto empty");
                return;
            }

            RefreshDataInfo();
            RefreshComment();
            RefreshReason(ChannelLostControlReason);
            RefreshMeanSd();
        }

        private void OnCmbParamSelectedIndexChanged(object sender, EventArgs e)
        {
            if (ISDtoEmpty)
            {
                GenericLogger<TraceLogger>.RecordInfo(@"OnCmbParamSelectedIndexChanged dto empty");
                return;
            }

            ParamComboxItem model = (ParamComboxItem)cmbParam.SelectedItem;
            // A null selection clears the parameter name, and the refreshes below then show empty
            // views.
            curParaName = null == model ? String.Empty : model.ParamName;

            RefreshDataInfo();
            RefreshComment();
            RefreshReason(ChannelLostControlReason);
            RefreshMeanSd();
        }

        /// <summary>
        /// The input boxes accept as many decimal digits as the display format of the current
        /// parameter plus one extra; a negative result from the helper becomes 0.
        /// </summary>
        private void SetMeanSDDigit()
        {
            int digit = ParamResultHelper.GetResultDigit(curParaName, CurParaUnit, AddDigit);
            digit = digit >= 0 ? digit : 0;
            tbxXmean.AdvancedProperty.DecimalDigits = digit;
            tbxSd.AdvancedProperty.DecimalDigits = digit;
        }

        /// <summary>
        /// Makes every column visible, then hides columns by channel type: channel controls show
        /// only for a CRP IVD, and mode and sample ID columns hide for an A1c channel.
        /// SetInvisibleByHand runs last, so its choices override these.
        /// </summary>
        private void SetFileInfoVisiable()
        {
            foreach (DataGridViewColumn item in fileDgv.Columns)
            {
                item.Visible = true;
            }

            bool isCrp = IsCrpIVD;
            cmbChannel.Visible = isCrp;
            lblSelectChannel.Visible = isCrp;
            colSubType.Visible = QCHelper.IsSupportQCSouce(instrumentQCChannelType);
            
            bool isShowLotAndMode = !QCHelper.IsA1cQChannel(instrumentQCChannelType);
            colQcMode.Visible = isShowLotAndMode;
            colSampleID.Visible = isShowLotAndMode;

            SetInvisibleByHand();
        }

        /// <summary>
        /// Resets the new-bottle menu to its mark form and clears the chart before drawing, so a
        /// missing model leaves an empty chart. The show type is set before SetData and Render.
        /// </summary>
        private void RefreshDataInfo()
        {
            UpdateNewBottleState(true);
            singleQcCtrl.ClearData();
            if (null == LJMultiQCViewModel.Instance.Data || null == LJMultiQCViewModel.Instance.Data.QCSetInfo)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCSinglePanel.RefreshDataInfo : model data is null.");
                return;
            }

            singleQcCtrl.SqcShowType = ControlPointSelectCondition;
            singleQcCtrl.SetData(CurrSqcResult);
            singleQcCtrl.Render();
            singleQcCtrl.End();
        }

        /// <summary>
        /// Same as the overload above, but draws a given result, does not reset the new-bottle
        /// menu, and stops after clearing when the result is null.
        /// </summary>
        private void RefreshDataInfo(SqcResult sqcResult)
        {
            singleQcCtrl.ClearData();
            if (null == LJMultiQCViewModel.Instance.Data || null == LJMultiQCViewModel.Instance.Data.QCSetInfo)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCSinglePanel.RefreshDataInfo : model data is null.");
                return;
            }

            if (null == sqcResult)
            {
                return;
            }

            singleQcCtrl.SqcShowType = ControlPointSelectCondition;
            singleQcCtrl.SetData(sqcResult);
            singleQcCtrl.Render();
            singleQcCtrl.End();
        }

        /// <summary>
        /// Empties the tips box when there is no model data; otherwise it shows the stored
        /// conclusion for the current parameter and condition.
        /// </summary>
        private void RefreshComment()
        {
            if (null == LJMultiQCViewModel.Instance.Data || null == LJMultiQCViewModel.Instance.Data.QCSetInfo)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCSinglePanel.RefreshDataInfo : model data is null.");
                tbxTips.Text = string.Empty;
                return;
            }

            tbxTips.Text = ChannelLostControlComment;
        }

        /// <summary>
        /// Both boxes are cleared first, so a missing model or range leaves them empty rather than
        /// showing the previous parameter's values.
        /// </summary>
        private void RefreshMeanSd()
        {
            tbxSd.Text = string.Empty;
            tbxXmean.Text = string.Empty;
            if (null == LJMultiQCViewModel.Instance.Data || null == LJMultiQCViewModel.Instance.Data.QCSetInfo)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCSinglePanel.RefreshDataInfo : model data is null.");
                return;
            }

            QCParamVariableRange range = CurrentParamRange;

            if (null == range)
            {
                return;
            }
            // Values are formatted with one extra digit in the current culture, matching how
            // IsContentChanged and SaveMeanSD parse them back; for example, format "F3" turns
            // 5.1234 into "5.123".
            string fmt = GetParamFmt(range.Name, range.Unit, AddDigit);
            if (!string.IsNullOrEmpty(fmt) && range.SD.HasValue && range.Mean.HasValue)
            {
                tbxSd.Text = range.SD.Value.ToString(fmt, CultureInfo.CurrentCulture);
                tbxXmean.Text = range.Mean.Value.ToString(fmt, CultureInfo.CurrentCulture);
            }
            SetMeanSDDigit();
        }

        /// <summary>
        /// Rebuilds the analysis list from a rule bit set. Each flag is tested independently, so a
        /// combined code yields one line per rule; for example, TwoS1 together with R4S gives a
        /// warning line followed by an error line.
        /// </summary>
        private void RefreshReason(QCLostRuleCode code)
        {
            listBoxAnalyzeText.Items.Clear();
            if (null == LJMultiQCViewModel.Instance.Data || null == LJMultiQCViewModel.Instance.Data.QCSetInfo)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCSinglePanel.RefreshDataInfo : model data is null.");
                return;
            }

            if ((code & QCLostRuleCode.TwoS1) != QCLostRuleCode.None)
            {
                listBoxAnalyzeText.Items.Add(ResManager.GetStrOrId(@"IDS_QC_WARNING")
                    + ResManager.GetStrOrId(@"IDS_QC_LOSTCONTROL_ONE2SD"));
            }
            if ((code & QCLostRuleCode.ThreeS1) != QCLostRuleCode.None)
            {
                listBoxAnalyzeText.Items.Add(ResManager.GetStrOrId(@"IDS_QC_RANDOM_ERROR")
                    + ResManager.GetStrOrId(@"IDS_QC_LOSTCONTROL_ONE3SD"));
            }
            if ((code & QCLostRuleCode.TwoS2) != QCLostRuleCode.None)
            {
                listBoxAnalyzeText.Items.Add(ResManager.GetStrOrId(@"IDS_QC_SYSTEM_ERROR")
                    + ResManager.GetStrOrId(@"IDS_QC_LOSTCONTROL_TWO2SD"));
            }
            if ((code & QCLostRuleCode.OneS3) != QCLostRuleCode.None)
            {
                listBoxAnalyzeText.Items.Add(ResManager.GetStrOrId(@"IDS_QC_SYSTEM_ERROR")
                    + ResManager.GetStrOrId(@"IDS_QC_LOSTCONTROL_TRHEE1SD"));
            }
            if ((code & QCLostRuleCode.OneS4) != QCLostRuleCode.None)
            {
                listBoxAnalyzeText.Items.Add(ResManager.GetStrOrId(@"IDS_QC_SYSTEM_ERROR")
                    + ResManager.GetStrOrId(@"IDS_QC_LOSTCONTROL_FOUR1SD"));
            }
            if ((code & QCLostRuleCode.SevenT) != QCLostRuleCode.None)
            {
                listBoxAnalyzeText.Items.Add(ResManager.GetStrOrId(@"IDS_QC_SYSTEM_ERROR")
                    + ResManager.GetStrOrId(@"IDS_QC_LOSTCONTROL_SEVEN"));
            }
            if ((code & QCLostRuleCode.EightX) != QCLostRuleCode.None)
            {
                listBoxAnalyzeText.Items.Add(ResManager.GetStrOrId(@"IDS_QC_SYSTEM_ERROR")
                    + ResManager.GetStrOrId(@"IDS_QC_LOSTCONTROL_EIGHT"));
            }
            if ((code & QCLostRuleCode.TenX) != QCLostRuleCode.None)
            {
                listBoxAnalyzeText.Items.Add(ResManager.GetStrOrId(@"IDS_QC_SYSTEM_ERROR")
                    + ResManager.GetStrOrId(@"IDS_QC_LOSTCONTROL_TEN"));
            }
            if ((code & QCLostRuleCode.TwelveX) != QCLostRuleCode.None)
            {
                listBoxAnalyzeText.Items.Add(ResManager.GetStrOrId(@"IDS_QC_SYSTEM_ERROR")
                    + ResManager.GetStrOrId(@"IDS_QC_LOSTCONTROL_TWEVEL"));
            }
            if ((code & QCLostRuleCode.R4S) != QCLostRuleCode.None)
            {
                listBoxAnalyzeText.Items.Add(ResManager.GetStrOrId(@"IDS_QC_SYSTEM_ERROR")
                    + ResManager.GetStrOrId(@"IDS_QC_SINGLE_R4S_DESCRIPTION"));
            }
        }

        /// <summary>
        /// Saves the typed mean and SD with the current parameter's unit for the current channel.
        /// Failed validation returns false without saving.
        /// </summary>
        private bool SaveMeanSD()
        {
            if (IsEffectMeanSD())
            {
                QCParamVariableRange item = new QCParamVariableRange();

                item.Name = curParaName;
                item.Mean = Convert.ToDouble(tbxXmean.Text);
                item.SD = Convert.ToDouble(tbxSd.Text);
                item.Unit = CurParaUnit;

                return QCLJSingleGraphViewModel.Instance.SetLJSingleGraphModelParamMeanSd(item, CurChannelType);
            }

            return false;
        }

        /// <summary>
        /// Saves the trimmed tips text as the conclusion for the current parameter and point
        /// condition, stamped with the current time.
        /// </summary>
        private bool SaveParamConclusion()
        {
            QCParamOutOfControlConclusion item =
                    new QCParamOutOfControlConclusion
                    {
                        Conclusion = tbxTips.Text.Trim(),
                        Time = DateTimeHelper.Now,
                        Condition = CurPointSelectCondition,
                        Name = curParaName
                    };

            return QCLJSingleGraphViewModel.Instance.SetLJSingleGraphModelParamConclusion(item, CurChannelType);
        }

        /// <summary>
        /// Both boxes must be filled, and the hint points at the SD box first when both are empty.
        /// The DTO must also have QCSetInfo.
        /// </summary>
        private bool IsEffectMeanSD()
        {
            if (string.IsNullOrEmpty(tbxSd.Text) || string.IsNullOrEmpty(tbxXmean.Text))
            {
                Control tbx = string.IsNullOrEmpty(tbxSd.Text) ? tbxSd : tbxXmean;
                tips.ShowTips(tbx, ResManager.GetStrOrId(@"IDS_SET_CANNOT_EMPTY"));
                return false;
            }

            if (null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto
                || null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.QCSetInfo)
            {
                tips.ShowTips(tbxXmean, ResManager.GetStrOrId(@"IDS_INVALID_QCFILE"));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns a chart index into the identifier of the test point at that index. This works
        /// because CurrSqcResult builds one chart entry per test point in TestPoints order. A
        /// negative or out-of-range index, or missing data, gives an empty string.
        /// </summary>
        private string SelectPointIdentifier(int pointIndex)
        {
            if (0 > pointIndex)
            {
                return string.Empty;
            }

            if (null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto
                || null == QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo
                || 0 >= QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.Count)
            {
                return string.Empty;
            }

            QCChannelInfo qcChannelInfo
                = QCLJSingleGraphViewModel.Instance.QCLJsingleGraphDto.ChannelInfo.
                FirstOrDefault(item => (CountChannelType)item.Type == CurChannelType);

            if (null == qcChannelInfo 
                || !qcChannelInfo.ParamRangeInfo.Keys.Contains(curParaName)
                || qcChannelInfo.TestPoints == null 
                || 0 >= qcChannelInfo.TestPoints.Count)
            {
                return string.Empty;
            }

            QCPointInfo[] qcPointInfos = qcChannelInfo.TestPoints.ToArray();

            if (pointIndex > qcPointInfos.Length - 1)
            {
                return string.Empty;
            }

            return qcPointInfos[pointIndex].Identifier;
        }

        /// <summary>
        /// Shared SelectedIndexChanging handler for the point, channel and parameter combos; the
        /// change is cancelled when the save prompt is cancelled or the save fails.
        /// </summary>
        private void OnCmbSelectedChangingEvent(object sender, CancelEventArgs e)
        {
            e.Cancel = !AttentionSave();
        }

        #region others
        /// <summary>
        /// The dialog opens only after pending edits are saved or discarded, so it starts from the
        /// stored values for the current parameter, channel and condition.
        /// </summary>
        private void OnBtnComputeTargetClick(object sender, EventArgs e)
        {
            if (!AttentionSave())
            {
                return;
            }

            using (QCCalMeanSDForm batchConclsion = new QCCalMeanSDForm(curParaName, CurChannelType
                                                                        , CurPointSelectCondition))
            {
                batchConclsion.ShowDialog(this);
            }
        }

        /// <summary>
        /// Saves mean, SD and conclusion while the base class's token timer is paused. An unchanged
        /// state counts as success without saving, and the timer restarts in the finally only if it
        /// was running.
        /// </summary>
        private bool SaveCurrentContent()
        {
            System.Windows.Forms.Timer deltaTimer = TimerQcSetToken;
            bool isTimerEnabled = deltaTimer.Enabled;
            try
            {
                if (isTimerEnabled)
                {
                    // The timer is stopped and then the thread sleeps 100 ms, so a tick does not
                    // overlap the save.
                    deltaTimer.Stop();
                    System.Threading.Thread.Sleep(100);
                }
                if (!IsContentChanged)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SaveCurrentContent IsContentChanged false");
                    return true;
                }

                bool saved = SaveMeanSD();

                // The conclusion is saved only when the mean/SD save succeeded, because &&
                // short-circuits.
                return saved && SaveParamConclusion();
            }
            finally
            {
                if (isTimerEnabled)
                {
                    deltaTimer.Start();
                }
            }
        }

        /// <summary>
        /// Gate for any action that would lose edits. Yes saves and proceeds only if the save
        /// succeeds, No reloads the stored values and proceeds, and Cancel or closing the box
        /// returns false to block the action.
        /// </summary>
        private bool AttentionSave()
        {
            if (IsContentChanged)
            {
                DialogResult result = MessageBox.Show(
                    this, ResManager.GetStrOrId(@"IDS_SET_SAVE_CURRENT_SETTRING")
                    , ResManager.GetStrOrId(@"IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);

                switch (result)
                {
                    case DialogResult.Yes:
                        return SaveCurrentContent();
                    case DialogResult.No:
                        SetOrgDataInfo();
                        return true;
                    default:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Three-way compare with tolerance. For example, Compare(1.0, 1.0000005, 0.000001) gives
        /// 0, and Compare(1.1, 1.0, 0.000001) gives 1.
        /// </summary>
        private int Compare(double value1, double value2, double epsilion)
        {
            if (Math.Abs(value1 - value2) <= epsilion)
            {
                return 0;
            }
            if (value1 > value2)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Same lookup as ChannelLostControlReason, but for a given channel entry; a null entry
        /// gives None.
        /// </summary>
        private QCLostRuleCode GetChannelLostControlReason(QCChannelInfo info)
        {
            if (null == info)
            {
                return QCLostRuleCode.None;
            }

            QCParamLostRuleCode[] pocc = info.ParamLostRuleCode.ToArray();
            if (null == pocc)
            {
                return QCLostRuleCode.None;
            }

            QCParamLostRuleCode model = pocc.FirstOrDefault(item => null != item
                        && item.Name == curParaName && item.Condition == CurPointSelectCondition);

            return null == model ? QCLostRuleCode.None : model.LostRoleCode;
        }

        /// <summary>
        /// Same construction as CurrSqcResult, but for a given channel, parameter and range. It
        /// returns null when there are no points, when no point carries the parameter, or when the
        /// range lacks an SD or mean.
        /// </summary>
        private SqcResult GetSqcResult(QCChannelInfo info, string paraName, QCParamVariableRange range)
        {
            if (null == info || info.TestPoints == null || 0 >= info.TestPoints.Count)
            {
                return null;
            }

            QCPointInfo[] testPoints = info.TestPoints.ToArray();
            int testPointsLen = testPoints.Length;

            string unit = string.Empty;
            if (testPoints.Count(p => p.ParamControlStatus.Keys.Contains(paraName)
                                && p.ParamResults.Count(n => n.Name == paraName) > 0) <= 0)
            {
                return null;
            }

            OneSqcResult[] arr = new OneSqcResult[testPointsLen];
            for (int i = 0; i < testPointsLen; i++)
            {
                QCPointParamFinalResult model =
                    testPoints[i].ParamResults.FirstOrDefault(n => n.Name == paraName);
                OneSqcResult item = arr[i];
                if (null == model)
                {
                    item.Isvalid = false;
                    item.PointStatus = QCPointStatus.InControl;
                    item.SqcOperator = testPoints[i].Operater;
                    item.SqcDate = testPoints[i].Time;
                    item.NewBottle = testPoints[i].IsNewBottle;
                    item.SqcValue = EmptyParamValue;
                    item.IsCurrent = testPoints[i].Show;
                    arr[i] = item;
                    unit = string.IsNullOrEmpty(unit) ? string.Empty : unit;
                }
                else
                {
                    item.Isvalid = model.IsResultValid;
                    item.PointStatus = testPoints[i].ParamControlStatus.Keys.Contains(paraName) ? QCHelper.ToQCPointStatus(testPoints[i].ParamControlStatus[paraName]) : QCPointStatus.InControl;
                    item.SqcOperator = testPoints[i].Operater;
                    item.SqcDate = testPoints[i].Time;
                    item.NewBottle = testPoints[i].IsNewBottle;
                    double temDouble = 0;
                    double.TryParse((model.Result).ToString(), out temDouble);
                    item.SqcValue = temDouble;
                    item.IsCurrent = testPoints[i].Show;
                    arr[i] = item;
                    unit = model.Unit;
                }
            }

            if (null == range.SD || null == range.Mean)
            {
                return null;
            }

            string showFmt = GetParamFmt(paraName, unit);
            string digitFmt = GetParamFmt(paraName, unit, AddDigit);
            string sdCvFmt = "F3";

            return new SqcResult(DataDictionary.GetParamName(paraName), showFmt, digitFmt, sdCvFmt, range.Mean.Value,
                range.SD.Value, range.SD.Value / range.Mean.Value * 100, ParamShowHigh, ParamShowLow, arr);
        }

        /// <summary>
        /// Returns an empty string for an empty parameter name; otherwise it returns the helper's
        /// format, and addDigit adds decimal places.
        /// </summary>
        private string GetParamFmt(string paraName, string unit, int addDigit = 0)
        {
            bool isSucceed = false;
            if (string.IsNullOrEmpty(paraName))
            {
                return string.Empty;
            }
            try
            {
                isSucceed = true;
                return ParamResultHelper.GetResultFormat(paraName, unit, addDigit);
            }

            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                !isSucceed
                , @"QCSinglePanel GetParamFmt,paraName is {0},unit is {1}"
                , paraName, unit);
            }
        }

        /// <summary>
        /// Discards edits by redrawing the chart, tips, rules and mean/SD from the stored DTO;
        /// nothing happens when the DTO is empty.
        /// </summary>
        private void SetOrgDataInfo()
        {
            if (!ISDtoEmpty)
            {
                RefreshDataInfo();
                RefreshComment();
                RefreshReason(ChannelLostControlReason);
                RefreshMeanSd();
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Reloads the multi-file model and rebuilds the grid whenever the base class refreshes the
        /// QC settings, as OnEnter does.
        /// </summary>
        protected override void RefreshQcSet()
        {
            base.RefreshQcSet();
            LJMultiQCViewModel.Instance.RefreshViewModel();
            RefreshFileInfo();
        }
    }
}
