/*
 * Handles the display settings of the monthly QC panel. It finds a parameter's unit from the test
 * points in the shared QCLJMonthlyGraphicViewModel, and copies the mean and SD text boxes to and
 * from a RangeInfo dictionary. It also restores and saves the graph display choices through the
 * combo boxes and QCManagementService, and keeps the last used parameter and level for each
 * instrument and channel type in QCMonthLastUsedConfig. The rest refreshes the combos, view model
 * and graphics when the display parameter changes, builds the lot-combo-to-level map once, fixes a
 * row height on resize and disposes components.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class QCMonthPanel : QCPanelBase
    {
        /// <summary>
        /// 获取当前指定参数项的数值单位
        /// </summary>
        /// <param name="paraName"></param>
        /// <returns></returns>
        private string GetCurrentParaUnit(string paraName)
        {
            // The success flag drives the finally block, so the call is logged whenever no unit
            // was found, including the early return for an empty name and any exception.
            bool success = false;
            string unit = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(paraName))
                {
                    return unit;
                }

                QCLJMonthlyGraphicModel graphicModel = QCLJMonthlyGraphicViewModel.Instance.QCLjMonthlyGraphModelDto;
                if (!graphicModel.IsLJQCBatchModelEmpty())
                {
                    List<QCBatchSummary[]> summaryList = new List<QCBatchSummary[]>();
                    // Takes the levels supported by the current display type, dropping the enum's
                    // default value so it is never queried.
                    QCMaterialLevel[] materialLevels = QCMonthPanelDisplayTypeHelper.GetSupportLevelTypes(this.curPanelDisplayType).Except(new QCMaterialLevel[] { default(QCMaterialLevel) }).ToArray();
                    foreach (QCMaterialLevel materialLevel in materialLevels)
                    {
                        // A level may yield a null summary array; the loop below skips it.
                        summaryList.Add(graphicModel.GetQCBathchSummary(materialLevel));
                    }

                    foreach (var summary in summaryList)
                    {
                        if (summary == null)
                        {
                            continue;
                        }

                        foreach (QCBatchSummary level in summary)
                        {
                            if (level == null)
                            {
                                continue;
                            }

                            // Looks up the channel for this summary's identifier, the current
                            // channel type and the requested parameter; channels without test
                            // points are skipped.
                            QCChannelInfo channelInfo = QCLJMonthlyGraphicViewModel.Instance.GetChannelInfo(level.Identifier,
                                                                                    this.CurChannelType,
                                                                            paraName);
                            if (channelInfo == null || channelInfo.TestPoints == null || channelInfo.TestPoints.Count <= 0)
                            {
                                continue;
                            }

                            QCPointInfo[] testPoints = channelInfo.TestPoints.ToArray();
                            // A point qualifies only when its ParamControlStatus has the parameter
                            // as a key and its ParamResults hold a result with that name; the unit
                            // comes from the first qualifying point.
                            if (testPoints != null && testPoints.Count(p => p.ParamControlStatus.Keys.Contains(paraName)
                                && p.ParamResults.Count(n => n.Name == paraName) > 0) > 0)
                            {
                                QCPointInfo unParticipatePoint = testPoints.FirstOrDefault(p => p.ParamControlStatus.Keys.Contains(paraName)
                                && p.ParamResults.Count(n => n.Name == paraName) > 0);
                                QCPointParamFinalResult result = unParticipatePoint == null ? null : unParticipatePoint.ParamResults.FirstOrDefault(n => n.Name == paraName);
                                // If that result's unit is empty, the search goes on with the next
                                // summary, and a later nonempty unit replaces it.
                                unit = result == null ? string.Empty : result.Unit;
                                if (!string.IsNullOrEmpty(unit))
                                {
                                    break;
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(unit))
                        {
                            // Leaves the outer loop too once a unit is found, so the first
                            // nonempty unit in level order wins.
                            break;
                        }
                    }

                    // An empty unit counts as failure, even if points were found.
                    success = !string.IsNullOrEmpty(unit);
                }

                return unit;
            }
            finally
            {
                if (!success)
                {
                    TraceLogger.RecordInfo(
                        "QCMonthPanel, GetCurrentParaUnit  paraName is {0}, unit is {1}, channelType is{2}",
                        paraName, unit, CurChannelType);
                }
            }
        }

        private Dictionary<RangeInfoType, RangeInfo> GetRangeInfo()
        {
            // Snapshots the six mean/SD text box pairs keyed by RangeInfoType. SetOrgRangeInfo
            // writes such a dictionary (orgRangeInfo) back into the same boxes.
            return new Dictionary<RangeInfoType, RangeInfo>
            {
                { RangeInfoType.HighOne ,new RangeInfo(tbxHighMean1.Text, tbxHighSD1.Text) },
                { RangeInfoType.HighTwo ,new RangeInfo(tbxHighMean2.Text, tbxHighSD2.Text) },
                { RangeInfoType.NormalOne ,new RangeInfo(tbxNormalMean1.Text, tbxNormalSD1.Text) },
                { RangeInfoType.NormalTwo ,new RangeInfo(tbxNormalMean2.Text, tbxNormalSD2.Text) },
                { RangeInfoType.LowOne ,new RangeInfo(tbxLowMean1.Text, tbxLowSD1.Text) },
                { RangeInfoType.LowTwo ,new RangeInfo(tbxLowMean2.Text, tbxLowSD2.Text) },
            };
        }

        private void SetOrgRangeInfo()
        {
            // A key missing from orgRangeInfo clears both of its boxes instead of keeping the old
            // text.
            tbxHighMean1.Text = orgRangeInfo.Keys.Contains(RangeInfoType.HighOne) ? orgRangeInfo[RangeInfoType.HighOne].Mean : string.Empty;
            tbxHighSD1.Text = orgRangeInfo.Keys.Contains(RangeInfoType.HighOne) ? orgRangeInfo[RangeInfoType.HighOne].Sd : string.Empty;
            tbxHighMean2.Text = orgRangeInfo.Keys.Contains(RangeInfoType.HighTwo) ? orgRangeInfo[RangeInfoType.HighTwo].Mean : string.Empty;
            tbxHighSD2.Text = orgRangeInfo.Keys.Contains(RangeInfoType.HighTwo) ? orgRangeInfo[RangeInfoType.HighTwo].Sd : string.Empty;
            tbxNormalMean1.Text = orgRangeInfo.Keys.Contains(RangeInfoType.NormalOne) ? orgRangeInfo[RangeInfoType.NormalOne].Mean : string.Empty;
            tbxNormalSD1.Text = orgRangeInfo.Keys.Contains(RangeInfoType.NormalOne) ? orgRangeInfo[RangeInfoType.NormalOne].Sd : string.Empty;
            tbxNormalMean2.Text = orgRangeInfo.Keys.Contains(RangeInfoType.NormalTwo) ? orgRangeInfo[RangeInfoType.NormalTwo].Mean : string.Empty;
            tbxNormalSD2.Text = orgRangeInfo.Keys.Contains(RangeInfoType.NormalTwo) ? orgRangeInfo[RangeInfoType.NormalTwo].Sd : string.Empty;
            tbxLowMean1.Text = orgRangeInfo.Keys.Contains(RangeInfoType.LowOne) ? orgRangeInfo[RangeInfoType.LowOne].Mean : string.Empty;
            tbxLowSD1.Text = orgRangeInfo.Keys.Contains(RangeInfoType.LowOne) ? orgRangeInfo[RangeInfoType.LowOne].Sd : string.Empty;
            tbxLowMean2.Text = orgRangeInfo.Keys.Contains(RangeInfoType.LowTwo) ? orgRangeInfo[RangeInfoType.LowTwo].Mean : string.Empty;
            tbxLowSD2.Text = orgRangeInfo.Keys.Contains(RangeInfoType.LowTwo) ? orgRangeInfo[RangeInfoType.LowTwo].Sd : string.Empty;

        }

        private void InitQCMonthGraphDisplayInfo()
        {
            // With no saved display info the combos keep their current selections.
            if (displayInfo == null)
            {
                return;
            }

            try
            {
                // Index mapping: Single gives 0, any other draw type gives 1.
                this.cbxQcGraphDrawType.SelectedIndex = displayInfo.GraphDrawType == QCGraphDrawType.Single ? 0 : 1;
                // Point combo mapping: One with not-participating points shown gives 0, One
                // without them gives 1, any other condition gives 2.
                this.cbxQCPoint.SelectedIndex = displayInfo.PointSelectCondition == QCPointSelectCondition.One ? (displayInfo.ShowNotParticipateInPoint ? 0 : 1) : 2;
                // Read after the combo is set, so the remembered condition matches what was just
                // restored.
                this.lastPointSelectCondition = CurPointSelectCondition;
				//CRP不支持“Ratio”，如果下次上机配置从旧版本升级，则强制转换为“Abs”。
              if (this.curPanelDisplayType == QCMonthPanelDisplayType.CRP || !DisplayConfigHelper.Instance.AllowSelectQcMonthType)
                {
                    this.cbxQcDisplayType.SelectedIndex = 1;
                }
				else
                {
                    // Lot gives index 0; any other display type gives 1.
                    this.cbxQcDisplayType.SelectedIndex = displayInfo.DisplayType == QcMonthDisplayType.Lot ? 0 : 1;
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged; only critical ones are rethrown, so other failures
                // leave the combos partly set.
                ExceptionLogger.RecordInfo(ex);
                if (ex.IsCritialException())
                {
                    throw;
                }
            }
        }

        private void SetQCMonthGraphDisplayInfo()
        {
            // Builds the inverse of InitQCMonthGraphDisplayInfo from the current control-backed
            // properties and hands it to the QC management service.
            QCMonthGraphDisplayInfo info = new QCMonthGraphDisplayInfo();
            info.PointSelectCondition = CurPointSelectCondition;
            info.DisplayType = CurDisplayType;
            info.GraphDrawType = ShowOnOneGraph ? QCGraphDrawType.Single : QCGraphDrawType.Multi;
            info.ShowNotParticipateInPoint = ShowNotParticipateInPoint;
            ClientServiceOP.Instance.QCManagementService.SetQCMonthGraphDisplayInfo(info);
        }

        private void UpdateLastUsedItems()
        {
            // A missing parameter selection is stored as an empty string.
            string param = ((ParamComboxItem)cbxParam.SelectedItem == null) ? string.Empty : ((ParamComboxItem)cbxParam.SelectedItem).ParamName;
            string level = this.cbxLevel.Text;

            // Nothing is saved only when both are empty; if just one is empty, the other is still
            // saved with an empty parameter or no levels.
            if (string.IsNullOrEmpty(param) && string.IsNullOrEmpty(level))
            {
                return;
            }

            QCMonthLastUsedConfig cfg = ConfigProvider.ReadConfig<QCMonthLastUsedConfig>();
            InstrumentType instrument = this.instrumentType;
            InstrumentQCChannelType qcChannelType=this.curQcChannelType;
            // The config is searched by instrument and channel type together, so each pair keeps
            // its own last used entry.
            QCMonthLastUsedItem item = cfg.LastUsedItems.Find(p =>
                                            p.Instrument == instrument && p.QcChannelType==qcChannelType);

            QCMaterialLevel[] levels = GetLastQCLevels();

            if (item == null)
            {
                // The first use for a pair adds a new entry and writes the config at once.
                cfg.LastUsedItems.Add(new QCMonthLastUsedItem(instrument, param, levels, qcChannelType));
                cfg.UpdateConfig(false);
                return;
            }

            // Rewrites only when the parameter or the level set differs (compared with
            // UniqueCollectionEquals), so an unchanged selection causes no config write.
            if (!item.LastParam.Equals(param) || !CollectionAdditory.UniqueCollectionEquals(item.LastLevel, levels))
            {
                // Remove before add keeps a single entry per instrument and channel type.
                cfg.LastUsedItems.Remove(item);
                cfg.LastUsedItems.Add(new QCMonthLastUsedItem(instrument, param, levels, qcChannelType));
                cfg.UpdateConfig(false);
            }

        }

        private QCMaterialLevel[] GetLastQCLevels()
        {
            string levelStr = this.cbxLevel.Text;
            // An empty level combo means no levels, which UpdateLastUsedItems stores as an empty
            // array.
            if (string.IsNullOrEmpty(levelStr))
            {
                return new QCMaterialLevel[0];
            }

            // The combo text is looked up in each display type's text-to-levels dictionary. When
            // nothing matches, FirstOrDefault returns a default pair whose Value is null, which
            // the next check catches.
            var item = AllLevelItems.FirstOrDefault(p => p.Value.Keys.Contains(levelStr));
            if (item.Key == QCMonthPanelDisplayType.None || item.Value == null)
            {
                return new QCMaterialLevel[0];
            }

            return item.Value[levelStr];
        }

        //水平条改变的时候，需要重新选择查询条件
        private void OnQCDisplayParamChanged(object sender, EventArgs e)
        {
            // The last display item is read before the combos are rebuilt, so the parameter and
            // level combos are reselected to it.
            LastDisplayCfgItem item = this.LastDisplayInfo;
            this.RefreshParamComboxItems(item.ParamName);
            this.RefreshLevelComboxItems(item.Level);
            // The view model is refreshed with the new condition and display info before the level
            // tips, base info and graphics are refreshed.
            QCLJMonthlyGraphicViewModel.Instance.RefreshViewModel(CurPointSelectCondition,
                                                            CurDisplayInfo,
                                                            this.curQcChannelType, false, false);

            RefreshLevelTips();
            RefreshBaseInfo();
            RefreshGraphics();
        }

        private void InitControlToQCLevelDict()
        {
            // The map is built once; later calls keep the existing dictionary.
            if (ControlLevelDict != null)
            {
                return;
            }

            // Each pair of lot combos maps a display type to a material level. High maps Blood to
            // High, CRP to Normal and A1c to Crl1. The low combos have only a Blood entry, so for
            // CRP and A1c they map to no level.
            ControlLevelDict = CollectionAdditory.CreateDictionary<Control[], Dictionary<QCMonthPanelDisplayType, QCMaterialLevel>>(
                new Control[] { cbxHighLot1, cbxHighLot2 }, CollectionAdditory.CreateDictionary<QCMonthPanelDisplayType, QCMaterialLevel>(QCMonthPanelDisplayType.Blood, QCMaterialLevel.High, QCMonthPanelDisplayType.CRP, QCMaterialLevel.Normal, QCMonthPanelDisplayType.A1c, QCMaterialLevel.Crl1),
                new Control[] { cbxNormalLot1, cbxNormalLot2 }, CollectionAdditory.CreateDictionary<QCMonthPanelDisplayType, QCMaterialLevel>(QCMonthPanelDisplayType.Blood, QCMaterialLevel.Middle, QCMonthPanelDisplayType.CRP, QCMaterialLevel.Abnormal, QCMonthPanelDisplayType.A1c, QCMaterialLevel.Crl2),
                new Control[] { cbxLowLot1, cbxLowLot2 }, CollectionAdditory.CreateDictionary<QCMonthPanelDisplayType, QCMaterialLevel>(QCMonthPanelDisplayType.Blood, QCMaterialLevel.Low));
        }

        private void QCMonthPanel_SizeChanged(object sender, EventArgs e)
        {
            // Skips layout while the panel has an empty size.
            if (this.Size == Size.Empty)
            {
                return;
            }

            // Once the display type panel extends past topLayoutMinHeight, row 1 is fixed at 90.
            // Layout is suspended during the change and performed once afterwards.
            if (this.panelQcDisplayType.Bottom > topLayoutMinHeight)
            {
                this.tblMain.SuspendLayout();
                var rowStyles = this.tblMain.RowStyles;
                rowStyles[1].Height = 90;
                this.tblMain.ResumeLayout(false);
                this.tblMain.PerformLayout();
            }

        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose; the base class is
            // always called afterwards.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
