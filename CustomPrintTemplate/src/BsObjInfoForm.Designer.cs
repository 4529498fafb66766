namespace CustomPrintTemplate
{
    partial class BsObjInfoForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BsObjInfoForm));
            this.lblTypeName = new System.Windows.Forms.Label();
            this.gpBoxBsObjInfo = new System.Windows.Forms.GroupBox();
            this.cboBoxTypeName = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gpBoxBsObjInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTypeName
            // 
            this.lblTypeName.AccessibleDescription = null;
            this.lblTypeName.AccessibleName = null;
            resources.ApplyResources(this.lblTypeName, "lblTypeName");
            this.lblTypeName.Font = null;
            this.lblTypeName.Name = "lblTypeName";
            // 
            // gpBoxBsObjInfo
            // 
            this.gpBoxBsObjInfo.AccessibleDescription = null;
            this.gpBoxBsObjInfo.AccessibleName = null;
            resources.ApplyResources(this.gpBoxBsObjInfo, "gpBoxBsObjInfo");
            this.gpBoxBsObjInfo.BackgroundImage = null;
            this.gpBoxBsObjInfo.Controls.Add(this.cboBoxTypeName);
            this.gpBoxBsObjInfo.Controls.Add(this.lblTypeName);
            this.gpBoxBsObjInfo.Font = null;
            this.gpBoxBsObjInfo.Name = "gpBoxBsObjInfo";
            this.gpBoxBsObjInfo.TabStop = false;
            // 
            // cboBoxTypeName
            // 
            this.cboBoxTypeName.AccessibleDescription = null;
            this.cboBoxTypeName.AccessibleName = null;
            resources.ApplyResources(this.cboBoxTypeName, "cboBoxTypeName");
            this.cboBoxTypeName.BackgroundImage = null;
            this.cboBoxTypeName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxTypeName.Font = null;
            this.cboBoxTypeName.FormattingEnabled = true;
            this.cboBoxTypeName.Name = "cboBoxTypeName";
            // 
            // btnOk
            // 
            this.btnOk.AccessibleDescription = null;
            this.btnOk.AccessibleName = null;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.BackgroundImage = null;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Font = null;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // BsObjInfoForm
            // 
            this.AcceptButton = this.btnOk;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.gpBoxBsObjInfo);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BsObjInfoForm";
            this.Load += new System.EventHandler(this.BsObjInfoForm_Load);
            this.gpBoxBsObjInfo.ResumeLayout(false);
            this.gpBoxBsObjInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblTypeName;
        private System.Windows.Forms.GroupBox gpBoxBsObjInfo;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cboBoxTypeName;

        private string[] fileNames;

    }
}
