/*
 * A ToolTip that can be anchored to a DataGridView cell, appearing near the cell's right edge and
 * centred vertically, in grid client coordinates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class MRToolTip : ToolTip
    {
        public void Show(String text, DataGridView ctrl, int colIndex, int rowIndex, int duration)
        {
            // Nothing is shown when the grid is null, disposed, or has no handle yet.
            if (ctrl == null || ctrl.IsDisposed || !ctrl.IsHandleCreated)
            {
                return;
            }

            Rectangle rect = ctrl.GetCellDisplayRectangle(colIndex, rowIndex, true);
            Point pt = rect.Location;
            // A cell at (100, 40) sized 80x20 gives (178, 50); a cell scrolled out of view gives
            // an empty rectangle, so (-2, 0), which is clamped to (0, 0).
            pt.Offset(rect.Width - 2, rect.Height / 2);
            pt.X = (pt.X < 0 ? 0 : pt.X);
            pt.Y = (pt.Y < 0 ? 0 : pt.Y);

            base.Show(text, ctrl, pt.X, pt.Y, duration);
        }
    }
}
