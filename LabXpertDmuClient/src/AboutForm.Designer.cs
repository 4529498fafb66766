using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    partial class AboutForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.lblServerVersionTitle = new MRLabel();
            this.lblServerVersion = new MRLabel();
            this.lblClientVersionTitle = new MRLabel();
            this.lblClientVersion = new MRLabel();
            this.lblCopyright = new MRLabel();
            this.btnOk = new MRButton();
            this.tableLayoutPanel1 = new MRTableLayoutPanel();
            this.tbZXingCopyright = new MRTextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblServerVersionTitle
            // 
            resources.ApplyResources(this.lblServerVersionTitle, "lblServerVersionTitle");
            this.lblServerVersionTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblServerVersionTitle.Identifier = null;
            this.lblServerVersionTitle.Name = "lblServerVersionTitle";
            this.lblServerVersionTitle.PageRepeatPrint = false;
            this.lblServerVersionTitle.PrintId = null;
            this.lblServerVersionTitle.UseMnemonic = false;
            // 
            // lblServerVersion
            // 
            resources.ApplyResources(this.lblServerVersion, "lblServerVersion");
            this.lblServerVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblServerVersion.Identifier = null;
            this.lblServerVersion.Name = "lblServerVersion";
            this.lblServerVersion.PageRepeatPrint = false;
            this.lblServerVersion.PrintId = null;
            this.lblServerVersion.UseMnemonic = false;
            // 
            // lblClientVersionTitle
            // 
            resources.ApplyResources(this.lblClientVersionTitle, "lblClientVersionTitle");
            this.lblClientVersionTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblClientVersionTitle.Identifier = null;
            this.lblClientVersionTitle.Name = "lblClientVersionTitle";
            this.lblClientVersionTitle.PageRepeatPrint = false;
            this.lblClientVersionTitle.PrintId = null;
            this.lblClientVersionTitle.UseMnemonic = false;
            // 
            // lblClientVersion
            // 
            resources.ApplyResources(this.lblClientVersion, "lblClientVersion");
            this.lblClientVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblClientVersion.Identifier = null;
            this.lblClientVersion.Name = "lblClientVersion";
            this.lblClientVersion.PageRepeatPrint = false;
            this.lblClientVersion.PrintId = null;
            this.lblClientVersion.UseMnemonic = false;
            // 
            // lblCopyright
            // 
            this.lblCopyright.BackColor = System.Drawing.Color.Transparent;
            this.lblCopyright.Identifier = null;
            resources.ApplyResources(this.lblCopyright, "lblCopyright");
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.PageRepeatPrint = false;
            this.lblCopyright.PrintId = null;
            this.lblCopyright.UseMnemonic = false;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.ConstHeight = 34;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new System.EventHandler(this.OnBtnOkClick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblServerVersionTitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblClientVersionTitle, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblClientVersion, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblServerVersion, 2, 0);
            this.tableLayoutPanel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tbZXingCopyright
            // 
            this.tbZXingCopyright.AdvancedProperty.AllowInputChars = new char[0];
            this.tbZXingCopyright.Identifier = null;
            resources.ApplyResources(this.tbZXingCopyright, "tbZXingCopyright");
            this.tbZXingCopyright.Name = "tbZXingCopyright";
            this.tbZXingCopyright.PageRepeatPrint = false;
            this.tbZXingCopyright.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbZXingCopyright.PrintId = null;
            this.tbZXingCopyright.ReadOnly = true;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tbZXingCopyright);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblCopyright);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.Controls.SetChildIndex(this.lblCopyright, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.tbZXingCopyright, 0);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MRLabel lblServerVersionTitle;
        private MRLabel lblServerVersion;
        private MRLabel lblClientVersionTitle;
        private MRLabel lblClientVersion;
        private MRLabel lblCopyright;
        private MRButton btnOk;
        private MRTableLayoutPanel tableLayoutPanel1;
        private MRTextBox tbZXingCopyright;
    }
}
