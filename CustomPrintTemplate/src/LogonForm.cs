using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Licence = Quavito.Hematology.Applications.Licence;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 登录：用户名和密码由服务器验证（与客户端登录相同的连接设置和版本），验证通过才能编辑模板。
    /// 连不上服务器或验证失败时停留在本窗口，取消则不能编辑
    /// </summary>
    public class LogonForm : Form
    {
        /// <summary>
        /// 客户端安装时写入的注册表项，DataDir为客户端的数据文件夹
        /// </summary>
        private const string ClientRegistryKey = "SOFTWARE\\{B4453878-E0C2-4B22-998D-57F8A6DB4022}";
        private static bool configInitialized;
        private TextBox textBoxUser;
        private TextBox textBoxPassword;
        private Label labelMessage;
        private bool canEdit;

        public LogonForm()
        {
            Text = "Logon";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(300, 150);
            textBoxUser = AddField("User", 14);
            textBoxPassword = AddField("Password", 44);
            textBoxPassword.UseSystemPasswordChar = true;
            labelMessage = new Label();
            labelMessage.ForeColor = Color.Red;
            labelMessage.SetBounds(12, 76, 276, 30);
            Controls.Add(labelMessage);
            Button ok = new Button();
            ok.Text = "OK";
            ok.Location = new Point(132, 114);
            ok.Click += delegate { Logon(); };
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new Point(213, 114);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// 验证通过时为true
        /// </summary>
        public bool CanEdit
        {
            get { return canEdit; }
        }

        private TextBox AddField(string caption, int y)
        {
            Label label = new Label();
            label.Text = caption;
            label.SetBounds(12, y + 3, 80, 20);
            TextBox textBox = new TextBox();
            textBox.SetBounds(96, y, 192, 20);
            Controls.Add(label);
            Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// 与客户端相同的配置：只读配置在程序旁的Config，用户配置（含服务器地址ConnectConfig.xml）在客户端数据文件夹的UserConfig\Config
        /// </summary>
        private static void InitClientConfig()
        {
            if (configInitialized)
            {
                return;
            }
            string dataDir = null;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ClientRegistryKey))
            {
                dataDir = key == null ? null : key.GetValue("DataDir") as string;
            }
            if (string.IsNullOrEmpty(dataDir))
            {
                throw new InvalidOperationException("The client's data folder is not set.");
            }
            ConfigKeeper.Initializes(VersionConfig.ProductIdentity, VersionConfig.ConfigVersion);
            ConfigKeeper.ReadOnlyConfigRootPath = Path.Combine(Application.StartupPath, "Config");
            ConfigKeeper.UserConfigRootPath = Path.Combine(dataDir, "UserConfig\\Config");
            configInitialized = true;
        }

        /// <summary>
        /// 服务器调用在后台线程上进行，和客户端的登录一样，界面线程不等待服务器
        /// </summary>
        private void Logon()
        {
            string user = textBoxUser.Text;
            string password = Licence.MakeCryptString(textBoxPassword.Text);
            Enabled = false;
            Cursor = Cursors.WaitCursor;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += delegate (object sender, DoWorkEventArgs e)
            {
                UserReturnType res = UserReturnType.Unknown;
                InitClientConfig();
                VersionConfig versionCfg = ConfigProvider.ReadConfig<VersionConfig>();
                if (ClientServiceOP.Instance.AddClient(versionCfg.AppVersion) == ClientOperateResult.Ok)
                {
                    res = ClientServiceOP.Instance.UserLoginService.ValidateUser(user, password);
                    ClientServiceOP.Instance.RemoveClient();
                }
                e.Result = res;
            };
            worker.RunWorkerCompleted += OnLogonCompleted;
            worker.RunWorkerAsync();
        }

        private void OnLogonCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Enabled = true;
            Cursor = Cursors.Default;
            if (e.Error != null)
            {
                if (ExceptionHelper.IsCritialException(e.Error))
                {
                    throw e.Error;
                }
                labelMessage.Text = e.Error.Message;
                return;
            }

            UserReturnType res = (UserReturnType)e.Result;
            canEdit = res == UserReturnType.Succeed;
            if (canEdit)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            labelMessage.Text = res == UserReturnType.Unknown ? "The server did not validate the user." : res.ToString();
            textBoxPassword.Clear();
            textBoxPassword.Focus();
        }
    }
}
