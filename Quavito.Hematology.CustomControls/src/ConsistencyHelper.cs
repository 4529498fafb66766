/*
 * Maps legend colour choices to drawing colours, paints one chart marker of a chosen shape into a
 * rectangle, and checks whether a parameter result is usable. DrawPoint is the shared marker
 * painter: it takes a target rectangle, and the private builders turn that rectangle's centre and
 * width into triangle or diamond vertices. Drawing happens inside a graphics container whose end
 * is handed to the scope as a callback, so the smoothing change is undone when that callback runs.
 * Drawing errors are logged, and only critical ones reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CustomControls
{
    public static class ConsistencyHelper
    {
        /// <summary>
        /// Fixed lookup from legend colour choice to GDI+ colour; any enum value not listed here is
        /// drawn black by GetColor.
        /// </summary>
        static Dictionary<ConsistencyLineColor, Color> lineColorMap = new Dictionary<ConsistencyLineColor, Color>()
        {
            {ConsistencyLineColor.Green,  Color.Green},
            {ConsistencyLineColor.Orange,  Color.Orange},
            {ConsistencyLineColor.Purple,  Color.Purple},
            {ConsistencyLineColor.LightBlue,  Color.FromArgb(63, 169, 245)},
            {ConsistencyLineColor.DeepBlue,  Color.DarkBlue}
        };

        public static Color GetColor(ConsistencyLineColor lineColor)
        {
            // Checking ContainsKey first avoids a KeyNotFoundException for enum values outside the
            // map; those values draw black instead.
            if (!lineColorMap.ContainsKey(lineColor))
            {
                return Color.Black;
            }

            return lineColorMap[lineColor];
        }

        public static void DrawPoint(Graphics graphics, ConsistencyPointStyle pointStyle, Color color, RectangleF rect)
        {
            if (graphics == null)
            {
                return;
            }

            // Smoothing is changed only inside this container; ending it restores the graphics
            // state the caller had before the call.
            using (new ObjectAccessScope<GraphicsContainer>(graphics.BeginContainer(), (c) => graphics.EndContainer(c)))
            {
                try
                {
                    graphics.SmoothingMode = SmoothingMode.HighQuality;

                    // Each filled shape gets its own brush, disposed at the end of its case; the
                    // cross is stroked with a 1-pixel pen instead of filled.
                    switch(pointStyle)
                    {
                        case ConsistencyPointStyle.Circle:
                            using (SolidBrush circleBrush = new SolidBrush(color))
                            {
                                graphics.FillEllipse(circleBrush, rect);
                            }
                            break;

                        case ConsistencyPointStyle.Diamond:
                            using (SolidBrush diamondBrush = new SolidBrush(color))
                            {
                                // The centre is the rectangle's midpoint and only the width is
                                // passed on, so shape size follows width alone; for rect
                                // (0,0,10,10) the centre is (5,5).
                                PointF center = new PointF((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
                                PointF[] diamondPoints = CreateDiamondPoints(center, rect.Width);
                                graphics.FillPolygon(diamondBrush, diamondPoints);
                            }
                            break;

                        case ConsistencyPointStyle.Square:
                            using (SolidBrush squareBrush = new SolidBrush(color))
                            {
                                graphics.FillRectangle(squareBrush, rect);
                            }
                            break;

                        case ConsistencyPointStyle.Triangle:
                            using (SolidBrush triangleBrush = new SolidBrush(color))
                            {
                                 PointF center = new PointF((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
                                PointF[] trianglePoints = CreateTrianglePoints(center, rect.Width);
                                graphics.FillPolygon(triangleBrush, trianglePoints);
                            }
                            break;

                        case ConsistencyPointStyle.Cross:
                            using (Pen crossPen = new Pen(color))
                            {
                                crossPen.Width = 1f;
                                // The two corner-to-corner diagonals form the X, so the cross
                                // spans the whole rectangle in both directions.
                                graphics.DrawLine(crossPen, new PointF(rect.Left, rect.Top), new PointF(rect.Right, rect.Bottom));
                                graphics.DrawLine(crossPen, new PointF(rect.Left, rect.Bottom), new PointF(rect.Right, rect.Top));
                            }
                            break;

                        // Virtual points and any unknown style paint nothing, leaving only the
                        // connecting line visible at that spot.
                        case ConsistencyPointStyle.Vitual:
                        default:
                            //do nothing;
                            break;
                    }
                }
                catch (Exception excp)
                {
                    ExceptionLogger.RecordInfo(excp);
                    // Only exceptions the utility reports as critical are rethrown; any other
                    // drawing failure is logged and the caller carries on.
                    if (excp.IsCritialException())
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Builds an equilateral triangle of side length with its centroid on center and its apex
        /// up; for length 10 the base sits 10·tan30°/2 ≈ 2.89 below centre and the apex 10/cos30°/2
        /// ≈ 5.77 above, about 8.66 tall in all.
        /// </summary>
        private static PointF[] CreateTrianglePoints(PointF center, float length)
        {
            PointF[] points = new PointF[3];
            float deltaY1 = (float)(length * Math.Tan((Math.PI / 6)) / 2);
            float deltaY2 = (float)(length / Math.Cos((Math.PI / 6)) / 2);
            points[0] = new PointF(center.X - length / 2, center.Y + deltaY1);
            points[1] = new PointF(center.X, center.Y - deltaY2);
            points[2] = new PointF(center.X + length / 2, center.Y + deltaY1);

            return points;
        }

        /// <summary>
        /// Builds a diamond length wide whose tips sit length·tan60°/2 above and below centre; for
        /// length 10 that is about 8.66 each way, so it is taller than wide.
        /// </summary>
        private static PointF[] CreateDiamondPoints(PointF center, float length)
        {
            PointF[] points = new PointF[4];
            float delta = (float)(length * Math.Tan((Math.PI / 3)) / 2);
            points[0] = new PointF(center.X - length / 2, center.Y);
            points[1] = new PointF(center.X, center.Y - delta);
            points[2] = new PointF(center.X + length / 2, center.Y);
            points[3] = new PointF(center.X, center.Y + delta);

            return points;
        }

        public static bool IsParamResultValid(object value)
        {

            // Only a boxed double passes this check; null, strings and other numeric types such as
            // float or int return false because the type test is exact.
            if (value == null || (!(value is Double)))
            {
                return false;
            }

            // Negative values are rejected, while zero counts as valid.
            if (((Double)value) < 0)
            {
                return false;
            }

            return true;
        }
    //end of class
    }
//end of namespace
}
