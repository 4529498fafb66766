/*
 * A fixed, always-on-top dialog with no control box that holds a single progress bar, laid out and
 * labelled from the form's localized resources; callers drive the bar through the ProgressBar
 * property.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TemplateUpgrade
{
    public class ProgressbarForm : Form
    {
        private IContainer components;
        private ProgressBar progressBar;

        public ProgressbarForm()
        {
            InitializeComponent();
        }

        public ProgressBar ProgressBar
        {
            get { return progressBar; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProgressbarForm));
            this.progressBar = new ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.AccessibleDescription = null;
            this.progressBar.AccessibleName = null;
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.BackgroundImage = null;
            this.progressBar.Font = null;
            this.progressBar.Name = "progressBar";
            // 
            // ProgressbarForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
            this.Font = null;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressbarForm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
