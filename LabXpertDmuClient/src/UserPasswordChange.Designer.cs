namespace LabXpertDmuClient
{
    partial class UserPasswordChange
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

        private void InitializeComponent()
        {
            this.lblPassword = new Quavito.Hematology.PublicControls.MRLabel();
            this.txtPassword = new Quavito.Hematology.PublicControls.MRTextBox();
            this.lblPassword2 = new Quavito.Hematology.PublicControls.MRLabel();
            this.txtPassword2 = new Quavito.Hematology.PublicControls.MRTextBox();
            this.btnOK = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.SuspendLayout();
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(44, 72);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(150, 21);
            this.lblPassword.TabIndex = 0;
            this.lblPassword.Text = "#密码";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(215, 69);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(329, 29);
            this.txtPassword.TabIndex = 1;
            // 
            // lblPassword2
            // 
            this.lblPassword2.Location = new System.Drawing.Point(44, 125);
            this.lblPassword2.Name = "lblPassword2";
            this.lblPassword2.Size = new System.Drawing.Size(150, 21);
            this.lblPassword2.TabIndex = 2;
            this.lblPassword2.Text = "#确认密码";
            // 
            // txtPassword2
            // 
            this.txtPassword2.Location = new System.Drawing.Point(215, 122);
            this.txtPassword2.Name = "txtPassword2";
            this.txtPassword2.PasswordChar = '*';
            this.txtPassword2.Size = new System.Drawing.Size(329, 29);
            this.txtPassword2.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(205, 185);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(110, 34);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "#确定";
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(385, 185);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 34);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "#取消";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // UserPasswordChange
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(600, 240);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblPassword2);
            this.Controls.Add(this.txtPassword2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "UserPasswordChange";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "#修改密码";
            this.ResumeLayout(false);
        }

        private Quavito.Hematology.PublicControls.MRLabel lblPassword;
        private Quavito.Hematology.PublicControls.MRTextBox txtPassword;
        private Quavito.Hematology.PublicControls.MRLabel lblPassword2;
        private Quavito.Hematology.PublicControls.MRTextBox txtPassword2;
        private Quavito.Hematology.PublicControls.MRButton btnOK;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
    }
}
