namespace LabXpertDmuClient
{
    partial class AdvanceSearchForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvanceSearchForm));
            this.lblInstruments = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblSampleID = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbSampleID = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblDiagnosis = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbDiagnosis = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblRemark = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbRemark = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lbLastName = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbLastName = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbSender = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblSender = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbAuditer = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblAuditer = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbTester = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblTester = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbDepartment = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblDepartment = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbChartNo = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblChartNo = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbPatientName = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblPatientName = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblSeriousNumber = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbSeriousNum = new Quavito.Hematology.PublicControls.MRTextBox();
            this.ckbResearchSample = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.btnSure = new Quavito.Hematology.PublicControls.MRButton();
            this.lblSampleDate = new Quavito.Hematology.PublicControls.MRLabel();
            this.startDateTimePicker = new Quavito.Hematology.PublicControls.MRDateTimePicker();
            this.endDateTimePicker = new Quavito.Hematology.PublicControls.MRDateTimePicker();
            this.line1 = new Quavito.Hematology.PublicControls.Line();
            this.mainTbl = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.mrTableLayoutReportTypes = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.mrCheckBoxHbA1c = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.mrCheckBoxBR = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.tbAnimalType = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblOwnerName = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbOwnerName = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblAnimalType = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnAddParam = new Quavito.Hematology.PublicControls.MRButton();
            this.btnDeleteParam = new Quavito.Hematology.PublicControls.MRButton();
            this.gboxParamSet = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.grbxFlag = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.btnFlagHistory = new Quavito.Hematology.PublicControls.MRButton();
            this.btnFlagSet = new Quavito.Hematology.PublicControls.MRButton();
            this.tbxFlagExpression = new System.Windows.Forms.TextBox();
            this.lblPrompt = new System.Windows.Forms.Label();
            this.mrDgvParamSet = new SetupDataGridView();
            this.colParam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLowerLimit = new DGVTextBoxColumn();
            this.colUpperLimit = new DGVTextBoxColumn();
            this.colRelated = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ivdFilterControl = new IvdFilterControl();
            this.mainTbl.SuspendLayout();
            this.mrTableLayoutReportTypes.SuspendLayout();
            this.gboxParamSet.SuspendLayout();
            this.grbxFlag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mrDgvParamSet)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInstruments
            // 
            this.lblInstruments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInstruments.AutoSize = true;
            this.lblInstruments.Identifier = null;
            this.lblInstruments.Image = null;
            this.lblInstruments.Location = new System.Drawing.Point(65, 107);
            this.lblInstruments.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblInstruments.Name = "lblInstruments";
            this.lblInstruments.PageRepeatPrint = false;
            this.lblInstruments.PrintId = null;
            this.lblInstruments.Size = new System.Drawing.Size(52, 21);
            this.lblInstruments.TabIndex = 41;
            this.lblInstruments.Text = "#仪器";
            this.lblInstruments.UseMnemonic = false;
            // 
            // lblSampleID
            // 
            this.lblSampleID.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSampleID.AutoSize = true;
            this.lblSampleID.Identifier = null;
            this.lblSampleID.Image = null;
            this.lblSampleID.Location = new System.Drawing.Point(33, 166);
            this.lblSampleID.Name = "lblSampleID";
            this.lblSampleID.PageRepeatPrint = false;
            this.lblSampleID.PrintId = null;
            this.lblSampleID.Size = new System.Drawing.Size(84, 21);
            this.lblSampleID.TabIndex = 29;
            this.lblSampleID.Text = "#样本编号";
            this.lblSampleID.UseMnemonic = false;
            // 
            // tbSampleID
            // 
            this.tbSampleID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.SetColumnSpan(this.tbSampleID, 2);
            this.tbSampleID.Identifier = null;
            this.tbSampleID.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbSampleID.Location = new System.Drawing.Point(123, 162);
            this.tbSampleID.MaxLength = 25;
            this.tbSampleID.Name = "tbSampleID";
            this.tbSampleID.PageRepeatPrint = false;
            this.tbSampleID.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbSampleID.PrintId = null;
            this.tbSampleID.Size = new System.Drawing.Size(173, 29);
            this.tbSampleID.TabIndex = 0;
            // 
            // lblDiagnosis
            // 
            this.lblDiagnosis.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblDiagnosis.AutoSize = true;
            this.mainTbl.SetColumnSpan(this.lblDiagnosis, 3);
            this.lblDiagnosis.Identifier = null;
            this.lblDiagnosis.Image = null;
            this.lblDiagnosis.Location = new System.Drawing.Point(346, 280);
            this.lblDiagnosis.Name = "lblDiagnosis";
            this.lblDiagnosis.PageRepeatPrint = false;
            this.lblDiagnosis.PrintId = null;
            this.lblDiagnosis.Size = new System.Drawing.Size(84, 21);
            this.lblDiagnosis.TabIndex = 41;
            this.lblDiagnosis.Text = "#临床诊断";
            this.lblDiagnosis.UseMnemonic = false;
            // 
            // tbDiagnosis
            // 
            this.tbDiagnosis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.SetColumnSpan(this.tbDiagnosis, 2);
            this.tbDiagnosis.Identifier = null;
            this.tbDiagnosis.Location = new System.Drawing.Point(436, 276);
            this.tbDiagnosis.Name = "tbDiagnosis";
            this.tbDiagnosis.PageRepeatPrint = false;
            this.tbDiagnosis.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbDiagnosis.PrintId = null;
            this.tbDiagnosis.Size = new System.Drawing.Size(173, 29);
            this.tbDiagnosis.TabIndex = 9;
            // 
            // lblRemark
            // 
            this.lblRemark.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblRemark.AutoSize = true;
            this.mainTbl.SetColumnSpan(this.lblRemark, 3);
            this.lblRemark.Identifier = null;
            this.lblRemark.Image = null;
            this.lblRemark.Location = new System.Drawing.Point(378, 318);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.PageRepeatPrint = false;
            this.lblRemark.PrintId = null;
            this.lblRemark.Size = new System.Drawing.Size(52, 21);
            this.lblRemark.TabIndex = 43;
            this.lblRemark.Text = "#备注";
            this.lblRemark.UseMnemonic = false;
            // 
            // tbRemark
            // 
            this.tbRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.SetColumnSpan(this.tbRemark, 2);
            this.tbRemark.Identifier = null;
            this.tbRemark.Location = new System.Drawing.Point(436, 314);
            this.tbRemark.Multiline = true;
            this.tbRemark.Name = "tbRemark";
            this.tbRemark.PageRepeatPrint = false;
            this.tbRemark.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbRemark.PrintId = null;
            this.mainTbl.SetRowSpan(this.tbRemark, 2);
            this.tbRemark.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbRemark.Size = new System.Drawing.Size(173, 67);
            this.tbRemark.TabIndex = 10;
            // 
            // lbLastName
            // 
            this.lbLastName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbLastName.AutoSize = true;
            this.lbLastName.Identifier = null;
            this.lbLastName.Image = null;
            this.lbLastName.Location = new System.Drawing.Point(615, 196);
            this.lbLastName.Name = "lbLastName";
            this.lbLastName.PageRepeatPrint = false;
            this.lbLastName.PrintId = null;
            this.lbLastName.Size = new System.Drawing.Size(26, 38);
            this.lbLastName.TabIndex = 31;
            this.lbLastName.Text = "#LastName";
            this.lbLastName.UseMnemonic = false;
            // 
            // tbLastName
            // 
            this.tbLastName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLastName.Identifier = null;
            this.tbLastName.Location = new System.Drawing.Point(615, 238);
            this.tbLastName.MaxLength = 50;
            this.tbLastName.Name = "tbLastName";
            this.tbLastName.PageRepeatPrint = false;
            this.tbLastName.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbLastName.PrintId = null;
            this.tbLastName.Size = new System.Drawing.Size(26, 29);
            this.tbLastName.TabIndex = 3;
            // 
            // tbSender
            // 
            this.tbSender.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.SetColumnSpan(this.tbSender, 2);
            this.tbSender.Identifier = null;
            this.tbSender.Location = new System.Drawing.Point(436, 238);
            this.tbSender.MaxLength = 50;
            this.tbSender.Name = "tbSender";
            this.tbSender.PageRepeatPrint = false;
            this.tbSender.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbSender.PrintId = null;
            this.tbSender.Size = new System.Drawing.Size(173, 29);
            this.tbSender.TabIndex = 8;
            // 
            // lblSender
            // 
            this.lblSender.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSender.AutoSize = true;
            this.mainTbl.SetColumnSpan(this.lblSender, 3);
            this.lblSender.Identifier = null;
            this.lblSender.Image = null;
            this.lblSender.Location = new System.Drawing.Point(362, 242);
            this.lblSender.Name = "lblSender";
            this.lblSender.PageRepeatPrint = false;
            this.lblSender.PrintId = null;
            this.lblSender.Size = new System.Drawing.Size(68, 21);
            this.lblSender.TabIndex = 35;
            this.lblSender.Text = "#送检者";
            this.lblSender.UseMnemonic = false;
            // 
            // tbAuditer
            // 
            this.tbAuditer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.SetColumnSpan(this.tbAuditer, 2);
            this.tbAuditer.Identifier = null;
            this.tbAuditer.Location = new System.Drawing.Point(436, 200);
            this.tbAuditer.MaxLength = 50;
            this.tbAuditer.Name = "tbAuditer";
            this.tbAuditer.PageRepeatPrint = false;
            this.tbAuditer.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbAuditer.PrintId = null;
            this.tbAuditer.Size = new System.Drawing.Size(173, 29);
            this.tbAuditer.TabIndex = 7;
            // 
            // lblAuditer
            // 
            this.lblAuditer.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblAuditer.AutoSize = true;
            this.mainTbl.SetColumnSpan(this.lblAuditer, 3);
            this.lblAuditer.Identifier = null;
            this.lblAuditer.Image = null;
            this.lblAuditer.Location = new System.Drawing.Point(362, 204);
            this.lblAuditer.Name = "lblAuditer";
            this.lblAuditer.PageRepeatPrint = false;
            this.lblAuditer.PrintId = null;
            this.lblAuditer.Size = new System.Drawing.Size(68, 21);
            this.lblAuditer.TabIndex = 39;
            this.lblAuditer.Text = "#审核者";
            this.lblAuditer.UseMnemonic = false;
            // 
            // tbTester
            // 
            this.tbTester.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.SetColumnSpan(this.tbTester, 2);
            this.tbTester.Identifier = null;
            this.tbTester.Location = new System.Drawing.Point(436, 162);
            this.tbTester.MaxLength = 50;
            this.tbTester.Name = "tbTester";
            this.tbTester.PageRepeatPrint = false;
            this.tbTester.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbTester.PrintId = null;
            this.tbTester.Size = new System.Drawing.Size(173, 29);
            this.tbTester.TabIndex = 6;
            // 
            // lblTester
            // 
            this.lblTester.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblTester.AutoSize = true;
            this.mainTbl.SetColumnSpan(this.lblTester, 3);
            this.lblTester.Identifier = null;
            this.lblTester.Image = null;
            this.lblTester.Location = new System.Drawing.Point(362, 166);
            this.lblTester.Name = "lblTester";
            this.lblTester.PageRepeatPrint = false;
            this.lblTester.PrintId = null;
            this.lblTester.Size = new System.Drawing.Size(68, 21);
            this.lblTester.TabIndex = 37;
            this.lblTester.Text = "#检验者";
            this.lblTester.UseMnemonic = false;
            // 
            // cmbDepartment
            // 
            this.cmbDepartment.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbDepartment.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbDepartment.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbDepartment.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbDepartment.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbDepartment.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbDepartment.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbDepartment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDepartment.Location = new System.Drawing.Point(615, 352);
            this.cmbDepartment.MaxLength = 20;
            this.cmbDepartment.Name = "cmbDepartment";
            this.cmbDepartment.ReadOnly = false;
            this.cmbDepartment.Size = new System.Drawing.Size(26, 29);
            this.cmbDepartment.TabIndex = 5;
            this.cmbDepartment.Visible = false;
            // 
            // lblDepartment
            // 
            this.lblDepartment.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblDepartment.AutoSize = true;
            this.lblDepartment.Identifier = null;
            this.lblDepartment.Image = null;
            this.lblDepartment.Location = new System.Drawing.Point(615, 310);
            this.lblDepartment.Name = "lblDepartment";
            this.lblDepartment.PageRepeatPrint = false;
            this.lblDepartment.PrintId = null;
            this.lblDepartment.Size = new System.Drawing.Size(26, 38);
            this.lblDepartment.TabIndex = 45;
            this.lblDepartment.Text = "#科室";
            this.lblDepartment.UseMnemonic = false;
            this.lblDepartment.Visible = false;
            // 
            // tbChartNo
            // 
            this.tbChartNo.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitAlphaOnly;
            this.tbChartNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.SetColumnSpan(this.tbChartNo, 2);
            this.tbChartNo.Identifier = null;
            this.tbChartNo.Location = new System.Drawing.Point(123, 276);
            this.tbChartNo.MaxLength = 20;
            this.tbChartNo.Name = "tbChartNo";
            this.tbChartNo.PageRepeatPrint = false;
            this.tbChartNo.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbChartNo.PrintId = null;
            this.tbChartNo.Size = new System.Drawing.Size(173, 29);
            this.tbChartNo.TabIndex = 4;
            // 
            // lblChartNo
            // 
            this.lblChartNo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblChartNo.AutoSize = true;
            this.lblChartNo.Identifier = null;
            this.lblChartNo.Image = null;
            this.lblChartNo.Location = new System.Drawing.Point(49, 280);
            this.lblChartNo.Name = "lblChartNo";
            this.lblChartNo.PageRepeatPrint = false;
            this.lblChartNo.PrintId = null;
            this.lblChartNo.Size = new System.Drawing.Size(68, 21);
            this.lblChartNo.TabIndex = 33;
            this.lblChartNo.Text = "#病历号";
            this.lblChartNo.UseMnemonic = false;
            // 
            // tbPatientName
            // 
            this.tbPatientName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.SetColumnSpan(this.tbPatientName, 2);
            this.tbPatientName.Identifier = null;
            this.tbPatientName.Location = new System.Drawing.Point(123, 238);
            this.tbPatientName.MaxLength = 50;
            this.tbPatientName.Name = "tbPatientName";
            this.tbPatientName.PageRepeatPrint = false;
            this.tbPatientName.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbPatientName.PrintId = null;
            this.tbPatientName.Size = new System.Drawing.Size(173, 29);
            this.tbPatientName.TabIndex = 2;
            // 
            // lblPatientName
            // 
            this.lblPatientName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblPatientName.AutoSize = true;
            this.lblPatientName.Identifier = null;
            this.lblPatientName.Image = null;
            this.lblPatientName.Location = new System.Drawing.Point(65, 242);
            this.lblPatientName.Name = "lblPatientName";
            this.lblPatientName.PageRepeatPrint = false;
            this.lblPatientName.PrintId = null;
            this.lblPatientName.Size = new System.Drawing.Size(52, 21);
            this.lblPatientName.TabIndex = 31;
            this.lblPatientName.Text = "#姓名";
            this.lblPatientName.UseMnemonic = false;
            // 
            // lblSeriousNumber
            // 
            this.lblSeriousNumber.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSeriousNumber.AutoSize = true;
            this.lblSeriousNumber.Identifier = null;
            this.lblSeriousNumber.Image = null;
            this.lblSeriousNumber.Location = new System.Drawing.Point(49, 204);
            this.lblSeriousNumber.Name = "lblSeriousNumber";
            this.lblSeriousNumber.PageRepeatPrint = false;
            this.lblSeriousNumber.PrintId = null;
            this.lblSeriousNumber.Size = new System.Drawing.Size(68, 21);
            this.lblSeriousNumber.TabIndex = 46;
            this.lblSeriousNumber.Text = "#流水号";
            this.lblSeriousNumber.UseMnemonic = false;
            // 
            // tbSeriousNum
            // 
            this.tbSeriousNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.SetColumnSpan(this.tbSeriousNum, 2);
            this.tbSeriousNum.Identifier = null;
            this.tbSeriousNum.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbSeriousNum.Location = new System.Drawing.Point(123, 200);
            this.tbSeriousNum.MaxLength = 25;
            this.tbSeriousNum.Name = "tbSeriousNum";
            this.tbSeriousNum.PageRepeatPrint = false;
            this.tbSeriousNum.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbSeriousNum.PrintId = null;
            this.tbSeriousNum.Size = new System.Drawing.Size(173, 29);
            this.tbSeriousNum.TabIndex = 1;
            // 
            // ckbResearchSample
            // 
            this.ckbResearchSample.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ckbResearchSample.AutoSize = true;
            this.mainTbl.SetColumnSpan(this.ckbResearchSample, 6);
            this.ckbResearchSample.Image = null;
            this.ckbResearchSample.Location = new System.Drawing.Point(123, 60);
            this.ckbResearchSample.Name = "ckbResearchSample";
            this.ckbResearchSample.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ckbResearchSample.Size = new System.Drawing.Size(159, 14);
            this.ckbResearchSample.TabIndex = 46;
            this.ckbResearchSample.Text = "#仅搜索科研样本";
            this.ckbResearchSample.UseVisualStyleBackColor = true;
            this.ckbResearchSample.Visible = false;
            // 
            // btnSure
            // 
            this.btnSure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSure.BackColor = System.Drawing.Color.Transparent;
            this.btnSure.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSure.BackgroundImage")));
            this.btnSure.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSure.ConstHeight = 34;
            this.btnSure.FlatAppearance.BorderSize = 0;
            this.btnSure.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSure.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSure.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSure.Image = null;
            this.btnSure.Location = new System.Drawing.Point(496, 445);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(159, 34);
            this.btnSure.TabIndex = 50;
            this.btnSure.Text = "Sure";
            this.btnSure.UseVisualStyleBackColor = false;
            this.btnSure.Click += new System.EventHandler(this.OnSureClick);
            // 
            // lblSampleDate
            // 
            this.lblSampleDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSampleDate.AutoSize = true;
            this.lblSampleDate.Identifier = null;
            this.lblSampleDate.Image = null;
            this.lblSampleDate.Location = new System.Drawing.Point(33, 23);
            this.lblSampleDate.Name = "lblSampleDate";
            this.lblSampleDate.PageRepeatPrint = false;
            this.lblSampleDate.PrintId = null;
            this.lblSampleDate.Size = new System.Drawing.Size(84, 21);
            this.lblSampleDate.TabIndex = 28;
            this.lblSampleDate.Text = "#检验日期";
            this.lblSampleDate.UseMnemonic = false;
            // 
            // startDateTimePicker
            // 
            this.startDateTimePicker.AllowUserClearValue = false;
            this.startDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.SetColumnSpan(this.startDateTimePicker, 3);
            this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.startDateTimePicker.Location = new System.Drawing.Point(123, 19);
            this.startDateTimePicker.Name = "startDateTimePicker";
            this.startDateTimePicker.Size = new System.Drawing.Size(230, 29);
            this.startDateTimePicker.TabIndex = 0;
            this.startDateTimePicker.Value = new System.DateTime(2014, 9, 18, 16, 13, 49, 374);
            // 
            // endDateTimePicker
            // 
            this.endDateTimePicker.AllowUserClearValue = false;
            this.endDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.SetColumnSpan(this.endDateTimePicker, 3);
            this.endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.endDateTimePicker.Location = new System.Drawing.Point(379, 19);
            this.endDateTimePicker.Name = "endDateTimePicker";
            this.endDateTimePicker.Size = new System.Drawing.Size(230, 29);
            this.endDateTimePicker.TabIndex = 1;
            this.endDateTimePicker.Value = new System.DateTime(2014, 9, 18, 16, 13, 53, 679);
            // 
            // line1
            // 
            this.line1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.line1.BackColor = System.Drawing.Color.Transparent;
            this.line1.Identifier = null;
            this.line1.LineEndCap = System.Drawing.Drawing2D.LineCap.Square;
            this.line1.LineStartCap = System.Drawing.Drawing2D.LineCap.Square;
            this.line1.LineStyle = Quavito.Hematology.PublicControls.LineStyle.Horizontal;
            this.line1.LineWidth = 1F;
            this.line1.Location = new System.Drawing.Point(359, 19);
            this.line1.Name = "line1";
            this.line1.PageRepeatPrint = false;
            this.line1.PrintId = null;
            this.line1.Size = new System.Drawing.Size(14, 28);
            this.line1.TabIndex = 4;
            this.line1.Text = "line1";
            // 
            // mainTbl
            // 
            this.mainTbl.BackColor = System.Drawing.Color.Transparent;
            this.mainTbl.ColumnCount = 11;
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.5F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.5F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.mainTbl.Controls.Add(this.tbRemark, 7, 9);
            this.mainTbl.Controls.Add(this.lblRemark, 4, 9);
            this.mainTbl.Controls.Add(this.tbDiagnosis, 7, 8);
            this.mainTbl.Controls.Add(this.lblDiagnosis, 4, 8);
            this.mainTbl.Controls.Add(this.tbSampleID, 2, 5);
            this.mainTbl.Controls.Add(this.lblSampleID, 1, 5);
            this.mainTbl.Controls.Add(this.lblInstruments, 1, 4);
            this.mainTbl.Controls.Add(this.startDateTimePicker, 2, 1);
            this.mainTbl.Controls.Add(this.line1, 5, 1);
            this.mainTbl.Controls.Add(this.lblSampleDate, 1, 1);
            this.mainTbl.Controls.Add(this.tbSender, 7, 7);
            this.mainTbl.Controls.Add(this.ckbResearchSample, 2, 2);
            this.mainTbl.Controls.Add(this.lblSender, 4, 7);
            this.mainTbl.Controls.Add(this.endDateTimePicker, 6, 1);
            this.mainTbl.Controls.Add(this.tbAuditer, 7, 6);
            this.mainTbl.Controls.Add(this.ivdFilterControl, 2, 4);
            this.mainTbl.Controls.Add(this.lblAuditer, 4, 6);
            this.mainTbl.Controls.Add(this.lblSeriousNumber, 1, 6);
            this.mainTbl.Controls.Add(this.tbTester, 7, 5);
            this.mainTbl.Controls.Add(this.tbSeriousNum, 2, 6);
            this.mainTbl.Controls.Add(this.lblTester, 4, 5);
            this.mainTbl.Controls.Add(this.lblPatientName, 1, 7);
            this.mainTbl.Controls.Add(this.tbPatientName, 2, 7);
            this.mainTbl.Controls.Add(this.lblChartNo, 1, 8);
            this.mainTbl.Controls.Add(this.tbChartNo, 2, 8);
            this.mainTbl.Controls.Add(this.mrTableLayoutReportTypes, 2, 3);
            this.mainTbl.Controls.Add(this.tbAnimalType, 2, 9);
            this.mainTbl.Controls.Add(this.lblOwnerName, 1, 10);
            this.mainTbl.Controls.Add(this.tbOwnerName, 2, 10);
            this.mainTbl.Controls.Add(this.cmbDepartment, 9, 10);
            this.mainTbl.Controls.Add(this.lblAnimalType, 1, 9);
            this.mainTbl.Controls.Add(this.lblDepartment, 9, 9);
            this.mainTbl.Controls.Add(this.tbLastName, 9, 7);
            this.mainTbl.Controls.Add(this.lbLastName, 9, 6);
            this.mainTbl.Location = new System.Drawing.Point(10, 34);
            this.mainTbl.Name = "mainTbl";
            this.mainTbl.RowCount = 13;
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.18169F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 18.0857F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.28877F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.28877F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.28877F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.28877F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.28877F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.28877F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.mainTbl.Size = new System.Drawing.Size(652, 398);
            this.mainTbl.TabIndex = 3;
            // 
            // mrTableLayoutReportTypes
            // 
            this.mrTableLayoutReportTypes.ColumnCount = 2;
            this.mainTbl.SetColumnSpan(this.mrTableLayoutReportTypes, 9);
            this.mrTableLayoutReportTypes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mrTableLayoutReportTypes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mrTableLayoutReportTypes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mrTableLayoutReportTypes.Controls.Add(this.mrCheckBoxHbA1c, 1, 0);
            this.mrTableLayoutReportTypes.Controls.Add(this.mrCheckBoxBR, 0, 0);
            this.mrTableLayoutReportTypes.Location = new System.Drawing.Point(123, 80);
            this.mrTableLayoutReportTypes.Name = "mrTableLayoutReportTypes";
            this.mrTableLayoutReportTypes.RowCount = 1;
            this.mrTableLayoutReportTypes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mrTableLayoutReportTypes.Size = new System.Drawing.Size(487, 14);
            this.mrTableLayoutReportTypes.TabIndex = 53;
            // 
            // mrCheckBoxHbA1c
            // 
            this.mrCheckBoxHbA1c.AutoSize = true;
            this.mrCheckBoxHbA1c.Image = null;
            this.mrCheckBoxHbA1c.Location = new System.Drawing.Point(246, 3);
            this.mrCheckBoxHbA1c.Name = "mrCheckBoxHbA1c";
            this.mrCheckBoxHbA1c.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mrCheckBoxHbA1c.Size = new System.Drawing.Size(79, 8);
            this.mrCheckBoxHbA1c.TabIndex = 4;
            this.mrCheckBoxHbA1c.Text = "#糖化";
            this.mrCheckBoxHbA1c.UseVisualStyleBackColor = true;
            // 
            // mrCheckBoxBR
            // 
            this.mrCheckBoxBR.AutoSize = true;
            this.mrCheckBoxBR.Image = null;
            this.mrCheckBoxBR.Location = new System.Drawing.Point(3, 3);
            this.mrCheckBoxBR.Name = "mrCheckBoxBR";
            this.mrCheckBoxBR.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.mrCheckBoxBR.Size = new System.Drawing.Size(95, 8);
            this.mrCheckBoxBR.TabIndex = 3;
            this.mrCheckBoxBR.Text = "#血常规";
            this.mrCheckBoxBR.UseVisualStyleBackColor = true;
            // 
            // tbAnimalType
            // 
            this.tbAnimalType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.SetColumnSpan(this.tbAnimalType, 2);
            this.tbAnimalType.Identifier = null;
            this.tbAnimalType.Location = new System.Drawing.Point(123, 314);
            this.tbAnimalType.MaxLength = 50;
            this.tbAnimalType.Name = "tbAnimalType";
            this.tbAnimalType.PageRepeatPrint = false;
            this.tbAnimalType.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbAnimalType.PrintId = null;
            this.tbAnimalType.Size = new System.Drawing.Size(173, 29);
            this.tbAnimalType.TabIndex = 54;
            // 
            // lblOwnerName
            // 
            this.lblOwnerName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblOwnerName.AutoSize = true;
            this.lblOwnerName.Identifier = null;
            this.lblOwnerName.Image = null;
            this.lblOwnerName.Location = new System.Drawing.Point(33, 356);
            this.lblOwnerName.Name = "lblOwnerName";
            this.lblOwnerName.PageRepeatPrint = false;
            this.lblOwnerName.PrintId = null;
            this.lblOwnerName.Size = new System.Drawing.Size(84, 21);
            this.lblOwnerName.TabIndex = 45;
            this.lblOwnerName.Text = "#主人姓名";
            this.lblOwnerName.UseMnemonic = false;
            // 
            // tbOwnerName
            // 
            this.tbOwnerName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTbl.SetColumnSpan(this.tbOwnerName, 2);
            this.tbOwnerName.Identifier = null;
            this.tbOwnerName.Location = new System.Drawing.Point(123, 352);
            this.tbOwnerName.MaxLength = 50;
            this.tbOwnerName.Name = "tbOwnerName";
            this.tbOwnerName.PageRepeatPrint = false;
            this.tbOwnerName.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbOwnerName.PrintId = null;
            this.tbOwnerName.Size = new System.Drawing.Size(173, 29);
            this.tbOwnerName.TabIndex = 54;
            // 
            // lblAnimalType
            // 
            this.lblAnimalType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblAnimalType.AutoSize = true;
            this.lblAnimalType.Identifier = null;
            this.lblAnimalType.Image = null;
            this.lblAnimalType.Location = new System.Drawing.Point(33, 318);
            this.lblAnimalType.Name = "lblAnimalType";
            this.lblAnimalType.PageRepeatPrint = false;
            this.lblAnimalType.PrintId = null;
            this.lblAnimalType.Size = new System.Drawing.Size(84, 21);
            this.lblAnimalType.TabIndex = 45;
            this.lblAnimalType.Text = "#动物类型";
            this.lblAnimalType.UseMnemonic = false;
            // 
            // btnAddParam
            // 
            this.btnAddParam.BackColor = System.Drawing.Color.Transparent;
            this.btnAddParam.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddParam.BackgroundImage")));
            this.btnAddParam.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAddParam.ConstHeight = 34;
            this.btnAddParam.FlatAppearance.BorderSize = 0;
            this.btnAddParam.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAddParam.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAddParam.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAddParam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddParam.Image = null;
            this.btnAddParam.Location = new System.Drawing.Point(544, 53);
            this.btnAddParam.Name = "btnAddParam";
            this.btnAddParam.Size = new System.Drawing.Size(99, 34);
            this.btnAddParam.TabIndex = 51;
            this.btnAddParam.Text = "添加";
            this.btnAddParam.UseVisualStyleBackColor = false;
            this.btnAddParam.Click += new System.EventHandler(this.OnBtnAddParamClick);
            // 
            // btnDeleteParam
            // 
            this.btnDeleteParam.BackColor = System.Drawing.Color.Transparent;
            this.btnDeleteParam.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteParam.BackgroundImage")));
            this.btnDeleteParam.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDeleteParam.ConstHeight = 34;
            this.btnDeleteParam.FlatAppearance.BorderSize = 0;
            this.btnDeleteParam.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteParam.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteParam.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDeleteParam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteParam.Image = null;
            this.btnDeleteParam.Location = new System.Drawing.Point(544, 106);
            this.btnDeleteParam.Name = "btnDeleteParam";
            this.btnDeleteParam.Size = new System.Drawing.Size(99, 34);
            this.btnDeleteParam.TabIndex = 52;
            this.btnDeleteParam.Text = "删除";
            this.btnDeleteParam.UseVisualStyleBackColor = false;
            this.btnDeleteParam.Click += new System.EventHandler(this.OnBtnDeleteParamClick);
            // 
            // gboxParamSet
            // 
            this.gboxParamSet.BackColor = System.Drawing.Color.Transparent;
            this.gboxParamSet.Controls.Add(this.mrDgvParamSet);
            this.gboxParamSet.Controls.Add(this.btnDeleteParam);
            this.gboxParamSet.Controls.Add(this.btnAddParam);
            this.gboxParamSet.CustomSkin = false;
            this.gboxParamSet.Location = new System.Drawing.Point(10, 626);
            this.gboxParamSet.Name = "gboxParamSet";
            this.gboxParamSet.Size = new System.Drawing.Size(651, 180);
            this.gboxParamSet.TabIndex = 54;
            this.gboxParamSet.TabStop = false;
            this.gboxParamSet.Text = "参数条件";
            this.gboxParamSet.Visible = false;
            // 
            // grbxFlag
            // 
            this.grbxFlag.BackColor = System.Drawing.Color.Transparent;
            this.grbxFlag.Controls.Add(this.btnFlagHistory);
            this.grbxFlag.Controls.Add(this.btnFlagSet);
            this.grbxFlag.Controls.Add(this.tbxFlagExpression);
            this.grbxFlag.CustomSkin = false;
            this.grbxFlag.Location = new System.Drawing.Point(12, 490);
            this.grbxFlag.Name = "grbxFlag";
            this.grbxFlag.Size = new System.Drawing.Size(633, 109);
            this.grbxFlag.TabIndex = 54;
            this.grbxFlag.TabStop = false;
            this.grbxFlag.Text = "Flag报警条件";
            this.grbxFlag.Visible = false;
            // 
            // btnFlagHistory
            // 
            this.btnFlagHistory.BackColor = System.Drawing.Color.Transparent;
            this.btnFlagHistory.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFlagHistory.BackgroundImage")));
            this.btnFlagHistory.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFlagHistory.ConstHeight = 34;
            this.btnFlagHistory.FlatAppearance.BorderSize = 0;
            this.btnFlagHistory.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnFlagHistory.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFlagHistory.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFlagHistory.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFlagHistory.ForeColor = System.Drawing.Color.Black;
            this.btnFlagHistory.Image = null;
            this.btnFlagHistory.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnFlagHistory.Location = new System.Drawing.Point(529, 24);
            this.btnFlagHistory.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnFlagHistory.Name = "btnFlagHistory";
            this.btnFlagHistory.Size = new System.Drawing.Size(99, 34);
            this.btnFlagHistory.TabIndex = 22;
            this.btnFlagHistory.Text = "搜索历史";
            this.btnFlagHistory.UseVisualStyleBackColor = true;
            this.btnFlagHistory.Click += new System.EventHandler(this.OnBtnHistoryClick);
            // 
            // btnFlagSet
            // 
            this.btnFlagSet.BackColor = System.Drawing.Color.Transparent;
            this.btnFlagSet.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFlagSet.BackgroundImage")));
            this.btnFlagSet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFlagSet.ConstHeight = 34;
            this.btnFlagSet.FlatAppearance.BorderSize = 0;
            this.btnFlagSet.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnFlagSet.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFlagSet.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFlagSet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFlagSet.ForeColor = System.Drawing.Color.Black;
            this.btnFlagSet.Image = null;
            this.btnFlagSet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnFlagSet.Location = new System.Drawing.Point(529, 67);
            this.btnFlagSet.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnFlagSet.Name = "btnFlagSet";
            this.btnFlagSet.Size = new System.Drawing.Size(99, 34);
            this.btnFlagSet.TabIndex = 22;
            this.btnFlagSet.Text = "设置";
            this.btnFlagSet.UseVisualStyleBackColor = true;
            this.btnFlagSet.Click += new System.EventHandler(this.OnBtnFlagSetClick);
            // 
            // tbxFlagExpression
            // 
            this.tbxFlagExpression.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxFlagExpression.Location = new System.Drawing.Point(9, 25);
            this.tbxFlagExpression.Multiline = true;
            this.tbxFlagExpression.Name = "tbxFlagExpression";
            this.tbxFlagExpression.ReadOnly = true;
            this.tbxFlagExpression.Size = new System.Drawing.Size(513, 71);
            this.tbxFlagExpression.TabIndex = 23;
            this.tbxFlagExpression.TabStop = false;
            // 
            // lblPrompt
            // 
            this.lblPrompt.BackColor = System.Drawing.Color.Transparent;
            this.lblPrompt.Location = new System.Drawing.Point(17, 439);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(633, 48);
            this.lblPrompt.TabIndex = 55;
            this.lblPrompt.Text = "*提示：使用参数或报警条件搜索时，耗时比较长，请尽量在仪器空闲时执行。";
            this.lblPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPrompt.Visible = false;
            // 
            // mrDgvParamSet
            // 
            this.mrDgvParamSet.AllowUserToAddRows = false;
            this.mrDgvParamSet.AllowUserToDeleteRows = false;
            this.mrDgvParamSet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mrDgvParamSet.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParam,
            this.colLowerLimit,
            this.colUpperLimit,
            this.colRelated});
            this.mrDgvParamSet.CrossHeadText = null;
            this.mrDgvParamSet.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.mrDgvParamSet.Identifier = null;
            this.mrDgvParamSet.Location = new System.Drawing.Point(9, 27);
            this.mrDgvParamSet.MultiSelect = false;
            this.mrDgvParamSet.Name = "mrDgvParamSet";
            this.mrDgvParamSet.PageRepeatPrint = false;
            this.mrDgvParamSet.PrintId = null;
            this.mrDgvParamSet.RowHeadersVisible = false;
            this.mrDgvParamSet.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mrDgvParamSet.Size = new System.Drawing.Size(529, 136);
            this.mrDgvParamSet.TabIndex = 55;
            this.mrDgvParamSet.VirtualModeSortedColumn = null;
            this.mrDgvParamSet.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colParam
            // 
            this.colParam.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colParam.HeaderText = "参数";
            this.colParam.Name = "colParam";
            this.colParam.ReadOnly = true;
            this.colParam.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colLowerLimit
            // 
            this.colLowerLimit.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colLowerLimit.AdvancedProperty.Maxvalue = 49999D;
            this.colLowerLimit.AdvancedProperty.Minvalue = 0D;
            this.colLowerLimit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colLowerLimit.HeaderText = "下限";
            this.colLowerLimit.Name = "colLowerLimit";
            this.colLowerLimit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colLowerLimit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colUpperLimit
            // 
            this.colUpperLimit.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.colUpperLimit.AdvancedProperty.Minvalue = 0D;
            this.colUpperLimit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colUpperLimit.HeaderText = "上限";
            this.colUpperLimit.Name = "colUpperLimit";
            this.colUpperLimit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colUpperLimit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colRelated
            // 
            this.colRelated.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colRelated.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.colRelated.FillWeight = 110F;
            this.colRelated.HeaderText = "关联";
            this.colRelated.Name = "colRelated";
            this.colRelated.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // ivdFilterControl
            // 
            this.ivdFilterControl.BackColor = System.Drawing.Color.Transparent;
            this.mainTbl.SetColumnSpan(this.ivdFilterControl, 8);
            this.ivdFilterControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ivdFilterControl.Location = new System.Drawing.Point(120, 97);
            this.ivdFilterControl.Margin = new System.Windows.Forms.Padding(0);
            this.ivdFilterControl.Name = "ivdFilterControl";
            this.ivdFilterControl.Size = new System.Drawing.Size(524, 61);
            this.ivdFilterControl.TabIndex = 52;
            // 
            // AdvanceSearchForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(674, 492);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.grbxFlag);
            this.Controls.Add(this.gboxParamSet);
            this.Controls.Add(this.mainTbl);
            this.Controls.Add(this.lblPrompt);
            this.EcsKeyDialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(674, 845);
            this.MinimizeBox = false;
            this.Name = "AdvanceSearchForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AdvanceSearchForm";
            this.Controls.SetChildIndex(this.lblPrompt, 0);
            this.Controls.SetChildIndex(this.mainTbl, 0);
            this.Controls.SetChildIndex(this.gboxParamSet, 0);
            this.Controls.SetChildIndex(this.grbxFlag, 0);
            this.Controls.SetChildIndex(this.btnSure, 0);
            this.mainTbl.ResumeLayout(false);
            this.mainTbl.PerformLayout();
            this.mrTableLayoutReportTypes.ResumeLayout(false);
            this.mrTableLayoutReportTypes.PerformLayout();
            this.gboxParamSet.ResumeLayout(false);
            this.grbxFlag.ResumeLayout(false);
            this.grbxFlag.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mrDgvParamSet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRDateTimePicker startDateTimePicker;
        private Quavito.Hematology.PublicControls.MRDateTimePicker endDateTimePicker;
        private Quavito.Hematology.PublicControls.Line line1;
        private Quavito.Hematology.PublicControls.MRLabel lblSampleDate;
        private Quavito.Hematology.PublicControls.MRCheckBox ckbResearchSample;
        private Quavito.Hematology.PublicControls.MRLabel lblSampleID;
        private Quavito.Hematology.PublicControls.MRButton btnSure;
        private Quavito.Hematology.PublicControls.MRTextBox tbSampleID;
        private Quavito.Hematology.PublicControls.MRLabel lblPatientName;
        private Quavito.Hematology.PublicControls.MRTextBox tbPatientName;
        private Quavito.Hematology.PublicControls.MRTextBox tbRemark;
        private Quavito.Hematology.PublicControls.MRLabel lblRemark;
        private Quavito.Hematology.PublicControls.MRTextBox tbAuditer;
        private Quavito.Hematology.PublicControls.MRLabel lblAuditer;
        private Quavito.Hematology.PublicControls.MRTextBox tbTester;
        private Quavito.Hematology.PublicControls.MRTextBox tbLastName;
        private Quavito.Hematology.PublicControls.MRLabel lbLastName;
        private Quavito.Hematology.PublicControls.MRTextBox tbSender;
        private Quavito.Hematology.PublicControls.MRLabel lblSender;
        private Quavito.Hematology.PublicControls.MRLabel lblTester;
        private Quavito.Hematology.PublicControls.MRTextBox tbChartNo;
        private Quavito.Hematology.PublicControls.MRLabel lblChartNo;
        private Quavito.Hematology.PublicControls.MRLabel lblDepartment;
        private Quavito.Hematology.PublicControls.MRComboBox cmbDepartment;
        private Quavito.Hematology.PublicControls.MRLabel lblDiagnosis;
        private Quavito.Hematology.PublicControls.MRTextBox tbDiagnosis;
        private Quavito.Hematology.PublicControls.MRLabel lblSeriousNumber;
        private Quavito.Hematology.PublicControls.MRTextBox tbSeriousNum;
        private Quavito.Hematology.PublicControls.MRLabel lblInstruments;
        private IvdFilterControl ivdFilterControl;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTbl;
        private Quavito.Hematology.PublicControls.MRButton btnAddParam;
        private Quavito.Hematology.PublicControls.MRButton btnDeleteParam;
        private Quavito.Hematology.PublicControls.MRGroupBox gboxParamSet;
        private SetupDataGridView mrDgvParamSet;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParam;
        private DGVTextBoxColumn colLowerLimit;
        private DGVTextBoxColumn colUpperLimit;
        private System.Windows.Forms.DataGridViewComboBoxColumn colRelated;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mrTableLayoutReportTypes;
        private Quavito.Hematology.PublicControls.MRCheckBox mrCheckBoxHbA1c;
        private Quavito.Hematology.PublicControls.MRCheckBox mrCheckBoxBR;
        private Quavito.Hematology.PublicControls.MRGroupBox grbxFlag;
        private Quavito.Hematology.PublicControls.MRButton btnFlagHistory;
        private Quavito.Hematology.PublicControls.MRButton btnFlagSet;
        private System.Windows.Forms.TextBox tbxFlagExpression;
        private System.Windows.Forms.Label lblPrompt;
        private Quavito.Hematology.PublicControls.MRTextBox tbAnimalType;
        private Quavito.Hematology.PublicControls.MRLabel lblOwnerName;
        private Quavito.Hematology.PublicControls.MRTextBox tbOwnerName;
        private Quavito.Hematology.PublicControls.MRLabel lblAnimalType;
    }
}
