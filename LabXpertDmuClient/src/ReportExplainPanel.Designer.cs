namespace LabXpertDmuClient
{
    partial class ReportExplainPanel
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportExplainPanel));
            this.mrTableLayoutPanel1 = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.dgvReportExplain = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.cbxInstrumentType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cbxCategory = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblInstrumentType = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnReDefault = new Quavito.Hematology.PublicControls.MRButton();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPrint = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colSeq = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDiagnosticHint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colExplainDog = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colExplainCat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colExplainOther = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mrTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReportExplain)).BeginInit();
            this.SuspendLayout();
            // 
            // mrTableLayoutPanel1
            // 
            this.mrTableLayoutPanel1.ColumnCount = 7;
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 186F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mrTableLayoutPanel1.Controls.Add(this.dgvReportExplain, 1, 2);
            this.mrTableLayoutPanel1.Controls.Add(this.cbxInstrumentType, 3, 1);
            this.mrTableLayoutPanel1.Controls.Add(this.cbxCategory, 2, 1);
            this.mrTableLayoutPanel1.Controls.Add(this.lblInstrumentType, 1, 1);
            this.mrTableLayoutPanel1.Controls.Add(this.btnReDefault, 5, 1);
            this.mrTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.mrTableLayoutPanel1.Name = "mrTableLayoutPanel1";
            this.mrTableLayoutPanel1.RowCount = 5;
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mrTableLayoutPanel1.Size = new System.Drawing.Size(992, 697);
            this.mrTableLayoutPanel1.TabIndex = 13;
            // 
            // dgvReportExplain
            // 
            this.dgvReportExplain.AllowUserToAddRows = false;
            this.dgvReportExplain.AllowUserToDeleteRows = false;
            this.dgvReportExplain.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvReportExplain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPrint,
            this.colSeq,
            this.colDiagnosticHint,
            this.colExplainDog,
            this.colExplainCat,
            this.colExplainOther});
            this.mrTableLayoutPanel1.SetColumnSpan(this.dgvReportExplain, 5);
            this.dgvReportExplain.CrossHeadText = null;
            this.dgvReportExplain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvReportExplain.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvReportExplain.Identifier = null;
            this.dgvReportExplain.Location = new System.Drawing.Point(23, 51);
            this.dgvReportExplain.MultiSelect = false;
            this.dgvReportExplain.Name = "dgvReportExplain";
            this.dgvReportExplain.PageRepeatPrint = false;
            this.dgvReportExplain.PrintId = null;
            this.dgvReportExplain.RowHeadersVisible = false;
            this.dgvReportExplain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvReportExplain.Size = new System.Drawing.Size(958, 615);
            this.dgvReportExplain.TabIndex = 18;
            this.dgvReportExplain.VirtualModeSortedColumn = null;
            this.dgvReportExplain.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // cbxInstrumentType
            // 
            this.cbxInstrumentType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxInstrumentType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxInstrumentType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxInstrumentType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxInstrumentType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxInstrumentType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxInstrumentType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxInstrumentType.BackColor = System.Drawing.SystemColors.Window;
            this.cbxInstrumentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxInstrumentType.FormattingEnabled = true;
            this.cbxInstrumentType.Location = new System.Drawing.Point(243, 11);
            this.cbxInstrumentType.Name = "cbxInstrumentType";
            this.cbxInstrumentType.ReadOnly = false;
            this.cbxInstrumentType.Size = new System.Drawing.Size(180, 20);
            this.cbxInstrumentType.TabIndex = 17;
            // 
            // cbxCategory
            // 
            this.cbxCategory.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cbxCategory.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cbxCategory.AdvancedProperty.DeselectOnFontChanged = true;
            this.cbxCategory.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cbxCategory.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cbxCategory.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cbxCategory.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cbxCategory.BackColor = System.Drawing.SystemColors.Window;
            this.cbxCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCategory.FormattingEnabled = true;
            this.cbxCategory.Location = new System.Drawing.Point(123, 11);
            this.cbxCategory.Name = "cbxCategory";
            this.cbxCategory.ReadOnly = false;
            this.cbxCategory.Size = new System.Drawing.Size(105, 20);
            this.cbxCategory.TabIndex = 16;
            // 
            // lblInstrumentType
            // 
            this.lblInstrumentType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblInstrumentType.AutoSize = true;
            this.lblInstrumentType.Identifier = null;
            this.lblInstrumentType.Image = null;
            this.lblInstrumentType.Location = new System.Drawing.Point(23, 22);
            this.lblInstrumentType.Name = "lblInstrumentType";
            this.lblInstrumentType.PageRepeatPrint = false;
            this.lblInstrumentType.PrintId = null;
            this.lblInstrumentType.Size = new System.Drawing.Size(35, 12);
            this.lblInstrumentType.TabIndex = 13;
            this.lblInstrumentType.Text = "#机型";
            this.lblInstrumentType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblInstrumentType.UseMnemonic = false;
            // 
            // btnReDefault
            // 
            this.btnReDefault.BackColor = System.Drawing.Color.Transparent;
            this.btnReDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnReDefault.BackgroundImage")));
            this.btnReDefault.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnReDefault.ConstHeight = 34;
            this.btnReDefault.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReDefault.Image = null;
            this.btnReDefault.Location = new System.Drawing.Point(787, 11);
            this.btnReDefault.Name = "btnReDefault";
            this.btnReDefault.Size = new System.Drawing.Size(194, 34);
            this.btnReDefault.TabIndex = 22;
            this.btnReDefault.Text = "#恢复默认临床意义";
            this.btnReDefault.UseVisualStyleBackColor = true;
            this.btnReDefault.Click += new System.EventHandler(this.btnReDefault_Click);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewCheckBoxColumn1.FillWeight = 20F;
            this.dataGridViewCheckBoxColumn1.HeaderText = "#是否打印";
            this.dataGridViewCheckBoxColumn1.MinimumWidth = 50;
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.FillWeight = 15F;
            this.dataGridViewTextBoxColumn1.HeaderText = "#序号";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 40;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.FillWeight = 50F;
            this.dataGridViewTextBoxColumn2.HeaderText = "#诊断提示";
            this.dataGridViewTextBoxColumn2.MinimumWidth = 75;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn3.FillWeight = 80F;
            this.dataGridViewTextBoxColumn3.HeaderText = "#临床意义-狗";
            this.dataGridViewTextBoxColumn3.MaxInputLength = 316;
            this.dataGridViewTextBoxColumn3.MinimumWidth = 150;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn4.FillWeight = 80F;
            this.dataGridViewTextBoxColumn4.HeaderText = "#临床意义-猫";
            this.dataGridViewTextBoxColumn4.MaxInputLength = 316;
            this.dataGridViewTextBoxColumn4.MinimumWidth = 150;
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn5.FillWeight = 80F;
            this.dataGridViewTextBoxColumn5.HeaderText = "#临床意义-其它动物";
            this.dataGridViewTextBoxColumn5.MaxInputLength = 316;
            this.dataGridViewTextBoxColumn5.MinimumWidth = 150;
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPrint
            // 
            this.colPrint.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colPrint.FillWeight = 80F;
            this.colPrint.HeaderText = "#是否打印";
            this.colPrint.MinimumWidth = 80;
            this.colPrint.Name = "colPrint";
            this.colPrint.Width = 80;
            // 
            // colSeq
            // 
            this.colSeq.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colSeq.FillWeight = 50F;
            this.colSeq.HeaderText = "#序号";
            this.colSeq.MinimumWidth = 50;
            this.colSeq.Name = "colSeq";
            this.colSeq.ReadOnly = true;
            this.colSeq.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSeq.Width = 50;
            // 
            // colDiagnosticHint
            // 
            this.colDiagnosticHint.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.colDiagnosticHint.FillWeight = 120F;
            this.colDiagnosticHint.HeaderText = "#诊断提示";
            this.colDiagnosticHint.MinimumWidth = 150;
            this.colDiagnosticHint.Name = "colDiagnosticHint";
            this.colDiagnosticHint.ReadOnly = true;
            this.colDiagnosticHint.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colDiagnosticHint.Width = 150;
            // 
            // colExplainDog
            // 
            this.colExplainDog.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colExplainDog.FillWeight = 160F;
            this.colExplainDog.HeaderText = "#临床意义-狗";
            this.colExplainDog.MaxInputLength = 316;
            this.colExplainDog.MinimumWidth = 250;
            this.colExplainDog.Name = "colExplainDog";
            this.colExplainDog.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colExplainCat
            // 
            this.colExplainCat.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colExplainCat.FillWeight = 160F;
            this.colExplainCat.HeaderText = "#临床意义-猫";
            this.colExplainCat.MaxInputLength = 316;
            this.colExplainCat.MinimumWidth = 250;
            this.colExplainCat.Name = "colExplainCat";
            this.colExplainCat.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colExplainOther
            // 
            this.colExplainOther.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colExplainOther.FillWeight = 160F;
            this.colExplainOther.HeaderText = "#临床意义-其它动物";
            this.colExplainOther.MaxInputLength = 316;
            this.colExplainOther.MinimumWidth = 250;
            this.colExplainOther.Name = "colExplainOther";
            this.colExplainOther.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ReportExplainPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mrTableLayoutPanel1);
            this.Name = "ReportExplainPanel";
            this.Size = new System.Drawing.Size(992, 697);
            this.mrTableLayoutPanel1.ResumeLayout(false);
            this.mrTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReportExplain)).EndInit();
            this.ResumeLayout(false);
        }

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mrTableLayoutPanel1;
        private Quavito.Hematology.PublicControls.MRLabel lblInstrumentType;
        private Quavito.Hematology.PublicControls.MRComboBox cbxCategory;
        private Quavito.Hematology.PublicControls.MRComboBox cbxInstrumentType;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvReportExplain;
        private Quavito.Hematology.PublicControls.MRButton btnReDefault;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colPrint;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSeq;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDiagnosticHint;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExplainDog;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExplainCat;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExplainOther;
    }
}
