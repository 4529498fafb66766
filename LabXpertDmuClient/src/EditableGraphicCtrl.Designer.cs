namespace LabXpertDmuClient
{
    partial class EditableGraphicCtrl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditableGraphicCtrl));
            this.tcEmpty = new Quavito.Hematology.CustomControls.TitleContainer();
            this.tchistWbc = new Quavito.Hematology.CustomControls.TitleContainer();
            this.histWbc = new Quavito.Hematology.CustomControls.HistogramGraphCtrl2D();
            this.tchistRbc = new Quavito.Hematology.CustomControls.TitleContainer();
            this.histRbc = new Quavito.Hematology.CustomControls.HistogramGraphCtrl2D();
            this.tchistPlt = new Quavito.Hematology.CustomControls.TitleContainer();
            this.histPlt = new Quavito.Hematology.CustomControls.HistogramGraphCtrl2D();
            this.tcscatterDiff = new Quavito.Hematology.CustomControls.TitleContainer();
            this.btnDiff2D = new LabXpertDmuClient.CommandMenuItem();
            this.scatterDiff = new Quavito.Hematology.CustomControls.ScatterGraphCtrl2D();
            this.tcscatterBaso = new Quavito.Hematology.CustomControls.TitleContainer();
            this.btnBaso2D = new LabXpertDmuClient.CommandMenuItem();
            this.scatterBaso = new Quavito.Hematology.CustomControls.ScatterGraphCtrl2D();
            this.tcscatterRet = new Quavito.Hematology.CustomControls.TitleContainer();
            this.btnRet2D = new LabXpertDmuClient.CommandMenuItem();
            this.scatterRet = new Quavito.Hematology.CustomControls.ScatterGraphCtrl2D();
            this.tcscatterNrbc = new Quavito.Hematology.CustomControls.TitleContainer();
            this.btnNrbc2D = new LabXpertDmuClient.CommandMenuItem();
            this.scatterNrbc = new Quavito.Hematology.CustomControls.ScatterGraphCtrl2D();
            this.tcscatterRetExt = new Quavito.Hematology.CustomControls.TitleContainer();
            this.btnRetExt2D = new LabXpertDmuClient.CommandMenuItem();
            this.scatterRetExt = new Quavito.Hematology.CustomControls.ScatterGraphCtrl2D();
            this.tcscatterPltO = new Quavito.Hematology.CustomControls.TitleContainer();
            this.btnPltO2D = new LabXpertDmuClient.CommandMenuItem();
            this.scatterPltO = new Quavito.Hematology.CustomControls.ScatterGraphCtrl2D();
            this.tableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.tchistWbc.SuspendLayout();
            this.tchistRbc.SuspendLayout();
            this.tchistPlt.SuspendLayout();
            this.tcscatterDiff.SuspendLayout();
            this.tcscatterBaso.SuspendLayout();
            this.tcscatterRet.SuspendLayout();
            this.tcscatterNrbc.SuspendLayout();
            this.tcscatterRetExt.SuspendLayout();
            this.tcscatterPltO.SuspendLayout();
            this.tableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcEmpty
            // 
            this.tcEmpty.BackColor = System.Drawing.Color.White;
            this.tcEmpty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcEmpty.Location = new System.Drawing.Point(0, 0);
            this.tcEmpty.Margin = new System.Windows.Forms.Padding(0);
            this.tcEmpty.Name = "tcEmpty";
            this.tcEmpty.Size = new System.Drawing.Size(317, 832);
            this.tcEmpty.TabIndex = 9;
            this.tcEmpty.Title = "#图形";
            // 
            // tchistWbc
            // 
            this.tchistWbc.BackColor = System.Drawing.Color.White;
            this.tchistWbc.Controls.Add(this.histWbc);
            this.tchistWbc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tchistWbc.Location = new System.Drawing.Point(0, 0);
            this.tchistWbc.Margin = new System.Windows.Forms.Padding(0);
            this.tchistWbc.Name = "tchistWbc";
            this.tchistWbc.Size = new System.Drawing.Size(156, 134);
            this.tchistWbc.TabIndex = 2;
            this.tchistWbc.Title = "WBC";
            // 
            // histWbc
            // 
            this.histWbc.CoordAxisColor = System.Drawing.Color.White;
            this.histWbc.CoordBackColor = System.Drawing.Color.Black;
            this.histWbc.CoordBackImage = null;
            this.histWbc.CoordMargin = new System.Windows.Forms.Padding(4, 15, 4, 15);
            this.histWbc.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.histWbc.CoordScaleLineLen = 4;
            this.histWbc.CoordTextColor = System.Drawing.Color.White;
            this.histWbc.CoordTitle = "666";
            this.histWbc.CoordTitleColor = System.Drawing.Color.White;
            this.histWbc.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.histWbc.CoordXunit = "66";
            this.histWbc.CoordYunit = "";
            this.histWbc.HistFillColor = System.Drawing.Color.Green;
            this.histWbc.HistMaxScaleX = 320;
            this.histWbc.HistMaxScaleY = 150;
            this.histWbc.HistScaleArrX = new int[] { 0, 100, 200 };
            this.histWbc.HistScaleStrideX = 50;
            this.histWbc.HistSideLineColor = System.Drawing.Color.Gold;
            this.histWbc.HistSortLineColor = System.Drawing.Color.White;
            this.histWbc.HistSortLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.histWbc.HistType = default(Quavito.Hematology.CustomControls.HistType);
            this.histWbc.HistUseFill = true;
            this.histWbc.IscolorfulPrint = true;
            this.histWbc.Isprint = false;
            this.histWbc.IsShowMoreXScale = false;
            this.histWbc.Location = new System.Drawing.Point(3, 27);
            this.histWbc.Name = "histWbc";
            this.histWbc.Size = new System.Drawing.Size(150, 105);
            this.histWbc.SrcHistData = null;
            this.histWbc.TabIndex = 0;
            // 
            // tchistRbc
            // 
            this.tchistRbc.BackColor = System.Drawing.Color.White;
            this.tchistRbc.Controls.Add(this.histRbc);
            this.tchistRbc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tchistRbc.Location = new System.Drawing.Point(0, 142);
            this.tchistRbc.Margin = new System.Windows.Forms.Padding(0);
            this.tchistRbc.Name = "tchistRbc";
            this.tchistRbc.Size = new System.Drawing.Size(156, 134);
            this.tchistRbc.TabIndex = 2;
            this.tchistRbc.Title = "RBC";
            // 
            // histRbc
            // 
            this.histRbc.CoordAxisColor = System.Drawing.Color.White;
            this.histRbc.CoordBackColor = System.Drawing.Color.Black;
            this.histRbc.CoordBackImage = null;
            this.histRbc.CoordMargin = new System.Windows.Forms.Padding(4, 15, 4, 15);
            this.histRbc.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.histRbc.CoordScaleLineLen = 4;
            this.histRbc.CoordTextColor = System.Drawing.Color.White;
            this.histRbc.CoordTitle = "666";
            this.histRbc.CoordTitleColor = System.Drawing.Color.White;
            this.histRbc.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.histRbc.CoordXunit = "66";
            this.histRbc.CoordYunit = "";
            this.histRbc.HistFillColor = System.Drawing.Color.Green;
            this.histRbc.HistMaxScaleX = 320;
            this.histRbc.HistMaxScaleY = 150;
            this.histRbc.HistScaleArrX = new int[] { 0, 100, 200 };
            this.histRbc.HistScaleStrideX = 50;
            this.histRbc.HistSideLineColor = System.Drawing.Color.Gold;
            this.histRbc.HistSortLineColor = System.Drawing.Color.White;
            this.histRbc.HistSortLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.histRbc.HistType = default(Quavito.Hematology.CustomControls.HistType);
            this.histRbc.HistUseFill = true;
            this.histRbc.IscolorfulPrint = true;
            this.histRbc.Isprint = false;
            this.histRbc.IsShowMoreXScale = false;
            this.histRbc.Location = new System.Drawing.Point(3, 27);
            this.histRbc.Name = "histRbc";
            this.histRbc.Size = new System.Drawing.Size(150, 105);
            this.histRbc.SrcHistData = null;
            this.histRbc.TabIndex = 0;
            // 
            // tchistPlt
            // 
            this.tchistPlt.BackColor = System.Drawing.Color.White;
            this.tchistPlt.Controls.Add(this.histPlt);
            this.tchistPlt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tchistPlt.Location = new System.Drawing.Point(161, 142);
            this.tchistPlt.Margin = new System.Windows.Forms.Padding(0);
            this.tchistPlt.Name = "tchistPlt";
            this.tchistPlt.Size = new System.Drawing.Size(156, 134);
            this.tchistPlt.TabIndex = 3;
            this.tchistPlt.Tag = "";
            this.tchistPlt.Title = "PLT";
            // 
            // histPlt
            // 
            this.histPlt.CoordAxisColor = System.Drawing.Color.White;
            this.histPlt.CoordBackColor = System.Drawing.Color.Black;
            this.histPlt.CoordBackImage = null;
            this.histPlt.CoordMargin = new System.Windows.Forms.Padding(4, 15, 4, 15);
            this.histPlt.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.histPlt.CoordScaleLineLen = 4;
            this.histPlt.CoordTextColor = System.Drawing.Color.White;
            this.histPlt.CoordTitle = "PLT";
            this.histPlt.CoordTitleColor = System.Drawing.Color.White;
            this.histPlt.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.histPlt.CoordXunit = "fL";
            this.histPlt.CoordYunit = "";
            this.histPlt.HistFillColor = System.Drawing.Color.Green;
            this.histPlt.HistMaxScaleX = 40;
            this.histPlt.HistMaxScaleY = 150;
            this.histPlt.HistScaleArrX = new int[] { 0, 10, 20, 30 };
            this.histPlt.HistScaleStrideX = 5;
            this.histPlt.HistSideLineColor = System.Drawing.Color.Gold;
            this.histPlt.HistSortLineColor = System.Drawing.Color.White;
            this.histPlt.HistSortLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.histPlt.HistType = Quavito.Hematology.CustomControls.HistType.Plt;
            this.histPlt.HistUseFill = true;
            this.histPlt.IscolorfulPrint = true;
            this.histPlt.Isprint = false;
            this.histPlt.IsShowMoreXScale = false;
            this.histPlt.Location = new System.Drawing.Point(3, 27);
            this.histPlt.Name = "histPlt";
            this.histPlt.Size = new System.Drawing.Size(150, 105);
            this.histPlt.SrcHistData = null;
            this.histPlt.TabIndex = 0;
            // 
            // tcscatterDiff
            // 
            this.tcscatterDiff.BackColor = System.Drawing.Color.White;
            this.tcscatterDiff.Controls.Add(this.btnDiff2D);
            this.tcscatterDiff.Controls.Add(this.scatterDiff);
            this.tcscatterDiff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcscatterDiff.Location = new System.Drawing.Point(0, 284);
            this.tcscatterDiff.Margin = new System.Windows.Forms.Padding(0);
            this.tcscatterDiff.Name = "tcscatterDiff";
            this.tcscatterDiff.Size = new System.Drawing.Size(156, 180);
            this.tcscatterDiff.TabIndex = 4;
            this.tcscatterDiff.Title = "DIFF";
            // 
            // btnDiff2D
            // 
            this.btnDiff2D.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDiff2D.AvaiableBackColor = System.Drawing.Color.Transparent;
            this.btnDiff2D.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Available;
            this.btnDiff2D.BackColor = System.Drawing.Color.Transparent;
            this.btnDiff2D.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDiff2D.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(94)))), ((int)(((byte)(133)))));
            this.btnDiff2D.CheckedForeColor = System.Drawing.Color.White;
            this.btnDiff2D.FloatBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(248)))));
            this.btnDiff2D.FloatImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Float;
            this.btnDiff2D.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(206)))), ((int)(((byte)(148)))));
            this.btnDiff2D.FocusImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Focus;
            this.btnDiff2D.ForeColor = System.Drawing.Color.White;
            this.btnDiff2D.Identifier = null;
            this.btnDiff2D.Image = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Available;
            this.btnDiff2D.InvalidBackColor = System.Drawing.Color.Transparent;
            this.btnDiff2D.InvalidImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Invalid;
            this.btnDiff2D.Location = new System.Drawing.Point(93, 1);
            this.btnDiff2D.Margin = new System.Windows.Forms.Padding(0);
            this.btnDiff2D.MinWith = 0;
            this.btnDiff2D.Name = "btnDiff2D";
            this.btnDiff2D.PageRepeatPrint = false;
            this.btnDiff2D.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(200)))), ((int)(((byte)(216)))));
            this.btnDiff2D.PressImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Press;
            this.btnDiff2D.PrintId = null;
            this.btnDiff2D.Size = new System.Drawing.Size(60, 23);
            this.btnDiff2D.TabIndex = 4;
            this.btnDiff2D.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("btnDiff2D.TextCollection")));
            this.btnDiff2D.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnDiff2D.UseMnemonic = false;
            this.btnDiff2D.Click += new System.EventHandler(this.OnBtn2DZommClick);
            // 
            // scatterDiff
            // 
            this.scatterDiff.CoordAxisColor = System.Drawing.Color.White;
            this.scatterDiff.CoordBackColor = System.Drawing.Color.Black;
            this.scatterDiff.CoordBackImage = null;
            this.scatterDiff.CoordInfo = null;
            this.scatterDiff.CoordMargin = new System.Windows.Forms.Padding(10, 12, 12, 10);
            this.scatterDiff.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.scatterDiff.CoordScaleLineLen = 4;
            this.scatterDiff.CoordTextColor = System.Drawing.Color.White;
            this.scatterDiff.CoordTitle = "DIFF";
            this.scatterDiff.CoordTitleColor = System.Drawing.Color.White;
            this.scatterDiff.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.scatterDiff.CoordXunit = "SS";
            this.scatterDiff.CoordYunit = "FL";
            this.scatterDiff.FilterCells = ((System.Collections.Generic.List<Quavito.Hematology.CustomControls.CellType>)(resources.GetObject("scatterDiff.FilterCells")));
            this.scatterDiff.IscolorfulPrint = true;
            this.scatterDiff.Isprint = false;
            this.scatterDiff.Location = new System.Drawing.Point(3, 27);
            this.scatterDiff.Name = "scatterDiff";
            this.scatterDiff.ParasVer = default(Quavito.Hematology.CustomControls.ParaSeqVer);
            this.scatterDiff.ScatterType = Quavito.Hematology.CustomControls.DataName.Diff;
            this.scatterDiff.Size = new System.Drawing.Size(150, 150);
            this.scatterDiff.TabIndex = 0;
            // 
            // tcscatterBaso
            // 
            this.tcscatterBaso.BackColor = System.Drawing.Color.White;
            this.tcscatterBaso.Controls.Add(this.btnBaso2D);
            this.tcscatterBaso.Controls.Add(this.scatterBaso);
            this.tcscatterBaso.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcscatterBaso.Location = new System.Drawing.Point(161, 284);
            this.tcscatterBaso.Margin = new System.Windows.Forms.Padding(0);
            this.tcscatterBaso.Name = "tcscatterBaso";
            this.tcscatterBaso.Size = new System.Drawing.Size(156, 180);
            this.tcscatterBaso.TabIndex = 5;
            this.tcscatterBaso.Title = "BASO";
            // 
            // btnBaso2D
            // 
            this.btnBaso2D.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBaso2D.AvaiableBackColor = System.Drawing.Color.Transparent;
            this.btnBaso2D.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Available;
            this.btnBaso2D.BackColor = System.Drawing.Color.Transparent;
            this.btnBaso2D.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnBaso2D.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(94)))), ((int)(((byte)(133)))));
            this.btnBaso2D.CheckedForeColor = System.Drawing.Color.White;
            this.btnBaso2D.FloatBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(248)))));
            this.btnBaso2D.FloatImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Float;
            this.btnBaso2D.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(206)))), ((int)(((byte)(148)))));
            this.btnBaso2D.FocusImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Focus;
            this.btnBaso2D.ForeColor = System.Drawing.Color.White;
            this.btnBaso2D.Identifier = null;
            this.btnBaso2D.Image = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Available;
            this.btnBaso2D.InvalidBackColor = System.Drawing.Color.Transparent;
            this.btnBaso2D.InvalidImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Invalid;
            this.btnBaso2D.Location = new System.Drawing.Point(93, 1);
            this.btnBaso2D.Margin = new System.Windows.Forms.Padding(0);
            this.btnBaso2D.MinWith = 0;
            this.btnBaso2D.Name = "btnBaso2D";
            this.btnBaso2D.PageRepeatPrint = false;
            this.btnBaso2D.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(200)))), ((int)(((byte)(216)))));
            this.btnBaso2D.PressImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Press;
            this.btnBaso2D.PrintId = null;
            this.btnBaso2D.Size = new System.Drawing.Size(60, 23);
            this.btnBaso2D.TabIndex = 4;
            this.btnBaso2D.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("btnBaso2D.TextCollection")));
            this.btnBaso2D.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnBaso2D.UseMnemonic = false;
            this.btnBaso2D.Click += new System.EventHandler(this.OnBtn2DZommClick);
            // 
            // scatterBaso
            // 
            this.scatterBaso.CoordAxisColor = System.Drawing.Color.White;
            this.scatterBaso.CoordBackColor = System.Drawing.Color.Black;
            this.scatterBaso.CoordBackImage = null;
            this.scatterBaso.CoordInfo = null;
            this.scatterBaso.CoordMargin = new System.Windows.Forms.Padding(10, 12, 12, 10);
            this.scatterBaso.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.scatterBaso.CoordScaleLineLen = 4;
            this.scatterBaso.CoordTextColor = System.Drawing.Color.White;
            this.scatterBaso.CoordTitle = "BASO";
            this.scatterBaso.CoordTitleColor = System.Drawing.Color.White;
            this.scatterBaso.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.scatterBaso.CoordXunit = "SS";
            this.scatterBaso.CoordYunit = "FS";
            this.scatterBaso.FilterCells = ((System.Collections.Generic.List<Quavito.Hematology.CustomControls.CellType>)(resources.GetObject("scatterBaso.FilterCells")));
            this.scatterBaso.IscolorfulPrint = true;
            this.scatterBaso.Isprint = false;
            this.scatterBaso.Location = new System.Drawing.Point(3, 27);
            this.scatterBaso.Name = "scatterBaso";
            this.scatterBaso.ParasVer = default(Quavito.Hematology.CustomControls.ParaSeqVer);
            this.scatterBaso.ScatterType = Quavito.Hematology.CustomControls.DataName.Baso;
            this.scatterBaso.Size = new System.Drawing.Size(150, 150);
            this.scatterBaso.TabIndex = 0;
            // 
            // tcscatterRet
            // 
            this.tcscatterRet.BackColor = System.Drawing.Color.White;
            this.tcscatterRet.Controls.Add(this.btnRet2D);
            this.tcscatterRet.Controls.Add(this.scatterRet);
            this.tcscatterRet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcscatterRet.Location = new System.Drawing.Point(0, 464);
            this.tcscatterRet.Margin = new System.Windows.Forms.Padding(0);
            this.tcscatterRet.Name = "tcscatterRet";
            this.tcscatterRet.Size = new System.Drawing.Size(156, 180);
            this.tcscatterRet.TabIndex = 6;
            this.tcscatterRet.Title = "RET";
            // 
            // btnRet2D
            // 
            this.btnRet2D.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRet2D.AvaiableBackColor = System.Drawing.Color.Transparent;
            this.btnRet2D.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Available;
            this.btnRet2D.BackColor = System.Drawing.Color.Transparent;
            this.btnRet2D.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRet2D.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(94)))), ((int)(((byte)(133)))));
            this.btnRet2D.CheckedForeColor = System.Drawing.Color.White;
            this.btnRet2D.FloatBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(248)))));
            this.btnRet2D.FloatImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Float;
            this.btnRet2D.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(206)))), ((int)(((byte)(148)))));
            this.btnRet2D.FocusImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Focus;
            this.btnRet2D.ForeColor = System.Drawing.Color.White;
            this.btnRet2D.Identifier = null;
            this.btnRet2D.Image = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Available;
            this.btnRet2D.InvalidBackColor = System.Drawing.Color.Transparent;
            this.btnRet2D.InvalidImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Invalid;
            this.btnRet2D.Location = new System.Drawing.Point(93, 1);
            this.btnRet2D.Margin = new System.Windows.Forms.Padding(0);
            this.btnRet2D.MinWith = 0;
            this.btnRet2D.Name = "btnRet2D";
            this.btnRet2D.PageRepeatPrint = false;
            this.btnRet2D.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(200)))), ((int)(((byte)(216)))));
            this.btnRet2D.PressImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Press;
            this.btnRet2D.PrintId = null;
            this.btnRet2D.Size = new System.Drawing.Size(60, 23);
            this.btnRet2D.TabIndex = 4;
            this.btnRet2D.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("btnRet2D.TextCollection")));
            this.btnRet2D.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnRet2D.UseMnemonic = false;
            this.btnRet2D.Click += new System.EventHandler(this.OnBtn2DZommClick);
            // 
            // scatterRet
            // 
            this.scatterRet.CoordAxisColor = System.Drawing.Color.White;
            this.scatterRet.CoordBackColor = System.Drawing.Color.Black;
            this.scatterRet.CoordBackImage = null;
            this.scatterRet.CoordInfo = null;
            this.scatterRet.CoordMargin = new System.Windows.Forms.Padding(10, 12, 12, 10);
            this.scatterRet.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.scatterRet.CoordScaleLineLen = 4;
            this.scatterRet.CoordTextColor = System.Drawing.Color.White;
            this.scatterRet.CoordTitle = "RET";
            this.scatterRet.CoordTitleColor = System.Drawing.Color.White;
            this.scatterRet.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.scatterRet.CoordXunit = "FL";
            this.scatterRet.CoordYunit = "FS";
            this.scatterRet.FilterCells = ((System.Collections.Generic.List<Quavito.Hematology.CustomControls.CellType>)(resources.GetObject("scatterRet.FilterCells")));
            this.scatterRet.IscolorfulPrint = true;
            this.scatterRet.Isprint = false;
            this.scatterRet.Location = new System.Drawing.Point(3, 27);
            this.scatterRet.Name = "scatterRet";
            this.scatterRet.ParasVer = default(Quavito.Hematology.CustomControls.ParaSeqVer);
            this.scatterRet.ScatterType = Quavito.Hematology.CustomControls.DataName.Ret;
            this.scatterRet.Size = new System.Drawing.Size(150, 150);
            this.scatterRet.TabIndex = 0;
            // 
            // tcscatterNrbc
            // 
            this.tcscatterNrbc.BackColor = System.Drawing.Color.White;
            this.tcscatterNrbc.Controls.Add(this.btnNrbc2D);
            this.tcscatterNrbc.Controls.Add(this.scatterNrbc);
            this.tcscatterNrbc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcscatterNrbc.Location = new System.Drawing.Point(161, 464);
            this.tcscatterNrbc.Margin = new System.Windows.Forms.Padding(0);
            this.tcscatterNrbc.Name = "tcscatterNrbc";
            this.tcscatterNrbc.Size = new System.Drawing.Size(156, 180);
            this.tcscatterNrbc.TabIndex = 7;
            this.tcscatterNrbc.Title = "NRBC";
            // 
            // btnNrbc2D
            // 
            this.btnNrbc2D.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNrbc2D.AvaiableBackColor = System.Drawing.Color.Transparent;
            this.btnNrbc2D.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Available;
            this.btnNrbc2D.BackColor = System.Drawing.Color.Transparent;
            this.btnNrbc2D.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnNrbc2D.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(94)))), ((int)(((byte)(133)))));
            this.btnNrbc2D.CheckedForeColor = System.Drawing.Color.White;
            this.btnNrbc2D.FloatBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(248)))));
            this.btnNrbc2D.FloatImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Float;
            this.btnNrbc2D.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(206)))), ((int)(((byte)(148)))));
            this.btnNrbc2D.FocusImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Focus;
            this.btnNrbc2D.ForeColor = System.Drawing.Color.White;
            this.btnNrbc2D.Identifier = null;
            this.btnNrbc2D.Image = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Available;
            this.btnNrbc2D.InvalidBackColor = System.Drawing.Color.Transparent;
            this.btnNrbc2D.InvalidImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Invalid;
            this.btnNrbc2D.Location = new System.Drawing.Point(93, 1);
            this.btnNrbc2D.Margin = new System.Windows.Forms.Padding(0);
            this.btnNrbc2D.MinWith = 0;
            this.btnNrbc2D.Name = "btnNrbc2D";
            this.btnNrbc2D.PageRepeatPrint = false;
            this.btnNrbc2D.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(200)))), ((int)(((byte)(216)))));
            this.btnNrbc2D.PressImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Press;
            this.btnNrbc2D.PrintId = null;
            this.btnNrbc2D.Size = new System.Drawing.Size(60, 23);
            this.btnNrbc2D.TabIndex = 4;
            this.btnNrbc2D.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("btnNrbc2D.TextCollection")));
            this.btnNrbc2D.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnNrbc2D.UseMnemonic = false;
            this.btnNrbc2D.Click += new System.EventHandler(this.OnBtn2DZommClick);
            // 
            // scatterNrbc
            // 
            this.scatterNrbc.CoordAxisColor = System.Drawing.Color.White;
            this.scatterNrbc.CoordBackColor = System.Drawing.Color.Black;
            this.scatterNrbc.CoordBackImage = null;
            this.scatterNrbc.CoordInfo = null;
            this.scatterNrbc.CoordMargin = new System.Windows.Forms.Padding(10, 12, 12, 10);
            this.scatterNrbc.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.scatterNrbc.CoordScaleLineLen = 4;
            this.scatterNrbc.CoordTextColor = System.Drawing.Color.White;
            this.scatterNrbc.CoordTitle = "NRBC";
            this.scatterNrbc.CoordTitleColor = System.Drawing.Color.White;
            this.scatterNrbc.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.scatterNrbc.CoordXunit = "FL";
            this.scatterNrbc.CoordYunit = "FS";
            this.scatterNrbc.FilterCells = ((System.Collections.Generic.List<Quavito.Hematology.CustomControls.CellType>)(resources.GetObject("scatterNrbc.FilterCells")));
            this.scatterNrbc.IscolorfulPrint = true;
            this.scatterNrbc.Isprint = false;
            this.scatterNrbc.Location = new System.Drawing.Point(3, 27);
            this.scatterNrbc.Name = "scatterNrbc";
            this.scatterNrbc.ParasVer = default(Quavito.Hematology.CustomControls.ParaSeqVer);
            this.scatterNrbc.ScatterType = Quavito.Hematology.CustomControls.DataName.Nrbc;
            this.scatterNrbc.Size = new System.Drawing.Size(150, 150);
            this.scatterNrbc.TabIndex = 0;
            // 
            // tcscatterRetExt
            // 
            this.tcscatterRetExt.BackColor = System.Drawing.Color.White;
            this.tcscatterRetExt.Controls.Add(this.btnRetExt2D);
            this.tcscatterRetExt.Controls.Add(this.scatterRetExt);
            this.tcscatterRetExt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcscatterRetExt.Location = new System.Drawing.Point(0, 510);
            this.tcscatterRetExt.Margin = new System.Windows.Forms.Padding(0);
            this.tcscatterRetExt.Name = "tcscatterRetExt";
            this.tcscatterRetExt.Size = new System.Drawing.Size(156, 180);
            this.tcscatterRetExt.TabIndex = 8;
            this.tcscatterRetExt.Title = "RET-EXT";
            // 
            // btnRetExt2D
            // 
            this.btnRetExt2D.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRetExt2D.AvaiableBackColor = System.Drawing.Color.Transparent;
            this.btnRetExt2D.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Available;
            this.btnRetExt2D.BackColor = System.Drawing.Color.Transparent;
            this.btnRetExt2D.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRetExt2D.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(94)))), ((int)(((byte)(133)))));
            this.btnRetExt2D.CheckedForeColor = System.Drawing.Color.White;
            this.btnRetExt2D.FloatBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(248)))));
            this.btnRetExt2D.FloatImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Float;
            this.btnRetExt2D.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(206)))), ((int)(((byte)(148)))));
            this.btnRetExt2D.FocusImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Focus;
            this.btnRetExt2D.ForeColor = System.Drawing.Color.White;
            this.btnRetExt2D.Identifier = null;
            this.btnRetExt2D.Image = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Available;
            this.btnRetExt2D.InvalidBackColor = System.Drawing.Color.Transparent;
            this.btnRetExt2D.InvalidImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Invalid;
            this.btnRetExt2D.Location = new System.Drawing.Point(93, 0);
            this.btnRetExt2D.Margin = new System.Windows.Forms.Padding(0);
            this.btnRetExt2D.MinWith = 0;
            this.btnRetExt2D.Name = "btnRetExt2D";
            this.btnRetExt2D.PageRepeatPrint = false;
            this.btnRetExt2D.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(200)))), ((int)(((byte)(216)))));
            this.btnRetExt2D.PressImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Press;
            this.btnRetExt2D.PrintId = null;
            this.btnRetExt2D.Size = new System.Drawing.Size(60, 23);
            this.btnRetExt2D.TabIndex = 4;
            this.btnRetExt2D.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("btnRetExt2D.TextCollection")));
            this.btnRetExt2D.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnRetExt2D.UseMnemonic = false;
            this.btnRetExt2D.Click += new System.EventHandler(this.OnBtn2DZommClick);
            // 
            // scatterRetExt
            // 
            this.scatterRetExt.CoordAxisColor = System.Drawing.Color.White;
            this.scatterRetExt.CoordBackColor = System.Drawing.Color.Black;
            this.scatterRetExt.CoordBackImage = null;
            this.scatterRetExt.CoordInfo = null;
            this.scatterRetExt.CoordMargin = new System.Windows.Forms.Padding(10, 12, 12, 10);
            this.scatterRetExt.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.scatterRetExt.CoordScaleLineLen = 4;
            this.scatterRetExt.CoordTextColor = System.Drawing.Color.White;
            this.scatterRetExt.CoordTitle = "RET-EXT";
            this.scatterRetExt.CoordTitleColor = System.Drawing.Color.White;
            this.scatterRetExt.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.scatterRetExt.CoordXunit = "SS";
            this.scatterRetExt.CoordYunit = "FL";
            this.scatterRetExt.FilterCells = ((System.Collections.Generic.List<Quavito.Hematology.CustomControls.CellType>)(resources.GetObject("scatterRetExt.FilterCells")));
            this.scatterRetExt.IscolorfulPrint = true;
            this.scatterRetExt.Isprint = false;
            this.scatterRetExt.Location = new System.Drawing.Point(3, 27);
            this.scatterRetExt.Name = "scatterRetExt";
            this.scatterRetExt.ParasVer = default(Quavito.Hematology.CustomControls.ParaSeqVer);
            this.scatterRetExt.ScatterType = Quavito.Hematology.CustomControls.DataName.RetExt;
            this.scatterRetExt.Size = new System.Drawing.Size(150, 150);
            this.scatterRetExt.TabIndex = 0;
            // 
            // tcscatterPltO
            // 
            this.tcscatterPltO.BackColor = System.Drawing.Color.White;
            this.tcscatterPltO.Controls.Add(this.btnPltO2D);
            this.tcscatterPltO.Controls.Add(this.scatterPltO);
            this.tcscatterPltO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcscatterPltO.Location = new System.Drawing.Point(161, 510);
            this.tcscatterPltO.Margin = new System.Windows.Forms.Padding(0);
            this.tcscatterPltO.Name = "tcscatterPltO";
            this.tcscatterPltO.Size = new System.Drawing.Size(156, 180);
            this.tcscatterPltO.TabIndex = 9;
            this.tcscatterPltO.Title = "PLT-O";
            // 
            // btnPltO2D
            // 
            this.btnPltO2D.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPltO2D.AvaiableBackColor = System.Drawing.Color.Transparent;
            this.btnPltO2D.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Available;
            this.btnPltO2D.BackColor = System.Drawing.Color.Transparent;
            this.btnPltO2D.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPltO2D.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(94)))), ((int)(((byte)(133)))));
            this.btnPltO2D.CheckedForeColor = System.Drawing.Color.White;
            this.btnPltO2D.FloatBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(248)))));
            this.btnPltO2D.FloatImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Float;
            this.btnPltO2D.FocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(206)))), ((int)(((byte)(148)))));
            this.btnPltO2D.FocusImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Focus;
            this.btnPltO2D.ForeColor = System.Drawing.Color.White;
            this.btnPltO2D.Identifier = null;
            this.btnPltO2D.Image = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Available;
            this.btnPltO2D.InvalidBackColor = System.Drawing.Color.Transparent;
            this.btnPltO2D.InvalidImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Invalid;
            this.btnPltO2D.Location = new System.Drawing.Point(93, 0);
            this.btnPltO2D.Margin = new System.Windows.Forms.Padding(0);
            this.btnPltO2D.MinWith = 0;
            this.btnPltO2D.Name = "btnPltO2D";
            this.btnPltO2D.PageRepeatPrint = false;
            this.btnPltO2D.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(188)))), ((int)(((byte)(200)))), ((int)(((byte)(216)))));
            this.btnPltO2D.PressImg = global::LabXpertDmuClient.Properties.Resources.Show2DScatter_Press;
            this.btnPltO2D.PrintId = null;
            this.btnPltO2D.Size = new System.Drawing.Size(60, 23);
            this.btnPltO2D.TabIndex = 4;
            this.btnPltO2D.TextCollection = ((System.Collections.Generic.List<string>)(resources.GetObject("btnPltO2D.TextCollection")));
            this.btnPltO2D.UnCheckedForeColor = System.Drawing.Color.White;
            this.btnPltO2D.UseMnemonic = false;
            this.btnPltO2D.Click += new System.EventHandler(this.OnBtn2DZommClick);
            // 
            // scatterPltO
            // 
            this.scatterPltO.CoordAxisColor = System.Drawing.Color.White;
            this.scatterPltO.CoordBackColor = System.Drawing.Color.Black;
            this.scatterPltO.CoordBackImage = null;
            this.scatterPltO.CoordInfo = null;
            this.scatterPltO.CoordMargin = new System.Windows.Forms.Padding(10, 12, 12, 10);
            this.scatterPltO.CoordScaleFont = new System.Drawing.Font("Arial", 7F);
            this.scatterPltO.CoordScaleLineLen = 4;
            this.scatterPltO.CoordTextColor = System.Drawing.Color.White;
            this.scatterPltO.CoordTitle = "PLT-O";
            this.scatterPltO.CoordTitleColor = System.Drawing.Color.White;
            this.scatterPltO.CoordTitleFont = new System.Drawing.Font("Arial", 10F);
            this.scatterPltO.CoordXunit = "SS";
            this.scatterPltO.CoordYunit = "FS";
            this.scatterPltO.FilterCells = ((System.Collections.Generic.List<Quavito.Hematology.CustomControls.CellType>)(resources.GetObject("scatterPltO.FilterCells")));
            this.scatterPltO.IscolorfulPrint = true;
            this.scatterPltO.Isprint = false;
            this.scatterPltO.Location = new System.Drawing.Point(3, 27);
            this.scatterPltO.Name = "scatterPltO";
            this.scatterPltO.ParasVer = default(Quavito.Hematology.CustomControls.ParaSeqVer);
            this.scatterPltO.ScatterType = Quavito.Hematology.CustomControls.DataName.PltO;
            this.scatterPltO.Size = new System.Drawing.Size(150, 150);
            this.scatterPltO.TabIndex = 0;
            // 
            // tableLayout
            // 
            this.tableLayout.AutoScroll = true;
            this.tableLayout.AutoSize = true;
            this.tableLayout.ColumnCount = 3;
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayout.Controls.Add(this.tcscatterNrbc, 2, 5);
            this.tableLayout.Controls.Add(this.tcscatterRet, 0, 5);
            this.tableLayout.Controls.Add(this.tcscatterBaso, 2, 4);
            this.tableLayout.Controls.Add(this.tcscatterDiff, 0, 4);
            this.tableLayout.Controls.Add(this.tchistPlt, 2, 2);
            this.tableLayout.Controls.Add(this.tchistRbc, 0, 2);
            this.tableLayout.Controls.Add(this.tchistWbc, 0, 0);
            this.tableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout.Location = new System.Drawing.Point(0, 0);
            this.tableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayout.Name = "tableLayout";
            this.tableLayout.RowCount = 7;
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout.Size = new System.Drawing.Size(317, 832);
            this.tableLayout.TabIndex = 8;
            // 
            // EditableGraphicCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(200, 360);
            this.AutoSize = true;
            this.Controls.Add(this.tableLayout);
            this.Controls.Add(this.tcEmpty);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(1920, 3600);
            this.Name = "EditableGraphicCtrl";
            this.Size = new System.Drawing.Size(317, 829);
            this.tchistWbc.ResumeLayout(false);
            this.tchistRbc.ResumeLayout(false);
            this.tchistPlt.ResumeLayout(false);
            this.tcscatterDiff.ResumeLayout(false);
            this.tcscatterBaso.ResumeLayout(false);
            this.tcscatterRet.ResumeLayout(false);
            this.tcscatterNrbc.ResumeLayout(false);
            this.tcscatterRetExt.ResumeLayout(false);
            this.tcscatterPltO.ResumeLayout(false);
            this.tableLayout.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Quavito.Hematology.CustomControls.TitleContainer tcEmpty;
        private Quavito.Hematology.CustomControls.TitleContainer tchistWbc;
        private Quavito.Hematology.CustomControls.HistogramGraphCtrl2D histWbc;
        private Quavito.Hematology.CustomControls.TitleContainer tchistRbc;
        private Quavito.Hematology.CustomControls.HistogramGraphCtrl2D histRbc;
        private Quavito.Hematology.CustomControls.TitleContainer tchistPlt;
        private Quavito.Hematology.CustomControls.HistogramGraphCtrl2D histPlt;
        private Quavito.Hematology.CustomControls.TitleContainer tcscatterDiff;
        private CommandMenuItem btnDiff2D;
        private Quavito.Hematology.CustomControls.ScatterGraphCtrl2D scatterDiff;
        private Quavito.Hematology.CustomControls.TitleContainer tcscatterBaso;
        private CommandMenuItem btnBaso2D;
        private Quavito.Hematology.CustomControls.ScatterGraphCtrl2D scatterBaso;
        private Quavito.Hematology.CustomControls.TitleContainer tcscatterRet;
        private CommandMenuItem btnRet2D;
        private Quavito.Hematology.CustomControls.ScatterGraphCtrl2D scatterRet;
        private Quavito.Hematology.CustomControls.TitleContainer tcscatterNrbc;
        private CommandMenuItem btnNrbc2D;
        private Quavito.Hematology.CustomControls.TitleContainer tcscatterRetExt;
        private Quavito.Hematology.CustomControls.ScatterGraphCtrl2D scatterRetExt;
        private Quavito.Hematology.CustomControls.TitleContainer tcscatterPltO;
        private Quavito.Hematology.CustomControls.ScatterGraphCtrl2D scatterPltO;
        private Quavito.Hematology.CustomControls.ScatterGraphCtrl2D scatterNrbc;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel tableLayout;
        private CommandMenuItem btnRetExt2D;
        private CommandMenuItem btnPltO2D;
    }
}
