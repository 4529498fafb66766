namespace LabXpertDmuClient
{
    partial class QCSinglePanel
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QCSinglePanel));
            this.mainTbl = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.fileDgv = new LabXpertDmuClient.CallanexDGV();
            this.colFileNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLotNo = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colLevel = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colDate = new LabXpertDmuClient.DateTimePickerColumn();
            this.colSubType = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colQcMode = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSampleID = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colOpearator = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblSelectChannel = new Quavito.Hematology.PublicControls.MRLabel();
            this.singleQcCtrl = new Quavito.Hematology.CustomControls.SingleQCCtrl();
            this.gbxQcAnalyzeAndTips = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.tblAnalyzeAndTips = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.listBoxAnalyzeText = new Quavito.Hematology.PublicControls.MRListBox();
            this.tbxTips = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblLotContent = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbQcGraphDrawType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblQcLevelContent = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbChannel = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblParam = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbParam = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblQcGraphDrawType = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblXmean = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbxXmean = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxSd = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblSd = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblValidDateContent = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnComputeTarget = new Quavito.Hematology.PublicControls.MRButton();
            this.mainTbl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileDgv)).BeginInit();
            this.gbxQcAnalyzeAndTips.SuspendLayout();
            this.tblAnalyzeAndTips.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTbl
            // 
            this.mainTbl.ColumnCount = 12;
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.mainTbl.Controls.Add(this.fileDgv, 1, 1);
            this.mainTbl.Controls.Add(this.lblSelectChannel, 1, 0);
            this.mainTbl.Controls.Add(this.singleQcCtrl, 1, 3);
            this.mainTbl.Controls.Add(this.gbxQcAnalyzeAndTips, 1, 4);
            this.mainTbl.Controls.Add(this.lblLotContent, 4, 1);
            this.mainTbl.Controls.Add(this.cmbQcGraphDrawType, 4, 2);
            this.mainTbl.Controls.Add(this.lblQcLevelContent, 6, 1);
            this.mainTbl.Controls.Add(this.cmbChannel, 2, 0);
            this.mainTbl.Controls.Add(this.lblParam, 1, 2);
            this.mainTbl.Controls.Add(this.cmbParam, 2, 2);
            this.mainTbl.Controls.Add(this.lblQcGraphDrawType, 3, 2);
            this.mainTbl.Controls.Add(this.lblXmean, 5, 2);
            this.mainTbl.Controls.Add(this.tbxXmean, 6, 2);
            this.mainTbl.Controls.Add(this.tbxSd, 8, 2);
            this.mainTbl.Controls.Add(this.lblSd, 7, 2);
            this.mainTbl.Controls.Add(this.lblValidDateContent, 10, 2);
            this.mainTbl.Controls.Add(this.btnComputeTarget, 9, 2);
            this.mainTbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTbl.Location = new System.Drawing.Point(0, 0);
            this.mainTbl.Name = "mainTbl";
            this.mainTbl.RowCount = 5;
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 198F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.mainTbl.Size = new System.Drawing.Size(1397, 849);
            this.mainTbl.TabIndex = 0;
            // 
            // fileDgv
            // 
            this.fileDgv.AllowUserToAddRows = false;
            this.fileDgv.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.fileDgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.fileDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFileNo,
            this.colLotNo,
            this.colLevel,
            this.colDate,
            this.colSubType,
            this.colQcMode,
            this.colSampleID,
            this.colOpearator});
            this.mainTbl.SetColumnSpan(this.fileDgv, 10);
            this.fileDgv.CrossHeadText = null;
            this.fileDgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileDgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.fileDgv.Identifier = null;
            this.fileDgv.Location = new System.Drawing.Point(6, 33);
            this.fileDgv.MultiSelect = false;
            this.fileDgv.Name = "fileDgv";
            this.fileDgv.PageRepeatPrint = false;
            this.fileDgv.PrintId = null;
            this.fileDgv.RowHeadersVisible = false;
            this.fileDgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.fileDgv.Size = new System.Drawing.Size(1374, 192);
            this.fileDgv.TabIndex = 30;
            this.fileDgv.UnifyUI = false;
            this.fileDgv.VirtualModeSortedColumn = null;
            this.fileDgv.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            this.fileDgv.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnFileDgvRowValidating);
            this.fileDgv.SelectionChanged += new System.EventHandler(this.OnFileDgvSelectionChanged);
            // 
            // colFileNo
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colFileNo.DefaultCellStyle = dataGridViewCellStyle2;
            this.colFileNo.HeaderText = "#文件号";
            this.colFileNo.Name = "colFileNo";
            this.colFileNo.ReadOnly = true;
            this.colFileNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colLotNo
            // 
            this.colLotNo.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitAlphaOnly;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colLotNo.DefaultCellStyle = dataGridViewCellStyle3;
            this.colLotNo.DisableImeMode = true;
            this.colLotNo.HeaderText = "#批号";
            this.colLotNo.MaxInputLength = 16;
            this.colLotNo.Name = "colLotNo";
            this.colLotNo.ReadOnly = true;
            this.colLotNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colLevel
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colLevel.DefaultCellStyle = dataGridViewCellStyle4;
            this.colLevel.HeaderText = "#水平";
            this.colLevel.Name = "colLevel";
            this.colLevel.ReadOnly = true;
            this.colLevel.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colLevel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colDate
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colDate.DefaultCellStyle = dataGridViewCellStyle5;
            this.colDate.HeaderText = "#有效期";
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            this.colDate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colDate.Width = 150;
            // 
            // colSubType
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colSubType.DefaultCellStyle = dataGridViewCellStyle6;
            this.colSubType.HeaderText = "#质控物类型";
            this.colSubType.Name = "colSubType";
            this.colSubType.ReadOnly = true;
            this.colSubType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSubType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSubType.Width = 110;
            // 
            // colQcMode
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colQcMode.DefaultCellStyle = dataGridViewCellStyle7;
            this.colQcMode.HeaderText = "#质控模式";
            this.colQcMode.Name = "colQcMode";
            this.colQcMode.ReadOnly = true;
            this.colQcMode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colQcMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colQcMode.Width = 260;
            // 
            // colSampleID
            // 
            this.colSampleID.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitAlphaOnly;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colSampleID.DefaultCellStyle = dataGridViewCellStyle8;
            this.colSampleID.DisableImeMode = true;
            this.colSampleID.HeaderText = "#质控样本编号";
            this.colSampleID.MaxInputLength = 25;
            this.colSampleID.Name = "colSampleID";
            this.colSampleID.ReadOnly = true;
            this.colSampleID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSampleID.Width = 180;
            // 
            // colOpearator
            // 
            this.colOpearator.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colOpearator.DefaultCellStyle = dataGridViewCellStyle9;
            this.colOpearator.HeaderText = "#设定者";
            this.colOpearator.Name = "colOpearator";
            this.colOpearator.ReadOnly = true;
            this.colOpearator.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lblSelectChannel
            // 
            this.lblSelectChannel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSelectChannel.AutoSize = true;
            this.lblSelectChannel.Identifier = null;
            this.lblSelectChannel.Image = null;
            this.lblSelectChannel.Location = new System.Drawing.Point(98, 9);
            this.lblSelectChannel.Margin = new System.Windows.Forms.Padding(3, 0, 8, 0);
            this.lblSelectChannel.Name = "lblSelectChannel";
            this.lblSelectChannel.PageRepeatPrint = false;
            this.lblSelectChannel.PrintId = null;
            this.lblSelectChannel.Size = new System.Drawing.Size(35, 12);
            this.lblSelectChannel.TabIndex = 0;
            this.lblSelectChannel.Text = "#通道";
            this.lblSelectChannel.UseMnemonic = false;
            // 
            // singleQcCtrl
            // 
            this.mainTbl.SetColumnSpan(this.singleQcCtrl, 10);
            this.singleQcCtrl.CurrentFocusedIndex = 0;
            this.singleQcCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.singleQcCtrl.HorizontalScrollingOffset = 0;
            this.singleQcCtrl.Location = new System.Drawing.Point(6, 263);
            this.singleQcCtrl.Name = "singleQcCtrl";
            this.singleQcCtrl.OperatorStr = "操作者";
            this.singleQcCtrl.SDStr = "SD";
            this.singleQcCtrl.SeqStr = "日期：";
            this.singleQcCtrl.Size = new System.Drawing.Size(1374, 435);
            this.singleQcCtrl.Sqc2SDLineColor = System.Drawing.Color.Red;
            this.singleQcCtrl.Sqc2SDLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.singleQcCtrl.Sqc3SDLineColor = System.Drawing.Color.Green;
            this.singleQcCtrl.Sqc3SDLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            this.singleQcCtrl.SqcBackColor = System.Drawing.Color.White;
            this.singleQcCtrl.SqcFocusLineColor = System.Drawing.Color.LightGreen;
            this.singleQcCtrl.SqcFocusLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.singleQcCtrl.SqcFocusLineWidth = 1;
            this.singleQcCtrl.SqcFont = new System.Drawing.Font("微软雅黑", 9.75F);
            this.singleQcCtrl.SqcHGridLineWidth = 1;
            this.singleQcCtrl.SqcHSpace = 44;
            this.singleQcCtrl.SqcInControl = true;
            this.singleQcCtrl.SqcInControlPointColor = System.Drawing.Color.Black;
            this.singleQcCtrl.SqcLBBorderLineColor = System.Drawing.Color.Black;
            this.singleQcCtrl.SqcLBBorderLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.singleQcCtrl.SqcLBBorderLineWith = 2;
            this.singleQcCtrl.SqcMeanLineColor = System.Drawing.Color.Black;
            this.singleQcCtrl.SqcMeanLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.singleQcCtrl.SqcMeanLineWidth = 1;
            this.singleQcCtrl.SqcNewBottleLineColor = System.Drawing.Color.Blue;
            this.singleQcCtrl.SqcNewBottleLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.singleQcCtrl.SqcNewBottleLineWidth = 1;
            this.singleQcCtrl.SqcNotParticipatePointColor = System.Drawing.Color.Blue;
            this.singleQcCtrl.SqcOutofControlPointColor = System.Drawing.Color.Red;
            this.singleQcCtrl.SqcPointSize = 6;
            this.singleQcCtrl.SqcSDLineColor = System.Drawing.Color.Blue;
            this.singleQcCtrl.SqcSDLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.singleQcCtrl.SqcSDSpace = 30;
            this.singleQcCtrl.SqcSeperatorSpaceH = 3;
            this.singleQcCtrl.SqcSeperatorSpaceV = 3;
            this.singleQcCtrl.SqcShowType = Quavito.Hematology.CustomControls.SingleQCPoint.OnePointPerDay;
            this.singleQcCtrl.SqcTableLineColor = System.Drawing.Color.Black;
            this.singleQcCtrl.SqcTableLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.singleQcCtrl.SqcTableLineWidth = 1;
            this.singleQcCtrl.SqcTopPadding = 5;
            this.singleQcCtrl.SqcTRBorderLineColor = System.Drawing.Color.Black;
            this.singleQcCtrl.SqcTRBorderLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.singleQcCtrl.SqcTRBorderLineWidth = 1;
            this.singleQcCtrl.SqcTrendLineColor = System.Drawing.Color.Black;
            this.singleQcCtrl.SqcTrendLineOutofControlColor = System.Drawing.Color.Red;
            this.singleQcCtrl.SqcTrendLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.singleQcCtrl.SqcTrendLineWidth = 1;
            this.singleQcCtrl.SqcVGridLineColor = System.Drawing.Color.LightGray;
            this.singleQcCtrl.SqcVGridLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.singleQcCtrl.SqcVGridLineWidth = 1;
            this.singleQcCtrl.SqcWaringPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(154)))), ((int)(((byte)(0)))));
            this.singleQcCtrl.TabIndex = 7;
            this.singleQcCtrl.ValueStr = "测量值";
            this.singleQcCtrl.VerticalScrollingOffset = 0;
            // 
            // gbxQcAnalyzeAndTips
            // 
            this.gbxQcAnalyzeAndTips.BackColor = System.Drawing.Color.Transparent;
            this.mainTbl.SetColumnSpan(this.gbxQcAnalyzeAndTips, 10);
            this.gbxQcAnalyzeAndTips.Controls.Add(this.tblAnalyzeAndTips);
            this.gbxQcAnalyzeAndTips.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxQcAnalyzeAndTips.Location = new System.Drawing.Point(6, 704);
            this.gbxQcAnalyzeAndTips.Name = "gbxQcAnalyzeAndTips";
            this.gbxQcAnalyzeAndTips.Size = new System.Drawing.Size(1374, 142);
            this.gbxQcAnalyzeAndTips.TabIndex = 8;
            this.gbxQcAnalyzeAndTips.TabStop = false;
            this.gbxQcAnalyzeAndTips.Text = "#质控分析与提示";
            this.gbxQcAnalyzeAndTips.TitleStyle = Quavito.Hematology.PublicControls.TitleStyle.Title;
            // 
            // tblAnalyzeAndTips
            // 
            this.tblAnalyzeAndTips.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblAnalyzeAndTips.ColumnCount = 2;
            this.tblAnalyzeAndTips.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblAnalyzeAndTips.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tblAnalyzeAndTips.Controls.Add(this.listBoxAnalyzeText, 0, 0);
            this.tblAnalyzeAndTips.Controls.Add(this.tbxTips, 1, 0);
            this.tblAnalyzeAndTips.Location = new System.Drawing.Point(0, 32);
            this.tblAnalyzeAndTips.Name = "tblAnalyzeAndTips";
            this.tblAnalyzeAndTips.RowCount = 1;
            this.tblAnalyzeAndTips.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblAnalyzeAndTips.Size = new System.Drawing.Size(1374, 110);
            this.tblAnalyzeAndTips.TabIndex = 0;
            // 
            // listBoxAnalyzeText
            // 
            this.listBoxAnalyzeText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxAnalyzeText.FormattingEnabled = true;
            this.listBoxAnalyzeText.ItemHeight = 12;
            this.listBoxAnalyzeText.Items.AddRange(new object[] {
            "#内容"});
            this.listBoxAnalyzeText.Location = new System.Drawing.Point(3, 3);
            this.listBoxAnalyzeText.Name = "listBoxAnalyzeText";
            this.listBoxAnalyzeText.Size = new System.Drawing.Size(1068, 104);
            this.listBoxAnalyzeText.TabIndex = 0;
            // 
            // tbxTips
            // 
            this.tbxTips.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxTips.Identifier = null;
            this.tbxTips.Location = new System.Drawing.Point(1077, 3);
            this.tbxTips.Multiline = true;
            this.tbxTips.Name = "tbxTips";
            this.tbxTips.PageRepeatPrint = false;
            this.tbxTips.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxTips.PrintId = null;
            this.tbxTips.Size = new System.Drawing.Size(294, 104);
            this.tbxTips.TabIndex = 1;
            // 
            // lblLotContent
            // 
            this.lblLotContent.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLotContent.AutoSize = true;
            this.lblLotContent.Identifier = null;
            this.lblLotContent.Image = null;
            this.lblLotContent.Location = new System.Drawing.Point(1386, 123);
            this.lblLotContent.Name = "lblLotContent";
            this.lblLotContent.PageRepeatPrint = false;
            this.lblLotContent.PrintId = null;
            this.lblLotContent.Size = new System.Drawing.Size(0, 12);
            this.lblLotContent.TabIndex = 10;
            this.lblLotContent.UseMnemonic = false;
            // 
            // cmbQcGraphDrawType
            // 
            this.cmbQcGraphDrawType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbQcGraphDrawType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbQcGraphDrawType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbQcGraphDrawType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbQcGraphDrawType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbQcGraphDrawType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbQcGraphDrawType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbQcGraphDrawType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbQcGraphDrawType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbQcGraphDrawType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQcGraphDrawType.FormattingEnabled = true;
            this.cmbQcGraphDrawType.ItemHeight = 24;
            this.cmbQcGraphDrawType.Location = new System.Drawing.Point(420, 231);
            this.cmbQcGraphDrawType.Name = "cmbQcGraphDrawType";
            this.cmbQcGraphDrawType.ReadOnly = false;
            this.cmbQcGraphDrawType.Size = new System.Drawing.Size(132, 30);
            this.cmbQcGraphDrawType.TabIndex = 14;
            this.cmbQcGraphDrawType.SelectedIndexChanged += new System.EventHandler(this.OnCmbQcGraphDrawTypeSelectedIndexChanged);
            // 
            // lblQcLevelContent
            // 
            this.lblQcLevelContent.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblQcLevelContent.AutoSize = true;
            this.lblQcLevelContent.Identifier = null;
            this.lblQcLevelContent.Image = null;
            this.lblQcLevelContent.Location = new System.Drawing.Point(3, 238);
            this.lblQcLevelContent.Name = "lblQcLevelContent";
            this.lblQcLevelContent.PageRepeatPrint = false;
            this.lblQcLevelContent.PrintId = null;
            this.lblQcLevelContent.Size = new System.Drawing.Size(0, 12);
            this.lblQcLevelContent.TabIndex = 16;
            this.lblQcLevelContent.UseMnemonic = false;
            // 
            // cmbChannel
            // 
            this.cmbChannel.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbChannel.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbChannel.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbChannel.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbChannel.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbChannel.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbChannel.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbChannel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmbChannel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbChannel.FormattingEnabled = true;
            this.cmbChannel.ItemHeight = 24;
            this.cmbChannel.Location = new System.Drawing.Point(144, 1);
            this.cmbChannel.Margin = new System.Windows.Forms.Padding(3, 1, 3, 0);
            this.cmbChannel.Name = "cmbChannel";
            this.cmbChannel.ReadOnly = false;
            this.cmbChannel.Size = new System.Drawing.Size(132, 30);
            this.cmbChannel.TabIndex = 3;
            this.cmbChannel.SelectedIndexChanged += new System.EventHandler(this.OnCmbChannelSelectedIndexChanged);
            // 
            // lblParam
            // 
            this.lblParam.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblParam.AutoSize = true;
            this.lblParam.Identifier = null;
            this.lblParam.Image = null;
            this.lblParam.Location = new System.Drawing.Point(98, 238);
            this.lblParam.Margin = new System.Windows.Forms.Padding(3, 0, 8, 0);
            this.lblParam.Name = "lblParam";
            this.lblParam.PageRepeatPrint = false;
            this.lblParam.PrintId = null;
            this.lblParam.Size = new System.Drawing.Size(35, 12);
            this.lblParam.TabIndex = 5;
            this.lblParam.Text = "#参数";
            this.lblParam.UseMnemonic = false;
            // 
            // cmbParam
            // 
            this.cmbParam.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbParam.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbParam.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbParam.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbParam.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbParam.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbParam.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbParam.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmbParam.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbParam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbParam.FormattingEnabled = true;
            this.cmbParam.ItemHeight = 24;
            this.cmbParam.Location = new System.Drawing.Point(144, 231);
            this.cmbParam.Name = "cmbParam";
            this.cmbParam.ReadOnly = false;
            this.cmbParam.Size = new System.Drawing.Size(132, 30);
            this.cmbParam.TabIndex = 6;
            this.cmbParam.SelectedIndexChanged += new System.EventHandler(this.OnCmbParamSelectedIndexChanged);
            // 
            // lblQcGraphDrawType
            // 
            this.lblQcGraphDrawType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblQcGraphDrawType.AutoSize = true;
            this.lblQcGraphDrawType.Identifier = null;
            this.lblQcGraphDrawType.Image = null;
            this.lblQcGraphDrawType.Location = new System.Drawing.Point(362, 238);
            this.lblQcGraphDrawType.Margin = new System.Windows.Forms.Padding(3, 0, 8, 0);
            this.lblQcGraphDrawType.Name = "lblQcGraphDrawType";
            this.lblQcGraphDrawType.PageRepeatPrint = false;
            this.lblQcGraphDrawType.PrintId = null;
            this.lblQcGraphDrawType.Size = new System.Drawing.Size(47, 12);
            this.lblQcGraphDrawType.TabIndex = 13;
            this.lblQcGraphDrawType.Text = "#质控点";
            this.lblQcGraphDrawType.UseMnemonic = false;
            // 
            // lblXmean
            // 
            this.lblXmean.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblXmean.AutoSize = true;
            this.lblXmean.Identifier = null;
            this.lblXmean.Image = null;
            this.lblXmean.Location = new System.Drawing.Point(638, 238);
            this.lblXmean.Margin = new System.Windows.Forms.Padding(3, 0, 8, 0);
            this.lblXmean.Name = "lblXmean";
            this.lblXmean.PageRepeatPrint = false;
            this.lblXmean.PrintId = null;
            this.lblXmean.Size = new System.Drawing.Size(47, 12);
            this.lblXmean.TabIndex = 19;
            this.lblXmean.Text = "#X-MEAN";
            this.lblXmean.UseMnemonic = false;
            // 
            // tbxXmean
            // 
            this.tbxXmean.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxXmean.AdvancedProperty.Minvalue = 0D;
            this.tbxXmean.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxXmean.Identifier = null;
            this.tbxXmean.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbxXmean.Location = new System.Drawing.Point(696, 233);
            this.tbxXmean.Name = "tbxXmean";
            this.tbxXmean.PageRepeatPrint = false;
            this.tbxXmean.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxXmean.PrintId = null;
            this.tbxXmean.Size = new System.Drawing.Size(132, 21);
            this.tbxXmean.TabIndex = 25;
            // 
            // tbxSd
            // 
            this.tbxSd.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxSd.AdvancedProperty.Minvalue = 0D;
            this.tbxSd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxSd.Identifier = null;
            this.tbxSd.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbxSd.Location = new System.Drawing.Point(972, 233);
            this.tbxSd.Name = "tbxSd";
            this.tbxSd.PageRepeatPrint = false;
            this.tbxSd.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxSd.PrintId = null;
            this.tbxSd.Size = new System.Drawing.Size(132, 21);
            this.tbxSd.TabIndex = 27;
            // 
            // lblSd
            // 
            this.lblSd.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSd.AutoSize = true;
            this.lblSd.Identifier = null;
            this.lblSd.Image = null;
            this.lblSd.Location = new System.Drawing.Point(938, 238);
            this.lblSd.Margin = new System.Windows.Forms.Padding(3, 0, 8, 0);
            this.lblSd.Name = "lblSd";
            this.lblSd.PageRepeatPrint = false;
            this.lblSd.PrintId = null;
            this.lblSd.Size = new System.Drawing.Size(23, 12);
            this.lblSd.TabIndex = 26;
            this.lblSd.Text = "#SD";
            this.lblSd.UseMnemonic = false;
            // 
            // lblValidDateContent
            // 
            this.lblValidDateContent.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblValidDateContent.AutoSize = true;
            this.lblValidDateContent.Identifier = null;
            this.lblValidDateContent.Image = null;
            this.lblValidDateContent.Location = new System.Drawing.Point(1248, 238);
            this.lblValidDateContent.Name = "lblValidDateContent";
            this.lblValidDateContent.PageRepeatPrint = false;
            this.lblValidDateContent.PrintId = null;
            this.lblValidDateContent.Size = new System.Drawing.Size(0, 12);
            this.lblValidDateContent.TabIndex = 23;
            this.lblValidDateContent.UseMnemonic = false;
            // 
            // btnComputeTarget
            // 
            this.btnComputeTarget.BackColor = System.Drawing.Color.Transparent;
            this.btnComputeTarget.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnComputeTarget.BackgroundImage")));
            this.btnComputeTarget.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnComputeTarget.ConstHeight = 34;
            this.btnComputeTarget.FlatAppearance.BorderSize = 0;
            this.btnComputeTarget.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnComputeTarget.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnComputeTarget.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnComputeTarget.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnComputeTarget.Image = null;
            this.btnComputeTarget.Location = new System.Drawing.Point(1110, 228);
            this.btnComputeTarget.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btnComputeTarget.Name = "btnComputeTarget";
            this.btnComputeTarget.Size = new System.Drawing.Size(132, 34);
            this.btnComputeTarget.TabIndex = 29;
            this.btnComputeTarget.Text = "#计算靶值";
            this.btnComputeTarget.UseVisualStyleBackColor = false;
            this.btnComputeTarget.Click += new System.EventHandler(this.OnBtnComputeTargetClick);
            // 
            // QCSinglePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTbl);
            this.Name = "QCSinglePanel";
            this.mainTbl.ResumeLayout(false);
            this.mainTbl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileDgv)).EndInit();
            this.gbxQcAnalyzeAndTips.ResumeLayout(false);
            this.tblAnalyzeAndTips.ResumeLayout(false);
            this.tblAnalyzeAndTips.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTbl;
        protected CallanexDGV fileDgv;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFileNo;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colLotNo;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colLevel;
        private DateTimePickerColumn colDate;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colSubType;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colQcMode;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colSampleID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOpearator;
        private Quavito.Hematology.PublicControls.MRLabel lblSelectChannel;
        private Quavito.Hematology.CustomControls.SingleQCCtrl singleQcCtrl;
        private Quavito.Hematology.PublicControls.MRGroupBox gbxQcAnalyzeAndTips;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel tblAnalyzeAndTips;
        private Quavito.Hematology.PublicControls.MRListBox listBoxAnalyzeText;
        private Quavito.Hematology.PublicControls.MRTextBox tbxTips;
        private Quavito.Hematology.PublicControls.MRLabel lblValidDateContent;
        private Quavito.Hematology.PublicControls.MRLabel lblSd;
        private Quavito.Hematology.PublicControls.MRTextBox tbxSd;
        private Quavito.Hematology.PublicControls.MRTextBox tbxXmean;
        private Quavito.Hematology.PublicControls.MRLabel lblXmean;
        private Quavito.Hematology.PublicControls.MRLabel lblQcGraphDrawType;
        private Quavito.Hematology.PublicControls.MRComboBox cmbParam;
        private Quavito.Hematology.PublicControls.MRLabel lblParam;
        private Quavito.Hematology.PublicControls.MRComboBox cmbChannel;
        private Quavito.Hematology.PublicControls.MRLabel lblQcLevelContent;
        private Quavito.Hematology.PublicControls.MRComboBox cmbQcGraphDrawType;
        private Quavito.Hematology.PublicControls.MRLabel lblLotContent;
        private Quavito.Hematology.PublicControls.MRButton btnComputeTarget;
    }
}
