namespace LabXpertDmuClient
{
    partial class GraphicCtrlRbc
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
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.tcscatterRbcSct = new Quavito.Hematology.CustomControls.TitleContainer();
            this.scatterRbcSct = new Quavito.Hematology.CustomControls.ScatterGraphCtrl2D();
            this.tcscatterRbcVhf = new Quavito.Hematology.CustomControls.TitleContainer();
            this.btnDiff2D = new CommandMenuItem();
            this.scatterRbcVhf = new Quavito.Hematology.CustomControls.ScatterGraphCtrl2D();
            this.tcEmpty = new Quavito.Hematology.CustomControls.TitleContainer();
            this.tableLayout.SuspendLayout();
            this.tcscatterRbcSct.SuspendLayout();
            this.tcscatterRbcVhf.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayout
            // 
            this.tableLayout.ColumnCount = 4;
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 155F));
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 155F));
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout.Controls.Add(this.tcscatterRbcSct, 2, 0);
            this.tableLayout.Controls.Add(this.tcscatterRbcVhf, 0, 0);
            this.tableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout.Location = new System.Drawing.Point(0, 0);
            this.tableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayout.Name = "tableLayout";
            this.tableLayout.RowCount = 1;
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout.Size = new System.Drawing.Size(315, 180);
            this.tableLayout.TabIndex = 8;
            // 
            // tcscatterRbcSct
            // 
            this.tcscatterRbcSct.BackColor = System.Drawing.Color.White;
            this.tcscatterRbcSct.Controls.Add(this.scatterRbcSct);
            this.tcscatterRbcSct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcscatterRbcSct.Location = new System.Drawing.Point(160, 0);
            this.tcscatterRbcSct.Margin = new System.Windows.Forms.Padding(0);
            this.tcscatterRbcSct.Name = "tcscatterRbcSct";
            this.tcscatterRbcSct.Size = new System.Drawing.Size(155, 180);
            this.tcscatterRbcSct.TabIndex = 6;
            this.tcscatterRbcSct.Title = "RBC-SCT";
            // 
            // scatterRbcSct
            // 
            this.scatterRbcSct.CoordInfo = null;
            this.scatterRbcSct.CoordAxisColor = System.Drawing.Color.White;
            this.scatterRbcSct.CoordBackColor = System.Drawing.Color.Black;
            this.scatterRbcSct.CoordBackImage = null;
            this.scatterRbcSct.CoordMargin = new System.Windows.Forms.Padding(10, 12, 12, 10);
            this.scatterRbcSct.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.scatterRbcSct.CoordScaleLineLen = 4;
            this.scatterRbcSct.CoordTextColor = System.Drawing.Color.White;
            this.scatterRbcSct.CoordTitle = "RBC-SCT";
            this.scatterRbcSct.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.scatterRbcSct.CoordXunit = "SS";
            this.scatterRbcSct.CoordYunit = "FS";
            this.scatterRbcSct.IscolorfulPrint = true;
            this.scatterRbcSct.Isprint = false;
            this.scatterRbcSct.Location = new System.Drawing.Point(3, 27);
            this.scatterRbcSct.Name = "scatterRbcSct";
            this.scatterRbcSct.ParasVer = Quavito.Hematology.CustomControls.ParaSeqVer.BC6800ParaV1;
            this.scatterRbcSct.ScatterType = Quavito.Hematology.CustomControls.DataName.RbcSct;
            this.scatterRbcSct.Size = new System.Drawing.Size(150, 150);
            this.scatterRbcSct.TabIndex = 0;
            // 
            // tcscatterRbcVhf
            // 
            this.tcscatterRbcVhf.BackColor = System.Drawing.Color.White;
            this.tcscatterRbcVhf.Controls.Add(this.btnDiff2D);
            this.tcscatterRbcVhf.Controls.Add(this.scatterRbcVhf);
            this.tcscatterRbcVhf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcscatterRbcVhf.Location = new System.Drawing.Point(0, 0);
            this.tcscatterRbcVhf.Margin = new System.Windows.Forms.Padding(0);
            this.tcscatterRbcVhf.Name = "tcscatterRbcVhf";
            this.tcscatterRbcVhf.Size = new System.Drawing.Size(155, 180);
            this.tcscatterRbcVhf.TabIndex = 4;
            this.tcscatterRbcVhf.Title = "RBC-VHF";
            // 
            // btnDiff2D
            // 
            this.btnDiff2D.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDiff2D.AvaiableBackColor = System.Drawing.Color.Transparent;
            this.btnDiff2D.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Available;
            this.btnDiff2D.BackColor = System.Drawing.Color.Transparent;
            this.btnDiff2D.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDiff2D.CheckedBackColor = System.Drawing.Color.FromArgb(57, 94, 133);
            this.btnDiff2D.CheckedForeColor = System.Drawing.Color.White;
            this.btnDiff2D.FloatBackColor = System.Drawing.Color.FromArgb(216, 230, 248);
            this.btnDiff2D.FloatImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Float;
            this.btnDiff2D.FocusBackColor = System.Drawing.Color.FromArgb(152, 206, 148);
            this.btnDiff2D.FocusImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Focus;
            this.btnDiff2D.ForeColor = System.Drawing.Color.White;
            this.btnDiff2D.Identifier = null;
            this.btnDiff2D.Image = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Available;
            this.btnDiff2D.InvalidBackColor = System.Drawing.Color.Transparent;
            this.btnDiff2D.InvalidImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Invalid;
            this.btnDiff2D.Location = new System.Drawing.Point(92, 1);
            this.btnDiff2D.Margin = new System.Windows.Forms.Padding(0);
            this.btnDiff2D.MinWith = 0;
            this.btnDiff2D.Name = "btnDiff2D";
            this.btnDiff2D.PageRepeatPrint = false;
            this.btnDiff2D.PressBackColor = System.Drawing.Color.FromArgb(188, 200, 216);
            this.btnDiff2D.PressImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Press;
            this.btnDiff2D.PrintId = null;
            this.btnDiff2D.Size = new System.Drawing.Size(60, 23);
            this.btnDiff2D.TabIndex = 6;
            this.btnDiff2D.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnDiff2D.UseMnemonic = false;
            this.btnDiff2D.Click += new System.EventHandler(this.OnBtn2DZommClick);
            // 
            // scatterRbcVhf
            // 
            this.scatterRbcVhf.CoordInfo = null;
            this.scatterRbcVhf.CoordAxisColor = System.Drawing.Color.White;
            this.scatterRbcVhf.CoordBackColor = System.Drawing.Color.Black;
            this.scatterRbcVhf.CoordBackImage = null;
            this.scatterRbcVhf.CoordMargin = new System.Windows.Forms.Padding(10, 12, 12, 10);
            this.scatterRbcVhf.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.scatterRbcVhf.CoordScaleLineLen = 4;
            this.scatterRbcVhf.CoordTextColor = System.Drawing.Color.White;
            this.scatterRbcVhf.CoordTitle = "RBC-VHF";
            this.scatterRbcVhf.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.scatterRbcVhf.CoordXunit = "SS";
            this.scatterRbcVhf.CoordYunit = "FL";
            this.scatterRbcVhf.IscolorfulPrint = true;
            this.scatterRbcVhf.Isprint = false;
            this.scatterRbcVhf.Location = new System.Drawing.Point(3, 27);
            this.scatterRbcVhf.Name = "scatterRbcVhf";
            this.scatterRbcVhf.ParasVer = Quavito.Hematology.CustomControls.ParaSeqVer.BC6800ParaV1;
            this.scatterRbcVhf.ScatterType = Quavito.Hematology.CustomControls.DataName.RbcVhf;
            this.scatterRbcVhf.Size = new System.Drawing.Size(150, 150);
            this.scatterRbcVhf.TabIndex = 0;
            // 
            // tcEmpty
            // 
            this.tcEmpty.BackColor = System.Drawing.Color.White;
            this.tcEmpty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcEmpty.Location = new System.Drawing.Point(0, 0);
            this.tcEmpty.Margin = new System.Windows.Forms.Padding(0);
            this.tcEmpty.Name = "tcEmpty";
            this.tcEmpty.Size = new System.Drawing.Size(315, 180);
            this.tcEmpty.TabIndex = 9;
            this.tcEmpty.Title = "#图形";
            // 
            // GraphicCtrlRbc
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayout);
            this.Controls.Add(this.tcEmpty);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(315, 180);
            this.Name = "GraphicCtrlRbc";
            this.Size = new System.Drawing.Size(315, 180);
            this.tableLayout.ResumeLayout(false);
            this.tcscatterRbcSct.ResumeLayout(false);
            this.tcscatterRbcVhf.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel tableLayout;
        private Quavito.Hematology.CustomControls.TitleContainer tcscatterRbcVhf;
        private Quavito.Hematology.CustomControls.ScatterGraphCtrl2D scatterRbcVhf;
        private Quavito.Hematology.CustomControls.TitleContainer tcEmpty;
        private Quavito.Hematology.CustomControls.TitleContainer tcscatterRbcSct;
        private Quavito.Hematology.CustomControls.ScatterGraphCtrl2D scatterRbcSct;
        private CommandMenuItem btnDiff2D;
    }
}
