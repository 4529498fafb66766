/*
 * Dialog that edits an existing user's display name, role and remark and sends the change to the
 * user service. The constructor keeps the caller's UserInfo, LoadCtrlsText fills the captions and
 * the two role entries, and OnLoad copies the user's fields into the controls. On OK the edits are
 * written back into that same UserInfo and passed to Update. When the edited account is the
 * logged-in one, the login service and every open LabXpertMain window reload the current user.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class UserEdit : MRFormFoundation
    {
        /// <summary>
        /// The caller's own instance: BtnOK_Click changes it before calling Update, so the caller
        /// sees the new values even when the update is refused.
        /// </summary>
        private UserInfo userInfo;

        public UserEdit(UserInfo userInfo)
        {
            this.InitializeComponent();
            this.txtName.MaxLength = 20;
            this.userInfo = userInfo;
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.Text = ResManager.GetStrOrId("IDS_USEMEMGMENT_EDIT");
            this.lblLogName.Text = ResManager.GetStrOrId("IDS_USER_LOGNAME");
            this.lblName.Text = ResManager.GetStrOrId("IDS_USER_NAME");
            this.lblUserRole.Text = ResManager.GetStrOrId("IDS_USER_GROUP");
            this.lblRemark.Text = ResManager.GetStrOrId("IDS_REMARK");
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");

            // Item order matters: index 0 is the normal role and index 1 is admin. LoadUserInfo
            // and BtnOK_Click use these indices, so reordering the items swaps the roles.
            this.cmbxUserRole.Items.Add(ResManager.GetStrOrId("IDS_ROLE_NORMAL"));
            this.cmbxUserRole.Items.Add(ResManager.GetStrOrId("IDS_ROLE_ADMIN"));
            this.cmbxUserRole.SelectedIndex = 0;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.LoadUserInfo(this.userInfo);
        }

        private void LoadUserInfo(UserInfo userInfo)
        {
            this.txtLogName.Text = userInfo.UserName;
            this.txtName.Text = userInfo.Signature;
            this.txtRemark.Text = userInfo.Comments;

            // Every role other than Admin keeps index 0 here, so it shows as the normal role and
            // is saved as Normal if OK is pressed.
            if (userInfo.Role == Quavito.Hematology.CommonTypes.UserRole.Admin)
            {
                this.cmbxUserRole.SelectedIndex = 1;
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            string userName = this.txtName.Text;
            // Only an empty name is rejected. A name made only of spaces passes and is saved.
            if (userName.Length == 0)
            {
                MRMsgTipsHelp.Instance.ShowTips(this.txtName, "IDS_USER_NAME_EMPTY");
                this.txtName.Focus();
                return;
            }

            UserRole role = UserRole.Normal;
            if (this.cmbxUserRole.SelectedIndex == 1)
            {
                role = UserRole.Admin;
            }

            string remark = this.txtRemark.Text;

            this.userInfo.Signature = userName;
            this.userInfo.Role      = (Quavito.Hematology.CommonTypes.UserRole)role;
            this.userInfo.Comments  = remark;

            var res = ClientServiceOP.Instance.UserService.Update(this.userInfo);

            if (res == UserReturnType.Succeed)
            {
                // When nobody is logged in, the name is compared with an empty string.
                if (this.userInfo.UserName == (ClientServiceOP.Instance.UserLoginService.LoginUserInfo != null ? ClientServiceOP.Instance.UserLoginService.LoginUserInfo.UserName : string.Empty))
                {
                    // The login service refreshes first, so the main windows reload from the
                    // updated data.
                    ClientServiceOP.Instance.UserLoginService.RefreshCurrentLoginUserInfo();
                    this.RefreshCurrentLoginUserInfo();
                }
                this.Close();
            }
            else if (res == UserReturnType.Exist)
            {
                // A result of Exist is reported with the user-online message.
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_USER_ONLINE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
            }
            else if (res == UserReturnType.NotExist)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_USER_NOTEXIST"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
            }
            else
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
            }
        }

        /// <summary>
        /// Checks every open form and makes each LabXpertMain reload the user it shows.
        /// </summary>
        private void RefreshCurrentLoginUserInfo()
        {
            var formList = Application.OpenForms;
            if (formList != null)
            {
                for (int i = 0; i < formList.Count; ++i)
                {
                    var form = formList[i];
                    if (form is LabXpertMain)
                    {
                        ((LabXpertMain)form).LoadUserinfo();
                    }
                }
            }
        }
    }
}
