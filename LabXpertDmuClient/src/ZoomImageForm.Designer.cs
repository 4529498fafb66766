namespace LabXpertDmuClient
{
    partial class ZoomImageForm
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
            this.SuspendLayout();
            // 
            // ZoomImageForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(300, 300);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = global::LabXpertDmuClient.Properties.Resources.LOGO1;
            this.Name = "ZoomImageForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Show2DZoomForm";
            this.Deactivate += new System.EventHandler(this.Show2DZoomForm_Deactivate);
            this.Shown += new System.EventHandler(this.Show2DZoomForm_Shown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MoveGraphicsForm);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
