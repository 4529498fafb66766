/*
 * A WinForms login dialog that signs a user in to a server at a chosen address, either with typed
 * credentials or automatically with a machine-derived name. OnLoad fills the name history and the
 * configured address. BtnLogin_Click then builds the credentials, validates and encrypts manual
 * input, and starts a LoginWorker. OnLoginWorkerCompleted reacts to the worker's result by
 * retrying an automatic attempt, showing an error and returning to manual mode, or closing with
 * DialogResult.OK. The autoLogin flag is the shared state: AutoLogin and OnDirectLogin_Click set
 * it, OnShown, BtnLogin_Click and the completion handler read it, and UpdateCtrlsStates(false)
 * clears it.
 */
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using LabXpertDmuClient.Properties;
    using Quavito.Hematology.ClientCommonTypes;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.PublicControls;
    using Quavito.Hematology.Utility;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Management;
    using System.Threading;
    using System.Windows.Forms;

    public class LoginForm : MRFormFoundation
    {
        /// <summary>
        /// 0x1d4c0 is 120000, so automatic login retries stop two minutes after AutoLogin recorded
        /// startAutoLogin. The TickCount difference stays correct across the int wraparound because
        /// the subtraction is unchecked.
        /// </summary>
        private const int LoginTimeOut = 0x1d4c0;

        /// <summary>
        /// When true, BtnLogin_Click sends the machine-derived name with an empty password as
        /// LogOnType.SysAuto and skips validation. When false, it sends the typed name and password
        /// as LogOnType.User.
        /// </summary>
        private bool autoLogin;
        private IContainer components = null;

        /// <summary>
        /// Gates the automatic retry in OnLoginWorkerCompleted. It is set to false the first time a
        /// result reaches the final branch and is never set back, so after that this form instance
        /// no longer retries an InvalidOperation result.
        /// </summary>
        private bool isFirstTryLogin = true;
        private MRButton btnCancel;
        private MRButton btnDetect;
        private MRButton btnDirectLogin;
        private MRButton btnLogin;
        private MRButton btnMore;
        private MRComboBox cboxUserName;
        private IPAddrCtrl ipCtrl;
        private MRLabel lbIp;
        private MRLabel lblConnectingPicture;
        private MRLabel lblConnectingServer;
        private MRLabel lblPassWord;
        private MRLabel lblUserName;
        /// <summary>
        /// Environment.TickCount recorded by AutoLogin. OnLoginWorkerCompleted subtracts it from
        /// the current TickCount and compares the elapsed time with LoginTimeOut.
        /// </summary>
        private int startAutoLogin;
        private MRTextBox txtPassword;

        public LoginForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// btnCancel is also the form's CancelButton and carries DialogResult.Cancel, so both Esc
        /// and this click end ShowDialog with Cancel.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Entered from the login button and the Enter key, and also from OnShown,
        /// OnDirectLogin_Click and the retry path of OnLoginWorkerCompleted. Those three pass
        /// btnLogin as sender. Each call that passes validation starts a new LoginWorker, whose
        /// completion runs OnLoginWorkerCompleted.
        /// </summary>
        private void BtnLogin_Click(object sender, EventArgs e)
        {
            // These locals are initialised up front so the finally log has values even on an early
            // return or an exception. The result stays InvalidOperation until validation runs.
            string name = string.Empty;
            string ipaddr = string.Empty;
            LoginValidateResult ok = LoginValidateResult.InvalidOperation;
            bool isWorkerCompleted = false;
            try
            {
                if (this.autoLogin)
                {
                    // Each automatic call queries WMI again, so a retry can produce a different
                    // name if the query fails and the Guid fallback is used.
                    name = this.GenerateUniqueUsername();
                }
                else
                {
                    name = this.cboxUserName.Text;
                }
                string password = this.autoLogin ? string.Empty : this.txtPassword.Text;
                // The address is read even while the address section is collapsed. In that case
                // the value comes from LoadIpAddr or a detection.
                ipaddr = this.ipCtrl.Text;
                // Automatic login skips validation entirely. It sends an empty password and the
                // machine-derived name.
                ok = this.autoLogin ? LoginValidateResult.Ok : this.LoginValidate(name, password, ipaddr);
                if (ok != LoginValidateResult.Ok)
                {
                    return;
                }
                // Only a manually entered password goes through MakeCryptString. The automatic
                // empty password is passed on unchanged.
                password = this.autoLogin ? password : UserHelper.MakeCryptString(password);
                LoginWorker worker = new LoginWorker();
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnLoginWorkerCompleted);
                // The argument carries the address, the name and the already encrypted password,
                // so the worker never sees the raw typed password.
                worker.RunWorkerAsync(new LoginWorkerArgument(ipaddr, name, password, this.autoLogin ? LogOnType.SysAuto : LogOnType.User));
                // 0x3e8 is 1000. The buttons are disabled and the progress labels shown only when
                // this reports the worker unfinished. OnLoginWorkerCompleted re-enables them in
                // every branch.
                isWorkerCompleted = worker.DetectWorkingCompleted(0x3e8);
                if (!isWorkerCompleted)
                {
                    this.btnDetect.Enabled = false;
                    this.btnMore.Enabled = false;
                    this.btnLogin.Enabled = false;
                    this.btnCancel.Enabled = false;
                    this.btnDirectLogin.Enabled = false;
                    this.lblConnectingPicture.Visible = true;
                    this.lblConnectingServer.Visible = true;
                }
            }
            finally
            {
                // This runs on the early validation return too. It logs name and address but not
                // the password.
                GenericLogger<TraceLogger>.RecordInfo("LoginForm.BtnLogin_Click:finished, sender is {0}, e is {1}, name is {2}, ipaddr is {3}, result is {4}, isWorkerCompleted is {5}.", new object[] { sender, e, name, ipaddr, ok, isWorkerCompleted });
            }
        }

        /// <summary>
        /// This toggles the collapsed address section. SetIpCtrlVisible also resizes the form and
        /// updates the caption of this button.
        /// </summary>
        private void BtnMore_Click(object sender, EventArgs e)
        {
            this.SetIpCtrlVisible(!this.ipCtrl.Visible);
        }

        /// <summary>
        /// The form is made invisible and put into automatic mode before ShowDialog. OnShown relies
        /// on autoLogin already being true to start the login.
        /// </summary>
        public DialogResult AutoLogin()
        {
            // The form starts invisible, with the name and password boxes disabled, before the
            // modal loop begins.
            this.UpdateCtrlsStates(true);
            this.startAutoLogin = Environment.TickCount;
            // This blocks until the completion handler closes the form with OK after a successful
            // login, or until the user cancels once the form has returned to manual mode.
            return base.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The name is "AutoUser_" plus the UUID of Win32_ComputerSystemProduct. If the query
        /// returns several objects, the last one wins. If it returns none, the result is just
        /// "AutoUser_".
        /// </summary>
        private string GenerateUniqueUsername()
        {
            string str = string.Empty;
            try
            {
                SelectQuery query = new SelectQuery("select * from Win32_ComputerSystemProduct");
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    // Each returned object is disposed inside the loop, so str keeps only the last
                    // UUID read.
                    foreach (ManagementBaseObject product in searcher.Get())
                    {
                        using (product)
                        {
                            str = product["UUID"].ToString();
                        }
                    }
                }
                return ("AutoUser_" + str);
            }
            catch (Exception exception)
            {
                // A null UUID or a failed query ends up here. The random Guid gives a different
                // name on every call. Critical exceptions are still rethrown after logging.
                str = "AutoUser_" + Guid.NewGuid();
                GenericLogger<TraceLogger>.RecordInfo(exception);
                if (ExceptionHelper.IsCritialException(exception))
                {
                    throw;
                }
            }
            return str;
        }

        /// <summary>
        /// Designer-style layout. Both the user name box and the password box are limited to 20
        /// characters, and the password is masked. The client area starts at 552 by 380, which
        /// matches SetIpCtrlVisible's expanded height until LoadIpAddr collapses it. AcceptButton
        /// routes Enter to BtnLogin_Click. LoadCtrlsText replaces the captions set here with
        /// resource strings whenever it runs.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(LoginForm));
            this.lblUserName = new MRLabel();
            this.lblPassWord = new MRLabel();
            this.btnLogin = new MRButton();
            this.btnCancel = new MRButton();
            this.cboxUserName = new MRComboBox();
            this.txtPassword = new MRTextBox();
            this.ipCtrl = new IPAddrCtrl();
            this.lbIp = new MRLabel();
            this.btnDetect = new MRButton();
            this.btnMore = new MRButton();
            this.lblConnectingServer = new MRLabel();
            this.lblConnectingPicture = new MRLabel();
            this.btnDirectLogin = new MRButton();
            base.SuspendLayout();
            this.lblUserName.AutoSize = true;
            this.lblUserName.BackColor = Color.Transparent;
            this.lblUserName.Identifier = null;
            this.lblUserName.Image = null;
            this.lblUserName.Location = new Point(0x36, 0x4f);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.PageRepeatPrint = false;
            this.lblUserName.PrintId = null;
            this.lblUserName.Size = new Size(0x3a, 0x15);
            this.lblUserName.TabIndex = 2;
            this.lblUserName.Text = "用户名";
            this.lblUserName.UseMnemonic = false;
            this.lblPassWord.AutoSize = true;
            this.lblPassWord.BackColor = Color.Transparent;
            this.lblPassWord.Identifier = null;
            this.lblPassWord.Image = null;
            this.lblPassWord.Location = new Point(0x36, 0x86);
            this.lblPassWord.Name = "lblPassWord";
            this.lblPassWord.PageRepeatPrint = false;
            this.lblPassWord.PrintId = null;
            this.lblPassWord.Size = new Size(0x2a, 0x15);
            this.lblPassWord.TabIndex = 3;
            this.lblPassWord.Text = "密码";
            this.lblPassWord.UseMnemonic = false;
            this.btnLogin.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            this.btnLogin.BackColor = Color.Transparent;
            this.btnLogin.BackgroundImage = (Image)manager.GetObject("btnLogin.BackgroundImage");
            this.btnLogin.BackgroundImageLayout = ImageLayout.Center;
            this.btnLogin.ConstHeight = 0x22;
            this.btnLogin.FlatAppearance.BorderSize = 0;
            this.btnLogin.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnLogin.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnLogin.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnLogin.FlatStyle = FlatStyle.Flat;
            this.btnLogin.Image = null;
            this.btnLogin.Location = new Point(0x60, 0x11a);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(0x7b, 0x22);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.Text = "登录";
            this.btnLogin.UseVisualStyleBackColor = false;
            this.btnLogin.Click += new EventHandler(this.BtnLogin_Click);
            this.btnCancel.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.BackgroundImage = (Image)manager.GetObject("btnCancel.BackgroundImage");
            this.btnCancel.BackgroundImageLayout = ImageLayout.Center;
            this.btnCancel.ConstHeight = 0x22;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new Point(0x14e, 0x11a);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x7b, 0x22);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.BtnCancel_Click);
            this.cboxUserName.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cboxUserName.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cboxUserName.AdvancedProperty.DeselectOnFontChanged = true;
            this.cboxUserName.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cboxUserName.AdvancedProperty.NormalBackColor = SystemColors.Window;
            this.cboxUserName.AdvancedProperty.ReadOnlyBackColor = SystemColors.Control;
            this.cboxUserName.AdvancedProperty.Trim = TrimMode.Both;
            this.cboxUserName.FormattingEnabled = true;
            this.cboxUserName.ImeMode = ImeMode.Disable;
            this.cboxUserName.Location = new Point(0xbb, 0x4f);
            this.cboxUserName.MaxLength = 0x14;
            this.cboxUserName.Name = "cboxUserName";
            this.cboxUserName.ReadOnly = false;
            this.cboxUserName.Size = new Size(0xdf, 0x1d);
            this.cboxUserName.TabIndex = 0;
            this.txtPassword.AdvancedProperty.InputType = InputControl.AcsiiOnly;
            this.txtPassword.AdvancedProperty.Trim = TrimMode.None;
            this.txtPassword.Identifier = null;
            this.txtPassword.ImeMode = ImeMode.Disable;
            this.txtPassword.Location = new Point(0xbb, 0x83);
            this.txtPassword.MaxLength = 20;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PageRepeatPrint = false;
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.PrintForeColor = SystemColors.WindowText;
            this.txtPassword.PrintId = null;
            this.txtPassword.Size = new Size(0xdf, 0x1d);
            this.txtPassword.TabIndex = 1;
            this.ipCtrl.AllowInternalTab = false;
            this.ipCtrl.AutoHeight = true;
            this.ipCtrl.BackColor = SystemColors.Window;
            this.ipCtrl.BorderStyle = BorderStyle.Fixed3D;
            this.ipCtrl.Cursor = Cursors.IBeam;
            this.ipCtrl.Location = new Point(0xbb, 0xbb);
            this.ipCtrl.MinimumSize = new Size(0xa6, 0x1d);
            this.ipCtrl.Name = "ipCtrl";
            this.ipCtrl.ReadOnly = false;
            this.ipCtrl.Size = new Size(0xdf, 0x1d);
            this.ipCtrl.TabIndex = 4;
            this.lbIp.AutoSize = true;
            this.lbIp.BackColor = Color.Transparent;
            this.lbIp.Identifier = null;
            this.lbIp.Image = null;
            this.lbIp.Location = new Point(0x36, 0xbf);
            this.lbIp.Name = "lbIp";
            this.lbIp.PageRepeatPrint = false;
            this.lbIp.PrintId = null;
            this.lbIp.Size = new Size(90, 0x15);
            this.lbIp.TabIndex = 5;
            this.lbIp.Text = "服务器地址";
            this.lbIp.UseMnemonic = false;
            this.btnDetect.BackColor = Color.Transparent;
            this.btnDetect.BackgroundImage = (Image)manager.GetObject("btnDetect.BackgroundImage");
            this.btnDetect.BackgroundImageLayout = ImageLayout.Center;
            this.btnDetect.ConstHeight = 0x22;
            this.btnDetect.FlatAppearance.BorderSize = 0;
            this.btnDetect.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnDetect.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnDetect.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnDetect.FlatStyle = FlatStyle.Flat;
            this.btnDetect.Image = null;
            this.btnDetect.Location = new Point(0x19f, 0xb8);
            this.btnDetect.Name = "btnDetect";
            this.btnDetect.Size = new Size(0x7b, 0x22);
            this.btnDetect.TabIndex = 6;
            this.btnDetect.Text = "自动检测";
            this.btnDetect.UseVisualStyleBackColor = false;
            this.btnDetect.Click += new EventHandler(this.OnDetectClick);
            this.btnMore.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            this.btnMore.BackColor = Color.Transparent;
            this.btnMore.BackgroundImage = (Image)manager.GetObject("btnMore.BackgroundImage");
            this.btnMore.BackgroundImageLayout = ImageLayout.Center;
            this.btnMore.ConstHeight = 0x22;
            this.btnMore.FlatAppearance.BorderSize = 0;
            this.btnMore.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnMore.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnMore.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnMore.FlatStyle = FlatStyle.Flat;
            this.btnMore.Image = null;
            this.btnMore.Location = new Point(0x19f, 0x14b);
            this.btnMore.Name = "btnMore";
            this.btnMore.Size = new Size(0x7b, 0x22);
            this.btnMore.TabIndex = 3;
            this.btnMore.UseVisualStyleBackColor = false;
            this.btnMore.Click += new EventHandler(this.BtnMore_Click);
            this.lblConnectingServer.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            this.lblConnectingServer.BackColor = Color.Transparent;
            this.lblConnectingServer.Identifier = null;
            this.lblConnectingServer.Image = null;
            this.lblConnectingServer.Location = new Point(0xbb, 0xe0);
            this.lblConnectingServer.Name = "lblConnectingServer";
            this.lblConnectingServer.PageRepeatPrint = false;
            this.lblConnectingServer.PrintId = null;
            this.lblConnectingServer.Size = new Size(0x15f, 0x2d);
            this.lblConnectingServer.TabIndex = 5;
            this.lblConnectingServer.Text = "#正在连接服务器……";
            this.lblConnectingServer.TextAlign = ContentAlignment.MiddleLeft;
            this.lblConnectingServer.UseMnemonic = false;
            this.lblConnectingServer.Visible = false;
            this.lblConnectingPicture.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            this.lblConnectingPicture.BackColor = Color.Transparent;
            this.lblConnectingPicture.Identifier = null;
            this.lblConnectingPicture.Image = Resources.Loading;
            this.lblConnectingPicture.Location = new Point(0x48, 0xe0);
            this.lblConnectingPicture.Name = "lblConnectingPicture";
            this.lblConnectingPicture.PageRepeatPrint = false;
            this.lblConnectingPicture.PrintId = null;
            this.lblConnectingPicture.Size = new Size(0x35, 0x2d);
            this.lblConnectingPicture.TabIndex = 5;
            this.lblConnectingPicture.UseMnemonic = false;
            this.lblConnectingPicture.Visible = false;
            this.btnDirectLogin.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            this.btnDirectLogin.BackColor = Color.Transparent;
            this.btnDirectLogin.BackgroundImage = (Image)manager.GetObject("btnDirectLogin.BackgroundImage");
            this.btnDirectLogin.BackgroundImageLayout = ImageLayout.Center;
            this.btnDirectLogin.ConstHeight = 0x22;
            this.btnDirectLogin.FlatAppearance.BorderSize = 0;
            this.btnDirectLogin.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnDirectLogin.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnDirectLogin.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnDirectLogin.FlatStyle = FlatStyle.Flat;
            this.btnDirectLogin.Image = null;
            this.btnDirectLogin.Location = new Point(0x60, 0x14b);
            this.btnDirectLogin.Name = "btnDirectLogin";
            this.btnDirectLogin.Size = new Size(0xc2, 0x22);
            this.btnDirectLogin.TabIndex = 7;
            this.btnDirectLogin.Text = "直接登录";
            this.btnDirectLogin.UseVisualStyleBackColor = false;
            this.btnDirectLogin.Click += new EventHandler(this.OnDirectLogin_Click);
            base.AcceptButton = this.btnLogin;
            base.AutoScaleMode = AutoScaleMode.None;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(0x228, 0x17c);
            base.Controls.Add(this.btnDirectLogin);
            base.Controls.Add(this.btnDetect);
            base.Controls.Add(this.ipCtrl);
            base.Controls.Add(this.lblConnectingServer);
            base.Controls.Add(this.lblConnectingPicture);
            base.Controls.Add(this.lbIp);
            base.Controls.Add(this.txtPassword);
            base.Controls.Add(this.cboxUserName);
            base.Controls.Add(this.btnMore);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnLogin);
            base.Controls.Add(this.lblPassWord);
            base.Controls.Add(this.lblUserName);
            this.Font = new Font("微软雅黑", 12f);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = Resources.LOGO1;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "LoginForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "登录";
            base.Controls.SetChildIndex(this.lblUserName, 0);
            base.Controls.SetChildIndex(this.lblPassWord, 0);
            base.Controls.SetChildIndex(this.btnLogin, 0);
            base.Controls.SetChildIndex(this.btnCancel, 0);
            base.Controls.SetChildIndex(this.btnMore, 0);
            base.Controls.SetChildIndex(this.cboxUserName, 0);
            base.Controls.SetChildIndex(this.txtPassword, 0);
            base.Controls.SetChildIndex(this.lbIp, 0);
            base.Controls.SetChildIndex(this.lblConnectingPicture, 0);
            base.Controls.SetChildIndex(this.lblConnectingServer, 0);
            base.Controls.SetChildIndex(this.ipCtrl, 0);
            base.Controls.SetChildIndex(this.btnDetect, 0);
            base.Controls.SetChildIndex(this.btnDirectLogin, 0);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Fields are checked in the order name, password, address, and only the first failure is
        /// reported. Any failure also leaves automatic mode.
        /// </summary>
        private LoginValidateResult LoginValidate(string name, string password, string ipaddr)
        {
            if (string.IsNullOrEmpty(name))
            {
                this.UpdateCtrlsStates(false);
                // Each failure shows a resource-keyed tip next to the offending control and moves
                // focus there, so the user can correct it and press Enter again.
                MRMsgTipsHelp.Instance.ShowTips(this.cboxUserName, "IDS_USER_LOGNAME_EMPTY");
                this.cboxUserName.Focus();
                return LoginValidateResult.UserNameEmpty;
            }
            if (string.IsNullOrEmpty(password))
            {
                this.UpdateCtrlsStates(false);
                MRMsgTipsHelp.Instance.ShowTips(this.txtPassword, "IDS_USER_PASSWORD_EMPTY");
                this.txtPassword.Focus();
                return LoginValidateResult.PasswordEmpty;
            }
            // An address that is filled in but fails the control's own check is rejected the same
            // way as an empty one.
            if (string.IsNullOrEmpty(ipaddr) || !this.ipCtrl.IsValid)
            {
                this.UpdateCtrlsStates(false);
                MRMsgTipsHelp.Instance.ShowTips(this.ipCtrl, "IDS_NOTE_IP_INPUT_ERROR");
                this.ipCtrl.Focus();
                return LoginValidateResult.IpaddrInvalid;
            }
            return LoginValidateResult.Ok;
        }

        /// <summary>
        /// isFirstLoad selects the first history entry. Reloads after a deletion pass false so no
        /// name is preselected.
        /// </summary>
        private void LoadHistoryUser(bool isFirstLoad = true)
        {
            // Clearing first keeps a reload after a deletion from adding duplicate entries.
            this.cboxUserName.Items.Clear();
            // The entries are added in the order UserHelper returns them, and index 0 is the one
            // preselected on first load.
            List<string> list = UserHelper.LoadHistoryUser();
            foreach (string str in list)
            {
                this.cboxUserName.Items.Add(str);
            }
            if (isFirstLoad && (this.cboxUserName.Items.Count > 0))
            {
                this.cboxUserName.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The base captions are loaded first, then each control's text is set from resource ids.
        /// IDS_LOGIN_LOGIN serves as both the window title and the login button caption. btnMore is
        /// not set here because SetIpCtrlVisible builds its text.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_LOGIN_LOGIN");
            this.lblUserName.Text = ResManager.GetStrOrId("IDS_USER_LOGNAME");
            this.lblPassWord.Text = ResManager.GetStrOrId("IDS_USER_PASSWORD");
            this.btnLogin.Text = ResManager.GetStrOrId("IDS_LOGIN_LOGIN");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
            this.lbIp.Text = ResManager.GetStrOrId("IDS_SERVER_IP");
            this.btnDetect.Text = ResManager.GetStrOrId("IDS_AUTO_DETECT_SERVER_IP");
            this.lblConnectingServer.Text = ResManager.GetStrOrId("IDS_NOTE_LOGIN_IN_PROCESS");
            this.btnDirectLogin.Text = ResManager.GetStrOrId("IDS_OPERATOR_CLIENT_DEFAULT_ACCOUNT_LOG");
        }

        private void LoadIpAddr()
        {
            // UpdateConfig(true) runs before Address is read, so the box shows the configuration
            // as it stands at load time.
            ServiceClientConfig config = new ServiceClientConfig();
            config.UpdateConfig(true);
            this.ipCtrl.Text = (String.Compare(config.Address, "localhost", true) == 0) ? "127.0.0.1" : config.Address;
            // The address section starts collapsed. BtnMore_Click toggles it.
            this.SetIpCtrlVisible(false);
        }

        private void OnDetectClick(object sender, EventArgs e)
        {
            ServerIpDetectForm form = new ServerIpDetectForm();
            DialogResult result = form.ShowDialog(this);
            // Cancelling the detection dialog, or getting an empty result, leaves the current
            // address untouched.
            if ((result == DialogResult.OK) && !string.IsNullOrEmpty(form.Ip))
            {
                this.ipCtrl.Text = form.Ip;
            }
        }

        private void OnDirectLogin_Click(object sender, EventArgs e)
        {
            ConfigProvider.ReadConfig<ClientViewConfig>();
            // Unlike AutoLogin, this sets the flag without calling UpdateCtrlsStates(true). The
            // form therefore stays visible and the name and password boxes stay enabled while the
            // attempt runs.
            this.autoLogin = true;
            this.BtnLogin_Click(this.btnLogin, EventArgs.Empty);
        }

        private void OnLoginWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The cast happens outside the try, so a wrong result type skips the finally log.
            LoginWorkerResult result = (LoginWorkerResult)e.Result;
            try
            {
                // The controls are restored before branching, so every outcome starts with usable
                // buttons. A retry's BtnLogin_Click disables them again if its worker is still
                // busy.
                this.btnDetect.Enabled = true;
                this.btnMore.Enabled = true;
                this.btnLogin.Enabled = true;
                this.btnCancel.Enabled = true;
                this.btnDirectLogin.Enabled = true;
                this.lblConnectingServer.Visible = false;
                this.lblConnectingPicture.Visible = false;
                // A version mismatch ends any automatic attempt and returns the form to manual
                // mode without retrying.
                if (result.IsVersionUnmatch)
                {
                    this.UpdateCtrlsStates(false);
                    this.txtPassword.Text = string.Empty;
                    ClientSplashScreen.Instance.Hide();
                    MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_VERSION_MISMATCH_NOTE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                }
                else if (((this.autoLogin && (ClientOperateResult.InvalidOperation == result.ClientOptResult)) && this.isFirstTryLogin) && ((Environment.TickCount - this.startAutoLogin) <= LoginTimeOut))
                {
                    // This blocks the UI thread for 1000 ms before the next attempt.
                    // isFirstTryLogin stays true on this path, so an InvalidOperation result keeps
                    // retrying until LoginTimeOut runs out.
                    Thread.Sleep(0x3e8);
                    // Worked example: AutoLogin records 5000. An InvalidOperation result arriving
                    // at 90000 gives 85000, which is within 120000, so the call re-enters
                    // BtnLogin_Click with autoLogin still true and builds a fresh name. A result
                    // at 130000 gives 125000 and falls through to the final branch instead.
                    this.BtnLogin_Click(this.btnLogin, EventArgs.Empty);
                }
                else
                {
                    // The splash screen is hidden only when an automatic login fails. A successful
                    // one leaves it for the caller.
                    if (this.autoLogin && (result.LoginError != UserReturnType.Succeed))
                    {
                        ClientSplashScreen.Instance.Hide();
                    }
                    // From here on, InvalidOperation results are not retried even while the time
                    // window is still open.
                    if (this.isFirstTryLogin)
                    {
                        this.isFirstTryLogin = false;
                    }
                    // The name comes from the worker argument, so history changes apply to the
                    // name actually sent, not to whatever the combo box shows now.
                    string name = result.Argument.Name;
                    // Result values with no case here change nothing beyond the re-enabled
                    // buttons. autoLogin keeps its value and the form stays open.
                    switch (result.LoginError)
                    {
                        // Unknown is reported with the server-not-running message, and the form
                        // returns to manual mode.
                        case UserReturnType.Unknown:
                            this.UpdateCtrlsStates(false);
                            this.txtPassword.Text = string.Empty;
                            MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_SERVER_NORUN"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                            break;

                        // No message is shown here, only the password is cleared.
                        case UserReturnType.NotExist:
                            this.UpdateCtrlsStates(false);
                            this.txtPassword.Text = string.Empty;
                            break;

                        // A wrong password: the rejected name is removed from history. The list is
                        // then reloaded without preselecting an entry.
                        case UserReturnType.InternalPassword:
                            this.UpdateCtrlsStates(false);
                            this.txtPassword.Text = string.Empty;
                            UserHelper.DelHistoryUser(name);
                            this.LoadHistoryUser(false);
                            MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_LOGON_ERROR"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                            break;

                        // The account is reported as already online. The name stays in history,
                        // and only the password is cleared.
                        case UserReturnType.OnLine:
                            this.UpdateCtrlsStates(false);
                            this.txtPassword.Text = string.Empty;
                            MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_USER_ONLINE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                            break;

                        // The server's OneAdminAbove refusal is shown as a message, and the form
                        // drops back to manual mode with the password cleared.
                        case UserReturnType.OneAdminAbove:
                            this.UpdateCtrlsStates(false);
                            this.txtPassword.Text = string.Empty;
                            MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_USER_ONEADMINABOVE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                            break;

                        // Only manual logins are saved to history, so machine-derived names never
                        // appear in the list.
                        case UserReturnType.Succeed:
                            if (!this.autoLogin)
                            {
                                UserHelper.SaveHistoryUser(name);
                            }
                            // Display and print settings are synced before the form closes, so
                            // they are in place when ShowDialog returns OK to the caller.
                            DisplayConfigHelper.Instance.SyncConfigAndFilterParams();
                            PrintWorker.Instance.SyncPrintInfo();
                            base.DialogResult = DialogResult.OK;
                            base.Close();
                            break;
                    }
                }
            }
            finally
            {
                // The log records sender, event args and the worker result, but not the typed
                // password.
                GenericLogger<TraceLogger>.RecordInfo("LoginForm.OnLoginWorkerCompleted:finished, sender is {0}, e is {1}, result is {2}.", new object[] { sender, e, result });
            }
        }

        /// <summary>
        /// When a user name is already present, such as one preselected from history, focus goes
        /// straight to the password.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (!string.IsNullOrEmpty(this.cboxUserName.Text))
            {
                this.txtPassword.Focus();
            }
        }

        /// <summary>
        /// History is loaded before the address. LoadIpAddr then collapses the address section and
        /// shrinks the form to its short height.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.LoadHistoryUser(true);
            this.LoadIpAddr();
            // Direct login is offered only in the operator view.
            this.btnDirectLogin.Visible = LabXpertThemeManager.IsOperatorView;
        }

        /// <summary>
        /// Shown follows ShowDialog, so an AutoLogin call starts its first attempt here on the
        /// invisible form. A plain ShowDialog leaves autoLogin false and waits for the user.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (this.autoLogin)
            {
                this.BtnLogin_Click(this.btnLogin, EventArgs.Empty);
            }
        }

        private void SetIpCtrlVisible(bool visible)
        {
            this.ipCtrl.Visible = visible;
            this.lbIp.Visible = visible;
            this.btnDetect.Visible = visible;
            // "<<" marks the expanded state and ">>" the collapsed one, next to the resource
            // caption.
            this.btnMore.Text = ResManager.GetStrOrId("IDS_SERVER") + (visible ? "<<" : ">>");
            // The client area is 380 high with the address section shown and 330 without it.
            base.ClientSize = visible ? new Size(base.Width, 380) : new Size(base.Width, 330);
        }

        /// <summary>
        /// Passing false is also how every failed login drops back from automatic to manual mode.
        /// It clears autoLogin and makes the form visible again.
        /// </summary>
        private void UpdateCtrlsStates(bool isautoLogin)
        {
            if (!isautoLogin)
            {
                this.cboxUserName.Enabled = true;
                this.txtPassword.Enabled = true;
                base.Opacity = 100.0;
                this.autoLogin = false;
            }
            else
            {
                this.cboxUserName.Enabled = false;
                this.txtPassword.Enabled = false;
                // Opacity 0 keeps the modal dialog running but unseen, so the user cannot interact
                // during an automatic attempt.
                base.Opacity = 0.0;
                this.autoLogin = true;
            }
        }

        /// <summary>
        /// Only Ok lets BtnLogin_Click start a worker. InvalidOperation is never returned by
        /// LoginValidate; it is the initial value that the finally log reports if an exception
        /// occurs first.
        /// </summary>
        private enum LoginValidateResult
        {
            Ok,
            InvalidOperation,
            UserNameEmpty,
            PasswordEmpty,
            IpaddrInvalid
        }
    }
}
