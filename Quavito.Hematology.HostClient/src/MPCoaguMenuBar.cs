/*
 * A dark panel that draws a grey border on the sides chosen by BorderLineStyle. It clips itself to
 * a rounded rectangle by replacing its Region. RoundStyle, Radius and every size change rebuild
 * that region from the current Width and Height through DrawHelper.RoundRectangle. Changing the
 * line style only triggers a repaint. OnPaint draws the lines after the base paint, so they sit on
 * top of the background.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// Menu bar panel with border lines and rounded corners.
    /// </summary>
    public class MPCoaguMenuBar : Panel
    {
        #region Fields

        /// <summary>
        /// Inner component
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Light grey border colour drawn on the dark background.
        /// </summary>
        private Color borderLineColor = Color.FromArgb(181, 181, 189);
        private LineStyle borderLineStyle;
        private Corners roundStyle;
        /// <summary>
        /// Corner radius in pixels; applied only through UpdateRound.
        /// </summary>
        private int radius = 8;

        #endregion Fields

        #region Construction

        /// <summary>
        /// Initializes a new instance of the MPCoaguMenuBar control.
        /// </summary>
        public MPCoaguMenuBar()
        {
            InitializeComponent();
            // Double buffering avoids flicker while the panel repaints its border.
            this.DoubleBuffered = true;
            this.BackColor = Color.FromArgb(45,45,45);
        }

        #endregion Construction

        #region Properties

        /// <summary>
        /// Gets or sets the border line style.
        /// </summary>
        public LineStyle BorderLineStyle
        {
            set
            {
                // A repaint is requested only when the style actually changes.
                if (value != borderLineStyle)
                {
                    borderLineStyle = value;
                    this.Invalidate();
                }
            }
            get
            {
                return borderLineStyle;
            }
        }

        /// <summary>
        /// Gets or sets the round style.
        /// </summary>
        public Corners RoundStyle
        {
            get { return roundStyle; }
            set
            {
                if (value != roundStyle)
                {
                    roundStyle = value;
                    // The new shape takes effect immediately by rebuilding the Region rather than
                    // waiting for a paint.
                    UpdateRound();
                }
            }
        }

        /// <summary>
        /// Gets or sets the round radius.
        /// </summary>
        public int Radius
        {
            get
            {
                return radius;
            }
            set
            {
                if (value != radius)
                {
                    radius = value;
                    UpdateRound();
                }
            }
        }

        #endregion Properties

        #region Overridables

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // The region is built from the current size, so without this a resized panel would
            // keep clipping to its old outline.
            UpdateRound();
        }

        /// <summary>
        /// Paint the panel content.
        /// </summary>
        /// <param name="e">Paint EventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            base.OnPaint(e);

            using (Pen p = new Pen(borderLineColor))
            {
                Point topLeft = Point.Empty;
                Point bottomRight = Point.Empty;

                // draw the border's lines
                if (LineStyle.TopLine == borderLineStyle || LineStyle.HorizontalLine == borderLineStyle ||  LineStyle.AllLine == borderLineStyle)
                {
                    topLeft = Point.Empty;
                    bottomRight = new Point(this.Width, 0);
                    e.Graphics.DrawLine(p, topLeft, bottomRight);
                }

                if (LineStyle.BottomLine == borderLineStyle || LineStyle.HorizontalLine == borderLineStyle || LineStyle.AllLine == borderLineStyle)
                {
                    // The bottom edge sits at Height - 1 because pixel rows run from 0 to Height -
                    // 1. For example, a height of 40 draws the line at y = 39.
                    topLeft = new Point(0, this.Height - 1);
                    bottomRight = new Point(this.Width, this.Height - 1);
                    e.Graphics.DrawLine(p, topLeft, bottomRight);
                }
                if (LineStyle.LeftLine == borderLineStyle || LineStyle.VerticalLine == borderLineStyle || LineStyle.AllLine == borderLineStyle)
                {
                    // The left edge sits at x = 0. Its end point at Height falls one pixel outside
                    // the panel and is clipped.
                    topLeft = Point.Empty;
                    bottomRight = new Point(0, this.Height);
                    e.Graphics.DrawLine(p, topLeft, bottomRight);
                }

                if (LineStyle.RightLine == borderLineStyle || LineStyle.VerticalLine == borderLineStyle || LineStyle.AllLine == borderLineStyle)
                {
                    // The right edge likewise sits at Width - 1; for example, a width of 200 draws
                    // it at x = 199.
                    topLeft = new Point(this.Width - 1, 0);
                    bottomRight = new Point(this.Width - 1, this.Height);
                    e.Graphics.DrawLine(p, topLeft, bottomRight);
                }
            }
        }

        /// <summary>
        /// Disposes managed resources.
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit Dispose, not from
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize component for designer support.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion Overridables

        #region Private methods

        /// <summary>
        /// Updates the round.
        /// </summary>
        private void UpdateRound()
        {
            // Size changes can arrive during teardown, so a disposed panel is left without a new
            // region.
            if (!this.IsDisposed)
            {
                // The rectangle covers the whole panel from the origin, so the rounded outline
                // matches the control's bounds.
                Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
                GraphicsPath path = DrawHelper.RoundRectangle(rect, radius, roundStyle);
                this.Region = new Region(path);
            }
        }

        #endregion Private methods
    }
}
