using System;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Pop-up above a ContainerProgressBar that lists the running background tasks.
    /// </summary>
    internal class ContainerProgressFloatWindow : MRToolStripDropDown
    {
        private ContainerProgressWindow progressBarsWnd;

        public ContainerProgressFloatWindow(ContainerProgressBar owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            this.Padding = Padding.Empty;
            this.AutoSize = false;
            this.DropShadowEnabled = false;
            // The task window adds itself to Items and sizes this window to fit.
            this.progressBarsWnd = new ContainerProgressWindow(this, owner);
            this.Size = this.progressBarsWnd.Size;
        }

        public ContainerProgressWindow ProgressBarsWnd
        {
            get { return this.progressBarsWnd; }
        }

        /// <summary>
        /// Opens the window centred above its progress bar.
        /// </summary>
        public void ShowWind()
        {
            this.Show(this.progressBarsWnd.PerformFloatWindLocation());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.progressBarsWnd != null)
            {
                this.progressBarsWnd.Dispose();
                this.progressBarsWnd = null;
            }
            base.Dispose(disposing);
        }
    }
}
