namespace LabXpertDmuClient
{
    partial class ShortcutSetup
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShortcutSetup));
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAddItem = new Quavito.Hematology.PublicControls.MRButton();
            this.dgvShortcutFields = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.colShortcutField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnRemoveItem = new Quavito.Hematology.PublicControls.MRButton();
            this.dgvShortcutItems = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colShortcutCode = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colShortcutContent = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colShortcutSpellCode = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colShortcutComment = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colIsAllowUserDelete = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvShortcutFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvShortcutItems)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // btnAddItem
            // 
            this.btnAddItem.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnAddItem, "btnAddItem");
            this.btnAddItem.ConstHeight = 34;
            this.btnAddItem.FlatAppearance.BorderSize = 0;
            this.btnAddItem.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAddItem.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAddItem.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAddItem.Name = "btnAddItem";
            this.btnAddItem.UseVisualStyleBackColor = false;
            this.btnAddItem.Click += new System.EventHandler(this.OnBtnAddItemClick);
            // 
            // dgvShortcutFields
            // 
            this.dgvShortcutFields.AllowUserToAddRows = false;
            this.dgvShortcutFields.AllowUserToDeleteRows = false;
            this.dgvShortcutFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colShortcutField});
            this.dgvShortcutFields.CrossHeadText = null;
            this.dgvShortcutFields.Identifier = null;
            resources.ApplyResources(this.dgvShortcutFields, "dgvShortcutFields");
            this.dgvShortcutFields.Name = "dgvShortcutFields";
            this.dgvShortcutFields.PageRepeatPrint = false;
            this.dgvShortcutFields.PrintId = null;
            this.dgvShortcutFields.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvShortcutFields.VirtualModeSortedColumn = null;
            this.dgvShortcutFields.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            this.dgvShortcutFields.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.OnDgvShortcutFieldsCellFormating);
            this.dgvShortcutFields.CurrentCellChanged += new System.EventHandler(this.OnDgvShortcutFieldCurrentCellChanged);
            // 
            // colShortcutField
            // 
            resources.ApplyResources(this.colShortcutField, "colShortcutField");
            this.colShortcutField.Name = "colShortcutField";
            // 
            // btnRemoveItem
            // 
            this.btnRemoveItem.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnRemoveItem, "btnRemoveItem");
            this.btnRemoveItem.ConstHeight = 34;
            this.btnRemoveItem.FlatAppearance.BorderSize = 0;
            this.btnRemoveItem.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnRemoveItem.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRemoveItem.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRemoveItem.Name = "btnRemoveItem";
            this.btnRemoveItem.UseVisualStyleBackColor = false;
            this.btnRemoveItem.Click += new System.EventHandler(this.OnBtnRemoveItemClick);
            // 
            // dgvShortcutItems
            // 
            this.dgvShortcutItems.AllowUserToAddRows = false;
            this.dgvShortcutItems.AllowUserToDeleteRows = false;
            this.dgvShortcutItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colType,
            this.colShortcutCode,
            this.colShortcutContent,
            this.colShortcutSpellCode,
            this.colShortcutComment,
            this.colIsAllowUserDelete});
            this.dgvShortcutItems.CrossHeadText = null;
            this.dgvShortcutItems.Identifier = null;
            resources.ApplyResources(this.dgvShortcutItems, "dgvShortcutItems");
            this.dgvShortcutItems.MultiSelect = false;
            this.dgvShortcutItems.Name = "dgvShortcutItems";
            this.dgvShortcutItems.PageRepeatPrint = false;
            this.dgvShortcutItems.PrintId = null;
            this.dgvShortcutItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvShortcutItems.VirtualModeSortedColumn = null;
            this.dgvShortcutItems.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colType
            // 
            resources.ApplyResources(this.colType, "colType");
            this.colType.Name = "colType";
            this.colType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colShortcutCode
            // 
            this.colShortcutCode.AdvancedProperty.AllowInputChars = new char[0];
            this.colShortcutCode.AdvancedProperty.DecimalDigits = 0;
            this.colShortcutCode.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colShortcutCode.AdvancedProperty.Maxvalue = 999999999D;
            this.colShortcutCode.AdvancedProperty.Minvalue = 0D;
            resources.ApplyResources(this.colShortcutCode, "colShortcutCode");
            this.colShortcutCode.MaxInputLength = 9;
            this.colShortcutCode.Name = "colShortcutCode";
            this.colShortcutCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colShortcutContent
            // 
            resources.ApplyResources(this.colShortcutContent, "colShortcutContent");
            this.colShortcutContent.MaxInputLength = 50;
            this.colShortcutContent.Name = "colShortcutContent";
            this.colShortcutContent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colShortcutSpellCode
            // 
            this.colShortcutSpellCode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colShortcutSpellCode, "colShortcutSpellCode");
            this.colShortcutSpellCode.MaxInputLength = 20;
            this.colShortcutSpellCode.Name = "colShortcutSpellCode";
            this.colShortcutSpellCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colShortcutComment
            // 
            this.colShortcutComment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colShortcutComment, "colShortcutComment");
            this.colShortcutComment.MaxInputLength = 300;
            this.colShortcutComment.Name = "colShortcutComment";
            this.colShortcutComment.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colIsAllowUserDelete
            // 
            resources.ApplyResources(this.colIsAllowUserDelete, "colIsAllowUserDelete");
            this.colIsAllowUserDelete.Name = "colIsAllowUserDelete";
            // 
            // ShortcutSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.btnRemoveItem);
            this.Controls.Add(this.dgvShortcutFields);
            this.Controls.Add(this.dgvShortcutItems);
            this.Controls.Add(this.btnAddItem);
            this.Name = "ShortcutSetup";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.dgvShortcutFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvShortcutItems)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private Quavito.Hematology.PublicControls.MRButton btnAddItem;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvShortcutFields;
        private System.Windows.Forms.DataGridViewTextBoxColumn colShortcutField;
        private Quavito.Hematology.PublicControls.MRButton btnRemoveItem;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvShortcutItems;
        private System.Windows.Forms.DataGridViewTextBoxColumn colType;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colShortcutCode;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colShortcutContent;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colShortcutSpellCode;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colShortcutComment;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colIsAllowUserDelete;
    }
}
