namespace LabXpertDmuClient
{
    public partial class CollectionSelectionControl : Quavito.Hematology.PublicControls.MRUserControl
    {
        private System.ComponentModel.IContainer components;
        private Quavito.Hematology.PublicControls.MRLabel lblAlternatives;
        private Quavito.Hematology.PublicControls.MRLabel lblSelected;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvAlternatives;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAlternativeItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSelectedItem;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mrtblLayoutMain;
        private Quavito.Hematology.PublicControls.MRPanel pnlButtons;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAlternatives = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblSelected = new Quavito.Hematology.PublicControls.MRLabel();
            this.dgvAlternatives = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.colAlternativeItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvSelected = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.colSelectedItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mrtblLayoutMain = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.pnlButtons = new Quavito.Hematology.PublicControls.MRPanel();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAlternatives)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelected)).BeginInit();
            this.mrtblLayoutMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblAlternatives
            // 
            this.lblAlternatives.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblAlternatives.AutoSize = true;
            this.lblAlternatives.Identifier = null;
            this.lblAlternatives.Image = null;
            this.lblAlternatives.Location = new System.Drawing.Point(84, 11);
            this.lblAlternatives.Name = "lblAlternatives";
            this.lblAlternatives.PageRepeatPrint = false;
            this.lblAlternatives.PrintId = null;
            this.lblAlternatives.Size = new System.Drawing.Size(47, 12);
            this.lblAlternatives.TabIndex = 0;
            this.lblAlternatives.Text = "#备选项";
            this.lblAlternatives.UseMnemonic = false;
            // 
            // lblSelected
            // 
            this.lblSelected.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblSelected.AutoSize = true;
            this.lblSelected.Identifier = null;
            this.lblSelected.Image = null;
            this.lblSelected.Location = new System.Drawing.Point(406, 11);
            this.lblSelected.Name = "lblSelected";
            this.lblSelected.PageRepeatPrint = false;
            this.lblSelected.PrintId = null;
            this.lblSelected.Size = new System.Drawing.Size(47, 12);
            this.lblSelected.TabIndex = 0;
            this.lblSelected.Text = "#已选项";
            this.lblSelected.UseMnemonic = false;
            // 
            // dgvAlternatives
            // 
            this.dgvAlternatives.AllowUserToAddRows = false;
            this.dgvAlternatives.AllowUserToDeleteRows = false;
            this.dgvAlternatives.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAlternativeItem});
            this.dgvAlternatives.CrossHeadText = null;
            this.dgvAlternatives.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAlternatives.Identifier = null;
            this.dgvAlternatives.Location = new System.Drawing.Point(3, 37);
            this.dgvAlternatives.MultiSelect = false;
            this.dgvAlternatives.Name = "dgvAlternatives";
            this.dgvAlternatives.PageRepeatPrint = false;
            this.dgvAlternatives.PrintId = null;
            this.dgvAlternatives.RowHeadersVisible = false;
            this.mrtblLayoutMain.SetRowSpan(this.dgvAlternatives, 8);
            this.dgvAlternatives.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAlternatives.Size = new System.Drawing.Size(209, 328);
            this.dgvAlternatives.TabIndex = 1;
            this.dgvAlternatives.VirtualModeSortedColumn = null;
            this.dgvAlternatives.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            this.dgvAlternatives.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.OnDgvAlternativesCellFormatting);
            // 
            // colAlternativeItem
            // 
            this.colAlternativeItem.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colAlternativeItem.HeaderText = "#列名";
            this.colAlternativeItem.Name = "colAlternativeItem";
            this.colAlternativeItem.ReadOnly = true;
            // 
            // dgvSelected
            // 
            this.dgvSelected.AllowUserToAddRows = false;
            this.dgvSelected.AllowUserToDeleteRows = false;
            this.dgvSelected.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSelectedItem});
            this.dgvSelected.CrossHeadText = null;
            this.dgvSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSelected.Identifier = null;
            this.dgvSelected.Location = new System.Drawing.Point(325, 37);
            this.dgvSelected.MultiSelect = false;
            this.dgvSelected.Name = "dgvSelected";
            this.dgvSelected.PageRepeatPrint = false;
            this.dgvSelected.PrintId = null;
            this.dgvSelected.RowHeadersVisible = false;
            this.mrtblLayoutMain.SetRowSpan(this.dgvSelected, 8);
            this.dgvSelected.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSelected.Size = new System.Drawing.Size(210, 328);
            this.dgvSelected.TabIndex = 1;
            this.dgvSelected.VirtualModeSortedColumn = null;
            this.dgvSelected.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            this.dgvSelected.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.OnDgvSelectedCellFormatting);
            // 
            // colSelectedItem
            // 
            this.colSelectedItem.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSelectedItem.HeaderText = "#列名";
            this.colSelectedItem.Name = "colSelectedItem";
            this.colSelectedItem.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.HeaderText = "#列名";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.HeaderText = "#列名";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // mrtblLayoutMain
            // 
            this.mrtblLayoutMain.ColumnCount = 3;
            this.mrtblLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.mrtblLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.mrtblLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.mrtblLayoutMain.Controls.Add(this.lblAlternatives, 0, 0);
            this.mrtblLayoutMain.Controls.Add(this.lblSelected, 2, 0);
            this.mrtblLayoutMain.Controls.Add(this.dgvAlternatives, 0, 1);
            this.mrtblLayoutMain.Controls.Add(this.dgvSelected, 2, 1);
            this.mrtblLayoutMain.Controls.Add(this.pnlButtons, 1, 1);
            this.mrtblLayoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrtblLayoutMain.Location = new System.Drawing.Point(0, 0);
            this.mrtblLayoutMain.Name = "mrtblLayoutMain";
            this.mrtblLayoutMain.RowCount = 9;
            this.mrtblLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.mrtblLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.mrtblLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.mrtblLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.mrtblLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.mrtblLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.mrtblLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.mrtblLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.mrtblLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.mrtblLayoutMain.Size = new System.Drawing.Size(538, 368);
            this.mrtblLayoutMain.TabIndex = 3;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlButtons.Location = new System.Drawing.Point(218, 37);
            this.pnlButtons.Name = "pnlButtons";
            this.mrtblLayoutMain.SetRowSpan(this.pnlButtons, 8);
            this.pnlButtons.Size = new System.Drawing.Size(101, 328);
            this.pnlButtons.TabIndex = 2;
            // 
            // CollectionSelectionControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mrtblLayoutMain);
            this.Name = "CollectionSelectionControl";
            this.Size = new System.Drawing.Size(538, 368);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAlternatives)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelected)).EndInit();
            this.mrtblLayoutMain.ResumeLayout(false);
            this.mrtblLayoutMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
