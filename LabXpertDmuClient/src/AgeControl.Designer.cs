namespace LabXpertDmuClient
{
    partial class AgeControl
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.mrTableLayoutPanel1 = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.textBoxAgeUpperLimit = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblTo = new Quavito.Hematology.PublicControls.MRLabel();
            this.comboBoxAgeLowerLimitUnit = new Quavito.Hematology.PublicControls.MRComboBox();
            this.textBoxAgeLowerLimit = new Quavito.Hematology.PublicControls.MRTextBox();
            this.comboBoxAgeUpperLimitUnit = new Quavito.Hematology.PublicControls.MRComboBox();
            this.mrTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mrTableLayoutPanel1
            // 
            this.mrTableLayoutPanel1.ColumnCount = 5;
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 110F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 110F));
            this.mrTableLayoutPanel1.Controls.Add(this.textBoxAgeUpperLimit, 3, 0);
            this.mrTableLayoutPanel1.Controls.Add(this.lblTo, 2, 0);
            this.mrTableLayoutPanel1.Controls.Add(this.comboBoxAgeLowerLimitUnit, 1, 0);
            this.mrTableLayoutPanel1.Controls.Add(this.textBoxAgeLowerLimit, 0, 0);
            this.mrTableLayoutPanel1.Controls.Add(this.comboBoxAgeUpperLimitUnit, 4, 0);
            this.mrTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.mrTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.mrTableLayoutPanel1.Name = "mrTableLayoutPanel1";
            this.mrTableLayoutPanel1.RowCount = 1;
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.mrTableLayoutPanel1.Size = new System.Drawing.Size(409, 31);
            this.mrTableLayoutPanel1.TabIndex = 0;
            // 
            // textBoxAgeUpperLimit
            // 
            this.textBoxAgeUpperLimit.AdvancedProperty.DecimalDigits = 1;
            this.textBoxAgeUpperLimit.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.textBoxAgeUpperLimit.AdvancedProperty.Maxvalue = 999D;
            this.textBoxAgeUpperLimit.AdvancedProperty.Minvalue = 0D;
            this.textBoxAgeUpperLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxAgeUpperLimit.Identifier = null;
            this.textBoxAgeUpperLimit.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBoxAgeUpperLimit.Location = new System.Drawing.Point(228, 0);
            this.textBoxAgeUpperLimit.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxAgeUpperLimit.MaxLength = 5;
            this.textBoxAgeUpperLimit.Name = "textBoxAgeUpperLimit";
            this.textBoxAgeUpperLimit.PageRepeatPrint = false;
            this.textBoxAgeUpperLimit.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxAgeUpperLimit.PrintId = null;
            this.textBoxAgeUpperLimit.Size = new System.Drawing.Size(48, 29);
            this.textBoxAgeUpperLimit.TabIndex = 4;
            // 
            // lblTo
            // 
            this.lblTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTo.Identifier = null;
            this.lblTo.Image = null;
            this.lblTo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTo.Location = new System.Drawing.Point(185, 5);
            this.lblTo.Margin = new System.Windows.Forms.Padding(5);
            this.lblTo.Name = "lblTo";
            this.lblTo.PageRepeatPrint = false;
            this.lblTo.PrintId = null;
            this.lblTo.Size = new System.Drawing.Size(38, 21);
            this.lblTo.TabIndex = 3;
            this.lblTo.Text = "至";
            this.lblTo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.comboBoxAgeLowerLimitUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxAgeLowerLimitUnit.FormattingEnabled = true;
            this.comboBoxAgeLowerLimitUnit.Items.AddRange(new object[] {
            "岁",
            "月",
            "天",
            "小时"});
            this.comboBoxAgeLowerLimitUnit.Location = new System.Drawing.Point(53, 0);
            this.comboBoxAgeLowerLimitUnit.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.comboBoxAgeLowerLimitUnit.Name = "comboBoxAgeLowerLimitUnit";
            this.comboBoxAgeLowerLimitUnit.ReadOnly = false;
            this.comboBoxAgeLowerLimitUnit.Size = new System.Drawing.Size(127, 29);
            this.comboBoxAgeLowerLimitUnit.TabIndex = 2;
            // 
            // textBoxAgeLowerLimit
            // 
            this.textBoxAgeLowerLimit.AdvancedProperty.DecimalDigits = 1;
            this.textBoxAgeLowerLimit.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitalOnly;
            this.textBoxAgeLowerLimit.AdvancedProperty.Maxvalue = 999D;
            this.textBoxAgeLowerLimit.AdvancedProperty.Minvalue = 0D;
            this.textBoxAgeLowerLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxAgeLowerLimit.Identifier = null;
            this.textBoxAgeLowerLimit.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBoxAgeLowerLimit.Location = new System.Drawing.Point(0, 0);
            this.textBoxAgeLowerLimit.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxAgeLowerLimit.MaxLength = 5;
            this.textBoxAgeLowerLimit.Name = "textBoxAgeLowerLimit";
            this.textBoxAgeLowerLimit.PageRepeatPrint = false;
            this.textBoxAgeLowerLimit.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxAgeLowerLimit.PrintId = null;
            this.textBoxAgeLowerLimit.Size = new System.Drawing.Size(48, 29);
            this.textBoxAgeLowerLimit.TabIndex = 1;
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
            this.comboBoxAgeUpperLimitUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxAgeUpperLimitUnit.FormattingEnabled = true;
            this.comboBoxAgeUpperLimitUnit.Items.AddRange(new object[] {
            "岁",
            "月",
            "天",
            "小时"});
            this.comboBoxAgeUpperLimitUnit.Location = new System.Drawing.Point(281, 0);
            this.comboBoxAgeUpperLimitUnit.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.comboBoxAgeUpperLimitUnit.Name = "comboBoxAgeUpperLimitUnit";
            this.comboBoxAgeUpperLimitUnit.ReadOnly = false;
            this.comboBoxAgeUpperLimitUnit.Size = new System.Drawing.Size(128, 29);
            this.comboBoxAgeUpperLimitUnit.TabIndex = 5;
            // 
            // AgeControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mrTableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AgeControl";
            this.Size = new System.Drawing.Size(409, 31);
            this.mrTableLayoutPanel1.ResumeLayout(false);
            this.mrTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mrTableLayoutPanel1;
        private Quavito.Hematology.PublicControls.MRTextBox textBoxAgeLowerLimit;
        private Quavito.Hematology.PublicControls.MRComboBox comboBoxAgeLowerLimitUnit;
        private Quavito.Hematology.PublicControls.MRLabel lblTo;
        private Quavito.Hematology.PublicControls.MRTextBox textBoxAgeUpperLimit;
        private Quavito.Hematology.PublicControls.MRComboBox comboBoxAgeUpperLimitUnit;
    }
}
