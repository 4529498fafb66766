namespace Quavito.Hematology.PublicControls
{
    partial class CommonAskForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            UnregisteEvents();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonAskForm));
            this.lblContent = new MRLabel();
            this.btnLeft = new MRButton();
            this.btnRight = new MRButton();
            this.btnMid = new MRButton();
            this.picWarn = new MRPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picWarn)).BeginInit();
            this.SuspendLayout();
            // 
            // lblContent
            // 
            this.lblContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblContent.AutoEllipsis = true;
            this.lblContent.AutoSize = true;
            this.lblContent.BackColor = System.Drawing.Color.Transparent;
            this.lblContent.Identifier = null;
            this.lblContent.Image = null;
            this.lblContent.Location = new System.Drawing.Point(71, 44);
            this.lblContent.Name = "lblContent";
            this.lblContent.PageRepeatPrint = false;
            this.lblContent.PrintId = null;
            this.lblContent.Size = new System.Drawing.Size(0, 21);
            this.lblContent.TabIndex = 2;
            this.lblContent.UseMnemonic = false;
            // 
            // btnLeft
            // 
            this.btnLeft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLeft.AutoSize = true;
            this.btnLeft.BackColor = System.Drawing.Color.Transparent;
            this.btnLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnLeft.BackgroundImage")));
            this.btnLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnLeft.ConstHeight = 34;
            this.btnLeft.FlatAppearance.BorderSize = 0;
            this.btnLeft.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnLeft.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnLeft.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLeft.Image = null;
            this.btnLeft.Location = new System.Drawing.Point(74, 94);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(93, 34);
            this.btnLeft.TabIndex = 3;
            this.btnLeft.UseVisualStyleBackColor = false;
            this.btnLeft.Click += new System.EventHandler(this.OnBtnLeft_Click);
            // 
            // btnRight
            // 
            this.btnRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRight.AutoSize = true;
            this.btnRight.BackColor = System.Drawing.Color.Transparent;
            this.btnRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRight.BackgroundImage")));
            this.btnRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRight.ConstHeight = 34;
            this.btnRight.FlatAppearance.BorderSize = 0;
            this.btnRight.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnRight.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRight.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRight.Image = null;
            this.btnRight.Location = new System.Drawing.Point(273, 94);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(93, 34);
            this.btnRight.TabIndex = 4;
            this.btnRight.UseVisualStyleBackColor = false;
            this.btnRight.Click += new System.EventHandler(this.OnBtnRight_Click);
            // 
            // btnMid
            // 
            this.btnMid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMid.AutoSize = true;
            this.btnMid.BackColor = System.Drawing.Color.Transparent;
            this.btnMid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMid.BackgroundImage")));
            this.btnMid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMid.ConstHeight = 34;
            this.btnMid.FlatAppearance.BorderSize = 0;
            this.btnMid.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMid.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMid.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMid.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMid.Image = null;
            this.btnMid.Location = new System.Drawing.Point(173, 94);
            this.btnMid.Name = "btnMid";
            this.btnMid.Size = new System.Drawing.Size(93, 34);
            this.btnMid.TabIndex = 5;
            this.btnMid.UseVisualStyleBackColor = false;
            this.btnMid.Click += new System.EventHandler(this.OnBtnMid_Click);
            // 
            // picWarn
            // 
            this.picWarn.Identifier = null;
            this.picWarn.Image = global::Quavito.Hematology.PublicControls.Properties.Resources.Ask;
            this.picWarn.Location = new System.Drawing.Point(14, 44);
            this.picWarn.Name = "picWarn";
            this.picWarn.PageRepeatPrint = false;
            this.picWarn.PrintId = null;
            this.picWarn.Size = new System.Drawing.Size(32, 32);
            this.picWarn.TabIndex = 6;
            this.picWarn.TabStop = false;
            // 
            // CommonAskForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(82)))), ((int)(((byte)(82)))));
            this.ClientSize = new System.Drawing.Size(379, 140);
            this.ControlBox = false;
            this.Controls.Add(this.picWarn);
            this.Controls.Add(this.btnMid);
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.lblContent);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommonAskForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Controls.SetChildIndex(this.lblContent, 0);
            this.Controls.SetChildIndex(this.btnLeft, 0);
            this.Controls.SetChildIndex(this.btnRight, 0);
            this.Controls.SetChildIndex(this.btnMid, 0);
            this.Controls.SetChildIndex(this.picWarn, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picWarn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MRLabel lblContent;
        private MRButton btnLeft;
        private MRButton btnRight;
        private MRButton btnMid;
        private MRPictureBox picWarn;
    }
}
