namespace LabXpertDmuClient
{
    partial class CellaVisionScanResultPanel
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mainTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.tcParamResult = new Quavito.Hematology.CustomControls.TitleContainer();
            this.resultTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.otherTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.tcOther = new Quavito.Hematology.CustomControls.TitleContainer();
            this.dgvResult = new LabXpertDmuClient.SetupDataGridView();
            this.colParam = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colResult = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colResultUnit = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.dgvRedCell = new LabXpertDmuClient.ResultDataGridView();
            this.colRedCell = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRedCellCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvWhiteCell = new LabXpertDmuClient.ResultDataGridView();
            this.colWhiteCell = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colWhiteCellCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colWhiteCellPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvNotClassedWhiteCell = new LabXpertDmuClient.ResultDataGridView();
            this.colNotClassed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNotClassedCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNotClassedPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvNonWhiteCell = new LabXpertDmuClient.ResultDataGridView();
            this.colNonWhiteCell = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNonWhiteCellCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNonWhiteCellPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvPltCell = new LabXpertDmuClient.ResultDataGridView();
            this.colPlt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPltResult = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tlOther = new LabXpertDmuClient.TitleLabel();
            this.expandBoxRemark = new LabXpertDmuClient.ExpandBox();
            this.expandBoxFlag = new LabXpertDmuClient.ExpandBox();
            this.mainTableLayout.SuspendLayout();
            this.tcParamResult.SuspendLayout();
            this.resultTableLayout.SuspendLayout();
            this.otherTableLayout.SuspendLayout();
            this.tcOther.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRedCell)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWhiteCell)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNotClassedWhiteCell)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNonWhiteCell)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPltCell)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayout
            // 
            this.mainTableLayout.ColumnCount = 5;
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 240F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.Controls.Add(this.tcParamResult, 1, 1);
            this.mainTableLayout.Controls.Add(this.resultTableLayout, 3, 0);
            this.mainTableLayout.Controls.Add(this.expandBoxFlag, 1, 3);
            this.mainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayout.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mainTableLayout.Name = "mainTableLayout";
            this.mainTableLayout.RowCount = 5;
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 246F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.Size = new System.Drawing.Size(1410, 884);
            this.mainTableLayout.TabIndex = 0;
            // 
            // tcParamResult
            // 
            this.tcParamResult.BackColor = System.Drawing.Color.White;
            this.tcParamResult.Controls.Add(this.dgvResult);
            this.tcParamResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcParamResult.Location = new System.Drawing.Point(8, 8);
            this.tcParamResult.Margin = new System.Windows.Forms.Padding(0);
            this.tcParamResult.Name = "tcParamResult";
            this.tcParamResult.Size = new System.Drawing.Size(240, 614);
            this.tcParamResult.TabIndex = 3;
            this.tcParamResult.Title = "#参数结果";
            // 
            // resultTableLayout
            // 
            this.resultTableLayout.ColumnCount = 5;
            this.resultTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 400F));
            this.resultTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.resultTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 310F));
            this.resultTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.resultTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.resultTableLayout.Controls.Add(this.dgvRedCell, 2, 1);
            this.resultTableLayout.Controls.Add(this.dgvWhiteCell, 0, 1);
            this.resultTableLayout.Controls.Add(this.dgvNotClassedWhiteCell, 0, 4);
            this.resultTableLayout.Controls.Add(this.dgvNonWhiteCell, 0, 3);
            this.resultTableLayout.Controls.Add(this.otherTableLayout, 4, 0);
            this.resultTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.resultTableLayout.Location = new System.Drawing.Point(256, 0);
            this.resultTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.resultTableLayout.Name = "resultTableLayout";
            this.resultTableLayout.RowCount = 6;
            this.mainTableLayout.SetRowSpan(this.resultTableLayout, 5);
            this.resultTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.resultTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.resultTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.resultTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 216F));
            this.resultTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.resultTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.resultTableLayout.Size = new System.Drawing.Size(1146, 884);
            this.resultTableLayout.TabIndex = 0;
            // 
            // otherTableLayout
            // 
            this.otherTableLayout.ColumnCount = 1;
            this.otherTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.otherTableLayout.Controls.Add(this.dgvPltCell, 0, 1);
            this.otherTableLayout.Controls.Add(this.tcOther, 0, 3);
            this.otherTableLayout.Controls.Add(this.expandBoxRemark, 0, 5);
            this.otherTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.otherTableLayout.Location = new System.Drawing.Point(726, 0);
            this.otherTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.otherTableLayout.Name = "otherTableLayout";
            this.otherTableLayout.RowCount = 6;
            this.resultTableLayout.SetRowSpan(this.otherTableLayout, 5);
            this.otherTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.otherTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.otherTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.otherTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.otherTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.otherTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.otherTableLayout.Size = new System.Drawing.Size(420, 876);
            this.otherTableLayout.TabIndex = 7;
            // 
            // tcOther
            // 
            this.tcOther.BackColor = System.Drawing.Color.White;
            this.tcOther.Controls.Add(this.tlOther);
            this.tcOther.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcOther.Location = new System.Drawing.Point(0, 176);
            this.tcOther.Margin = new System.Windows.Forms.Padding(0);
            this.tcOther.Name = "tcOther";
            this.tcOther.Size = new System.Drawing.Size(420, 200);
            this.tcOther.TabIndex = 6;
            this.tcOther.Title = "#其他";
            // 
            // dgvResult
            // 
            this.dgvResult.AllowUserToAddRows = false;
            this.dgvResult.AllowUserToDeleteRows = false;
            this.dgvResult.AllowUserToResizeColumns = false;
            this.dgvResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvResult.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvResult.BackgroundColor = System.Drawing.Color.White;
            this.dgvResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvResult.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvResult.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvResult.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvResult.ColumnHeadersVisible = false;
            this.dgvResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParam,
            this.colResult,
            this.colResultUnit});
            this.dgvResult.CrossHeadText = null;
            this.dgvResult.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvResult.Identifier = null;
            this.dgvResult.Location = new System.Drawing.Point(6, 29);
            this.dgvResult.Margin = new System.Windows.Forms.Padding(0);
            this.dgvResult.MultiSelect = false;
            this.dgvResult.Name = "dgvResult";
            this.dgvResult.PageRepeatPrint = false;
            this.dgvResult.PrintId = null;
            this.dgvResult.ReadOnly = true;
            this.dgvResult.RowHeadersVisible = false;
            this.dgvResult.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            this.dgvResult.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvResult.Size = new System.Drawing.Size(228, 579);
            this.dgvResult.TabIndex = 4;
            this.dgvResult.UnifyUI = false;
            this.dgvResult.VirtualModeSortedColumn = null;
            this.dgvResult.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colParam
            // 
            this.colParam.AdvancedProperty.AllowInputChars = new char[0];
            this.colParam.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            this.colParam.DefaultCellStyle = dataGridViewCellStyle3;
            this.colParam.FillWeight = 89.0863F;
            this.colParam.HeaderText = "#参数名称";
            this.colParam.Name = "colParam";
            this.colParam.ReadOnly = true;
            this.colParam.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colResult
            // 
            this.colResult.AdvancedProperty.AllowInputChars = new char[0];
            this.colResult.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.White;
            this.colResult.DefaultCellStyle = dataGridViewCellStyle4;
            this.colResult.FillWeight = 121.8274F;
            this.colResult.HeaderText = "#结果";
            this.colResult.Name = "colResult";
            this.colResult.ReadOnly = true;
            this.colResult.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colResult.Width = 76;
            // 
            // colResultUnit
            // 
            this.colResultUnit.AdvancedProperty.AllowInputChars = new char[0];
            this.colResultUnit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colResultUnit.FillWeight = 89.0863F;
            this.colResultUnit.HeaderText = "#单位";
            this.colResultUnit.Name = "colResultUnit";
            this.colResultUnit.ReadOnly = true;
            this.colResultUnit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colResultUnit.Width = 80;
            // 
            // dgvRedCell
            // 
            this.dgvRedCell.AllowUserToAddRows = false;
            this.dgvRedCell.AllowUserToDeleteRows = false;
            this.dgvRedCell.AllowUserToResizeRows = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgvRedCell.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvRedCell.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgvRedCell.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvRedCell.ColumnHeadersHeight = 25;
            this.dgvRedCell.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvRedCell.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colRedCell,
            this.colRedCellCount});
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRedCell.DefaultCellStyle = dataGridViewCellStyle6;
            this.dgvRedCell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRedCell.EnableHeadersVisualStyles = false;
            this.dgvRedCell.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvRedCell.Location = new System.Drawing.Point(408, 8);
            this.dgvRedCell.Margin = new System.Windows.Forms.Padding(0);
            this.dgvRedCell.Name = "dgvRedCell";
            this.dgvRedCell.ReadOnly = true;
            this.dgvRedCell.RowHeadersVisible = false;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            this.dgvRedCell.RowsDefaultCellStyle = dataGridViewCellStyle7;
            this.resultTableLayout.SetRowSpan(this.dgvRedCell, 4);
            this.dgvRedCell.Size = new System.Drawing.Size(310, 868);
            this.dgvRedCell.TabIndex = 16;
            this.dgvRedCell.Paint += new System.Windows.Forms.PaintEventHandler(this.OnDgvPaint);
            // 
            // colRedCell
            // 
            this.colRedCell.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colRedCell.HeaderText = "#红细胞";
            this.colRedCell.Name = "colRedCell";
            this.colRedCell.ReadOnly = true;
            this.colRedCell.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colRedCellCount
            // 
            this.colRedCellCount.HeaderText = "";
            this.colRedCellCount.Name = "colRedCellCount";
            this.colRedCellCount.ReadOnly = true;
            this.colRedCellCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colRedCellCount.Width = 110;
            // 
            // dgvWhiteCell
            // 
            this.dgvWhiteCell.AllowUserToAddRows = false;
            this.dgvWhiteCell.AllowUserToDeleteRows = false;
            this.dgvWhiteCell.AllowUserToResizeRows = false;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgvWhiteCell.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle8;
            this.dgvWhiteCell.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgvWhiteCell.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvWhiteCell.ColumnHeadersHeight = 25;
            this.dgvWhiteCell.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvWhiteCell.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colWhiteCell,
            this.colWhiteCellCount,
            this.colWhiteCellPercent});
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvWhiteCell.DefaultCellStyle = dataGridViewCellStyle9;
            this.dgvWhiteCell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvWhiteCell.EnableHeadersVisualStyles = false;
            this.dgvWhiteCell.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvWhiteCell.Location = new System.Drawing.Point(0, 8);
            this.dgvWhiteCell.Margin = new System.Windows.Forms.Padding(0);
            this.dgvWhiteCell.Name = "dgvWhiteCell";
            this.dgvWhiteCell.ReadOnly = true;
            this.dgvWhiteCell.RowHeadersVisible = false;
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            this.dgvWhiteCell.RowsDefaultCellStyle = dataGridViewCellStyle10;
            this.dgvWhiteCell.Size = new System.Drawing.Size(400, 614);
            this.dgvWhiteCell.TabIndex = 15;
            this.dgvWhiteCell.Paint += new System.Windows.Forms.PaintEventHandler(this.OnDgvPaint);
            // 
            // colWhiteCell
            // 
            this.colWhiteCell.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colWhiteCell.HeaderText = "#白细胞";
            this.colWhiteCell.Name = "colWhiteCell";
            this.colWhiteCell.ReadOnly = true;
            this.colWhiteCell.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colWhiteCellCount
            // 
            this.colWhiteCellCount.HeaderText = "#计数";
            this.colWhiteCellCount.Name = "colWhiteCellCount";
            this.colWhiteCellCount.ReadOnly = true;
            this.colWhiteCellCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colWhiteCellCount.Width = 90;
            // 
            // colWhiteCellPercent
            // 
            this.colWhiteCellPercent.HeaderText = "#%";
            this.colWhiteCellPercent.Name = "colWhiteCellPercent";
            this.colWhiteCellPercent.ReadOnly = true;
            this.colWhiteCellPercent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colWhiteCellPercent.Width = 90;
            // 
            // dgvNotClassedWhiteCell
            // 
            this.dgvNotClassedWhiteCell.AllowUserToAddRows = false;
            this.dgvNotClassedWhiteCell.AllowUserToDeleteRows = false;
            this.dgvNotClassedWhiteCell.AllowUserToResizeRows = false;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgvNotClassedWhiteCell.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle11;
            this.dgvNotClassedWhiteCell.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgvNotClassedWhiteCell.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvNotClassedWhiteCell.ColumnHeadersHeight = 25;
            this.dgvNotClassedWhiteCell.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvNotClassedWhiteCell.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNotClassed,
            this.colNotClassedCount,
            this.colNotClassedPercent});
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvNotClassedWhiteCell.DefaultCellStyle = dataGridViewCellStyle12;
            this.dgvNotClassedWhiteCell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvNotClassedWhiteCell.EnableHeadersVisualStyles = false;
            this.dgvNotClassedWhiteCell.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvNotClassedWhiteCell.Location = new System.Drawing.Point(0, 849);
            this.dgvNotClassedWhiteCell.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.dgvNotClassedWhiteCell.Name = "dgvNotClassedWhiteCell";
            this.dgvNotClassedWhiteCell.ReadOnly = true;
            this.dgvNotClassedWhiteCell.RowHeadersVisible = false;
            dataGridViewCellStyle13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            this.dgvNotClassedWhiteCell.RowsDefaultCellStyle = dataGridViewCellStyle13;
            this.dgvNotClassedWhiteCell.Size = new System.Drawing.Size(400, 27);
            this.dgvNotClassedWhiteCell.TabIndex = 14;
            // 
            // colNotClassed
            // 
            this.colNotClassed.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colNotClassed.HeaderText = "#未分类白细胞";
            this.colNotClassed.Name = "colNotClassed";
            this.colNotClassed.ReadOnly = true;
            this.colNotClassed.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colNotClassedCount
            // 
            this.colNotClassedCount.HeaderText = "#-";
            this.colNotClassedCount.Name = "colNotClassedCount";
            this.colNotClassedCount.ReadOnly = true;
            this.colNotClassedCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colNotClassedCount.Width = 90;
            // 
            // colNotClassedPercent
            // 
            this.colNotClassedPercent.HeaderText = "#-";
            this.colNotClassedPercent.Name = "colNotClassedPercent";
            this.colNotClassedPercent.ReadOnly = true;
            this.colNotClassedPercent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colNotClassedPercent.Width = 90;
            // 
            // dgvNonWhiteCell
            // 
            this.dgvNonWhiteCell.AllowUserToAddRows = false;
            this.dgvNonWhiteCell.AllowUserToDeleteRows = false;
            this.dgvNonWhiteCell.AllowUserToResizeRows = false;
            dataGridViewCellStyle14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgvNonWhiteCell.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle14;
            this.dgvNonWhiteCell.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgvNonWhiteCell.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvNonWhiteCell.ColumnHeadersHeight = 25;
            this.dgvNonWhiteCell.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvNonWhiteCell.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNonWhiteCell,
            this.colNonWhiteCellCount,
            this.colNonWhiteCellPercent});
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle15.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle15.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvNonWhiteCell.DefaultCellStyle = dataGridViewCellStyle15;
            this.dgvNonWhiteCell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvNonWhiteCell.EnableHeadersVisualStyles = false;
            this.dgvNonWhiteCell.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvNonWhiteCell.Location = new System.Drawing.Point(0, 630);
            this.dgvNonWhiteCell.Margin = new System.Windows.Forms.Padding(0);
            this.dgvNonWhiteCell.Name = "dgvNonWhiteCell";
            this.dgvNonWhiteCell.ReadOnly = true;
            this.dgvNonWhiteCell.RowHeadersVisible = false;
            dataGridViewCellStyle16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            this.dgvNonWhiteCell.RowsDefaultCellStyle = dataGridViewCellStyle16;
            this.dgvNonWhiteCell.Size = new System.Drawing.Size(400, 216);
            this.dgvNonWhiteCell.TabIndex = 13;
            this.dgvNonWhiteCell.Paint += new System.Windows.Forms.PaintEventHandler(this.OnDgvPaint);
            // 
            // colNonWhiteCell
            // 
            this.colNonWhiteCell.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colNonWhiteCell.HeaderText = "#非白细胞";
            this.colNonWhiteCell.Name = "colNonWhiteCell";
            this.colNonWhiteCell.ReadOnly = true;
            this.colNonWhiteCell.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colNonWhiteCellCount
            // 
            this.colNonWhiteCellCount.HeaderText = "#计数";
            this.colNonWhiteCellCount.Name = "colNonWhiteCellCount";
            this.colNonWhiteCellCount.ReadOnly = true;
            this.colNonWhiteCellCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colNonWhiteCellCount.Width = 90;
            // 
            // colNonWhiteCellPercent
            // 
            this.colNonWhiteCellPercent.HeaderText = "#%";
            this.colNonWhiteCellPercent.Name = "colNonWhiteCellPercent";
            this.colNonWhiteCellPercent.ReadOnly = true;
            this.colNonWhiteCellPercent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colNonWhiteCellPercent.Width = 90;
            // 
            // dgvPltCell
            // 
            this.dgvPltCell.AllowUserToAddRows = false;
            this.dgvPltCell.AllowUserToDeleteRows = false;
            this.dgvPltCell.AllowUserToResizeRows = false;
            dataGridViewCellStyle17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgvPltCell.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle17;
            this.dgvPltCell.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgvPltCell.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvPltCell.ColumnHeadersHeight = 25;
            this.dgvPltCell.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvPltCell.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPlt,
            this.colPltResult});
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPltCell.DefaultCellStyle = dataGridViewCellStyle18;
            this.dgvPltCell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPltCell.EnableHeadersVisualStyles = false;
            this.dgvPltCell.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvPltCell.Location = new System.Drawing.Point(0, 8);
            this.dgvPltCell.Margin = new System.Windows.Forms.Padding(0);
            this.dgvPltCell.Name = "dgvPltCell";
            this.dgvPltCell.ReadOnly = true;
            this.dgvPltCell.RowHeadersVisible = false;
            dataGridViewCellStyle19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            this.dgvPltCell.RowsDefaultCellStyle = dataGridViewCellStyle19;
            this.dgvPltCell.Size = new System.Drawing.Size(420, 160);
            this.dgvPltCell.TabIndex = 17;
            this.dgvPltCell.Paint += new System.Windows.Forms.PaintEventHandler(this.OnDgvPaint);
            // 
            // colPlt
            // 
            this.colPlt.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colPlt.HeaderText = "#血小板";
            this.colPlt.Name = "colPlt";
            this.colPlt.ReadOnly = true;
            this.colPlt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPltResult
            // 
            this.colPltResult.HeaderText = "";
            this.colPltResult.Name = "colPltResult";
            this.colPltResult.ReadOnly = true;
            this.colPltResult.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colPltResult.Width = 120;
            // 
            // tlOther
            // 
            this.tlOther.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tlOther.BackColor = System.Drawing.Color.White;
            this.tlOther.Identifier = null;
            this.tlOther.Image = null;
            this.tlOther.Location = new System.Drawing.Point(1, 26);
            this.tlOther.Name = "tlOther";
            this.tlOther.Padding = new System.Windows.Forms.Padding(5, 10, 5, 5);
            this.tlOther.PageRepeatPrint = false;
            this.tlOther.PrintId = null;
            this.tlOther.Size = new System.Drawing.Size(408, 170);
            this.tlOther.TabIndex = 0;
            this.tlOther.Text = "titleLabel2";
            this.tlOther.UseMnemonic = false;
            // 
            // expandBoxRemark
            // 
            this.expandBoxRemark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expandBoxRemark.IsShowEdit = false;
            this.expandBoxRemark.Location = new System.Drawing.Point(0, 384);
            this.expandBoxRemark.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxRemark.Msg = null;
            this.expandBoxRemark.Name = "expandBoxRemark";
            this.expandBoxRemark.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxRemark.Size = new System.Drawing.Size(420, 492);
            this.expandBoxRemark.TabIndex = 5;
            this.expandBoxRemark.Title = "#备注";
            // 
            // expandBoxFlag
            // 
            this.expandBoxFlag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expandBoxFlag.IsShowEdit = false;
            this.expandBoxFlag.Location = new System.Drawing.Point(8, 630);
            this.expandBoxFlag.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxFlag.Msg = null;
            this.expandBoxFlag.Name = "expandBoxFlag";
            this.expandBoxFlag.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxFlag.Size = new System.Drawing.Size(240, 246);
            this.expandBoxFlag.TabIndex = 2;
            this.expandBoxFlag.Title = "#Flag";
            // 
            // CellaVisionScanResultPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayout);
            this.Name = "CellaVisionScanResultPanel";
            this.Size = new System.Drawing.Size(1410, 884);
            this.mainTableLayout.ResumeLayout(false);
            this.tcParamResult.ResumeLayout(false);
            this.resultTableLayout.ResumeLayout(false);
            this.otherTableLayout.ResumeLayout(false);
            this.tcOther.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRedCell)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWhiteCell)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNotClassedWhiteCell)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNonWhiteCell)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPltCell)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTableLayout;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel resultTableLayout;
        private ExpandBox expandBoxFlag;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel otherTableLayout;
        private ExpandBox expandBoxRemark;
        private Quavito.Hematology.CustomControls.TitleContainer tcOther;
        private TitleLabel tlOther;
        private ResultDataGridView dgvNonWhiteCell;
        private ResultDataGridView dgvNotClassedWhiteCell;
        private ResultDataGridView dgvWhiteCell;
        private ResultDataGridView dgvRedCell;
        private Quavito.Hematology.CustomControls.TitleContainer tcParamResult;
        private SetupDataGridView dgvResult;
        private ResultDataGridView dgvPltCell;
        private System.Windows.Forms.DataGridViewTextBoxColumn colWhiteCell;
        private System.Windows.Forms.DataGridViewTextBoxColumn colWhiteCellCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colWhiteCellPercent;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNonWhiteCell;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNonWhiteCellCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNonWhiteCellPercent;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPlt;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPltResult;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRedCell;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRedCellCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNotClassed;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNotClassedCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNotClassedPercent;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colParam;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colResult;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colResultUnit;
    }
}
