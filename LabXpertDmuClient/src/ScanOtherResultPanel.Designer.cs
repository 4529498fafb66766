namespace LabXpertDmuClient
{
    partial class ScanOtherResultPanel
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mainTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.picTablLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.picLargeImage = new Quavito.Hematology.PublicControls.MRPictureBox();
            this.dgvSmallPic = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.dgvRbc = new LabXpertDmuClient.SetupDataGridView();
            this.dgvPlt = new LabXpertDmuClient.SetupDataGridView();
            this.colRedCellName = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colRedCellValue = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colRedCellPercentage = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colPltName = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colPltValue = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colPltPercentage = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.mainTableLayout.SuspendLayout();
            this.picTablLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLargeImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSmallPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRbc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPlt)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayout
            // 
            this.mainTableLayout.ColumnCount = 3;
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 240F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.Controls.Add(this.picTablLayout, 2, 0);
            this.mainTableLayout.Controls.Add(this.dgvRbc, 0, 2);
            this.mainTableLayout.Controls.Add(this.dgvPlt, 0, 4);
            this.mainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayout.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mainTableLayout.Name = "mainTableLayout";
            this.mainTableLayout.RowCount = 5;
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.mainTableLayout.Size = new System.Drawing.Size(1178, 909);
            this.mainTableLayout.TabIndex = 1;
            // 
            // picTablLayout
            // 
            this.picTablLayout.ColumnCount = 1;
            this.picTablLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.picTablLayout.Controls.Add(this.picLargeImage, 0, 0);
            this.picTablLayout.Controls.Add(this.dgvSmallPic, 0, 2);
            this.picTablLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picTablLayout.Location = new System.Drawing.Point(248, 0);
            this.picTablLayout.Margin = new System.Windows.Forms.Padding(0);
            this.picTablLayout.Name = "picTablLayout";
            this.picTablLayout.RowCount = 3;
            this.mainTableLayout.SetRowSpan(this.picTablLayout, 5);
            this.picTablLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.picTablLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.picTablLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.picTablLayout.Size = new System.Drawing.Size(930, 909);
            this.picTablLayout.TabIndex = 6;
            // 
            // picLargeImage
            // 
            this.picLargeImage.BackColor = System.Drawing.Color.White;
            this.picLargeImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picLargeImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picLargeImage.ErrorImage = null;
            this.picLargeImage.Identifier = null;
            this.picLargeImage.Location = new System.Drawing.Point(0, 0);
            this.picLargeImage.Margin = new System.Windows.Forms.Padding(0);
            this.picLargeImage.Name = "picLargeImage";
            this.picLargeImage.PageRepeatPrint = false;
            this.picLargeImage.PrintId = null;
            this.picLargeImage.Size = new System.Drawing.Size(930, 767);
            this.picLargeImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLargeImage.TabIndex = 0;
            this.picLargeImage.TabStop = false;
            // 
            // dgvSmallPic
            // 
            this.dgvSmallPic.AllowUserToAddRows = false;
            this.dgvSmallPic.AllowUserToDeleteRows = false;
            this.dgvSmallPic.AllowUserToResizeColumns = false;
            this.dgvSmallPic.BackgroundColor = System.Drawing.Color.White;
            this.dgvSmallPic.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvSmallPic.ColumnHeadersVisible = false;
            this.dgvSmallPic.CrossHeadText = null;
            this.dgvSmallPic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSmallPic.Identifier = null;
            this.dgvSmallPic.Location = new System.Drawing.Point(0, 775);
            this.dgvSmallPic.Margin = new System.Windows.Forms.Padding(0);
            this.dgvSmallPic.MultiSelect = false;
            this.dgvSmallPic.Name = "dgvSmallPic";
            this.dgvSmallPic.PageRepeatPrint = false;
            this.dgvSmallPic.PrintId = null;
            this.dgvSmallPic.RowHeadersVisible = false;
            this.dgvSmallPic.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.dgvSmallPic.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvSmallPic.Size = new System.Drawing.Size(930, 134);
            this.dgvSmallPic.TabIndex = 1;
            this.dgvSmallPic.VirtualMode = true;
            this.dgvSmallPic.VirtualModeSortedColumn = null;
            this.dgvSmallPic.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            this.dgvSmallPic.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnDgvSmallPicCellValueNeeded);
            this.dgvSmallPic.SelectionChanged += new System.EventHandler(this.OnDgvSmallPicSelectionChanged);
            // 
            // dgvRbc
            // 
            this.dgvRbc.AllowUserToAddRows = false;
            this.dgvRbc.AllowUserToDeleteRows = false;
            this.dgvRbc.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRbc.BackgroundColor = System.Drawing.Color.White;
            this.dgvRbc.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(234, 241, 247);
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvRbc.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvRbc.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colRedCellName,
            this.colRedCellValue,
            this.colRedCellPercentage});
            this.dgvRbc.CrossHeadText = null;
            this.dgvRbc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRbc.Identifier = null;
            this.dgvRbc.Location = new System.Drawing.Point(0, 68);
            this.dgvRbc.Margin = new System.Windows.Forms.Padding(0);
            this.dgvRbc.MultiSelect = false;
            this.dgvRbc.Name = "dgvRbc";
            this.dgvRbc.PageRepeatPrint = false;
            this.dgvRbc.PrintId = null;
            this.dgvRbc.ReadOnly = true;
            this.dgvRbc.RowHeadersVisible = false;
            this.dgvRbc.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRbc.Size = new System.Drawing.Size(240, 633);
            this.dgvRbc.TabIndex = 7;
            this.dgvRbc.UnifyUI = false;
            this.dgvRbc.VirtualModeSortedColumn = null;
            this.dgvRbc.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // dgvPlt
            // 
            this.dgvPlt.AllowUserToAddRows = false;
            this.dgvPlt.AllowUserToDeleteRows = false;
            this.dgvPlt.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPlt.BackgroundColor = System.Drawing.Color.White;
            this.dgvPlt.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(234, 241, 247);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPlt.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvPlt.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPltName,
            this.colPltValue,
            this.colPltPercentage});
            this.dgvPlt.CrossHeadText = null;
            this.dgvPlt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPlt.Identifier = null;
            this.dgvPlt.Location = new System.Drawing.Point(0, 709);
            this.dgvPlt.Margin = new System.Windows.Forms.Padding(0);
            this.dgvPlt.MultiSelect = false;
            this.dgvPlt.Name = "dgvPlt";
            this.dgvPlt.PageRepeatPrint = false;
            this.dgvPlt.PrintId = null;
            this.dgvPlt.ReadOnly = true;
            this.dgvPlt.RowHeadersVisible = false;
            this.dgvPlt.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPlt.Size = new System.Drawing.Size(240, 200);
            this.dgvPlt.TabIndex = 8;
            this.dgvPlt.UnifyUI = false;
            this.dgvPlt.VirtualModeSortedColumn = null;
            this.dgvPlt.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colRedCellName
            // 
            this.colRedCellName.FillWeight = 170F;
            this.colRedCellName.HeaderText = "#红细胞形态学";
            this.colRedCellName.Name = "colRedCellName";
            this.colRedCellName.ReadOnly = true;
            this.colRedCellName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colRedCellValue
            // 
            this.colRedCellValue.FillWeight = 80F;
            this.colRedCellValue.HeaderText = "#程度";
            this.colRedCellValue.Name = "colRedCellValue";
            this.colRedCellValue.ReadOnly = true;
            this.colRedCellValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colRedCellPercentage
            // 
            this.colRedCellPercentage.FillWeight = 60F;
            this.colRedCellPercentage.HeaderText = "%";
            this.colRedCellPercentage.Name = "colRedCellPercentage";
            this.colRedCellPercentage.ReadOnly = true;
            // 
            // colPltName
            // 
            this.colPltName.FillWeight = 170F;
            this.colPltName.HeaderText = "#血小板形态学";
            this.colPltName.Name = "colPltName";
            this.colPltName.ReadOnly = true;
            this.colPltName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPltValue
            // 
            this.colPltValue.FillWeight = 80F;
            this.colPltValue.HeaderText = "#程度";
            this.colPltValue.Name = "colPltValue";
            this.colPltValue.ReadOnly = true;
            this.colPltValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPltPercentage
            // 
            this.colPltPercentage.FillWeight = 60F;
            this.colPltPercentage.HeaderText = "%";
            this.colPltPercentage.Name = "colPltPercentage";
            this.colPltPercentage.ReadOnly = true;
            this.colPltPercentage.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // ScanOtherResultPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayout);
            this.Name = "ScanOtherResultPanel";
            this.Size = new System.Drawing.Size(1178, 909);
            this.mainTableLayout.ResumeLayout(false);
            this.picTablLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLargeImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSmallPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRbc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPlt)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTableLayout;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel picTablLayout;
        private LabXpertDmuClient.SetupDataGridView dgvRbc;
        private LabXpertDmuClient.SetupDataGridView dgvPlt;
        private Quavito.Hematology.PublicControls.MRPictureBox picLargeImage;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvSmallPic;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colRedCellName;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colRedCellValue;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colRedCellPercentage;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colPltName;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colPltValue;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colPltPercentage;
    }
}
