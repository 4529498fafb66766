/*
 * Shows a title and a message in a fixed-size tip window, restyles its fonts and colours from the
 * current theme after the designer layout is built, and closes when its one button is clicked.
 */
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Windows.Forms;
using System.Drawing;
namespace LabXpertDmuClient
{
    public partial class CMUTipForm : CoverFormFoundation
    {
        public CMUTipForm(string title, string msg)
        {
            InitializeComponent();
            this.Text = title;
            this.lblMsg.Text = msg;

            // Fonts and colour are set after InitializeComponent so they override the designer
            // values.
            this.btnClose.Font = LabXpertThemeManager.GetLanguageFont(16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblMsg.ForeColor = LabXpertColorTable.Instance.OperatorForeColorDark;
            this.lblMsg.Font = LabXpertThemeManager.GetLanguageFont(18F, FontStyle.Regular, GraphicsUnit.Pixel);
        }
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            // Replaces the designer placeholder caption with the localized OK text.
            this.btnClose.Text = ResManager.GetStrOrId("IDS_OK");
        }
        private void OnbtnClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
