/*
 * Paints its own background and content. OnPaintBackground fills the control with the parent's
 * back color, then fills a rounded path in its own back color. OnPaint writes the caption and
 * count inside the area left by CustomPadding, then places the image. Every property setter
 * invalidates, so any change repaints the whole tile.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// A counter tile: a caption at the top left and the count below it in a large font, on the
    /// back color with the chosen corners rounded. The label's image, if any, is drawn by the base.
    /// </summary>
    public class CounterLabel : MRLabel
    {
        private const int CornerRadius = 6;

        private string caption = string.Empty;
        private int count;
        private Font captionFont;
        private Font countFont;
        private Corners corners = Corners.None;
        private Padding customPadding = Padding.Empty;

        public CounterLabel()
        {
            // UserPaint with double buffering lets the two overrides draw every pixel without
            // flicker. SupportsTransparentBackColor allows a transparent BackColor.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? string.Empty; Invalidate(); }
        }

        public int Count
        {
            get { return count; }
            set { count = value; Invalidate(); }
        }

        public Font CaptionFont
        {
            // An unset font falls back to the control's Font. The control only keeps the reference
            // and never disposes a font given to it.
            get { return captionFont ?? Font; }
            set { captionFont = value; Invalidate(); }
        }

        public Font CountFont
        {
            get { return countFont ?? Font; }
            set { countFont = value; Invalidate(); }
        }

        public Corners Corners
        {
            get { return corners; }
            set { corners = value; Invalidate(); }
        }

        public Padding CustomPadding
        {
            get { return customPadding; }
            set { customPadding = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            Color parentBack = Parent == null ? SystemColors.Control : Parent.BackColor;
            // Painting the parent's color first makes the corners cut off outside the rounded path
            // match the parent.
            pevent.Graphics.Clear(parentBack);
            Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
            pevent.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = DrawHelper.RoundRectangle(rect, CornerRadius, corners))
            using (Brush brush = new SolidBrush(BackColor))
            {
                pevent.Graphics.FillPath(brush, path);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // For a 200 by 80 tile with padding 8 on every side, the text area starts at 8,8 and
            // is 184 by 64. The caption aligns to its top and the count to its bottom.
            Rectangle area = new Rectangle(customPadding.Left, customPadding.Top,
                Width - customPadding.Horizontal, Height - customPadding.Vertical);
            TextRenderer.DrawText(e.Graphics, caption, CaptionFont, area, ForeColor,
                TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.NoPrefix);
            TextRenderer.DrawText(e.Graphics, count.ToString(), CountFont, area, ForeColor,
                TextFormatFlags.Left | TextFormatFlags.Bottom | TextFormatFlags.NoPrefix);
            if (Image != null)
            {
                Rectangle imageRect = new Rectangle(Point.Empty, Image.Size);
                // The image sits against the right edge, inset by the base Padding.Right rather
                // than CustomPadding, and is centred vertically. A 32 by 32 image on a 200 by 80
                // tile with Padding.Right 10 lands at 158,24.
                imageRect.X = Width - Padding.Right - Image.Width;
                imageRect.Y = (Height - Image.Height) / 2;
                e.Graphics.DrawImage(Image, imageRect);
            }
        }
    }
}
