namespace LabXpertDmuClient
{
    partial class ServerIpDetectForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// 必需的设计器支持方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerIpDetectForm));
            this.lbIpName = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnSure = new Quavito.Hematology.PublicControls.MRButton();
            this.lbxIps = new Quavito.Hematology.PublicControls.MRListBox();
            this.SuspendLayout();
            // 
            // lbIpName
            // 
            this.lbIpName.AutoSize = true;
            this.lbIpName.BackColor = System.Drawing.Color.Transparent;
            this.lbIpName.Identifier = null;
            this.lbIpName.Image = null;
            this.lbIpName.Location = new System.Drawing.Point(34, 43);
            this.lbIpName.Name = "lbIpName";
            this.lbIpName.PageRepeatPrint = false;
            this.lbIpName.PrintId = null;
            this.lbIpName.Size = new System.Drawing.Size(94, 21);
            this.lbIpName.TabIndex = 0;
            this.lbIpName.Text = "服务器地址:";
            this.lbIpName.UseMnemonic = false;
            // 
            // btnSure
            // 
            this.btnSure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSure.BackColor = System.Drawing.Color.Transparent;
            this.btnSure.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSure.BackgroundImage")));
            this.btnSure.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSure.ConstHeight = 34;
            this.btnSure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSure.Image = null;
            this.btnSure.Location = new System.Drawing.Point(263, 239);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(117, 34);
            this.btnSure.TabIndex = 2;
            this.btnSure.Text = "确定";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.OnSureClick);
            // 
            // lbxIps
            // 
            this.lbxIps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbxIps.FormattingEnabled = true;
            this.lbxIps.ItemHeight = 21;
            this.lbxIps.Location = new System.Drawing.Point(38, 70);
            this.lbxIps.Name = "lbxIps";
            this.lbxIps.Size = new System.Drawing.Size(342, 151);
            this.lbxIps.TabIndex = 4;
            // 
            // ServerIpDetectForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(418, 294);
            this.Controls.Add(this.lbxIps);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.lbIpName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximumSize = new System.Drawing.Size(418, 294);
            this.Name = "ServerIpDetectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ServerIpDetectForm";
            this.Controls.SetChildIndex(this.lbIpName, 0);
            this.Controls.SetChildIndex(this.btnSure, 0);
            this.Controls.SetChildIndex(this.lbxIps, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRLabel lbIpName;
        private Quavito.Hematology.PublicControls.MRButton btnSure;
        private Quavito.Hematology.PublicControls.MRListBox lbxIps;
    }
}
