/*
 * A setup-guide page that picks the client view type with two radio buttons. When guide data is
 * set, the buttons are preset from StartupHelper.IsCmuInstalled: operator view if it is true,
 * auditer view otherwise. Every checked change then writes the choice into the guide data.
 */
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public partial class UserGuideViewOption : UserGuideBasePanel
    {
        public UserGuideViewOption()
        {
            InitializeComponent();
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            lblViewType.Text = ResManager.GetStrOrId("IDS_SETTING_CLIENT_TYPE_NOTE");
            rdoAuditerView.Text = ResManager.GetStrOrId("IDS_CLIENT_TYPE_SAMPLE_DATA_OPERATE");
            rdoOperatorView.Text = ResManager.GetStrOrId("IDS_CLIENT_TYPE_FLOW_LINE_OPERATE");
        }

        public override void SetGuideData(UserGuideData data)
        {
            base.SetGuideData(data);
            // This must run before the preset. Setting Checked to the value a button already has
            // raises no CheckedChanged event, and then this call is what stores the choice, for
            // example Auditer when IsCmuInstalled is false.
            UpdateGuideData();
            bool isCmuInstalled = StartupHelper.IsCmuInstalled;
            this.rdoAuditerView.Checked = !isCmuInstalled;
            this.rdoOperatorView.Checked = isCmuInstalled;
        }

        void OnCheckedChanged(object sender, EventArgs e)
        {
            UpdateGuideData();
        }


        void UpdateGuideData()
        {
            // Reset first so that with neither button checked the value is None; Auditer is
            // tested last, so it wins if both are checked.
            guideData.ViewType = ClientViewType.None;
            if (rdoOperatorView.Checked)
            {
                guideData.ViewType = ClientViewType.Operator;
            }
            if (rdoAuditerView.Checked)
            {
                guideData.ViewType = ClientViewType.Auditer;
            }
        }
    }
}
