/*
 * Draws a bar of LineColor across the full width, starting at the top edge and LineWidth pixels
 * deep. A control shorter than LineWidth clips the bar.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LabXpertDmuClient.CustomControls
{
    /// <summary>
    /// A horizontal separator line across the control's width, LineWidth pixels thick.
    /// </summary>
    public class LineX : Control
    {
        private Color lineColor = SystemColors.ControlDark;
        private int lineWidth = 1;

        public LineX()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            // A transparent BackColor is accepted only because SupportsTransparentBackColor was
            // set just before; WinForms rejects it otherwise.
            BackColor = Color.Transparent;
            TabStop = false;
        }

        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; Invalidate(); }
        }

        public int LineWidth
        {
            get { return lineWidth; }
            set { lineWidth = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Brush brush = new SolidBrush(lineColor))
            {
                // Only the top LineWidth rows are filled; the rest shows the transparent
                // background.
                e.Graphics.FillRectangle(brush, 0, 0, Width, lineWidth);
            }
        }
    }
}
