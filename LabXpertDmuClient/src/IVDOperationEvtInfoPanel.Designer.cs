namespace LabXpertDmuClient
{
    partial class IVDOperationEvtInfoPanel
    {
        /// <summary>
        /// 设计器使用的变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvPrompt;
        private LabXpertMenuItem lxmLoad;
        private MRPlainButton btnClear;
        private MRPlainButton btnClearAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSampleId;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSerialNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTubePos;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn colReason;
        private System.Windows.Forms.DataGridViewImageColumn colHelp;

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvPrompt = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.btnClearAll = new MRPlainButton();
            this.btnClear = new MRPlainButton();
            this.lxmLoad = new LabXpertMenuItem();
            this.colSampleId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerialNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTubePos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colReason = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHelp = new System.Windows.Forms.DataGridViewImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPrompt)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvPrompt
            // 
            this.dgvPrompt.AllowUserToAddRows = false;
            this.dgvPrompt.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            this.dgvPrompt.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPrompt.BackgroundColor = System.Drawing.Color.White;
            this.dgvPrompt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvPrompt.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvPrompt.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvPrompt.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSampleId,
            this.colSerialNo,
            this.colTubePos,
            this.colTime,
            this.colReason,
            this.colHelp});
            this.dgvPrompt.CrossHeadText = null;
            this.dgvPrompt.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(216)))), ((int)(((byte)(222)))));
            this.dgvPrompt.Identifier = null;
            this.dgvPrompt.Location = new System.Drawing.Point(2, 38);
            this.dgvPrompt.Margin = new System.Windows.Forms.Padding(0);
            this.dgvPrompt.Name = "dgvPrompt";
            this.dgvPrompt.PageRepeatPrint = false;
            this.dgvPrompt.PrintId = null;
            this.dgvPrompt.ReadOnly = true;
            this.dgvPrompt.RowHeadersVisible = false;
            this.dgvPrompt.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPrompt.Size = new System.Drawing.Size(1296, 767);
            this.dgvPrompt.TabIndex = 1;
            this.dgvPrompt.UnifyUI = false;
            this.dgvPrompt.VirtualModeSortedColumn = null;
            this.dgvPrompt.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            this.dgvPrompt.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnDgvCellClick);
            this.dgvPrompt.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnDgvPromptScroll);
            this.dgvPrompt.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.OnDgvPromptCellFormatting);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "#样本编号";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 140;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "#试管位置";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 90;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTextBoxColumn3.FillWeight = 150F;
            this.dataGridViewTextBoxColumn3.HeaderText = "#提示原因";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewTextBoxColumn4.FillWeight = 150F;
            this.dataGridViewTextBoxColumn4.HeaderText = "#操作建议";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewTextBoxColumn5.FillWeight = 30F;
            this.dataGridViewTextBoxColumn5.HeaderText = "#时间";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewImageColumn1
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn1.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewImageColumn1.FillWeight = 150F;
            this.dataGridViewImageColumn1.HeaderText = "#操作建议";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Width = 90;
            // 
            // btnClearAll
            // 
            this.btnClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearAll.BackColor = System.Drawing.Color.Transparent;
            this.btnClearAll.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClearAll.BorderColor = System.Drawing.Color.White;
            this.btnClearAll.ConstHeight = 36;
            this.btnClearAll.CornerRadius = 5;
            this.btnClearAll.FlatAppearance.BorderSize = 0;
            this.btnClearAll.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnClearAll.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClearAll.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClearAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearAll.FloatImg = null;
            this.btnClearAll.FocusImg = null;
            this.btnClearAll.ForeColor = System.Drawing.Color.White;
            this.btnClearAll.Image = null;
            this.btnClearAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClearAll.InvalidImg = null;
            this.btnClearAll.Location = new System.Drawing.Point(1131, -1);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.NormalImg = null;
            this.btnClearAll.PressedImg = null;
            this.btnClearAll.ShowBorder = true;
            this.btnClearAll.Size = new System.Drawing.Size(130, 36);
            this.btnClearAll.TabIndex = 3;
            this.btnClearAll.Text = "#全部清除";
            this.btnClearAll.UseVisualStyleBackColor = false;
            this.btnClearAll.Click += new System.EventHandler(this.OnBtnClearAllClick);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.BackColor = System.Drawing.Color.Transparent;
            this.btnClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClear.BorderColor = System.Drawing.Color.White;
            this.btnClear.ConstHeight = 36;
            this.btnClear.CornerRadius = 5;
            this.btnClear.FlatAppearance.BorderSize = 0;
            this.btnClear.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnClear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClear.FloatImg = null;
            this.btnClear.FocusImg = null;
            this.btnClear.ForeColor = System.Drawing.Color.White;
            this.btnClear.Image = null;
            this.btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClear.InvalidImg = null;
            this.btnClear.Location = new System.Drawing.Point(978, -1);
            this.btnClear.Name = "btnClear";
            this.btnClear.NormalImg = null;
            this.btnClear.PressedImg = null;
            this.btnClear.ShowBorder = true;
            this.btnClear.Size = new System.Drawing.Size(130, 36);
            this.btnClear.TabIndex = 2;
            this.btnClear.Text = "#清除";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.OnBtnClearClick);
            // 
            // lxmLoad
            // 
            this.lxmLoad.AvaiableImg = global::LabXpertDmuClient.Properties.Resources.OperateHelp;
            this.lxmLoad.BackColor = System.Drawing.Color.Transparent;
            this.lxmLoad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.lxmLoad.Checked = true;
            this.lxmLoad.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.lxmLoad.CheckedForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(111)))), ((int)(((byte)(121)))));
            this.lxmLoad.Corners = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmLoad.FloatImg = null;
            this.lxmLoad.FocusImg = null;
            this.lxmLoad.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(111)))), ((int)(((byte)(121)))));
            this.lxmLoad.HasCount = false;
            this.lxmLoad.Identifier = null;
            this.lxmLoad.Image = global::LabXpertDmuClient.Properties.Resources.OperateHelp;
            this.lxmLoad.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lxmLoad.InvalidImg = null;
            this.lxmLoad.Location = new System.Drawing.Point(0, 0);
            this.lxmLoad.MinWith = 0;
            this.lxmLoad.Name = "lxmLoad";
            this.lxmLoad.Padding = new System.Windows.Forms.Padding(10, 0, 58, 0);
            this.lxmLoad.PageRepeatPrint = false;
            this.lxmLoad.PressImg = null;
            this.lxmLoad.PrintId = null;
            this.lxmLoad.Radius = 0;
            this.lxmLoad.SepLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(205)))), ((int)(((byte)(204)))));
            this.lxmLoad.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.None;
            this.lxmLoad.ShowRetestBD = false;
            this.lxmLoad.Size = new System.Drawing.Size(180, 38);
            this.lxmLoad.Style = MenuItemStyle.Slope;
            this.lxmLoad.TabIndex = 14;
            this.lxmLoad.Text = "装载样本";
            this.lxmLoad.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lxmLoad.TextCount = null;
            this.lxmLoad.UncheckedBackColor = System.Drawing.Color.Transparent;
            this.lxmLoad.UnCheckedForeColor = System.Drawing.Color.White;
            this.lxmLoad.UncheckedImg = null;
            this.lxmLoad.UseMnemonic = false;
            // 
            // colSampleId
            // 
            this.colSampleId.HeaderText = "#样本编号";
            this.colSampleId.Name = "colSampleId";
            this.colSampleId.ReadOnly = true;
            this.colSampleId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSampleId.Width = 140;
            // 
            // colSerialNo
            // 
            this.colSerialNo.HeaderText = "#流水号";
            this.colSerialNo.Name = "colSerialNo";
            this.colSerialNo.ReadOnly = true;
            this.colSerialNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSerialNo.Width = 94;
            // 
            // colTubePos
            // 
            this.colTubePos.HeaderText = "#试管位置";
            this.colTubePos.Name = "colTubePos";
            this.colTubePos.ReadOnly = true;
            this.colTubePos.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colTubePos.Width = 128;
            // 
            // colTime
            // 
            this.colTime.FillWeight = 30F;
            this.colTime.HeaderText = "#时间";
            this.colTime.Name = "colTime";
            this.colTime.ReadOnly = true;
            this.colTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colTime.Width = 115;
            this.colTime.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colReason
            // 
            this.colReason.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colReason.DefaultCellStyle = dataGridViewCellStyle7;
            this.colReason.FillWeight = 150F;
            this.colReason.HeaderText = "#提示原因";
            this.colReason.Name = "colReason";
            this.colReason.ReadOnly = true;
            this.colReason.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colHelp
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colHelp.DefaultCellStyle = dataGridViewCellStyle8;
            this.colHelp.FillWeight = 150F;
            this.colHelp.HeaderText = "#操作建议";
            this.colHelp.Name = "colHelp";
            this.colHelp.ReadOnly = true;
            this.colHelp.Width = 90;
            // 
            // IVDOperationEvtInfoPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.dgvPrompt);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.lxmLoad);
            this.Name = "IVDOperationEvtInfoPanel";
            this.Size = new System.Drawing.Size(1300, 807);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPrompt)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
