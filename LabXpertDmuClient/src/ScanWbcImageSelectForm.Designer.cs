namespace LabXpertDmuClient
{
    partial class ScanWbcImageSelectForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanWbcImageSelectForm));
            this.mainTableLayoutPanel = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.lblAllPic = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblSelectedPic = new Quavito.Hematology.PublicControls.MRLabel();
            this.dgvAllPic = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column8 = new System.Windows.Forms.DataGridViewImageColumn();
            this.Column9 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dgvSelectedPic = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.btnDelete = new Quavito.Hematology.PublicControls.MRButton();
            this.lblWbcOptTips = new Quavito.Hematology.PublicControls.MRLabel();
            this.mainTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectedPic)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainTableLayoutPanel.ColumnCount = 5;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTableLayoutPanel.Controls.Add(this.lblAllPic, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.lblSelectedPic, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.dgvAllPic, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.dgvSelectedPic, 0, 3);
            this.mainTableLayoutPanel.Controls.Add(this.btnOK, 2, 5);
            this.mainTableLayoutPanel.Controls.Add(this.btnCancel, 3, 5);
            this.mainTableLayoutPanel.Controls.Add(this.btnDelete, 0, 5);
            this.mainTableLayoutPanel.Controls.Add(this.lblWbcOptTips, 1, 0);
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(12, 40);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 7;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(1176, 898);
            this.mainTableLayoutPanel.TabIndex = 2;
            // 
            // lblAllPic
            // 
            this.lblAllPic.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAllPic.AutoSize = true;
            this.lblAllPic.Identifier = null;
            this.lblAllPic.Image = null;
            this.lblAllPic.Location = new System.Drawing.Point(3, 9);
            this.lblAllPic.Name = "lblAllPic";
            this.lblAllPic.PageRepeatPrint = false;
            this.lblAllPic.PrintId = null;
            this.lblAllPic.Size = new System.Drawing.Size(90, 21);
            this.lblAllPic.TabIndex = 0;
            this.lblAllPic.Text = "备选白细胞";
            this.lblAllPic.UseMnemonic = false;
            // 
            // lblSelectedPic
            // 
            this.lblSelectedPic.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSelectedPic.AutoSize = true;
            this.mainTableLayoutPanel.SetColumnSpan(this.lblSelectedPic, 2);
            this.lblSelectedPic.Identifier = null;
            this.lblSelectedPic.Image = null;
            this.lblSelectedPic.Location = new System.Drawing.Point(3, 667);
            this.lblSelectedPic.Name = "lblSelectedPic";
            this.lblSelectedPic.PageRepeatPrint = false;
            this.lblSelectedPic.PrintId = null;
            this.lblSelectedPic.Size = new System.Drawing.Size(116, 21);
            this.lblSelectedPic.TabIndex = 1;
            this.lblSelectedPic.Text = "#已选中白细胞";
            this.lblSelectedPic.UseMnemonic = false;
            // 
            // dgvAllPic
            // 
            this.dgvAllPic.AllowUserToAddRows = false;
            this.dgvAllPic.AllowUserToDeleteRows = false;
            this.dgvAllPic.AllowUserToResizeColumns = false;
            this.dgvAllPic.BackgroundColor = System.Drawing.Color.White;
            this.dgvAllPic.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvAllPic.ColumnHeadersVisible = false;
            this.dgvAllPic.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7,
            this.Column8,
            this.Column9});
            this.mainTableLayoutPanel.SetColumnSpan(this.dgvAllPic, 5);
            this.dgvAllPic.CrossHeadText = null;
            this.dgvAllPic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvAllPic.Identifier = null;
            this.dgvAllPic.Location = new System.Drawing.Point(0, 40);
            this.dgvAllPic.Margin = new System.Windows.Forms.Padding(0);
            this.dgvAllPic.Name = "dgvAllPic";
            this.dgvAllPic.PageRepeatPrint = false;
            this.dgvAllPic.PrintId = null;
            this.dgvAllPic.RowHeadersVisible = false;
            this.dgvAllPic.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvAllPic.Size = new System.Drawing.Size(1176, 618);
            this.dgvAllPic.TabIndex = 2;
            this.dgvAllPic.UnifyUI = false;
            this.dgvAllPic.VirtualMode = true;
            this.dgvAllPic.VirtualModeSortedColumn = null;
            this.dgvAllPic.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            this.dgvAllPic.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnDgvAllPicCellContentClick);
            this.dgvAllPic.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvAllPic_CellMouseClick);
            this.dgvAllPic.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.OnDgvAllPicCellPainting);
            this.dgvAllPic.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.OnDgvAllPicCellValueNeeded);
            this.dgvAllPic.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.OnDgvAllPicRowPostPaint);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.Column1.Name = "Column1";
            this.Column1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column1.Width = ColWidth;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Column2";
            this.Column2.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.Column2.Name = "Column2";
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.Width = ColWidth;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Column3";
            this.Column3.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.Column3.Name = "Column3";
            this.Column3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column3.Width = ColWidth;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "Column4";
            this.Column4.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.Column4.Name = "Column4";
            this.Column4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column4.Width = ColWidth;
            // 
            // Column5
            // 
            this.Column5.HeaderText = "Column5";
            this.Column5.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.Column5.Name = "Column5";
            this.Column5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column5.Width = ColWidth;
            // 
            // Column6
            // 
            this.Column6.HeaderText = "Column6";
            this.Column6.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.Column6.Name = "Column6";
            this.Column6.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column6.Width = ColWidth;
            // 
            // Column7
            // 
            this.Column7.HeaderText = "Column7";
            this.Column7.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.Column7.Name = "Column7";
            this.Column7.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column7.Width = ColWidth;
            // 
            // Column8
            // 
            this.Column8.HeaderText = "Column8";
            this.Column8.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.Column8.Name = "Column8";
            this.Column8.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column8.Width = ColWidth;
            // 
            // Column9
            // 
            this.Column9.HeaderText = "Column9";
            this.Column9.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.Column9.Name = "Column9";
            this.Column9.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column9.Width = ColWidth;
            // 
            // dgvSelectedPic
            // 
            this.dgvSelectedPic.AllowUserToAddRows = false;
            this.dgvSelectedPic.AllowUserToDeleteRows = false;
            this.dgvSelectedPic.AllowUserToResizeColumns = false;
            this.dgvSelectedPic.BackgroundColor = System.Drawing.Color.White;
            this.dgvSelectedPic.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvSelectedPic.ColumnHeadersVisible = false;
            this.mainTableLayoutPanel.SetColumnSpan(this.dgvSelectedPic, 5);
            this.dgvSelectedPic.CrossHeadText = null;
            this.dgvSelectedPic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSelectedPic.Identifier = null;
            this.dgvSelectedPic.Location = new System.Drawing.Point(0, 698);
            this.dgvSelectedPic.Margin = new System.Windows.Forms.Padding(0);
            this.dgvSelectedPic.Name = "dgvSelectedPic";
            this.dgvSelectedPic.PageRepeatPrint = false;
            this.dgvSelectedPic.PrintId = null;
            this.dgvSelectedPic.RowHeadersVisible = false;
            this.dgvSelectedPic.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvSelectedPic.Size = new System.Drawing.Size(1176, 130);
            this.dgvSelectedPic.TabIndex = 3;
            this.dgvSelectedPic.UnifyUI = false;
            this.dgvSelectedPic.VirtualModeSortedColumn = null;
            this.dgvSelectedPic.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Image = null;
            this.btnOK.Location = new System.Drawing.Point(836, 851);
            this.btnOK.Margin = new System.Windows.Forms.Padding(0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(120, 34);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.OnBtnOKClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(1036, 851);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 34);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDelete.BackgroundImage")));
            this.btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.mainTableLayoutPanel.SetColumnSpan(this.btnDelete, 2);
            this.btnDelete.ConstHeight = 34;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Image = null;
            this.btnDelete.Location = new System.Drawing.Point(10, 851);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(120, 34);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.OnBtnDeleteClick);
            // 
            // lblWbcOptTips
            // 
            this.lblWbcOptTips.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblWbcOptTips.AutoSize = true;
            this.mainTableLayoutPanel.SetColumnSpan(this.lblWbcOptTips, 4);
            this.lblWbcOptTips.Identifier = null;
            this.lblWbcOptTips.Image = null;
            this.lblWbcOptTips.Location = new System.Drawing.Point(163, 9);
            this.lblWbcOptTips.Name = "lblWbcOptTips";
            this.lblWbcOptTips.PageRepeatPrint = false;
            this.lblWbcOptTips.PrintId = null;
            this.lblWbcOptTips.Size = new System.Drawing.Size(324, 21);
            this.lblWbcOptTips.TabIndex = 0;
            this.lblWbcOptTips.Text = "#鼠标左键点击选择图片，右键点击显示原图";
            this.lblWbcOptTips.UseMnemonic = false;
            // 
            // ScanWbcImageSelectForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1200, 950);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScanWbcImageSelectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#白细胞选择";
            this.Controls.SetChildIndex(this.mainTableLayoutPanel, 0);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAllPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelectedPic)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTableLayoutPanel;
        private Quavito.Hematology.PublicControls.MRLabel lblAllPic;
        private Quavito.Hematology.PublicControls.MRLabel lblSelectedPic;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvAllPic;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvSelectedPic;
        private Quavito.Hematology.PublicControls.MRButton btnOK;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
        private System.Windows.Forms.DataGridViewImageColumn Column1;
        private System.Windows.Forms.DataGridViewImageColumn Column2;
        private System.Windows.Forms.DataGridViewImageColumn Column3;
        private System.Windows.Forms.DataGridViewImageColumn Column4;
        private System.Windows.Forms.DataGridViewImageColumn Column5;
        private System.Windows.Forms.DataGridViewImageColumn Column6;
        private System.Windows.Forms.DataGridViewImageColumn Column7;
        private System.Windows.Forms.DataGridViewImageColumn Column8;
        private System.Windows.Forms.DataGridViewImageColumn Column9;
        private Quavito.Hematology.PublicControls.MRButton btnDelete;
        private Quavito.Hematology.PublicControls.MRLabel lblWbcOptTips;
    }
}
