namespace Quavito.Hematology.HostClient
{
    partial class FormBaseCtrl
    {
        private System.ComponentModel.IContainer components;

        private MPCoaguMenuBar CaptionBar;
        private Quavito.Hematology.PublicControls.MRLabel lblTitle;
        private MPCommonMenuItem btnClose;
        protected Quavito.Hematology.PublicControls.MRPanel mrPanel;
        private Quavito.Hematology.PublicControls.MRPanel mrPanleBack;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mrPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.mrPanleBack = new Quavito.Hematology.PublicControls.MRPanel();
            this.CaptionBar = new MPCoaguMenuBar();
            this.lblTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnClose = new MPCommonMenuItem();
            this.mrPanleBack.SuspendLayout();
            this.CaptionBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // mrPanel
            // 
            this.mrPanel.BackColor = System.Drawing.Color.FromArgb(241, 245, 246);
            this.mrPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrPanel.Location = new System.Drawing.Point(3, 0);
            this.mrPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mrPanel.Name = "mrPanel";
            this.mrPanel.Size = new System.Drawing.Size(581, 385);
            this.mrPanel.TabIndex = 34;
            // 
            // mrPanleBack
            // 
            this.mrPanleBack.BackColor = System.Drawing.Color.FromArgb(44, 75, 105);
            this.mrPanleBack.Controls.Add(this.mrPanel);
            this.mrPanleBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrPanleBack.Location = new System.Drawing.Point(0, 41);
            this.mrPanleBack.Margin = new System.Windows.Forms.Padding(0);
            this.mrPanleBack.Name = "mrPanleBack";
            this.mrPanleBack.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.mrPanleBack.Size = new System.Drawing.Size(587, 388);
            this.mrPanleBack.TabIndex = 35;
            // 
            // CaptionBar
            // 
            this.CaptionBar.BackColor = System.Drawing.Color.FromArgb(44, 75, 105);
            this.CaptionBar.BorderLineStyle = LineStyle.None;
            this.CaptionBar.Controls.Add(this.lblTitle);
            this.CaptionBar.Controls.Add(this.btnClose);
            this.CaptionBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.CaptionBar.Location = new System.Drawing.Point(0, 0);
            this.CaptionBar.Margin = new System.Windows.Forms.Padding(0);
            this.CaptionBar.Name = "CaptionBar";
            this.CaptionBar.Radius = 8;
            this.CaptionBar.RoundStyle = Quavito.Hematology.PublicControls.Corners.None;
            this.CaptionBar.Size = new System.Drawing.Size(587, 41);
            this.CaptionBar.TabIndex = 33;
            this.CaptionBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnCaptionBar_MouseDown);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.ForeColor = System.Drawing.SystemColors.Window;
            this.lblTitle.Identifier = null;
            this.lblTitle.Image = null;
            this.lblTitle.Location = new System.Drawing.Point(12, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.PageRepeatPrint = false;
            this.lblTitle.PrintId = null;
            this.lblTitle.Size = new System.Drawing.Size(44, 24);
            this.lblTitle.TabIndex = 20;
            this.lblTitle.Text = "标题";
            this.lblTitle.UseMnemonic = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.AvaiableImg = Properties.Resources.Close_Available;
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.CheckedBackColor = System.Drawing.Color.FromArgb(118, 118, 118);
            this.btnClose.CheckedForeColor = System.Drawing.Color.White;
            this.btnClose.Count = 0;
            this.btnClose.FloatImg = Properties.Resources.Close_Float;
            this.btnClose.FocusImg = Properties.Resources.Close_Focus;
            this.btnClose.ForeColor = System.Drawing.Color.White;
            this.btnClose.HasCount = false;
            this.btnClose.Identifier = null;
            this.btnClose.Image = Properties.Resources.Close_Available;
            this.btnClose.InvalidImg = Properties.Resources.Close_Invalid;
            this.btnClose.Location = new System.Drawing.Point(548, 5);
            this.btnClose.Name = "btnClose";
            this.btnClose.PageRepeatPrint = false;
            this.btnClose.PressImg = Properties.Resources.Close_Press;
            this.btnClose.PrintId = null;
            this.btnClose.SelectImg = null;
            this.btnClose.SepLineColor = System.Drawing.Color.FromArgb(203, 205, 204);
            this.btnClose.SeprateLineStyle = SepLineStyle.None;
            this.btnClose.Size = new System.Drawing.Size(27, 30);
            this.btnClose.TabIndex = 19;
            this.btnClose.ToolTip = "";
            this.btnClose.UNCheckedForeColor = System.Drawing.Color.White;
            this.btnClose.UseMnemonic = false;
            this.btnClose.Click += new System.EventHandler(this.OnbtnCloseClick);
            // 
            // FormBaseCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(587, 429);
            this.Controls.Add(this.mrPanleBack);
            this.Controls.Add(this.CaptionBar);
            this.Font = new System.Drawing.Font("微软雅黑", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FormBaseCtrl";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormBaseCtrl";
            this.Controls.SetChildIndex(this.CaptionBar, 0);
            this.Controls.SetChildIndex(this.mrPanleBack, 0);
            this.mrPanleBack.ResumeLayout(false);
            this.CaptionBar.ResumeLayout(false);
            this.CaptionBar.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
