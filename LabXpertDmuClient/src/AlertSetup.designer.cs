namespace LabXpertDmuClient
{
    partial class AlertSetup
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
              System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertSetup));
            this.btnSelectParam = new Quavito.Hematology.PublicControls.MRButton();
            this.dgvList = new SetupDataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colComments = new DGVTextBoxColumn();
            this.colUsedRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPassRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSelectParam
            // 
            this.btnSelectParam.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSelectParam.BackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSelectParam.BackgroundImage")));
            this.btnSelectParam.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSelectParam.ConstHeight = 34;
            this.btnSelectParam.FlatAppearance.BorderSize = 0;
            this.btnSelectParam.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSelectParam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelectParam.Image = null;
            this.btnSelectParam.Location = new System.Drawing.Point(250, 513);
            this.btnSelectParam.Name = "btnSelectParam";
            this.btnSelectParam.Size = new System.Drawing.Size(105, 34);
            this.btnSelectParam.TabIndex = 5;
            this.btnSelectParam.Text = "选择报警";
            this.btnSelectParam.UseVisualStyleBackColor = false;
            this.btnSelectParam.Click += new System.EventHandler(this.BtnSelectParam_Click);
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colComments,
            this.colUsedRate,
            this.colPassRate});
            this.dgvList.CrossHeadText = null;
            this.dgvList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvList.Identifier = null;
            this.dgvList.Location = new System.Drawing.Point(0, 3);
            this.dgvList.MultiSelect = false;
            this.dgvList.Name = "dgvList";
            this.dgvList.PageRepeatPrint = false;
            this.dgvList.PrintId = null;
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvList.Size = new System.Drawing.Size(620, 504);
            this.dgvList.TabIndex = 1;
            this.dgvList.VirtualModeSortedColumn = null;
            this.dgvList.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colName
            // 
            this.colName.HeaderText = "报警";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colName.Width = 190;
            // 
            // colComments
            // 
            this.colComments.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colComments.HeaderText = "MSG";
            this.colComments.Name = "colComments";
            this.colComments.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colUsedRate
            // 
            this.colUsedRate.HeaderText = "使用率";
            this.colUsedRate.Name = "colUsedRate";
            this.colUsedRate.ReadOnly = true;
            this.colUsedRate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPassRate
            // 
            this.colPassRate.HeaderText = "通过率";
            this.colPassRate.Name = "colPassRate";
            this.colPassRate.ReadOnly = true;
            this.colPassRate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colPassRate.Width = 105;
            // 
            // AlertSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.btnSelectParam);
            this.Controls.Add(this.dgvList);
            this.Name = "AlertSetup";
            this.Size = new System.Drawing.Size(620, 550);
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRButton btnSelectParam;
        private SetupDataGridView dgvList;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private DGVTextBoxColumn colComments;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUsedRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPassRate;
    }
}
