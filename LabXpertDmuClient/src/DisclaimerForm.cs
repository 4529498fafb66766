/*
 * Disclaimer dialog whose button caption, read-only text and title are replaced with localized
 * ResManager strings when LoadCtrlsText runs, overriding the text the designer loads from
 * resources.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
namespace LabXpertDmuClient
{
    public partial class DisclaimerForm : MRFormFoundation
    {
        public DisclaimerForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 加载控件本文
        /// </summary>      
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.btnSure.Text = ResManager.GetStrOrId("IDS_OK");
            // A multiline WinForms TextBox breaks lines only on CRLF, so bare newlines from the
            // resource string are converted first.
            this.tbDisclaimer.Text = ResManager.GetStrOrId("IDS_NOT_RESPONSIBLE_CLAUSE_CONTENT").Replace("\n", Environment.NewLine);
            this.Text = ResManager.GetStrOrId("IDS_NOT_RESPONSIBLE_CLAUSE");
        }
    }
}
