namespace LabXpertDmuClient
{
    partial class ConsistencySetPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConsistencySetPanel));
            this.dgvSampleSet = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.btnDeleteSampleNo = new Quavito.Hematology.PublicControls.MRButton();
            this.btnAddSampleID = new Quavito.Hematology.PublicControls.MRButton();
            this.dgvParamRangeSet = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.dgvRackOrder = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.btnRackDelete = new Quavito.Hematology.PublicControls.MRButton();
            this.btnRackAdd = new Quavito.Hematology.PublicControls.MRButton();
            this.ConditionPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.panelParamRangeHeader = new Quavito.Hematology.PublicControls.MRPanel();
            this.lblInControlTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.panelSamleRackHeader = new Quavito.Hematology.PublicControls.MRPanel();
            this.lblRackConfigTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblSampleSetConfigTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnCopy = new Quavito.Hematology.PublicControls.MRButton();
            this.btnAdjustParams = new Quavito.Hematology.PublicControls.MRButton();
            this.lblConditionTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblGroupTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.consistencyGroupCtrl = new LabXpertDmuClient.ConsistencyGroupCtrl();
            this.GroupPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.colSampleID = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSampleAnalyzeMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colParamName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLowRange = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colUpperRange = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colOffsetValue = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colOffsetType = new Quavito.Hematology.PublicControls.MRDataGridViewComboBoxColumn();
            this.colOperate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRackID = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colRackAnalyzeMode = new Quavito.Hematology.PublicControls.MRDataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSampleSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvParamRangeSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRackOrder)).BeginInit();
            this.ConditionPanel.SuspendLayout();
            this.panelParamRangeHeader.SuspendLayout();
            this.panelSamleRackHeader.SuspendLayout();
            this.GroupPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvSampleSet
            // 
            this.dgvSampleSet.AllowUserToAddRows = false;
            this.dgvSampleSet.AllowUserToDeleteRows = false;
            this.dgvSampleSet.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgvSampleSet.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvSampleSet.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSampleID,
            this.colSampleAnalyzeMode});
            this.dgvSampleSet.CrossHeadText = null;
            this.dgvSampleSet.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvSampleSet.Identifier = null;
            this.dgvSampleSet.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.dgvSampleSet.Location = new System.Drawing.Point(49, 39);
            this.dgvSampleSet.MultiSelect = false;
            this.dgvSampleSet.Name = "dgvSampleSet";
            this.dgvSampleSet.PageRepeatPrint = false;
            this.dgvSampleSet.PrintId = null;
            this.dgvSampleSet.RowHeadersVisible = false;
            this.dgvSampleSet.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSampleSet.Size = new System.Drawing.Size(874, 253);
            this.dgvSampleSet.TabIndex = 1;
            this.dgvSampleSet.UnifyUI = false;
            this.dgvSampleSet.VirtualModeSortedColumn = null;
            this.dgvSampleSet.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // btnDeleteSampleNo
            // 
            this.btnDeleteSampleNo.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteSampleNo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteSampleNo.BackgroundImage")));
            this.btnDeleteSampleNo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDeleteSampleNo.ConstHeight = 34;
            this.btnDeleteSampleNo.FlatAppearance.BorderSize = 0;
            this.btnDeleteSampleNo.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteSampleNo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteSampleNo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteSampleNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteSampleNo.Image = null;
            this.btnDeleteSampleNo.Location = new System.Drawing.Point(768, 300);
            this.btnDeleteSampleNo.Name = "btnDeleteSampleNo";
            this.btnDeleteSampleNo.Size = new System.Drawing.Size(133, 34);
            this.btnDeleteSampleNo.TabIndex = 0;
            this.btnDeleteSampleNo.Text = "#删除";
            this.btnDeleteSampleNo.UseVisualStyleBackColor = false;
            this.btnDeleteSampleNo.Click += new System.EventHandler(this.OnBtnDeleteSampleNoClick);
            // 
            // btnAddSampleID
            // 
            this.btnAddSampleID.BackColor = System.Drawing.Color.Transparent;
            this.btnAddSampleID.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddSampleID.BackgroundImage")));
            this.btnAddSampleID.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAddSampleID.ConstHeight = 34;
            this.btnAddSampleID.FlatAppearance.BorderSize = 0;
            this.btnAddSampleID.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAddSampleID.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAddSampleID.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAddSampleID.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddSampleID.Image = null;
            this.btnAddSampleID.Location = new System.Drawing.Point(614, 300);
            this.btnAddSampleID.Name = "btnAddSampleID";
            this.btnAddSampleID.Size = new System.Drawing.Size(133, 34);
            this.btnAddSampleID.TabIndex = 0;
            this.btnAddSampleID.Text = "#新增";
            this.btnAddSampleID.UseVisualStyleBackColor = false;
            this.btnAddSampleID.Click += new System.EventHandler(this.OnBtnAddSampleNoClick);
            // 
            // dgvParamRangeSet
            // 
            this.dgvParamRangeSet.AllowUserToAddRows = false;
            this.dgvParamRangeSet.AllowUserToDeleteRows = false;
            this.dgvParamRangeSet.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgvParamRangeSet.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvParamRangeSet.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParamName,
            this.colLowRange,
            this.colUpperRange,
            this.colOffsetValue,
            this.colOffsetType,
            this.colOperate});
            this.dgvParamRangeSet.CrossHeadText = null;
            this.dgvParamRangeSet.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvParamRangeSet.Identifier = null;
            this.dgvParamRangeSet.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.dgvParamRangeSet.Location = new System.Drawing.Point(44, 405);
            this.dgvParamRangeSet.MultiSelect = false;
            this.dgvParamRangeSet.Name = "dgvParamRangeSet";
            this.dgvParamRangeSet.PageRepeatPrint = false;
            this.dgvParamRangeSet.PrintId = null;
            this.dgvParamRangeSet.RowHeadersVisible = false;
            this.dgvParamRangeSet.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvParamRangeSet.Size = new System.Drawing.Size(881, 328);
            this.dgvParamRangeSet.TabIndex = 1;
            this.dgvParamRangeSet.UnifyUI = false;
            this.dgvParamRangeSet.VirtualModeSortedColumn = null;
            this.dgvParamRangeSet.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colParamName
            // 
            this.colParamName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colParamName.HeaderText = "#参数";
            this.colParamName.MinimumWidth = 100;
            this.colParamName.Name = "colParamName";
            this.colParamName.ReadOnly = true;
            this.colParamName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colLowRange
            // 
            this.colLowRange.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colLowRange.AdvancedProperty.Maxvalue = 999999999D;
            this.colLowRange.AdvancedProperty.Minvalue = 0D;
            this.colLowRange.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colLowRange.HeaderText = "#下限";
            this.colLowRange.Name = "colLowRange";
            this.colLowRange.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colLowRange.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colUpperRange
            // 
            this.colUpperRange.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colUpperRange.AdvancedProperty.Maxvalue = 999999999D;
            this.colUpperRange.AdvancedProperty.Minvalue = 0D;
            this.colUpperRange.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colUpperRange.HeaderText = "#上限";
            this.colUpperRange.Name = "colUpperRange";
            this.colUpperRange.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colUpperRange.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOffsetValue
            // 
            this.colOffsetValue.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colOffsetValue.AdvancedProperty.Maxvalue = 999999999D;
            this.colOffsetValue.AdvancedProperty.Minvalue = 0D;
            this.colOffsetValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colOffsetValue.HeaderText = "#失控限";
            this.colOffsetValue.Name = "colOffsetValue";
            this.colOffsetValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colOffsetValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOffsetType
            // 
            this.colOffsetType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colOffsetType.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.colOffsetType.HeaderText = "#失控限类型";
            this.colOffsetType.Name = "colOffsetType";
            this.colOffsetType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colOffsetType.Width = 130;
            // 
            // colOperate
            // 
            this.colOperate.HeaderText = "#操作";
            this.colOperate.MinimumWidth = 150;
            this.colOperate.Name = "colOperate";
            this.colOperate.ReadOnly = true;
            this.colOperate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colOperate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colOperate.Width = 226;
            // 
            // dgvRackOrder
            // 
            this.dgvRackOrder.AllowUserToAddRows = false;
            this.dgvRackOrder.AllowUserToDeleteRows = false;
            this.dgvRackOrder.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgvRackOrder.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvRackOrder.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colRackID,
            this.colRackAnalyzeMode});
            this.dgvRackOrder.CrossHeadText = null;
            this.dgvRackOrder.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvRackOrder.Identifier = null;
            this.dgvRackOrder.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.dgvRackOrder.Location = new System.Drawing.Point(500, 41);
            this.dgvRackOrder.MultiSelect = false;
            this.dgvRackOrder.Name = "dgvRackOrder";
            this.dgvRackOrder.PageRepeatPrint = false;
            this.dgvRackOrder.PrintId = null;
            this.dgvRackOrder.RowHeadersVisible = false;
            this.dgvRackOrder.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRackOrder.Size = new System.Drawing.Size(423, 240);
            this.dgvRackOrder.TabIndex = 1;
            this.dgvRackOrder.UnifyUI = false;
            this.dgvRackOrder.VirtualModeSortedColumn = null;
            this.dgvRackOrder.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            this.dgvRackOrder.Visible = false;
            // 
            // btnRackDelete
            // 
            this.btnRackDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnRackDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRackDelete.BackgroundImage")));
            this.btnRackDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRackDelete.ConstHeight = 34;
            this.btnRackDelete.FlatAppearance.BorderSize = 0;
            this.btnRackDelete.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnRackDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRackDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRackDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRackDelete.Image = null;
            this.btnRackDelete.Location = new System.Drawing.Point(792, 298);
            this.btnRackDelete.Name = "btnRackDelete";
            this.btnRackDelete.Size = new System.Drawing.Size(135, 34);
            this.btnRackDelete.TabIndex = 0;
            this.btnRackDelete.Text = "#删除";
            this.btnRackDelete.UseVisualStyleBackColor = false;
            this.btnRackDelete.Visible = false;
            this.btnRackDelete.Click += new System.EventHandler(this.OnBtnRackDeleteClick);
            // 
            // btnRackAdd
            // 
            this.btnRackAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnRackAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRackAdd.BackgroundImage")));
            this.btnRackAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRackAdd.ConstHeight = 34;
            this.btnRackAdd.FlatAppearance.BorderSize = 0;
            this.btnRackAdd.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnRackAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRackAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRackAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRackAdd.Image = null;
            this.btnRackAdd.Location = new System.Drawing.Point(629, 298);
            this.btnRackAdd.Name = "btnRackAdd";
            this.btnRackAdd.Size = new System.Drawing.Size(140, 34);
            this.btnRackAdd.TabIndex = 0;
            this.btnRackAdd.Text = "#新增";
            this.btnRackAdd.UseVisualStyleBackColor = false;
            this.btnRackAdd.Visible = false;
            this.btnRackAdd.Click += new System.EventHandler(this.OnBtnRackAddClick);
            // 
            // ConditionPanel
            // 
            this.ConditionPanel.Controls.Add(this.panelParamRangeHeader);
            this.ConditionPanel.Controls.Add(this.panelSamleRackHeader);
            this.ConditionPanel.Controls.Add(this.btnCopy);
            this.ConditionPanel.Controls.Add(this.btnRackAdd);
            this.ConditionPanel.Controls.Add(this.dgvParamRangeSet);
            this.ConditionPanel.Controls.Add(this.btnAdjustParams);
            this.ConditionPanel.Controls.Add(this.btnRackDelete);
            this.ConditionPanel.Controls.Add(this.dgvRackOrder);
            this.ConditionPanel.Controls.Add(this.btnDeleteSampleNo);
            this.ConditionPanel.Controls.Add(this.dgvSampleSet);
            this.ConditionPanel.Controls.Add(this.btnAddSampleID);
            this.ConditionPanel.Location = new System.Drawing.Point(595, 43);
            this.ConditionPanel.Name = "ConditionPanel";
            this.ConditionPanel.Size = new System.Drawing.Size(975, 775);
            this.ConditionPanel.TabIndex = 1;
            // 
            // panelParamRangeHeader
            // 
            this.panelParamRangeHeader.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelParamRangeHeader.Controls.Add(this.lblInControlTitle);
            this.panelParamRangeHeader.Location = new System.Drawing.Point(0, 368);
            this.panelParamRangeHeader.Name = "panelParamRangeHeader";
            this.panelParamRangeHeader.Size = new System.Drawing.Size(975, 24);
            this.panelParamRangeHeader.TabIndex = 2;
            // 
            // lblInControlTitle
            // 
            this.lblInControlTitle.AutoSize = true;
            this.lblInControlTitle.ForeColor = System.Drawing.Color.Gray;
            this.lblInControlTitle.Identifier = null;
            this.lblInControlTitle.Image = null;
            this.lblInControlTitle.Location = new System.Drawing.Point(3, 4);
            this.lblInControlTitle.Name = "lblInControlTitle";
            this.lblInControlTitle.PageRepeatPrint = false;
            this.lblInControlTitle.PrintId = null;
            this.lblInControlTitle.Size = new System.Drawing.Size(59, 12);
            this.lblInControlTitle.TabIndex = 0;
            this.lblInControlTitle.Text = "#失控标准";
            this.lblInControlTitle.UseMnemonic = false;
            // 
            // panelSamleRackHeader
            // 
            this.panelSamleRackHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(241)))), ((int)(((byte)(247)))));
            this.panelSamleRackHeader.Controls.Add(this.lblRackConfigTitle);
            this.panelSamleRackHeader.Controls.Add(this.lblSampleSetConfigTitle);
            this.panelSamleRackHeader.Location = new System.Drawing.Point(0, 0);
            this.panelSamleRackHeader.Name = "panelSamleRackHeader";
            this.panelSamleRackHeader.Size = new System.Drawing.Size(975, 24);
            this.panelSamleRackHeader.TabIndex = 2;
            // 
            // lblRackConfigTitle
            // 
            this.lblRackConfigTitle.AutoSize = true;
            this.lblRackConfigTitle.ForeColor = System.Drawing.Color.Gray;
            this.lblRackConfigTitle.Identifier = null;
            this.lblRackConfigTitle.Image = null;
            this.lblRackConfigTitle.Location = new System.Drawing.Point(460, 4);
            this.lblRackConfigTitle.Name = "lblRackConfigTitle";
            this.lblRackConfigTitle.PageRepeatPrint = false;
            this.lblRackConfigTitle.PrintId = null;
            this.lblRackConfigTitle.Size = new System.Drawing.Size(59, 12);
            this.lblRackConfigTitle.TabIndex = 0;
            this.lblRackConfigTitle.Text = "#管架设置";
            this.lblRackConfigTitle.UseMnemonic = false;
            this.lblRackConfigTitle.Visible = false;
            // 
            // lblSampleSetConfigTitle
            // 
            this.lblSampleSetConfigTitle.AutoSize = true;
            this.lblSampleSetConfigTitle.ForeColor = System.Drawing.Color.Gray;
            this.lblSampleSetConfigTitle.Identifier = null;
            this.lblSampleSetConfigTitle.Image = null;
            this.lblSampleSetConfigTitle.Location = new System.Drawing.Point(4, 4);
            this.lblSampleSetConfigTitle.Name = "lblSampleSetConfigTitle";
            this.lblSampleSetConfigTitle.PageRepeatPrint = false;
            this.lblSampleSetConfigTitle.PrintId = null;
            this.lblSampleSetConfigTitle.Size = new System.Drawing.Size(59, 12);
            this.lblSampleSetConfigTitle.TabIndex = 0;
            this.lblSampleSetConfigTitle.Text = "#样本设置";
            this.lblSampleSetConfigTitle.UseMnemonic = false;
            // 
            // btnCopy
            // 
            this.btnCopy.BackColor = System.Drawing.Color.Transparent;
            this.btnCopy.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCopy.BackgroundImage")));
            this.btnCopy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCopy.ConstHeight = 34;
            this.btnCopy.FlatAppearance.BorderSize = 0;
            this.btnCopy.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCopy.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCopy.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopy.Image = null;
            this.btnCopy.Location = new System.Drawing.Point(629, 739);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(133, 34);
            this.btnCopy.TabIndex = 0;
            this.btnCopy.Text = "#复制";
            this.btnCopy.UseVisualStyleBackColor = false;
            this.btnCopy.Visible = false;
            this.btnCopy.Click += new System.EventHandler(this.OnBtnCopyClick);
            // 
            // btnAdjustParams
            // 
            this.btnAdjustParams.BackColor = System.Drawing.Color.Transparent;
            this.btnAdjustParams.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAdjustParams.BackgroundImage")));
            this.btnAdjustParams.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAdjustParams.ConstHeight = 34;
            this.btnAdjustParams.FlatAppearance.BorderSize = 0;
            this.btnAdjustParams.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAdjustParams.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAdjustParams.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAdjustParams.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdjustParams.Image = null;
            this.btnAdjustParams.Location = new System.Drawing.Point(792, 739);
            this.btnAdjustParams.Name = "btnAdjustParams";
            this.btnAdjustParams.Size = new System.Drawing.Size(133, 34);
            this.btnAdjustParams.TabIndex = 0;
            this.btnAdjustParams.Text = "#参数设置";
            this.btnAdjustParams.UseVisualStyleBackColor = false;
            this.btnAdjustParams.Click += new System.EventHandler(this.OnBtnAdjustParamsClick);
            // 
            // lblConditionTitle
            // 
            this.lblConditionTitle.AutoSize = true;
            this.lblConditionTitle.Identifier = null;
            this.lblConditionTitle.Image = null;
            this.lblConditionTitle.Location = new System.Drawing.Point(588, 16);
            this.lblConditionTitle.Name = "lblConditionTitle";
            this.lblConditionTitle.PageRepeatPrint = false;
            this.lblConditionTitle.PrintId = null;
            this.lblConditionTitle.Size = new System.Drawing.Size(59, 12);
            this.lblConditionTitle.TabIndex = 2;
            this.lblConditionTitle.Text = "#分组设置";
            this.lblConditionTitle.UseMnemonic = false;
            // 
            // lblGroupTitle
            // 
            this.lblGroupTitle.AutoSize = true;
            this.lblGroupTitle.Identifier = null;
            this.lblGroupTitle.Image = null;
            this.lblGroupTitle.Location = new System.Drawing.Point(18, 16);
            this.lblGroupTitle.Name = "lblGroupTitle";
            this.lblGroupTitle.PageRepeatPrint = false;
            this.lblGroupTitle.PrintId = null;
            this.lblGroupTitle.Size = new System.Drawing.Size(35, 12);
            this.lblGroupTitle.TabIndex = 2;
            this.lblGroupTitle.Text = "#分组";
            this.lblGroupTitle.UseMnemonic = false;
            // 
            // consistencyGroupCtrl
            // 
            this.consistencyGroupCtrl.AllowEdit = false;
            this.consistencyGroupCtrl.CurrentGroup = null;
            this.consistencyGroupCtrl.Location = new System.Drawing.Point(8, 5);
            this.consistencyGroupCtrl.Name = "consistencyGroupCtrl";
            this.consistencyGroupCtrl.Size = new System.Drawing.Size(541, 778);
            this.consistencyGroupCtrl.TabIndex = 3;
            // 
            // GroupPanel
            // 
            this.GroupPanel.Controls.Add(this.consistencyGroupCtrl);
            this.GroupPanel.Location = new System.Drawing.Point(16, 36);
            this.GroupPanel.Name = "GroupPanel";
            this.GroupPanel.Size = new System.Drawing.Size(557, 790);
            this.GroupPanel.TabIndex = 3;
            // 
            // colSampleID
            //
            this.colSampleID.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitAlphaOnly;
            this.colSampleID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSampleID.HeaderText = "#样本编号";
            this.colSampleID.MaxInputLength = 25;
            this.colSampleID.MinimumWidth = 200;
            this.colSampleID.Name = "colSampleID";
            this.colSampleID.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSampleID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSampleAnalyzeMode
            // 
            this.colSampleAnalyzeMode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSampleAnalyzeMode.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colSampleAnalyzeMode.HeaderText = "#模式";
            this.colSampleAnalyzeMode.Name = "colSampleAnalyzeMode";
            this.colSampleAnalyzeMode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colRackID
            //
            this.colRackID.AdvancedProperty.DecimalDigits = 0;
            this.colRackID.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colRackID.AdvancedProperty.Maxvalue = 9999D;
            this.colRackID.AdvancedProperty.Minvalue = 0D;
            this.colRackID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colRackID.HeaderText = "#管架号";
            this.colRackID.MaxInputLength = 25;
            this.colRackID.MinimumWidth = 200;
            this.colRackID.Name = "colRackID";
            this.colRackID.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colRackID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colRackAnalyzeMode
            // 
            this.colRackAnalyzeMode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colRackAnalyzeMode.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colRackAnalyzeMode.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.colRackAnalyzeMode.HeaderText = "#模式";
            this.colRackAnalyzeMode.Name = "colRackAnalyzeMode";
            this.colRackAnalyzeMode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // ConsistencySetPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.GroupPanel);
            this.Controls.Add(this.lblGroupTitle);
            this.Controls.Add(this.lblConditionTitle);
            this.Controls.Add(this.ConditionPanel);
            this.Name = "ConsistencySetPanel";
            this.Size = new System.Drawing.Size(1586, 849);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSampleSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvParamRangeSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRackOrder)).EndInit();
            this.ConditionPanel.ResumeLayout(false);
            this.panelParamRangeHeader.ResumeLayout(false);
            this.panelParamRangeHeader.PerformLayout();
            this.panelSamleRackHeader.ResumeLayout(false);
            this.panelSamleRackHeader.PerformLayout();
            this.GroupPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRDataGridView dgvSampleSet;
        private Quavito.Hematology.PublicControls.MRButton btnDeleteSampleNo;
        private Quavito.Hematology.PublicControls.MRButton btnAddSampleID;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvParamRangeSet;
        private System.Windows.Forms.DataGridViewTextBoxColumn analyzeMode;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvRackOrder;
        private Quavito.Hematology.PublicControls.MRButton btnRackDelete;
        private Quavito.Hematology.PublicControls.MRButton btnRackAdd;
        private Quavito.Hematology.PublicControls.MRPanel ConditionPanel;
        private Quavito.Hematology.PublicControls.MRButton btnCopy;
        private Quavito.Hematology.PublicControls.MRButton btnAdjustParams;
        private Quavito.Hematology.PublicControls.MRPanel panelSamleRackHeader;
        private Quavito.Hematology.PublicControls.MRLabel lblRackConfigTitle;
        private Quavito.Hematology.PublicControls.MRLabel lblSampleSetConfigTitle;
        private Quavito.Hematology.PublicControls.MRPanel panelParamRangeHeader;
        private Quavito.Hematology.PublicControls.MRLabel lblInControlTitle;
        private Quavito.Hematology.PublicControls.MRLabel lblConditionTitle;
        private Quavito.Hematology.PublicControls.MRLabel lblGroupTitle;
        private ConsistencyGroupCtrl consistencyGroupCtrl;
        private Quavito.Hematology.PublicControls.MRPanel GroupPanel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParamName;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colLowRange;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colUpperRange;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colOffsetValue;
        private Quavito.Hematology.PublicControls.MRDataGridViewComboBoxColumn colOffsetType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOperate;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colSampleID;
        private System.Windows.Forms.DataGridViewComboBoxColumn colSampleAnalyzeMode;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colRackID;
        private Quavito.Hematology.PublicControls.MRDataGridViewComboBoxColumn colRackAnalyzeMode;
    }
}
