/*
 * Builds a two-step wizard in code: a view type step, then a server address step, shown one at a
 * time in a fill panel with Previous, Next and Cancel buttons. Both steps write into one shared
 * UserGuideData, which SaveGuideData stores into the client view and service client configs. Next
 * validates the current step before moving on or finishing. On the last step it closes with OK,
 * saving first only when the form was built for the first run; otherwise the caller must call
 * SaveGuideData.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;

    /// <summary>
    /// Client setting wizard: the view type step, then the server address step. On the first
    /// run the choices are saved when the wizard finishes; when run again from the display
    /// setup, the caller saves them with SaveGuideData.
    /// </summary>
    public class UserGuideForm : MRFormFoundation
    {
        private readonly bool isFirstRun;
        /// <summary>
        /// Each step receives this object through SetGuideData, so every step fills the same
        /// instance.
        /// </summary>
        private readonly UserGuideData guideData = new UserGuideData();
        private readonly UserGuideBasePanel[] steps;
        private readonly Panel pnlStep = new Panel();
        private readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
        private readonly MRButton btnPrevious = new MRButton();
        private readonly MRButton btnNext = new MRButton();
        private readonly MRButton btnCancel = new MRButton();
        private int stepIndex;

        public UserGuideForm(bool srcIsFirstRun)
        {
            isFirstRun = srcIsFirstRun;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(560, 360);
            pnlStep.Dock = DockStyle.Fill;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 44;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            btnPrevious.ConstHeight = btnNext.ConstHeight = btnCancel.ConstHeight = 30;
            btnPrevious.Size = btnNext.Size = btnCancel.Size = new Size(90, 30);
            btnCancel.DialogResult = DialogResult.Cancel;
            CancelButton = btnCancel;
            // With RightToLeft flow the first control sits rightmost: Cancel, then Next, then
            // Previous on the left.
            pnlButtons.Controls.AddRange(new Control[] { btnCancel, btnNext, btnPrevious });
            btnPrevious.Click += OnPreviousClick;
            btnNext.Click += OnNextClick;
            Controls.Add(pnlStep);
            Controls.Add(pnlButtons);

            steps = new UserGuideBasePanel[] { new UserGuideViewOption(), new UserGuideServerPanel() };
            foreach (UserGuideBasePanel step in steps)
            {
                step.Dock = DockStyle.Fill;
                step.SetGuideData(guideData);
            }
            ShowStep(0);
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            Text = ResManager.GetStrOrId("IDS_CLIENT_SETTING_WIZARD");
            btnPrevious.Text = "<";
            btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
            UpdateNextText();
            foreach (UserGuideBasePanel step in steps)
            {
                step.LoadCtrlsText();
            }
        }

        /// <summary>
        /// Stores the chosen view type and server address.
        /// </summary>
        public void SaveGuideData()
        {
            ClientViewConfig viewConfig = ConfigProvider.ReadConfig<ClientViewConfig>();
            // Only ViewType is changed; the other fields of the read config are kept.
            viewConfig.ViewType = guideData.ViewType;
            viewConfig.UpdateConfig(false);

            var serviceConfig = new ServiceClientConfig();
            // A new ServiceClientConfig gets UpdateConfig(true) before its Address is set and
            // UpdateConfig(false) after; only Address comes from the wizard.
            serviceConfig.UpdateConfig(true);
            serviceConfig.Address = guideData.Ipaddress;
            serviceConfig.UpdateConfig(false);

            // A log entry is recorded only outside the first run.
            if (!isFirstRun)
            {
                DisplayConfigHelper.Instance.RecordUserGuideLog(guideData);
            }
        }

        private void ShowStep(int index)
        {
            stepIndex = index;
            // Clear only detaches the old step without disposing it, and the panels live on in
            // steps, so going back shows the values already entered.
            pnlStep.Controls.Clear();
            pnlStep.Controls.Add(steps[index]);
            btnPrevious.Enabled = index > 0;
            UpdateNextText();
        }

        private void UpdateNextText()
        {
            // With two steps, index 1 shows the OK text and index 0 shows ">".
            btnNext.Text = stepIndex == steps.Length - 1 ? ResManager.GetStrOrId("IDS_OK") : ">";
        }

        private void OnPreviousClick(object sender, EventArgs e)
        {
            if (stepIndex > 0)
            {
                ShowStep(stepIndex - 1);
            }
        }

        private void OnNextClick(object sender, EventArgs e)
        {
            // A step that fails validation keeps the wizard where it is; Previous never validates.
            if (!steps[stepIndex].ValidateInput())
            {
                return;
            }
            if (stepIndex < steps.Length - 1)
            {
                ShowStep(stepIndex + 1);
                return;
            }
            if (isFirstRun)
            {
                SaveGuideData();
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
