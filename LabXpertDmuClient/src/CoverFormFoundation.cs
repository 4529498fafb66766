/*
 * Draws its whole client area itself: the back image stretched over the client rectangle, then the
 * form's text centred in a strip at the top, cut with an ellipsis when too long. Every appearance
 * property invalidates on change. A change of Text does too, since the title is painted rather
 * than shown by a border.
 */
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Borderless dialog of the operator screens: the back image fills the window and the form's
    /// text is drawn as a title in a strip of TitleHeight pixels at the top.
    /// </summary>
    public class CoverFormFoundation : MRFormFoundation
    {
        private Image backImage;
        private Font titleFont;
        private Color titleForeColor = Color.White;
        private int titleHeight = 40;

        public CoverFormFoundation()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }

        public Image BackImage
        {
            get { return backImage; }
            set { backImage = value; Invalidate(); }
        }

        public Font TitleFont
        {
            get { return titleFont ?? Font; }
            set { titleFont = value; Invalidate(); }
        }

        public Color TitleForeColor
        {
            get { return titleForeColor; }
            set { titleForeColor = value; Invalidate(); }
        }

        public int TitleHeight
        {
            get { return titleHeight; }
            set { titleHeight = value; Invalidate(); }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (backImage != null)
            {
                e.Graphics.DrawImage(backImage, ClientRectangle);
            }
            // For a 400 pixel wide client and the default height, the strip starts at 0,0 and is
            // 400 by 40.
            Rectangle titleRect = new Rectangle(0, 0, ClientSize.Width, titleHeight);
            TextRenderer.DrawText(e.Graphics, Text, TitleFont, titleRect, titleForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            // The base is called last, so Paint handlers draw over the image and the title.
            base.OnPaint(e);
        }
    }
}
