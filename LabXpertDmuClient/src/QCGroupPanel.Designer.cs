namespace LabXpertDmuClient
{
    partial class QCGroupPanel
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTableLayoutPanel = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.lxmbGroupQuality = new LabXpertMenuBar();
            this.lxmPiChart = new LabXpertMenuItem();
            this.lxmSdiChart = new LabXpertMenuItem();
            this.modulePanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.mainTableLayoutPanel.SuspendLayout();
            this.lxmbGroupQuality.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.ColumnCount = 3;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTableLayoutPanel.Controls.Add(this.lxmbGroupQuality, 1, 0);
            this.mainTableLayoutPanel.Controls.Add(this.modulePanel, 1, 2);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 4;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(1397, 849);
            this.mainTableLayoutPanel.TabIndex = 0;
            // 
            // lxmbGroupQuality
            // 
            this.lxmbGroupQuality.BackColor = System.Drawing.Color.FromArgb(236, 241, 247);
            this.lxmbGroupQuality.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.BottomLine;
            this.lxmbGroupQuality.Controls.Add(this.lxmPiChart);
            this.lxmbGroupQuality.Controls.Add(this.lxmSdiChart);
            this.lxmbGroupQuality.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lxmbGroupQuality.Location = new System.Drawing.Point(2, 0);
            this.lxmbGroupQuality.Margin = new System.Windows.Forms.Padding(0);
            this.lxmbGroupQuality.Name = "lxmbGroupQuality";
            this.lxmbGroupQuality.Radius = 8;
            this.lxmbGroupQuality.RoundStyle = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmbGroupQuality.Size = new System.Drawing.Size(1391, 43);
            this.lxmbGroupQuality.TabIndex = 1;
            // 
            // lxmPiChart
            // 
            this.lxmPiChart.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.lxmPiChart.AvaiableImg = null;
            this.lxmPiChart.BackColor = System.Drawing.Color.Transparent;
            this.lxmPiChart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmPiChart.CheckedBackColor = System.Drawing.Color.White;
            this.lxmPiChart.CheckedBarHeight = 8;
            this.lxmPiChart.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmPiChart.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmPiChart.FloatImg = null;
            this.lxmPiChart.FocusImg = null;
            this.lxmPiChart.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmPiChart.HasCount = false;
            this.lxmPiChart.Identifier = null;
            this.lxmPiChart.Image = null;
            this.lxmPiChart.InvalidImg = null;
            this.lxmPiChart.Location = new System.Drawing.Point(195, 4);
            this.lxmPiChart.Name = "lxmPiChart";
            this.lxmPiChart.PageRepeatPrint = false;
            this.lxmPiChart.PressImg = null;
            this.lxmPiChart.PrintId = null;
            this.lxmPiChart.Radius = 0;
            this.lxmPiChart.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmPiChart.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
            this.lxmPiChart.Size = new System.Drawing.Size(138, 38);
            this.lxmPiChart.Style = MenuItemStyle.Regular;
            this.lxmPiChart.TabIndex = 0;
            this.lxmPiChart.Text = "PI图";
            this.lxmPiChart.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmPiChart.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmPiChart.UnCheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmPiChart.UncheckedImg = null;
            this.lxmPiChart.UseMnemonic = false;
            this.lxmPiChart.Click += new System.EventHandler(this.OnMenuItemClick);
            // 
            // lxmSdiChart
            // 
            this.lxmSdiChart.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.lxmSdiChart.AvaiableImg = null;
            this.lxmSdiChart.BackColor = System.Drawing.Color.Transparent;
            this.lxmSdiChart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmSdiChart.CheckedBackColor = System.Drawing.Color.White;
            this.lxmSdiChart.CheckedBarHeight = 8;
            this.lxmSdiChart.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmSdiChart.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmSdiChart.FloatImg = null;
            this.lxmSdiChart.FocusImg = null;
            this.lxmSdiChart.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmSdiChart.HasCount = false;
            this.lxmSdiChart.Identifier = null;
            this.lxmSdiChart.Image = null;
            this.lxmSdiChart.InvalidImg = null;
            this.lxmSdiChart.Location = new System.Drawing.Point(53, 4);
            this.lxmSdiChart.Name = "lxmSdiChart";
            this.lxmSdiChart.PageRepeatPrint = false;
            this.lxmSdiChart.PressImg = null;
            this.lxmSdiChart.PrintId = null;
            this.lxmSdiChart.Radius = 0;
            this.lxmSdiChart.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmSdiChart.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
            this.lxmSdiChart.Size = new System.Drawing.Size(138, 38);
            this.lxmSdiChart.Style = MenuItemStyle.Regular;
            this.lxmSdiChart.TabIndex = 0;
            this.lxmSdiChart.Text = "SDI图";
            this.lxmSdiChart.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmSdiChart.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmSdiChart.UnCheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmSdiChart.UncheckedImg = null;
            this.lxmSdiChart.UseMnemonic = false;
            this.lxmSdiChart.Click += new System.EventHandler(this.OnMenuItemClick);
            // 
            // modulePanel
            // 
            this.modulePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(250)))));
            this.modulePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modulePanel.Location = new System.Drawing.Point(5, 46);
            this.modulePanel.Name = "modulePanel";
            this.modulePanel.Size = new System.Drawing.Size(1385, 796);
            this.modulePanel.TabIndex = 2;
            // 
            // QCGroupPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "QCGroupPanel";
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.lxmbGroupQuality.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTableLayoutPanel;
        private LabXpertMenuBar lxmbGroupQuality;
        private LabXpertMenuItem lxmSdiChart;
        private LabXpertMenuItem lxmPiChart;
        private Quavito.Hematology.PublicControls.MRPanel modulePanel;
    }
}
