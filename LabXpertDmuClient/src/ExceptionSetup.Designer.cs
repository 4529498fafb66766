namespace LabXpertDmuClient
{
    partial class ExceptionSetup
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        private SetupDataGridView dgvList;
        
        private System.Windows.Forms.DataGridViewCheckBoxColumn colCheck;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private DGVTextBoxColumn colComments;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUsedRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPassRate;

        private void InitializeComponent()
        {
            this.dgvList = new SetupDataGridView();
            this.colCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colComments = new LabXpertDmuClient.DGVTextBoxColumn();
            this.colUsedRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPassRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCheck,
            this.colName,
            this.colComments,
            this.colUsedRate,
            this.colPassRate});
            this.dgvList.CrossHeadText = null;
            this.dgvList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvList.Identifier = null;
            this.dgvList.Location = new System.Drawing.Point(3, 3);
            this.dgvList.MultiSelect = false;
            this.dgvList.Name = "dgvList";
            this.dgvList.PageRepeatPrint = false;
            this.dgvList.PrintId = null;
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvList.Size = new System.Drawing.Size(689, 480);
            this.dgvList.TabIndex = 2;
            this.dgvList.VirtualModeSortedColumn = null;
            this.dgvList.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colCheck
            // 
            this.colCheck.HeaderText = "";
            this.colCheck.Name = "colCheck";
            this.colCheck.Width = 40;
            // 
            // colName
            // 
            this.colName.HeaderText = "报警";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colName.Width = 330;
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
            this.colUsedRate.FillWeight = 110F;
            this.colUsedRate.HeaderText = "使用率";
            this.colUsedRate.Name = "colUsedRate";
            this.colUsedRate.ReadOnly = true;
            this.colUsedRate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colUsedRate.Width = 110;
            // 
            // colPassRate
            // 
            this.colPassRate.FillWeight = 110F;
            this.colPassRate.HeaderText = "通过率";
            this.colPassRate.Name = "colPassRate";
            this.colPassRate.ReadOnly = true;
            this.colPassRate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colPassRate.Width = 110;
            // 
            // ExceptionSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.dgvList);
            this.Name = "ExceptionSetup";
            this.Size = new System.Drawing.Size(695, 486);
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
