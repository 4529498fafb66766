/*
 * Keeps the six lot combo boxes (two for each of the High, Normal and Low rows) in step with their
 * mean and SD text boxes and valid-date labels on the monthly QC panel, and drives graph refresh
 * and saving from them. When a lot choice is committed, the box's level is found, either fixed or
 * through ControlLevelDict for the current display type. Mean, SD and valid date are then read
 * from the monthly graph view model's batch summaries and channel info, written into the row,
 * orgRangeInfo is retaken and the graphics are refreshed. Saving checks all six rows before saving
 * only the changed ones. int.MaxValue and double.MaxValue stand for "no batch" and "no value"
 * throughout.
 */
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CustomControls;


using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class QCMonthPanel : QCPanelBase
    {
        /// <summary>
        /// Stores the focused box and its text in shared fields so the lost-focus handler can tell
        /// whether the user actually edited it.
        /// </summary>
        private void OnTbxMeanSDGotFocus(object sender, EventArgs e)
        {
            lastGotFocusTextBox = sender as MRTextBox;
            lastGotFocusText = lastGotFocusTextBox.Text;
        }

        /// <summary>
        /// Range info is always updated, but the graph is redrawn only when the text differs from
        /// the one captured on focus; typing "5.2" over "5.2" causes no refresh.
        /// </summary>
        private void OnTbxMeanSDLostFocus(object sender, EventArgs e)
        {
            var textBox = sender as MRTextBox;
            SetTbxRangeInfo(textBox);

            if (lastGotFocusText != textBox.Text)
            {
                ManualRefreshGraphics();
            }
        }

        /// <summary>
        /// Returns null when mean, SD or identifier is empty, when fileNo is the int.MaxValue "no
        /// batch" marker, or when mean or SD does not parse as a double. Otherwise it builds a
        /// request from these values plus the panel's current display, parameter name, unit,
        /// channel, level and point selection condition, and returns the QC management service's
        /// answer.
        /// </summary>
        private QCChannelInfo GetQCLJMonthlyGraphicModelChannelInfo(QCMaterialLevel level, string identifier, int fileNo, string mean, string sd)
        {
            if (string.IsNullOrEmpty(mean) || string.IsNullOrEmpty(sd) || string.IsNullOrEmpty(identifier) || int.MaxValue == fileNo)
            {
                return null;
            }

            double meanValue = double.MaxValue;
            double sdValue = double.MaxValue;
            if (!double.TryParse(mean, out meanValue) || !double.TryParse(sd, out sdValue))
            {
                return null;
            }

            QCMonthlyGraphiclParamRangeInfo info = new QCMonthlyGraphiclParamRangeInfo();
            info.Range = new QCParamVariableRange();
            info.Identifier = identifier;
            info.FielNo = fileNo;
            info.Display = CurDisplayInfo;
            info.Range.Mean = meanValue;
            info.Range.SD = sdValue;
            info.Range.Name = curParaName;
            info.Range.Unit = CurrentParamUnit;
            // Channel and level are cast to the CommonTypes enums that the request type declares.
            info.ChannelType = (Quavito.Hematology.CommonTypes.CountChannelType)CurChannelType;
            info.Level = (Quavito.Hematology.CommonTypes.QCMaterialLevel)level;
            info.PointSelectCondition = CurPointSelectCondition;

            return ClientServiceOP.Instance.QCManagementService.GetQCLJMonthlyGraphicModelChannelInfo(info);
        }

        /// <summary>
        /// Matches by substring: true only when cbxLevel's text contains the display string
        /// QCHelper gives for this level. Empty text, None and any unlisted level give false.
        /// </summary>
        private bool ContainQcLevel(QCMaterialLevel level)
        {
            var context = cbxLevel.Text;
            bool result = false;
            if (string.IsNullOrEmpty(context))
            {
                return false;
            }

            switch (level)
            {
                case QCMaterialLevel.High:
                    result = context.Contains(QCHelper.GetLevelStr(QCMaterialLevel.High));
                    break;
                case QCMaterialLevel.Middle:
                    result = context.Contains(QCHelper.GetLevelStr(QCMaterialLevel.Middle));
                    break;
                case QCMaterialLevel.Low:
                    result = context.Contains(QCHelper.GetLevelStr(QCMaterialLevel.Low));
                    break;
                case QCMaterialLevel.Normal:
                    result = context.Contains(QCHelper.GetLevelStr(QCMaterialLevel.Normal));
                    break;
                case QCMaterialLevel.Abnormal:
                    result = context.Contains(QCHelper.GetLevelStr(QCMaterialLevel.Abnormal));
                    break;
                case QCMaterialLevel.Crl1:
                    result = context.Contains(QCHelper.GetLevelStr(QCMaterialLevel.Crl1));
                    break;
                case QCMaterialLevel.Crl2:
                    result = context.Contains(QCHelper.GetLevelStr(QCMaterialLevel.Crl2));
                    break;
                default:
                    return false;
            }
            return result;
        }

        /// <summary>
        /// int.MaxValue means no batch. High, Normal and Crl1 share the first pair of lot boxes,
        /// and Middle, Abnormal and Crl2 share the second. Index 0 picks lot 1, and any other
        /// index picks lot 2.
        /// </summary>
        private int GetCbxBatchNo(QCMaterialLevel level, int cbxIndex)
        {
            // Example: Abnormal with index 1 reads cbxNormalLot2, giving its batch number or
            // int.MaxValue when that box has no real batch selected.
            switch (level)
            {
                case QCMaterialLevel.None:
                    return int.MaxValue;
                case QCMaterialLevel.High:
                case QCMaterialLevel.Normal:
                case QCMaterialLevel.Crl1:
                    return cbxIndex == 0 ? GetBatchNo(cbxHighLot1) : GetBatchNo(cbxHighLot2);
                case QCMaterialLevel.Middle:
                case QCMaterialLevel.Abnormal:
                case QCMaterialLevel.Crl2:
                    return cbxIndex == 0 ? GetBatchNo(cbxNormalLot1) : GetBatchNo(cbxNormalLot2);
                case QCMaterialLevel.Low:
                    return cbxIndex == 0 ? GetBatchNo(cbxLowLot1) : GetBatchNo(cbxLowLot2);
                default:
                    return int.MaxValue;
            }
        }

        /// <summary>
        /// Returns the selected batch's identifier, or an empty string when nothing is selected or
        /// the selected item reports IsEmpty.
        /// </summary>
        private string GetBatchIdentifier(MRComboBox cbx)
        {
            string id = string.Empty;
            var item = cbx.SelectedItem as QCBacthInfo;
            if (null != item && !item.IsEmpty)
            {
                id = item.Identifier;
            }
            return id;
        }

        /// <summary>
        /// Same check as GetBatchIdentifier, but returns the batch number, with int.MaxValue when
        /// there is no real selection.
        /// </summary>
        private int GetBatchNo(MRComboBox cbx)
        {
            int no = int.MaxValue;
            var item = cbx.SelectedItem as QCBacthInfo;
            if (null != item && !item.IsEmpty)
            {
                no = item.BatchNo;
            }
            return no;
        }

        /// <summary>
        /// Low lot boxes always mean the Low level, so they skip the ControlLevelDict lookup that
        /// the High and Normal boxes need.
        /// </summary>
        private void OnCbxLowLot2SelectionChangeCommitted(object sender, EventArgs e)
        {
            HandleLotCbxSelectionChangeCommitted(sender as MRComboBox, QCMaterialLevel.Low);
        }

        private void OncbxLowLot1SelectionChangeCommitted(object sender, EventArgs e)
        {
            HandleLotCbxSelectionChangeCommitted(sender as MRComboBox, QCMaterialLevel.Low);
        }

        /// <summary>
        /// Finds the first dictionary entry whose key collection holds the control, then the level
        /// mapped for curPanelDisplayType. A missing dictionary, an unmatched control or an
        /// unmapped display type each give None. FirstOrDefault on key/value pairs yields a default
        /// pair with a null Key, which is why Key is tested for null.
        /// </summary>
        private QCMaterialLevel GetControlRelateLevel(Control control)
        {
            if (null == ControlLevelDict)
            {
                return QCMaterialLevel.None;
            }
            var item = ControlLevelDict.FirstOrDefault(p => p.Key.Contains(control));
            if (null == item.Key)
            {
                return QCMaterialLevel.None;
            }
            if (!item.Value.ContainsKey(curPanelDisplayType))
            {
                return QCMaterialLevel.None;
            }
            return item.Value[curPanelDisplayType];
        }

        /// <summary>
        /// High and Normal lot boxes serve different levels depending on the display type, so they
        /// all go through CommitLotChange.
        /// </summary>
        private void OnCbxNormalLot2SelectionChangeCommitted(object sender, EventArgs e)
        {
            CommitLotChange(sender as MRComboBox);
        }

        private void OnCbxNormalLot1SelectionChangeCommitted(object sender, EventArgs e)
        {
            CommitLotChange(sender as MRComboBox);
        }

        private void OnCbxHighLot2SelectionChangeCommitted(object sender, EventArgs e)
        {
            CommitLotChange(sender as MRComboBox);
        }

        private void OnCbxHighLot1SelectionChangeCommitted(object sender, EventArgs e)
        {
            CommitLotChange(sender as MRComboBox);
        }

        /// <summary>
        /// A box that maps to None for the current display type is ignored, so its row is neither
        /// filled nor cleared.
        /// </summary>
        private void CommitLotChange(MRComboBox cmbBox)
        {
            var level = GetControlRelateLevel(cmbBox);
            if (QCMaterialLevel.None != level)
            {
                HandleLotCbxSelectionChangeCommitted(cmbBox, level);
            }
        }

        /// <summary>
        /// With a real batch selected, mean, SD and valid date are looked up and written to the
        /// row. Otherwise the row is cleared by passing the MaxValue markers. GetQcParamRange's
        /// result is ignored, so a failed lookup still writes whatever the out values hold: blank
        /// mean and SD and a date of now or the batch's valid date.
        /// </summary>
        private void HandleLotCbxSelectionChangeCommitted(MRComboBox control, QCMaterialLevel level)
        {
            string batch = control.Text;
            double mean = double.MaxValue;
            double sd = double.MaxValue;
            DateTime time = DateTimeHelper.Now;
            var item = control.SelectedItem as QCBacthInfo;
            if (!string.IsNullOrEmpty(control.Text) && null != item && !item.IsEmpty)
            {
                GetQcParamRange(out mean, out sd, out time, level, item.BatchNo);
                SetQcParamRange(control, mean, sd, time);
            }
            else
            {
                SetQcParamRange(control, double.MaxValue, double.MaxValue, DateTime.MaxValue);
            }

            // The snapshot is retaken after the row is filled, so it holds the freshly loaded
            // values rather than the previous lot's.
            orgRangeInfo = GetRangeInfo();
            ManualRefreshGraphics();
        }

        /// <summary>
        /// Turns the MaxValue markers into empty text and formats real values with CurrentParamFmt
        /// when it is set; 5.234 with "F2" shows "5.23". Only the mean decides whether both boxes
        /// are enabled. DateTime.MaxValue blanks the date label, and any other date is shown as a
        /// short date. A control other than the six lot boxes changes nothing.
        /// </summary>
        private void SetQcParamRange(MRComboBox control, double dataMean, double dataSd, DateTime time)
        {
            string fmt = CurrentParamFmt;
            bool enable = !(dataMean == double.MaxValue);
            string valMean = (dataMean == double.MaxValue) ? string.Empty : (string.IsNullOrEmpty(fmt) ? dataMean.ToString() : dataMean.ToString(fmt));
            string valSd = (dataSd == double.MaxValue) ? string.Empty : (string.IsNullOrEmpty(fmt) ? dataSd.ToString() : dataSd.ToString(fmt));
            if (control == cbxHighLot1)
            {
                lblHighValidateContent1.Text = time == DateTime.MaxValue ? string.Empty : time.ToShortDateString();
                lblHighValidateContent1.BackColor = Color.Transparent;
                tbxHighMean1.Text = valMean.ToString();
                tbxHighSD1.Text = valSd.ToString();
                tbxHighMean1.Enabled = enable;
                tbxHighSD1.Enabled = enable;
            }
            else if (control == cbxHighLot2)
            {
                lblHighValidateContent2.Text = time == DateTime.MaxValue ? string.Empty : time.ToShortDateString();
                lblHighValidateContent2.BackColor = Color.Transparent;
                tbxHighMean2.Text = valMean.ToString();
                tbxHighSD2.Text = valSd.ToString();
                tbxHighMean2.Enabled = enable;
                tbxHighSD2.Enabled = enable;
            }
            else if (control == cbxNormalLot1)
            {
                lblNormalValidateContent1.Text = time == DateTime.MaxValue ? string.Empty : time.ToShortDateString();
                lblNormalValidateContent1.BackColor = Color.Transparent;
                tbxNormalMean1.Text = valMean.ToString();
                tbxNormalSD1.Text = valSd.ToString();
                tbxNormalMean1.Enabled = enable;
                tbxNormalSD1.Enabled = enable;
            }
            else if (control == cbxNormalLot2)
            {
                lblNormalValidateContent2.Text = time == DateTime.MaxValue ? string.Empty : time.ToShortDateString();
                lblNormalValidateContent2.BackColor = Color.Transparent;
                tbxNormalMean2.Text = valMean.ToString();
                tbxNormalSD2.Text = valSd.ToString();
                tbxNormalMean2.Enabled = enable;
                tbxNormalSD2.Enabled = enable;
            }
            else if (control == cbxLowLot1)
            {
                lblLowValidateContent1.Text = time == DateTime.MaxValue ? string.Empty : time.ToShortDateString();
                lblLowValidateContent1.BackColor = Color.Transparent;
                tbxLowMean1.Text = valMean.ToString();
                tbxLowSD1.Text = valSd.ToString();
                tbxLowMean1.Enabled = enable;
                tbxLowSD1.Enabled = enable;
            }
            else if (control == cbxLowLot2)
            {
                lblLowValidateContent2.Text = time == DateTime.MaxValue ? string.Empty : time.ToShortDateString();
                lblLowValidateContent2.BackColor = Color.Transparent;
                tbxLowMean2.Text = valMean.ToString();
                tbxLowSD2.Text = valSd.ToString();
                tbxLowMean2.Enabled = enable;
                tbxLowSD2.Enabled = enable;
            }
        }

        /// <summary>
        /// Selects the lot array for the level from the view model's DTO. The out values start as
        /// MaxValue, MaxValue and now, and stay so when the DTO is null or the level is None or
        /// unlisted, which also return false.
        /// </summary>
        private bool GetQcParamRange(out double mean, out double sd, out DateTime time, QCMaterialLevel level, int batNo)
        {
            QCLJMonthlyGraphicModel model = QCLJMonthlyGraphicViewModel.Instance.QCLjMonthlyGraphModelDto;
            mean = double.MaxValue;
            sd = double.MaxValue;
            time = DateTimeHelper.Now;
            if (null == model)
            {
                return false;
            }
            switch (level)
            {
                case QCMaterialLevel.High:
                    return GetQcParamRange(model.HighLot, out mean, out sd, out time, batNo);
                case QCMaterialLevel.Middle:
                    return GetQcParamRange(model.MiddleLot, out mean, out sd, out time, batNo);
                case QCMaterialLevel.Low:
                    return GetQcParamRange(model.LowLot, out mean, out sd, out time, batNo);
                case QCMaterialLevel.Normal:
                    return GetQcParamRange(model.NormalLot, out mean, out sd, out time, batNo);
                case QCMaterialLevel.Abnormal:
                    return GetQcParamRange(model.AbnormalLot, out mean, out sd, out time, batNo);
                case QCMaterialLevel.Crl1:
                case QCMaterialLevel.Crl2:
                    // Crl1 and Crl2 have no dedicated lot array and are looked up by level.
                    return GetQcParamRange(model.GetQCBathchSummary(level), out mean, out sd, out time, batNo);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Takes the first summary whose batch number matches. The valid date is set as soon as one
        /// is found, even if the channel lookup then fails. The channel's ParamRangeInfo must
        /// contain the current parameter name. Mean and SD are copied separately from their
        /// nullable fields, keeping MaxValue when missing. For example, Mean 5.0 with a null SD
        /// gives mean 5.0 and sd MaxValue, so only the SD box is blank. Returns true even when the
        /// range itself is null.
        /// </summary>
        private bool GetQcParamRange(QCBatchSummary[] summaries, out double mean, out double sd, out DateTime time, int batNo)
        {
            mean = double.MaxValue;
            sd = double.MaxValue;
            time = DateTimeHelper.Now;
            if (null == summaries)
            {
                return false;
            }
            var item = summaries.FirstOrDefault(summary => summary.BatchNo == batNo);
            if (null == item)
            {
                return false;
            }
            time = item.QCMaterialInfo.ValidDate;
            string param = this.curParaName;
            var chanelInfo = QCLJMonthlyGraphicViewModel.Instance.GetChannelInfo(item.Identifier, CurChannelType, param);
            if (null == chanelInfo
                || null == chanelInfo.ParamRangeInfo
                || !chanelInfo.ParamRangeInfo.Keys.Contains(param))
            {
                return false;
            }
            var range = GetCurrentQCParamVariableRange(chanelInfo, param);
            mean = null != range && null != range.Mean ? range.Mean.Value : mean;
            sd = null != range && null != range.SD ? range.SD.Value : sd;
            return true;
        }

        /// <summary>
        /// TimerQcSetToken is stopped, followed by a short sleep, only if it was running. The
        /// finally block restarts it on every exit path, including early returns and exceptions.
        /// </summary>
        private bool SaveQcMonthPanelContent()
        {
            var timer = TimerQcSetToken;
            var enabled = timer.Enabled;
            if (enabled)
            {
                timer.Stop();
                Thread.Sleep(100);
            }
            try
            {
                bool result = true;
                // Each list is ordered combo box, mean box, SD box, and the loops below rely on
                // indexes 0, 1 and 2 for that order.
                var datas = new Dictionary<RangeInfoType, List<Control>>();
                datas.Add(RangeInfoType.HighOne, new List<Control>() { cbxHighLot1, tbxHighMean1, tbxHighSD1 });
                datas.Add(RangeInfoType.HighTwo, new List<Control>() { cbxHighLot2, tbxHighMean2, tbxHighSD2 });
                datas.Add(RangeInfoType.NormalOne, new List<Control>() { cbxNormalLot1, tbxNormalMean1, tbxNormalSD1 });
                datas.Add(RangeInfoType.NormalTwo, new List<Control>() { cbxNormalLot2, tbxNormalMean2, tbxNormalSD2 });
                datas.Add(RangeInfoType.LowOne, new List<Control>() { cbxLowLot1, tbxLowMean1, tbxLowSD1 });
                datas.Add(RangeInfoType.LowTwo, new List<Control>() { cbxLowLot2, tbxLowMean2, tbxLowSD2 });
                // Every row is validated before any is saved, so an invalid row returns false with
                // nothing written.
                foreach (var type in datas.Keys)
                {
                    if (!IsMonthQCParamVariableRangeValid(datas[type][0] as MRComboBox, datas[type][1] as MRTextBox, datas[type][2] as MRTextBox))
                    {
                        return false;
                    }
                }
                // Only rows whose values differ from their stored range are saved, and each save
                // is timed and logged. Rows saved before a failing one stay saved.
                foreach (var type in datas.Keys)
                {
                    if (IsMonthlyGraphParamRangeChanged((MRComboBox)datas[type][0], datas[type][1] as MRTextBox, datas[type][2] as MRTextBox, type))
                    {
                        Stopwatch sw = new Stopwatch();
                        sw.Start();
                        result = result && SaveMonthQCParamVariableRange(datas[type][0] as MRComboBox, datas[type][1] as MRTextBox, datas[type][2] as MRTextBox);
                        sw.Stop();
                        GenericLogger<TraceLogger>.RecordInfo("QCMonthPanel, SaveQcMonthPanelContent  sw is {0}, types is {1}", sw.ElapsedMilliseconds, type); 
                        //如果一次循环中已经不符合保存所需前置条件，那后续循环就没有必要执行
                        if (!result)
                        {
                            break;
                        }
                    }
                }
                // Only after every changed row saved does the view model refresh and the snapshot
                // get retaken. After a failure, orgRangeInfo keeps its old values.
                if (result)
                {
                    QCLJMonthlyGraphicViewModel.Instance.RefreshViewModel(
                        CurPointSelectCondition, CurDisplayInfo, curQcChannelType, false, false);
                    orgRangeInfo = GetRangeInfo();
                }
                return result;
            }
            finally
            {
                if (enabled)
                {
                    timer.Start();
                }
            }
        }
        /// <remarks> 调用了：QCLJMonthlyGraphicViewModel.Instance.QCLjMonthlyGraphModelDto </remarks>
        private List<SqcResult> GetLotData()
        {
            List<SqcResult> data = new List<SqcResult>();
            if (IsDtoEmpty)
            {
                return data;
            }
            var levelTypes = QCMonthPanelDisplayTypeHelper.GetSupportLevelTypes(curPanelDisplayType);//只显示3组批次号，所以最多只显示3个水平
            foreach (var level in levelTypes.Except(new QCMaterialLevel[] { QCMaterialLevel.None }))
            {
                data.Add(GetSqcResult(level, GetCbxBatchNo(level, 0)));
                data.Add(GetSqcResult(level, GetCbxBatchNo(level, 1)));
            }
            return data;
        }

        /// <summary>
        /// Sets start to the earliest first date and end to the latest last date among all lots.
        /// Each result array's first and last elements are taken as that lot's first and last
        /// dates. Lots running from day 3 to day 20 and from day 1 to day 15 give start day 1 and
        /// end day 20.
        /// </summary>
        private void GetLotDataTimsSpan(out DateTime start, out DateTime end)
        {
            // Both outputs stay DateTime.MinValue when no lot has any results.
            start = DateTime.MinValue;
            end = DateTime.MinValue;
            List<DateTime> dateStartList = new List<DateTime>();
            List<DateTime> dateEndList = new List<DateTime>();
            List<SqcResult> data = GetLotData();
            if (null == data || data.Count <= 0)
            {
                return;
            }
            foreach (var item in data)
            {
                // Null entries and lots with no results are skipped, so they do not affect the
                // span.
                if (null == item)
                {
                    continue;
                }
                var result = item.GetSqcResult();
                if (null == result || result.Length <= 0)
                {
                    continue;
                }
                dateStartList.Add(result[0].SqcDate);
                dateEndList.Add(result[result.Length - 1].SqcDate);
            }
            // An ArgumentException from sorting is logged and not rethrown, and any output not yet
            // assigned stays at MinValue.
            try
            {
                dateStartList.Sort((x, y) => DateTime.Compare(x, y));
                dateEndList.Sort((x, y) => DateTime.Compare(x, y));
                if (dateStartList.Count > 0)
                    start = dateStartList[0];
                if (dateEndList.Count > 0)
                    end = dateEndList[dateEndList.Count - 1];
            }
            catch (ArgumentException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
            }
        }
    }
}
