namespace LabXpertDmuClient
{
    partial class RepeatResultPanel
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mainTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.dgvTests = new ResultDataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FalgTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new MRPlainButton();
            this.btnMode = new MRPlainButton();
            this.graphicCttrl = new EditableGraphicCtrl(2);
            this.dgvCrpTests = new ResultDataGridView();
            this.colCrpName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvSAATestResults = new ResultDataGridView();
            this.colSaaName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mainTableLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTests)).BeginInit();
            this.FalgTableLayout.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCrpTests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSAATestResults)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayout
            // 
            this.mainTableLayout.BackColor = System.Drawing.Color.White;
            this.mainTableLayout.ColumnCount = 7;
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 316F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.Controls.Add(this.dgvTests, 1, 3);
            this.mainTableLayout.Controls.Add(this.FalgTableLayout, 5, 1);
            this.mainTableLayout.Controls.Add(this.dgvCrpTests, 1, 1);
            this.mainTableLayout.Controls.Add(this.dgvSAATestResults, 1, 2);
            this.mainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayout.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.mainTableLayout.Name = "mainTableLayout";
            this.mainTableLayout.RowCount = 5;
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayout.Size = new System.Drawing.Size(1500, 722);
            this.mainTableLayout.TabIndex = 1;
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
            this.colName});
            this.mainTableLayout.SetColumnSpan(this.dgvTests, 3);
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomLeft;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(212)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(57)))), ((int)(((byte)(96)))));
            this.dgvTests.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvTests.EnableHeadersVisualStyles = false;
            this.dgvTests.GridColor = System.Drawing.Color.White;
            this.dgvTests.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvTests.Location = new System.Drawing.Point(8, 136);
            this.dgvTests.Margin = new System.Windows.Forms.Padding(0);
            this.dgvTests.MultiSelect = false;
            this.dgvTests.Name = "dgvTests";
            this.dgvTests.RowHeadersVisible = false;
            this.dgvTests.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTests.ShowCellToolTips = false;
            this.dgvTests.Size = new System.Drawing.Size(1160, 578);
            this.dgvTests.TabIndex = 1;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colName.Frozen = true;
            this.colName.HeaderText = "参数";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FalgTableLayout
            // 
            this.FalgTableLayout.ColumnCount = 1;
            this.FalgTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.FalgTableLayout.Controls.Add(this.panel1, 0, 1);
            this.FalgTableLayout.Controls.Add(this.graphicCttrl, 0, 0);
            this.FalgTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FalgTableLayout.Location = new System.Drawing.Point(1176, 8);
            this.FalgTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.FalgTableLayout.Name = "FalgTableLayout";
            this.FalgTableLayout.RowCount = 2;
            this.mainTableLayout.SetRowSpan(this.FalgTableLayout, 3);
            this.FalgTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 755F));
            this.FalgTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.FalgTableLayout.Size = new System.Drawing.Size(316, 706);
            this.FalgTableLayout.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnMode);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 513);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(310, 190);
            this.panel1.TabIndex = 7;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.FloatImg = null;
            this.btnCancel.FocusImg = null;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnCancel.Image = null;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.InvalidImg = null;
            this.btnCancel.Location = new System.Drawing.Point(76, 74);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.NormalImg = null;
            this.btnCancel.PressedImg = null;
            this.btnCancel.ShowBorder = true;
            this.btnCancel.Size = new System.Drawing.Size(180, 34);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "#取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.OnbtnCancel_Click);
            // 
            // btnMode
            // 
            this.btnMode.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMode.BackColor = System.Drawing.Color.Transparent;
            this.btnMode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnMode.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnMode.ConstHeight = 34;
            this.btnMode.FlatAppearance.BorderSize = 0;
            this.btnMode.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnMode.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMode.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMode.FloatImg = null;
            this.btnMode.FocusImg = null;
            this.btnMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnMode.Image = null;
            this.btnMode.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMode.InvalidImg = null;
            this.btnMode.Location = new System.Drawing.Point(76, 24);
            this.btnMode.Name = "btnMode";
            this.btnMode.NormalImg = null;
            this.btnMode.PressedImg = null;
            this.btnMode.ShowBorder = true;
            this.btnMode.Size = new System.Drawing.Size(180, 34);
            this.btnMode.TabIndex = 3;
            this.btnMode.Text = "#进入合并参数模式";
            this.btnMode.UseVisualStyleBackColor = false;
            this.btnMode.Click += new System.EventHandler(this.OnbtnMode_Click);
            // 
            // graphicCttrl
            // 
            this.graphicCttrl.BackColor = System.Drawing.Color.Transparent;
            this.graphicCttrl.Location = new System.Drawing.Point(0, 0);
            this.graphicCttrl.Margin = new System.Windows.Forms.Padding(0);
            this.graphicCttrl.MaximumSize = new System.Drawing.Size(316, 755);
            this.graphicCttrl.MinimumSize = new System.Drawing.Size(316, 510);
            this.graphicCttrl.Name = "graphicCttrl";
            this.graphicCttrl.Size = new System.Drawing.Size(316, 755);
            this.graphicCttrl.TabIndex = 8;
            // 
            // dgvCrpTests
            // 
            this.dgvCrpTests.AllowUserToAddRows = false;
            this.dgvCrpTests.AllowUserToDeleteRows = false;
            this.dgvCrpTests.AllowUserToResizeColumns = false;
            this.dgvCrpTests.AllowUserToResizeRows = false;
            this.dgvCrpTests.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvCrpTests.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvCrpTests.ColumnHeadersHeight = 25;
            this.dgvCrpTests.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvCrpTests.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCrpName});
            this.mainTableLayout.SetColumnSpan(this.dgvCrpTests, 3);
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomLeft;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(212)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(57)))), ((int)(((byte)(96)))));
            this.dgvCrpTests.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvCrpTests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCrpTests.EnableHeadersVisualStyles = false;
            this.dgvCrpTests.GridColor = System.Drawing.Color.White;
            this.dgvCrpTests.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvCrpTests.Location = new System.Drawing.Point(8, 8);
            this.dgvCrpTests.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.dgvCrpTests.MultiSelect = false;
            this.dgvCrpTests.Name = "dgvCrpTests";
            this.dgvCrpTests.RowHeadersVisible = false;
            this.dgvCrpTests.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCrpTests.ShowCellToolTips = false;
            this.dgvCrpTests.Size = new System.Drawing.Size(1160, 72);
            this.dgvCrpTests.TabIndex = 2;
            // 
            // colCrpName
            // 
            this.colCrpName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colCrpName.Frozen = true;
            this.colCrpName.HeaderText = "参数";
            this.colCrpName.Name = "colCrpName";
            this.colCrpName.ReadOnly = true;
            this.colCrpName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dgvSAATestResults
            // 
            this.dgvSAATestResults.AllowUserToAddRows = false;
            this.dgvSAATestResults.AllowUserToDeleteRows = false;
            this.dgvSAATestResults.AllowUserToResizeColumns = false;
            this.dgvSAATestResults.AllowUserToResizeRows = false;
            this.dgvSAATestResults.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvSAATestResults.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvSAATestResults.ColumnHeadersHeight = 25;
            this.dgvSAATestResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvSAATestResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSaaName});
            this.mainTableLayout.SetColumnSpan(this.dgvSAATestResults, 3);
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(212)))), ((int)(((byte)(226)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(57)))), ((int)(((byte)(96)))));
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSAATestResults.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvSAATestResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSAATestResults.EnableHeadersVisualStyles = false;
            this.dgvSAATestResults.GridColor = System.Drawing.Color.White;
            this.dgvSAATestResults.GroupLineColor = System.Drawing.Color.DarkGray;
            this.dgvSAATestResults.Location = new System.Drawing.Point(8, 88);
            this.dgvSAATestResults.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.dgvSAATestResults.MultiSelect = false;
            this.dgvSAATestResults.Name = "dgvSAATestResults";
            this.dgvSAATestResults.RowHeadersVisible = false;
            this.dgvSAATestResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSAATestResults.ShowCellToolTips = false;
            this.dgvSAATestResults.Size = new System.Drawing.Size(1160, 40);
            this.dgvSAATestResults.TabIndex = 8;
            // 
            // colSaaName
            // 
            this.colSaaName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colSaaName.Frozen = true;
            this.colSaaName.HeaderText = "参数";
            this.colSaaName.Name = "colSaaName";
            this.colSaaName.ReadOnly = true;
            this.colSaaName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // RepeatResultPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayout);
            this.Name = "RepeatResultPanel";
            this.Size = new System.Drawing.Size(1500, 722);
            this.mainTableLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTests)).EndInit();
            this.FalgTableLayout.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCrpTests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSAATestResults)).EndInit();
            this.ResumeLayout(false);
        }

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTableLayout;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel FalgTableLayout;
        private ResultDataGridView dgvTests;
        private MRPlainButton btnMode;
        private MRPlainButton btnCancel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private EditableGraphicCtrl graphicCttrl;
        private ResultDataGridView dgvCrpTests;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCrpName;
        private ResultDataGridView dgvSAATestResults;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSaaName;
    }
}
