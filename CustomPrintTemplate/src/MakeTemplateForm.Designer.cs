namespace CustomPrintTemplate
{
    partial class MakeTemplateForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainerRight;
        private System.Windows.Forms.SplitContainer splitContainerTop;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.Panel pnlDraw;
        private Lyquidity.UtilityLibrary.Controls.RulerControl hRulerControl;
        private Lyquidity.UtilityLibrary.Controls.RulerControl vRulerControl;
        private System.Windows.Forms.Panel pnlBackground;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainerRight = new System.Windows.Forms.SplitContainer();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.splitContainerTop = new System.Windows.Forms.SplitContainer();
            this.hRulerControl = new Lyquidity.UtilityLibrary.Controls.RulerControl();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.vRulerControl = new Lyquidity.UtilityLibrary.Controls.RulerControl();
            this.pnlDraw = new System.Windows.Forms.Panel();
            this.pnlBackground = new System.Windows.Forms.Panel();
            this.splitContainerRight.Panel1.SuspendLayout();
            this.splitContainerRight.SuspendLayout();
            this.splitContainerTop.Panel2.SuspendLayout();
            this.splitContainerTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.pnlBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerRight
            // 
            this.splitContainerRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitContainerRight.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerRight.IsSplitterFixed = true;
            this.splitContainerRight.Location = new System.Drawing.Point(426, 0);
            this.splitContainerRight.Name = "splitContainerRight";
            this.splitContainerRight.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerRight.Panel1
            // 
            this.splitContainerRight.Panel1.Controls.Add(this.vScrollBar);
            this.splitContainerRight.Panel2MinSize = 0;
            this.splitContainerRight.Size = new System.Drawing.Size(17, 507);
            this.splitContainerRight.SplitterDistance = 487;
            this.splitContainerRight.SplitterWidth = 1;
            this.splitContainerRight.TabIndex = 1;
            // 
            // vScrollBar
            // 
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vScrollBar.Location = new System.Drawing.Point(0, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(17, 487);
            this.vScrollBar.TabIndex = 0;
            this.vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
            // 
            // splitContainerTop
            // 
            this.splitContainerTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitContainerTop.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerTop.IsSplitterFixed = true;
            this.splitContainerTop.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTop.Name = "splitContainerTop";
            // 
            // splitContainerTop.Panel2
            // 
            this.splitContainerTop.Panel2.Controls.Add(this.hRulerControl);
            this.splitContainerTop.Size = new System.Drawing.Size(426, 44);
            this.splitContainerTop.SplitterDistance = 48;
            this.splitContainerTop.SplitterWidth = 1;
            this.splitContainerTop.TabIndex = 2;
            // 
            // hRulerControl
            // 
            this.hRulerControl.ActualSize = true;
            this.hRulerControl.DivisionMarkFactor = 5;
            this.hRulerControl.Divisions = 10;
            this.hRulerControl.ForeColor = System.Drawing.Color.Black;
            this.hRulerControl.Location = new System.Drawing.Point(0, 0);
            this.hRulerControl.MajorInterval = 1;
            this.hRulerControl.MiddleMarkFactor = 3;
            this.hRulerControl.MouseTrackingOn = false;
            this.hRulerControl.Name = "hRulerControl";
            this.hRulerControl.Orientation = Lyquidity.UtilityLibrary.Controls.enumOrientation.Horizontal;
            this.hRulerControl.RulerAlignment = Lyquidity.UtilityLibrary.Controls.enumRulerAlignment.TopLeft;
            this.hRulerControl.ScaleMode = Lyquidity.UtilityLibrary.Controls.enumScaleMode.MM;
            this.hRulerControl.Size = new System.Drawing.Size(567, 44);
            this.hRulerControl.StartValue = 0D;
            this.hRulerControl.TabIndex = 0;
            this.hRulerControl.Text = "rulerControl1";
            this.hRulerControl.VerticalNumbers = false;
            this.hRulerControl.ZoomFactor = 1D;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.hScrollBar);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 490);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(426, 17);
            this.panelBottom.TabIndex = 7;
            // 
            // hScrollBar
            // 
            this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hScrollBar.Location = new System.Drawing.Point(0, 0);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(426, 17);
            this.hScrollBar.TabIndex = 0;
            this.hScrollBar.ValueChanged += new System.EventHandler(this.hScrollBar_ValueChanged);
            // 
            // panelLeft
            // 
            this.panelLeft.BackColor = System.Drawing.SystemColors.Control;
            this.panelLeft.Controls.Add(this.vRulerControl);
            this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLeft.Location = new System.Drawing.Point(0, 44);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(52, 446);
            this.panelLeft.TabIndex = 8;
            // 
            // vRulerControl
            // 
            this.vRulerControl.ActualSize = true;
            this.vRulerControl.DivisionMarkFactor = 5;
            this.vRulerControl.Divisions = 10;
            this.vRulerControl.ForeColor = System.Drawing.Color.Black;
            this.vRulerControl.Location = new System.Drawing.Point(0, 0);
            this.vRulerControl.MajorInterval = 1;
            this.vRulerControl.MiddleMarkFactor = 3;
            this.vRulerControl.MouseTrackingOn = false;
            this.vRulerControl.Name = "vRulerControl";
            this.vRulerControl.Orientation = Lyquidity.UtilityLibrary.Controls.enumOrientation.Vertical;
            this.vRulerControl.RulerAlignment = Lyquidity.UtilityLibrary.Controls.enumRulerAlignment.TopLeft;
            this.vRulerControl.ScaleMode = Lyquidity.UtilityLibrary.Controls.enumScaleMode.MM;
            this.vRulerControl.Size = new System.Drawing.Size(52, 650);
            this.vRulerControl.StartValue = 0D;
            this.vRulerControl.TabIndex = 0;
            this.vRulerControl.Text = "rulerControl2";
            this.vRulerControl.VerticalNumbers = false;
            this.vRulerControl.ZoomFactor = 1D;
            // 
            // pnlDraw
            // 
            this.pnlDraw.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.pnlDraw.Location = new System.Drawing.Point(112, 54);
            this.pnlDraw.Name = "pnlDraw";
            this.pnlDraw.Size = new System.Drawing.Size(204, 263);
            this.pnlDraw.TabIndex = 9;
            // 
            // pnlBackground
            // 
            this.pnlBackground.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.pnlBackground.Controls.Add(this.pnlDraw);
            this.pnlBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBackground.Location = new System.Drawing.Point(52, 44);
            this.pnlBackground.Name = "pnlBackground";
            this.pnlBackground.Size = new System.Drawing.Size(374, 446);
            this.pnlBackground.TabIndex = 14;
            // 
            // MakeTemplateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(443, 507);
            this.Controls.Add(this.pnlBackground);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.splitContainerTop);
            this.Controls.Add(this.splitContainerRight);
            this.Name = "MakeTemplateForm";
            this.Text = "MakeTemplateForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MakeTemplateForm_FormClosed);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MakeTemplateForm_Paint);
            this.Resize += new System.EventHandler(this.MakeTemplateForm_Resize);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MakeTemplateForm_FormClosing);
            this.Load += new System.EventHandler(this.MakeTemplateForm_Load);
            this.splitContainerRight.Panel1.ResumeLayout(false);
            this.splitContainerRight.ResumeLayout(false);
            this.splitContainerTop.Panel2.ResumeLayout(false);
            this.splitContainerTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.pnlBackground.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
