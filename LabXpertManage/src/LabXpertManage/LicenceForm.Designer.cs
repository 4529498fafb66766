namespace LabXpertManage
{
    partial class LicenceForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenceForm));
            this.lblLicencePrompt = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblCertificateTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblLicenceFileTitle = new Quavito.Hematology.PublicControls.MRLabel();
            this.tbCertificate = new Quavito.Hematology.PublicControls.MRTextBox();
            this.tbLicenceFilePath = new Quavito.Hematology.PublicControls.MRTextBox();
            this.btnSpecifyLicenceFile = new Quavito.Hematology.PublicControls.MRButton();
            this.btnAuthorize = new Quavito.Hematology.PublicControls.MRButton();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.SuspendLayout();
            // 
            // lblLicencePrompt
            // 
            this.lblLicencePrompt.BackColor = System.Drawing.Color.Transparent;
            this.lblLicencePrompt.Identifier = null;
            resources.ApplyResources(this.lblLicencePrompt, "lblLicencePrompt");
            this.lblLicencePrompt.Name = "lblLicencePrompt";
            this.lblLicencePrompt.PageRepeatPrint = false;
            this.lblLicencePrompt.PrintId = null;
            this.lblLicencePrompt.UseMnemonic = false;
            // 
            // lblCertificateTitle
            // 
            resources.ApplyResources(this.lblCertificateTitle, "lblCertificateTitle");
            this.lblCertificateTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblCertificateTitle.Identifier = null;
            this.lblCertificateTitle.Name = "lblCertificateTitle";
            this.lblCertificateTitle.PageRepeatPrint = false;
            this.lblCertificateTitle.PrintId = null;
            this.lblCertificateTitle.UseMnemonic = false;
            // 
            // lblLicenceFileTitle
            // 
            resources.ApplyResources(this.lblLicenceFileTitle, "lblLicenceFileTitle");
            this.lblLicenceFileTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblLicenceFileTitle.Identifier = null;
            this.lblLicenceFileTitle.Name = "lblLicenceFileTitle";
            this.lblLicenceFileTitle.PageRepeatPrint = false;
            this.lblLicenceFileTitle.PrintId = null;
            this.lblLicenceFileTitle.UseMnemonic = false;
            // 
            // tbCertificate
            // 
            this.tbCertificate.Identifier = null;
            resources.ApplyResources(this.tbCertificate, "tbCertificate");
            this.tbCertificate.Name = "tbCertificate";
            this.tbCertificate.PageRepeatPrint = false;
            this.tbCertificate.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbCertificate.PrintId = null;
            this.tbCertificate.ReadOnly = true;
            // 
            // tbLicenceFilePath
            // 
            this.tbLicenceFilePath.Identifier = null;
            resources.ApplyResources(this.tbLicenceFilePath, "tbLicenceFilePath");
            this.tbLicenceFilePath.Name = "tbLicenceFilePath";
            this.tbLicenceFilePath.PageRepeatPrint = false;
            this.tbLicenceFilePath.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbLicenceFilePath.PrintId = null;
            // 
            // btnSpecifyLicenceFile
            // 
            this.btnSpecifyLicenceFile.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSpecifyLicenceFile, "btnSpecifyLicenceFile");
            this.btnSpecifyLicenceFile.ConstHeight = 34;
            this.btnSpecifyLicenceFile.FlatAppearance.BorderSize = 0;
            this.btnSpecifyLicenceFile.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSpecifyLicenceFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSpecifyLicenceFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSpecifyLicenceFile.Name = "btnSpecifyLicenceFile";
            this.btnSpecifyLicenceFile.UseVisualStyleBackColor = false;
            this.btnSpecifyLicenceFile.Click += new System.EventHandler(this.OnBtnSpecifyLicenceFileClick);
            // 
            // btnAuthorize
            // 
            this.btnAuthorize.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnAuthorize, "btnAuthorize");
            this.btnAuthorize.ConstHeight = 34;
            this.btnAuthorize.FlatAppearance.BorderSize = 0;
            this.btnAuthorize.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnAuthorize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAuthorize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAuthorize.Name = "btnAuthorize";
            this.btnAuthorize.UseVisualStyleBackColor = false;
            this.btnAuthorize.Click += new System.EventHandler(this.OnBtnAuthorizeClick);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
            // 
            // LicenceForm
            // 
            this.AcceptButton = this.btnAuthorize;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAuthorize);
            this.Controls.Add(this.btnSpecifyLicenceFile);
            this.Controls.Add(this.tbLicenceFilePath);
            this.Controls.Add(this.tbCertificate);
            this.Controls.Add(this.lblLicenceFileTitle);
            this.Controls.Add(this.lblCertificateTitle);
            this.Controls.Add(this.lblLicencePrompt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenceForm";
            this.Controls.SetChildIndex(this.lblLicencePrompt, 0);
            this.Controls.SetChildIndex(this.lblCertificateTitle, 0);
            this.Controls.SetChildIndex(this.lblLicenceFileTitle, 0);
            this.Controls.SetChildIndex(this.tbCertificate, 0);
            this.Controls.SetChildIndex(this.tbLicenceFilePath, 0);
            this.Controls.SetChildIndex(this.btnSpecifyLicenceFile, 0);
            this.Controls.SetChildIndex(this.btnAuthorize, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Quavito.Hematology.PublicControls.MRLabel lblLicencePrompt;
        private Quavito.Hematology.PublicControls.MRLabel lblCertificateTitle;
        private Quavito.Hematology.PublicControls.MRLabel lblLicenceFileTitle;
        private Quavito.Hematology.PublicControls.MRTextBox tbCertificate;
        private Quavito.Hematology.PublicControls.MRTextBox tbLicenceFilePath;
        private Quavito.Hematology.PublicControls.MRButton btnSpecifyLicenceFile;
        private Quavito.Hematology.PublicControls.MRButton btnAuthorize;
        private Quavito.Hematology.PublicControls.MRButton btnCancel;
    }
}
