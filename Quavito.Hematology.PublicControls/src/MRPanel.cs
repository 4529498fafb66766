using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 自定义Panel控件
    /// </summary>
    public class MRPanel : Panel
    {
        private bool autoScrollToActiveControl = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="Panel"/> class.
        /// </summary>
        public MRPanel()
        {
            // Double buffering reduces flicker when the panel repaints.
            DoubleBuffered = true;
        }


        /// <summary>
        /// AutoScrollToActiveControl
        /// </summary>
        [DefaultValue(true)]
        public bool AutoScrollToActiveControl
        {
            get
            {
                return this.autoScrollToActiveControl;
            }
            set
            {
                this.autoScrollToActiveControl = value;
            }
        }

        /// <summary>
        /// Gets or sets the background image displayed in the control.
        /// </summary>
        /// <returns>An <see cref="T:System.Drawing.Image"/> that represents the image to display in the background of the control.</returns>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        /// <summary>
        /// Sets the given child control into view.
        /// </summary>
        /// <param name="activeControl">The child control to bring into view.</param>
        /// <returns>
        /// Output the former scroll position
        /// </returns>
        protected override Point ScrollToControl(Control activeControl)
        {
            // Windows Forms calls this when a child gains focus. Returning the current
            // AutoScrollPosition keeps the view still when auto-scroll is off.
            if (!this.autoScrollToActiveControl)
            {
                return this.AutoScrollPosition;
            }
            return base.ScrollToControl(activeControl);
        }
    }
}
