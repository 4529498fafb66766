namespace LabXpertManage
{
    partial class ProgressForm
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
            this.mrProgressBar1 = new Quavito.Hematology.PublicControls.MRProgressBar();
            this.SuspendLayout();
            // 
            // mrProgressBar1
            // 
            this.mrProgressBar1.Location = new System.Drawing.Point(26, 59);
            this.mrProgressBar1.MarqueeAnimationSpeed = 20;
            this.mrProgressBar1.Name = "mrProgressBar1";
            this.mrProgressBar1.Size = new System.Drawing.Size(505, 23);
            this.mrProgressBar1.Step = 2;
            this.mrProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.mrProgressBar1.TabIndex = 2;
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 120);
            this.ControlBox = false;
            this.Controls.Add(this.mrProgressBar1);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ProgressForm";
            this.Controls.SetChildIndex(this.mrProgressBar1, 0);
            this.ResumeLayout(false);
        }

        private Quavito.Hematology.PublicControls.MRProgressBar mrProgressBar1;
    }
}
