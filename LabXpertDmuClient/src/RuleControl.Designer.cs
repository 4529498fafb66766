using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace LabXpertDmuClient {
    public partial class RuleControl : UserControl {
        private System.ComponentModel.IContainer components = null;
        protected TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Quavito.Hematology.PublicControls.MRTextBox txtName;
        private Label lblName;
        private GroupBox groupBox1;
        private Quavito.Hematology.PublicControls.MRTextBox advIncludeDiagnose;
        private Quavito.Hematology.PublicControls.MRTextBox advIncludeRemark;
        private Label lblRemark;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoAll;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoReturnVisit;
        private Quavito.Hematology.PublicControls.MRRadioButton rdoFirstvisit;
        private Label lblDiagnosis;
        private Quavito.Hematology.PublicControls.MRComboBox cmbIncludeSampleType;
        private Label lblIncludeSampleType;
        private Label lblIncludePatientType;
        private Label lblSex;
        private Quavito.Hematology.PublicControls.MRComboBox cmbIncludeArea;
        private Quavito.Hematology.PublicControls.MRComboBox comboBoxSex;
        private Label lblAge;
        private Label lblIncludeArea;
        private Label labelDep;
        private GroupBox groupBox2;
        private Button btnExcludeDep;
        private Button btnExcludeDiagnosis;
        private Label lblExcludeDiagnosis;
        private Quavito.Hematology.PublicControls.MRTextBox advExcludeRemark;
        private Label lblExcludeRemark;
        private Label lblExcludeDep;
        private Quavito.Hematology.PublicControls.MRComboBox cmbIncludePatientType;
        private Quavito.Hematology.PublicControls.MRTextBox txtExcludeDiagnosis;
        private Quavito.Hematology.PublicControls.MRComboBox cmbExcludePatienType;
        private Label lblExcludePatientType;
        private Quavito.Hematology.PublicControls.MRComboBox cmbExcludeArea;
        private Label lblExcludeArea;
        private Quavito.Hematology.PublicControls.MRComboBox cmbExcluceSampleType;
        private Label lblExcludeSampleType;
        private GroupBox groupBoxParamRule;
        private TextBox textBoxParamRule;
        private Quavito.Hematology.PublicControls.MRButton btnParamRuleSet;
        private GroupBox groupBoxFlagRule;
        private TextBox textBoxFlagRule;
        private Quavito.Hematology.PublicControls.MRComboBox comboBoxLogicalReleation1;
        private Label lblRuleReleation1;
        private Quavito.Hematology.PublicControls.MRButton btnFlagRuleSet;
        protected GroupBox groupBoxDeltaCheckRule;
        private Quavito.Hematology.PublicControls.MRButton btnDeltaCheckRuleSet;
        private Quavito.Hematology.PublicControls.MRComboBox comboBoxLogicalReleation2;
        private Label lblRuleReleation2;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private Quavito.Hematology.PublicControls.MRComboBox cmbIncludeDep;
        private Quavito.Hematology.PublicControls.MRComboBox cmbExcludeDep;
        private CheckBox chkUsed;
        private Quavito.Hematology.PublicControls.MRTextBox txtMsg;
        private Label lblMsg;
        protected Button btnIgnoreFlag;
        protected TextBox txtIgnoreAlart;
        protected TextBox txtIgnoreParamRange;
        protected Button btnIgnoreParamRange;
        private ParamDeltaCheckControl paramDeltaCheckControl;
        private Quavito.Hematology.PublicControls.MRComboBox cmbRecheckInstruction;
        private Label lblRecheckInstruction;
        private Quavito.Hematology.PublicControls.MRTextBox tbxIncludeSampleLower;
        private Label lblIncludeSampleID;
        private Label lblIncludeRackID;
        private Quavito.Hematology.PublicControls.MRTextBox tbxIncludeRackIDLower;
        private Quavito.Hematology.PublicControls.MRTextBox tbxIncludeSampleUpper;
        private Quavito.Hematology.PublicControls.MRTextBox tbxIncludeRackIDUpper;
        private Label lblExcludeSampleID;
        private Label lblExcludeRackID;
        private Quavito.Hematology.PublicControls.MRTextBox tbxExcludeSampleIDLower;
        private Quavito.Hematology.PublicControls.MRTextBox tbxExcludeRackIDLower;
        private Quavito.Hematology.PublicControls.MRTextBox tbxExcludeSampleIDUpper;
        private Quavito.Hematology.PublicControls.MRTextBox tbxExcludeRackIDUpper;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Quavito.Hematology.PublicControls.MRTextBox textBoxAgeUpperLimit;
        private Quavito.Hematology.PublicControls.MRLabel lblTo;
        private Quavito.Hematology.PublicControls.MRTextBox textBoxAgeLowerLimit;
        private Quavito.Hematology.PublicControls.MRComboBox comboBoxAgeLowerLimitUnit;
        private Quavito.Hematology.PublicControls.MRComboBox comboBoxAgeUpperLimitUnit;
        private Quavito.Hematology.PublicControls.MRCheckBox chkFirstTimeHit;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbRecheckInstruction = new Quavito.Hematology.PublicControls.MRComboBox();
            this.btnIgnoreFlag = new System.Windows.Forms.Button();
            this.txtIgnoreAlart = new System.Windows.Forms.TextBox();
            this.txtIgnoreParamRange = new System.Windows.Forms.TextBox();
            this.btnIgnoreParamRange = new System.Windows.Forms.Button();
            this.txtMsg = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblRecheckInstruction = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.chkUsed = new System.Windows.Forms.CheckBox();
            this.txtName = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.chkFirstTimeHit = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxAgeUpperLimit = new Quavito.Hematology.PublicControls.MRTextBox();
            this.rdoAll = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.lblTo = new Quavito.Hematology.PublicControls.MRLabel();
            this.rdoReturnVisit = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.rdoFirstvisit = new Quavito.Hematology.PublicControls.MRRadioButton();
            this.textBoxAgeLowerLimit = new Quavito.Hematology.PublicControls.MRTextBox();
            this.cmbIncludeDep = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblSex = new System.Windows.Forms.Label();
            this.lblDiagnosis = new System.Windows.Forms.Label();
            this.lblRemark = new System.Windows.Forms.Label();
            this.labelDep = new System.Windows.Forms.Label();
            this.lblAge = new System.Windows.Forms.Label();
            this.advIncludeRemark = new Quavito.Hematology.PublicControls.MRTextBox();
            this.advIncludeDiagnose = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxIncludeSampleLower = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblIncludeSampleType = new System.Windows.Forms.Label();
            this.cmbIncludeSampleType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cmbIncludeArea = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cmbIncludePatientType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblIncludePatientType = new System.Windows.Forms.Label();
            this.lblIncludeArea = new System.Windows.Forms.Label();
            this.lblIncludeSampleID = new System.Windows.Forms.Label();
            this.lblIncludeRackID = new System.Windows.Forms.Label();
            this.tbxIncludeRackIDLower = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxIncludeSampleUpper = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxIncludeRackIDUpper = new Quavito.Hematology.PublicControls.MRTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxSex = new Quavito.Hematology.PublicControls.MRComboBox();
            this.comboBoxAgeLowerLimitUnit = new Quavito.Hematology.PublicControls.MRComboBox();
            this.comboBoxAgeUpperLimitUnit = new Quavito.Hematology.PublicControls.MRComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lblExcludeDiagnosis = new System.Windows.Forms.Label();
            this.txtExcludeDiagnosis = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblExcludeRemark = new System.Windows.Forms.Label();
            this.advExcludeRemark = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblExcludeDep = new System.Windows.Forms.Label();
            this.cmbExcludeDep = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblExcludeArea = new System.Windows.Forms.Label();
            this.cmbExcludeArea = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblExcludeSampleType = new System.Windows.Forms.Label();
            this.cmbExcluceSampleType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblExcludePatientType = new System.Windows.Forms.Label();
            this.cmbExcludePatienType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblExcludeSampleID = new System.Windows.Forms.Label();
            this.lblExcludeRackID = new System.Windows.Forms.Label();
            this.tbxExcludeSampleIDLower = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxExcludeRackIDLower = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxExcludeSampleIDUpper = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbxExcludeRackIDUpper = new Quavito.Hematology.PublicControls.MRTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnExcludeDep = new System.Windows.Forms.Button();
            this.btnExcludeDiagnosis = new System.Windows.Forms.Button();
            this.groupBoxParamRule = new System.Windows.Forms.GroupBox();
            this.btnParamRuleSet = new Quavito.Hematology.PublicControls.MRButton();
            this.textBoxParamRule = new System.Windows.Forms.TextBox();
            this.groupBoxFlagRule = new System.Windows.Forms.GroupBox();
            this.comboBoxLogicalReleation1 = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblRuleReleation1 = new System.Windows.Forms.Label();
            this.btnFlagRuleSet = new Quavito.Hematology.PublicControls.MRButton();
            this.textBoxFlagRule = new System.Windows.Forms.TextBox();
            this.groupBoxDeltaCheckRule = new System.Windows.Forms.GroupBox();
            this.paramDeltaCheckControl = new ParamDeltaCheckControl();
            this.btnDeltaCheckRuleSet = new Quavito.Hematology.PublicControls.MRButton();
            this.comboBoxLogicalReleation2 = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblRuleReleation2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBoxParamRule.SuspendLayout();
            this.groupBoxFlagRule.SuspendLayout();
            this.groupBoxDeltaCheckRule.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxParamRule, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxFlagRule, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxDeltaCheckRule, 0, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1116, 844);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
            this.panel1.Controls.Add(this.cmbRecheckInstruction);
            this.panel1.Controls.Add(this.btnIgnoreFlag);
            this.panel1.Controls.Add(this.txtIgnoreAlart);
            this.panel1.Controls.Add(this.txtIgnoreParamRange);
            this.panel1.Controls.Add(this.btnIgnoreParamRange);
            this.panel1.Controls.Add(this.txtMsg);
            this.panel1.Controls.Add(this.lblRecheckInstruction);
            this.panel1.Controls.Add(this.lblMsg);
            this.panel1.Controls.Add(this.chkUsed);
            this.panel1.Controls.Add(this.txtName);
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Controls.Add(this.chkFirstTimeHit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1116, 140);
            this.panel1.TabIndex = 0;
            // 
            // cmbRecheckInstruction
            // 
            this.cmbRecheckInstruction.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbRecheckInstruction.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbRecheckInstruction.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbRecheckInstruction.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbRecheckInstruction.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbRecheckInstruction.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbRecheckInstruction.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbRecheckInstruction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbRecheckInstruction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRecheckInstruction.FormattingEnabled = true;
            this.cmbRecheckInstruction.Location = new System.Drawing.Point(695, 6);
            this.cmbRecheckInstruction.Name = "cmbRecheckInstruction";
            this.cmbRecheckInstruction.ReadOnly = false;
            this.cmbRecheckInstruction.Size = new System.Drawing.Size(416, 20);
            this.cmbRecheckInstruction.TabIndex = 0;
            this.cmbRecheckInstruction.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.OnCmbRecheckInstructionFormat);
            this.cmbRecheckInstruction.SelectedValueChanged += new System.EventHandler(this.OnCmbRecheckInstructionSelectedValueChanged);
            // 
            // btnIgnoreFlag
            // 
            this.btnIgnoreFlag.Location = new System.Drawing.Point(9, 103);
            this.btnIgnoreFlag.Name = "btnIgnoreFlag";
            this.btnIgnoreFlag.Size = new System.Drawing.Size(196, 29);
            this.btnIgnoreFlag.TabIndex = 4;
            this.btnIgnoreFlag.Text = "忽略报警";
            this.btnIgnoreFlag.UseVisualStyleBackColor = true;
            this.btnIgnoreFlag.Click += new System.EventHandler(this.OnIgnoreFlagClick);
            // 
            // txtIgnoreAlart
            // 
            this.txtIgnoreAlart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIgnoreAlart.Location = new System.Drawing.Point(214, 107);
            this.txtIgnoreAlart.Name = "txtIgnoreAlart";
            this.txtIgnoreAlart.ReadOnly = true;
            this.txtIgnoreAlart.Size = new System.Drawing.Size(897, 21);
            this.txtIgnoreAlart.TabIndex = 4;
            this.txtIgnoreAlart.TextChanged += new System.EventHandler(this.OntxtIgnoreAlart_TextChanged);
            // 
            // txtIgnoreParamRange
            // 
            this.txtIgnoreParamRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIgnoreParamRange.Location = new System.Drawing.Point(214, 74);
            this.txtIgnoreParamRange.Name = "txtIgnoreParamRange";
            this.txtIgnoreParamRange.ReadOnly = true;
            this.txtIgnoreParamRange.Size = new System.Drawing.Size(897, 21);
            this.txtIgnoreParamRange.TabIndex = 3;
            this.txtIgnoreParamRange.TextChanged += new System.EventHandler(this.OntxtIgnoreParamRange_TextChanged);
            // 
            // btnIgnoreParamRange
            // 
            this.btnIgnoreParamRange.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnIgnoreParamRange.Location = new System.Drawing.Point(9, 68);
            this.btnIgnoreParamRange.Name = "btnIgnoreParamRange";
            this.btnIgnoreParamRange.Size = new System.Drawing.Size(196, 32);
            this.btnIgnoreParamRange.TabIndex = 3;
            this.btnIgnoreParamRange.Text = "忽略参数范围";
            this.btnIgnoreParamRange.UseVisualStyleBackColor = true;
            this.btnIgnoreParamRange.Click += new System.EventHandler(this.OnIgnoreParamRangeClick);
            // 
            // txtMsg
            // 
            this.txtMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMsg.Identifier = null;
            this.txtMsg.Location = new System.Drawing.Point(295, 35);
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.PageRepeatPrint = false;
            this.txtMsg.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMsg.PrintId = null;
            this.txtMsg.Size = new System.Drawing.Size(816, 21);
            this.txtMsg.TabIndex = 2;
            this.txtMsg.TextChanged += new System.EventHandler(this.OntxtMsg_TextChanged);
            // 
            // lblRecheckInstruction
            // 
            this.lblRecheckInstruction.AutoSize = true;
            this.lblRecheckInstruction.Location = new System.Drawing.Point(542, 10);
            this.lblRecheckInstruction.Name = "lblRecheckInstruction";
            this.lblRecheckInstruction.Size = new System.Drawing.Size(59, 12);
            this.lblRecheckInstruction.TabIndex = 1;
            this.lblRecheckInstruction.Text = "#复检方式";
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(186, 39);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(23, 12);
            this.lblMsg.TabIndex = 1;
            this.lblMsg.Text = "Msg";
            // 
            // chkUsed
            // 
            this.chkUsed.AutoSize = true;
            this.chkUsed.Location = new System.Drawing.Point(11, 8);
            this.chkUsed.Name = "chkUsed";
            this.chkUsed.Size = new System.Drawing.Size(48, 16);
            this.chkUsed.TabIndex = 0;
            this.chkUsed.Text = "启用";
            this.chkUsed.UseVisualStyleBackColor = true;
            this.chkUsed.CheckedChanged += new System.EventHandler(this.OnchkUsed_CheckedChanged);
            // 
            // txtName
            // 
            this.txtName.Identifier = null;
            this.txtName.Location = new System.Drawing.Point(295, 6);
            this.txtName.MaxLength = 32;
            this.txtName.Name = "txtName";
            this.txtName.PageRepeatPrint = false;
            this.txtName.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtName.PrintId = null;
            this.txtName.Size = new System.Drawing.Size(225, 21);
            this.txtName.TabIndex = 1;
            this.txtName.TextChanged += new System.EventHandler(this.OntxtName_TextChanged);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(186, 10);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(53, 12);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "规则名称";
            // 
            // chkFirstTimeHit
            // 
            this.chkFirstTimeHit.AutoSize = true;
            this.chkFirstTimeHit.Image = null;
            this.chkFirstTimeHit.Location = new System.Drawing.Point(9, 37);
            this.chkFirstTimeHit.Name = "chkFirstTimeHit";
            this.chkFirstTimeHit.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkFirstTimeHit.Size = new System.Drawing.Size(110, 16);
            this.chkFirstTimeHit.TabIndex = 88;
            this.chkFirstTimeHit.Text = "#首次命中规则";
            this.chkFirstTimeHit.UseVisualStyleBackColor = true;
            this.chkFirstTimeHit.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(3, 140);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.groupBox1.Size = new System.Drawing.Size(552, 300);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "适合条件";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 13;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.29061F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142449F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142449F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142449F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142449F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.14245F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.14245F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142449F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142449F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142449F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142449F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142449F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.142449F));
            this.tableLayoutPanel2.Controls.Add(this.textBoxAgeUpperLimit, 8, 1);
            this.tableLayoutPanel2.Controls.Add(this.rdoAll, 10, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblTo, 6, 1);
            this.tableLayoutPanel2.Controls.Add(this.rdoReturnVisit, 7, 0);
            this.tableLayoutPanel2.Controls.Add(this.rdoFirstvisit, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.textBoxAgeLowerLimit, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.cmbIncludeDep, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.lblSex, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblDiagnosis, 0, 7);
            this.tableLayoutPanel2.Controls.Add(this.lblRemark, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.labelDep, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.lblAge, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.advIncludeRemark, 1, 6);
            this.tableLayoutPanel2.Controls.Add(this.advIncludeDiagnose, 1, 7);
            this.tableLayoutPanel2.Controls.Add(this.tbxIncludeSampleLower, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.lblIncludeSampleType, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.cmbIncludeSampleType, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.cmbIncludeArea, 7, 2);
            this.tableLayoutPanel2.Controls.Add(this.cmbIncludePatientType, 7, 3);
            this.tableLayoutPanel2.Controls.Add(this.lblIncludePatientType, 5, 3);
            this.tableLayoutPanel2.Controls.Add(this.lblIncludeArea, 5, 2);
            this.tableLayoutPanel2.Controls.Add(this.lblIncludeSampleID, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.lblIncludeRackID, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.tbxIncludeRackIDLower, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.tbxIncludeSampleUpper, 7, 4);
            this.tableLayoutPanel2.Controls.Add(this.tbxIncludeRackIDUpper, 7, 5);
            this.tableLayoutPanel2.Controls.Add(this.label5, 5, 4);
            this.tableLayoutPanel2.Controls.Add(this.label6, 5, 5);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxSex, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxAgeLowerLimitUnit, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.comboBoxAgeUpperLimitUnit, 10, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 22);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 8;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(546, 275);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // textBoxAgeUpperLimit
            // 
            this.textBoxAgeUpperLimit.AdvancedProperty.DecimalDigits = 1;
            this.textBoxAgeUpperLimit.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.textBoxAgeUpperLimit.AdvancedProperty.Maxvalue = 999D;
            this.textBoxAgeUpperLimit.AdvancedProperty.Minvalue = 0D;
            this.tableLayoutPanel2.SetColumnSpan(this.textBoxAgeUpperLimit, 2);
            this.textBoxAgeUpperLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxAgeUpperLimit.Identifier = null;
            this.textBoxAgeUpperLimit.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBoxAgeUpperLimit.Location = new System.Drawing.Point(364, 34);
            this.textBoxAgeUpperLimit.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxAgeUpperLimit.MaxLength = 5;
            this.textBoxAgeUpperLimit.Name = "textBoxAgeUpperLimit";
            this.textBoxAgeUpperLimit.PageRepeatPrint = false;
            this.textBoxAgeUpperLimit.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxAgeUpperLimit.PrintId = null;
            this.textBoxAgeUpperLimit.Size = new System.Drawing.Size(72, 21);
            this.textBoxAgeUpperLimit.TabIndex = 86;
            // 
            // rdoAll
            // 
            this.rdoAll.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.rdoAll, 3);
            this.rdoAll.Image = null;
            this.rdoAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdoAll.Location = new System.Drawing.Point(439, 3);
            this.rdoAll.Name = "rdoAll";
            this.rdoAll.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoAll.Size = new System.Drawing.Size(55, 16);
            this.rdoAll.TabIndex = 3;
            this.rdoAll.TabStop = true;
            this.rdoAll.Text = "全部";
            this.rdoAll.UseVisualStyleBackColor = true;
            // 
            // lblTo
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.lblTo, 2);
            this.lblTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTo.Identifier = null;
            this.lblTo.Image = null;
            this.lblTo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTo.Location = new System.Drawing.Point(287, 39);
            this.lblTo.Margin = new System.Windows.Forms.Padding(5);
            this.lblTo.Name = "lblTo";
            this.lblTo.PageRepeatPrint = false;
            this.lblTo.PrintId = null;
            this.lblTo.Size = new System.Drawing.Size(72, 24);
            this.lblTo.TabIndex = 85;
            this.lblTo.Text = "至";
            this.lblTo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTo.UseMnemonic = false;
            // 
            // rdoReturnVisit
            // 
            this.rdoReturnVisit.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.rdoReturnVisit, 3);
            this.rdoReturnVisit.Image = null;
            this.rdoReturnVisit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdoReturnVisit.Location = new System.Drawing.Point(331, 3);
            this.rdoReturnVisit.Name = "rdoReturnVisit";
            this.rdoReturnVisit.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoReturnVisit.Size = new System.Drawing.Size(55, 16);
            this.rdoReturnVisit.TabIndex = 2;
            this.rdoReturnVisit.TabStop = true;
            this.rdoReturnVisit.Text = "复诊";
            this.rdoReturnVisit.UseVisualStyleBackColor = true;
            // 
            // rdoFirstvisit
            // 
            this.rdoFirstvisit.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.rdoFirstvisit, 3);
            this.rdoFirstvisit.Image = null;
            this.rdoFirstvisit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdoFirstvisit.Location = new System.Drawing.Point(203, 3);
            this.rdoFirstvisit.Name = "rdoFirstvisit";
            this.rdoFirstvisit.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rdoFirstvisit.Size = new System.Drawing.Size(55, 16);
            this.rdoFirstvisit.TabIndex = 1;
            this.rdoFirstvisit.TabStop = true;
            this.rdoFirstvisit.Text = "初诊";
            this.rdoFirstvisit.UseVisualStyleBackColor = true;
            // 
            // textBoxAgeLowerLimit
            // 
            this.textBoxAgeLowerLimit.AdvancedProperty.DecimalDigits = 1;
            this.textBoxAgeLowerLimit.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.textBoxAgeLowerLimit.AdvancedProperty.Maxvalue = 999D;
            this.textBoxAgeLowerLimit.AdvancedProperty.Minvalue = 0D;
            this.tableLayoutPanel2.SetColumnSpan(this.textBoxAgeLowerLimit, 2);
            this.textBoxAgeLowerLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxAgeLowerLimit.Identifier = null;
            this.textBoxAgeLowerLimit.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBoxAgeLowerLimit.Location = new System.Drawing.Point(92, 34);
            this.textBoxAgeLowerLimit.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxAgeLowerLimit.MaxLength = 5;
            this.textBoxAgeLowerLimit.Name = "textBoxAgeLowerLimit";
            this.textBoxAgeLowerLimit.PageRepeatPrint = false;
            this.textBoxAgeLowerLimit.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxAgeLowerLimit.PrintId = null;
            this.textBoxAgeLowerLimit.Size = new System.Drawing.Size(72, 21);
            this.textBoxAgeLowerLimit.TabIndex = 83;
            // 
            // cmbIncludeDep
            // 
            this.cmbIncludeDep.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbIncludeDep.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbIncludeDep.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbIncludeDep.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbIncludeDep.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbIncludeDep.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbIncludeDep.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbIncludeDep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.cmbIncludeDep, 4);
            this.cmbIncludeDep.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.cmbIncludeDep.Location = new System.Drawing.Point(94, 75);
            this.cmbIncludeDep.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbIncludeDep.MaxLength = 1024;
            this.cmbIncludeDep.Name = "cmbIncludeDep";
            this.cmbIncludeDep.ReadOnly = false;
            this.cmbIncludeDep.Size = new System.Drawing.Size(140, 20);
            this.cmbIncludeDep.TabIndex = 4;
            // 
            // lblSex
            // 
            this.lblSex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSex.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSex.Location = new System.Drawing.Point(3, 3);
            this.lblSex.Name = "lblSex";
            this.lblSex.Size = new System.Drawing.Size(86, 27);
            this.lblSex.TabIndex = 8;
            this.lblSex.Text = "性别";
            this.lblSex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDiagnosis
            // 
            this.lblDiagnosis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDiagnosis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDiagnosis.Location = new System.Drawing.Point(2, 241);
            this.lblDiagnosis.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDiagnosis.Name = "lblDiagnosis";
            this.lblDiagnosis.Size = new System.Drawing.Size(88, 30);
            this.lblDiagnosis.TabIndex = 57;
            this.lblDiagnosis.Text = "临床诊断";
            this.lblDiagnosis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRemark
            // 
            this.lblRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRemark.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRemark.Location = new System.Drawing.Point(2, 210);
            this.lblRemark.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.Size = new System.Drawing.Size(88, 21);
            this.lblRemark.TabIndex = 80;
            this.lblRemark.Text = "备注";
            this.lblRemark.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDep
            // 
            this.labelDep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDep.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDep.Location = new System.Drawing.Point(3, 73);
            this.labelDep.Name = "labelDep";
            this.labelDep.Size = new System.Drawing.Size(86, 23);
            this.labelDep.TabIndex = 45;
            this.labelDep.Text = "科室";
            this.labelDep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAge
            // 
            this.lblAge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAge.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAge.Location = new System.Drawing.Point(3, 37);
            this.lblAge.Name = "lblAge";
            this.lblAge.Size = new System.Drawing.Size(86, 27);
            this.lblAge.TabIndex = 10;
            this.lblAge.Text = "年龄";
            this.lblAge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // advIncludeRemark
            // 
            this.advIncludeRemark.AdvancedProperty.Maxvalue = 9999D;
            this.advIncludeRemark.AdvancedProperty.Minvalue = 0D;
            this.advIncludeRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.advIncludeRemark, 12);
            this.advIncludeRemark.Identifier = null;
            this.advIncludeRemark.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.advIncludeRemark.Location = new System.Drawing.Point(94, 210);
            this.advIncludeRemark.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.advIncludeRemark.MaxLength = 1024;
            this.advIncludeRemark.Name = "advIncludeRemark";
            this.advIncludeRemark.PageRepeatPrint = false;
            this.advIncludeRemark.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.advIncludeRemark.PrintId = null;
            this.advIncludeRemark.Size = new System.Drawing.Size(450, 21);
            this.advIncludeRemark.TabIndex = 8;
            // 
            // advIncludeDiagnose
            // 
            this.advIncludeDiagnose.AdvancedProperty.Maxvalue = 9999D;
            this.advIncludeDiagnose.AdvancedProperty.Minvalue = 0D;
            this.advIncludeDiagnose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.advIncludeDiagnose, 12);
            this.advIncludeDiagnose.Identifier = null;
            this.advIncludeDiagnose.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.advIncludeDiagnose.Location = new System.Drawing.Point(94, 246);
            this.advIncludeDiagnose.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.advIncludeDiagnose.MaxLength = 1024;
            this.advIncludeDiagnose.Name = "advIncludeDiagnose";
            this.advIncludeDiagnose.PageRepeatPrint = false;
            this.advIncludeDiagnose.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.advIncludeDiagnose.PrintId = null;
            this.advIncludeDiagnose.Size = new System.Drawing.Size(450, 21);
            this.advIncludeDiagnose.TabIndex = 9;
            // 
            // tbxIncludeSampleLower
            // 
            this.tbxIncludeSampleLower.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitAlphaDashOnly;
            this.tableLayoutPanel2.SetColumnSpan(this.tbxIncludeSampleLower, 4);
            this.tbxIncludeSampleLower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxIncludeSampleLower.Identifier = null;
            this.tbxIncludeSampleLower.Location = new System.Drawing.Point(95, 139);
            this.tbxIncludeSampleLower.MaxLength = 25;
            this.tbxIncludeSampleLower.Name = "tbxIncludeSampleLower";
            this.tbxIncludeSampleLower.PageRepeatPrint = false;
            this.tbxIncludeSampleLower.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxIncludeSampleLower.PrintId = null;
            this.tbxIncludeSampleLower.Size = new System.Drawing.Size(138, 21);
            this.tbxIncludeSampleLower.TabIndex = 1;
            this.tbxIncludeSampleLower.TextChanged += new System.EventHandler(this.OntxtName_TextChanged);
            // 
            // lblIncludeSampleType
            // 
            this.lblIncludeSampleType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblIncludeSampleType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIncludeSampleType.Location = new System.Drawing.Point(2, 108);
            this.lblIncludeSampleType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblIncludeSampleType.Name = "lblIncludeSampleType";
            this.lblIncludeSampleType.Size = new System.Drawing.Size(88, 21);
            this.lblIncludeSampleType.TabIndex = 54;
            this.lblIncludeSampleType.Text = "样本类型";
            this.lblIncludeSampleType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbIncludeSampleType
            // 
            this.cmbIncludeSampleType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbIncludeSampleType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbIncludeSampleType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbIncludeSampleType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbIncludeSampleType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbIncludeSampleType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbIncludeSampleType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbIncludeSampleType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.cmbIncludeSampleType, 4);
            this.cmbIncludeSampleType.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.cmbIncludeSampleType.Location = new System.Drawing.Point(94, 109);
            this.cmbIncludeSampleType.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbIncludeSampleType.MaxLength = 100;
            this.cmbIncludeSampleType.Name = "cmbIncludeSampleType";
            this.cmbIncludeSampleType.ReadOnly = false;
            this.cmbIncludeSampleType.Size = new System.Drawing.Size(140, 20);
            this.cmbIncludeSampleType.TabIndex = 7;
            // 
            // cmbIncludeArea
            // 
            this.cmbIncludeArea.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbIncludeArea.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbIncludeArea.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbIncludeArea.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbIncludeArea.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbIncludeArea.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbIncludeArea.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbIncludeArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.cmbIncludeArea, 6);
            this.cmbIncludeArea.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.cmbIncludeArea.Location = new System.Drawing.Point(330, 75);
            this.cmbIncludeArea.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbIncludeArea.MaxLength = 1024;
            this.cmbIncludeArea.Name = "cmbIncludeArea";
            this.cmbIncludeArea.ReadOnly = false;
            this.cmbIncludeArea.Size = new System.Drawing.Size(214, 20);
            this.cmbIncludeArea.TabIndex = 5;
            // 
            // cmbIncludePatientType
            // 
            this.cmbIncludePatientType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbIncludePatientType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbIncludePatientType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbIncludePatientType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbIncludePatientType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbIncludePatientType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbIncludePatientType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbIncludePatientType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.cmbIncludePatientType, 6);
            this.cmbIncludePatientType.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.cmbIncludePatientType.Location = new System.Drawing.Point(330, 109);
            this.cmbIncludePatientType.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbIncludePatientType.MaxLength = 1024;
            this.cmbIncludePatientType.Name = "cmbIncludePatientType";
            this.cmbIncludePatientType.ReadOnly = false;
            this.cmbIncludePatientType.Size = new System.Drawing.Size(214, 20);
            this.cmbIncludePatientType.TabIndex = 6;
            // 
            // lblIncludePatientType
            // 
            this.lblIncludePatientType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.lblIncludePatientType, 2);
            this.lblIncludePatientType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIncludePatientType.Location = new System.Drawing.Point(238, 108);
            this.lblIncludePatientType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblIncludePatientType.Name = "lblIncludePatientType";
            this.lblIncludePatientType.Size = new System.Drawing.Size(88, 21);
            this.lblIncludePatientType.TabIndex = 51;
            this.lblIncludePatientType.Text = "病人类型";
            this.lblIncludePatientType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblIncludeArea
            // 
            this.lblIncludeArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.lblIncludeArea, 2);
            this.lblIncludeArea.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIncludeArea.Location = new System.Drawing.Point(238, 74);
            this.lblIncludeArea.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblIncludeArea.Name = "lblIncludeArea";
            this.lblIncludeArea.Size = new System.Drawing.Size(88, 21);
            this.lblIncludeArea.TabIndex = 49;
            this.lblIncludeArea.Text = "病区";
            this.lblIncludeArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblIncludeSampleID
            // 
            this.lblIncludeSampleID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblIncludeSampleID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIncludeSampleID.Location = new System.Drawing.Point(2, 142);
            this.lblIncludeSampleID.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblIncludeSampleID.Name = "lblIncludeSampleID";
            this.lblIncludeSampleID.Size = new System.Drawing.Size(88, 21);
            this.lblIncludeSampleID.TabIndex = 54;
            this.lblIncludeSampleID.Text = "#样本编号";
            this.lblIncludeSampleID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblIncludeRackID
            // 
            this.lblIncludeRackID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblIncludeRackID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIncludeRackID.Location = new System.Drawing.Point(2, 176);
            this.lblIncludeRackID.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblIncludeRackID.Name = "lblIncludeRackID";
            this.lblIncludeRackID.Size = new System.Drawing.Size(88, 21);
            this.lblIncludeRackID.TabIndex = 54;
            this.lblIncludeRackID.Text = "#管架号";
            this.lblIncludeRackID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbxIncludeRackIDLower
            // 
            this.tbxIncludeRackIDLower.AdvancedProperty.DecimalDigits = 0;
            this.tbxIncludeRackIDLower.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxIncludeRackIDLower.AdvancedProperty.Maxvalue = 9999D;
            this.tbxIncludeRackIDLower.AdvancedProperty.Minvalue = 0D;
            this.tableLayoutPanel2.SetColumnSpan(this.tbxIncludeRackIDLower, 4);
            this.tbxIncludeRackIDLower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxIncludeRackIDLower.Identifier = null;
            this.tbxIncludeRackIDLower.Location = new System.Drawing.Point(95, 173);
            this.tbxIncludeRackIDLower.MaxLength = 32;
            this.tbxIncludeRackIDLower.Name = "tbxIncludeRackIDLower";
            this.tbxIncludeRackIDLower.PageRepeatPrint = false;
            this.tbxIncludeRackIDLower.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxIncludeRackIDLower.PrintId = null;
            this.tbxIncludeRackIDLower.Size = new System.Drawing.Size(138, 21);
            this.tbxIncludeRackIDLower.TabIndex = 1;
            this.tbxIncludeRackIDLower.TextChanged += new System.EventHandler(this.OntxtName_TextChanged);
            // 
            // tbxIncludeSampleUpper
            // 
            this.tbxIncludeSampleUpper.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitAlphaDashOnly;
            this.tableLayoutPanel2.SetColumnSpan(this.tbxIncludeSampleUpper, 4);
            this.tbxIncludeSampleUpper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxIncludeSampleUpper.Identifier = null;
            this.tbxIncludeSampleUpper.Location = new System.Drawing.Point(331, 139);
            this.tbxIncludeSampleUpper.MaxLength = 25;
            this.tbxIncludeSampleUpper.Name = "tbxIncludeSampleUpper";
            this.tbxIncludeSampleUpper.PageRepeatPrint = false;
            this.tbxIncludeSampleUpper.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxIncludeSampleUpper.PrintId = null;
            this.tbxIncludeSampleUpper.Size = new System.Drawing.Size(138, 21);
            this.tbxIncludeSampleUpper.TabIndex = 1;
            this.tbxIncludeSampleUpper.TextChanged += new System.EventHandler(this.OntxtName_TextChanged);
            // 
            // tbxIncludeRackIDUpper
            // 
            this.tbxIncludeRackIDUpper.AdvancedProperty.DecimalDigits = 0;
            this.tbxIncludeRackIDUpper.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxIncludeRackIDUpper.AdvancedProperty.Maxvalue = 9999D;
            this.tbxIncludeRackIDUpper.AdvancedProperty.Minvalue = 0D;
            this.tableLayoutPanel2.SetColumnSpan(this.tbxIncludeRackIDUpper, 4);
            this.tbxIncludeRackIDUpper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxIncludeRackIDUpper.Identifier = null;
            this.tbxIncludeRackIDUpper.Location = new System.Drawing.Point(331, 173);
            this.tbxIncludeRackIDUpper.MaxLength = 32;
            this.tbxIncludeRackIDUpper.Name = "tbxIncludeRackIDUpper";
            this.tbxIncludeRackIDUpper.PageRepeatPrint = false;
            this.tbxIncludeRackIDUpper.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxIncludeRackIDUpper.PrintId = null;
            this.tbxIncludeRackIDUpper.Size = new System.Drawing.Size(138, 21);
            this.tbxIncludeRackIDUpper.TabIndex = 1;
            this.tbxIncludeRackIDUpper.TextChanged += new System.EventHandler(this.OntxtName_TextChanged);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.label5, 2);
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(239, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 34);
            this.label5.TabIndex = 45;
            this.label5.Text = "-";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.label6, 2);
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(239, 175);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(86, 23);
            this.label6.TabIndex = 45;
            this.label6.Text = "-";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxSex
            // 
            this.comboBoxSex.AdvancedProperty.AutoSizeDropDownWith = true;
            this.comboBoxSex.AdvancedProperty.DeselectInUnfocusedState = true;
            this.comboBoxSex.AdvancedProperty.DeselectOnFontChanged = true;
            this.comboBoxSex.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.comboBoxSex.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.comboBoxSex.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.comboBoxSex.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.comboBoxSex.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.SetColumnSpan(this.comboBoxSex, 3);
            this.comboBoxSex.FormattingEnabled = true;
            this.comboBoxSex.Items.AddRange(new object[] {
            "",
            "",
            "男",
            "女"});
            this.comboBoxSex.Location = new System.Drawing.Point(92, 1);
            this.comboBoxSex.Margin = new System.Windows.Forms.Padding(0, 1, 2, 2);
            this.comboBoxSex.Name = "comboBoxSex";
            this.comboBoxSex.ReadOnly = false;
            this.comboBoxSex.Size = new System.Drawing.Size(106, 20);
            this.comboBoxSex.TabIndex = 0;
            // 
            // comboBoxAgeLowerLimitUnit
            // 
            this.comboBoxAgeLowerLimitUnit.AdvancedProperty.AutoSizeDropDownWith = true;
            this.comboBoxAgeLowerLimitUnit.AdvancedProperty.DeselectInUnfocusedState = true;
            this.comboBoxAgeLowerLimitUnit.AdvancedProperty.DeselectOnFontChanged = true;
            this.comboBoxAgeLowerLimitUnit.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.comboBoxAgeLowerLimitUnit.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.comboBoxAgeLowerLimitUnit.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.comboBoxAgeLowerLimitUnit.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.tableLayoutPanel2.SetColumnSpan(this.comboBoxAgeLowerLimitUnit, 3);
            this.comboBoxAgeLowerLimitUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAgeLowerLimitUnit.FormattingEnabled = true;
            this.comboBoxAgeLowerLimitUnit.Items.AddRange(new object[] {
            "岁",
            "月",
            "天",
            "小时"});
            this.comboBoxAgeLowerLimitUnit.Location = new System.Drawing.Point(169, 34);
            this.comboBoxAgeLowerLimitUnit.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.comboBoxAgeLowerLimitUnit.Name = "comboBoxAgeLowerLimitUnit";
            this.comboBoxAgeLowerLimitUnit.ReadOnly = false;
            this.comboBoxAgeLowerLimitUnit.Size = new System.Drawing.Size(113, 20);
            this.comboBoxAgeLowerLimitUnit.TabIndex = 84;
            this.comboBoxAgeLowerLimitUnit.Validating += new System.ComponentModel.CancelEventHandler(this.OnCmbAgeUnitValidating);
            // 
            // comboBoxAgeUpperLimitUnit
            // 
            this.comboBoxAgeUpperLimitUnit.AdvancedProperty.AutoSizeDropDownWith = true;
            this.comboBoxAgeUpperLimitUnit.AdvancedProperty.DeselectInUnfocusedState = true;
            this.comboBoxAgeUpperLimitUnit.AdvancedProperty.DeselectOnFontChanged = true;
            this.comboBoxAgeUpperLimitUnit.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.comboBoxAgeUpperLimitUnit.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.comboBoxAgeUpperLimitUnit.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.comboBoxAgeUpperLimitUnit.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.tableLayoutPanel2.SetColumnSpan(this.comboBoxAgeUpperLimitUnit, 3);
            this.comboBoxAgeUpperLimitUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAgeUpperLimitUnit.FormattingEnabled = true;
            this.comboBoxAgeUpperLimitUnit.Items.AddRange(new object[] {
            "岁",
            "月",
            "天",
            "小时"});
            this.comboBoxAgeUpperLimitUnit.Location = new System.Drawing.Point(441, 34);
            this.comboBoxAgeUpperLimitUnit.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.comboBoxAgeUpperLimitUnit.Name = "comboBoxAgeUpperLimitUnit";
            this.comboBoxAgeUpperLimitUnit.ReadOnly = false;
            this.comboBoxAgeUpperLimitUnit.Size = new System.Drawing.Size(105, 20);
            this.comboBoxAgeUpperLimitUnit.TabIndex = 87;
            this.comboBoxAgeUpperLimitUnit.Validating += new System.ComponentModel.CancelEventHandler(this.OnCmbAgeUnitValidating);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel3);
            this.groupBox2.Controls.Add(this.btnExcludeDep);
            this.groupBox2.Controls.Add(this.btnExcludeDiagnosis);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(558, 140);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.groupBox2.Size = new System.Drawing.Size(558, 300);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "例外条件";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 8;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.28571F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 0F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.28571F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tableLayoutPanel3.Controls.Add(this.lblExcludeDiagnosis, 0, 6);
            this.tableLayoutPanel3.Controls.Add(this.txtExcludeDiagnosis, 1, 6);
            this.tableLayoutPanel3.Controls.Add(this.lblExcludeRemark, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.advExcludeRemark, 1, 5);
            this.tableLayoutPanel3.Controls.Add(this.lblExcludeDep, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.cmbExcludeDep, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.lblExcludeArea, 5, 1);
            this.tableLayoutPanel3.Controls.Add(this.cmbExcludeArea, 6, 1);
            this.tableLayoutPanel3.Controls.Add(this.lblExcludeSampleType, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.cmbExcluceSampleType, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.lblExcludePatientType, 5, 2);
            this.tableLayoutPanel3.Controls.Add(this.cmbExcludePatienType, 6, 2);
            this.tableLayoutPanel3.Controls.Add(this.lblExcludeSampleID, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.lblExcludeRackID, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.tbxExcludeSampleIDLower, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.tbxExcludeRackIDLower, 1, 4);
            this.tableLayoutPanel3.Controls.Add(this.tbxExcludeSampleIDUpper, 5, 3);
            this.tableLayoutPanel3.Controls.Add(this.tbxExcludeRackIDUpper, 5, 4);
            this.tableLayoutPanel3.Controls.Add(this.label7, 4, 4);
            this.tableLayoutPanel3.Controls.Add(this.label8, 4, 3);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 22);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 8;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(552, 275);
            this.tableLayoutPanel3.TabIndex = 87;
            // 
            // lblExcludeDiagnosis
            // 
            this.lblExcludeDiagnosis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExcludeDiagnosis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludeDiagnosis.Location = new System.Drawing.Point(2, 208);
            this.lblExcludeDiagnosis.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblExcludeDiagnosis.Name = "lblExcludeDiagnosis";
            this.lblExcludeDiagnosis.Size = new System.Drawing.Size(89, 25);
            this.lblExcludeDiagnosis.TabIndex = 67;
            this.lblExcludeDiagnosis.Text = "临床诊断";
            this.lblExcludeDiagnosis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtExcludeDiagnosis
            // 
            this.txtExcludeDiagnosis.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.SetColumnSpan(this.txtExcludeDiagnosis, 7);
            this.txtExcludeDiagnosis.Identifier = null;
            this.txtExcludeDiagnosis.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.txtExcludeDiagnosis.Location = new System.Drawing.Point(95, 210);
            this.txtExcludeDiagnosis.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.txtExcludeDiagnosis.MaxLength = 1024;
            this.txtExcludeDiagnosis.Name = "txtExcludeDiagnosis";
            this.txtExcludeDiagnosis.PageRepeatPrint = false;
            this.txtExcludeDiagnosis.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtExcludeDiagnosis.PrintId = null;
            this.txtExcludeDiagnosis.Size = new System.Drawing.Size(455, 21);
            this.txtExcludeDiagnosis.TabIndex = 5;
            // 
            // lblExcludeRemark
            // 
            this.lblExcludeRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExcludeRemark.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludeRemark.Location = new System.Drawing.Point(2, 174);
            this.lblExcludeRemark.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblExcludeRemark.Name = "lblExcludeRemark";
            this.lblExcludeRemark.Size = new System.Drawing.Size(89, 25);
            this.lblExcludeRemark.TabIndex = 64;
            this.lblExcludeRemark.Text = "备注";
            this.lblExcludeRemark.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // advExcludeRemark
            // 
            this.advExcludeRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.SetColumnSpan(this.advExcludeRemark, 7);
            this.advExcludeRemark.Identifier = null;
            this.advExcludeRemark.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.advExcludeRemark.Location = new System.Drawing.Point(95, 176);
            this.advExcludeRemark.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.advExcludeRemark.MaxLength = 1024;
            this.advExcludeRemark.Name = "advExcludeRemark";
            this.advExcludeRemark.PageRepeatPrint = false;
            this.advExcludeRemark.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.advExcludeRemark.PrintId = null;
            this.advExcludeRemark.Size = new System.Drawing.Size(455, 21);
            this.advExcludeRemark.TabIndex = 4;
            // 
            // lblExcludeDep
            // 
            this.lblExcludeDep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExcludeDep.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludeDep.Location = new System.Drawing.Point(3, 40);
            this.lblExcludeDep.Name = "lblExcludeDep";
            this.lblExcludeDep.Size = new System.Drawing.Size(87, 21);
            this.lblExcludeDep.TabIndex = 56;
            this.lblExcludeDep.Text = "科室";
            // 
            // cmbExcludeDep
            // 
            this.cmbExcludeDep.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbExcludeDep.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbExcludeDep.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbExcludeDep.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbExcludeDep.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbExcludeDep.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbExcludeDep.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbExcludeDep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.SetColumnSpan(this.cmbExcludeDep, 3);
            this.cmbExcludeDep.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.cmbExcludeDep.Location = new System.Drawing.Point(95, 41);
            this.cmbExcludeDep.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbExcludeDep.MaxLength = 1024;
            this.cmbExcludeDep.Name = "cmbExcludeDep";
            this.cmbExcludeDep.ReadOnly = false;
            this.cmbExcludeDep.Size = new System.Drawing.Size(142, 20);
            this.cmbExcludeDep.TabIndex = 0;
            // 
            // lblExcludeArea
            // 
            this.lblExcludeArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExcludeArea.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludeArea.Location = new System.Drawing.Point(314, 38);
            this.lblExcludeArea.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblExcludeArea.Name = "lblExcludeArea";
            this.lblExcludeArea.Size = new System.Drawing.Size(89, 25);
            this.lblExcludeArea.TabIndex = 84;
            this.lblExcludeArea.Text = "病区";
            this.lblExcludeArea.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbExcludeArea
            // 
            this.cmbExcludeArea.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbExcludeArea.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbExcludeArea.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbExcludeArea.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbExcludeArea.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbExcludeArea.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbExcludeArea.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbExcludeArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.SetColumnSpan(this.cmbExcludeArea, 2);
            this.cmbExcludeArea.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.cmbExcludeArea.Location = new System.Drawing.Point(407, 41);
            this.cmbExcludeArea.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbExcludeArea.MaxLength = 1024;
            this.cmbExcludeArea.Name = "cmbExcludeArea";
            this.cmbExcludeArea.ReadOnly = false;
            this.cmbExcludeArea.Size = new System.Drawing.Size(143, 20);
            this.cmbExcludeArea.TabIndex = 1;
            // 
            // lblExcludeSampleType
            // 
            this.lblExcludeSampleType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExcludeSampleType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludeSampleType.Location = new System.Drawing.Point(2, 72);
            this.lblExcludeSampleType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblExcludeSampleType.Name = "lblExcludeSampleType";
            this.lblExcludeSampleType.Size = new System.Drawing.Size(89, 25);
            this.lblExcludeSampleType.TabIndex = 84;
            this.lblExcludeSampleType.Text = "样本类型";
            this.lblExcludeSampleType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbExcluceSampleType
            // 
            this.cmbExcluceSampleType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbExcluceSampleType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbExcluceSampleType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbExcluceSampleType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbExcluceSampleType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbExcluceSampleType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbExcluceSampleType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbExcluceSampleType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.SetColumnSpan(this.cmbExcluceSampleType, 3);
            this.cmbExcluceSampleType.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.cmbExcluceSampleType.Location = new System.Drawing.Point(95, 75);
            this.cmbExcluceSampleType.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbExcluceSampleType.MaxLength = 1024;
            this.cmbExcluceSampleType.Name = "cmbExcluceSampleType";
            this.cmbExcluceSampleType.ReadOnly = false;
            this.cmbExcluceSampleType.Size = new System.Drawing.Size(142, 20);
            this.cmbExcluceSampleType.TabIndex = 3;
            // 
            // lblExcludePatientType
            // 
            this.lblExcludePatientType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExcludePatientType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludePatientType.Location = new System.Drawing.Point(314, 72);
            this.lblExcludePatientType.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblExcludePatientType.Name = "lblExcludePatientType";
            this.lblExcludePatientType.Size = new System.Drawing.Size(89, 25);
            this.lblExcludePatientType.TabIndex = 85;
            this.lblExcludePatientType.Text = "病人类型";
            this.lblExcludePatientType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbExcludePatienType
            // 
            this.cmbExcludePatienType.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbExcludePatienType.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbExcludePatienType.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbExcludePatienType.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbExcludePatienType.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbExcludePatienType.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbExcludePatienType.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbExcludePatienType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.SetColumnSpan(this.cmbExcludePatienType, 2);
            this.cmbExcludePatienType.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.cmbExcludePatienType.Location = new System.Drawing.Point(407, 75);
            this.cmbExcludePatienType.Margin = new System.Windows.Forms.Padding(2, 5, 2, 5);
            this.cmbExcludePatienType.MaxLength = 1024;
            this.cmbExcludePatienType.Name = "cmbExcludePatienType";
            this.cmbExcludePatienType.ReadOnly = false;
            this.cmbExcludePatienType.Size = new System.Drawing.Size(143, 20);
            this.cmbExcludePatienType.TabIndex = 2;
            // 
            // lblExcludeSampleID
            // 
            this.lblExcludeSampleID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExcludeSampleID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludeSampleID.Location = new System.Drawing.Point(2, 106);
            this.lblExcludeSampleID.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblExcludeSampleID.Name = "lblExcludeSampleID";
            this.lblExcludeSampleID.Size = new System.Drawing.Size(89, 25);
            this.lblExcludeSampleID.TabIndex = 84;
            this.lblExcludeSampleID.Text = "#样本编号";
            this.lblExcludeSampleID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblExcludeRackID
            // 
            this.lblExcludeRackID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblExcludeRackID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludeRackID.Location = new System.Drawing.Point(2, 140);
            this.lblExcludeRackID.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblExcludeRackID.Name = "lblExcludeRackID";
            this.lblExcludeRackID.Size = new System.Drawing.Size(89, 25);
            this.lblExcludeRackID.TabIndex = 84;
            this.lblExcludeRackID.Text = "#管架号";
            this.lblExcludeRackID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbxExcludeSampleIDLower
            // 
            this.tbxExcludeSampleIDLower.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitAlphaDashOnly;
            this.tableLayoutPanel3.SetColumnSpan(this.tbxExcludeSampleIDLower, 3);
            this.tbxExcludeSampleIDLower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxExcludeSampleIDLower.Identifier = null;
            this.tbxExcludeSampleIDLower.Location = new System.Drawing.Point(96, 105);
            this.tbxExcludeSampleIDLower.MaxLength = 25;
            this.tbxExcludeSampleIDLower.Name = "tbxExcludeSampleIDLower";
            this.tbxExcludeSampleIDLower.PageRepeatPrint = false;
            this.tbxExcludeSampleIDLower.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxExcludeSampleIDLower.PrintId = null;
            this.tbxExcludeSampleIDLower.Size = new System.Drawing.Size(140, 21);
            this.tbxExcludeSampleIDLower.TabIndex = 1;
            this.tbxExcludeSampleIDLower.TextChanged += new System.EventHandler(this.OntxtName_TextChanged);
            // 
            // tbxExcludeRackIDLower
            // 
            this.tbxExcludeRackIDLower.AdvancedProperty.DecimalDigits = 0;
            this.tbxExcludeRackIDLower.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxExcludeRackIDLower.AdvancedProperty.Maxvalue = 9999D;
            this.tbxExcludeRackIDLower.AdvancedProperty.Minvalue = 0D;
            this.tableLayoutPanel3.SetColumnSpan(this.tbxExcludeRackIDLower, 3);
            this.tbxExcludeRackIDLower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxExcludeRackIDLower.Identifier = null;
            this.tbxExcludeRackIDLower.Location = new System.Drawing.Point(96, 139);
            this.tbxExcludeRackIDLower.MaxLength = 32;
            this.tbxExcludeRackIDLower.Name = "tbxExcludeRackIDLower";
            this.tbxExcludeRackIDLower.PageRepeatPrint = false;
            this.tbxExcludeRackIDLower.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxExcludeRackIDLower.PrintId = null;
            this.tbxExcludeRackIDLower.Size = new System.Drawing.Size(140, 21);
            this.tbxExcludeRackIDLower.TabIndex = 1;
            this.tbxExcludeRackIDLower.TextChanged += new System.EventHandler(this.OntxtName_TextChanged);
            // 
            // tbxExcludeSampleIDUpper
            // 
            this.tbxExcludeSampleIDUpper.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitAlphaDashOnly;
            this.tableLayoutPanel3.SetColumnSpan(this.tbxExcludeSampleIDUpper, 2);
            this.tbxExcludeSampleIDUpper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxExcludeSampleIDUpper.Identifier = null;
            this.tbxExcludeSampleIDUpper.Location = new System.Drawing.Point(315, 105);
            this.tbxExcludeSampleIDUpper.MaxLength = 25;
            this.tbxExcludeSampleIDUpper.Name = "tbxExcludeSampleIDUpper";
            this.tbxExcludeSampleIDUpper.PageRepeatPrint = false;
            this.tbxExcludeSampleIDUpper.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxExcludeSampleIDUpper.PrintId = null;
            this.tbxExcludeSampleIDUpper.Size = new System.Drawing.Size(160, 21);
            this.tbxExcludeSampleIDUpper.TabIndex = 1;
            this.tbxExcludeSampleIDUpper.TextChanged += new System.EventHandler(this.OntxtName_TextChanged);
            // 
            // tbxExcludeRackIDUpper
            // 
            this.tbxExcludeRackIDUpper.AdvancedProperty.DecimalDigits = 0;
            this.tbxExcludeRackIDUpper.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tbxExcludeRackIDUpper.AdvancedProperty.Maxvalue = 9999D;
            this.tbxExcludeRackIDUpper.AdvancedProperty.Minvalue = 0D;
            this.tableLayoutPanel3.SetColumnSpan(this.tbxExcludeRackIDUpper, 2);
            this.tbxExcludeRackIDUpper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxExcludeRackIDUpper.Identifier = null;
            this.tbxExcludeRackIDUpper.Location = new System.Drawing.Point(315, 139);
            this.tbxExcludeRackIDUpper.MaxLength = 32;
            this.tbxExcludeRackIDUpper.Name = "tbxExcludeRackIDUpper";
            this.tbxExcludeRackIDUpper.PageRepeatPrint = false;
            this.tbxExcludeRackIDUpper.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbxExcludeRackIDUpper.PrintId = null;
            this.tbxExcludeRackIDUpper.Size = new System.Drawing.Size(160, 21);
            this.tbxExcludeRackIDUpper.TabIndex = 1;
            this.tbxExcludeRackIDUpper.TextChanged += new System.EventHandler(this.OntxtName_TextChanged);
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(242, 141);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(67, 23);
            this.label7.TabIndex = 45;
            this.label7.Text = "-";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(242, 107);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 23);
            this.label8.TabIndex = 45;
            this.label8.Text = "-";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnExcludeDep
            // 
            this.btnExcludeDep.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnExcludeDep.Location = new System.Drawing.Point(770, 75);
            this.btnExcludeDep.Name = "btnExcludeDep";
            this.btnExcludeDep.Size = new System.Drawing.Size(47, 30);
            this.btnExcludeDep.TabIndex = 73;
            this.btnExcludeDep.Text = ">";
            this.btnExcludeDep.UseVisualStyleBackColor = true;
            // 
            // btnExcludeDiagnosis
            // 
            this.btnExcludeDiagnosis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnExcludeDiagnosis.Location = new System.Drawing.Point(770, 146);
            this.btnExcludeDiagnosis.Name = "btnExcludeDiagnosis";
            this.btnExcludeDiagnosis.Size = new System.Drawing.Size(45, 30);
            this.btnExcludeDiagnosis.TabIndex = 63;
            this.btnExcludeDiagnosis.Text = ">";
            this.btnExcludeDiagnosis.UseVisualStyleBackColor = true;
            // 
            // groupBoxParamRule
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBoxParamRule, 2);
            this.groupBoxParamRule.Controls.Add(this.btnParamRuleSet);
            this.groupBoxParamRule.Controls.Add(this.textBoxParamRule);
            this.groupBoxParamRule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxParamRule.Location = new System.Drawing.Point(3, 443);
            this.groupBoxParamRule.Name = "groupBoxParamRule";
            this.groupBoxParamRule.Size = new System.Drawing.Size(1110, 74);
            this.groupBoxParamRule.TabIndex = 3;
            this.groupBoxParamRule.TabStop = false;
            this.groupBoxParamRule.Text = "参数规则";
            // 
            // btnParamRuleSet
            // 
            this.btnParamRuleSet.BackColor = System.Drawing.Color.Transparent;
            this.btnParamRuleSet.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnParamRuleSet.BackgroundImage")));
            this.btnParamRuleSet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnParamRuleSet.ConstHeight = 34;
            this.btnParamRuleSet.FlatAppearance.BorderSize = 0;
            this.btnParamRuleSet.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnParamRuleSet.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnParamRuleSet.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnParamRuleSet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnParamRuleSet.ForeColor = System.Drawing.Color.Black;
            this.btnParamRuleSet.Image = null;
            this.btnParamRuleSet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnParamRuleSet.Location = new System.Drawing.Point(185, 20);
            this.btnParamRuleSet.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnParamRuleSet.Name = "btnParamRuleSet";
            this.btnParamRuleSet.Size = new System.Drawing.Size(118, 34);
            this.btnParamRuleSet.TabIndex = 0;
            this.btnParamRuleSet.Text = "设置";
            this.btnParamRuleSet.UseVisualStyleBackColor = true;
            this.btnParamRuleSet.Click += new System.EventHandler(this.OnParamRuleSetClick);
            // 
            // textBoxParamRule
            // 
            this.textBoxParamRule.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxParamRule.Location = new System.Drawing.Point(333, 12);
            this.textBoxParamRule.Multiline = true;
            this.textBoxParamRule.Name = "textBoxParamRule";
            this.textBoxParamRule.ReadOnly = true;
            this.textBoxParamRule.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxParamRule.Size = new System.Drawing.Size(771, 56);
            this.textBoxParamRule.TabIndex = 21;
            this.textBoxParamRule.TabStop = false;
            // 
            // groupBoxFlagRule
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBoxFlagRule, 2);
            this.groupBoxFlagRule.Controls.Add(this.comboBoxLogicalReleation1);
            this.groupBoxFlagRule.Controls.Add(this.lblRuleReleation1);
            this.groupBoxFlagRule.Controls.Add(this.btnFlagRuleSet);
            this.groupBoxFlagRule.Controls.Add(this.textBoxFlagRule);
            this.groupBoxFlagRule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxFlagRule.Location = new System.Drawing.Point(3, 523);
            this.groupBoxFlagRule.Name = "groupBoxFlagRule";
            this.groupBoxFlagRule.Size = new System.Drawing.Size(1110, 74);
            this.groupBoxFlagRule.TabIndex = 4;
            this.groupBoxFlagRule.TabStop = false;
            this.groupBoxFlagRule.Text = "Flag规则";
            // 
            // comboBoxLogicalReleation1
            // 
            this.comboBoxLogicalReleation1.AdvancedProperty.AutoSizeDropDownWith = true;
            this.comboBoxLogicalReleation1.AdvancedProperty.DeselectInUnfocusedState = true;
            this.comboBoxLogicalReleation1.AdvancedProperty.DeselectOnFontChanged = true;
            this.comboBoxLogicalReleation1.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.comboBoxLogicalReleation1.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.comboBoxLogicalReleation1.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.comboBoxLogicalReleation1.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.comboBoxLogicalReleation1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLogicalReleation1.FormattingEnabled = true;
            this.comboBoxLogicalReleation1.Items.AddRange(new object[] {
            "",
            "OR",
            "AND"});
            this.comboBoxLogicalReleation1.Location = new System.Drawing.Point(116, 25);
            this.comboBoxLogicalReleation1.Name = "comboBoxLogicalReleation1";
            this.comboBoxLogicalReleation1.ReadOnly = false;
            this.comboBoxLogicalReleation1.Size = new System.Drawing.Size(62, 20);
            this.comboBoxLogicalReleation1.TabIndex = 0;
            // 
            // lblRuleReleation1
            // 
            this.lblRuleReleation1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblRuleReleation1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRuleReleation1.Location = new System.Drawing.Point(5, 29);
            this.lblRuleReleation1.Name = "lblRuleReleation1";
            this.lblRuleReleation1.Size = new System.Drawing.Size(103, 39);
            this.lblRuleReleation1.TabIndex = 22;
            this.lblRuleReleation1.Text = "规则关系";
            // 
            // btnFlagRuleSet
            // 
            this.btnFlagRuleSet.BackColor = System.Drawing.Color.Transparent;
            this.btnFlagRuleSet.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFlagRuleSet.BackgroundImage")));
            this.btnFlagRuleSet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFlagRuleSet.ConstHeight = 34;
            this.btnFlagRuleSet.FlatAppearance.BorderSize = 0;
            this.btnFlagRuleSet.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnFlagRuleSet.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFlagRuleSet.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFlagRuleSet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFlagRuleSet.ForeColor = System.Drawing.Color.Black;
            this.btnFlagRuleSet.Image = null;
            this.btnFlagRuleSet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnFlagRuleSet.Location = new System.Drawing.Point(185, 18);
            this.btnFlagRuleSet.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnFlagRuleSet.Name = "btnFlagRuleSet";
            this.btnFlagRuleSet.Size = new System.Drawing.Size(118, 34);
            this.btnFlagRuleSet.TabIndex = 1;
            this.btnFlagRuleSet.Text = "设置";
            this.btnFlagRuleSet.UseVisualStyleBackColor = true;
            this.btnFlagRuleSet.Click += new System.EventHandler(this.OnFlagRuleSetClick);
            // 
            // textBoxFlagRule
            // 
            this.textBoxFlagRule.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFlagRule.Location = new System.Drawing.Point(333, 12);
            this.textBoxFlagRule.Multiline = true;
            this.textBoxFlagRule.Name = "textBoxFlagRule";
            this.textBoxFlagRule.ReadOnly = true;
            this.textBoxFlagRule.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxFlagRule.Size = new System.Drawing.Size(771, 56);
            this.textBoxFlagRule.TabIndex = 26;
            this.textBoxFlagRule.TabStop = false;
            // 
            // groupBoxDeltaCheckRule
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBoxDeltaCheckRule, 2);
            this.groupBoxDeltaCheckRule.Controls.Add(this.paramDeltaCheckControl);
            this.groupBoxDeltaCheckRule.Controls.Add(this.btnDeltaCheckRuleSet);
            this.groupBoxDeltaCheckRule.Controls.Add(this.comboBoxLogicalReleation2);
            this.groupBoxDeltaCheckRule.Controls.Add(this.lblRuleReleation2);
            this.groupBoxDeltaCheckRule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxDeltaCheckRule.Location = new System.Drawing.Point(3, 603);
            this.groupBoxDeltaCheckRule.Name = "groupBoxDeltaCheckRule";
            this.groupBoxDeltaCheckRule.Size = new System.Drawing.Size(1110, 238);
            this.groupBoxDeltaCheckRule.TabIndex = 5;
            this.groupBoxDeltaCheckRule.TabStop = false;
            this.groupBoxDeltaCheckRule.Text = "Delta check";
            // 
            // paramDeltaCheckControl
            // 
            this.paramDeltaCheckControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.paramDeltaCheckControl.IncludeCrp = true;
            this.paramDeltaCheckControl.Location = new System.Drawing.Point(333, 20);
            this.paramDeltaCheckControl.Margin = new System.Windows.Forms.Padding(5);
            this.paramDeltaCheckControl.Name = "paramDeltaCheckControl";
            this.paramDeltaCheckControl.Size = new System.Drawing.Size(771, 216);
            this.paramDeltaCheckControl.TabIndex = 28;
            // 
            // btnDeltaCheckRuleSet
            // 
            this.btnDeltaCheckRuleSet.BackColor = System.Drawing.Color.Transparent;
            this.btnDeltaCheckRuleSet.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDeltaCheckRuleSet.BackgroundImage")));
            this.btnDeltaCheckRuleSet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDeltaCheckRuleSet.ConstHeight = 34;
            this.btnDeltaCheckRuleSet.FlatAppearance.BorderSize = 0;
            this.btnDeltaCheckRuleSet.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDeltaCheckRuleSet.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDeltaCheckRuleSet.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDeltaCheckRuleSet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeltaCheckRuleSet.ForeColor = System.Drawing.Color.Black;
            this.btnDeltaCheckRuleSet.Image = null;
            this.btnDeltaCheckRuleSet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDeltaCheckRuleSet.Location = new System.Drawing.Point(185, 23);
            this.btnDeltaCheckRuleSet.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.btnDeltaCheckRuleSet.Name = "btnDeltaCheckRuleSet";
            this.btnDeltaCheckRuleSet.Size = new System.Drawing.Size(118, 34);
            this.btnDeltaCheckRuleSet.TabIndex = 1;
            this.btnDeltaCheckRuleSet.Text = "设置";
            this.btnDeltaCheckRuleSet.UseVisualStyleBackColor = true;
            this.btnDeltaCheckRuleSet.Click += new System.EventHandler(this.OnDeltaCheckRuleSetClick);
            // 
            // comboBoxLogicalReleation2
            // 
            this.comboBoxLogicalReleation2.AdvancedProperty.AutoSizeDropDownWith = true;
            this.comboBoxLogicalReleation2.AdvancedProperty.DeselectInUnfocusedState = true;
            this.comboBoxLogicalReleation2.AdvancedProperty.DeselectOnFontChanged = true;
            this.comboBoxLogicalReleation2.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.comboBoxLogicalReleation2.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.comboBoxLogicalReleation2.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.comboBoxLogicalReleation2.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.comboBoxLogicalReleation2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLogicalReleation2.FormattingEnabled = true;
            this.comboBoxLogicalReleation2.Items.AddRange(new object[] {
            "",
            "OR",
            "AND"});
            this.comboBoxLogicalReleation2.Location = new System.Drawing.Point(115, 30);
            this.comboBoxLogicalReleation2.Name = "comboBoxLogicalReleation2";
            this.comboBoxLogicalReleation2.ReadOnly = false;
            this.comboBoxLogicalReleation2.Size = new System.Drawing.Size(62, 20);
            this.comboBoxLogicalReleation2.TabIndex = 0;
            // 
            // lblRuleReleation2
            // 
            this.lblRuleReleation2.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblRuleReleation2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRuleReleation2.Location = new System.Drawing.Point(4, 34);
            this.lblRuleReleation2.Name = "lblRuleReleation2";
            this.lblRuleReleation2.Size = new System.Drawing.Size(104, 59);
            this.lblRuleReleation2.TabIndex = 27;
            this.lblRuleReleation2.Text = "规则关系";
            // 
            // RuleControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "RuleControl";
            this.Size = new System.Drawing.Size(1116, 844);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.groupBoxParamRule.ResumeLayout(false);
            this.groupBoxParamRule.PerformLayout();
            this.groupBoxFlagRule.ResumeLayout(false);
            this.groupBoxFlagRule.PerformLayout();
            this.groupBoxDeltaCheckRule.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
