/*
 * Lets the user pick a date range for one QC parameter, shows the mean, SD and CV that the QC
 * management service computes over it, and passes the mean and SD to the L-J single graph view
 * model. The parameterized constructor stores the parameter name, channel type and point-selection
 * condition that every query uses. OnLoad sets both pickers to the first and last analysis times.
 * Both pickers share one ValueChanged handler, which re-queries the service and refills the result
 * labels. OK and Apply save by parsing those label texts back into numbers, so only what is
 * displayed is ever saved.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 定靶窗体
    /// </summary>
    public partial class QCCalMeanSDForm : MRFormFoundation
    {
        /// <summary>
        /// Passed with the name and unit to GetResultFormat for mean and SD; CV instead uses the
        /// fixed "F1" format, so 2.345 shows as "2.3".
        /// </summary>
        private const int AddDigit = 1;
        private const string CVDigit = "F1";
        /// <summary>
        /// Starts empty and is overwritten with the unit of each range the service returns;
        /// SaveTarget stores the unit from the last query.
        /// </summary>
        private string paraUnit = string.Empty;

        /// <summary>
        /// Recomputed on every read, so it always reflects the unit from the latest query.
        /// </summary>
        private string ParamFmt
        {
            get
            {
                return ParamResultHelper.GetResultFormat(paraName, paraUnit, AddDigit);
            }
        }

        /// <summary>
        /// These three are set only by the parameterized constructor; the parameterless one leaves
        /// them null or default.
        /// </summary>
        private string paraName;
        private QCPointSelectCondition pointSelectCondition;
        private CountChannelType channelType;

        private MRMsgTipsHelp tips = new MRMsgTipsHelp();

        public QCCalMeanSDForm()
        {
            InitializeComponent();
        }

        public QCCalMeanSDForm(string paraName,CountChannelType channelType,QCPointSelectCondition pointSelectCondition)
        {
            InitializeComponent();
            this.paraName = paraName;
            this.channelType = channelType;
            this.pointSelectCondition = pointSelectCondition;
        }

        /// <summary>
        /// The content labels and lblTips keep their designer text here; the date handler fills the
        /// content labels.
        /// </summary>
        public override void LoadCtrlsText()
        {
            //窗口标题
            this.Text = ResManager.GetStrOrId("IDS_QC_COMPUTE_TARGET");

            lblParaName.Text = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            lblXMean.Text = ResManager.GetStrOrId("IDS_QC_XBAR");
            lblSD.Text = ResManager.GetStrOrId("IDS_LJ_QC_SD");
            lblCV.Text = ResManager.GetStrOrId("IDS_CV");
            //按钮
            btnApply.Text = ResManager.GetStrOrId("IDS_QC_APPLY");
            btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
            btnSure.Text = ResManager.GetStrOrId("IDS_OK");
            this.lblDataRange.Text = ResManager.GetStrOrId("IDS_QC_DATE_RANGE");
            base.LoadCtrlsText();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lblParaNameContent.Text = DataDictionary.GetParamName(paraName);
            this.datePcikStartTime.Value = ClientServiceOP.Instance.QCManagementService.SelectFirstAyalyzeTime(paraName,channelType);
            this.datePcikEndTime.Value = ClientServiceOP.Instance.QCManagementService.SelectLastAnalyzeTime(paraName,channelType);
        }

        //确定按钮单击事件
        private void OnBtnSureClick(object sender, EventArgs e)
        {
            // Both labels are empty after a query that returns no range, an empty format or null
            // values, so this blocks saving and shows a tip at the start picker instead.
            if ((!string.IsNullOrEmpty(lblSDContent.Text)) && (!string.IsNullOrEmpty(lblXMeanContent.Text)))
            {
                //保存
                this.SaveTarget();
                // Closes the dialog when it is shown modally; Apply saves without closing.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.tips.ShowTips(this.datePcikStartTime, ResManager.GetStrOrId("IDS_STAT_ITEMS_NOT_ENOUGH") );
            }
        }

        //取消按钮单击事件
        private void OnBtnCancelClick(object sender, EventArgs e)
        {
        }

        //应用按钮单击事件
        private void OnBtnApplyClick(object sender, EventArgs e)
        {
            if ((!string.IsNullOrEmpty(lblSDContent.Text)) && (!string.IsNullOrEmpty(lblXMeanContent.Text)))
            {
                this.SaveTarget();
            }
            else
            {
                this.tips.ShowTips(this.datePcikStartTime, ResManager.GetStrOrId("IDS_STAT_ITEMS_NOT_ENOUGH") );
            }
        }

        //日期范围选择后发生
        private void OnDatePcikStartTimeValueChanged(object sender, EventArgs e)
        {
            // Runs for either picker, so changing the start or end date rebuilds the whole query
            // from both current values.
            QCComputeTargetValueCondition condition = new QCComputeTargetValueCondition();
            condition.ParaName = this.paraName;
            condition.ChannelType = (Quavito.Hematology.CommonTypes.CountChannelType)this.channelType;
            condition.StartTime = datePcikStartTime.Value;
            condition.EndTime = datePcikEndTime.Value;
            condition.PointSelectCondition = this.pointSelectCondition;
            // Cleared before the query so stale figures from an earlier range never stay visible
            // when the new result is null or incomplete.
            this.lblCVContent.Text = string.Empty;
            this.lblXMeanContent.Text = string.Empty;
            this.lblSDContent.Text = string.Empty;
            QCParamVariableRange range = ClientServiceOP.Instance.QCManagementService.GetLJParamVariableRange(condition);
            if (range != null)
            {
                this.paraUnit = range.Unit;
                // With an empty format all three labels stay empty, which later makes OK and Apply
                // refuse to save.
                if (!string.IsNullOrEmpty(ParamFmt))
                {
                    //当前仅仅SD和Mean进行参数显示格式化，CV依然使用旧算法
                    this.lblCVContent.Text = range.CV == null ? string.Empty : range.CV.Value.ToString(CVDigit);
                    // If the format were "F2", a mean of 5.4567 would show as "5.46", and 5.46 is
                    // the value SaveTarget stores.
                    this.lblXMeanContent.Text = range.Mean == null ? string.Empty : range.Mean.Value.ToString(ParamFmt, CultureInfo.CurrentCulture);
                    this.lblSDContent.Text = range.SD == null ? string.Empty : range.SD.Value.ToString(ParamFmt, CultureInfo.CurrentCulture);
                }
            }
        }

        private void SaveTarget()
        {
            QCParamVariableRange variableRange = new QCParamVariableRange();
            double mean = double.NaN;
            double sd = double.NaN;
            // TryParse also uses the current culture, matching the formatting, so the displayed
            // text parses back.
            bool isMeanParsed = double.TryParse(lblXMeanContent.Text, out mean);
            bool isSdParsed = double.TryParse(lblSDContent.Text, out sd);
            // If either value fails to parse, nothing is saved and no message is shown.
            if (isMeanParsed && isSdParsed)
            {
                variableRange.Name = paraName;
                variableRange.Mean = mean;
                variableRange.SD = sd;
                variableRange.Unit = this.paraUnit;
                QCLJSingleGraphViewModel.Instance.SetLJSingleGraphModelParamMeanSd(variableRange,channelType);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The field is set to null after disposal so a second Dispose call skips it.
            if (disposing && (this.tips != null))
            {
                this.tips.Dispose();
                this.tips = null;
            }
            base.Dispose(disposing);
        }

    }
}
