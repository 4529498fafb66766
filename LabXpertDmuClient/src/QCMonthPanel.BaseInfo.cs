/*
 * Fills the QC month panel's base-info area with lot combo boxes, validity-date labels and mean/SD
 * text boxes, one row per material level and up to two lot columns. RefreshQCChannel sets
 * curPanelDisplayType and curQcChannelType from the instrument's channel. RefreshBaseInfo then
 * uses curPanelDisplayType to pick which rows are visible and which material levels feed them. For
 * each row, SetSingleQCLevelBaseInfo rebuilds the lot lists only when the set of lots has changed,
 * and otherwise keeps the user's current selections. AttentionSave decides whether pending edits
 * may be left: saved, discarded or kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class QCMonthPanel : QCPanelBase
    {
        /// <summary>
        /// CRP is checked before SAA, so a parameter in both sets maps through CRP. Any other
        /// parameter maps to Default regardless of channelShowStr.
        /// </summary>
        private CountChannelType GetChannelTypeEnum(string channelShowStr, String paramName)
        {
            if(DictionaryServiceOP.CrpParams.Contains(paramName))
                return GetCrpChannelTypeEnum(channelShowStr);

            if (DictionaryServiceOP.SaaParams.Contains(paramName))
                return GetSaaChannelTypeEnum(channelShowStr);

            return CountChannelType.Default;
        }


        /// <summary>
        /// Returns true when the caller may go on. Yes gives the outcome of the save, No discards
        /// the edits and gives true, and Cancel or closing the box gives false. When nothing has
        /// changed it returns true without asking.
        /// </summary>
        private bool AttentionSave()
        {
            if (this.IsContentChanged)
            {
                DialogResult result = MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_SET_SAVE_CURRENT_SETTRING"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);
                switch (result)
                {
                    case DialogResult.Yes:
                        return this.SaveQcMonthPanelContent();
                    case DialogResult.No:
                        // Discarding edits puts the original range info back first, so the graph
                        // redrawn on the next line shows the unedited values.
                        this.SetOrgRangeInfo();
                        this.ManualRefreshGraphics();
                        return true;
                    default:
                        return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Resets all six lot columns (two per level). RefreshBaseInfo uses it when there is no
        /// data to show.
        /// </summary>
        private void ClearBaseInfo()
        {
            ClearOneBaseInfo(cbxHighLot1, lblHighValidateContent1, tbxHighMean1, tbxHighSD1);
            ClearOneBaseInfo(cbxHighLot2, lblHighValidateContent2, tbxHighMean2, tbxHighSD2);
            ClearOneBaseInfo(cbxNormalLot1, lblNormalValidateContent1, tbxNormalMean1, tbxNormalSD1);
            ClearOneBaseInfo(cbxNormalLot2, lblNormalValidateContent2, tbxNormalMean2, tbxNormalSD2);
            ClearOneBaseInfo(cbxLowLot1, lblLowValidateContent1, tbxLowMean1, tbxLowSD1);
            ClearOneBaseInfo(cbxLowLot2, lblLowValidateContent2, tbxLowMean2, tbxLowSD2);
        }

        /// <summary>
        /// After this the combo box holds exactly one item, QCBacthInfo.Empty. A later
        /// GetAllQCBacthInfos on it therefore returns a one-item list, which
        /// SetSingleQCLevelBaseInfo compares against the fresh lot list. All inputs are disabled so
        /// nothing can be edited while no data is loaded.
        /// </summary>
        private void ClearOneBaseInfo(MRComboBox cbxLot, MRLabel lblValidate, MRTextBox txtMean, MRTextBox txtSd)
        {
            cbxLot.Items.Clear();
            cbxLot.Items.Add(QCBacthInfo.Empty);
            cbxLot.Enabled = false;
            lblValidate.Text = string.Empty;
            lblValidate.BackColor = Color.Transparent;
            txtMean.Text = string.Empty;
            txtMean.Enabled = false;
            txtSd.Text = string.Empty;
            txtSd.Enabled = false;
        }


        /// <summary>
        /// A1c keeps the instrument's own channel type, CRP is fixed to CRP, and Blood or any other
        /// type falls back to BloodRoutine.
        /// </summary>
        private void RefreshQCChannel()
        {
            // The display type is derived from the instrument's channel type. The rest of this
            // file, including RefreshBaseInfo, branches on it, so this should run before
            // RefreshBaseInfo.
            this.curPanelDisplayType = QCMonthPanelDisplayTypeHelper.GetPanelDisplayType(instrumentQCChannelType);
            switch (curPanelDisplayType)
            {
                case QCMonthPanelDisplayType.A1c:
                    SetChannelComboxVisible(false, false, false);
                    this.curQcChannelType = this.instrumentQCChannelType;
                    break;
                case QCMonthPanelDisplayType.CRP:
                    SetChannelComboxVisible(true, false, true);
                    this.curQcChannelType = InstrumentQCChannelType.CRP;
                    break;
                case QCMonthPanelDisplayType.Blood:
                default:
                    SetChannelComboxVisible(true, true, false);
                    this.curQcChannelType = InstrumentQCChannelType.BloodRoutine;
                    // The handler is detached while SelectedIndex is forced back to 0, so the
                    // reset does not run OnCmbBloodChannelSelectedIndexChanged during a refresh.
                    // Reattaching it afterwards lets the user's later selections fire it again.
                    this.cmbBloodChannel.SelectedIndexChanged -= this.OnCmbBloodChannelSelectedIndexChanged;
                    this.cmbBloodChannel.SelectedIndex = 0;
                    this.cmbBloodChannel.SelectedIndexChanged += this.OnCmbBloodChannelSelectedIndexChanged;
                    break;
            }
        }

        /// <summary>
        /// The arguments map to the channel label, the blood channel combo and the CRP channel
        /// combo, in that order. A1c hides all three, CRP shows the label with the CRP combo, and
        /// Blood shows the label with the blood combo.
        /// </summary>
        private void SetChannelComboxVisible(bool visibleChanelLable, bool visibleBlood, bool visibleCrp)
        {
            this.lblChannel.Visible = visibleChanelLable;
            this.cmbBloodChannel.Visible = visibleBlood;
            this.cbxChannel.Visible = visibleCrp;
        }

        private void RefreshBaseInfo()
        {
            try
            {
                // The display-type selector is shown only when the display configuration allows
                // choosing the month type and the panel is not in CRP IVD mode.
                bool visible = DisplayConfigHelper.Instance.AllowSelectQcMonthType && !IsCrpIVD;
                //A1C和CRP通道只显示一列
                new List<Control>{
                    lblLowlLot1, lblLowlLot2,cbxLowLot1,cbxLowLot2,
                    lblLowValidate1, lblLowValidate2, lblLowValidateContent1, lblLowValidateContent2,
                     lblLowMean1, lblLowMean2, tbxLowMean1,
                     lblLowSD1, lblLowSD2, tbxLowSD1
                }.ForEach(c =>
                {
                    // A1c and CRP panels have only two material levels, so the whole Low row is
                    // hidden for them. The list also includes some Low column-2 controls;
                    // RefreshBaseInfoControls sets those again right after, so its result wins.
                    c.Visible = curPanelDisplayType != QCMonthPanelDisplayType.CRP
                                    && curPanelDisplayType != QCMonthPanelDisplayType.A1c;
                });

                // This must come after the loop above, because it overwrites the visibility of the
                // Low column-2 controls with the Month display-type condition.
                this.RefreshBaseInfoControls();
                this.lblQcDisplayType.Visible = visible;
                this.cbxQcDisplayType.Visible = visible;
                // With no data, every column is cleared and the method returns before orgRangeInfo
                // is recaptured. The finally block still lays out the table.
                if (IsDtoEmpty)
                {
                    ClearBaseInfo();
                    return;
                }
                // Material levels map onto the fixed High/Normal/Low rows. Blood maps High, Middle
                // and Low onto all three rows. A1c puts Crl1 in the High row and Crl2 in the
                // Normal row. CRP puts Normal in the High row and Abnormal in the Normal row.
                switch (curPanelDisplayType)
                {
                    case QCMonthPanelDisplayType.Blood:
                    default:
                        {
                            SetQCLevelBaseInfo(
                                QCLJMonthlyGraphicViewModel.Instance.QCLjMonthlyGraphModelDto.GetQCBathchSummary(QCMaterialLevel.High),
                                QCLJMonthlyGraphicViewModel.Instance.QCLjMonthlyGraphModelDto.GetQCBathchSummary(QCMaterialLevel.Middle),
                                QCLJMonthlyGraphicViewModel.Instance.QCLjMonthlyGraphModelDto.GetQCBathchSummary(QCMaterialLevel.Low));
                            break;
                        }
                    case QCMonthPanelDisplayType.A1c:
                        {
                            SetQCLevelBaseInfo(
                                QCLJMonthlyGraphicViewModel.Instance.QCLjMonthlyGraphModelDto.GetQCBathchSummary(QCMaterialLevel.Crl1),
                                QCLJMonthlyGraphicViewModel.Instance.QCLjMonthlyGraphModelDto.GetQCBathchSummary(QCMaterialLevel.Crl2));
                            break;
                        }
                    case QCMonthPanelDisplayType.CRP:
                        {
                            SetQCLevelBaseInfo(
                                QCLJMonthlyGraphicViewModel.Instance.QCLjMonthlyGraphModelDto.GetQCBathchSummary(QCMaterialLevel.Normal),
                                QCLJMonthlyGraphicViewModel.Instance.QCLjMonthlyGraphModelDto.GetQCBathchSummary(QCMaterialLevel.Abnormal));
                            break;
                        }
                }
                //获取原始显示的量程
                orgRangeInfo = GetRangeInfo();
            }
            finally
            {
                // Runs on every exit, including the early return for empty data, so visibility
                // changes made above always take effect in the table layout.
                tblMain.PerformLayout();
            }
        }

        /// <summary>
        /// Fills only the High and Normal rows and leaves the Low row untouched. The A1c and CRP
        /// branches use this overload, since their Low row is hidden.
        /// </summary>
        private void SetQCLevelBaseInfo(QCBatchSummary[] highSummaries, QCBatchSummary[] midSummaries)
        {
            SetSingleQCLevelBaseInfo(highSummaries, cbxHighLot1, cbxHighLot2, lblHighValidateContent1, lblHighValidateContent2,
                tbxHighSD1, tbxHighSD2, tbxHighMean1, tbxHighMean2);
            SetSingleQCLevelBaseInfo(midSummaries, cbxNormalLot1, cbxNormalLot2, lblNormalValidateContent1, lblNormalValidateContent2,
                 tbxNormalSD1, tbxNormalSD2, tbxNormalMean1, tbxNormalMean2);
            
        }

        /// <summary>
        /// Fills the High and Normal rows through the two-level overload, then the Low row, which
        /// the Blood branch needs.
        /// </summary>
        private void SetQCLevelBaseInfo(QCBatchSummary[] highSummaries, QCBatchSummary[] midSummaries, QCBatchSummary[] lowSummaries)
        {
            SetQCLevelBaseInfo( highSummaries,  midSummaries);
            SetSingleQCLevelBaseInfo(lowSummaries, cbxLowLot1, cbxLowLot2, lblLowValidateContent1, lblLowValidateContent2,
                 tbxLowSD1, tbxLowSD2, tbxLowMean1, tbxLowMean2);
        }

        //设置LJ系列控件的显示
        private void RefreshBaseInfoControls()
        {
            //模式2控件仅在模式2下显示
            new List<Control>{
                    // The second lot column of every row is shown only in Month display type.
                    // lblLowlLot2 and cbxLowLot2 are set here, then recomputed by the next list.
                    lblHighLot2,cbxHighLot2,
                    lblHighValidate2,lblHighValidateContent2,
                    lblHighMean2,tbxHighMean2,
                    lblHighSD2,tbxHighSD2,
                    lblNormalLot2,cbxNormalLot2,
                    lblNormalValidate2,lblNormalValidateContent2,
                    lblNormalMean2,tbxNormalMean2,
                    lblNormalSD2,tbxNormalSD2,
                    lblLowlLot2,cbxLowLot2}.ForEach(c =>
                    {
                        c.Visible = CurDisplayType == QcMonthDisplayType.Month;
                    });

            // This list must come after the one above, because it overrides the Low column-2
            // controls with the extra rule that A1c and CRP panels never show a Low row.
            new List<Control>{
                    lblLowlLot2,cbxLowLot2,
                    lblLowValidate2,lblLowValidateContent2,
                    lblLowMean2,tbxLowMean2,
                    lblLowSD2,tbxLowSD2
            }.ForEach(c =>
                {
                    c.Visible = CurDisplayType == QcMonthDisplayType.Month && curPanelDisplayType != QCMonthPanelDisplayType.CRP
                                && curPanelDisplayType != QCMonthPanelDisplayType.A1c;
                }
               );


            // Label texts are rebuilt on every refresh from resource strings. SpecailOne and
            // SpecialTwo are appended to tell column 1 apart from column 2 for the same caption.
            this.lblHighValidate1.Text = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + SpecailOne;
            this.lblHighValidate2.Text = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + SpecialTwo;
            this.lblNormalValidate1.Text = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + SpecailOne;
            this.lblNormalValidate2.Text = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + SpecialTwo;
            this.lblLowValidate1.Text = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + SpecailOne;
            this.lblLowValidate2.Text = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE") + SpecialTwo;

            this.lblHighLot1.Text = ResManager.GetStrOrId("IDS_LOT_NO") + SpecailOne;
            this.lblHighLot2.Text = ResManager.GetStrOrId("IDS_LOT_NO") + SpecialTwo;
            this.lblNormalLot1.Text = ResManager.GetStrOrId("IDS_LOT_NO") + SpecailOne;
            this.lblNormalLot2.Text = ResManager.GetStrOrId("IDS_LOT_NO") + SpecialTwo;
            this.lblLowlLot1.Text = ResManager.GetStrOrId("IDS_LOT_NO") + SpecailOne;
            this.lblLowlLot2.Text = ResManager.GetStrOrId("IDS_LOT_NO") + SpecialTwo;

            this.lblHighMean1.Text = ResManager.GetStrOrId("IDS_QC_XBAR") + SpecailOne;
            this.lblHighMean2.Text = ResManager.GetStrOrId("IDS_QC_XBAR") + SpecialTwo;
            this.lblNormalMean1.Text = ResManager.GetStrOrId("IDS_QC_XBAR") + SpecailOne;
            this.lblNormalMean2.Text = ResManager.GetStrOrId("IDS_QC_XBAR") + SpecialTwo;
            this.lblLowMean1.Text = ResManager.GetStrOrId("IDS_QC_XBAR") + SpecailOne;
            this.lblLowMean2.Text = ResManager.GetStrOrId("IDS_QC_XBAR") + SpecialTwo;

            this.lblHighSD1.Text = ResManager.GetStrOrId("IDS_LJ_QC_SD") + SpecailOne;
            this.lblHighSD2.Text = ResManager.GetStrOrId("IDS_LJ_QC_SD") + SpecialTwo;
            this.lblNormalSD1.Text = ResManager.GetStrOrId("IDS_LJ_QC_SD") + SpecailOne;
            this.lblNormalSD2.Text = ResManager.GetStrOrId("IDS_LJ_QC_SD") + SpecialTwo;
            this.lblLowSD1.Text = ResManager.GetStrOrId("IDS_LJ_QC_SD") + SpecailOne;
            this.lblLowSD2.Text = ResManager.GetStrOrId("IDS_LJ_QC_SD") + SpecialTwo;
        }

        /// <summary>
        /// Lot lists come from GetLJQCBatchModelLotNo; column two gets only QCBacthInfo.Empty
        /// outside Month type. A combo box is rebuilt only when its new list differs from its
        /// current items as a set. The selection then depends on the count. Example in Month type:
        /// lots [X, A, B] that changed select A at index 1 in column one and B at index 2 in column
        /// two. With [X, A], column one selects A and column two is cleared. With a single entry,
        /// both columns are cleared.
        /// </summary>
        private void SetSingleQCLevelBaseInfo(QCBatchSummary[] summaries, MRComboBox cbxOne, MRComboBox cbxTwo, MRLabel lotOne, MRLabel lotTwo,
            MRTextBox sdOne, MRTextBox sdTwo, MRTextBox meanOne, MRTextBox meanTwo)
        {
            //保存原显示状态
            QcMonthDisplayType curType = CurDisplayType;
            // Indices are captured before any Items.Clear below, because clearing the items resets
            // the selection. They are reapplied when the lot set is unchanged.
            int oldOneIndex = cbxOne.SelectedIndex;
            int oldTwoIndex = cbxTwo.SelectedIndex;

            //保存已经显示的信息
            List<QCBacthInfo> oneLots = GetLJQCBatchModelLotNo(summaries);
            // Outside Month type the second column always has a single Empty entry. This keeps
            // cbxTwo disabled and lets it be compared like any other list.
            List<QCBacthInfo> twoLots = curType != QcMonthDisplayType.Month ? new List<QCBacthInfo> { QCBacthInfo.Empty } : GetLJQCBatchModelLotNo(summaries);
            List<QCBacthInfo> oldOneBachInfos = GetAllQCBacthInfos(cbxOne);
            List<QCBacthInfo> oldTwoBachInfos = GetAllQCBacthInfos(cbxTwo);

            //是否需要更新
            bool oneNeedToRefreshCbx = !IsEqual(oneLots, oldOneBachInfos);
            // Skipping the rebuild when the lots are equal keeps the user's chosen lots across
            // refreshes. Rebuilding would force the default selection again.
            bool twoNeedToRefreshCbx = !IsEqual(twoLots, oldTwoBachInfos);

            //更新下拉列表
            if (oneNeedToRefreshCbx)
            {
                cbxOne.Items.Clear();
                cbxOne.Items.AddRange(oneLots.ToArray());
            }

            if (twoNeedToRefreshCbx)
            {
                cbxTwo.Items.Clear();
                cbxTwo.Items.AddRange(twoLots.ToArray());
            }


            //首次显示
            switch (oneLots.Count)
            {
                case 1:
                    SetSingleQCLevelBaseInfo(null, cbxOne, lotOne, sdOne, meanOne, 0);
                    SetSingleQCLevelBaseInfo(null, cbxTwo, lotTwo, sdTwo, meanTwo, 0);
                    break;
                case 2:
                    //缺省首次显示
                    if (oneNeedToRefreshCbx || twoNeedToRefreshCbx)
                    {
                        // Changed lots fall back to the default: the entry at index 1 of the new
                        // list is looked up by BatchNo in the summaries and shown in column one.
                        SetSingleQCLevelBaseInfo(summaries.FirstOrDefault(item => item.BatchNo == oneLots[1].BatchNo),
                            cbxOne, lotOne, sdOne, meanOne, 1);
                        SetSingleQCLevelBaseInfo(null, cbxTwo, lotTwo, sdTwo, meanTwo, 0);
                    }
                    else
                    {
                        //已经显示的批次信息
                        QCBacthInfo oldQcBatchInfo = cbxOne.SelectedItem as QCBacthInfo;
                        QCBacthInfo newQCBatchInfo = cbxTwo.SelectedItem as QCBacthInfo;

                        // Unchanged lots keep the current selection. The selected item's BatchNo
                        // is looked up again, so a refreshed summary updates mean and SD. If no
                        // summary matches, the column is cleared and reset to index 0.
                        QCBatchSummary summeryOne = oldQcBatchInfo == null ? null : summaries.FirstOrDefault(item => item.BatchNo == oldQcBatchInfo.BatchNo);
                        QCBatchSummary summeryTwo = newQCBatchInfo == null ? null : summaries.FirstOrDefault(item => item.BatchNo == newQCBatchInfo.BatchNo);
                        SetSingleQCLevelBaseInfo(summeryOne, cbxOne, lotOne, sdOne, meanOne, oldOneIndex);
                        SetSingleQCLevelBaseInfo(summeryTwo, cbxTwo, lotTwo, sdTwo, meanTwo, oldTwoIndex);
                    }

                    break;
                default:
                    if (oneNeedToRefreshCbx || twoNeedToRefreshCbx)
                    {
                        SetSingleQCLevelBaseInfo(summaries.FirstOrDefault(item => item.BatchNo == oneLots[1].BatchNo),
                            cbxOne, lotOne, sdOne, meanOne, 1);
                        // A second real lot is shown in column two only in Month type. Otherwise
                        // column two holds just Empty and is cleared.
                        if (curType == QcMonthDisplayType.Month)
                        {
                            SetSingleQCLevelBaseInfo(summaries.FirstOrDefault(item => item.BatchNo == oneLots[2].BatchNo),
                                cbxTwo, lotTwo, sdTwo, meanTwo, 2);
                        }
                        else
                        {
                            SetSingleQCLevelBaseInfo(null, cbxTwo, lotTwo, sdTwo, meanTwo, 0);
                        }
                    }
                    else
                    {
                        //已经显示的批次信息
                        QCBacthInfo oldQcBatchInfo = cbxOne.SelectedItem as QCBacthInfo;
                        QCBacthInfo newQCBatchInfo = cbxTwo.SelectedItem as QCBacthInfo;

                        QCBatchSummary summeryOne = oldQcBatchInfo == null ? null : summaries.FirstOrDefault(item => item.BatchNo == oldQcBatchInfo.BatchNo);
                        QCBatchSummary summeryTwo = newQCBatchInfo == null ? null : summaries.FirstOrDefault(item => item.BatchNo == newQCBatchInfo.BatchNo);
                        SetSingleQCLevelBaseInfo(summeryOne, cbxOne, lotOne, sdOne, meanOne, oldOneIndex);
                        SetSingleQCLevelBaseInfo(summeryTwo, cbxTwo, lotTwo, sdTwo, meanTwo, oldTwoIndex);
                    }
                    break;

            }

            //设置是否可选择
            cbxOne.Enabled = oneLots.Count > 1;
            // A combo box can be used only when it has more than one entry. So a single-entry
            // list, or column two outside Month type, stays disabled.
            cbxTwo.Enabled = twoLots.Count > 1;
        }

        /// <summary>
        /// Copies the combo items into a list for IsEqual. The foreach casts every item to
        /// QCBacthInfo; items added in this file are always of that type.
        /// </summary>
        private List<QCBacthInfo> GetAllQCBacthInfos(MRComboBox cbx)
        {
            List<QCBacthInfo> result = new List<QCBacthInfo>();
            if (cbx.Items == null || cbx.Items.Count <= 0)
                return result;

            foreach (QCBacthInfo item in cbx.Items)
            {
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Compares the two lists as sets, using Equals plus a count check, so order is ignored:
        /// [A, B] equals [B, A] and no rebuild happens. With duplicates, [A, A, B] also counts as
        /// equal to [A, B, B], because the counts match and each item exists in the other list.
        /// </summary>
        private bool IsEqual(List<QCBacthInfo> batchInfo1, List<QCBacthInfo> batchInfo2)
        {
            if (batchInfo1 == null && batchInfo2 == null)
                return true;

            if (batchInfo1 == null || batchInfo2 == null)
                return false;

            if (batchInfo1.Count != batchInfo2.Count)
                return false;

            foreach (var info in batchInfo1)
            {
                if (!batchInfo2.Exists(b => b.Equals(info)))
                    return false;
            }

            foreach (var info in batchInfo2)
            {
                if (!batchInfo1.Exists(b => b.Equals(info)))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// A null summary selects index 0 (when there are items), clears the date, mean and SD,
        /// disables both text boxes and returns false. Otherwise it selects index, shows the
        /// material's valid date as a short date in the current culture, and fills mean and SD.
        /// Returns true.
        /// </summary>
        private bool SetSingleQCLevelBaseInfo(QCBatchSummary summary, MRComboBox cbx, MRLabel lot, MRTextBox sd, MRTextBox mean, int index)
        {
            if (summary == null)
            {
                if (cbx.Items.Count > 0)
                    cbx.SelectedIndex = 0;
                lot.Text = string.Empty;
                lot.BackColor = Color.Transparent;
                mean.Text = string.Empty;
                mean.Enabled = false;
                sd.Text = string.Empty;
                sd.Enabled = false;
                return false;
            }

            string paramFmt = this.CurrentParamFmt;
            // index must be within the combo's items, otherwise setting SelectedIndex throws
            // ArgumentOutOfRangeException.
            cbx.SelectedIndex = index;
            lot.Text = summary.QCMaterialInfo.ValidDate.ToShortDateString();
            lot.BackColor = Color.Transparent;
            // The range may be null, and its SD and Mean may each be missing. A missing value
            // shows as an empty text box.
            QCParamVariableRange range = GetCurrentQCParamVariableRange(summary);
            // When CurrentParamFmt is set it is used with the current culture. Example: SD 0.125
            // with format "F2" shows "0.13" in an invariant-like culture. With no format, the
            // default ToString is used.
            sd.Text = range == null || !range.SD.HasValue ? string.Empty : (string.IsNullOrEmpty(paramFmt) ? (range.SD.Value.ToString()) : range.SD.Value.ToString(paramFmt, CultureInfo.CurrentCulture));
            mean.Text = range == null || !range.Mean.HasValue ? string.Empty : (string.IsNullOrEmpty(paramFmt) ? (range.Mean.Value.ToString()) : range.Mean.Value.ToString(paramFmt, CultureInfo.CurrentCulture));
            // Editing is enabled only when both SD and mean exist, so a half-defined range stays
            // read-only.
            bool enable = range != null && range.SD != null && range.Mean != null;
            sd.Enabled = enable;
            mean.Enabled = enable;
            return true;
        }

    }
}
