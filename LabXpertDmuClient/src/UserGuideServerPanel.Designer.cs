namespace LabXpertDmuClient
{
    partial class UserGuideServerPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGuideServerPanel));
            this.ipCtrl = new Quavito.Hematology.PublicControls.IPAddrCtrl();
            this.lblConnectingServer = new Quavito.Hematology.PublicControls.MRLabel();
            this.lbIp = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnDetect = new Quavito.Hematology.PublicControls.MRButton();
            this.lblConnectingPicture = new Quavito.Hematology.PublicControls.MRLabel();
            this.SuspendLayout();
            // 
            // ipCtrl
            // 
            this.ipCtrl.AllowInternalTab = false;
            this.ipCtrl.AutoHeight = true;
            this.ipCtrl.BackColor = System.Drawing.SystemColors.Window;
            this.ipCtrl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ipCtrl.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.ipCtrl.Location = new System.Drawing.Point(213, 119);
            this.ipCtrl.MinimumSize = new System.Drawing.Size(136, 21);
            this.ipCtrl.Name = "ipCtrl";
            this.ipCtrl.ReadOnly = false;
            this.ipCtrl.Size = new System.Drawing.Size(178, 21);
            this.ipCtrl.TabIndex = 7;
            this.ipCtrl.Leave += new System.EventHandler(this.OnIPAddLeave);
            // 
            // lblConnectingServer
            // 
            this.lblConnectingServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblConnectingServer.BackColor = System.Drawing.Color.Transparent;
            this.lblConnectingServer.Identifier = null;
            this.lblConnectingServer.Image = null;
            this.lblConnectingServer.Location = new System.Drawing.Point(200, 156);
            this.lblConnectingServer.Name = "lblConnectingServer";
            this.lblConnectingServer.PageRepeatPrint = false;
            this.lblConnectingServer.PrintId = null;
            this.lblConnectingServer.Size = new System.Drawing.Size(270, 45);
            this.lblConnectingServer.TabIndex = 8;
            this.lblConnectingServer.Text = "#正在连接服务器……";
            this.lblConnectingServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblConnectingServer.UseMnemonic = false;
            this.lblConnectingServer.Visible = false;
            // 
            // lbIp
            // 
            this.lbIp.AutoSize = true;
            this.lbIp.BackColor = System.Drawing.Color.Transparent;
            this.lbIp.Identifier = null;
            this.lbIp.Image = null;
            this.lbIp.Location = new System.Drawing.Point(88, 122);
            this.lbIp.Name = "lbIp";
            this.lbIp.PageRepeatPrint = false;
            this.lbIp.PrintId = null;
            this.lbIp.Size = new System.Drawing.Size(65, 12);
            this.lbIp.TabIndex = 10;
            this.lbIp.Text = "服务器地址";
            this.lbIp.UseMnemonic = false;
            // 
            // btnDetect
            // 
            this.btnDetect.BackColor = System.Drawing.Color.Transparent;
            this.btnDetect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDetect.BackgroundImage")));
            this.btnDetect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDetect.ConstHeight = 34;
            this.btnDetect.FlatAppearance.BorderSize = 0;
            this.btnDetect.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDetect.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDetect.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDetect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDetect.Image = null;
            this.btnDetect.Location = new System.Drawing.Point(400, 116);
            this.btnDetect.Name = "btnDetect";
            this.btnDetect.Size = new System.Drawing.Size(120, 34);
            this.btnDetect.TabIndex = 11;
            this.btnDetect.Text = "自动检测";
            this.btnDetect.UseVisualStyleBackColor = false;
            this.btnDetect.Click += new System.EventHandler(this.OnDetectClick);
            // 
            // lblConnectingPicture
            // 
            this.lblConnectingPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblConnectingPicture.BackColor = System.Drawing.Color.Transparent;
            this.lblConnectingPicture.Identifier = null;
            this.lblConnectingPicture.Image = global::LabXpertDmuClient.Properties.Resources.Loading;
            this.lblConnectingPicture.Location = new System.Drawing.Point(117, 156);
            this.lblConnectingPicture.Name = "lblConnectingPicture";
            this.lblConnectingPicture.PageRepeatPrint = false;
            this.lblConnectingPicture.PrintId = null;
            this.lblConnectingPicture.Size = new System.Drawing.Size(53, 45);
            this.lblConnectingPicture.TabIndex = 9;
            this.lblConnectingPicture.UseMnemonic = false;
            this.lblConnectingPicture.Visible = false;
            // 
            // UserGuideServerPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.btnDetect);
            this.Controls.Add(this.ipCtrl);
            this.Controls.Add(this.lblConnectingServer);
            this.Controls.Add(this.lblConnectingPicture);
            this.Controls.Add(this.lbIp);
            this.Name = "UserGuideServerPanel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Quavito.Hematology.PublicControls.MRButton btnDetect;
        private Quavito.Hematology.PublicControls.IPAddrCtrl ipCtrl;
        private Quavito.Hematology.PublicControls.MRLabel lblConnectingServer;
        private Quavito.Hematology.PublicControls.MRLabel lblConnectingPicture;
        private Quavito.Hematology.PublicControls.MRLabel lbIp;
    }
}
