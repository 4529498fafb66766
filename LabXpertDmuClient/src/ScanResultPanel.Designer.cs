namespace LabXpertDmuClient
{
    partial class ScanResultPanel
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
            this.modulePanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.labXpertMenuBar = new LabXpertDmuClient.LabXpertMenuBar();
            this.lxmOther = new LabXpertDmuClient.LabXpertMenuItem();
            this.lxmWbc = new LabXpertDmuClient.LabXpertMenuItem();
            this.labXpertMenuBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // modulePanel
            // 
            this.modulePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.modulePanel.Location = new System.Drawing.Point(8, 8);
            this.modulePanel.Name = "modulePanel";
            this.modulePanel.Size = new System.Drawing.Size(1108, 741);
            this.modulePanel.TabIndex = 0;
            // 
            // labXpertMenuBar
            // 
            this.labXpertMenuBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(241)))), ((int)(((byte)(247)))));
            this.labXpertMenuBar.BorderLineStyle = LabXpertDmuClient.LabXpertMenuBarPainter.LineStyle.AllLine;
            this.labXpertMenuBar.Controls.Add(this.lxmOther);
            this.labXpertMenuBar.Controls.Add(this.lxmWbc);
            this.labXpertMenuBar.Location = new System.Drawing.Point(8, 8);
            this.labXpertMenuBar.Name = "labXpertMenuBar";
            this.labXpertMenuBar.Radius = 8;
            this.labXpertMenuBar.RoundStyle = Quavito.Hematology.PublicControls.Corners.None;
            this.labXpertMenuBar.Size = new System.Drawing.Size(240, 60);
            this.labXpertMenuBar.TabIndex = 0;
            // 
            // lxmOther
            // 
            this.lxmOther.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lxmOther.AvaiableImg = null;
            this.lxmOther.BackColor = System.Drawing.Color.Transparent;
            this.lxmOther.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmOther.CheckedBackColor = System.Drawing.Color.White;
            this.lxmOther.CheckedBarHeight = 8;
            this.lxmOther.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmOther.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmOther.FloatImg = null;
            this.lxmOther.FocusImg = null;
            this.lxmOther.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmOther.HasCount = false;
            this.lxmOther.Identifier = null;
            this.lxmOther.Image = null;
            this.lxmOther.InvalidImg = null;
            this.lxmOther.Location = new System.Drawing.Point(120, 2);
            this.lxmOther.MinWith = 0;
            this.lxmOther.Name = "lxmOther";
            this.lxmOther.PageRepeatPrint = false;
            this.lxmOther.PressImg = null;
            this.lxmOther.PrintId = null;
            this.lxmOther.Radius = 0;
            this.lxmOther.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmOther.SeprateLineStyle = LabXpertDmuClient.LabXpertMenuItem.SepLineStyle.BothFull;
            this.lxmOther.ShowRetestBD = false;
            this.lxmOther.Size = new System.Drawing.Size(120, 58);
            this.lxmOther.Style = LabXpertDmuClient.MenuItemStyle.Regular;
            this.lxmOther.TabIndex = 4;
            this.lxmOther.Text = "#Other";
            this.lxmOther.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmOther.TextCount = null;
            this.lxmOther.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmOther.UnCheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmOther.UncheckedImg = null;
            this.lxmOther.UseMnemonic = false;
            this.lxmOther.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lxmWbc
            // 
            this.lxmWbc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lxmWbc.AvaiableImg = null;
            this.lxmWbc.BackColor = System.Drawing.Color.Transparent;
            this.lxmWbc.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmWbc.CheckedBackColor = System.Drawing.Color.White;
            this.lxmWbc.CheckedBarHeight = 8;
            this.lxmWbc.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmWbc.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmWbc.FloatImg = null;
            this.lxmWbc.FocusImg = null;
            this.lxmWbc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmWbc.HasCount = false;
            this.lxmWbc.Identifier = null;
            this.lxmWbc.Image = null;
            this.lxmWbc.InvalidImg = null;
            this.lxmWbc.Location = new System.Drawing.Point(0, 2);
            this.lxmWbc.MinWith = 0;
            this.lxmWbc.Name = "lxmWbc";
            this.lxmWbc.PageRepeatPrint = false;
            this.lxmWbc.PressImg = null;
            this.lxmWbc.PrintId = null;
            this.lxmWbc.Radius = 0;
            this.lxmWbc.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmWbc.SeprateLineStyle = LabXpertDmuClient.LabXpertMenuItem.SepLineStyle.BothFull;
            this.lxmWbc.ShowRetestBD = false;
            this.lxmWbc.Size = new System.Drawing.Size(120, 58);
            this.lxmWbc.Style = LabXpertDmuClient.MenuItemStyle.Regular;
            this.lxmWbc.TabIndex = 4;
            this.lxmWbc.Text = "#WBC";
            this.lxmWbc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmWbc.TextCount = null;
            this.lxmWbc.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmWbc.UnCheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmWbc.UncheckedImg = null;
            this.lxmWbc.UseMnemonic = false;
            this.lxmWbc.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // ScanResultPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.labXpertMenuBar);
            this.Controls.Add(this.modulePanel);
            this.Name = "ScanResultPanel";
            this.Size = new System.Drawing.Size(1124, 757);
            this.labXpertMenuBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRPanel modulePanel;
        private LabXpertMenuBar labXpertMenuBar;
        private LabXpertMenuItem lxmWbc;
        private LabXpertMenuItem lxmOther;
    }
}
