/*
 * Provides a control that draws one straight line across its bounds: horizontal through the
 * middle, vertical through the middle, or diagonal ("Italic") from top-left to bottom-right.
 * Besides painting itself, it sets its Region to the band the stroke covers, so the rest of the
 * control is not part of it, and it keeps its background transparent. Width and style changes
 * recompute that region (and, for width, the minimum size) before repainting. For printing, Draw
 * renders the same kind of line into any rectangle through an ILogicGraphics. One Pen is reused
 * for all drawing and is reconfigured from the current properties each time it is read.
 */
namespace Quavito.Hematology.PublicControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class Line : Control, IPrint
    {
        private const int MaxLen = 10000;

        private const int RevSize = 0;

        private string printId;

        private Pen pen = new Pen(Color.Black);

        private float lineWidth = 1f;

        private Color lineColor = Color.Black;

        private bool printBorderLine = false;

        /// <summary>
        /// Unset, these start at the enum zero values, Flat and Solid, which match their
        /// DefaultValue attributes.
        /// </summary>
        private DashCap lineDashCap;
        private DashStyle lineDashStyle;

        private LineCap lineEndCap = LineCap.Square;

        private LineCap lineStartCap = LineCap.Square;

        private LineStyle lineStyle = LineStyle.Horizontal;

        /// <summary>
        /// Double buffering avoids flicker on repaint; the control cannot take focus, and
        /// transparent back color has to be enabled before it can be assigned.
        /// </summary>
        public Line()
            : base()
        {
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.Selectable, false);
            this.BackColor = Color.Transparent;
        }

        [DefaultValue("")]
        public string Identifier { get; set; }

        [DefaultValue("")]
        public string PrintId
        {
            get { return printId; }
            set { printId = value; }
        }

        [DefaultValue(false)]
        public bool HasSetData { get; set; }

        [DefaultValue(false)]
        public bool PageRepeatPrint { get; set; }

        [DefaultValue(false)]
        public bool IsPrintBorderLine
        {
            get { return printBorderLine; }
            set { printBorderLine = value; }
        }

        /// <summary>
        /// Area used when printing; by default the control's own bounds, and subclasses can supply
        /// another area.
        /// </summary>
        public virtual Rectangle Rect
        {
            get
            {
                return Bounds;
            }
        }

        #region Overrided Members

        /// <summary>
        /// Every assignment stores Transparent, whatever value is passed.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = Color.Transparent; }
        }

        #endregion 

        #region Public Members

        /// <summary>
        /// Zero, negative and unchanged values are ignored. A new width resizes the minimum size
        /// and the region first, so the repaint uses the new band.
        /// </summary>
        [DefaultValue(1)]
        public float LineWidth
        {
            get { return lineWidth; }
            set
            {
                if (value != lineWidth && value > 0)
                {
                    lineWidth = value;
                    SetMinSize();
                    SetRegion();
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(typeof(Color), "Black")]
        public Color LineColor
        {
            get { return lineColor; }
            set
            {
                if (value != lineColor)
                {
                    lineColor = value;
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(typeof(DashCap), "Flat")]
        public DashCap LineDashCap
        {
            get { return lineDashCap; }
            set
            {
                if (value != lineDashCap)
                {
                    lineDashCap = value;
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(typeof(DashStyle), "Solid")]
        public DashStyle LineDashStyle
        {
            get { return lineDashStyle; }
            set
            {
                if (value != lineDashStyle)
                {
                    lineDashStyle = value;
                    this.Invalidate();
                }
            }
        }
            
        [DefaultValue(typeof(LineCap), "Square")]
        public LineCap LineEndCap
        {
            get { return lineEndCap; }
            set
            {
                if (value != lineEndCap)
                {
                    lineEndCap = value;
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(typeof(LineCap), "Square")]
        public LineCap LineStartCap
        {
            get { return lineStartCap; }
            set
            {
                if (value != lineStartCap)
                {
                    lineStartCap = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Copies the current properties onto the shared pen on every read, so one Pen object
        /// serves OnPaint and all Draw calls. Center alignment lets the stroke spread evenly on
        /// both sides of the path, matching the regions built below.
        /// </summary>
        private Pen Pen
        {
            get
            {
                pen.Color = lineColor;
                pen.Width = lineWidth;
                pen.DashCap = lineDashCap;
                pen.DashStyle = lineDashStyle;
                pen.EndCap = lineEndCap;
                pen.StartCap = lineStartCap;
                pen.Alignment = PenAlignment.Center;
                return pen;
            }
        }

        /// <summary>
        /// For the diagonal, the start is moved in by half the width so the square cap stays inside
        /// the control; with LineWidth 4 the line starts at (2, 2).
        /// </summary>
        private Point StartPoint
        {
            get
            {
                if (LineStyle.Horizontal == lineStyle)
                {
                    return new Point(0, Height / 2);
                }
                if (LineStyle.Vertical == lineStyle)
                {
                    return new Point(Width / 2, 0);
                }
                return new Point((int)(0 + LineWidth / 2), (int)(0 + LineWidth / 2));

            }
        }

        /// <summary>
        /// Diagonal end is moved in by the same half width; with Width 100, Height 50 and LineWidth
        /// 4 it is (98, 48).
        /// </summary>
        private Point EndPoint
        {
            get
            {
                if (LineStyle.Horizontal == lineStyle)
                {
                    return new Point(Width, Height / 2);
                }
                if (LineStyle.Vertical == lineStyle)
                {
                    return new Point(Width / 2, Height);
                }
                return new Point((int)(Width - LineWidth / 2), (int)(Height - LineWidth / 2));
            }
        }
       
        /// <summary>
        /// Changing the style rebuilds the region for the new shape. The minimum size is not
        /// recomputed here because every style uses the same rule.
        /// </summary>
        public LineStyle LineStyle
        {
            get { return lineStyle; }
            set
            {
                if (value != lineStyle)
                {
                    lineStyle = value;
                    SetRegion();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Draws the line that matches the current style into the given rectangle. Any other
        /// LineStyle value draws nothing.
        /// </summary>
        public void Draw(ILogicGraphics gphs, Rectangle rect)
        {
            if (LineStyle.Italic == lineStyle)
            {
                this.DrawItalic(gphs, rect);
            }
            else if (LineStyle.Horizontal == lineStyle)
            {
                this.DrawHorizontal(gphs, rect);
            }
            else if (LineStyle.Vertical == lineStyle)
            {
                this.DrawVertical(gphs, rect);
            }
            else
            {
                // not support
            }
        }

        /// <summary>
        /// Has nothing to take from data; it is a no-op.
        /// </summary>
        public void SetDrawData(object data)
        {
            return ;
        }
       
        #endregion

        #region Paint

        /// <summary>
        /// The region is built from the current Width and Height, so it must be rebuilt after each
        /// resize or the visible band would keep the old size.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetRegion();
        }

        /// <summary>
        /// Puts a non-transparent color back to Transparent.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (Color.Transparent != this.BackColor)
            {
                this.BackColor = Color.Transparent;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (null != e)
            {
                e.Graphics.DrawLine(this.Pen, this.StartPoint, this.EndPoint);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && pen != null)
            {
                pen.Dispose();
                pen = null;
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Unlike Italic painting on screen, this insets both ends by half the line width relative
        /// to rect; nothing is drawn for a null target or an empty rectangle.
        /// </summary>
        private void DrawItalic(ILogicGraphics gphs,Rectangle rect)
        {
            if (gphs != null && rect.Width > 0 && rect.Height > 0)
            {
                gphs.DrawLine(this.Pen, new Point((int)(rect.X + LineWidth / 2),
                    (int)(rect.Y + LineWidth / 2)),
                    new Point((int)(rect.X + rect.Width - LineWidth / 2),
                    (int)(rect.Y + rect.Height - LineWidth / 2)));
            }
        }

        /// <summary>
        /// Runs from rect.X to rect.Right at the rectangle's vertical middle, with no inset for the
        /// caps.
        /// </summary>
        private void DrawHorizontal(ILogicGraphics gphs, Rectangle rect)
        {
            if (gphs == null || rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }

            gphs.DrawLine(this.Pen, new Point(rect.X, rect.Y + rect.Height / 2),
                new Point(rect.Right, rect.Y + rect.Height / 2));
        }

        /// <summary>
        /// Runs from rect.Y to rect.Bottom at the rectangle's horizontal middle.
        /// </summary>
        private void DrawVertical(ILogicGraphics gphs, Rectangle rect)
        {
            if (gphs == null || rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }

            gphs.DrawLine(this.Pen, new Point(rect.X + rect.Width / 2, rect.Y),
                new Point(rect.X + rect.Width / 2, rect.Bottom));
        }

        private void SetMinSize()
        {
            if (LineStyle.Italic == lineStyle)
            {
                this.SetItalicMinSize();
            }
            else if (LineStyle.Horizontal == lineStyle)
            {
                this.SetHorizontalMinSize();
            }
            else if (LineStyle.Vertical == lineStyle)
            {
                this.SetVerticalMinSize();
            }
            else
            {
                // not support
            }
        }

        private void SetItalicMinSize()
        {
            this.SetHorizontalMinSize();
        }

        /// <summary>
        /// Minimum is one pixel more than the width each way; LineWidth 3 gives 4 x 4. The fraction
        /// is truncated, so 2.5 gives 3 x 3.
        /// </summary>
        private void SetHorizontalMinSize()
        {
            this.MinimumSize = new Size((int)(LineWidth + 1), (int)(LineWidth + 1));
        }

        private void SetVerticalMinSize()
        {
            this.SetHorizontalMinSize();
        }

        /// <summary>
        /// Any other LineStyle value leaves the current region unchanged.
        /// </summary>
        private void SetRegion()
        {
            if (LineStyle.Italic == lineStyle)
            {
                this.SetItalicRegion();
            }
            else if (LineStyle.Horizontal == lineStyle)
            {
                this.SetHorizontalRegion();
            }
            else if (LineStyle.Vertical == lineStyle)
            {
                this.SetVerticalRegion();
            }
            else
            {
                // not support
            }
        }

        /// <summary>
        /// Builds a six-sided band along the diagonal: LineWidth wide at the top-left and
        /// bottom-right corners, so the stroke from StartPoint to EndPoint lies inside it.
        /// </summary>
        private void SetItalicRegion()
        {
            using (GraphicsPath gpath = new GraphicsPath())
            {
                Point p1 = new Point(0, 0);
                Point p2 = new Point((int)(0 + LineWidth), 0);
                Point p3 = new Point(Width, (int)(Height - LineWidth));
                Point p4 = new Point(Width, Height);
                Point p5 = new Point((int)(Width - LineWidth), Height);
                Point p6 = new Point(0, (int)(0 + LineWidth));
                gpath.AddLine(p1, p2);
                gpath.AddLine(p2, p3);
                gpath.AddLine(p3, p4);
                gpath.AddLine(p4, p5);
                gpath.AddLine(p5, p6);
                gpath.AddLine(p6, p1);
                Region = new Region(gpath);
            }
        }

        /// <summary>
        /// Band of LineWidth height centered on Height / 2. Height / 2 is integer division: Height
        /// 11 with width 3 gives the band from 3.5 to 6.5.
        /// </summary>
        private void SetHorizontalRegion()
        {
            this.Region = new Region(new RectangleF(0.0f, this.Height / 2 - this.lineWidth / 2, this.Width, this.lineWidth));
        }

        /// <summary>
        /// Band of LineWidth width centered on Width / 2, spanning the full height.
        /// </summary>
        private void SetVerticalRegion()
        {
            this.Region = new Region(new RectangleF(this.Width / 2 - this.lineWidth / 2, 0.0f, this.lineWidth, this.Height));
        }
        
        #endregion
    }
}
