/*
 * Shows a sample's history trend in a dialog by hosting a HistoryTrendPanel that fills the white
 * panel. SetModel hands the model to that panel and enters its module. When the window handle is
 * destroyed, the panel is detached from the application.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    public partial class HistoryTrendForm : MRFormFoundation
    {
        HistoryTrendPanel history;

        public HistoryTrendForm()
        {
            this.InitializeComponent();

            // The panel is created here rather than in InitializeComponent.
            this.history = new HistoryTrendPanel();
            this.history.Dock = DockStyle.Fill;

            this.panel.Controls.Add(this.history);
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.Text = ResManager.GetStrOrId("IDS_MENU_HISTORY_TREND");

        }

        public void SetModel(ISampleViewModel model)
        {
            this.history.SetModel(model);
            // EnterModule runs after the model is set, so the panel starts with that sample.
            this.history.EnterModule();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            // Detaching here unhooks the hosted panel once the form's window is gone.
            this.history.DetachApp();
        }     
    }
}
