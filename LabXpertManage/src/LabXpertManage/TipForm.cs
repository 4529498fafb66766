using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertManage
{
    /// <summary>
    /// Asks the user a question: OK gives DialogResult.OK, Cancel gives DialogResult.Cancel.
    /// </summary>
    public partial class TipForm : MRFormFoundation
    {
        public TipForm(string title, string msg)
        {
            InitializeComponent();
            this.Text = title;
            this.lblMsg.Text = msg;
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
        }
    }
}
