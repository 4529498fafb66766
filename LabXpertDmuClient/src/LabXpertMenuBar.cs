/*
 * A double-buffered panel that hands all custom drawing and corner shaping to a
 * LabXpertMenuBarPainter; its style properties forward to the painter and act only when the value
 * really changes.
 */
using Quavito.Hematology.PublicControls;
using System;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public class LabXpertMenuBar : Panel
    {
        private LabXpertMenuBarPainter menubarPainter = new LabXpertMenuBarPainter();

        public LabXpertMenuBar() : base() {
            DoubleBuffered = true;
            BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
        }

        public LabXpertMenuBarPainter.LineStyle BorderLineStyle
        {
            get { return menubarPainter.BorderLineStyle; }
            set
            {
                // A new border style needs only a repaint, whereas corner style and radius changes
                // recompute the rounding through UpdateRound.
                if (value != menubarPainter.BorderLineStyle)
                {
                    menubarPainter.BorderLineStyle = value;
                    Invalidate();
                }
            }
        }

        public Corners RoundStyle
        {
            get { return menubarPainter.RoundStyle; }
            set
            {
                if (value != menubarPainter.RoundStyle)
                {
                    menubarPainter.RoundStyle = value;
                    UpdateRound();
                }
            }
        }

        public int Radius
        {
            get { return menubarPainter.Radius; }
            set
            {
                if (value != menubarPainter.Radius)
                {
                    menubarPainter.Radius = value;
                    UpdateRound();
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The painter's UpdateRound receives the control itself, so it is rerun after every
            // resize to follow the new size.
            UpdateRound();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            menubarPainter.Paint(this, e.Graphics);
        }

        private void UpdateRound()
        {
            // Rounding is skipped for a disposed control.
            if (!IsDisposed)
            {
                this.menubarPainter.UpdateRound(this);
            }
        }
    }
}
