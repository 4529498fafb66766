using System;
using System.IO;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Chooses a QC (mqi) file to import and whether its reference values and limits are taken
    /// over too.
    /// </summary>
    public partial class ReadQCFileForm : MRFormFoundation
    {
        private readonly string initialDirectory;

        public ReadQCFileForm(string path)
        {
            InitializeComponent();
            initialDirectory = path;
        }

        /// <summary>
        /// The chosen file, valid after OK.
        /// </summary>
        public string CurMqiFilePath
        {
            get { return this.txtFilePath.Text; }
        }

        /// <summary>
        /// True when the file's reference values and limits are to be imported as well.
        /// </summary>
        public bool IsSetRefLimit
        {
            get { return this.chkSetRefLimit.Checked; }
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.chkSetRefLimit.Text = ResManager.GetStrOrId("IDS_STATIC_QC_REF_LIMIT");
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }

        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = initialDirectory;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.txtFilePath.Text = dialog.FileName;
                }
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // OK only closes the dialog once an existing file is chosen.
            if (!File.Exists(this.txtFilePath.Text))
            {
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
