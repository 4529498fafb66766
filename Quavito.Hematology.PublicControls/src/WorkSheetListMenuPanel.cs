/*
 * Provides a panel that paints its background from three images joined by
 * DrawHelper.Draw3Combination over the whole client area, after the base background. The images
 * are hidden from the designer and not serialized, so code must assign them before the panel
 * paints.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class WorkSheetListMenuPanel : MRPanel
    {
        private Image bkgImg1;
        /// <summary>
        /// Hidden and not serialized, so designer code never stores the image; it has to be set at
        /// run time.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image BkgImg1
        {
            get { return bkgImg1; }
            set { bkgImg1 = value; }
        }

        private Image bkgImg2;


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image BkgImg2
        {
            get { return bkgImg2; }
            set { bkgImg2 = value; }
        }

        private Image bkgImg3;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image BkgImg3
        {
            get { return bkgImg3; }
            set { bkgImg3 = value; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (e != null)
            {
                // The three images are stretched across the full client size each time the
                // background paints, so a resize is shown on the next paint.
                DrawHelper.Draw3Combination(e.Graphics, bkgImg1, bkgImg2, bkgImg3, new Rectangle(0, 0, this.Width, this.Height));
            }
        }
    }
}
