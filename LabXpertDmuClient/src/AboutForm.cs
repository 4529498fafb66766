/*
 * Shows an About dialog. LoadCtrlsText fills the captions and the read-only ZXing licence box from
 * resource strings. OnLoad puts the local application version and the version reported by the
 * server into the two version labels. The dialog closes with OK from the button, or with Cancel
 * when plain Escape is pressed.
 */
using System;
using System.Windows.Forms;

using Quavito.Hematology.Utility;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.LabXpertServices;

namespace LabXpertDmuClient
{
    public partial class AboutForm : MRFormFoundation
    {
        public AboutForm()
        {
            InitializeComponent();
        }

        ///<summary>
        ///加载控件上的文本
        ///</summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_VERSION_ABOUNT");

            lblServerVersionTitle.Text = ResManager.GetStrOrId("IDS_VERSION_SERVER");
            lblClientVersionTitle.Text = ResManager.GetStrOrId("IDS_VERSION_CLIENT");
            lblCopyright.Text = ResManager.GetStrOrId("IDS_VERSION_COPYRIGHT_CLAIM");

            btnOk.Text = ResManager.GetStrOrId("IDS_OK");

            tbZXingCopyright.Text = ResManager.GetStrOrId("IDS_ZXING_APACHE_LICENSE");

        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            VersionConfig version = new VersionConfig();
            // The server version is requested synchronously while the form loads, so loading waits
            // for the service call to return.
            string serverVersion = ClientServiceOP.Instance.VersionService.GetsServerVersion();
            lblClientVersion.Text = version.AppVersion;
            lblServerVersion.Text = serverVersion;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            //ESC关闭窗口
            if ((keyData & (Keys.Control | Keys.Alt)) == 0)
            {
                // Escape cancels only when neither Ctrl nor Alt is held; Ctrl+Escape and
                // Alt+Escape fall through to the base handling.
                switch (keyData & Keys.KeyCode)
                {
                    case Keys.Escape:
                        DialogResult = DialogResult.Cancel;
                        // Returning true marks the key as handled, so the base class never sees
                        // it.
                        return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        private void OnBtnOkClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }


    }
}
