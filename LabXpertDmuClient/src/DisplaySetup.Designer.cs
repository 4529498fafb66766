namespace LabXpertDmuClient
{
	partial class DisplaySetup
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplaySetup));
			this.gbxReportParamsOrder = new Quavito.Hematology.PublicControls.MRGroupBox();
			this.lbItemType = new Quavito.Hematology.PublicControls.MRLabel();
			this.cbxItemType = new Quavito.Hematology.PublicControls.MRComboBox();
			this.ctrlBodyParameterSelection = new ParameterSelectionCtrl();
			this.ctrlReportParametersSelection = new ParameterSelectionCtrl();
			this.gbxColorSet = new Quavito.Hematology.PublicControls.MRGroupBox();
			this.lblHighLowFlag = new System.Windows.Forms.Label();
			this.cmbLow = new Quavito.Hematology.PublicControls.MRComboBox();
			this.cmbHigh = new Quavito.Hematology.PublicControls.MRComboBox();
			this.tbBkgL = new Quavito.Hematology.PublicControls.MRTextBox();
			this.tbBkgH = new Quavito.Hematology.PublicControls.MRTextBox();
			this.tbTextL = new Quavito.Hematology.PublicControls.MRTextBox();
			this.tbTextH = new Quavito.Hematology.PublicControls.MRTextBox();
			this.rdoBkgColor = new Quavito.Hematology.PublicControls.MRRadioButton();
			this.rdoTextColor = new Quavito.Hematology.PublicControls.MRRadioButton();
			this.gbxMicroParamsOrder = new Quavito.Hematology.PublicControls.MRGroupBox();
			this.ctrlMicroCheckParametersSelection = new ParameterSelectionCtrl();
			this.gbxDisplayCols = new Quavito.Hematology.PublicControls.MRGroupBox();
			this.ctrlSampleDisplayColumnsSelection = new CollectionSelectionControl();
			this.grpUserGuide = new Quavito.Hematology.PublicControls.MRGroupBox();
			this.btnRunUserGuide = new Quavito.Hematology.PublicControls.MRButton();
			this.gbxAnalyzers = new Quavito.Hematology.PublicControls.MRGroupBox();
			this.chk7 = new Quavito.Hematology.PublicControls.MRCheckBox();
			this.chk6 = new Quavito.Hematology.PublicControls.MRCheckBox();
			this.chk5 = new Quavito.Hematology.PublicControls.MRCheckBox();
			this.chk4 = new Quavito.Hematology.PublicControls.MRCheckBox();
			this.chk3 = new Quavito.Hematology.PublicControls.MRCheckBox();
			this.chk2 = new Quavito.Hematology.PublicControls.MRCheckBox();
			this.chk1 = new Quavito.Hematology.PublicControls.MRCheckBox();
			this.chkAll = new Quavito.Hematology.PublicControls.MRCheckBox();
			this.gbxQc = new Quavito.Hematology.PublicControls.MRGroupBox();
			this.cbSelectQcMonthType = new Quavito.Hematology.PublicControls.MRCheckBox();
			this.gbxFranceNameOrderSet = new Quavito.Hematology.PublicControls.MRGroupBox();
			this.rbFamilyNameLast = new Quavito.Hematology.PublicControls.MRRadioButton();
			this.rbFamilyNameFirst = new Quavito.Hematology.PublicControls.MRRadioButton();
			this.mrDataGridViewTextBoxColumn1 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
			this.mrDataGridViewTextBoxColumn2 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
			this.mrDataGridViewTextBoxColumn3 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
			this.mrDataGridViewTextBoxColumn4 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
			this.mrDataGridViewTextBoxColumn5 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
			this.mrDataGridViewTextBoxColumn6 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
			this.mrDataGridViewTextBoxColumn7 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
			this.mrDataGridViewTextBoxColumn8 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
			this.mrDataGridViewTextBoxColumn9 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
			this.mrDataGridViewTextBoxColumn10 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
			this.mrDataGridViewTextBoxColumn11 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
			this.mrDataGridViewTextBoxColumn12 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
			this.gbxSampleOrder = new Quavito.Hematology.PublicControls.MRGroupBox();
			this.chkUrgencySampleFirst = new Quavito.Hematology.PublicControls.MRCheckBox();
			this.mrTableLayoutPanel1 = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
			this.gbxReportParamsOrder.SuspendLayout();
			this.gbxColorSet.SuspendLayout();
			this.gbxMicroParamsOrder.SuspendLayout();
			this.gbxDisplayCols.SuspendLayout();
			this.grpUserGuide.SuspendLayout();
			this.gbxAnalyzers.SuspendLayout();
			this.gbxQc.SuspendLayout();
			this.gbxFranceNameOrderSet.SuspendLayout();
			this.gbxSampleOrder.SuspendLayout();
			this.mrTableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbxReportParamsOrder
			// 
			this.gbxReportParamsOrder.BackColor = System.Drawing.Color.Transparent;
			this.gbxReportParamsOrder.Controls.Add(this.lbItemType);
			this.gbxReportParamsOrder.Controls.Add(this.cbxItemType);
			this.gbxReportParamsOrder.Controls.Add(this.ctrlBodyParameterSelection);
			this.gbxReportParamsOrder.Controls.Add(this.ctrlReportParametersSelection);
			this.gbxReportParamsOrder.Location = new System.Drawing.Point(8, 23);
			this.gbxReportParamsOrder.Name = "gbxReportParamsOrder";
			this.gbxReportParamsOrder.Size = new System.Drawing.Size(585, 507);
			this.gbxReportParamsOrder.TabIndex = 0;
			this.gbxReportParamsOrder.TabStop = false;
			this.gbxReportParamsOrder.Text = "#报告显示顺序设置";
			// 
			// lbItemType
			// 
			this.lbItemType.AutoSize = true;
			this.lbItemType.Identifier = null;
			this.lbItemType.Image = null;
			this.lbItemType.Location = new System.Drawing.Point(21, 39);
			this.lbItemType.Name = "lbItemType";
			this.lbItemType.PageRepeatPrint = false;
			this.lbItemType.PrintId = null;
			this.lbItemType.Size = new System.Drawing.Size(59, 12);
			this.lbItemType.TabIndex = 4;
			this.lbItemType.Text = "#项目类型";
			this.lbItemType.UseMnemonic = false;
			// 
			// cbxItemType
			// 
			this.cbxItemType.AdvancedProperty.AutoSizeDropDownWith = true;
			this.cbxItemType.AdvancedProperty.DeselectInUnfocusedState = true;
			this.cbxItemType.AdvancedProperty.DeselectOnFontChanged = true;
			this.cbxItemType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
			this.cbxItemType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
			this.cbxItemType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
			this.cbxItemType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
			this.cbxItemType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxItemType.FormattingEnabled = true;
			this.cbxItemType.Location = new System.Drawing.Point(160, 36);
			this.cbxItemType.Name = "cbxItemType";
			this.cbxItemType.ReadOnly = false;
			this.cbxItemType.Size = new System.Drawing.Size(184, 20);
			this.cbxItemType.TabIndex = 3;
			// 
			// ctrlBodyParameterSelection
			// 
			this.ctrlBodyParameterSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ctrlBodyParameterSelection.BackColor = System.Drawing.Color.Transparent;
			this.ctrlBodyParameterSelection.Location = new System.Drawing.Point(7, 68);
			this.ctrlBodyParameterSelection.Name = "ctrlBodyParameterSelection";
			this.ctrlBodyParameterSelection.Size = new System.Drawing.Size(572, 433);
			this.ctrlBodyParameterSelection.TabIndex = 6;
			this.ctrlBodyParameterSelection.Visible = false;
			// 
			// ctrlReportParametersSelection
			// 
			this.ctrlReportParametersSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ctrlReportParametersSelection.BackColor = System.Drawing.Color.Transparent;
			this.ctrlReportParametersSelection.Location = new System.Drawing.Point(7, 68);
			this.ctrlReportParametersSelection.Name = "ctrlReportParametersSelection";
			this.ctrlReportParametersSelection.Size = new System.Drawing.Size(572, 433);
			this.ctrlReportParametersSelection.TabIndex = 5;
			// 
			// gbxColorSet
			// 
			this.gbxColorSet.BackColor = System.Drawing.Color.Transparent;
			this.gbxColorSet.Controls.Add(this.lblHighLowFlag);
			this.gbxColorSet.Controls.Add(this.cmbLow);
			this.gbxColorSet.Controls.Add(this.cmbHigh);
			this.gbxColorSet.Controls.Add(this.tbBkgL);
			this.gbxColorSet.Controls.Add(this.tbBkgH);
			this.gbxColorSet.Controls.Add(this.tbTextL);
			this.gbxColorSet.Controls.Add(this.tbTextH);
			this.gbxColorSet.Controls.Add(this.rdoBkgColor);
			this.gbxColorSet.Controls.Add(this.rdoTextColor);
			this.gbxColorSet.Location = new System.Drawing.Point(599, 23);
			this.gbxColorSet.Name = "gbxColorSet";
			this.gbxColorSet.Size = new System.Drawing.Size(493, 122);
			this.gbxColorSet.TabIndex = 1;
			this.gbxColorSet.TabStop = false;
			this.gbxColorSet.Text = "#参数报警颜色";
			// 
			// lblHighLowFlag
			// 
			this.lblHighLowFlag.AutoSize = true;
			this.lblHighLowFlag.Location = new System.Drawing.Point(15, 29);
			this.lblHighLowFlag.Name = "lblHighLowFlag";
			this.lblHighLowFlag.Size = new System.Drawing.Size(83, 12);
			this.lblHighLowFlag.TabIndex = 3;
			this.lblHighLowFlag.Text = "#高低报警标记";
			// 
			// cmbLow
			// 
			this.cmbLow.AdvancedProperty.AutoSizeDropDownWith = true;
			this.cmbLow.AdvancedProperty.DeselectInUnfocusedState = true;
			this.cmbLow.AdvancedProperty.DeselectOnFontChanged = true;
			this.cmbLow.AdvancedProperty.ForbidKeyboardChgeSelect = false;
			this.cmbLow.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
			this.cmbLow.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
			this.cmbLow.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
			this.cmbLow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbLow.FormattingEnabled = true;
			this.cmbLow.Location = new System.Drawing.Point(276, 22);
			this.cmbLow.MaxLength = 1;
			this.cmbLow.Name = "cmbLow";
			this.cmbLow.ReadOnly = false;
			this.cmbLow.Size = new System.Drawing.Size(50, 20);
			this.cmbLow.TabIndex = 1;
			// 
			// cmbHigh
			// 
			this.cmbHigh.AdvancedProperty.AutoSizeDropDownWith = true;
			this.cmbHigh.AdvancedProperty.DeselectInUnfocusedState = true;
			this.cmbHigh.AdvancedProperty.DeselectOnFontChanged = true;
			this.cmbHigh.AdvancedProperty.ForbidKeyboardChgeSelect = false;
			this.cmbHigh.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
			this.cmbHigh.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
			this.cmbHigh.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
			this.cmbHigh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbHigh.FormattingEnabled = true;
			this.cmbHigh.Location = new System.Drawing.Point(214, 22);
			this.cmbHigh.MaxLength = 1;
			this.cmbHigh.Name = "cmbHigh";
			this.cmbHigh.ReadOnly = false;
			this.cmbHigh.Size = new System.Drawing.Size(50, 20);
			this.cmbHigh.TabIndex = 1;
			// 
			// tbBkgL
			// 
			this.tbBkgL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(228)))), ((int)(((byte)(237)))));
			this.tbBkgL.Identifier = null;
			this.tbBkgL.Location = new System.Drawing.Point(276, 88);
			this.tbBkgL.Name = "tbBkgL";
			this.tbBkgL.PageRepeatPrint = false;
			this.tbBkgL.PrintForeColor = System.Drawing.SystemColors.WindowText;
			this.tbBkgL.PrintId = null;
			this.tbBkgL.ReadOnly = true;
			this.tbBkgL.Size = new System.Drawing.Size(50, 21);
			this.tbBkgL.TabIndex = 1;
			this.tbBkgL.Text = "L";
			this.tbBkgL.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// tbBkgH
			// 
			this.tbBkgH.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(221)))), ((int)(((byte)(185)))));
			this.tbBkgH.Identifier = null;
			this.tbBkgH.Location = new System.Drawing.Point(214, 88);
			this.tbBkgH.Name = "tbBkgH";
			this.tbBkgH.PageRepeatPrint = false;
			this.tbBkgH.PrintForeColor = System.Drawing.SystemColors.WindowText;
			this.tbBkgH.PrintId = null;
			this.tbBkgH.ReadOnly = true;
			this.tbBkgH.Size = new System.Drawing.Size(50, 21);
			this.tbBkgH.TabIndex = 1;
			this.tbBkgH.Text = "H";
			this.tbBkgH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// tbTextL
			// 
			this.tbTextL.BackColor = System.Drawing.Color.White;
			this.tbTextL.ForeColor = System.Drawing.Color.Blue;
			this.tbTextL.Identifier = null;
			this.tbTextL.Location = new System.Drawing.Point(276, 55);
			this.tbTextL.Name = "tbTextL";
			this.tbTextL.PageRepeatPrint = false;
			this.tbTextL.PrintForeColor = System.Drawing.SystemColors.WindowText;
			this.tbTextL.PrintId = null;
			this.tbTextL.ReadOnly = true;
			this.tbTextL.Size = new System.Drawing.Size(50, 21);
			this.tbTextL.TabIndex = 1;
			this.tbTextL.Text = "L";
			this.tbTextL.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// tbTextH
			// 
			this.tbTextH.BackColor = System.Drawing.Color.White;
			this.tbTextH.ForeColor = System.Drawing.Color.Red;
			this.tbTextH.Identifier = null;
			this.tbTextH.Location = new System.Drawing.Point(214, 55);
			this.tbTextH.Name = "tbTextH";
			this.tbTextH.PageRepeatPrint = false;
			this.tbTextH.PrintForeColor = System.Drawing.SystemColors.WindowText;
			this.tbTextH.PrintId = null;
			this.tbTextH.ReadOnly = true;
			this.tbTextH.Size = new System.Drawing.Size(50, 21);
			this.tbTextH.TabIndex = 1;
			this.tbTextH.Text = "H";
			this.tbTextH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// rdoBkgColor
			// 
			this.rdoBkgColor.AutoSize = true;
			this.rdoBkgColor.Image = null;
			this.rdoBkgColor.Location = new System.Drawing.Point(15, 90);
			this.rdoBkgColor.Name = "rdoBkgColor";
			this.rdoBkgColor.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.rdoBkgColor.Size = new System.Drawing.Size(85, 16);
			this.rdoBkgColor.TabIndex = 0;
			this.rdoBkgColor.TabStop = true;
			this.rdoBkgColor.Text = "#背景颜色";
			this.rdoBkgColor.UseVisualStyleBackColor = true;
			// 
			// rdoTextColor
			// 
			this.rdoTextColor.AutoSize = true;
			this.rdoTextColor.Image = null;
			this.rdoTextColor.Location = new System.Drawing.Point(15, 61);
			this.rdoTextColor.Name = "rdoTextColor";
			this.rdoTextColor.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.rdoTextColor.Size = new System.Drawing.Size(85, 16);
			this.rdoTextColor.TabIndex = 0;
			this.rdoTextColor.TabStop = true;
			this.rdoTextColor.Text = "#文本颜色";
			this.rdoTextColor.UseVisualStyleBackColor = true;
			// 
			// gbxMicroParamsOrder
			// 
			this.gbxMicroParamsOrder.BackColor = System.Drawing.Color.Transparent;
			this.gbxMicroParamsOrder.Controls.Add(this.ctrlMicroCheckParametersSelection);
			this.gbxMicroParamsOrder.Location = new System.Drawing.Point(1098, 23);
			this.gbxMicroParamsOrder.Name = "gbxMicroParamsOrder";
			this.gbxMicroParamsOrder.Size = new System.Drawing.Size(573, 507);
			this.gbxMicroParamsOrder.TabIndex = 0;
			this.gbxMicroParamsOrder.TabStop = false;
			this.gbxMicroParamsOrder.Text = "#镜检参数显示顺序设置";
			// 
			// ctrlMicroCheckParametersSelection
			// 
			this.ctrlMicroCheckParametersSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ctrlMicroCheckParametersSelection.BackColor = System.Drawing.Color.Transparent;
			this.ctrlMicroCheckParametersSelection.Location = new System.Drawing.Point(6, 30);
			this.ctrlMicroCheckParametersSelection.Name = "ctrlMicroCheckParametersSelection";
			this.ctrlMicroCheckParametersSelection.Size = new System.Drawing.Size(561, 471);
			this.ctrlMicroCheckParametersSelection.TabIndex = 0;
			// 
			// gbxDisplayCols
			// 
			this.gbxDisplayCols.BackColor = System.Drawing.Color.Transparent;
			this.gbxDisplayCols.Controls.Add(this.ctrlSampleDisplayColumnsSelection);
			this.gbxDisplayCols.Location = new System.Drawing.Point(599, 150);
			this.gbxDisplayCols.Name = "gbxDisplayCols";
			this.gbxDisplayCols.Size = new System.Drawing.Size(493, 303);
			this.gbxDisplayCols.TabIndex = 2;
			this.gbxDisplayCols.TabStop = false;
			this.gbxDisplayCols.Text = "#显示列";
			// 
			// ctrlSampleDisplayColumnsSelection
			// 
			this.ctrlSampleDisplayColumnsSelection.BackColor = System.Drawing.Color.Transparent;
			this.ctrlSampleDisplayColumnsSelection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctrlSampleDisplayColumnsSelection.Location = new System.Drawing.Point(3, 17);
			this.ctrlSampleDisplayColumnsSelection.Name = "ctrlSampleDisplayColumnsSelection";
			this.ctrlSampleDisplayColumnsSelection.Size = new System.Drawing.Size(487, 283);
			this.ctrlSampleDisplayColumnsSelection.TabIndex = 0;
			// 
			// grpUserGuide
			// 
			this.grpUserGuide.BackColor = System.Drawing.Color.Transparent;
			this.grpUserGuide.Controls.Add(this.btnRunUserGuide);
			this.grpUserGuide.Location = new System.Drawing.Point(599, 458);
			this.grpUserGuide.Name = "grpUserGuide";
			this.grpUserGuide.Size = new System.Drawing.Size(493, 72);
			this.grpUserGuide.TabIndex = 3;
			this.grpUserGuide.TabStop = false;
			this.grpUserGuide.Text = "#视图设置向导";
			// 
			// btnRunUserGuide
			// 
			this.btnRunUserGuide.BackColor = System.Drawing.Color.Transparent;
			this.btnRunUserGuide.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRunUserGuide.BackgroundImage")));
			this.btnRunUserGuide.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnRunUserGuide.ConstHeight = 34;
			this.btnRunUserGuide.FlatAppearance.BorderSize = 0;
			this.btnRunUserGuide.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnRunUserGuide.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnRunUserGuide.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnRunUserGuide.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRunUserGuide.Image = null;
			this.btnRunUserGuide.Location = new System.Drawing.Point(209, 27);
			this.btnRunUserGuide.Name = "btnRunUserGuide";
			this.btnRunUserGuide.Size = new System.Drawing.Size(241, 34);
			this.btnRunUserGuide.TabIndex = 0;
			this.btnRunUserGuide.Text = "#运行向导";
			this.btnRunUserGuide.UseVisualStyleBackColor = false;
			this.btnRunUserGuide.Click += new System.EventHandler(this.OnBtnRunUserGuide);
			// 
			// gbxAnalyzers
			// 
			this.gbxAnalyzers.BackColor = System.Drawing.Color.Transparent;
			this.gbxAnalyzers.Controls.Add(this.chk7);
			this.gbxAnalyzers.Controls.Add(this.chk6);
			this.gbxAnalyzers.Controls.Add(this.chk5);
			this.gbxAnalyzers.Controls.Add(this.chk4);
			this.gbxAnalyzers.Controls.Add(this.chk3);
			this.gbxAnalyzers.Controls.Add(this.chk2);
			this.gbxAnalyzers.Controls.Add(this.chk1);
			this.gbxAnalyzers.Controls.Add(this.chkAll);
			this.gbxAnalyzers.Location = new System.Drawing.Point(8, 537);
			this.gbxAnalyzers.Name = "gbxAnalyzers";
			this.gbxAnalyzers.Size = new System.Drawing.Size(1084, 102);
			this.gbxAnalyzers.TabIndex = 3;
			this.gbxAnalyzers.TabStop = false;
			this.gbxAnalyzers.Text = "#工作站过滤";
			// 
			// chk7
			// 
			this.chk7.AutoSize = true;
			this.chk7.Image = null;
			this.chk7.Location = new System.Drawing.Point(740, 32);
			this.chk7.Name = "chk7";
			this.chk7.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.chk7.Size = new System.Drawing.Size(23, 14);
			this.chk7.TabIndex = 1;
			this.chk7.UseVisualStyleBackColor = true;
			// 
			// chk6
			// 
			this.chk6.AutoSize = true;
			this.chk6.Image = null;
			this.chk6.Location = new System.Drawing.Point(520, 32);
			this.chk6.Name = "chk6";
			this.chk6.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.chk6.Size = new System.Drawing.Size(23, 14);
			this.chk6.TabIndex = 2;
			this.chk6.UseVisualStyleBackColor = true;
			// 
			// chk5
			// 
			this.chk5.AutoSize = true;
			this.chk5.Image = null;
			this.chk5.Location = new System.Drawing.Point(300, 32);
			this.chk5.Name = "chk5";
			this.chk5.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.chk5.Size = new System.Drawing.Size(23, 14);
			this.chk5.TabIndex = 3;
			this.chk5.UseVisualStyleBackColor = true;
			// 
			// chk4
			// 
			this.chk4.AutoSize = true;
			this.chk4.Image = null;
			this.chk4.Location = new System.Drawing.Point(740, 67);
			this.chk4.Name = "chk4";
			this.chk4.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.chk4.Size = new System.Drawing.Size(23, 14);
			this.chk4.TabIndex = 0;
			this.chk4.UseVisualStyleBackColor = true;
			this.chk4.CheckedChanged += new System.EventHandler(this.OnAnalyzerCheckedChanged);
			// 
			// chk3
			// 
			this.chk3.AutoSize = true;
			this.chk3.Image = null;
			this.chk3.Location = new System.Drawing.Point(520, 67);
			this.chk3.Name = "chk3";
			this.chk3.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.chk3.Size = new System.Drawing.Size(23, 14);
			this.chk3.TabIndex = 0;
			this.chk3.UseVisualStyleBackColor = true;
			this.chk3.CheckedChanged += new System.EventHandler(this.OnAnalyzerCheckedChanged);
			// 
			// chk2
			// 
			this.chk2.AutoSize = true;
			this.chk2.Image = null;
			this.chk2.Location = new System.Drawing.Point(300, 67);
			this.chk2.Name = "chk2";
			this.chk2.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.chk2.Size = new System.Drawing.Size(23, 14);
			this.chk2.TabIndex = 0;
			this.chk2.UseVisualStyleBackColor = true;
			this.chk2.CheckedChanged += new System.EventHandler(this.OnAnalyzerCheckedChanged);
			// 
			// chk1
			// 
			this.chk1.AutoSize = true;
			this.chk1.Image = null;
			this.chk1.Location = new System.Drawing.Point(80, 67);
			this.chk1.Name = "chk1";
			this.chk1.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.chk1.Size = new System.Drawing.Size(23, 14);
			this.chk1.TabIndex = 0;
			this.chk1.UseVisualStyleBackColor = true;
			this.chk1.CheckedChanged += new System.EventHandler(this.OnAnalyzerCheckedChanged);
			// 
			// chkAll
			// 
			this.chkAll.AutoSize = true;
			this.chkAll.Image = null;
			this.chkAll.Location = new System.Drawing.Point(80, 32);
			this.chkAll.Name = "chkAll";
			this.chkAll.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.chkAll.Size = new System.Drawing.Size(74, 16);
			this.chkAll.TabIndex = 0;
			this.chkAll.Text = "#不过滤";
			this.chkAll.UseVisualStyleBackColor = true;
			this.chkAll.CheckedChanged += new System.EventHandler(this.OnAnalyzerCheckedChanged);
			// 
			// gbxQc
			// 
			this.gbxQc.BackColor = System.Drawing.Color.Transparent;
			this.gbxQc.Controls.Add(this.cbSelectQcMonthType);
			this.gbxQc.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbxQc.Location = new System.Drawing.Point(0, 0);
			this.gbxQc.Margin = new System.Windows.Forms.Padding(0);
			this.gbxQc.Name = "gbxQc";
			this.gbxQc.Size = new System.Drawing.Size(585, 102);
			this.gbxQc.TabIndex = 4;
			this.gbxQc.TabStop = false;
			this.gbxQc.Text = "#质控设置";
			// 
			// cbSelectQcMonthType
			// 
			this.cbSelectQcMonthType.AutoSize = true;
			this.cbSelectQcMonthType.Image = null;
			this.cbSelectQcMonthType.Location = new System.Drawing.Point(80, 40);
			this.cbSelectQcMonthType.Name = "cbSelectQcMonthType";
			this.cbSelectQcMonthType.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.cbSelectQcMonthType.Size = new System.Drawing.Size(134, 16);
			this.cbSelectQcMonthType.TabIndex = 5;
			this.cbSelectQcMonthType.Text = "#允许选择质控类型";
			this.cbSelectQcMonthType.UseVisualStyleBackColor = true;
			// 
			// gbxFranceNameOrderSet
			// 
			this.gbxFranceNameOrderSet.BackColor = System.Drawing.Color.Transparent;
			this.gbxFranceNameOrderSet.Controls.Add(this.rbFamilyNameLast);
			this.gbxFranceNameOrderSet.Controls.Add(this.rbFamilyNameFirst);
			this.gbxFranceNameOrderSet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbxFranceNameOrderSet.Location = new System.Drawing.Point(592, 0);
			this.gbxFranceNameOrderSet.Margin = new System.Windows.Forms.Padding(0);
			this.gbxFranceNameOrderSet.Name = "gbxFranceNameOrderSet";
			this.gbxFranceNameOrderSet.Size = new System.Drawing.Size(1071, 102);
			this.gbxFranceNameOrderSet.TabIndex = 6;
			this.gbxFranceNameOrderSet.TabStop = false;
			this.gbxFranceNameOrderSet.Text = "自定义法国姓名顺序";
			// 
			// rbFamilyNameLast
			// 
			this.rbFamilyNameLast.AutoSize = true;
			this.rbFamilyNameLast.Image = null;
			this.rbFamilyNameLast.Location = new System.Drawing.Point(334, 40);
			this.rbFamilyNameLast.Name = "rbFamilyNameLast";
			this.rbFamilyNameLast.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.rbFamilyNameLast.Size = new System.Drawing.Size(115, 16);
			this.rbFamilyNameLast.TabIndex = 7;
			this.rbFamilyNameLast.TabStop = true;
			this.rbFamilyNameLast.Text = "姓在后，名在前";
			this.rbFamilyNameLast.UseVisualStyleBackColor = true;
			// 
			// rbFamilyNameFirst
			// 
			this.rbFamilyNameFirst.AutoSize = true;
			this.rbFamilyNameFirst.Image = null;
			this.rbFamilyNameFirst.Location = new System.Drawing.Point(80, 40);
			this.rbFamilyNameFirst.Name = "rbFamilyNameFirst";
			this.rbFamilyNameFirst.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.rbFamilyNameFirst.Size = new System.Drawing.Size(115, 16);
			this.rbFamilyNameFirst.TabIndex = 6;
			this.rbFamilyNameFirst.TabStop = true;
			this.rbFamilyNameFirst.Text = "姓在前，名在后";
			this.rbFamilyNameFirst.UseVisualStyleBackColor = true;
			// 
			// mrDataGridViewTextBoxColumn1
			// 
			this.mrDataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.mrDataGridViewTextBoxColumn1.HeaderText = "#参数名称";
			this.mrDataGridViewTextBoxColumn1.Name = "mrDataGridViewTextBoxColumn1";
			this.mrDataGridViewTextBoxColumn1.ReadOnly = true;
			this.mrDataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// mrDataGridViewTextBoxColumn2
			// 
			this.mrDataGridViewTextBoxColumn2.HeaderText = "ID";
			this.mrDataGridViewTextBoxColumn2.Name = "mrDataGridViewTextBoxColumn2";
			this.mrDataGridViewTextBoxColumn2.ReadOnly = true;
			this.mrDataGridViewTextBoxColumn2.Visible = false;
			// 
			// mrDataGridViewTextBoxColumn3
			// 
			this.mrDataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.mrDataGridViewTextBoxColumn3.HeaderText = "#参数名称";
			this.mrDataGridViewTextBoxColumn3.Name = "mrDataGridViewTextBoxColumn3";
			this.mrDataGridViewTextBoxColumn3.ReadOnly = true;
			this.mrDataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// mrDataGridViewTextBoxColumn4
			// 
			this.mrDataGridViewTextBoxColumn4.HeaderText = "ID";
			this.mrDataGridViewTextBoxColumn4.Name = "mrDataGridViewTextBoxColumn4";
			this.mrDataGridViewTextBoxColumn4.ReadOnly = true;
			this.mrDataGridViewTextBoxColumn4.Visible = false;
			// 
			// mrDataGridViewTextBoxColumn5
			// 
			this.mrDataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.mrDataGridViewTextBoxColumn5.HeaderText = "#参数名称";
			this.mrDataGridViewTextBoxColumn5.Name = "mrDataGridViewTextBoxColumn5";
			this.mrDataGridViewTextBoxColumn5.ReadOnly = true;
			this.mrDataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// mrDataGridViewTextBoxColumn6
			// 
			this.mrDataGridViewTextBoxColumn6.HeaderText = "ID";
			this.mrDataGridViewTextBoxColumn6.Name = "mrDataGridViewTextBoxColumn6";
			this.mrDataGridViewTextBoxColumn6.ReadOnly = true;
			this.mrDataGridViewTextBoxColumn6.Visible = false;
			// 
			// mrDataGridViewTextBoxColumn7
			// 
			this.mrDataGridViewTextBoxColumn7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.mrDataGridViewTextBoxColumn7.HeaderText = "#参数名称";
			this.mrDataGridViewTextBoxColumn7.Name = "mrDataGridViewTextBoxColumn7";
			this.mrDataGridViewTextBoxColumn7.ReadOnly = true;
			this.mrDataGridViewTextBoxColumn7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// mrDataGridViewTextBoxColumn8
			// 
			this.mrDataGridViewTextBoxColumn8.HeaderText = "ID";
			this.mrDataGridViewTextBoxColumn8.Name = "mrDataGridViewTextBoxColumn8";
			this.mrDataGridViewTextBoxColumn8.ReadOnly = true;
			this.mrDataGridViewTextBoxColumn8.Visible = false;
			// 
			// mrDataGridViewTextBoxColumn9
			// 
			this.mrDataGridViewTextBoxColumn9.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.mrDataGridViewTextBoxColumn9.HeaderText = "#显示列";
			this.mrDataGridViewTextBoxColumn9.Name = "mrDataGridViewTextBoxColumn9";
			this.mrDataGridViewTextBoxColumn9.ReadOnly = true;
			this.mrDataGridViewTextBoxColumn9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// mrDataGridViewTextBoxColumn10
			// 
			this.mrDataGridViewTextBoxColumn10.HeaderText = "ID";
			this.mrDataGridViewTextBoxColumn10.Name = "mrDataGridViewTextBoxColumn10";
			this.mrDataGridViewTextBoxColumn10.ReadOnly = true;
			this.mrDataGridViewTextBoxColumn10.Visible = false;
			// 
			// mrDataGridViewTextBoxColumn11
			// 
			this.mrDataGridViewTextBoxColumn11.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.mrDataGridViewTextBoxColumn11.HeaderText = "#显示列";
			this.mrDataGridViewTextBoxColumn11.Name = "mrDataGridViewTextBoxColumn11";
			this.mrDataGridViewTextBoxColumn11.ReadOnly = true;
			this.mrDataGridViewTextBoxColumn11.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// mrDataGridViewTextBoxColumn12
			// 
			this.mrDataGridViewTextBoxColumn12.HeaderText = "ID";
			this.mrDataGridViewTextBoxColumn12.Name = "mrDataGridViewTextBoxColumn12";
			this.mrDataGridViewTextBoxColumn12.ReadOnly = true;
			this.mrDataGridViewTextBoxColumn12.Visible = false;
			// 
			// gbxSampleOrder
			// 
			this.gbxSampleOrder.BackColor = System.Drawing.Color.Transparent;
			this.gbxSampleOrder.Controls.Add(this.chkUrgencySampleFirst);
			this.gbxSampleOrder.Location = new System.Drawing.Point(1098, 537);
			this.gbxSampleOrder.Name = "gbxSampleOrder";
			this.gbxSampleOrder.Size = new System.Drawing.Size(573, 102);
			this.gbxSampleOrder.TabIndex = 5;
			this.gbxSampleOrder.TabStop = false;
			this.gbxSampleOrder.Text = "#样本显示顺序";
			// 
			// chkUrgencySampleFirst
			// 
			this.chkUrgencySampleFirst.AutoSize = true;
			this.chkUrgencySampleFirst.Image = null;
			this.chkUrgencySampleFirst.Location = new System.Drawing.Point(81, 32);
			this.chkUrgencySampleFirst.Name = "chkUrgencySampleFirst";
			this.chkUrgencySampleFirst.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.chkUrgencySampleFirst.Size = new System.Drawing.Size(122, 16);
			this.chkUrgencySampleFirst.TabIndex = 6;
			this.chkUrgencySampleFirst.Text = "#危急值样本置顶";
			this.chkUrgencySampleFirst.UseVisualStyleBackColor = true;
			// 
			// mrTableLayoutPanel1
			// 
			this.mrTableLayoutPanel1.ColumnCount = 3;
			this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.38647F));
			this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
			this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 64.61353F));
			this.mrTableLayoutPanel1.Controls.Add(this.gbxQc, 0, 0);
			this.mrTableLayoutPanel1.Controls.Add(this.gbxFranceNameOrderSet, 2, 0);
			this.mrTableLayoutPanel1.Location = new System.Drawing.Point(8, 645);
			this.mrTableLayoutPanel1.Name = "mrTableLayoutPanel1";
			this.mrTableLayoutPanel1.RowCount = 1;
			this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.mrTableLayoutPanel1.Size = new System.Drawing.Size(1663, 102);
			this.mrTableLayoutPanel1.TabIndex = 7;
			// 
			// DisplaySetup
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			this.Controls.Add(this.gbxSampleOrder);
			this.Controls.Add(this.mrTableLayoutPanel1);
			this.Controls.Add(this.gbxAnalyzers);
			this.Controls.Add(this.grpUserGuide);
			this.Controls.Add(this.gbxDisplayCols);
			this.Controls.Add(this.gbxColorSet);
			this.Controls.Add(this.gbxMicroParamsOrder);
			this.Controls.Add(this.gbxReportParamsOrder);
			this.Name = "DisplaySetup";
			this.Size = new System.Drawing.Size(1680, 868);
			this.gbxReportParamsOrder.ResumeLayout(false);
			this.gbxReportParamsOrder.PerformLayout();
			this.gbxColorSet.ResumeLayout(false);
			this.gbxColorSet.PerformLayout();
			this.gbxMicroParamsOrder.ResumeLayout(false);
			this.gbxDisplayCols.ResumeLayout(false);
			this.grpUserGuide.ResumeLayout(false);
			this.gbxAnalyzers.ResumeLayout(false);
			this.gbxAnalyzers.PerformLayout();
			this.gbxQc.ResumeLayout(false);
			this.gbxQc.PerformLayout();
			this.gbxFranceNameOrderSet.ResumeLayout(false);
			this.gbxFranceNameOrderSet.PerformLayout();
			this.gbxSampleOrder.ResumeLayout(false);
			this.gbxSampleOrder.PerformLayout();
			this.mrTableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private Quavito.Hematology.PublicControls.MRGroupBox gbxReportParamsOrder;
		private Quavito.Hematology.PublicControls.MRLabel lbItemType;
		private Quavito.Hematology.PublicControls.MRComboBox cbxItemType;
		private Quavito.Hematology.PublicControls.MRGroupBox gbxColorSet;
		private Quavito.Hematology.PublicControls.MRRadioButton rdoBkgColor;
		private Quavito.Hematology.PublicControls.MRRadioButton rdoTextColor;
		private Quavito.Hematology.PublicControls.MRTextBox tbBkgL;
		private Quavito.Hematology.PublicControls.MRTextBox tbBkgH;
		private Quavito.Hematology.PublicControls.MRTextBox tbTextL;
		private Quavito.Hematology.PublicControls.MRTextBox tbTextH;
		private Quavito.Hematology.PublicControls.MRGroupBox gbxMicroParamsOrder;
		private Quavito.Hematology.PublicControls.MRGroupBox gbxDisplayCols;
		private Quavito.Hematology.PublicControls.MRGroupBox grpUserGuide;
		private Quavito.Hematology.PublicControls.MRButton btnRunUserGuide;
		private Quavito.Hematology.PublicControls.MRGroupBox gbxAnalyzers;
		private Quavito.Hematology.PublicControls.MRCheckBox chk1;
		private Quavito.Hematology.PublicControls.MRCheckBox chkAll;
		private Quavito.Hematology.PublicControls.MRCheckBox chk4;
		private Quavito.Hematology.PublicControls.MRCheckBox chk3;
		private Quavito.Hematology.PublicControls.MRCheckBox chk2;
		private Quavito.Hematology.PublicControls.MRGroupBox gbxQc;
		private Quavito.Hematology.PublicControls.MRCheckBox cbSelectQcMonthType;
		private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn mrDataGridViewTextBoxColumn1;
		private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn mrDataGridViewTextBoxColumn2;
		private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn mrDataGridViewTextBoxColumn3;
		private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn mrDataGridViewTextBoxColumn4;
		private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn mrDataGridViewTextBoxColumn5;
		private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn mrDataGridViewTextBoxColumn6;
		private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn mrDataGridViewTextBoxColumn7;
		private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn mrDataGridViewTextBoxColumn8;
		private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn mrDataGridViewTextBoxColumn9;
		private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn mrDataGridViewTextBoxColumn10;
		private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn mrDataGridViewTextBoxColumn11;
		private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn mrDataGridViewTextBoxColumn12;
		private CollectionSelectionControl ctrlSampleDisplayColumnsSelection;
		private ParameterSelectionCtrl ctrlReportParametersSelection;
		private ParameterSelectionCtrl ctrlMicroCheckParametersSelection;
		private ParameterSelectionCtrl ctrlBodyParameterSelection;
		private Quavito.Hematology.PublicControls.MRGroupBox gbxFranceNameOrderSet;
		private Quavito.Hematology.PublicControls.MRRadioButton rbFamilyNameLast;
		private Quavito.Hematology.PublicControls.MRRadioButton rbFamilyNameFirst;
		private Quavito.Hematology.PublicControls.MRTableLayoutPanel mrTableLayoutPanel1;
		private Quavito.Hematology.PublicControls.MRGroupBox gbxSampleOrder;
		private Quavito.Hematology.PublicControls.MRCheckBox chkUrgencySampleFirst;
		private Quavito.Hematology.PublicControls.MRCheckBox chk7;
		private Quavito.Hematology.PublicControls.MRCheckBox chk6;
		private Quavito.Hematology.PublicControls.MRCheckBox chk5;
		private System.Windows.Forms.Label lblHighLowFlag;
		private Quavito.Hematology.PublicControls.MRComboBox cmbLow;
		private Quavito.Hematology.PublicControls.MRComboBox cmbHigh;
	}
}
