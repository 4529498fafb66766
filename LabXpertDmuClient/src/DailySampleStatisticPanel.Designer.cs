namespace LabXpertDmuClient
{
    partial class DailySampleStatisticPanel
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

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DailySampleStatisticPanel));
            this.SampleStatisticTableLayoutPanel = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.lblIvdName = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblTestAnalyseTime = new Quavito.Hematology.PublicControls.MRLabel();
            this.timePickerStart = new Quavito.Hematology.PublicControls.MRDateTimePicker();
            this.timePickerEnd = new Quavito.Hematology.PublicControls.MRDateTimePicker();
            this.lblSperator = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblInclude = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnExport = new Quavito.Hematology.PublicControls.MRButton();
            this.rdoMonthStatType = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rdoCustomStat = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.combIvdName = new Quavito.Hematology.PublicControls.MRComboBox();
            this.ckbIncludeRepeate = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.ckbIncludeBackground = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.lblStatType = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnStartStat = new Quavito.Hematology.PublicControls.MRButton();
            this.dgvStatResult = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.statDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SampleStatisticTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStatResult)).BeginInit();
            this.SuspendLayout();
            // 
            // SampleStatisticTableLayoutPanel
            // 
            this.SampleStatisticTableLayoutPanel.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.SampleStatisticTableLayoutPanel.AutoScroll = true;
            this.SampleStatisticTableLayoutPanel.ColumnCount = 14;
            this.SampleStatisticTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.SampleStatisticTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.SampleStatisticTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 133F));
            this.SampleStatisticTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 122F));
            this.SampleStatisticTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 165F));
            this.SampleStatisticTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 157F));
            this.SampleStatisticTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.SampleStatisticTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 157F));
            this.SampleStatisticTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.SampleStatisticTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 188F));
            this.SampleStatisticTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 164F));
            this.SampleStatisticTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 136F));
            this.SampleStatisticTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 154F));
            this.SampleStatisticTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.lblIvdName, 1, 2);
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.lblTestAnalyseTime, 4, 2);
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.timePickerStart, 5, 2);
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.timePickerEnd, 7, 2);
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.lblSperator, 6, 2);
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.lblInclude, 8, 2);
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.btnExport, 12, 2);
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.rdoMonthStatType, 2, 1);
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.rdoCustomStat, 3, 1);
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.combIvdName, 2, 2);
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.ckbIncludeRepeate, 9, 2);
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.ckbIncludeBackground, 10, 2);
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.lblStatType, 1, 1);
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.btnStartStat, 11, 2);
            this.SampleStatisticTableLayoutPanel.Controls.Add(this.dgvStatResult, 1, 3);
            this.SampleStatisticTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SampleStatisticTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.SampleStatisticTableLayoutPanel.Name = "SampleStatisticTableLayoutPanel";
            this.SampleStatisticTableLayoutPanel.RowCount = 5;
            this.SampleStatisticTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 14F));
            this.SampleStatisticTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.SampleStatisticTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.SampleStatisticTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.SampleStatisticTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.SampleStatisticTableLayoutPanel.Size = new System.Drawing.Size(1687, 751);
            this.SampleStatisticTableLayoutPanel.TabIndex = 0;
            // 
            // lblIvdName
            // 
            this.lblIvdName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblIvdName.AutoSize = true;
            this.lblIvdName.Identifier = null;
            this.lblIvdName.Image = null;
            this.lblIvdName.Location = new System.Drawing.Point(106, 81);
            this.lblIvdName.Name = "lblIvdName";
            this.lblIvdName.PageRepeatPrint = false;
            this.lblIvdName.PrintId = null;
            this.lblIvdName.Size = new System.Drawing.Size(59, 12);
            this.lblIvdName.TabIndex = 3;
            this.lblIvdName.Text = "#仪器名称";
            this.lblIvdName.UseMnemonic = false;
            // 
            // lblTestAnalyseTime
            // 
            this.lblTestAnalyseTime.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblTestAnalyseTime.AutoSize = true;
            this.lblTestAnalyseTime.Identifier = null;
            this.lblTestAnalyseTime.Image = null;
            this.lblTestAnalyseTime.Location = new System.Drawing.Point(526, 81);
            this.lblTestAnalyseTime.Name = "lblTestAnalyseTime";
            this.lblTestAnalyseTime.PageRepeatPrint = false;
            this.lblTestAnalyseTime.PrintId = null;
            this.lblTestAnalyseTime.Size = new System.Drawing.Size(59, 12);
            this.lblTestAnalyseTime.TabIndex = 3;
            this.lblTestAnalyseTime.Text = "#检验日期";
            this.lblTestAnalyseTime.UseMnemonic = false;
            // 
            // timePickerStart
            // 
            this.timePickerStart.AllowUserClearValue = false;
            this.timePickerStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.timePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timePickerStart.Location = new System.Drawing.Point(591, 77);
            this.timePickerStart.Name = "timePickerStart";
            this.timePickerStart.Size = new System.Drawing.Size(151, 21);
            this.timePickerStart.TabIndex = 1;
            this.timePickerStart.Value = new System.DateTime(2016, 11, 7, 20, 49, 21, 65);
            // 
            // timePickerEnd
            // 
            this.timePickerEnd.AllowUserClearValue = false;
            this.timePickerEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.timePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timePickerEnd.Location = new System.Drawing.Point(789, 77);
            this.timePickerEnd.Name = "timePickerEnd";
            this.timePickerEnd.Size = new System.Drawing.Size(151, 21);
            this.timePickerEnd.TabIndex = 2;
            this.timePickerEnd.Value = new System.DateTime(2016, 11, 7, 20, 49, 25, 75);
            // 
            // lblSperator
            // 
            this.lblSperator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSperator.AutoSize = true;
            this.lblSperator.BackColor = System.Drawing.Color.Transparent;
            this.lblSperator.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSperator.Identifier = null;
            this.lblSperator.Image = null;
            this.lblSperator.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSperator.Location = new System.Drawing.Point(748, 81);
            this.lblSperator.Name = "lblSperator";
            this.lblSperator.PageRepeatPrint = false;
            this.lblSperator.PrintId = null;
            this.lblSperator.Size = new System.Drawing.Size(35, 12);
            this.lblSperator.TabIndex = 10;
            this.lblSperator.Text = "--";
            this.lblSperator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSperator.UseMnemonic = false;
            // 
            // lblInclude
            // 
            this.lblInclude.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblInclude.AutoSize = true;
            this.lblInclude.Identifier = null;
            this.lblInclude.Image = null;
            this.lblInclude.Location = new System.Drawing.Point(985, 81);
            this.lblInclude.Name = "lblInclude";
            this.lblInclude.PageRepeatPrint = false;
            this.lblInclude.PrintId = null;
            this.lblInclude.Size = new System.Drawing.Size(47, 12);
            this.lblInclude.TabIndex = 3;
            this.lblInclude.Text = "#包含：";
            this.lblInclude.UseMnemonic = false;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnExport.BackColor = System.Drawing.Color.Transparent;
            this.btnExport.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExport.BackgroundImage")));
            this.btnExport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnExport.ConstHeight = 34;
            this.btnExport.Enabled = false;
            this.btnExport.FlatAppearance.BorderSize = 0;
            this.btnExport.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExport.Image = null;
            this.btnExport.Location = new System.Drawing.Point(1553, 70);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(121, 34);
            this.btnExport.TabIndex = 13;
            this.btnExport.Text = "#导出";
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new System.EventHandler(this.OnBtnExportClick);
            // 
            // rdoMonthStatType
            // 
            this.rdoMonthStatType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rdoMonthStatType.AutoSize = true;
            this.rdoMonthStatType.Checked = true;
            this.rdoMonthStatType.Image = null;
            this.rdoMonthStatType.Location = new System.Drawing.Point(171, 30);
            this.rdoMonthStatType.Name = "rdoMonthStatType";
            this.rdoMonthStatType.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoMonthStatType.Size = new System.Drawing.Size(73, 16);
            this.rdoMonthStatType.TabIndex = 12;
            this.rdoMonthStatType.TabStop = true;
            this.rdoMonthStatType.Text = "#月报表";
            this.rdoMonthStatType.UseVisualStyleBackColor = true;
            this.rdoMonthStatType.CheckedChanged += new System.EventHandler(this.OnRdoStatTypeCheckedChanged);
            // 
            // rdoCustomStat
            // 
            this.rdoCustomStat.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rdoCustomStat.AutoSize = true;
            this.rdoCustomStat.Image = null;
            this.rdoCustomStat.Location = new System.Drawing.Point(304, 30);
            this.rdoCustomStat.Name = "rdoCustomStat";
            this.rdoCustomStat.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoCustomStat.Size = new System.Drawing.Size(73, 16);
            this.rdoCustomStat.TabIndex = 12;
            this.rdoCustomStat.Text = "#自定义";
            this.rdoCustomStat.UseVisualStyleBackColor = true;
            this.rdoCustomStat.CheckedChanged += new System.EventHandler(this.OnRdoStatTypeCheckedChanged);
            // 
            // combIvdName
            // 
            this.combIvdName.AdvancedProperty.AutoSizeDropDownWith = true;
            this.combIvdName.AdvancedProperty.DeselectInUnfocusedState = true;
            this.combIvdName.AdvancedProperty.DeselectOnFontChanged = true;
            this.combIvdName.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.combIvdName.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.combIvdName.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.combIvdName.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.combIvdName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.SampleStatisticTableLayoutPanel.SetColumnSpan(this.combIvdName, 2);
            this.combIvdName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combIvdName.FormattingEnabled = true;
            this.combIvdName.Location = new System.Drawing.Point(171, 77);
            this.combIvdName.Name = "combIvdName";
            this.combIvdName.ReadOnly = false;
            this.combIvdName.Size = new System.Drawing.Size(219, 20);
            this.combIvdName.TabIndex = 14;
            this.combIvdName.SelectedIndexChanged += new System.EventHandler(this.OnCombIvdNameSelectedIndexChanged);
            // 
            // ckbIncludeRepeate
            // 
            this.ckbIncludeRepeate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ckbIncludeRepeate.AutoSize = true;
            this.ckbIncludeRepeate.Checked = true;
            this.ckbIncludeRepeate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbIncludeRepeate.Image = null;
            this.ckbIncludeRepeate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ckbIncludeRepeate.Location = new System.Drawing.Point(1038, 79);
            this.ckbIncludeRepeate.Name = "ckbIncludeRepeate";
            this.ckbIncludeRepeate.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ckbIncludeRepeate.Size = new System.Drawing.Size(86, 16);
            this.ckbIncludeRepeate.TabIndex = 15;
            this.ckbIncludeRepeate.Text = "#重测结果";
            this.ckbIncludeRepeate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ckbIncludeRepeate.UseVisualStyleBackColor = true;
            // 
            // ckbIncludeBackground
            // 
            this.ckbIncludeBackground.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ckbIncludeBackground.AutoSize = true;
            this.ckbIncludeBackground.Checked = true;
            this.ckbIncludeBackground.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbIncludeBackground.Image = null;
            this.ckbIncludeBackground.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ckbIncludeBackground.Location = new System.Drawing.Point(1226, 79);
            this.ckbIncludeBackground.Name = "ckbIncludeBackground";
            this.ckbIncludeBackground.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ckbIncludeBackground.Size = new System.Drawing.Size(86, 16);
            this.ckbIncludeBackground.TabIndex = 15;
            this.ckbIncludeBackground.Text = "#本底样本";
            this.ckbIncludeBackground.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ckbIncludeBackground.UseVisualStyleBackColor = true;
            // 
            // lblStatType
            // 
            this.lblStatType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblStatType.AutoSize = true;
            this.lblStatType.Identifier = null;
            this.lblStatType.Image = null;
            this.lblStatType.Location = new System.Drawing.Point(106, 32);
            this.lblStatType.Name = "lblStatType";
            this.lblStatType.PageRepeatPrint = false;
            this.lblStatType.PrintId = null;
            this.lblStatType.Size = new System.Drawing.Size(59, 12);
            this.lblStatType.TabIndex = 3;
            this.lblStatType.Text = "#统计类型";
            this.lblStatType.UseMnemonic = false;
            // 
            // btnStartStat
            // 
            this.btnStartStat.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnStartStat.BackColor = System.Drawing.Color.Transparent;
            this.btnStartStat.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnStartStat.BackgroundImage")));
            this.btnStartStat.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnStartStat.ConstHeight = 34;
            this.btnStartStat.FlatAppearance.BorderSize = 0;
            this.btnStartStat.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnStartStat.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnStartStat.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnStartStat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStartStat.Image = null;
            this.btnStartStat.Location = new System.Drawing.Point(1399, 70);
            this.btnStartStat.Name = "btnStartStat";
            this.btnStartStat.Size = new System.Drawing.Size(121, 34);
            this.btnStartStat.TabIndex = 13;
            this.btnStartStat.Text = "#开始统计";
            this.btnStartStat.UseVisualStyleBackColor = false;
            this.btnStartStat.Click += new System.EventHandler(this.OnBtnStatClick);
            // 
            // dgvStatResult
            // 
            this.dgvStatResult.AllowUserToAddRows = false;
            this.dgvStatResult.AllowUserToDeleteRows = false;
            this.dgvStatResult.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvStatResult.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvStatResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.statDate});
            this.SampleStatisticTableLayoutPanel.SetColumnSpan(this.dgvStatResult, 12);
            this.dgvStatResult.CrossHeadText = null;
            this.dgvStatResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvStatResult.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvStatResult.Identifier = null;
            this.dgvStatResult.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.dgvStatResult.Location = new System.Drawing.Point(43, 115);
            this.dgvStatResult.MultiSelect = false;
            this.dgvStatResult.Name = "dgvStatResult";
            this.dgvStatResult.PageRepeatPrint = false;
            this.dgvStatResult.PrintId = null;
            this.dgvStatResult.RowHeadersVisible = false;
            this.dgvStatResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvStatResult.Size = new System.Drawing.Size(1631, 608);
            this.dgvStatResult.TabIndex = 16;
            this.dgvStatResult.UnifyUI = false;
            this.dgvStatResult.VirtualModeSortedColumn = null;
            this.dgvStatResult.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // statDate
            // 
            this.statDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.statDate.Frozen = true;
            this.statDate.HeaderText = "#日期";
            this.statDate.MinimumWidth = 150;
            this.statDate.Name = "statDate";
            this.statDate.ReadOnly = true;
            this.statDate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.statDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.statDate.Width = 150;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            this.dataGridViewTextBoxColumn1.HeaderText = "#日期";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 150;
            // 
            // DailySampleStatisticPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.Controls.Add(this.SampleStatisticTableLayoutPanel);
            this.Name = "DailySampleStatisticPanel";
            this.Size = new System.Drawing.Size(1687, 751);
            this.SampleStatisticTableLayoutPanel.ResumeLayout(false);
            this.SampleStatisticTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStatResult)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel SampleStatisticTableLayoutPanel;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoMonthStatType;
        private Quavito.Hematology.PublicControls.MRLabel lblIvdName;
        private Quavito.Hematology.PublicControls.MRLabel lblTestAnalyseTime;
        private Quavito.Hematology.PublicControls.MRDateTimePicker timePickerStart;
        private Quavito.Hematology.PublicControls.MRDateTimePicker timePickerEnd;
        private Quavito.Hematology.PublicControls.MRLabel lblSperator;
        private Quavito.Hematology.PublicControls.MRLabel lblInclude;
        private Quavito.Hematology.PublicControls.MRButton btnStartStat;
        private Quavito.Hematology.PublicControls.MRButton btnExport;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoCustomStat;
        private Quavito.Hematology.PublicControls.MRComboBox combIvdName;
        private Quavito.Hematology.PublicControls.MRCheckBox ckbIncludeRepeate;
        private Quavito.Hematology.PublicControls.MRCheckBox ckbIncludeBackground;
        private Quavito.Hematology.PublicControls.MRLabel lblStatType;
        private Quavito.Hematology.PublicControls.MRDataGridView dgvStatResult;
        private System.Windows.Forms.DataGridViewTextBoxColumn statDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    }
}
