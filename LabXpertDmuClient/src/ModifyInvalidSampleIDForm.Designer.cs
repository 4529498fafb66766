namespace LabXpertDmuClient
{
    partial class ModifyInvalidSampleIDForm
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifyInvalidSampleIDForm));
            this.mainTbl = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.dgvSamples = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.colSampleId = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colMode = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colTime = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colPos = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.lblSampleId = new Quavito.Hematology.PublicControls.MRLabel();
            this.txtSampleId = new Quavito.Hematology.PublicControls.MRTextBox();
            this.rackFlowNosControl = new LabXpertDmuClient.RackFlowNosControl();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.lblSuggestId = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnSuggestId = new LabXpertDmuClient.MRPlainButton();
            this.lblSampleTip = new Quavito.Hematology.PublicControls.MRLabel();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.mainTbl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSamples)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTbl
            // 
            this.mainTbl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.BackColor = System.Drawing.Color.Transparent;
            this.mainTbl.ColumnCount = 6;
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 122F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.mainTbl.Controls.Add(this.dgvSamples, 1, 2);
            this.mainTbl.Controls.Add(this.lblSampleId, 1, 5);
            this.mainTbl.Controls.Add(this.txtSampleId, 2, 5);
            this.mainTbl.Controls.Add(this.rackFlowNosControl, 1, 7);
            this.mainTbl.Controls.Add(this.btnCancel, 4, 9);
            this.mainTbl.Controls.Add(this.btnOK, 2, 9);
            this.mainTbl.Controls.Add(this.lblSuggestId, 1, 4);
            this.mainTbl.Controls.Add(this.btnSuggestId, 2, 4);
            this.mainTbl.Controls.Add(this.lblSampleTip, 1, 1);
            this.mainTbl.Location = new System.Drawing.Point(12, 36);
            this.mainTbl.Name = "mainTbl";
            this.mainTbl.RowCount = 11;
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.mainTbl.Size = new System.Drawing.Size(737, 452);
            this.mainTbl.TabIndex = 2;
            // 
            // dgvSamples
            // 
            this.dgvSamples.AllowUserToAddRows = false;
            this.dgvSamples.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            this.dgvSamples.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSamples.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSamples.BackgroundColor = System.Drawing.Color.White;
            this.dgvSamples.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgvSamples.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSampleId,
            this.colMode,
            this.colTime,
            this.colPos,
            this.colSelected});
            this.mainTbl.SetColumnSpan(this.dgvSamples, 4);
            this.dgvSamples.CrossHeadText = null;
            this.dgvSamples.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSamples.Identifier = null;
            this.dgvSamples.Location = new System.Drawing.Point(18, 39);
            this.dgvSamples.Name = "dgvSamples";
            this.dgvSamples.PageRepeatPrint = false;
            this.dgvSamples.PrintId = null;
            this.dgvSamples.RowHeadersVisible = false;
            this.dgvSamples.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSamples.Size = new System.Drawing.Size(701, 115);
            this.dgvSamples.TabIndex = 4;
            this.dgvSamples.VirtualModeSortedColumn = null;
            this.dgvSamples.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colSampleId
            // 
            this.colSampleId.FillWeight = 145F;
            this.colSampleId.HeaderText = "#样本编号";
            this.colSampleId.Name = "colSampleId";
            this.colSampleId.ReadOnly = true;
            this.colSampleId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colMode
            // 
            this.colMode.HeaderText = "#检验项目";
            this.colMode.Name = "colMode";
            this.colMode.ReadOnly = true;
            this.colMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colTime
            // 
            this.colTime.HeaderText = "#检验时间";
            this.colTime.Name = "colTime";
            this.colTime.ReadOnly = true;
            this.colTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPos
            // 
            this.colPos.HeaderText = "#试管位置";
            this.colPos.Name = "colPos";
            this.colPos.ReadOnly = true;
            this.colPos.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colSelected
            // 
            this.colSelected.FillWeight = 80F;
            this.colSelected.HeaderText = "#选择";
            this.colSelected.Name = "colSelected";
            this.colSelected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // lblSampleId
            // 
            this.lblSampleId.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSampleId.AutoSize = true;
            this.lblSampleId.Identifier = null;
            this.lblSampleId.Image = null;
            this.lblSampleId.Location = new System.Drawing.Point(18, 212);
            this.lblSampleId.Name = "lblSampleId";
            this.lblSampleId.PageRepeatPrint = false;
            this.lblSampleId.PrintId = null;
            this.lblSampleId.Size = new System.Drawing.Size(84, 21);
            this.lblSampleId.TabIndex = 1;
            this.lblSampleId.Text = "#样本编号";
            this.lblSampleId.UseMnemonic = false;
            // 
            // txtSampleId
            // 
            this.txtSampleId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.SetColumnSpan(this.txtSampleId, 3);
            this.txtSampleId.Identifier = null;
            this.txtSampleId.Location = new System.Drawing.Point(198, 208);
            this.txtSampleId.Name = "txtSampleId";
            this.txtSampleId.PageRepeatPrint = false;
            this.txtSampleId.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSampleId.PrintId = null;
            this.txtSampleId.Size = new System.Drawing.Size(521, 29);
            this.txtSampleId.TabIndex = 0;
            // 
            // rackFlowNosControl
            // 
            this.rackFlowNosControl.BackColor = System.Drawing.Color.Transparent;
            this.rackFlowNosControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rackFlowNosControl.BackgroundImage")));
            this.rackFlowNosControl.Location = new System.Drawing.Point(18, 248);
            this.rackFlowNosControl.MaximumSize = new System.Drawing.Size(704, 140);
            this.rackFlowNosControl.MinimumSize = new System.Drawing.Size(704, 140);
            this.rackFlowNosControl.Name = "rackFlowNosControl";
            this.rackFlowNosControl.Size = new System.Drawing.Size(704, 140);
            this.rackFlowNosControl.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(603, 400);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(116, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "#取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Image = null;
            this.btnOK.Location = new System.Drawing.Point(453, 400);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(118, 34);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "#确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.OnBtnOKClick);
            // 
            // lblSuggestId
            // 
            this.lblSuggestId.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSuggestId.AutoSize = true;
            this.lblSuggestId.Identifier = null;
            this.lblSuggestId.Image = null;
            this.lblSuggestId.Location = new System.Drawing.Point(18, 172);
            this.lblSuggestId.Name = "lblSuggestId";
            this.lblSuggestId.PageRepeatPrint = false;
            this.lblSuggestId.PrintId = null;
            this.lblSuggestId.Size = new System.Drawing.Size(116, 21);
            this.lblSuggestId.TabIndex = 1;
            this.lblSuggestId.Text = "#建议样本编号";
            this.lblSuggestId.UseMnemonic = false;
            // 
            // btnSuggestId
            // 
            this.btnSuggestId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSuggestId.BackColor = System.Drawing.Color.Transparent;
            this.btnSuggestId.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSuggestId.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.mainTbl.SetColumnSpan(this.btnSuggestId, 3);
            this.btnSuggestId.ConstHeight = 34;
            this.btnSuggestId.FlatAppearance.BorderSize = 0;
            this.btnSuggestId.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSuggestId.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSuggestId.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSuggestId.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSuggestId.FloatImg = null;
            this.btnSuggestId.FocusImg = null;
            this.btnSuggestId.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnSuggestId.Image = null;
            this.btnSuggestId.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSuggestId.InvalidImg = null;
            this.btnSuggestId.Location = new System.Drawing.Point(198, 166);
            this.btnSuggestId.Name = "btnSuggestId";
            this.btnSuggestId.NormalImg = null;
            this.btnSuggestId.PressedImg = null;
            this.btnSuggestId.ShowBorder = true;
            this.btnSuggestId.Size = new System.Drawing.Size(521, 34);
            this.btnSuggestId.TabIndex = 5;
            this.btnSuggestId.Text = "#建议样本编号";
            this.btnSuggestId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSuggestId.UseVisualStyleBackColor = false;
            this.btnSuggestId.SizeChanged += new System.EventHandler(this.OnBtnSuggestIdSizeChanged);
            this.btnSuggestId.Click += new System.EventHandler(this.OnBtnSuggestIdClick);
            // 
            // lblSampleTip
            // 
            this.lblSampleTip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSampleTip.AutoSize = true;
            this.mainTbl.SetColumnSpan(this.lblSampleTip, 4);
            this.lblSampleTip.ForeColor = System.Drawing.Color.Red;
            this.lblSampleTip.Identifier = null;
            this.lblSampleTip.Image = null;
            this.lblSampleTip.Location = new System.Drawing.Point(18, 5);
            this.lblSampleTip.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.lblSampleTip.Name = "lblSampleTip";
            this.lblSampleTip.PageRepeatPrint = false;
            this.lblSampleTip.PrintId = null;
            this.lblSampleTip.Size = new System.Drawing.Size(701, 21);
            this.lblSampleTip.TabIndex = 1;
            this.lblSampleTip.Text = "#已自动为您选择了相同位置的样本，请注意核对后再确认修改。";
            this.lblSampleTip.UseMnemonic = false;
            // 
            // refreshTimer
            // 
            this.refreshTimer.Enabled = true;
            this.refreshTimer.Interval = 3000;
            this.refreshTimer.Tick += new System.EventHandler(this.OnRefreshTimerTick);
            // 
            // ModifyInvalidSampleIDForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(761, 500);
            this.Controls.Add(this.mainTbl);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(761, 500);
            this.MinimizeBox = false;
            this.Name = "ModifyInvalidSampleIDForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#修改样本编号";
            this.Controls.SetChildIndex(this.mainTbl, 0);
            this.mainTbl.ResumeLayout(false);
            this.mainTbl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSamples)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTbl;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvSamples;
        private Quavito.Hematology.PublicControls.MRLabel lblSampleId;
        private Quavito.Hematology.PublicControls.MRTextBox txtSampleId;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
        private Quavito.Hematology.PublicControls.MRButton btnOK;
        private RackFlowNosControl rackFlowNosControl;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colSampleId;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colMode;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colTime;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colPos;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSelected;
        private Quavito.Hematology.PublicControls.MRLabel lblSuggestId;
        private MRPlainButton btnSuggestId;
        private Quavito.Hematology.PublicControls.MRLabel lblSampleTip;
        private System.Windows.Forms.Timer refreshTimer;
    }
}
