/*
 * Lists the users returned by the user service in a grid and lets the operator change or reset
 * passwords and add, edit or delete users, rebuilding the grid after each action. FreshdgvUserList
 * fills the rows, stores each UserInfo in its row's Tag and picks the current row, either by
 * matching login name or by position. FreshSelection then records the selected position in the
 * index field and sets the button states. OnEnter reuses that position, so the grid comes back to
 * the same row when the panel is entered again.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class UserManagePanel : ModulePanel
    {
        /// <summary>
        /// Position of the selected row, or -1 when nothing is selected; it survives between visits
        /// so OnEnter can restore the selection.
        /// </summary>
        int index = -1;

        public UserManagePanel()
        {
            InitializeComponent();

            UserInfo info = ClientServiceOP.Instance.UserLoginService.LoginUserInfo;

            // The add, edit, delete and reset buttons are shown only when someone is logged in and
            // that user's role is not Normal. FreshBtnStatus checks this Visible flag before
            // touching those buttons.
            this.mrPanel1.Visible = info != null && Quavito.Hematology.CommonTypes.UserRole.Normal != info.Role;
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.btnChangePassWord.Text = ResManager.GetStrOrId("IDS_USEMEMGMENT_CHANGEPASSWORD");
            this.btnAddUser.Text = ResManager.GetStrOrId("IDS_USEMEMGMENT_ADDUSER");
            this.btnChangeUserInfo.Text = ResManager.GetStrOrId("IDS_USEMEMGMENT_EDIT");
            this.btnDelUser.Text = ResManager.GetStrOrId("IDS_USEMEMGMENT_DEL");
            this.btnReSetPassword.Text = ResManager.GetStrOrId("IDS_USEMEMGMENT_RESETPASSWORD");

            this.dgvtxtLogName.HeaderText = ResManager.GetStrOrId("IDS_USER_LOGNAME");
            this.dgvtxtUserName.HeaderText = ResManager.GetStrOrId("IDS_USER_NAME");
            this.dgvtxtRole.HeaderText = ResManager.GetStrOrId("IDS_USER_GROUP");
            this.dgvtxtRemark.HeaderText = ResManager.GetStrOrId("IDS_REMARK");
        }

        /// <summary>
        /// On first entry index is still -1, so the logged-in user's row is selected. On later
        /// entries the remembered position is used; for example, index 3 reselects the fourth row
        /// if at least four rows exist.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();

            UserInfo user = ClientServiceOP.Instance.UserLoginService.LoginUserInfo; 
            if (this.index >= 0)
            {
                FreshdgvUserList(null, this.index);
            }
            else
            {
               FreshdgvUserList(user, 0); 
            }
        }

        /// <summary>
        /// The handler is detached so that Rows.Clear and the CurrentCell changes below do not run
        /// FreshSelection partway through and overwrite index. It is attached again at the end.
        /// </summary>
        private void FreshdgvUserList(UserInfo userInfo, int index = 0)
        {
            this.dgvUserList.SelectionChanged -= new System.EventHandler(this.DgvUserList_SelectionChanged);
            this.dgvUserList.Rows.Clear();
            UserInfo[] userInfos = ClientServiceOP.Instance.UserService.QueryAllManualAddUsers();
            if (userInfos == null)
            {
                return;
            }

            for (int i = 0; i < userInfos.Length; i++)
            {
                // Every role other than Admin is shown with the normal-role text.
                string role = ResManager.GetStrOrId("IDS_ROLE_NORMAL");
                if (userInfos[i].Role == Quavito.Hematology.CommonTypes.UserRole.Admin)
                {
                    role = ResManager.GetStrOrId("IDS_ROLE_ADMIN");
                }

                // Comments goes through GetStrOrId, so a remark may be stored as a resource ID.
                this.dgvUserList.Rows.Add(userInfos[i].UserName, userInfos[i].Signature,
                    role,ResManager.GetStrOrId(userInfos[i].Comments));
                // Rows are appended in order and AllowUserToAddRows is false, so row i matches
                // userInfos[i]. The Tag is read back by GetSelectUserInfo and FreshSelection.
                this.dgvUserList.Rows[i].Tag = userInfos[i];
                if (null != userInfo && userInfo.UserName == userInfos[i].UserName)
                {
                    this.dgvUserList.CurrentCell = this.dgvUserList[0, i];
                }
            }

            // Selection by position applies only when no user is given. If index is out of range,
            // the grid keeps its default current cell.
            if (null == userInfo)
            {
                if (this.dgvUserList.Rows.Count > index)
                {
                    this.dgvUserList.CurrentCell = this.dgvUserList[0, index];
                }
            }

            // Called directly because the handler is detached, so index and the button states
            // match the rebuilt grid.
            this.FreshSelection();
            this.dgvUserList.SelectionChanged += new System.EventHandler(this.DgvUserList_SelectionChanged);
        }

        private void BtnChangePassWord_Click(object sender, EventArgs e)
        {
            UserInfo userInfo = this.GetSelectUserInfo();
            if (null != userInfo)
            {
               UserPasswordChange form = new UserPasswordChange(userInfo);
               form.ShowDialog();

               // Reselects the same user by login name, whatever the dialog result.
               FreshdgvUserList(userInfo, 0);
            }
        }

        private void BtnAddUser_Click(object sender, EventArgs e)
        {
            UserAdd form = new UserAdd();
            if (DialogResult.OK == form.ShowDialog())
            {
                // Runs only after OK; the new user returned by the dialog becomes the selected
                // row.
                FreshdgvUserList(form.GetAddUserInfo());
            }
        }

        private void BtnChangeUserInfo_Click(object sender, EventArgs e)
        {
            UserInfo userInfo = this.GetSelectUserInfo();
            if (null != userInfo)
            {
                UserEdit form = new UserEdit(userInfo);
                form.ShowDialog();

                FreshdgvUserList(userInfo, 0);
            }
        }

        private void BtnDelUser_Click(object sender, EventArgs e)
        {
            UserInfo userInfo = this.GetSelectUserInfo();
            if (null != userInfo &&
                DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_ENSURE_DELETE"),
                ResManager.GetStrOrId("IDS_DELETE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                // The target row is worked out before deleting. Deleting row 4 selects row 3
                // afterwards, while deleting row 0 keeps position 0, which then holds the next
                // user.
                int index = this.dgvUserList.SelectedRows[0].Index;
                //移除之前的index
                index = index > 0 ? index - 1 : index;
                
                UserReturnType userReturnType = ClientServiceOP.Instance.UserService.Delete(userInfo);

                // Each failure branch only shows its message. The rebuild at the end still runs in
                // every case, so its position-based selection replaces any selection by name made
                // here.
                if (UserReturnType.OnLine == userReturnType)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_USER_ONLINE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                    FreshdgvUserList(userInfo,0);
                }
                else if (UserReturnType.NotExist == userReturnType)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_USER_NOTEXIST"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                }
                else if (UserReturnType.Succeed != userReturnType)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                    FreshdgvUserList(userInfo, 0);
                }
                FreshdgvUserList(null,index);
            }
        }

        private void BtnReSetPassword_Click(object sender, EventArgs e)
        {
            UserInfo userInfo = this.GetSelectUserInfo();
            if (null != userInfo)
            {
                // Sets the password to the result of UserHelper.MakeCryptString applied to the
                // user's own login name, then sends it with Update. This changes the UserInfo
                // object in the row's Tag before the outcome is known.
                userInfo.Password = UserHelper.MakeCryptString(userInfo.UserName);
                UserReturnType userReturnType = ClientServiceOP.Instance.UserService.Update(userInfo);
                if (UserReturnType.Succeed == userReturnType)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_USEMEMGMENT_RESETPASSWORD_OK");
                }
                else if (UserReturnType.OnLine == userReturnType)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_USER_ONLINE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                }
                else if (UserReturnType.NotExist == userReturnType)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_USER_NOTEXIST"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                }
                else
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                } 

                // The grid is rebuilt whatever the result, which reloads the users from the
                // service.
                FreshdgvUserList(userInfo, 0);
            }
        }

        private void DgvUserList_SelectionChanged(object sender, EventArgs e)
        {
            this.FreshSelection();
        }

        /// <summary>
        /// When the selected row has no Tag, the button states stay as they were, but index is
        /// still updated.
        /// </summary>
        private void FreshSelection()
        {
            if (this.dgvUserList.SelectedRows.Count > 0)
            {
                if (null != this.dgvUserList.SelectedRows[0].Tag)
                {
                    UserInfo userInfo = this.dgvUserList.SelectedRows[0].Tag as UserInfo;
                    this.FreshBtnStatus(userInfo);
                }
                
                this.index = this.dgvUserList.SelectedRows[0].Index;
            }
            else
            {
                this.index = -1;
            }

        }

        /// <summary>
        /// Changing the password is enabled only when the selected row is the logged-in user.
        /// Editing and deleting are blocked for a login name equal to "admin" in any letter case.
        /// They are left untouched while the panel is hidden.
        /// </summary>
        private void FreshBtnStatus(UserInfo info)
        {
            UserInfo login = ClientServiceOP.Instance.UserLoginService.LoginUserInfo;
            this.btnChangePassWord.Enabled = login != null && login.UserName == info.UserName;
            if (this.mrPanel1.Visible)
            {
                if (info.UserName.ToLower() == "admin")
                {
                    this.btnChangeUserInfo.Enabled = false;
                    this.btnDelUser.Enabled = false;
                }
                else
                {
                    this.btnChangeUserInfo.Enabled = true;
                    this.btnDelUser.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Returns null when no row is selected or the Tag is not a UserInfo. Every button handler
        /// treats null as nothing to do.
        /// </summary>
        private UserInfo GetSelectUserInfo()
        {
            UserInfo userInfo = null;
            if (this.dgvUserList.SelectedRows.Count > 0
                && null != this.dgvUserList.SelectedRows[0].Tag)
            {
                userInfo = this.dgvUserList.SelectedRows[0].Tag as UserInfo;
            }

            return userInfo;
        }
    }
}
