namespace LabXpertDmuClient
{
    partial class DisclaimerForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisclaimerForm));
            this.tbDisclaimer = new Quavito.Hematology.PublicControls.MRTextBox();
            this.btnSure = new Quavito.Hematology.PublicControls.MRButton();
            this.SuspendLayout();
            // 
            // tbDisclaimer
            // 
            this.tbDisclaimer.Identifier = null;
            this.tbDisclaimer.Location = new System.Drawing.Point(14, 41);
            this.tbDisclaimer.Multiline = true;
            this.tbDisclaimer.Name = "tbDisclaimer";
            this.tbDisclaimer.PageRepeatPrint = false;
            this.tbDisclaimer.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.tbDisclaimer.PrintId = null;
            this.tbDisclaimer.ReadOnly = true;
            this.tbDisclaimer.Size = new System.Drawing.Size(487, 353);
            this.tbDisclaimer.TabIndex = 3;
            this.tbDisclaimer.Text = resources.GetString("tbDisclaimer.Text");
            // 
            // btnSure
            // 
            this.btnSure.BackColor = System.Drawing.Color.Transparent;
            this.btnSure.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSure.BackgroundImage")));
            this.btnSure.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSure.ConstHeight = 34;
            this.btnSure.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSure.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSure.Image = null;
            this.btnSure.Location = new System.Drawing.Point(393, 414);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(108, 34);
            this.btnSure.TabIndex = 2;
            this.btnSure.Text = "确定";
            this.btnSure.UseVisualStyleBackColor = true;
            // 
            // DisclaimerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.ClientSize = new System.Drawing.Size(516, 469);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.tbDisclaimer);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.MaximumSize = new System.Drawing.Size(516, 469);
            this.MinimumSize = new System.Drawing.Size(516, 469);
            this.ControlBox = false;
            this.Name = "DisclaimerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "免责声明";
            this.Controls.SetChildIndex(this.tbDisclaimer, 0);
            this.Controls.SetChildIndex(this.btnSure, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Quavito.Hematology.PublicControls.MRTextBox tbDisclaimer;
        private Quavito.Hematology.PublicControls.MRButton btnSure;
    }
}
