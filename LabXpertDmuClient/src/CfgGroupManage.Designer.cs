namespace LabXpertDmuClient
{
    partial class CfgGroupManage
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CfgGroupManage));
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.btnDel = new Quavito.Hematology.PublicControls.MRButton();
            this.btnAdd = new Quavito.Hematology.PublicControls.MRButton();
            this.gboxInclude = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.tableLayoutPanel2 = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.comboBoxSex = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cmbIncludeDep = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cmbIncludePatientType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblSex = new Quavito.Hematology.PublicControls.MRLabel();
            this.labelDep = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblIncludePatientType = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblAge = new Quavito.Hematology.PublicControls.MRLabel();
            this.ageControl = new AgeControl();
            this.txtName = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblName = new Quavito.Hematology.PublicControls.MRLabel();
            this.gboxExclude = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.tableLayoutPanel1 = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.cmbExcludeDep = new Quavito.Hematology.PublicControls.MRComboBox();
            this.cmbExcludePatienType = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblExcludeDep = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblExcludePatientType = new Quavito.Hematology.PublicControls.MRLabel();
            this.chkUsed = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.dgv = new SetupDataGridView();
            this.colCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gboxInclude.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.gboxExclude.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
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
            this.btnCancel.Location = new System.Drawing.Point(556, 619);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 34);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOK.ConstHeight = 34;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Image = null;
            this.btnOK.Location = new System.Drawing.Point(366, 619);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 34);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnDel
            // 
            this.btnDel.BackColor = System.Drawing.Color.Transparent;
            this.btnDel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDel.BackgroundImage")));
            this.btnDel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDel.ConstHeight = 34;
            this.btnDel.FlatAppearance.BorderSize = 0;
            this.btnDel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDel.Image = null;
            this.btnDel.Location = new System.Drawing.Point(883, 186);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(121, 34);
            this.btnDel.TabIndex = 2;
            this.btnDel.Text = "删除";
            this.btnDel.UseVisualStyleBackColor = false;
            this.btnDel.Click += new System.EventHandler(this.BtnDel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAdd.BackgroundImage")));
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAdd.ConstHeight = 34;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Image = null;
            this.btnAdd.Location = new System.Drawing.Point(883, 89);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(121, 34);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "新增";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // gboxInclude
            // 
            this.gboxInclude.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.gboxInclude.BackColor = System.Drawing.Color.Transparent;
            this.gboxInclude.Controls.Add(this.tableLayoutPanel2);
            this.gboxInclude.Location = new System.Drawing.Point(13, 427);
            this.gboxInclude.Name = "gboxInclude";
            this.gboxInclude.Padding = new System.Windows.Forms.Padding(3, 18, 3, 3);
            this.gboxInclude.Size = new System.Drawing.Size(473, 172);
            this.gboxInclude.TabIndex = 8;
            this.gboxInclude.TabStop = false;
            this.gboxInclude.Text = "适合条件";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel2.Controls.Add(this.comboBoxSex, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.cmbIncludeDep, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.cmbIncludePatientType, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.lblSex, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelDep, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.lblIncludePatientType, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.lblAge, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.ageControl, 1, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 40);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(467, 129);
            this.tableLayoutPanel2.TabIndex = 1;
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
            this.comboBoxSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.comboBoxSex.FormattingEnabled = true;
            this.comboBoxSex.Items.AddRange(new object[] {
            "",
            "",
            "男",
            "女"});
            this.comboBoxSex.Location = new System.Drawing.Point(118, 0);
            this.comboBoxSex.Margin = new System.Windows.Forms.Padding(2, 0, 2, 2);
            this.comboBoxSex.Name = "comboBoxSex";
            this.comboBoxSex.ReadOnly = false;
            this.comboBoxSex.Size = new System.Drawing.Size(93, 29);
            this.comboBoxSex.TabIndex = 8;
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
            this.cmbIncludeDep.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.cmbIncludeDep.Location = new System.Drawing.Point(118, 70);
            this.cmbIncludeDep.Margin = new System.Windows.Forms.Padding(2);
            this.cmbIncludeDep.MaxLength = 1024;
            this.cmbIncludeDep.Name = "cmbIncludeDep";
            this.cmbIncludeDep.ReadOnly = false;
            this.cmbIncludeDep.Size = new System.Drawing.Size(347, 29);
            this.cmbIncludeDep.TabIndex = 10;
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
            this.cmbIncludePatientType.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.cmbIncludePatientType.Location = new System.Drawing.Point(118, 102);
            this.cmbIncludePatientType.Margin = new System.Windows.Forms.Padding(2);
            this.cmbIncludePatientType.MaxLength = 1024;
            this.cmbIncludePatientType.Name = "cmbIncludePatientType";
            this.cmbIncludePatientType.ReadOnly = false;
            this.cmbIncludePatientType.Size = new System.Drawing.Size(347, 29);
            this.cmbIncludePatientType.TabIndex = 11;
            // 
            // lblSex
            // 
            this.lblSex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSex.Identifier = null;
            this.lblSex.Image = null;
            this.lblSex.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSex.Location = new System.Drawing.Point(0, 0);
            this.lblSex.Margin = new System.Windows.Forms.Padding(0);
            this.lblSex.Name = "lblSex";
            this.lblSex.PageRepeatPrint = false;
            this.lblSex.PrintId = null;
            this.lblSex.Size = new System.Drawing.Size(116, 32);
            this.lblSex.TabIndex = 8;
            this.lblSex.Text = "性别";
            this.lblSex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSex.UseMnemonic = false;
            // 
            // labelDep
            // 
            this.labelDep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDep.Identifier = null;
            this.labelDep.Image = null;
            this.labelDep.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDep.Location = new System.Drawing.Point(0, 64);
            this.labelDep.Margin = new System.Windows.Forms.Padding(0);
            this.labelDep.Name = "labelDep";
            this.labelDep.PageRepeatPrint = false;
            this.labelDep.PrintId = null;
            this.labelDep.Size = new System.Drawing.Size(116, 32);
            this.labelDep.TabIndex = 45;
            this.labelDep.Text = "科室";
            this.labelDep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDep.UseMnemonic = false;
            // 
            // lblIncludePatientType
            // 
            this.lblIncludePatientType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblIncludePatientType.Identifier = null;
            this.lblIncludePatientType.Image = null;
            this.lblIncludePatientType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIncludePatientType.Location = new System.Drawing.Point(0, 96);
            this.lblIncludePatientType.Margin = new System.Windows.Forms.Padding(0);
            this.lblIncludePatientType.Name = "lblIncludePatientType";
            this.lblIncludePatientType.PageRepeatPrint = false;
            this.lblIncludePatientType.PrintId = null;
            this.lblIncludePatientType.Size = new System.Drawing.Size(116, 33);
            this.lblIncludePatientType.TabIndex = 51;
            this.lblIncludePatientType.Text = "病人类型";
            this.lblIncludePatientType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblIncludePatientType.UseMnemonic = false;
            // 
            // lblAge
            // 
            this.lblAge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAge.Identifier = null;
            this.lblAge.Image = null;
            this.lblAge.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAge.Location = new System.Drawing.Point(0, 32);
            this.lblAge.Margin = new System.Windows.Forms.Padding(0);
            this.lblAge.Name = "lblAge";
            this.lblAge.PageRepeatPrint = false;
            this.lblAge.PrintId = null;
            this.lblAge.Size = new System.Drawing.Size(116, 32);
            this.lblAge.TabIndex = 10;
            this.lblAge.Text = "年龄";
            this.lblAge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAge.UseMnemonic = false;
            // 
            // ageControl
            // 
            this.ageControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ageControl.Location = new System.Drawing.Point(118, 33);
            this.ageControl.Margin = new System.Windows.Forms.Padding(2, 1, 2, 0);
            this.ageControl.Name = "ageControl";
            this.ageControl.Size = new System.Drawing.Size(347, 31);
            this.ageControl.TabIndex = 9;
            // 
            // txtName
            // 
            this.txtName.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.txtName.Identifier = null;
            this.txtName.Location = new System.Drawing.Point(305, 374);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.PageRepeatPrint = false;
            this.txtName.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtName.PrintId = null;
            this.txtName.Size = new System.Drawing.Size(539, 29);
            this.txtName.TabIndex = 7;
            this.txtName.TextChanged += new System.EventHandler(this.TxtName_TextChanged);
            // 
            // lblName
            // 
            this.lblName.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblName.AutoSize = true;
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Identifier = null;
            this.lblName.Image = null;
            this.lblName.Location = new System.Drawing.Point(123, 378);
            this.lblName.Name = "lblName";
            this.lblName.PageRepeatPrint = false;
            this.lblName.PrintId = null;
            this.lblName.Size = new System.Drawing.Size(90, 21);
            this.lblName.TabIndex = 9;
            this.lblName.Text = "配置组名称";
            this.lblName.UseMnemonic = false;
            // 
            // gboxExclude
            // 
            this.gboxExclude.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.gboxExclude.BackColor = System.Drawing.Color.Transparent;
            this.gboxExclude.Controls.Add(this.tableLayoutPanel1);
            this.gboxExclude.Location = new System.Drawing.Point(531, 427);
            this.gboxExclude.Name = "gboxExclude";
            this.gboxExclude.Padding = new System.Windows.Forms.Padding(3, 18, 3, 3);
            this.gboxExclude.Size = new System.Drawing.Size(473, 172);
            this.gboxExclude.TabIndex = 11;
            this.gboxExclude.TabStop = false;
            this.gboxExclude.Text = "例外条件";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel1.Controls.Add(this.cmbExcludeDep, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbExcludePatienType, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblExcludeDep, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblExcludePatientType, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 40);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(467, 129);
            this.tableLayoutPanel1.TabIndex = 1;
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
            this.cmbExcludeDep.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.cmbExcludeDep.Location = new System.Drawing.Point(118, 70);
            this.cmbExcludeDep.Margin = new System.Windows.Forms.Padding(2);
            this.cmbExcludeDep.MaxLength = 1024;
            this.cmbExcludeDep.Name = "cmbExcludeDep";
            this.cmbExcludeDep.ReadOnly = false;
            this.cmbExcludeDep.Size = new System.Drawing.Size(347, 29);
            this.cmbExcludeDep.TabIndex = 12;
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
            this.cmbExcludePatienType.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.cmbExcludePatienType.Location = new System.Drawing.Point(118, 102);
            this.cmbExcludePatienType.Margin = new System.Windows.Forms.Padding(2);
            this.cmbExcludePatienType.MaxLength = 1024;
            this.cmbExcludePatienType.Name = "cmbExcludePatienType";
            this.cmbExcludePatienType.ReadOnly = false;
            this.cmbExcludePatienType.Size = new System.Drawing.Size(347, 29);
            this.cmbExcludePatienType.TabIndex = 13;
            // 
            // lblExcludeDep
            // 
            this.lblExcludeDep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblExcludeDep.Identifier = null;
            this.lblExcludeDep.Image = null;
            this.lblExcludeDep.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludeDep.Location = new System.Drawing.Point(0, 64);
            this.lblExcludeDep.Margin = new System.Windows.Forms.Padding(0);
            this.lblExcludeDep.Name = "lblExcludeDep";
            this.lblExcludeDep.PageRepeatPrint = false;
            this.lblExcludeDep.PrintId = null;
            this.lblExcludeDep.Size = new System.Drawing.Size(116, 32);
            this.lblExcludeDep.TabIndex = 45;
            this.lblExcludeDep.Text = "科室";
            this.lblExcludeDep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblExcludeDep.UseMnemonic = false;
            // 
            // lblExcludePatientType
            // 
            this.lblExcludePatientType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblExcludePatientType.Identifier = null;
            this.lblExcludePatientType.Image = null;
            this.lblExcludePatientType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblExcludePatientType.Location = new System.Drawing.Point(0, 96);
            this.lblExcludePatientType.Margin = new System.Windows.Forms.Padding(0);
            this.lblExcludePatientType.Name = "lblExcludePatientType";
            this.lblExcludePatientType.PageRepeatPrint = false;
            this.lblExcludePatientType.PrintId = null;
            this.lblExcludePatientType.Size = new System.Drawing.Size(116, 33);
            this.lblExcludePatientType.TabIndex = 51;
            this.lblExcludePatientType.Text = "病人类型";
            this.lblExcludePatientType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblExcludePatientType.UseMnemonic = false;
            // 
            // chkUsed
            // 
            this.chkUsed.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.chkUsed.AutoSize = true;
            this.chkUsed.BackColor = System.Drawing.Color.Transparent;
            this.chkUsed.Image = null;
            this.chkUsed.Location = new System.Drawing.Point(22, 376);
            this.chkUsed.Name = "chkUsed";
            this.chkUsed.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.chkUsed.Size = new System.Drawing.Size(69, 25);
            this.chkUsed.TabIndex = 4;
            this.chkUsed.Text = "启用";
            this.chkUsed.UseVisualStyleBackColor = false;
            this.chkUsed.CheckedChanged += new System.EventHandler(this.ChkUsed_CheckedChanged);
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCheck,
            this.colName});
            this.dgv.CrossHeadText = null;
            this.dgv.Identifier = null;
            this.dgv.Location = new System.Drawing.Point(12, 46);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.PageRepeatPrint = false;
            this.dgv.PrintId = null;
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.ShowCellToolTips = false;
            this.dgv.Size = new System.Drawing.Size(832, 300);
            this.dgv.TabIndex = 0;
            this.dgv.TabStop = false;
            this.dgv.VirtualModeSortedColumn = null;
            this.dgv.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // colCheck
            // 
            this.colCheck.HeaderText = "启用";
            this.colCheck.MinimumWidth = 30;
            this.colCheck.Name = "colCheck";
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colName.HeaderText = "配置组名称";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // CfgGroupManage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1033, 671);
            this.Controls.Add(this.chkUsed);
            this.Controls.Add(this.gboxExclude);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.gboxInclude);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.dgv);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1033, 671);
            this.MinimizeBox = false;
            this.Name = "CfgGroupManage";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "配置组管理";
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.dgv, 0);
            this.Controls.SetChildIndex(this.btnAdd, 0);
            this.Controls.SetChildIndex(this.btnDel, 0);
            this.Controls.SetChildIndex(this.gboxInclude, 0);
            this.Controls.SetChildIndex(this.lblName, 0);
            this.Controls.SetChildIndex(this.txtName, 0);
            this.Controls.SetChildIndex(this.gboxExclude, 0);
            this.Controls.SetChildIndex(this.chkUsed, 0);
            this.gboxInclude.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.gboxExclude.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Quavito.Hematology.PublicControls.MRButton btnCancel;
        private Quavito.Hematology.PublicControls.MRButton btnOK;
        protected SetupDataGridView dgv;
        private Quavito.Hematology.PublicControls.MRButton btnDel;
        private Quavito.Hematology.PublicControls.MRButton btnAdd;
        private Quavito.Hematology.PublicControls.MRGroupBox gboxInclude;
        private Quavito.Hematology.PublicControls.MRComboBox cmbIncludeDep;
        private Quavito.Hematology.PublicControls.MRComboBox cmbIncludePatientType;
        private Quavito.Hematology.PublicControls.MRLabel lblSex;
        private Quavito.Hematology.PublicControls.MRLabel labelDep;
        private Quavito.Hematology.PublicControls.MRLabel lblIncludePatientType;
        private Quavito.Hematology.PublicControls.MRLabel lblAge;
        private Quavito.Hematology.PublicControls.MRTextBox txtName;
        private Quavito.Hematology.PublicControls.MRLabel lblName;
        private Quavito.Hematology.PublicControls.MRGroupBox gboxExclude;
        private Quavito.Hematology.PublicControls.MRComboBox cmbExcludeDep;
        private Quavito.Hematology.PublicControls.MRComboBox cmbExcludePatienType;
        private Quavito.Hematology.PublicControls.MRLabel lblExcludeDep;
        private Quavito.Hematology.PublicControls.MRLabel lblExcludePatientType;
        private Quavito.Hematology.PublicControls.MRCheckBox chkUsed;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel tableLayoutPanel2;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colCheck;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private Quavito.Hematology.PublicControls.MRComboBox comboBoxSex;
        private AgeControl ageControl;
    }
}
