namespace LabXpertDmuClient
{
    partial class UserDefineParamSetup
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDefineParamSetup));
            this.cbx_Comm = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.mrTableLayoutPanel1 = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.customParamTab = new LabXpertDmuClient.SetupDataGridView();
            this.inUseCol = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.paramNameCol = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.lowLimitCol = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.highLimitCol = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.paramUnitCol = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.precisionCol = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.formulaCol = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.btn_AddNewParam = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_EditParam = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_DeleteParam = new Quavito.Hematology.PublicControls.MRButton();
            this.mrTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customParamTab)).BeginInit();
            this.SuspendLayout();
            // 
            // cbx_Comm
            // 
            this.cbx_Comm.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbx_Comm.AutoSize = true;
            this.cbx_Comm.Image = null;
            this.cbx_Comm.Location = new System.Drawing.Point(913, 12);
            this.cbx_Comm.Name = "cbx_Comm";
            this.cbx_Comm.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbx_Comm.Size = new System.Drawing.Size(92, 16);
            this.cbx_Comm.TabIndex = 4;
            this.cbx_Comm.Text = "#通信到LIS";
            this.cbx_Comm.UseVisualStyleBackColor = true;
            // 
            // mrTableLayoutPanel1
            // 
            this.mrTableLayoutPanel1.ColumnCount = 4;
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 144F));
            this.mrTableLayoutPanel1.Controls.Add(this.customParamTab, 0, 1);
            this.mrTableLayoutPanel1.Controls.Add(this.btn_AddNewParam, 3, 1);
            this.mrTableLayoutPanel1.Controls.Add(this.btn_EditParam, 3, 2);
            this.mrTableLayoutPanel1.Controls.Add(this.btn_DeleteParam, 3, 3);
            this.mrTableLayoutPanel1.Controls.Add(this.cbx_Comm, 2, 0);
            this.mrTableLayoutPanel1.Location = new System.Drawing.Point(21, 8);
            this.mrTableLayoutPanel1.Name = "mrTableLayoutPanel1";
            this.mrTableLayoutPanel1.RowCount = 5;
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mrTableLayoutPanel1.Size = new System.Drawing.Size(1214, 612);
            this.mrTableLayoutPanel1.TabIndex = 0;
            // 
            // customParamTab
            // 
            this.customParamTab.AllowUserToAddRows = false;
            this.customParamTab.AllowUserToDeleteRows = false;
            this.customParamTab.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.customParamTab.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.inUseCol,
            this.paramNameCol,
            this.lowLimitCol,
            this.highLimitCol,
            this.paramUnitCol,
            this.precisionCol,
            this.formulaCol});
            this.mrTableLayoutPanel1.SetColumnSpan(this.customParamTab, 3);
            this.customParamTab.CrossHeadText = null;
            this.customParamTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customParamTab.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.customParamTab.Identifier = null;
            this.customParamTab.Location = new System.Drawing.Point(3, 43);
            this.customParamTab.MultiSelect = false;
            this.customParamTab.Name = "customParamTab";
            this.customParamTab.PageRepeatPrint = false;
            this.customParamTab.PrintId = null;
            this.customParamTab.RowHeadersVisible = false;
            this.mrTableLayoutPanel1.SetRowSpan(this.customParamTab, 3);
            this.customParamTab.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.customParamTab.Size = new System.Drawing.Size(1064, 546);
            this.customParamTab.TabIndex = 0;
            this.customParamTab.VirtualModeSortedColumn = null;
            this.customParamTab.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // inUseCol
            // 
            this.inUseCol.FillWeight = 40F;
            this.inUseCol.HeaderText = "#是否启用";
            this.inUseCol.Name = "inUseCol";
            // 
            // paramNameCol
            // 
            this.paramNameCol.FillWeight = 50F;
            this.paramNameCol.HeaderText = "#参数名称";
            this.paramNameCol.Name = "paramNameCol";
            this.paramNameCol.ReadOnly = true;
            this.paramNameCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lowLimitCol
            // 
            this.lowLimitCol.FillWeight = 40F;
            this.lowLimitCol.HeaderText = "#参考下限";
            this.lowLimitCol.Name = "lowLimitCol";
            this.lowLimitCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // highLimitCol
            // 
            this.highLimitCol.FillWeight = 40F;
            this.highLimitCol.HeaderText = "#参考上限";
            this.highLimitCol.Name = "highLimitCol";
            this.highLimitCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // paramUnitCol
            // 
            this.paramUnitCol.FillWeight = 40F;
            this.paramUnitCol.HeaderText = "#参数单位";
            this.paramUnitCol.Name = "paramUnitCol";
            this.paramUnitCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // precisionCol
            // 
            this.precisionCol.FillWeight = 60F;
            this.precisionCol.HeaderText = "#参数精度";
            this.precisionCol.Name = "precisionCol";
            this.precisionCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // formulaCol
            // 
            this.formulaCol.FillWeight = 160F;
            this.formulaCol.HeaderText = "#计算公式";
            this.formulaCol.Name = "formulaCol";
            this.formulaCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btn_AddNewParam
            // 
            this.btn_AddNewParam.BackColor = System.Drawing.Color.Transparent;
            this.btn_AddNewParam.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_AddNewParam.BackgroundImage")));
            this.btn_AddNewParam.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_AddNewParam.ConstHeight = 34;
            this.btn_AddNewParam.FlatAppearance.BorderSize = 0;
            this.btn_AddNewParam.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_AddNewParam.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_AddNewParam.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_AddNewParam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_AddNewParam.Image = null;
            this.btn_AddNewParam.Location = new System.Drawing.Point(1073, 43);
            this.btn_AddNewParam.Name = "btn_AddNewParam";
            this.btn_AddNewParam.Size = new System.Drawing.Size(123, 34);
            this.btn_AddNewParam.TabIndex = 6;
            this.btn_AddNewParam.Text = "#新增";
            this.btn_AddNewParam.UseVisualStyleBackColor = false;
            this.btn_AddNewParam.Click += new System.EventHandler(this.OnAddNewParam);
            // 
            // btn_EditParam
            // 
            this.btn_EditParam.BackColor = System.Drawing.Color.Transparent;
            this.btn_EditParam.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_EditParam.BackgroundImage")));
            this.btn_EditParam.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_EditParam.ConstHeight = 34;
            this.btn_EditParam.FlatAppearance.BorderSize = 0;
            this.btn_EditParam.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_EditParam.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_EditParam.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_EditParam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_EditParam.Image = null;
            this.btn_EditParam.Location = new System.Drawing.Point(1073, 93);
            this.btn_EditParam.Name = "btn_EditParam";
            this.btn_EditParam.Size = new System.Drawing.Size(123, 34);
            this.btn_EditParam.TabIndex = 7;
            this.btn_EditParam.Text = "#编辑";
            this.btn_EditParam.UseVisualStyleBackColor = false;
            this.btn_EditParam.Click += new System.EventHandler(this.OnEditParam);
            // 
            // btn_DeleteParam
            // 
            this.btn_DeleteParam.BackColor = System.Drawing.Color.Transparent;
            this.btn_DeleteParam.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_DeleteParam.BackgroundImage")));
            this.btn_DeleteParam.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_DeleteParam.ConstHeight = 34;
            this.btn_DeleteParam.FlatAppearance.BorderSize = 0;
            this.btn_DeleteParam.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_DeleteParam.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_DeleteParam.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_DeleteParam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_DeleteParam.Image = null;
            this.btn_DeleteParam.Location = new System.Drawing.Point(1073, 143);
            this.btn_DeleteParam.Name = "btn_DeleteParam";
            this.btn_DeleteParam.Size = new System.Drawing.Size(123, 34);
            this.btn_DeleteParam.TabIndex = 8;
            this.btn_DeleteParam.Text = "#删除";
            this.btn_DeleteParam.UseVisualStyleBackColor = false;
            this.btn_DeleteParam.Click += new System.EventHandler(this.OnDeleteParam);
            // 
            // UserDefineParamSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.mrTableLayoutPanel1);
            this.Name = "UserDefineParamSetup";
            this.Size = new System.Drawing.Size(1253, 639);
            this.mrTableLayoutPanel1.ResumeLayout(false);
            this.mrTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customParamTab)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRCheckBox cbx_Comm;
        private LabXpertDmuClient.SetupDataGridView customParamTab;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn paramNameCol;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn lowLimitCol;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn highLimitCol;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn paramUnitCol;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn precisionCol;
        private System.Windows.Forms.DataGridViewCheckBoxColumn inUseCol;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn formulaCol;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mrTableLayoutPanel1;
        private Quavito.Hematology.PublicControls.MRButton btn_AddNewParam;
        private Quavito.Hematology.PublicControls.MRButton btn_EditParam;
        private Quavito.Hematology.PublicControls.MRButton btn_DeleteParam;
    }
}
