/*
 * Edits the critical-value communication record of one sample: who communicated, which clinician,
 * what was said and when. OnLoad fills the boxes either from the sample's stored comment or with
 * the current time and the logged-in user's signature. The OK button runs Save, which checks input
 * through ValiteData and IsEmpty and hands a new CriticalCommet to the sample model. The dialog
 * closes with OK only when that call reports success.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonTypes;

namespace LabXpertDmuClient
{
    public partial class EditCriticalCommentForm : MRFormFoundation
    {
        public EditCriticalCommentForm(ISampleViewModel sampleModel)
        {
            if (sampleModel == null)
            {
                throw new ArgumentNullException("sampleModel");
            }
            InitializeComponent();
            // Set after InitializeComponent so it overrides the Font scaling mode the designer
            // assigns, and the fixed pixel layout is not scaled.
            this.AutoScaleMode = AutoScaleMode.None;
            this.sampleModel = sampleModel;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // When the model has no comment object, nothing is filled in and the designer values
            // stay.
            if (sampleModel != null && sampleModel.ViewModel != null && sampleModel.ViewModel.CriticalCommet != null)
            {
                // A false CriticalTag means no comment has been recorded yet, so defaults are
                // offered instead of stored text.
                if (!sampleModel.ViewModel.CriticalCommet.CriticalTag)
                {
                    SetDate(DateTimeHelper.Now);

                    UserInfo user = ClientServiceOP.Instance.UserLoginService.LoginUserInfo;
                    // Uses the logged-in user's signature, or leaves the box blank when nobody is
                    // logged in.
                    tbxTester.Text = user != null ? user.Signature : string.Empty;
                }
                else
                {
                    tbxTester.Text = sampleModel.ViewModel.CriticalCommet.Tester;
                    tbxClinical.Text = sampleModel.ViewModel.CriticalCommet.Clinician;
                    tbxComment.Text = sampleModel.ViewModel.CriticalCommet.Comment;

                    // The same stored moment feeds both pickers: one shows its date and the other
                    // its time of day.
                    SetDate(sampleModel.ViewModel.CriticalCommet.CommentTime);
                }
            }
        }
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.Text = ResManager.GetStrOrId("IDS_CRITICAL_COMMENT");
            lblTester.Text = ResManager.GetStrOrId("IDS_CRITICAL_COMMENT_TESTER");
            lblClinical.Text = ResManager.GetStrOrId("IDS_CRITICAL_COMMENT_CLINICAL");
            lblComment.Text = ResManager.GetStrOrId("IDS_CRITICAL_COMMENT_CONTENT");
            lblTime.Text = ResManager.GetStrOrId("IDS_CRITICAL_COMMENT_TIME");

            btnClear.Text = ResManager.GetStrOrId("IDS_COMMON_CLEAR");
            btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            btnClose.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        private void OnBtnOKClick(object sender, EventArgs e)
        {
            if (Save())
            {
                // Setting DialogResult closes the modal form, so when validation or the save fails
                // the dialog stays open for correction.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        private void OnBtnClearClick(object sender, EventArgs e)
        {
            if(DialogResult.Yes == MRMessageBox.Show(
                ResManager.GetStrOrId("IDS_ENSURE_DELETE"),
                ResManager.GetStrOrId("IDS_DELETE"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question))
            {
           // Only the three text boxes are blanked and the pickers keep their values. Nothing is
           // stored until OK is pressed.
           tbxTester.Text =
            tbxClinical.Text =
            tbxComment.Text = string.Empty;
            }
     
        }

        private bool Save()
        {
            if (!ValiteData())
            {
                return false;
            }

            CriticalCommet criticalCommet = new CriticalCommet();
            // When all three boxes are blank, the CriticalCommet goes out with none of its fields
            // set here. Pressing OK after clearing therefore replaces the stored comment with an
            // empty one.
            if (!IsEmpty())
            {
                criticalCommet.CriticalTag = true;
                criticalCommet.Tester = tbxTester.Text.Trim();
                criticalCommet.Clinician = tbxClinical.Text.Trim();
                criticalCommet.Comment = tbxComment.Text.Trim();
                // The date comes from dtpDate and the time of day from dptTime, and milliseconds
                // are dropped: 2015-07-21 with 10:36:21.500 gives 2015-07-21 10:36:21.
                criticalCommet.CommentTime = new DateTime(dtpDate.Value.Year, dtpDate.Value.Month, dtpDate.Value.Day,
                                                          dptTime.Value.Hour, dptTime.Value.Minute, dptTime.Value.Second);
            }
            OperateResult resutl = sampleModel.EditCriticalComment(criticalCommet);
            return OperateResult.True == resutl;
        }

        private bool IsEmpty()
        {
            // Each box is trimmed first, so text made only of whitespace counts as empty here.
            return string.IsNullOrEmpty(tbxTester.Text.Trim()) &&
                   string.IsNullOrEmpty(tbxClinical.Text.Trim()) &&
                   string.IsNullOrEmpty(tbxComment.Text.Trim());
        }

        private void SetDate(DateTime time)
        {
            dtpDate.Value = dptTime.Value = time;
        }

        private bool ValiteData()
        {
            bool valide = true;

            // Input that is all blank is accepted so a comment can be cleared. Otherwise every
            // field must be filled in.
            if (IsEmpty())
            {
                return true;
            }

            // Checks stop at the first empty box, in top-to-bottom order, and show the tip next to
            // that box.
            if (string.IsNullOrEmpty(tbxTester.Text))
            {
                MRMsgTipsHelp.Instance.ShowTips(tbxTester, ResManager.GetString("IDS_SET_CANNOT_EMPTY"));
                return false;
            }

            if (string.IsNullOrEmpty(tbxClinical.Text))
            {
                MRMsgTipsHelp.Instance.ShowTips(tbxClinical, ResManager.GetString("IDS_SET_CANNOT_EMPTY"));
                return false;
            }

            if (string.IsNullOrEmpty(tbxComment.Text))
            {
                MRMsgTipsHelp.Instance.ShowTips(tbxComment, ResManager.GetString("IDS_SET_CANNOT_EMPTY"));
                return false;
            }
            return valide;
        }

        private void OnBtnCloseClick(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private readonly ISampleViewModel sampleModel;
    }
}
