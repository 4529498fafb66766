/*
 * Collects a new user's log name, display name, password, role and remark, and checks them in that
 * order, stopping at the first field that fails. It then turns the password into a crypt string,
 * builds a UserInfo and sends it to the user service's Add call. The dialog closes with OK only
 * when the service reports success. Callers can lock the role choice through CanSelectUserRole and
 * read the built record through GetAddUserInfo.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 新增
    /// </summary>
    public partial class UserAdd : MRFormFoundation
    {
        /// <summary>
        /// Stays null until OK passes validation. It is set before the service call, so it holds a
        /// value even when Add reports Exist or a failure.
        /// </summary>
        private UserInfo newUserInfo = null;

        /// <summary>
        /// contructor
        /// </summary>
        public UserAdd()
        {
            InitializeComponent();

            txtName.MaxLength = 20;
        }

        /// <summary>
        /// false: 只有管理员权限登录新增人员时
        /// </summary>
        public bool CanSelectUserRole
        {
            // With the combo disabled, the selected index can't change, so BtnOK_Click maps the
            // preselected entry (index 0, Normal) to the role.
            set => cmbxUserRole.Enabled = value;
        }

        /// <summary>
        /// 获取新增之人员
        /// </summary>
        /// <returns>USERINFO</returns>
        public UserInfo GetAddUserInfo()
        {
            return newUserInfo;
        }

        /// <summary>
        /// 载入文本
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            Text = ResManager.GetStrOrId("IDS_USEMEMGMENT_ADDUSER");
            lblLogName.Text = ResManager.GetStrOrId("IDS_USER_LOGNAME");
            lblName.Text = ResManager.GetStrOrId("IDS_USER_NAME");
            lblPassword.Text = ResManager.GetStrOrId("IDS_USER_PASSWORD");
            lblPassword2.Text = ResManager.GetStrOrId("IDS_USER_PASSWORDCONFOR");
            lblUserRole.Text = ResManager.GetStrOrId("IDS_USER_GROUP");
            lblRemark.Text = ResManager.GetStrOrId("IDS_REMARK");
            btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");

            // The order of these items is the role mapping: index 0 means Normal and index 1 means
            // Admin, as read in BtnOK_Click.
            cmbxUserRole.Items.Add(ResManager.GetStrOrId("IDS_ROLE_NORMAL"));
            cmbxUserRole.Items.Add(ResManager.GetStrOrId("IDS_ROLE_ADMIN"));
            cmbxUserRole.SelectedIndex = 0;
        }

        #region 界面响应===================================================
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            string logName = txtLogName.Text;
            // Each failed check shows a tip on its own field, moves focus there and returns
            // without building a user.
            if(logName.Length == 0)
            {
                MRMsgTipsHelp.Instance.ShowTips(txtLogName, "IDS_USER_LOGNAME_EMPTY");
                txtLogName.Focus();
                return;
            }

            string signature = txtName.Text;
            if(signature.Length == 0)
            {
                MRMsgTipsHelp.Instance.ShowTips(txtName, "IDS_USER_NAME_EMPTY");
                txtName.Focus();
                return;
            }

            string password1 = txtPassword.Text;
            if(password1.Length == 0)
            {
                MRMsgTipsHelp.Instance.ShowTips(txtPassword, "IDS_USER_PASSWORD_EMPTY");
                txtPassword.Focus();
                return;
            }

            string password2 = txtPassword2.Text;
            // The two entries are compared exactly. The empty case never gets here because
            // password1 was already checked.
            if(password2 != password1)
            {
                MRMsgTipsHelp.Instance.ShowTips(txtPassword2, "IDS_USER_PASSWORDNOTSAME");
                txtPassword2.Focus();
                return;
            }

            // From here on, only the crypt string returned by UserHelper goes into the record,
            // never the typed text.
            password1 = UserHelper.MakeCryptString(password1);

            UserRole role = UserRole.Normal;
            // Any index other than 1, including -1 for no selection, leaves the role as Normal.
            if(cmbxUserRole.SelectedIndex == 1)
            {
                role = UserRole.Admin;
            }

            string comments = txtRemark.Text;

            newUserInfo = new UserInfo { UserName = logName, Signature = signature, Password = password1, Role = (Quavito.Hematology.CommonTypes.UserRole)role, Comments = comments };

            UserReturnType ret = ClientServiceOP.Instance.UserService.Add(newUserInfo);

            // On Exist the dialog stays open so the log name can be changed and OK pressed again.
            if(ret == UserReturnType.Succeed)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else if(ret == UserReturnType.Exist)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_USER_LOGNAME_EXIST"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
            }
            else
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
            }
        }
        #endregion 界面响应=============================================
    }
}
