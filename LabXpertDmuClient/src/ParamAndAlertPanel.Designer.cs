namespace LabXpertDmuClient
{
    partial class ParamAndAlertPanel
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "ParamAndAlertPanel";
            this.Size = new System.Drawing.Size(685, 482);
            this.ResumeLayout(false);
        }
    }
}
