namespace LabXpertDmuClient
{
    partial class ListViewA1cReportResultPanel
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
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contentLayoutPanel = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.tcReexamResult = new Quavito.Hematology.CustomControls.TitleContainer();
            this.dgvTests = new LabXpertDmuClient.ResultDataGridView();
            this.colParamName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.expandBoxFlag = new LabXpertDmuClient.ExpandBox();
            this.tcChroma = new Quavito.Hematology.CustomControls.TitleContainer();
            this.chromatoGraphCtrl = new Quavito.Hematology.CustomControls.ChromatoGraphCtrl2D();
            this.txtResearchRemark = new LabXpertDmuClient.CustomBorderTextBox();
            this.lblTotalArea = new System.Windows.Forms.Label();
            this.dgvChroma = new LabXpertDmuClient.ResultDataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mainLayoutPanel = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.contentLayoutPanel.SuspendLayout();
            this.tcReexamResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTests)).BeginInit();
            this.tcChroma.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChroma)).BeginInit();
            this.mainLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentLayoutPanel
            // 
            this.contentLayoutPanel.ColumnCount = 5;
            this.contentLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.contentLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.contentLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.contentLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.contentLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.contentLayoutPanel.Controls.Add(this.tcReexamResult, 0, 8);
            this.contentLayoutPanel.Controls.Add(this.expandBoxFlag, 4, 3);
            this.contentLayoutPanel.Controls.Add(this.tcChroma, 0, 3);
            this.contentLayoutPanel.Controls.Add(this.txtResearchRemark, 0, 1);
            this.contentLayoutPanel.Controls.Add(this.lblTotalArea, 0, 6);
            this.contentLayoutPanel.Controls.Add(this.dgvChroma, 0, 5);
            this.contentLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentLayoutPanel.Location = new System.Drawing.Point(6, 6);
            this.contentLayoutPanel.Name = "contentLayoutPanel";
            this.contentLayoutPanel.RowCount = 9;
            this.contentLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 145F));
            this.contentLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.contentLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.contentLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 230F));
            this.contentLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.contentLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 57F));
            this.contentLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.contentLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.contentLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 43F));
            this.contentLayoutPanel.Size = new System.Drawing.Size(484, 671);
            this.contentLayoutPanel.TabIndex = 1;
            // 
            // tcReexamResult
            // 
            this.tcReexamResult.BackColor = System.Drawing.Color.White;
            this.contentLayoutPanel.SetColumnSpan(this.tcReexamResult, 5);
            this.tcReexamResult.Controls.Add(this.dgvTests);
            this.tcReexamResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcReexamResult.Location = new System.Drawing.Point(0, 671);
            this.tcReexamResult.Margin = new System.Windows.Forms.Padding(0);
            this.tcReexamResult.Name = "tcReexamResult";
            this.tcReexamResult.Padding = new System.Windows.Forms.Padding(0, 26, 0, 0);
            this.tcReexamResult.Size = new System.Drawing.Size(484, 1);
            this.tcReexamResult.TabIndex = 19;
            this.tcReexamResult.Title = "#重测结果";
            // 
            // dgvTests
            // 
            this.dgvTests.AllowUserToAddRows = false;
            this.dgvTests.AllowUserToDeleteRows = false;
            this.dgvTests.AllowUserToResizeColumns = false;
            this.dgvTests.AllowUserToResizeRows = false;
            this.dgvTests.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTests.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvTests.ColumnHeadersHeight = 25;
            this.dgvTests.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTests.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParamName});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(212)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(57)))), ((int)(((byte)(96)))));
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTests.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTests.EnableHeadersVisualStyles = false;
            this.dgvTests.GridColor = System.Drawing.Color.White;
            this.dgvTests.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvTests.Location = new System.Drawing.Point(0, 26);
            this.dgvTests.Margin = new System.Windows.Forms.Padding(0);
            this.dgvTests.MultiSelect = false;
            this.dgvTests.Name = "dgvTests";
            this.dgvTests.RowHeadersVisible = false;
            this.dgvTests.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTests.ShowCellToolTips = false;
            this.dgvTests.Size = new System.Drawing.Size(484, 0);
            this.dgvTests.TabIndex = 3;
            // 
            // colParamName
            // 
            this.colParamName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colParamName.Frozen = true;
            this.colParamName.HeaderText = "参数";
            this.colParamName.Name = "colParamName";
            this.colParamName.ReadOnly = true;
            this.colParamName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colParamName.Width = 140;
            // 
            // expandBoxFlag
            // 
            this.expandBoxFlag.AutoScroll = true;
            this.expandBoxFlag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expandBoxFlag.IsShowEdit = false;
            this.expandBoxFlag.Location = new System.Drawing.Point(304, 170);
            this.expandBoxFlag.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxFlag.Msg = "";
            this.expandBoxFlag.Name = "expandBoxFlag";
            this.expandBoxFlag.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxFlag.Size = new System.Drawing.Size(180, 230);
            this.expandBoxFlag.TabIndex = 18;
            this.expandBoxFlag.Title = "#Flag";
            // 
            // tcChroma
            // 
            this.tcChroma.BackColor = System.Drawing.Color.White;
            this.contentLayoutPanel.SetColumnSpan(this.tcChroma, 3);
            this.tcChroma.Controls.Add(this.chromatoGraphCtrl);
            this.tcChroma.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcChroma.Location = new System.Drawing.Point(0, 170);
            this.tcChroma.Margin = new System.Windows.Forms.Padding(0);
            this.tcChroma.Name = "tcChroma";
            this.tcChroma.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.tcChroma.Size = new System.Drawing.Size(300, 230);
            this.tcChroma.TabIndex = 16;
            this.tcChroma.Title = "#色谱图";
            // 
            // chromatoGraphCtrl
            // 
            this.chromatoGraphCtrl.CoordAxisColor = System.Drawing.Color.Black;
            this.chromatoGraphCtrl.CoordBackColor = System.Drawing.Color.White;
            this.chromatoGraphCtrl.CoordBackImage = null;
            this.chromatoGraphCtrl.CoordMargin = new System.Windows.Forms.Padding(15, 15, 15, 26);
            this.chromatoGraphCtrl.CoordScaleFont = new System.Drawing.Font("Arial", 12F);
            this.chromatoGraphCtrl.CoordScaleLineLen = 4;
            this.chromatoGraphCtrl.CoordTextColor = System.Drawing.Color.Black;
            this.chromatoGraphCtrl.CoordTitle = "";
            this.chromatoGraphCtrl.CoordTitleColor = System.Drawing.Color.White;
            this.chromatoGraphCtrl.CoordTitleFont = new System.Drawing.Font("Arial", 12F);
            this.chromatoGraphCtrl.CoordXunit = "";
            this.chromatoGraphCtrl.CoordYunit = "mOD";
            this.chromatoGraphCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chromatoGraphCtrl.IscolorfulPrint = true;
            this.chromatoGraphCtrl.Isprint = false;
            this.chromatoGraphCtrl.Location = new System.Drawing.Point(3, 28);
            this.chromatoGraphCtrl.Name = "chromatoGraphCtrl";
            this.chromatoGraphCtrl.Size = new System.Drawing.Size(294, 199);
            this.chromatoGraphCtrl.TabIndex = 0;
            // 
            // txtResearchRemark
            // 
            this.contentLayoutPanel.SetColumnSpan(this.txtResearchRemark, 5);
            this.txtResearchRemark.DrawBorderStyle = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            this.txtResearchRemark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtResearchRemark.Location = new System.Drawing.Point(0, 145);
            this.txtResearchRemark.Margin = new System.Windows.Forms.Padding(0);
            this.txtResearchRemark.Multiline = true;
            this.txtResearchRemark.Name = "txtResearchRemark";
            this.txtResearchRemark.ReadOnly = true;
            this.txtResearchRemark.Size = new System.Drawing.Size(484, 21);
            this.txtResearchRemark.TabIndex = 15;
            // 
            // lblTotalArea
            // 
            this.contentLayoutPanel.SetColumnSpan(this.lblTotalArea, 5);
            this.lblTotalArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTotalArea.Location = new System.Drawing.Point(3, 651);
            this.lblTotalArea.Name = "lblTotalArea";
            this.lblTotalArea.Size = new System.Drawing.Size(478, 20);
            this.lblTotalArea.TabIndex = 14;
            this.lblTotalArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvChroma
            // 
            this.dgvChroma.AllowUserToAddRows = false;
            this.dgvChroma.AllowUserToDeleteRows = false;
            this.dgvChroma.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgvChroma.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvChroma.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgvChroma.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvChroma.ColumnHeadersHeight = 25;
            this.dgvChroma.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvChroma.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colTime,
            this.colArea,
            this.colPer});
            this.contentLayoutPanel.SetColumnSpan(this.dgvChroma, 5);
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvChroma.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvChroma.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvChroma.EnableHeadersVisualStyles = false;
            this.dgvChroma.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvChroma.Location = new System.Drawing.Point(0, 404);
            this.dgvChroma.Margin = new System.Windows.Forms.Padding(0);
            this.dgvChroma.Name = "dgvChroma";
            this.dgvChroma.ReadOnly = true;
            this.dgvChroma.RowHeadersVisible = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(246)))), ((int)(((byte)(247)))));
            this.dgvChroma.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvChroma.Size = new System.Drawing.Size(484, 247);
            this.dgvChroma.TabIndex = 13;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colName.HeaderText = "#色谱峰";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colTime
            // 
            this.colTime.HeaderText = "#时间";
            this.colTime.Name = "colTime";
            this.colTime.ReadOnly = true;
            this.colTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colTime.Width = 120;
            // 
            // colArea
            // 
            this.colArea.HeaderText = "#区域";
            this.colArea.Name = "colArea";
            this.colArea.ReadOnly = true;
            this.colArea.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPer
            // 
            this.colPer.HeaderText = "#%";
            this.colPer.Name = "colPer";
            this.colPer.ReadOnly = true;
            this.colPer.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // mainLayoutPanel
            // 
            this.mainLayoutPanel.ColumnCount = 3;
            this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.mainLayoutPanel.Controls.Add(this.contentLayoutPanel, 1, 1);
            this.mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainLayoutPanel.Name = "mainLayoutPanel";
            this.mainLayoutPanel.RowCount = 3;
            this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.mainLayoutPanel.Size = new System.Drawing.Size(496, 683);
            this.mainLayoutPanel.TabIndex = 2;
            // 
            // ListViewA1cReportResultPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainLayoutPanel);
            this.Name = "ListViewA1cReportResultPanel";
            this.Size = new System.Drawing.Size(496, 683);
            this.contentLayoutPanel.ResumeLayout(false);
            this.contentLayoutPanel.PerformLayout();
            this.tcReexamResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTests)).EndInit();
            this.tcChroma.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvChroma)).EndInit();
            this.mainLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        protected Quavito.Hematology.PublicControls.MRTableLayoutPanel contentLayoutPanel;
        protected Quavito.Hematology.PublicControls.MRTableLayoutPanel mainLayoutPanel;
        private ResultDataGridView dgvChroma;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn colArea;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPer;
        private System.Windows.Forms.Label lblTotalArea;
        private CustomBorderTextBox txtResearchRemark;
        private Quavito.Hematology.CustomControls.TitleContainer tcChroma;
        private Quavito.Hematology.CustomControls.ChromatoGraphCtrl2D chromatoGraphCtrl;
        private ExpandBox expandBoxFlag;
        private Quavito.Hematology.CustomControls.TitleContainer tcReexamResult;
        private ResultDataGridView dgvTests;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParamName;

    }
}
