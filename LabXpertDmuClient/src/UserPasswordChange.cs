/*
 * Asks for a new password twice, checks the two entries, stores the string
 * UserHelper.MakeCryptString makes from it in the given UserInfo, and sends that user to the user
 * service for update. The form closes with OK only when the service reports success; any other
 * result shows a message and leaves the form open for another try.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;

    /// <summary>
    /// Sets a new password for the given user: the password is typed twice and saved with the
    /// user's other fields unchanged.
    /// </summary>
    public partial class UserPasswordChange : MRFormFoundation
    {
        private UserInfo userInfo;

        public UserPasswordChange(UserInfo srcUserInfo)
        {
            InitializeComponent();
            this.userInfo = srcUserInfo;
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            Text = ResManager.GetStrOrId("IDS_USEMEMGMENT_CHANGEPASSWORD");
            lblPassword.Text = ResManager.GetStrOrId("IDS_USER_PASSWORD");
            lblPassword2.Text = ResManager.GetStrOrId("IDS_USER_PASSWORDCONFOR");
            btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Closing without setting DialogResult gives the caller a non-OK result.
            this.Close();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            string password1 = txtPassword.Text;
            // Only an empty entry is refused here; a password made of spaces passes.
            if (password1.Length == 0)
            {
                MRMsgTipsHelp.Instance.ShowTips(txtPassword, "IDS_USER_PASSWORD_EMPTY");
                txtPassword.Focus();
                return;
            }

            // The repeat must match exactly, case and spaces included.
            if (txtPassword2.Text != password1)
            {
                MRMsgTipsHelp.Instance.ShowTips(txtPassword2, "IDS_USER_PASSWORDNOTSAME");
                txtPassword2.Focus();
                return;
            }

            // Only the password is set here; every other field goes back as the caller supplied
            // it.
            userInfo.Password = UserHelper.MakeCryptString(password1);
            UserReturnType ret = ClientServiceOP.Instance.UserService.Update(userInfo);
            // OnLine and NotExist get their own messages; every other result shows the general
            // failure text.
            if (ret == UserReturnType.Succeed)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else if (ret == UserReturnType.OnLine)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_USER_ONLINE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
            }
            else if (ret == UserReturnType.NotExist)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_USER_NOTEXIST"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
            }
            else
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
            }
        }
    }
}
