/*
 * Scales a Rectangle in place by separate x and y factors, truncating each result toward zero:
 * (10,5,33,20) scaled by 1.5 becomes (15,7,49,30).
 */
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    public sealed class RectangleHelper
    {
        private RectangleHelper()
        {
        }

        public static void ScaleRectangle(ref Rectangle rect, float xfactor, float yfactor)
        {
            int left = (int)(rect.Left * xfactor);
            int top = (int)(rect.Top * yfactor);
            int width = (int)(rect.Width * xfactor);
            int height = (int)(rect.Height * yfactor);

            rect.X = left;
            rect.Y = top;
            rect.Width = width;
            rect.Height = height;
        }
    }
}
