namespace LabXpertDmuClient
{
    using System.Windows.Forms;
    using Quavito.Hematology.PublicControls;
    partial class WbcCounterForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Quavito.Hematology.PublicControls.MRButton btnReset;
        private Quavito.Hematology.PublicControls.MRButton btnConfirm;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
        private Quavito.Hematology.PublicControls.MRLabel lblTitle;
        private WbcCalcControl wbcCalcControl;
        private MRDataGridView dgvDiffResult;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private CounterLabel currentLabel;
        private CounterLabel totalLabel;
        private DataGridViewTextBoxColumn colParamName;
        private DataGridViewTextBoxColumn colCount;
        private DataGridViewTextBoxColumn colPercent;
        private ContextMenuStrip totalMenu;
        private ToolStripMenuItem itemTwoHund;
        private ToolStripMenuItem itemOneHund;
        private ToolStripMenuItem itemFifth;
        private MRLabel lblOther;
        private MRDataGridView dgvOther;
        private DataGridViewTextBoxColumn colOtherParam;
        private DataGridViewTextBoxColumn colOtherCount;
        private DataGridViewTextBoxColumn colOtherPercent;
        private Quavito.Hematology.PublicControls.MRButton btnDelete;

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WbcCounterForm));
            this.btnReset = new Quavito.Hematology.PublicControls.MRButton();
            this.btnConfirm = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.lblTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.dgvDiffResult = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.colParamName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemTwoHund = new System.Windows.Forms.ToolStripMenuItem();
            this.itemOneHund = new System.Windows.Forms.ToolStripMenuItem();
            this.itemFifth = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalLabel = new CounterLabel();
            this.currentLabel = new CounterLabel();
            this.wbcCalcControl = new WbcCalcControl();
            this.lblOther = new Quavito.Hematology.PublicControls.MRLabel();
            this.dgvOther = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.colOtherParam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOtherCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOtherPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnDelete = new Quavito.Hematology.PublicControls.MRButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiffResult)).BeginInit();
            this.totalMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOther)).BeginInit();
            this.SuspendLayout();
            // 
            // btnReset
            // 
            this.btnReset.BackColor = System.Drawing.Color.Transparent;
            this.btnReset.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnReset.BackgroundImage")));
            this.btnReset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnReset.ConstHeight = 34;
            this.btnReset.FlatAppearance.BorderSize = 0;
            this.btnReset.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnReset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnReset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.Image = null;
            this.btnReset.Location = new System.Drawing.Point(919, 681);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(105, 34);
            this.btnReset.TabIndex = 5;
            this.btnReset.Text = "重置";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(this.OnBtnResetClick);
            // 
            // btnConfirm
            // 
            this.btnConfirm.BackColor = System.Drawing.Color.Transparent;
            this.btnConfirm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnConfirm.BackgroundImage")));
            this.btnConfirm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnConfirm.ConstHeight = 34;
            this.btnConfirm.FlatAppearance.BorderSize = 0;
            this.btnConfirm.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnConfirm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnConfirm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfirm.Image = null;
            this.btnConfirm.Location = new System.Drawing.Point(1028, 681);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(105, 34);
            this.btnConfirm.TabIndex = 6;
            this.btnConfirm.Text = "确认";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.OnBtnConfirmClick);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(1138, 681);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(105, 34);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Identifier = null;
            this.lblTitle.Image = null;
            this.lblTitle.Location = new System.Drawing.Point(882, 169);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.PageRepeatPrint = false;
            this.lblTitle.PrintId = null;
            this.lblTitle.Size = new System.Drawing.Size(122, 21);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "白细胞分类结果";
            this.lblTitle.UseMnemonic = false;
            // 
            // dgvDiffResult
            // 
            this.dgvDiffResult.AllowUserToAddRows = false;
            this.dgvDiffResult.AllowUserToDeleteRows = false;
            this.dgvDiffResult.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDiffResult.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvDiffResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParamName,
            this.colCount,
            this.colPercent});
            this.dgvDiffResult.CrossHeadText = null;
            this.dgvDiffResult.Identifier = null;
            this.dgvDiffResult.Location = new System.Drawing.Point(886, 201);
            this.dgvDiffResult.Name = "dgvDiffResult";
            this.dgvDiffResult.PageRepeatPrint = false;
            this.dgvDiffResult.PrintId = null;
            this.dgvDiffResult.ReadOnly = true;
            this.dgvDiffResult.RowHeadersVisible = false;
            this.dgvDiffResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDiffResult.Size = new System.Drawing.Size(357, 346);
            this.dgvDiffResult.TabIndex = 4;
            this.dgvDiffResult.VirtualModeSortedColumn = null;
            this.dgvDiffResult.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colParamName
            // 
            this.colParamName.HeaderText = "参数";
            this.colParamName.Name = "colParamName";
            this.colParamName.ReadOnly = true;
            this.colParamName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colCount
            // 
            this.colCount.FillWeight = 50F;
            this.colCount.HeaderText = "计数";
            this.colCount.Name = "colCount";
            this.colCount.ReadOnly = true;
            this.colCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPercent
            // 
            this.colPercent.FillWeight = 45F;
            this.colPercent.HeaderText = "%";
            this.colPercent.Name = "colPercent";
            this.colPercent.ReadOnly = true;
            this.colPercent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // totalMenu
            // 
            this.totalMenu.AutoSize = false;
            this.totalMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemTwoHund,
            this.itemOneHund,
            this.itemFifth});
            this.totalMenu.Name = "totalMenu";
            this.totalMenu.ShowImageMargin = false;
            this.totalMenu.Size = new System.Drawing.Size(200, 106);
            // 
            // itemTwoHund
            // 
            this.itemTwoHund.AutoSize = false;
            this.itemTwoHund.Name = "itemTwoHund";
            this.itemTwoHund.Size = new System.Drawing.Size(200, 34);
            this.itemTwoHund.Text = "          200";
            this.itemTwoHund.Click += new System.EventHandler(this.OnTwoHundClick);
            // 
            // itemOneHund
            // 
            this.itemOneHund.AutoSize = false;
            this.itemOneHund.Name = "itemOneHund";
            this.itemOneHund.Size = new System.Drawing.Size(200, 34);
            this.itemOneHund.Text = "          100";
            this.itemOneHund.Click += new System.EventHandler(this.OnOneHundClick);
            // 
            // itemFifth
            // 
            this.itemFifth.AutoSize = false;
            this.itemFifth.Name = "itemFifth";
            this.itemFifth.Size = new System.Drawing.Size(200, 34);
            this.itemFifth.Text = "          50";
            this.itemFifth.Click += new System.EventHandler(this.OnFifthClick);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "参数";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 195;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.FillWeight = 30F;
            this.dataGridViewTextBoxColumn2.HeaderText = "计数";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 59;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.FillWeight = 35F;
            this.dataGridViewTextBoxColumn3.HeaderText = "%";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 68;
            // 
            // totalLabel
            // 
            this.totalLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(58)))), ((int)(((byte)(73)))));
            this.totalLabel.Caption = "总数";
            this.totalLabel.Corners = ((Quavito.Hematology.PublicControls.Corners)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.totalLabel.Count = 200;
            this.totalLabel.CustomPadding = new System.Windows.Forms.Padding(5, 5, 30, 5);
            this.totalLabel.ForeColor = System.Drawing.Color.White;
            this.totalLabel.Identifier = null;
            this.totalLabel.Image = null;
            this.totalLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.totalLabel.Location = new System.Drawing.Point(1046, 57);
            this.totalLabel.Name = "totalLabel";
            this.totalLabel.Padding = new System.Windows.Forms.Padding(0, 10, 20, 0);
            this.totalLabel.PageRepeatPrint = false;
            this.totalLabel.PrintId = null;
            this.totalLabel.Size = new System.Drawing.Size(196, 100);
            this.totalLabel.TabIndex = 2;
            this.totalLabel.UseMnemonic = false;
            this.totalLabel.Click += new System.EventHandler(this.OnTotalLabelClick);
            // 
            // currentLabel
            // 
            this.currentLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(161)))), ((int)(((byte)(71)))));
            this.currentLabel.Caption = "当前计数";
            this.currentLabel.Corners = ((Quavito.Hematology.PublicControls.Corners)((Quavito.Hematology.PublicControls.Corners.NorthWest | Quavito.Hematology.PublicControls.Corners.SouthWest)));
            this.currentLabel.Count = 130;
            this.currentLabel.CustomPadding = new System.Windows.Forms.Padding(2);
            this.currentLabel.ForeColor = System.Drawing.Color.White;
            this.currentLabel.Identifier = null;
            this.currentLabel.Image = null;
            this.currentLabel.Location = new System.Drawing.Point(886, 57);
            this.currentLabel.Name = "currentLabel";
            this.currentLabel.PageRepeatPrint = false;
            this.currentLabel.PrintId = null;
            this.currentLabel.Size = new System.Drawing.Size(154, 100);
            this.currentLabel.TabIndex = 1;
            this.currentLabel.UseMnemonic = false;
            // 
            // wbcCalcControl
            // 
            this.wbcCalcControl.BackColor = System.Drawing.Color.Transparent;
            this.wbcCalcControl.KeysType = Quavito.Hematology.LabXpertServices.CounterKeysType.NumPadKeys;
            this.wbcCalcControl.Location = new System.Drawing.Point(18, 57);
            this.wbcCalcControl.MaximumSize = new System.Drawing.Size(852, 657);
            this.wbcCalcControl.MinimumSize = new System.Drawing.Size(852, 657);
            this.wbcCalcControl.Name = "wbcCalcControl";
            this.wbcCalcControl.ReadOnly = true;
            this.wbcCalcControl.Size = new System.Drawing.Size(852, 657);
            this.wbcCalcControl.TabIndex = 0;
            // 
            // lblOther
            // 
            this.lblOther.AutoSize = true;
            this.lblOther.BackColor = System.Drawing.Color.Transparent;
            this.lblOther.Identifier = null;
            this.lblOther.Image = null;
            this.lblOther.Location = new System.Drawing.Point(882, 561);
            this.lblOther.Name = "lblOther";
            this.lblOther.PageRepeatPrint = false;
            this.lblOther.PrintId = null;
            this.lblOther.Size = new System.Drawing.Size(52, 21);
            this.lblOther.TabIndex = 8;
            this.lblOther.Text = "#其它";
            this.lblOther.UseMnemonic = false;
            // 
            // dgvOther
            // 
            this.dgvOther.AllowUserToAddRows = false;
            this.dgvOther.AllowUserToDeleteRows = false;
            this.dgvOther.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvOther.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvOther.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colOtherParam,
            this.colOtherCount,
            this.colOtherPercent});
            this.dgvOther.CrossHeadText = null;
            this.dgvOther.Identifier = null;
            this.dgvOther.Location = new System.Drawing.Point(886, 591);
            this.dgvOther.Name = "dgvOther";
            this.dgvOther.PageRepeatPrint = false;
            this.dgvOther.PrintId = null;
            this.dgvOther.ReadOnly = true;
            this.dgvOther.RowHeadersVisible = false;
            this.dgvOther.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvOther.Size = new System.Drawing.Size(357, 68);
            this.dgvOther.TabIndex = 9;
            this.dgvOther.VirtualModeSortedColumn = null;
            this.dgvOther.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colOtherParam
            // 
            this.colOtherParam.HeaderText = "参数";
            this.colOtherParam.Name = "colOtherParam";
            this.colOtherParam.ReadOnly = true;
            this.colOtherParam.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOtherCount
            // 
            this.colOtherCount.FillWeight = 50F;
            this.colOtherCount.HeaderText = "计数";
            this.colOtherCount.Name = "colOtherCount";
            this.colOtherCount.ReadOnly = true;
            this.colOtherCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colOtherPercent
            // 
            this.colOtherPercent.FillWeight = 45F;
            this.colOtherPercent.HeaderText = "/100WBC";
            this.colOtherPercent.Name = "colOtherUnit";
            this.colOtherPercent.ReadOnly = true;
            this.colOtherPercent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDelete.BackgroundImage")));
            this.btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDelete.ConstHeight = 34;
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Image = null;
            this.btnDelete.Location = new System.Drawing.Point(885, 681);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(30, 34);
            this.btnDelete.TabIndex = 10;
            this.btnDelete.Text = "-";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.OnbtnDelete_Click);
            // 
            // WbcCounterForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1260, 750);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.dgvOther);
            this.Controls.Add(this.lblOther);
            this.Controls.Add(this.totalLabel);
            this.Controls.Add(this.currentLabel);
            this.Controls.Add(this.dgvDiffResult);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.wbcCalcControl);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1260, 750);
            this.MinimizeBox = false;
            this.Name = "WbcCounterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "白细胞计数工具";
            this.Controls.SetChildIndex(this.wbcCalcControl, 0);
            this.Controls.SetChildIndex(this.btnReset, 0);
            this.Controls.SetChildIndex(this.btnConfirm, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.dgvDiffResult, 0);
            this.Controls.SetChildIndex(this.currentLabel, 0);
            this.Controls.SetChildIndex(this.totalLabel, 0);
            this.Controls.SetChildIndex(this.lblOther, 0);
            this.Controls.SetChildIndex(this.dgvOther, 0);
            this.Controls.SetChildIndex(this.btnDelete, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDiffResult)).EndInit();
            this.totalMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOther)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        #endregion
    }
}
