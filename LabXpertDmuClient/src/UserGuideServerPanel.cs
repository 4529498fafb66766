/*
 * A setup-guide page where the user enters the server IP address. The constructor fills the IP box
 * from the saved service client config and turns localhost into 127.0.0.1. The address is copied
 * into the guide data when guide data is set, when the box loses focus, and after a successful
 * auto-detect. ValidateInput refuses an empty or invalid address before deferring to the base
 * check.
 */
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public partial class UserGuideServerPanel : UserGuideBasePanel
    {
        public UserGuideServerPanel()
        {
            InitializeComponent();
            LoadIpAddr();
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            lbIp.Text = ResManager.GetStrOrId("IDS_SERVER_IP");
            btnDetect.Text = ResManager.GetStrOrId("IDS_AUTO_DETECT_SERVER_IP");
            lblConnectingServer.Text = ResManager.GetStrOrId("IDS_NOTE_LOGIN_IN_PROCESS");
        }

        public override void SetGuideData(UserGuideData data)
        {
            base.SetGuideData(data);
            CollectIPAddress();
        }

        public override bool ValidateInput()
        {
            var ip = this.ipCtrl.Text;
            if (string.IsNullOrEmpty(ip) || !this.ipCtrl.IsValid)
            {
                MRMsgTipsHelp.Instance.ShowTips(this.ipCtrl, "IDS_NOTE_IP_INPUT_ERROR");
                this.ipCtrl.Focus();
                return false;
            }
            return base.ValidateInput();
        }

        void CollectIPAddress()
        {
            this.guideData.Ipaddress = this.ipCtrl.Text;
        }

        void LoadIpAddr()
        {
            var config = new ServiceClientConfig();
            config.UpdateConfig(true);
            ipCtrl.Text = string.Compare(config.Address, "localhost", true) == 0 ? "127.0.0.1" : config.Address;
        }

        void OnDetectClick(object sender, EventArgs e)
        {
            var detectForm = new ServerIpDetectForm();
            if (detectForm.ShowDialog(this) == DialogResult.OK)
            {
                // A dialog that returns OK with an empty IP leaves the current address and the
                // guide data unchanged.
                if (!string.IsNullOrEmpty(detectForm.Ip))
                {
                    this.ipCtrl.Text = detectForm.Ip;
                    CollectIPAddress();
                }
            }
        }

        void OnIPAddLeave(object sender, EventArgs e)
        {
            CollectIPAddress();
        }
    }
}
