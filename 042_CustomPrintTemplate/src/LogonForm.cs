using System;
using System.Drawing;
using System.Windows.Forms;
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

        private void Logon()
        {
            UserReturnType res = UserReturnType.Unknown;
            try
            {
                Cursor = Cursors.WaitCursor;
                VersionConfig versionCfg = ConfigProvider.ReadConfig<VersionConfig>();
                if (ClientServiceOP.Instance.AddClient(versionCfg.AppVersion) == ClientOperateResult.Ok)
                {
                    res = ClientServiceOP.Instance.UserLoginService.ValidateUser(textBoxUser.Text,
                        Licence.MakeCryptString(textBoxPassword.Text));
                    ClientServiceOP.Instance.RemoveClient();
                }
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }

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
