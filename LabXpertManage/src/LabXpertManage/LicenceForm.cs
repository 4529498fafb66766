/*
 * Dialog that shows the installed licence and installs a new licence file. On load it fills the
 * certificate box and replaces the prompt with the licence state. Browse fills the path box,
 * filtered by the service's licence extension. Authorize installs the chosen file through
 * LicenceServiceOP and closes the dialog only on success.
 */
using Quavito.Hematology.Applications;
using Quavito.Hematology.Logger;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.IO;
using System.Windows.Forms;

namespace LabXpertManage
{
    public partial class LicenceForm : MRFormFoundation
    {
        public LicenceForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the localized captions. The prompt text set here is a default, because OnLoad later
        /// calls ReFresh, which overwrites it with the actual licence state.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            //设置窗口标题
            Text = ResManager.GetStrOrId("IDS_MENU_LICENSE");
            lblLicencePrompt.Text = ResManager.GetStrOrId("IDS_HOST_LACK_LICENSE_TIPS");
            lblCertificateTitle.Text = ResManager.GetStrOrId("IDS_LICENSE_CRED");
            lblLicenceFileTitle.Text = ResManager.GetStrOrId("IDS_LICENSE_FILE_SAVEPATH");
            btnAuthorize.Text = ResManager.GetStrOrId("IDS_LICENSE_TRYIT");
            btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
           

            ReFresh();

        }

        /// <summary>
        /// Reads the licence once from LicenceServiceOP. A null licence and an invalid licence both
        /// produce the same missing-licence prompt. Only a non-null licence updates the certificate
        /// box; otherwise it keeps the text it had before.
        /// </summary>
        private void ReFresh()
        {
            Licence licence = LicenceServiceOP.GetLicence();
           if(licence!=null)
           {
               tbCertificate.Text = licence.Certificate;

               if (licence.IsValid)
               {
                   // A licence that never expires shows the localized "forever" text. Any other
                   // licence shows its expiry date in the current culture's short date pattern.
                   string deadTime = licence.IsForever ? ResManager.GetStrOrId("IDS_LICENCE_ISFOREVER") : licence.ExpiryDate.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
                   lblLicencePrompt.Text = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE")  + " " + deadTime;
               }
               else
               {
                   lblLicencePrompt.Text = ResManager.GetStrOrId("IDS_HOST_LACK_LICENSE_TIPS");
               }
           }
           else
           {
               lblLicencePrompt.Text = ResManager.GetStrOrId("IDS_HOST_LACK_LICENSE_TIPS");
           }
        }

        private void OnBtnSpecifyLicenceFileClick(object sender, System.EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = ResManager.GetStrOrId("IDS_MENU_LICENSE");
                var licenceExtName = LicenceServiceOP.GetLicenceFileExtension();
                // The extension is used as both the display text and the pattern. For example,
                // ".lic" gives "*.lic|*.lic".
                var filter = string.Format("*{0}|*{1}", licenceExtName, licenceExtName);
                dialog.Filter = filter;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    tbLicenceFilePath.Text = dialog.FileName;
                }
            }
        }

        private void OnBtnAuthorizeClick(object sender, System.EventArgs e)
        {

            // Set before the try block so the finally log always has a value, even if reading the
            // text box fails.
            string path=string.Empty;
            bool authSuccess = false;
            try
            {
                
                path = tbLicenceFilePath.Text;
                var licenceExt = LicenceServiceOP.GetLicenceFileExtension();
                // The suffix check ignores case. A path that is missing or has another extension
                // never reaches UpdateLicence, so authSuccess stays false and the failure message
                // is shown.
                if (File.Exists(path) && path.ToLower().EndsWith(licenceExt.ToLower()))
                {
                    authSuccess = LicenceServiceOP.UpdateLicence(path);
                }

                if (authSuccess)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_LICENCE_TRYITOK"));
                    // The dialog closes only on success, so after a failure the user can choose
                    // another file and try again.
                    this.Close();
                }
                else
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_OFFLINE_LICENSE_FAILED"));
                }
            }
            finally
            {
                // Logs the attempt and its result whether or not an exception escapes the try
                // block.
                GenericLogger<TraceLogger>.RecordInfo("LicenceForm.OnBtnAuthorizeClick:finished, licencePath is {0}, res is {1}.", path, authSuccess);
                
            }
            
        }

        private void OnBtnCancelClick(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
