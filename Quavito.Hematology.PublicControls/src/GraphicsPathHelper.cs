/*
 * Turns a RoundStyle into the Corners flags that name which corners are rounded. It passes those
 * flags, the rectangle and the radius to DrawHelper.RoundRectangle, whose path is returned.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Builds rounded-rectangle paths from a RoundStyle. The caller owns and disposes the path.
    /// </summary>
    public static class GraphicsPathHelper
    {
        public static GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style)
        {
            // A style with no case keeps Corners.None, so no corner is asked to be rounded.
            Corners corners = Corners.None;
            switch (style)
            {
                case RoundStyle.All: corners = Corners.All; break;
                // Two-corner styles join the flags of one side, e.g. Left is NorthWest plus
                // SouthWest.
                case RoundStyle.Left: corners = Corners.NorthWest | Corners.SouthWest; break;
                case RoundStyle.Right: corners = Corners.NorthEast | Corners.SouthEast; break;
                case RoundStyle.Top: corners = Corners.NorthWest | Corners.NorthEast; break;
                case RoundStyle.Bottom: corners = Corners.SouthWest | Corners.SouthEast; break;
                case RoundStyle.BottomLeft: corners = Corners.SouthWest; break;
                case RoundStyle.BottomRight: corners = Corners.SouthEast; break;
                case RoundStyle.TopLeft: corners = Corners.NorthWest; break;
                case RoundStyle.TopRight: corners = Corners.NorthEast; break;
            }
            return DrawHelper.RoundRectangle(rect, radius, corners);
        }
    }
}
