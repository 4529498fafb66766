namespace LabXpertDmuClient
{
    partial class SampleDetailPlate
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private LabXpertMenuBar lxmbSampleDetail;
        private LabXpertMenuItem lxmReport;   
        private LabXpertMenuItem lxmHistoryTrend;
        private Quavito.Hematology.PublicControls.MRPanel modulePanel;
        private LabXpertMenuItem lxmPatientInfo;
        private LabXpertMenuItem lxmRepeat;
        private LabXpertMenuItem lxmMicroCheck;
        private LabXpertMenuItem lxmResearch;
        private Quavito.Hematology.PublicControls.MRLabel lblState;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTableLayout;
        private LabXpertDmuClient.ResearchSampleButton btnResearch;
        private LabXpertMenuItem lxmQFlag;
        private LabXpertMenuItem lxmA1cReport;
        private LabXpertMenuItem lxmHemaScanningResult;
        private LabXpertMenuItem lxmCellaVisionScanningResult;


        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (this.sampleModel != null)
            {
                this.sampleModel.ViewModelChanged -= this.OnSampleModelChanged;
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.modulePanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.mainTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.lxmbSampleDetail = new LabXpertMenuBar();
            this.lxmHemaScanningResult = new LabXpertMenuItem();
            this.lxmCellaVisionScanningResult = new LabXpertMenuItem();
            this.lxmA1cReport = new LabXpertMenuItem();
            this.lxmMicroCheck = new LabXpertMenuItem();
            this.lxmQFlag = new LabXpertMenuItem();
            this.btnResearch = new LabXpertDmuClient.ResearchSampleButton();
            this.lxmResearch = new LabXpertMenuItem();
            this.lxmPatientInfo = new LabXpertMenuItem();
            this.lxmRepeat = new LabXpertMenuItem();
            this.lxmHistoryTrend = new LabXpertMenuItem();
            this.lxmReport = new LabXpertMenuItem();
            this.lblState = new Quavito.Hematology.PublicControls.MRLabel();
            this.mainTableLayout.SuspendLayout();
            this.lxmbSampleDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // modulePanel
            // 
            this.modulePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(244)))), ((int)(((byte)(250)))));
            this.modulePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modulePanel.Location = new System.Drawing.Point(2, 43);
            this.modulePanel.Margin = new System.Windows.Forms.Padding(0);
            this.modulePanel.Name = "modulePanel";
            this.modulePanel.Size = new System.Drawing.Size(1274, 828);
            this.modulePanel.TabIndex = 1;
            // 
            // mainTableLayout
            // 
            this.mainTableLayout.ColumnCount = 3;
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTableLayout.Controls.Add(this.modulePanel, 1, 2);
            this.mainTableLayout.Controls.Add(this.lxmbSampleDetail, 1, 0);
            this.mainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayout.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mainTableLayout.MinimumSize = new System.Drawing.Size(1280, 875);
            this.mainTableLayout.Name = "mainTableLayout";
            this.mainTableLayout.RowCount = 4;
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTableLayout.Size = new System.Drawing.Size(1280, 875);
            this.mainTableLayout.TabIndex = 2;
            // 
            // lxmbSampleDetail
            // 
            this.lxmbSampleDetail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(241)))), ((int)(((byte)(247)))));
            this.lxmbSampleDetail.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.BottomLine;
            this.lxmbSampleDetail.Controls.Add(this.lxmHemaScanningResult);
            this.lxmbSampleDetail.Controls.Add(this.lxmA1cReport);
            this.lxmbSampleDetail.Controls.Add(this.lxmMicroCheck);
            this.lxmbSampleDetail.Controls.Add(this.lxmQFlag);
            this.lxmbSampleDetail.Controls.Add(this.btnResearch);
            this.lxmbSampleDetail.Controls.Add(this.lxmResearch);
            this.lxmbSampleDetail.Controls.Add(this.lxmPatientInfo);
            this.lxmbSampleDetail.Controls.Add(this.lxmRepeat);
            this.lxmbSampleDetail.Controls.Add(this.lxmHistoryTrend);
            this.lxmbSampleDetail.Controls.Add(this.lxmReport);
            this.lxmbSampleDetail.Controls.Add(this.lblState);
            this.lxmbSampleDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lxmbSampleDetail.Location = new System.Drawing.Point(2, 0);
            this.lxmbSampleDetail.Margin = new System.Windows.Forms.Padding(0);
            this.lxmbSampleDetail.Name = "lxmbSampleDetail";
            this.lxmbSampleDetail.Radius = 8;
            this.lxmbSampleDetail.RoundStyle = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmbSampleDetail.Size = new System.Drawing.Size(1274, 43);
            this.lxmbSampleDetail.TabIndex = 0;
            // 
            // lxmHemaScanningResult
            // 
            this.lxmHemaScanningResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lxmHemaScanningResult.AvaiableImg = null;
            this.lxmHemaScanningResult.BackColor = System.Drawing.Color.Transparent;
            this.lxmHemaScanningResult.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmHemaScanningResult.CheckedBackColor = System.Drawing.Color.White;
            this.lxmHemaScanningResult.CheckedBarHeight = 8;
            this.lxmHemaScanningResult.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmHemaScanningResult.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmHemaScanningResult.FloatImg = null;
            this.lxmHemaScanningResult.FocusImg = null;
            this.lxmHemaScanningResult.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmHemaScanningResult.HasCount = false;
            this.lxmHemaScanningResult.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lxmHemaScanningResult.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lxmHemaScanningResult.Identifier = null;
            this.lxmHemaScanningResult.Image = null;
            this.lxmHemaScanningResult.InvalidImg = null;
            this.lxmHemaScanningResult.IsAllowEditCheck = false;
            this.lxmHemaScanningResult.IsCheckBoxChecked = false;
            this.lxmHemaScanningResult.Location = new System.Drawing.Point(1219, 4);
            this.lxmHemaScanningResult.MinWith = 0;
            this.lxmHemaScanningResult.Name = "lxmHemaScanningResult";
            this.lxmHemaScanningResult.PageRepeatPrint = false;
            this.lxmHemaScanningResult.PressImg = null;
            this.lxmHemaScanningResult.PrintId = null;
            this.lxmHemaScanningResult.Radius = 0;
            this.lxmHemaScanningResult.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmHemaScanningResult.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
            this.lxmHemaScanningResult.ShowRetestBD = false;
            this.lxmHemaScanningResult.Size = new System.Drawing.Size(138, 38);
            this.lxmHemaScanningResult.Style = MenuItemStyle.Regular;
            this.lxmHemaScanningResult.TabIndex = 6;
            this.lxmHemaScanningResult.Text = "阅片结果";
            this.lxmHemaScanningResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmHemaScanningResult.TextCount = null;
            this.lxmHemaScanningResult.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmHemaScanningResult.UnCheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmHemaScanningResult.UncheckedImg = null;
            this.lxmHemaScanningResult.UseMnemonic = false;
            this.lxmHemaScanningResult.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lxmCellaVisionScanningResult
            // 
            this.lxmCellaVisionScanningResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lxmCellaVisionScanningResult.AvaiableImg = null;
            this.lxmCellaVisionScanningResult.BackColor = System.Drawing.Color.Transparent;
            this.lxmCellaVisionScanningResult.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmCellaVisionScanningResult.CheckedBackColor = System.Drawing.Color.White;
            this.lxmCellaVisionScanningResult.CheckedBarHeight = 8;
            this.lxmCellaVisionScanningResult.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmCellaVisionScanningResult.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmCellaVisionScanningResult.FloatImg = null;
            this.lxmCellaVisionScanningResult.FocusImg = null;
            this.lxmCellaVisionScanningResult.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmCellaVisionScanningResult.HasCount = false;
            this.lxmCellaVisionScanningResult.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lxmCellaVisionScanningResult.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lxmCellaVisionScanningResult.Identifier = null;
            this.lxmCellaVisionScanningResult.Image = null;
            this.lxmCellaVisionScanningResult.InvalidImg = null;
            this.lxmCellaVisionScanningResult.IsAllowEditCheck = false;
            this.lxmCellaVisionScanningResult.IsCheckBoxChecked = false;
            this.lxmCellaVisionScanningResult.Location = new System.Drawing.Point(1219, 4);
            this.lxmCellaVisionScanningResult.MinWith = 0;
            this.lxmCellaVisionScanningResult.Name = "lxmHemaScanningResult";
            this.lxmCellaVisionScanningResult.PageRepeatPrint = false;
            this.lxmCellaVisionScanningResult.PressImg = null;
            this.lxmCellaVisionScanningResult.PrintId = null;
            this.lxmCellaVisionScanningResult.Radius = 0;
            this.lxmCellaVisionScanningResult.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmCellaVisionScanningResult.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
            this.lxmCellaVisionScanningResult.ShowRetestBD = false;
            this.lxmCellaVisionScanningResult.Size = new System.Drawing.Size(138, 38);
            this.lxmCellaVisionScanningResult.Style = MenuItemStyle.Regular;
            this.lxmCellaVisionScanningResult.TabIndex = 6;
            this.lxmCellaVisionScanningResult.Text = "阅片结果";
            this.lxmCellaVisionScanningResult.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmCellaVisionScanningResult.TextCount = null;
            this.lxmCellaVisionScanningResult.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmCellaVisionScanningResult.UnCheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmCellaVisionScanningResult.UncheckedImg = null;
            this.lxmCellaVisionScanningResult.UseMnemonic = false;
            this.lxmCellaVisionScanningResult.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lxmA1cReport
            // 
            this.lxmA1cReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lxmA1cReport.AvaiableImg = null;
            this.lxmA1cReport.BackColor = System.Drawing.Color.Transparent;
            this.lxmA1cReport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmA1cReport.CheckedBackColor = System.Drawing.Color.White;
            this.lxmA1cReport.CheckedBarHeight = 8;
            this.lxmA1cReport.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmA1cReport.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmA1cReport.FloatImg = null;
            this.lxmA1cReport.FocusImg = null;
            this.lxmA1cReport.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmA1cReport.HasCount = false;
            this.lxmA1cReport.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lxmA1cReport.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lxmA1cReport.Identifier = null;
            this.lxmA1cReport.Image = null;
            this.lxmA1cReport.InvalidImg = null;
            this.lxmA1cReport.IsAllowEditCheck = false;
            this.lxmA1cReport.IsCheckBoxChecked = false;
            this.lxmA1cReport.Location = new System.Drawing.Point(1081, 5);
            this.lxmA1cReport.MinWith = 0;
            this.lxmA1cReport.Name = "lxmA1cReport";
            this.lxmA1cReport.PageRepeatPrint = false;
            this.lxmA1cReport.PressImg = null;
            this.lxmA1cReport.PrintId = null;
            this.lxmA1cReport.Radius = 0;
            this.lxmA1cReport.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmA1cReport.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
            this.lxmA1cReport.ShowRetestBD = false;
            this.lxmA1cReport.Size = new System.Drawing.Size(138, 38);
            this.lxmA1cReport.Style = MenuItemStyle.Regular;
            this.lxmA1cReport.TabIndex = 5;
            this.lxmA1cReport.Text = "糖化报告结果";
            this.lxmA1cReport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmA1cReport.TextCount = null;
            this.lxmA1cReport.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmA1cReport.UnCheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmA1cReport.UncheckedImg = null;
            this.lxmA1cReport.UseMnemonic = false;
            this.lxmA1cReport.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lxmMicroCheck
            // 
            this.lxmMicroCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lxmMicroCheck.AvaiableImg = null;
            this.lxmMicroCheck.BackColor = System.Drawing.Color.Transparent;
            this.lxmMicroCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmMicroCheck.CheckedBackColor = System.Drawing.Color.White;
            this.lxmMicroCheck.CheckedBarHeight = 8;
            this.lxmMicroCheck.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmMicroCheck.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmMicroCheck.FloatImg = null;
            this.lxmMicroCheck.FocusImg = null;
            this.lxmMicroCheck.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmMicroCheck.HasCount = false;
            this.lxmMicroCheck.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lxmMicroCheck.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lxmMicroCheck.Identifier = null;
            this.lxmMicroCheck.Image = null;
            this.lxmMicroCheck.InvalidImg = null;
            this.lxmMicroCheck.IsAllowEditCheck = false;
            this.lxmMicroCheck.IsCheckBoxChecked = false;
            this.lxmMicroCheck.Location = new System.Drawing.Point(917, 5);
            this.lxmMicroCheck.MinWith = 0;
            this.lxmMicroCheck.Name = "lxmMicroCheck";
            this.lxmMicroCheck.PageRepeatPrint = false;
            this.lxmMicroCheck.PressImg = null;
            this.lxmMicroCheck.PrintId = null;
            this.lxmMicroCheck.Radius = 0;
            this.lxmMicroCheck.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmMicroCheck.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
            this.lxmMicroCheck.ShowRetestBD = false;
            this.lxmMicroCheck.Size = new System.Drawing.Size(168, 38);
            this.lxmMicroCheck.Style = MenuItemStyle.Regular;
            this.lxmMicroCheck.TabIndex = 1;
            this.lxmMicroCheck.Text = "镜检";
            this.lxmMicroCheck.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmMicroCheck.TextCount = null;
            this.lxmMicroCheck.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmMicroCheck.UnCheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmMicroCheck.UncheckedImg = null;
            this.lxmMicroCheck.UseMnemonic = false;
            this.lxmMicroCheck.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lxmQFlag
            // 
            this.lxmQFlag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lxmQFlag.AvaiableImg = null;
            this.lxmQFlag.BackColor = System.Drawing.Color.Transparent;
            this.lxmQFlag.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmQFlag.CheckedBackColor = System.Drawing.Color.White;
            this.lxmQFlag.CheckedBarHeight = 8;
            this.lxmQFlag.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmQFlag.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmQFlag.FloatImg = null;
            this.lxmQFlag.FocusImg = null;
            this.lxmQFlag.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmQFlag.HasCount = false;
            this.lxmQFlag.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lxmQFlag.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lxmQFlag.Identifier = null;
            this.lxmQFlag.Image = null;
            this.lxmQFlag.InvalidImg = null;
            this.lxmQFlag.IsAllowEditCheck = false;
            this.lxmQFlag.IsCheckBoxChecked = false;
            this.lxmQFlag.Location = new System.Drawing.Point(466, 5);
            this.lxmQFlag.MinWith = 0;
            this.lxmQFlag.Name = "lxmQFlag";
            this.lxmQFlag.PageRepeatPrint = false;
            this.lxmQFlag.PressImg = null;
            this.lxmQFlag.PrintId = null;
            this.lxmQFlag.Radius = 0;
            this.lxmQFlag.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmQFlag.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
            this.lxmQFlag.ShowRetestBD = false;
            this.lxmQFlag.Size = new System.Drawing.Size(90, 38);
            this.lxmQFlag.Style = MenuItemStyle.Regular;
            this.lxmQFlag.TabIndex = 4;
            this.lxmQFlag.Text = "#i-message";
            this.lxmQFlag.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmQFlag.TextCount = null;
            this.lxmQFlag.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmQFlag.UnCheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmQFlag.UncheckedImg = null;
            this.lxmQFlag.UseMnemonic = false;
            this.lxmQFlag.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // btnResearch
            // 
            this.btnResearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.btnResearch.BackColor = System.Drawing.Color.Transparent;
            this.btnResearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnResearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnResearch.FloatImg = LabXpertDmuClient.FrequentUseImages.ResearchTagFalseFloat;
            this.btnResearch.Identifier = null;
            this.btnResearch.Image = null;
            this.btnResearch.InvalidImg = global::LabXpertDmuClient.Properties.Resources.ResearchTagFalse;
            this.btnResearch.Location = new System.Drawing.Point(1, 12);
            this.btnResearch.Name = "btnResearch";
            this.btnResearch.NormalImg = global::LabXpertDmuClient.Properties.Resources.ResearchTagFalse;
            this.btnResearch.PageRepeatPrint = false;
            this.btnResearch.PrintId = null;
            this.btnResearch.Size = new System.Drawing.Size(24, 23);
            this.btnResearch.TabIndex = 3;
            this.btnResearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnResearch.UseMnemonic = false;
            // 
            // lxmResearch
            // 
            this.lxmResearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lxmResearch.AvaiableImg = null;
            this.lxmResearch.BackColor = System.Drawing.Color.Transparent;
            this.lxmResearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmResearch.CheckedBackColor = System.Drawing.Color.White;
            this.lxmResearch.CheckedBarHeight = 8;
            this.lxmResearch.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmResearch.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmResearch.FloatImg = null;
            this.lxmResearch.FocusImg = null;
            this.lxmResearch.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmResearch.HasCount = false;
            this.lxmResearch.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lxmResearch.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lxmResearch.Identifier = null;
            this.lxmResearch.Image = null;
            this.lxmResearch.InvalidImg = null;
            this.lxmResearch.IsAllowEditCheck = false;
            this.lxmResearch.IsCheckBoxChecked = false;
            this.lxmResearch.Location = new System.Drawing.Point(307, 5);
            this.lxmResearch.MinWith = 0;
            this.lxmResearch.Name = "lxmResearch";
            this.lxmResearch.PageRepeatPrint = false;
            this.lxmResearch.PressImg = null;
            this.lxmResearch.PrintId = null;
            this.lxmResearch.Radius = 0;
            this.lxmResearch.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmResearch.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
            this.lxmResearch.ShowRetestBD = false;
            this.lxmResearch.Size = new System.Drawing.Size(158, 38);
            this.lxmResearch.Style = MenuItemStyle.Regular;
            this.lxmResearch.TabIndex = 0;
            this.lxmResearch.Text = "研究参数";
            this.lxmResearch.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmResearch.TextCount = null;
            this.lxmResearch.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmResearch.UnCheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmResearch.UncheckedImg = null;
            this.lxmResearch.UseMnemonic = false;
            this.lxmResearch.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lxmPatientInfo
            // 
            this.lxmPatientInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lxmPatientInfo.AvaiableImg = null;
            this.lxmPatientInfo.BackColor = System.Drawing.Color.Transparent;
            this.lxmPatientInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmPatientInfo.CheckedBackColor = System.Drawing.Color.White;
            this.lxmPatientInfo.CheckedBarHeight = 8;
            this.lxmPatientInfo.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmPatientInfo.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmPatientInfo.FloatImg = null;
            this.lxmPatientInfo.FocusImg = null;
            this.lxmPatientInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmPatientInfo.HasCount = false;
            this.lxmPatientInfo.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lxmPatientInfo.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lxmPatientInfo.Identifier = null;
            this.lxmPatientInfo.Image = null;
            this.lxmPatientInfo.InvalidImg = null;
            this.lxmPatientInfo.IsAllowEditCheck = false;
            this.lxmPatientInfo.IsCheckBoxChecked = false;
            this.lxmPatientInfo.Location = new System.Drawing.Point(29, 5);
            this.lxmPatientInfo.MinWith = 0;
            this.lxmPatientInfo.Name = "lxmPatientInfo";
            this.lxmPatientInfo.PageRepeatPrint = false;
            this.lxmPatientInfo.PressImg = null;
            this.lxmPatientInfo.PrintId = null;
            this.lxmPatientInfo.Radius = 0;
            this.lxmPatientInfo.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmPatientInfo.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
            this.lxmPatientInfo.ShowRetestBD = false;
            this.lxmPatientInfo.Size = new System.Drawing.Size(138, 38);
            this.lxmPatientInfo.Style = MenuItemStyle.Regular;
            this.lxmPatientInfo.TabIndex = 0;
            this.lxmPatientInfo.Text = "病人信息";
            this.lxmPatientInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmPatientInfo.TextCount = null;
            this.lxmPatientInfo.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmPatientInfo.UnCheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmPatientInfo.UncheckedImg = null;
            this.lxmPatientInfo.UseMnemonic = false;
            this.lxmPatientInfo.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lxmRepeat
            // 
            this.lxmRepeat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lxmRepeat.AvaiableImg = null;
            this.lxmRepeat.BackColor = System.Drawing.Color.Transparent;
            this.lxmRepeat.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmRepeat.CheckedBackColor = System.Drawing.Color.White;
            this.lxmRepeat.CheckedBarHeight = 8;
            this.lxmRepeat.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmRepeat.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmRepeat.FloatImg = null;
            this.lxmRepeat.FocusImg = null;
            this.lxmRepeat.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmRepeat.HasCount = false;
            this.lxmRepeat.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lxmRepeat.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lxmRepeat.Identifier = null;
            this.lxmRepeat.Image = null;
            this.lxmRepeat.InvalidImg = null;
            this.lxmRepeat.IsAllowEditCheck = false;
            this.lxmRepeat.IsCheckBoxChecked = false;
            this.lxmRepeat.Location = new System.Drawing.Point(571, 5);
            this.lxmRepeat.MinWith = 0;
            this.lxmRepeat.Name = "lxmRepeat";
            this.lxmRepeat.PageRepeatPrint = false;
            this.lxmRepeat.PressImg = null;
            this.lxmRepeat.PrintId = null;
            this.lxmRepeat.Radius = 0;
            this.lxmRepeat.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmRepeat.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
            this.lxmRepeat.ShowRetestBD = true;
            this.lxmRepeat.Size = new System.Drawing.Size(194, 38);
            this.lxmRepeat.Style = MenuItemStyle.Regular;
            this.lxmRepeat.TabIndex = 0;
            this.lxmRepeat.Text = "复检结果";
            this.lxmRepeat.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmRepeat.TextCount = null;
            this.lxmRepeat.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmRepeat.UnCheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmRepeat.UncheckedImg = null;
            this.lxmRepeat.UseMnemonic = false;
            this.lxmRepeat.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lxmHistoryTrend
            // 
            this.lxmHistoryTrend.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lxmHistoryTrend.AvaiableImg = null;
            this.lxmHistoryTrend.BackColor = System.Drawing.Color.Transparent;
            this.lxmHistoryTrend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmHistoryTrend.CheckedBackColor = System.Drawing.Color.White;
            this.lxmHistoryTrend.CheckedBarHeight = 8;
            this.lxmHistoryTrend.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmHistoryTrend.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmHistoryTrend.FloatImg = null;
            this.lxmHistoryTrend.FocusImg = null;
            this.lxmHistoryTrend.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmHistoryTrend.HasCount = false;
            this.lxmHistoryTrend.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lxmHistoryTrend.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lxmHistoryTrend.Identifier = null;
            this.lxmHistoryTrend.Image = null;
            this.lxmHistoryTrend.InvalidImg = null;
            this.lxmHistoryTrend.IsAllowEditCheck = false;
            this.lxmHistoryTrend.IsCheckBoxChecked = false;
            this.lxmHistoryTrend.Location = new System.Drawing.Point(766, 5);
            this.lxmHistoryTrend.MinWith = 0;
            this.lxmHistoryTrend.Name = "lxmHistoryTrend";
            this.lxmHistoryTrend.PageRepeatPrint = false;
            this.lxmHistoryTrend.PressImg = null;
            this.lxmHistoryTrend.PrintId = null;
            this.lxmHistoryTrend.Radius = 0;
            this.lxmHistoryTrend.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmHistoryTrend.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
            this.lxmHistoryTrend.ShowRetestBD = false;
            this.lxmHistoryTrend.Size = new System.Drawing.Size(150, 38);
            this.lxmHistoryTrend.Style = MenuItemStyle.Regular;
            this.lxmHistoryTrend.TabIndex = 0;
            this.lxmHistoryTrend.Text = "历史趋势";
            this.lxmHistoryTrend.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmHistoryTrend.TextCount = null;
            this.lxmHistoryTrend.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmHistoryTrend.UnCheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmHistoryTrend.UncheckedImg = null;
            this.lxmHistoryTrend.UseMnemonic = false;
            this.lxmHistoryTrend.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lxmReport
            // 
            this.lxmReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lxmReport.AvaiableImg = null;
            this.lxmReport.BackColor = System.Drawing.Color.Transparent;
            this.lxmReport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmReport.CheckedBackColor = System.Drawing.Color.White;
            this.lxmReport.CheckedBarHeight = 8;
            this.lxmReport.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmReport.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmReport.FloatImg = null;
            this.lxmReport.FocusImg = null;
            this.lxmReport.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmReport.HasCount = false;
            this.lxmReport.HoriSepLineStyle = LabXpertMenuItem.HorizontalSepLineStyle.None;
            this.lxmReport.HorizontalSepLineColor = System.Drawing.Color.White;
            this.lxmReport.Identifier = null;
            this.lxmReport.Image = null;
            this.lxmReport.InvalidImg = null;
            this.lxmReport.IsAllowEditCheck = false;
            this.lxmReport.IsCheckBoxChecked = false;
            this.lxmReport.Location = new System.Drawing.Point(168, 5);
            this.lxmReport.MinWith = 0;
            this.lxmReport.Name = "lxmReport";
            this.lxmReport.PageRepeatPrint = false;
            this.lxmReport.PressImg = null;
            this.lxmReport.PrintId = null;
            this.lxmReport.Radius = 0;
            this.lxmReport.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmReport.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
            this.lxmReport.ShowRetestBD = false;
            this.lxmReport.Size = new System.Drawing.Size(138, 38);
            this.lxmReport.Style = MenuItemStyle.Regular;
            this.lxmReport.TabIndex = 0;
            this.lxmReport.Text = "报告结果";
            this.lxmReport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lxmReport.TextCount = null;
            this.lxmReport.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmReport.UnCheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(83)))), ((int)(((byte)(93)))));
            this.lxmReport.UncheckedImg = null;
            this.lxmReport.UseMnemonic = false;
            this.lxmReport.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lblState
            // 
            this.lblState.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblState.ForeColor = System.Drawing.Color.White;
            this.lblState.Identifier = null;
            this.lblState.Image = null;
            this.lblState.Location = new System.Drawing.Point(1081, 2);
            this.lblState.Name = "lblState";
            this.lblState.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblState.PageRepeatPrint = false;
            this.lblState.PrintId = null;
            this.lblState.Size = new System.Drawing.Size(190, 40);
            this.lblState.TabIndex = 2;
            this.lblState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblState.UseMnemonic = false;
            // 
            // SampleDetailPlate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScrollToActiveControl = false;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(94)))), ((int)(((byte)(133)))));
            this.Controls.Add(this.mainTableLayout);
            this.Name = "SampleDetailPlate";
            this.Size = new System.Drawing.Size(1280, 875);
            this.mainTableLayout.ResumeLayout(false);
            this.lxmbSampleDetail.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
