namespace LabXpertDmuClient
{
    partial class UserDefineParamForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDefineParamForm));
            this.mrPanel1 = new Quavito.Hematology.PublicControls.MRPanel();
            this.cbx_InUse = new Quavito.Hematology.PublicControls.MRCheckBox();
            this.cmb_Precision = new Quavito.Hematology.PublicControls.MRComboBox();
            this.tb_FormulaInput = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lbl_Formula = new Quavito.Hematology.PublicControls.MRLabel();
            this.lbl_Pricison = new Quavito.Hematology.PublicControls.MRLabel();
            this.tb_Unit = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lbl_Unit = new Quavito.Hematology.PublicControls.MRLabel();
            this.tb_HighLimitInput = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lbl_Cross = new Quavito.Hematology.PublicControls.MRLabel();
            this.tb_LowLimitInput = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lbl_Range = new Quavito.Hematology.PublicControls.MRLabel();
            this.tb_ParamNameInput = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lbl_ParamName = new Quavito.Hematology.PublicControls.MRLabel();
            this.gpb_CalSymbol = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.btn_RightBrackets = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_LeftBrackets = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_Add = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_dot = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_Abs = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_Log = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_Sub = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_3 = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_2 = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_square = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_power = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_Mul = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_6 = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_5 = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_Clear = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_Backspace = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_div = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_9 = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_8 = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_0 = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_1 = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_4 = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_7 = new Quavito.Hematology.PublicControls.MRButton();
            this.lv_ParamNameList = new Quavito.Hematology.PublicControls.MRListView();
            this.columnHeaderParaName = new System.Windows.Forms.ColumnHeader();
            this.btn_Ok = new Quavito.Hematology.PublicControls.MRButton();
            this.btn_Cancel = new Quavito.Hematology.PublicControls.MRButton();
            this.mrPanel1.SuspendLayout();
            this.gpb_CalSymbol.SuspendLayout();
            this.SuspendLayout();
            // 
            // mrPanel1
            // 
            this.mrPanel1.BackColor = System.Drawing.Color.Transparent;
            this.mrPanel1.Controls.Add(this.cbx_InUse);
            this.mrPanel1.Controls.Add(this.cmb_Precision);
            this.mrPanel1.Controls.Add(this.tb_FormulaInput);
            this.mrPanel1.Controls.Add(this.lbl_Formula);
            this.mrPanel1.Controls.Add(this.lbl_Pricison);
            this.mrPanel1.Controls.Add(this.tb_Unit);
            this.mrPanel1.Controls.Add(this.lbl_Unit);
            this.mrPanel1.Controls.Add(this.tb_HighLimitInput);
            this.mrPanel1.Controls.Add(this.lbl_Cross);
            this.mrPanel1.Controls.Add(this.tb_LowLimitInput);
            this.mrPanel1.Controls.Add(this.lbl_Range);
            this.mrPanel1.Controls.Add(this.tb_ParamNameInput);
            this.mrPanel1.Controls.Add(this.lbl_ParamName);
            this.mrPanel1.Location = new System.Drawing.Point(32, 46);
            this.mrPanel1.Name = "mrPanel1";
            this.mrPanel1.Size = new System.Drawing.Size(630, 243);
            this.mrPanel1.TabIndex = 7;
            // 
            // cbx_InUse
            // 
            this.cbx_InUse.AutoSize = true;
            this.cbx_InUse.Image = null;
            this.cbx_InUse.Location = new System.Drawing.Point(436, 22);
            this.cbx_InUse.Name = "cbx_InUse";
            this.cbx_InUse.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.cbx_InUse.Size = new System.Drawing.Size(79, 25);
            this.cbx_InUse.TabIndex = 15;
            this.cbx_InUse.Text = "#启用";
            this.cbx_InUse.UseVisualStyleBackColor = true;
            this.cbx_InUse.Visible = false;
            // 
            // cmb_Precision
            // 
            this.cmb_Precision.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmb_Precision.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmb_Precision.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmb_Precision.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmb_Precision.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmb_Precision.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmb_Precision.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmb_Precision.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Precision.FormattingEnabled = true;
            this.cmb_Precision.Location = new System.Drawing.Point(524, 104);
            this.cmb_Precision.Name = "cmb_Precision";
            this.cmb_Precision.ReadOnly = false;
            this.cmb_Precision.Size = new System.Drawing.Size(81, 29);
            this.cmb_Precision.TabIndex = 14;
            // 
            // tb_FormulaInput
            // 
            this.tb_FormulaInput.Identifier = null;
            this.tb_FormulaInput.Location = new System.Drawing.Point(162, 148);
            this.tb_FormulaInput.MaxLength = 3000;
            this.tb_FormulaInput.Multiline = true;
            this.tb_FormulaInput.Name = "tb_FormulaInput";
            this.tb_FormulaInput.PageRepeatPrint = false;
            this.tb_FormulaInput.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tb_FormulaInput.PrintId = null;
            this.tb_FormulaInput.ReadOnly = true;
            this.tb_FormulaInput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tb_FormulaInput.Size = new System.Drawing.Size(443, 92);
            this.tb_FormulaInput.TabIndex = 13;
            // 
            // lbl_Formula
            // 
            this.lbl_Formula.AutoSize = true;
            this.lbl_Formula.Identifier = null;
            this.lbl_Formula.Image = null;
            this.lbl_Formula.Location = new System.Drawing.Point(5, 151);
            this.lbl_Formula.Name = "lbl_Formula";
            this.lbl_Formula.PageRepeatPrint = false;
            this.lbl_Formula.PrintId = null;
            this.lbl_Formula.Size = new System.Drawing.Size(84, 21);
            this.lbl_Formula.TabIndex = 12;
            this.lbl_Formula.Text = "#计算公式";
            this.lbl_Formula.UseMnemonic = false;
            // 
            // lbl_Pricison
            // 
            this.lbl_Pricison.AutoSize = true;
            this.lbl_Pricison.Identifier = null;
            this.lbl_Pricison.Image = null;
            this.lbl_Pricison.Location = new System.Drawing.Point(361, 107);
            this.lbl_Pricison.Name = "lbl_Pricison";
            this.lbl_Pricison.PageRepeatPrint = false;
            this.lbl_Pricison.PrintId = null;
            this.lbl_Pricison.Size = new System.Drawing.Size(84, 21);
            this.lbl_Pricison.TabIndex = 10;
            this.lbl_Pricison.Text = "#显示位数";
            this.lbl_Pricison.UseMnemonic = false;
            // 
            // tb_Unit
            // 
            this.tb_Unit.Identifier = null;
            this.tb_Unit.Location = new System.Drawing.Point(162, 104);
            this.tb_Unit.Name = "tb_Unit";
            this.tb_Unit.PageRepeatPrint = false;
            this.tb_Unit.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tb_Unit.PrintId = null;
            this.tb_Unit.Size = new System.Drawing.Size(179, 29);
            this.tb_Unit.TabIndex = 9;
            // 
            // lbl_Unit
            // 
            this.lbl_Unit.AutoSize = true;
            this.lbl_Unit.Identifier = null;
            this.lbl_Unit.Image = null;
            this.lbl_Unit.Location = new System.Drawing.Point(5, 104);
            this.lbl_Unit.Name = "lbl_Unit";
            this.lbl_Unit.PageRepeatPrint = false;
            this.lbl_Unit.PrintId = null;
            this.lbl_Unit.Size = new System.Drawing.Size(84, 21);
            this.lbl_Unit.TabIndex = 8;
            this.lbl_Unit.Text = "#参数单位";
            this.lbl_Unit.UseMnemonic = false;
            // 
            // tb_HighLimitInput
            // 
            this.tb_HighLimitInput.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tb_HighLimitInput.Identifier = null;
            this.tb_HighLimitInput.Location = new System.Drawing.Point(260, 60);
            this.tb_HighLimitInput.Name = "tb_HighLimitInput";
            this.tb_HighLimitInput.PageRepeatPrint = false;
            this.tb_HighLimitInput.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tb_HighLimitInput.PrintId = null;
            this.tb_HighLimitInput.Size = new System.Drawing.Size(81, 29);
            this.tb_HighLimitInput.TabIndex = 7;
            // 
            // lbl_Cross
            // 
            this.lbl_Cross.AutoSize = true;
            this.lbl_Cross.Identifier = null;
            this.lbl_Cross.Image = null;
            this.lbl_Cross.Location = new System.Drawing.Point(245, 63);
            this.lbl_Cross.Name = "lbl_Cross";
            this.lbl_Cross.PageRepeatPrint = false;
            this.lbl_Cross.PrintId = null;
            this.lbl_Cross.Size = new System.Drawing.Size(17, 21);
            this.lbl_Cross.TabIndex = 6;
            this.lbl_Cross.Text = "-";
            this.lbl_Cross.UseMnemonic = false;
            // 
            // tb_LowLimitInput
            // 
            this.tb_LowLimitInput.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.tb_LowLimitInput.Identifier = null;
            this.tb_LowLimitInput.Location = new System.Drawing.Point(162, 60);
            this.tb_LowLimitInput.Name = "tb_LowLimitInput";
            this.tb_LowLimitInput.PageRepeatPrint = false;
            this.tb_LowLimitInput.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tb_LowLimitInput.PrintId = null;
            this.tb_LowLimitInput.Size = new System.Drawing.Size(81, 29);
            this.tb_LowLimitInput.TabIndex = 5;
            // 
            // lbl_Range
            // 
            this.lbl_Range.AutoSize = true;
            this.lbl_Range.Identifier = null;
            this.lbl_Range.Image = null;
            this.lbl_Range.Location = new System.Drawing.Point(5, 63);
            this.lbl_Range.Name = "lbl_Range";
            this.lbl_Range.PageRepeatPrint = false;
            this.lbl_Range.PrintId = null;
            this.lbl_Range.Size = new System.Drawing.Size(84, 21);
            this.lbl_Range.TabIndex = 4;
            this.lbl_Range.Text = "#参考范围";
            this.lbl_Range.UseMnemonic = false;
            // 
            // tb_ParamNameInput
            // 
            this.tb_ParamNameInput.Identifier = null;
            this.tb_ParamNameInput.Location = new System.Drawing.Point(162, 18);
            this.tb_ParamNameInput.Name = "tb_ParamNameInput";
            this.tb_ParamNameInput.PageRepeatPrint = false;
            this.tb_ParamNameInput.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tb_ParamNameInput.PrintId = null;
            this.tb_ParamNameInput.Size = new System.Drawing.Size(179, 29);
            this.tb_ParamNameInput.TabIndex = 1;
            // 
            // lbl_ParamName
            // 
            this.lbl_ParamName.AutoSize = true;
            this.lbl_ParamName.Identifier = null;
            this.lbl_ParamName.Image = null;
            this.lbl_ParamName.Location = new System.Drawing.Point(7, 23);
            this.lbl_ParamName.Name = "lbl_ParamName";
            this.lbl_ParamName.PageRepeatPrint = false;
            this.lbl_ParamName.PrintId = null;
            this.lbl_ParamName.Size = new System.Drawing.Size(84, 21);
            this.lbl_ParamName.TabIndex = 0;
            this.lbl_ParamName.Text = "#参数名称";
            this.lbl_ParamName.UseMnemonic = false;
            // 
            // gpb_CalSymbol
            // 
            this.gpb_CalSymbol.BackColor = System.Drawing.Color.Transparent;
            this.gpb_CalSymbol.Controls.Add(this.btn_RightBrackets);
            this.gpb_CalSymbol.Controls.Add(this.btn_LeftBrackets);
            this.gpb_CalSymbol.Controls.Add(this.btn_Add);
            this.gpb_CalSymbol.Controls.Add(this.btn_dot);
            this.gpb_CalSymbol.Controls.Add(this.btn_Abs);
            this.gpb_CalSymbol.Controls.Add(this.btn_Log);
            this.gpb_CalSymbol.Controls.Add(this.btn_Sub);
            this.gpb_CalSymbol.Controls.Add(this.btn_3);
            this.gpb_CalSymbol.Controls.Add(this.btn_2);
            this.gpb_CalSymbol.Controls.Add(this.btn_square);
            this.gpb_CalSymbol.Controls.Add(this.btn_power);
            this.gpb_CalSymbol.Controls.Add(this.btn_Mul);
            this.gpb_CalSymbol.Controls.Add(this.btn_6);
            this.gpb_CalSymbol.Controls.Add(this.btn_5);
            this.gpb_CalSymbol.Controls.Add(this.btn_Clear);
            this.gpb_CalSymbol.Controls.Add(this.btn_Backspace);
            this.gpb_CalSymbol.Controls.Add(this.btn_div);
            this.gpb_CalSymbol.Controls.Add(this.btn_9);
            this.gpb_CalSymbol.Controls.Add(this.btn_8);
            this.gpb_CalSymbol.Controls.Add(this.btn_0);
            this.gpb_CalSymbol.Controls.Add(this.btn_1);
            this.gpb_CalSymbol.Controls.Add(this.btn_4);
            this.gpb_CalSymbol.Controls.Add(this.btn_7);
            this.gpb_CalSymbol.Location = new System.Drawing.Point(32, 305);
            this.gpb_CalSymbol.Name = "gpb_CalSymbol";
            this.gpb_CalSymbol.Size = new System.Drawing.Size(605, 241);
            this.gpb_CalSymbol.TabIndex = 6;
            this.gpb_CalSymbol.TabStop = false;
            this.gpb_CalSymbol.Text = "#运算符号";
            this.gpb_CalSymbol.CustomSkin = false;
            // 
            // btn_RightBrackets
            // 
            this.btn_RightBrackets.BackColor = System.Drawing.Color.Transparent;
            this.btn_RightBrackets.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_RightBrackets.BackgroundImage")));
            this.btn_RightBrackets.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_RightBrackets.ConstHeight = 34;
            this.btn_RightBrackets.FlatAppearance.BorderSize = 0;
            this.btn_RightBrackets.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_RightBrackets.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_RightBrackets.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_RightBrackets.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_RightBrackets.Image = null;
            this.btn_RightBrackets.Location = new System.Drawing.Point(505, 187);
            this.btn_RightBrackets.Name = "btn_RightBrackets";
            this.btn_RightBrackets.Size = new System.Drawing.Size(75, 34);
            this.btn_RightBrackets.TabIndex = 23;
            this.btn_RightBrackets.Text = ")";
            this.btn_RightBrackets.UseVisualStyleBackColor = false;
            this.btn_RightBrackets.Click += new System.EventHandler(this.OnBtnRightBracketClick);
            // 
            // btn_LeftBrackets
            // 
            this.btn_LeftBrackets.BackColor = System.Drawing.Color.Transparent;
            this.btn_LeftBrackets.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_LeftBrackets.BackgroundImage")));
            this.btn_LeftBrackets.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_LeftBrackets.ConstHeight = 34;
            this.btn_LeftBrackets.FlatAppearance.BorderSize = 0;
            this.btn_LeftBrackets.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_LeftBrackets.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_LeftBrackets.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_LeftBrackets.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_LeftBrackets.Image = null;
            this.btn_LeftBrackets.Location = new System.Drawing.Point(409, 187);
            this.btn_LeftBrackets.Name = "btn_LeftBrackets";
            this.btn_LeftBrackets.Size = new System.Drawing.Size(75, 34);
            this.btn_LeftBrackets.TabIndex = 22;
            this.btn_LeftBrackets.Text = "(";
            this.btn_LeftBrackets.UseVisualStyleBackColor = false;
            this.btn_LeftBrackets.Click += new System.EventHandler(this.OnBtnLeftBracketClick);
            // 
            // btn_Add
            // 
            this.btn_Add.BackColor = System.Drawing.Color.Transparent;
            this.btn_Add.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Add.BackgroundImage")));
            this.btn_Add.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Add.ConstHeight = 34;
            this.btn_Add.FlatAppearance.BorderSize = 0;
            this.btn_Add.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_Add.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_Add.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_Add.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Add.Image = null;
            this.btn_Add.Location = new System.Drawing.Point(313, 187);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(75, 34);
            this.btn_Add.TabIndex = 21;
            this.btn_Add.Text = "+";
            this.btn_Add.UseVisualStyleBackColor = false;
            this.btn_Add.Click += new System.EventHandler(this.OnBtnAddClick);
            // 
            // btn_dot
            // 
            this.btn_dot.BackColor = System.Drawing.Color.Transparent;
            this.btn_dot.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_dot.BackgroundImage")));
            this.btn_dot.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_dot.ConstHeight = 34;
            this.btn_dot.FlatAppearance.BorderSize = 0;
            this.btn_dot.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_dot.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_dot.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_dot.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_dot.Image = null;
            this.btn_dot.Location = new System.Drawing.Point(121, 187);
            this.btn_dot.Name = "btn_dot";
            this.btn_dot.Size = new System.Drawing.Size(75, 34);
            this.btn_dot.TabIndex = 19;
            this.btn_dot.Text = ".";
            this.btn_dot.UseVisualStyleBackColor = false;
            this.btn_dot.Click += new System.EventHandler(this.OnBtnDotClick);
            // 
            // btn_Abs
            // 
            this.btn_Abs.BackColor = System.Drawing.Color.Transparent;
            this.btn_Abs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Abs.BackgroundImage")));
            this.btn_Abs.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Abs.ConstHeight = 34;
            this.btn_Abs.FlatAppearance.BorderSize = 0;
            this.btn_Abs.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_Abs.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_Abs.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_Abs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Abs.Image = null;
            this.btn_Abs.Location = new System.Drawing.Point(505, 134);
            this.btn_Abs.Name = "btn_Abs";
            this.btn_Abs.Size = new System.Drawing.Size(75, 34);
            this.btn_Abs.TabIndex = 18;
            this.btn_Abs.Text = "ABS";
            this.btn_Abs.UseVisualStyleBackColor = false;
            this.btn_Abs.Click += new System.EventHandler(this.OnBtnAbsClick);
            // 
            // btn_Log
            // 
            this.btn_Log.BackColor = System.Drawing.Color.Transparent;
            this.btn_Log.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Log.BackgroundImage")));
            this.btn_Log.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Log.ConstHeight = 34;
            this.btn_Log.FlatAppearance.BorderSize = 0;
            this.btn_Log.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_Log.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_Log.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_Log.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Log.Image = null;
            this.btn_Log.Location = new System.Drawing.Point(409, 134);
            this.btn_Log.Name = "btn_Log";
            this.btn_Log.Size = new System.Drawing.Size(75, 34);
            this.btn_Log.TabIndex = 17;
            this.btn_Log.Text = "LOG";
            this.btn_Log.UseVisualStyleBackColor = false;
            this.btn_Log.Click += new System.EventHandler(this.OnBtnLogClick);
            // 
            // btn_Sub
            // 
            this.btn_Sub.BackColor = System.Drawing.Color.Transparent;
            this.btn_Sub.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Sub.BackgroundImage")));
            this.btn_Sub.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Sub.ConstHeight = 34;
            this.btn_Sub.FlatAppearance.BorderSize = 0;
            this.btn_Sub.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_Sub.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_Sub.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_Sub.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Sub.Image = null;
            this.btn_Sub.Location = new System.Drawing.Point(313, 134);
            this.btn_Sub.Name = "btn_Sub";
            this.btn_Sub.Size = new System.Drawing.Size(75, 34);
            this.btn_Sub.TabIndex = 16;
            this.btn_Sub.Text = "-";
            this.btn_Sub.UseVisualStyleBackColor = false;
            this.btn_Sub.Click += new System.EventHandler(this.OnBtnSubClick);
            // 
            // btn_3
            // 
            this.btn_3.BackColor = System.Drawing.Color.Transparent;
            this.btn_3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_3.BackgroundImage")));
            this.btn_3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_3.ConstHeight = 34;
            this.btn_3.FlatAppearance.BorderSize = 0;
            this.btn_3.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_3.Image = null;
            this.btn_3.Location = new System.Drawing.Point(217, 134);
            this.btn_3.Name = "btn_3";
            this.btn_3.Size = new System.Drawing.Size(75, 34);
            this.btn_3.TabIndex = 15;
            this.btn_3.Text = "3";
            this.btn_3.UseVisualStyleBackColor = false;
            this.btn_3.Click += new System.EventHandler(this.OnBtn3Click);
            // 
            // btn_2
            // 
            this.btn_2.BackColor = System.Drawing.Color.Transparent;
            this.btn_2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_2.BackgroundImage")));
            this.btn_2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_2.ConstHeight = 34;
            this.btn_2.FlatAppearance.BorderSize = 0;
            this.btn_2.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_2.Image = null;
            this.btn_2.Location = new System.Drawing.Point(121, 134);
            this.btn_2.Name = "btn_2";
            this.btn_2.Size = new System.Drawing.Size(75, 34);
            this.btn_2.TabIndex = 14;
            this.btn_2.Text = "2";
            this.btn_2.UseVisualStyleBackColor = false;
            this.btn_2.Click += new System.EventHandler(this.OnBtn2Click);
            // 
            // btn_square
            // 
            this.btn_square.BackColor = System.Drawing.Color.Transparent;
            this.btn_square.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_square.BackgroundImage")));
            this.btn_square.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_square.ConstHeight = 34;
            this.btn_square.FlatAppearance.BorderSize = 0;
            this.btn_square.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_square.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_square.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_square.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_square.Image = null;
            this.btn_square.Location = new System.Drawing.Point(505, 81);
            this.btn_square.Name = "btn_square";
            this.btn_square.Size = new System.Drawing.Size(75, 34);
            this.btn_square.TabIndex = 13;
            this.btn_square.Text = "SQRT";
            this.btn_square.UseVisualStyleBackColor = false;
            this.btn_square.Click += new System.EventHandler(this.OnBtnSquareClick);
            // 
            // btn_power
            // 
            this.btn_power.BackColor = System.Drawing.Color.Transparent;
            this.btn_power.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_power.BackgroundImage")));
            this.btn_power.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_power.ConstHeight = 34;
            this.btn_power.FlatAppearance.BorderSize = 0;
            this.btn_power.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_power.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_power.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_power.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_power.Image = null;
            this.btn_power.Location = new System.Drawing.Point(409, 81);
            this.btn_power.Name = "btn_power";
            this.btn_power.Size = new System.Drawing.Size(75, 34);
            this.btn_power.TabIndex = 12;
            this.btn_power.Text = "^";
            this.btn_power.UseVisualStyleBackColor = false;
            this.btn_power.Click += new System.EventHandler(this.OnBtnPowerClick);
            // 
            // btn_Mul
            // 
            this.btn_Mul.BackColor = System.Drawing.Color.Transparent;
            this.btn_Mul.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Mul.BackgroundImage")));
            this.btn_Mul.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Mul.ConstHeight = 34;
            this.btn_Mul.FlatAppearance.BorderSize = 0;
            this.btn_Mul.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_Mul.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_Mul.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_Mul.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Mul.Image = null;
            this.btn_Mul.Location = new System.Drawing.Point(313, 81);
            this.btn_Mul.Name = "btn_Mul";
            this.btn_Mul.Size = new System.Drawing.Size(75, 34);
            this.btn_Mul.TabIndex = 11;
            this.btn_Mul.Text = "×";
            this.btn_Mul.UseVisualStyleBackColor = false;
            this.btn_Mul.Click += new System.EventHandler(this.OnBtnMulClick);
            // 
            // btn_6
            // 
            this.btn_6.BackColor = System.Drawing.Color.Transparent;
            this.btn_6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_6.BackgroundImage")));
            this.btn_6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_6.ConstHeight = 34;
            this.btn_6.FlatAppearance.BorderSize = 0;
            this.btn_6.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_6.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_6.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_6.Image = null;
            this.btn_6.Location = new System.Drawing.Point(217, 81);
            this.btn_6.Name = "btn_6";
            this.btn_6.Size = new System.Drawing.Size(75, 34);
            this.btn_6.TabIndex = 10;
            this.btn_6.Text = "6";
            this.btn_6.UseVisualStyleBackColor = false;
            this.btn_6.Click += new System.EventHandler(this.OnBtn6Click);
            // 
            // btn_5
            // 
            this.btn_5.BackColor = System.Drawing.Color.Transparent;
            this.btn_5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_5.BackgroundImage")));
            this.btn_5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_5.ConstHeight = 34;
            this.btn_5.FlatAppearance.BorderSize = 0;
            this.btn_5.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_5.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_5.Image = null;
            this.btn_5.Location = new System.Drawing.Point(121, 81);
            this.btn_5.Name = "btn_5";
            this.btn_5.Size = new System.Drawing.Size(75, 34);
            this.btn_5.TabIndex = 9;
            this.btn_5.Text = "5";
            this.btn_5.UseVisualStyleBackColor = false;
            this.btn_5.Click += new System.EventHandler(this.OnBtn5Click);
            // 
            // btn_Clear
            // 
            this.btn_Clear.BackColor = System.Drawing.Color.Transparent;
            this.btn_Clear.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Clear.BackgroundImage")));
            this.btn_Clear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Clear.ConstHeight = 34;
            this.btn_Clear.FlatAppearance.BorderSize = 0;
            this.btn_Clear.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_Clear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_Clear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_Clear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Clear.Image = null;
            this.btn_Clear.Location = new System.Drawing.Point(505, 28);
            this.btn_Clear.Name = "btn_Clear";
            this.btn_Clear.Size = new System.Drawing.Size(75, 34);
            this.btn_Clear.TabIndex = 8;
            this.btn_Clear.Text = "C";
            this.btn_Clear.UseVisualStyleBackColor = false;
            this.btn_Clear.Click += new System.EventHandler(this.OnBtnClearClick);
            // 
            // btn_Backspace
            // 
            this.btn_Backspace.BackColor = System.Drawing.Color.Transparent;
            this.btn_Backspace.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Backspace.BackgroundImage")));
            this.btn_Backspace.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Backspace.ConstHeight = 34;
            this.btn_Backspace.FlatAppearance.BorderSize = 0;
            this.btn_Backspace.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_Backspace.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_Backspace.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_Backspace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Backspace.Image = null;
            this.btn_Backspace.Location = new System.Drawing.Point(409, 28);
            this.btn_Backspace.Name = "btn_Backspace";
            this.btn_Backspace.Size = new System.Drawing.Size(75, 34);
            this.btn_Backspace.TabIndex = 7;
            this.btn_Backspace.Text = "#D";
            this.btn_Backspace.UseVisualStyleBackColor = false;
            this.btn_Backspace.Click += new System.EventHandler(this.OnBtnBackSpaceClick);
            // 
            // btn_div
            // 
            this.btn_div.BackColor = System.Drawing.Color.Transparent;
            this.btn_div.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_div.BackgroundImage")));
            this.btn_div.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_div.ConstHeight = 34;
            this.btn_div.FlatAppearance.BorderSize = 0;
            this.btn_div.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_div.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_div.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_div.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_div.Image = null;
            this.btn_div.Location = new System.Drawing.Point(313, 28);
            this.btn_div.Name = "btn_div";
            this.btn_div.Size = new System.Drawing.Size(75, 34);
            this.btn_div.TabIndex = 6;
            this.btn_div.Text = "/";
            this.btn_div.UseVisualStyleBackColor = false;
            this.btn_div.Click += new System.EventHandler(this.OnBtnDivClick);
            // 
            // btn_9
            // 
            this.btn_9.BackColor = System.Drawing.Color.Transparent;
            this.btn_9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_9.BackgroundImage")));
            this.btn_9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_9.ConstHeight = 34;
            this.btn_9.FlatAppearance.BorderSize = 0;
            this.btn_9.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_9.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_9.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_9.Image = null;
            this.btn_9.Location = new System.Drawing.Point(217, 28);
            this.btn_9.Name = "btn_9";
            this.btn_9.Size = new System.Drawing.Size(75, 34);
            this.btn_9.TabIndex = 5;
            this.btn_9.Text = "9";
            this.btn_9.UseVisualStyleBackColor = false;
            this.btn_9.Click += new System.EventHandler(this.OnBtn9Click);
            // 
            // btn_8
            // 
            this.btn_8.BackColor = System.Drawing.Color.Transparent;
            this.btn_8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_8.BackgroundImage")));
            this.btn_8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_8.ConstHeight = 34;
            this.btn_8.FlatAppearance.BorderSize = 0;
            this.btn_8.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_8.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_8.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_8.Image = null;
            this.btn_8.Location = new System.Drawing.Point(121, 28);
            this.btn_8.Name = "btn_8";
            this.btn_8.Size = new System.Drawing.Size(75, 34);
            this.btn_8.TabIndex = 4;
            this.btn_8.Text = "8";
            this.btn_8.UseVisualStyleBackColor = false;
            this.btn_8.Click += new System.EventHandler(this.OnBtn8Click);
            // 
            // btn_0
            // 
            this.btn_0.BackColor = System.Drawing.Color.Transparent;
            this.btn_0.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_0.BackgroundImage")));
            this.btn_0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_0.ConstHeight = 34;
            this.btn_0.FlatAppearance.BorderSize = 0;
            this.btn_0.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_0.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_0.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_0.Image = null;
            this.btn_0.Location = new System.Drawing.Point(25, 187);
            this.btn_0.Name = "btn_0";
            this.btn_0.Size = new System.Drawing.Size(75, 34);
            this.btn_0.TabIndex = 3;
            this.btn_0.Text = "0";
            this.btn_0.UseVisualStyleBackColor = false;
            this.btn_0.Click += new System.EventHandler(this.OnBtn0Click);
            // 
            // btn_1
            // 
            this.btn_1.BackColor = System.Drawing.Color.Transparent;
            this.btn_1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_1.BackgroundImage")));
            this.btn_1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_1.ConstHeight = 34;
            this.btn_1.FlatAppearance.BorderSize = 0;
            this.btn_1.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_1.Image = null;
            this.btn_1.Location = new System.Drawing.Point(25, 134);
            this.btn_1.Name = "btn_1";
            this.btn_1.Size = new System.Drawing.Size(75, 34);
            this.btn_1.TabIndex = 2;
            this.btn_1.Text = "1";
            this.btn_1.UseVisualStyleBackColor = false;
            this.btn_1.Click += new System.EventHandler(this.OnBtn1Click);
            // 
            // btn_4
            // 
            this.btn_4.BackColor = System.Drawing.Color.Transparent;
            this.btn_4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_4.BackgroundImage")));
            this.btn_4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_4.ConstHeight = 34;
            this.btn_4.FlatAppearance.BorderSize = 0;
            this.btn_4.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_4.Image = null;
            this.btn_4.Location = new System.Drawing.Point(25, 81);
            this.btn_4.Name = "btn_4";
            this.btn_4.Size = new System.Drawing.Size(75, 34);
            this.btn_4.TabIndex = 1;
            this.btn_4.Text = "4";
            this.btn_4.UseVisualStyleBackColor = false;
            this.btn_4.Click += new System.EventHandler(this.OnBtn4Click);
            // 
            // btn_7
            // 
            this.btn_7.BackColor = System.Drawing.Color.Transparent;
            this.btn_7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_7.BackgroundImage")));
            this.btn_7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_7.ConstHeight = 34;
            this.btn_7.FlatAppearance.BorderSize = 0;
            this.btn_7.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_7.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_7.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_7.Image = null;
            this.btn_7.Location = new System.Drawing.Point(25, 28);
            this.btn_7.Name = "btn_7";
            this.btn_7.Size = new System.Drawing.Size(75, 34);
            this.btn_7.TabIndex = 9;
            this.btn_7.Text = "7";
            this.btn_7.UseVisualStyleBackColor = false;
            this.btn_7.Click += new System.EventHandler(this.OnBtn7Click);
            // 
            // lv_ParamNameList
            // 
            this.lv_ParamNameList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderParaName});
            this.lv_ParamNameList.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.lv_ParamNameList.Location = new System.Drawing.Point(695, 62);
            this.lv_ParamNameList.Name = "lv_ParamNameList";
            this.lv_ParamNameList.Size = new System.Drawing.Size(204, 484);
            this.lv_ParamNameList.TabIndex = 8;
            this.lv_ParamNameList.UseCompatibleStateImageBehavior = false;
            this.lv_ParamNameList.View = System.Windows.Forms.View.Details;
            this.lv_ParamNameList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnListViewParamNameMouseDown);
            // 
            // columnHeaderParaName
            // 
            this.columnHeaderParaName.Text = "#参数名称";
            this.columnHeaderParaName.Width = 180;
            // 
            // btn_Ok
            // 
            this.btn_Ok.BackColor = System.Drawing.Color.Transparent;
            this.btn_Ok.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Ok.BackgroundImage")));
            this.btn_Ok.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Ok.ConstHeight = 34;
            this.btn_Ok.FlatAppearance.BorderSize = 0;
            this.btn_Ok.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_Ok.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_Ok.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_Ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Ok.Image = null;
            this.btn_Ok.Location = new System.Drawing.Point(609, 573);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(123, 34);
            this.btn_Ok.TabIndex = 0;
            this.btn_Ok.Text = "#确定";
            this.btn_Ok.UseVisualStyleBackColor = false;
            this.btn_Ok.Click += new System.EventHandler(this.OnBtnOkClick);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.btn_Cancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.BackgroundImage")));
            this.btn_Cancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Cancel.ConstHeight = 34;
            this.btn_Cancel.FlatAppearance.BorderSize = 0;
            this.btn_Cancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btn_Cancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_Cancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Cancel.Image = null;
            this.btn_Cancel.Location = new System.Drawing.Point(776, 573);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(123, 34);
            this.btn_Cancel.TabIndex = 10;
            this.btn_Cancel.Text = "#取消";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // UserDefineParamForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(931, 629);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.lv_ParamNameList);
            this.Controls.Add(this.gpb_CalSymbol);
            this.Controls.Add(this.mrPanel1);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(955, 629);
            this.MinimizeBox = false;
            this.Name = "UserDefineParamForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "#自定义参数";
            this.Load += new System.EventHandler(this.OnUserDefineParamFormLoad);
            this.Controls.SetChildIndex(this.mrPanel1, 0);
            this.Controls.SetChildIndex(this.gpb_CalSymbol, 0);
            this.Controls.SetChildIndex(this.lv_ParamNameList, 0);
            this.Controls.SetChildIndex(this.btn_Ok, 0);
            this.Controls.SetChildIndex(this.btn_Cancel, 0);
            this.mrPanel1.ResumeLayout(false);
            this.mrPanel1.PerformLayout();
            this.gpb_CalSymbol.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRGroupBox gpb_CalSymbol;
        private Quavito.Hematology.PublicControls.MRButton btn_Clear;
        private Quavito.Hematology.PublicControls.MRButton btn_Backspace;
        private Quavito.Hematology.PublicControls.MRButton btn_div;
        private Quavito.Hematology.PublicControls.MRButton btn_9;
        private Quavito.Hematology.PublicControls.MRButton btn_8;
        private Quavito.Hematology.PublicControls.MRButton btn_0;
        private Quavito.Hematology.PublicControls.MRButton btn_1;
        private Quavito.Hematology.PublicControls.MRButton btn_4;
        private Quavito.Hematology.PublicControls.MRButton btn_7;
        private Quavito.Hematology.PublicControls.MRButton btn_RightBrackets;
        private Quavito.Hematology.PublicControls.MRButton btn_LeftBrackets;
        private Quavito.Hematology.PublicControls.MRButton btn_Add;
        private Quavito.Hematology.PublicControls.MRButton btn_dot;
        private Quavito.Hematology.PublicControls.MRButton btn_Abs;
        private Quavito.Hematology.PublicControls.MRButton btn_Log;
        private Quavito.Hematology.PublicControls.MRButton btn_Sub;
        private Quavito.Hematology.PublicControls.MRButton btn_3;
        private Quavito.Hematology.PublicControls.MRButton btn_2;
        private Quavito.Hematology.PublicControls.MRButton btn_square;
        private Quavito.Hematology.PublicControls.MRButton btn_power;
        private Quavito.Hematology.PublicControls.MRButton btn_Mul;
        private Quavito.Hematology.PublicControls.MRButton btn_6;
        private Quavito.Hematology.PublicControls.MRButton btn_5;
        private Quavito.Hematology.PublicControls.MRPanel mrPanel1;
        private Quavito.Hematology.PublicControls.MRTextBox tb_ParamNameInput;
        private Quavito.Hematology.PublicControls.MRLabel lbl_ParamName;
        private Quavito.Hematology.PublicControls.MRTextBox tb_FormulaInput;
        private Quavito.Hematology.PublicControls.MRLabel lbl_Formula;
        private Quavito.Hematology.PublicControls.MRLabel lbl_Pricison;
        private Quavito.Hematology.PublicControls.MRTextBox tb_Unit;
        private Quavito.Hematology.PublicControls.MRLabel lbl_Unit;
        private Quavito.Hematology.PublicControls.MRTextBox tb_HighLimitInput;
        private Quavito.Hematology.PublicControls.MRLabel lbl_Cross;
        private Quavito.Hematology.PublicControls.MRTextBox tb_LowLimitInput;
        private Quavito.Hematology.PublicControls.MRLabel lbl_Range;
        private Quavito.Hematology.PublicControls.MRListView lv_ParamNameList;
        private System.Windows.Forms.ColumnHeader columnHeaderParaName;
        private Quavito.Hematology.PublicControls.MRButton btn_Ok;
        private Quavito.Hematology.PublicControls.MRButton btn_Cancel;
        private Quavito.Hematology.PublicControls.MRComboBox cmb_Precision;
        private Quavito.Hematology.PublicControls.MRCheckBox cbx_InUse; 
    }
}
