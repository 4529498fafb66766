namespace LabXpertDmuClient
{
    partial class UserAdd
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserAdd));
            this.txtPassword = new Quavito.Hematology.PublicControls.MRTextBox();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.lblPassword = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblLogName = new Quavito.Hematology.PublicControls.MRLabel();
            this.txtLogName = new Quavito.Hematology.PublicControls.MRTextBox();
            this.txtName = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblName = new Quavito.Hematology.PublicControls.MRLabel();
            this.txtPassword2 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblPassword2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblUserRole = new Quavito.Hematology.PublicControls.MRLabel();
            this.cmbxUserRole = new Quavito.Hematology.PublicControls.MRComboBox();
            this.lblRemark = new Quavito.Hematology.PublicControls.MRLabel();
            this.txtRemark = new Quavito.Hematology.PublicControls.MRTextBox();
            this.SuspendLayout();
            // 
            // txtPassword
            // 
            this.txtPassword.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.AcsiiOnly;
            this.txtPassword.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.None;
            this.txtPassword.Identifier = null;
            this.txtPassword.Location = new System.Drawing.Point(215, 183);
            this.txtPassword.MaxLength = 20;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PageRepeatPrint = false;
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPassword.PrintId = null;
            this.txtPassword.Size = new System.Drawing.Size(329, 29);
            this.txtPassword.TabIndex = 2;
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
            this.btnCancel.Location = new System.Drawing.Point(385, 410);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 34);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnOK
            // 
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
            this.btnOK.Location = new System.Drawing.Point(205, 410);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 34);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.BackColor = System.Drawing.Color.Azure;
            this.lblPassword.Identifier = null;
            this.lblPassword.Image = null;
            this.lblPassword.Location = new System.Drawing.Point(44, 186);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.PageRepeatPrint = false;
            this.lblPassword.PrintId = null;
            this.lblPassword.Size = new System.Drawing.Size(52, 21);
            this.lblPassword.TabIndex = 9;
            this.lblPassword.Text = "密  码";
            this.lblPassword.UseMnemonic = false;
            // 
            // lblLogName
            // 
            this.lblLogName.AutoSize = true;
            this.lblLogName.BackColor = System.Drawing.Color.Azure;
            this.lblLogName.Identifier = null;
            this.lblLogName.Image = null;
            this.lblLogName.Location = new System.Drawing.Point(44, 92);
            this.lblLogName.Name = "lblLogName";
            this.lblLogName.PageRepeatPrint = false;
            this.lblLogName.PrintId = null;
            this.lblLogName.Size = new System.Drawing.Size(58, 21);
            this.lblLogName.TabIndex = 8;
            this.lblLogName.Text = "用户名";
            this.lblLogName.UseMnemonic = false;
            // 
            // txtLogName
            // 
            this.txtLogName.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.AcsiiOnly;
            this.txtLogName.Identifier = null;
            this.txtLogName.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtLogName.Location = new System.Drawing.Point(215, 89);
            this.txtLogName.MaxLength = 20;
            this.txtLogName.Name = "txtLogName";
            this.txtLogName.PageRepeatPrint = false;
            this.txtLogName.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtLogName.PrintId = null;
            this.txtLogName.Size = new System.Drawing.Size(329, 29);
            this.txtLogName.TabIndex = 0;
            // 
            // txtName
            // 
            this.txtName.Identifier = null;
            this.txtName.Location = new System.Drawing.Point(215, 136);
            this.txtName.MaxLength = 20;
            this.txtName.Name = "txtName";
            this.txtName.PageRepeatPrint = false;
            this.txtName.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtName.PrintId = null;
            this.txtName.Size = new System.Drawing.Size(329, 29);
            this.txtName.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.BackColor = System.Drawing.Color.Azure;
            this.lblName.Identifier = null;
            this.lblName.Image = null;
            this.lblName.Location = new System.Drawing.Point(44, 139);
            this.lblName.Name = "lblName";
            this.lblName.PageRepeatPrint = false;
            this.lblName.PrintId = null;
            this.lblName.Size = new System.Drawing.Size(52, 21);
            this.lblName.TabIndex = 14;
            this.lblName.Text = "姓  名";
            this.lblName.UseMnemonic = false;
            // 
            // txtPassword2
            // 
            this.txtPassword2.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.AcsiiOnly;
            this.txtPassword2.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.None;
            this.txtPassword2.Identifier = null;
            this.txtPassword2.Location = new System.Drawing.Point(215, 230);
            this.txtPassword2.MaxLength = 20;
            this.txtPassword2.Name = "txtPassword2";
            this.txtPassword2.PageRepeatPrint = false;
            this.txtPassword2.PasswordChar = '*';
            this.txtPassword2.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPassword2.PrintId = null;
            this.txtPassword2.Size = new System.Drawing.Size(329, 29);
            this.txtPassword2.TabIndex = 3;
            // 
            // lblPassword2
            // 
            this.lblPassword2.AutoSize = true;
            this.lblPassword2.BackColor = System.Drawing.Color.Azure;
            this.lblPassword2.Identifier = null;
            this.lblPassword2.Image = null;
            this.lblPassword2.Location = new System.Drawing.Point(44, 233);
            this.lblPassword2.Name = "lblPassword2";
            this.lblPassword2.PageRepeatPrint = false;
            this.lblPassword2.PrintId = null;
            this.lblPassword2.Size = new System.Drawing.Size(74, 21);
            this.lblPassword2.TabIndex = 17;
            this.lblPassword2.Text = "密码确认";
            this.lblPassword2.UseMnemonic = false;
            // 
            // lblUserRole
            // 
            this.lblUserRole.AutoSize = true;
            this.lblUserRole.BackColor = System.Drawing.Color.Azure;
            this.lblUserRole.Identifier = null;
            this.lblUserRole.Image = null;
            this.lblUserRole.Location = new System.Drawing.Point(44, 280);
            this.lblUserRole.Name = "lblUserRole";
            this.lblUserRole.PageRepeatPrint = false;
            this.lblUserRole.PrintId = null;
            this.lblUserRole.Size = new System.Drawing.Size(58, 21);
            this.lblUserRole.TabIndex = 18;
            this.lblUserRole.Text = "用户组";
            this.lblUserRole.UseMnemonic = false;
            // 
            // cmbxUserRole
            // 
            this.cmbxUserRole.AdvancedProperty.AutoSizeDropDownWith = true;
            this.cmbxUserRole.AdvancedProperty.DeselectInUnfocusedState = true;
            this.cmbxUserRole.AdvancedProperty.DeselectOnFontChanged = true;
            this.cmbxUserRole.AdvancedProperty.ForbidKeyboardChgeSelect = false;
            this.cmbxUserRole.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.cmbxUserRole.AdvancedProperty.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.cmbxUserRole.AdvancedProperty.Trim = Quavito.Hematology.PublicControls.TrimMode.Both;
            this.cmbxUserRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxUserRole.FormattingEnabled = true;
            this.cmbxUserRole.Location = new System.Drawing.Point(215, 277);
            this.cmbxUserRole.MaxLength = 20;
            this.cmbxUserRole.Name = "cmbxUserRole";
            this.cmbxUserRole.ReadOnly = false;
            this.cmbxUserRole.Size = new System.Drawing.Size(329, 29);
            this.cmbxUserRole.TabIndex = 4;
            // 
            // lblRemark
            // 
            this.lblRemark.AutoSize = true;
            this.lblRemark.BackColor = System.Drawing.Color.Azure;
            this.lblRemark.Identifier = null;
            this.lblRemark.Image = null;
            this.lblRemark.Location = new System.Drawing.Point(44, 327);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.PageRepeatPrint = false;
            this.lblRemark.PrintId = null;
            this.lblRemark.Size = new System.Drawing.Size(52, 21);
            this.lblRemark.TabIndex = 20;
            this.lblRemark.Text = "备  注";
            this.lblRemark.UseMnemonic = false;
            // 
            // txtRemark
            // 
            this.txtRemark.Identifier = null;
            this.txtRemark.Location = new System.Drawing.Point(215, 324);
            this.txtRemark.MaxLength = 100;
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.PageRepeatPrint = false;
            this.txtRemark.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtRemark.PrintId = null;
            this.txtRemark.Size = new System.Drawing.Size(329, 29);
            this.txtRemark.TabIndex = 5;
            // 
            // UserAdd
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(623, 484);
            this.Controls.Add(this.txtRemark);
            this.Controls.Add(this.cmbxUserRole);
            this.Controls.Add(this.txtPassword2);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtLogName);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblRemark);
            this.Controls.Add(this.lblUserRole);
            this.Controls.Add(this.lblPassword2);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblLogName);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(623, 484);
            this.MinimizeBox = false;
            this.Name = "UserAdd";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "新增";
            this.Controls.SetChildIndex(this.lblLogName, 0);
            this.Controls.SetChildIndex(this.lblPassword, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblName, 0);
            this.Controls.SetChildIndex(this.lblPassword2, 0);
            this.Controls.SetChildIndex(this.lblUserRole, 0);
            this.Controls.SetChildIndex(this.lblRemark, 0);
            this.Controls.SetChildIndex(this.txtPassword, 0);
            this.Controls.SetChildIndex(this.txtLogName, 0);
            this.Controls.SetChildIndex(this.txtName, 0);
            this.Controls.SetChildIndex(this.txtPassword2, 0);
            this.Controls.SetChildIndex(this.cmbxUserRole, 0);
            this.Controls.SetChildIndex(this.txtRemark, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Quavito.Hematology.PublicControls.MRTextBox txtPassword;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
        private Quavito.Hematology.PublicControls.MRButton btnOK;
        private Quavito.Hematology.PublicControls.MRLabel lblPassword;
        private Quavito.Hematology.PublicControls.MRLabel lblLogName;
        private Quavito.Hematology.PublicControls.MRTextBox txtLogName;
        private Quavito.Hematology.PublicControls.MRTextBox txtName;
        private Quavito.Hematology.PublicControls.MRLabel lblName;
        private Quavito.Hematology.PublicControls.MRTextBox txtPassword2;
        private Quavito.Hematology.PublicControls.MRLabel lblPassword2;
        private Quavito.Hematology.PublicControls.MRLabel lblUserRole;
        private Quavito.Hematology.PublicControls.MRComboBox cmbxUserRole;
        private Quavito.Hematology.PublicControls.MRLabel lblRemark;
        private Quavito.Hematology.PublicControls.MRTextBox txtRemark;
    }
}
