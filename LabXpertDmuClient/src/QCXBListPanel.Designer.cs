namespace LabXpertDmuClient
{
    partial class QCXBListPanel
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
            this.mainTbl = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.lblSetterTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblSetterText = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblCountTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblCountText = new Quavito.Hematology.PublicControls.MRLabel();
            this.dgvList = new LabXpertDmuClient.QCDataGridView();
            this.colParam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRefValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mainTbl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTbl
            // 
            this.mainTbl.ColumnCount = 6;
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.mainTbl.Controls.Add(this.lblSetterTitle, 1, 2);
            this.mainTbl.Controls.Add(this.lblSetterText, 2, 2);
            this.mainTbl.Controls.Add(this.lblCountTitle, 3, 2);
            this.mainTbl.Controls.Add(this.lblCountText, 4, 2);
            this.mainTbl.Controls.Add(this.dgvList, 1, 4);
            this.mainTbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTbl.Location = new System.Drawing.Point(0, 0);
            this.mainTbl.Name = "mainTbl";
            this.mainTbl.RowCount = 7;
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 550F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.mainTbl.Size = new System.Drawing.Size(1395, 879);
            this.mainTbl.TabIndex = 0;
            // 
            // lblSetterTitle
            // 
            this.lblSetterTitle.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblSetterTitle.Location = new System.Drawing.Point(13, 117);
            this.lblSetterTitle.Name = "lblSetterTitle";
            this.lblSetterTitle.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lblSetterTitle.Size = new System.Drawing.Size(338, 23);
            this.lblSetterTitle.TabIndex = 1;
            this.lblSetterTitle.Text = "设定者";
            this.lblSetterTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSetterText
            // 
            this.lblSetterText.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblSetterText.Location = new System.Drawing.Point(357, 117);
            this.lblSetterText.Name = "lblSetterText";
            this.lblSetterText.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblSetterText.Size = new System.Drawing.Size(338, 23);
            this.lblSetterText.TabIndex = 1;
            this.lblSetterText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCountTitle
            // 
            this.lblCountTitle.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblCountTitle.Location = new System.Drawing.Point(701, 117);
            this.lblCountTitle.Name = "lblCountTitle";
            this.lblCountTitle.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.lblCountTitle.Size = new System.Drawing.Size(338, 23);
            this.lblCountTitle.TabIndex = 1;
            this.lblCountTitle.Text = "样本数/组";
            this.lblCountTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCountText
            // 
            this.lblCountText.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblCountText.Location = new System.Drawing.Point(1045, 117);
            this.lblCountText.Name = "lblCountText";
            this.lblCountText.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.lblCountText.Size = new System.Drawing.Size(338, 23);
            this.lblCountText.TabIndex = 1;
            this.lblCountText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.AllowUserToResizeColumns = false;
            this.dgvList.ColumnHeadersVisible = false;
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParam,
            this.colRefValue,
            this.colLimit});
            this.mainTbl.SetColumnSpan(this.dgvList, 4);
            this.dgvList.CrossHeadText = null;
            this.dgvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvList.Identifier = null;
            this.dgvList.Location = new System.Drawing.Point(10, 130);
            this.dgvList.Margin = new System.Windows.Forms.Padding(0);
            this.dgvList.Name = "dgvList";
            this.dgvList.PageRepeatPrint = false;
            this.dgvList.PrintId = null;
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullColumnSelect;
            this.dgvList.Size = new System.Drawing.Size(1380, 709);
            this.dgvList.TabIndex = 2;
            this.dgvList.UnifyUI = false;
            this.dgvList.VirtualModeSortedColumn = null;
            this.dgvList.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colParam
            // 
            this.colParam.Frozen = true;
            this.colParam.HeaderText = "";
            this.colParam.Name = "colParam";
            this.colParam.ReadOnly = true;
            this.colParam.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colParam.Width = 120;
            // 
            // colRefValue
            // 
            this.colRefValue.Frozen = true;
            this.colRefValue.HeaderText = "参考值";
            this.colRefValue.Name = "colRefValue";
            this.colRefValue.ReadOnly = true;
            this.colRefValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colRefValue.Width = 120;
            // 
            // colLimit
            // 
            this.colLimit.Frozen = true;
            this.colLimit.HeaderText = "偏差限（#）";
            this.colLimit.Name = "colLimit";
            this.colLimit.ReadOnly = true;
            this.colLimit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colLimit.Width = 120;
            // 
            // QCXBListPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTbl);
            this.Name = "QCXBListPanel";
            this.Size = new System.Drawing.Size(1395, 879);
            this.mainTbl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTbl;
        private Quavito.Hematology.PublicControls.MRLabel lblSetterTitle;
        private Quavito.Hematology.PublicControls.MRLabel lblSetterText;
        private Quavito.Hematology.PublicControls.MRLabel lblCountTitle;
        private Quavito.Hematology.PublicControls.MRLabel lblCountText;
        private QCDataGridView dgvList;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParam;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRefValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLimit;
    }
}
