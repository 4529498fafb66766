/*
 * Dialog for picking a date range. Two pickers supply BeginDate and EndDate, and OK closes the
 * dialog only when the begin date is not after the end date.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.DryrunRuleStatistics;

namespace LabXpertDmuClient
{
    public partial class DryrunRangeSelectionForm : MRFormFoundation
    {
        public DryrunRangeSelectionForm()
        {
            InitializeComponent();
        }

        #region Properties
        /// <summary>
        /// The time of day is dropped on both get and set, so the range covers whole days and equal
        /// dates form a valid one-day range.
        /// </summary>
        public DateTime BeginDate
        {
            get { return this.dtpBegin.Value.Date; }
            set { this.dtpBegin.Value = value.Date; }
        }

        public DateTime EndDate
        {
            get { return this.dtpEnd.Value.Date; }
            set { this.dtpEnd.Value = value.Date; }
        }
        #endregion

        #region Override MRFormFoundation Method

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.Text = ResManager.GetStrOrId("IDS_SET_DEBUG_SELECT_TIME_RANGE");
            this.lblTimeRange.Text = ResManager.GetStrOrId("IDS_SET_DEBUG_TIME_RANGE");
            this.btnOk.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        #endregion

        #region Event Handler
        private void OnBtnOkClick(object sender, EventArgs e)
        {
            // DialogResult is left unset here, so the dialog stays open after the tip is shown
            // next to the OK button.
            if (this.BeginDate > this.EndDate)
            {
                MRMsgTipsHelp.Instance.ShowTips(this.btnOk, "IDS_INVALID_INPUT");
                return;
            }

            this.DialogResult = DialogResult.OK;
        }

        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion
    }
}
