/*
 * Builds point sets that approximate shapes, with no shared state. FitEllipse computes points for
 * the one quadrant between the right and bottom vertices of the ellipse inscribed in a rectangle.
 * It mirrors those points about the center into the other three quadrants and returns them in
 * right, bottom, left, top order. FitPolygon walks each edge of a closed polygon and inserts
 * evenly spaced points, using FloatCompare with a 0.01 tolerance to decide whether an edge is long
 * enough.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Quavito.Hematology.Utility
{
    public static class FitHelper
    {
        private static double GetDistance(PointF start, PointF end)
        {
            return Math.Sqrt(Math.Pow((start.X - end.X), 2) + Math.Pow((start.Y - end.Y), 2));
        }

        /// <summary>
        /// 获取椭圆拟合点集。
        /// </summary>
        /// <param name="outerRect">外接矩形。</param>
        /// <param name="insertPointsOneQuadrant">每个象限中椭圆插入的点数。</param>
        /// <returns>椭圆拟合点集。</returns>
        public static PointF[] FitEllipse(RectangleF outerRect, int insertPointsOneQuadrant)
        {
            // Zero is allowed and yields just the four vertices; a negative count would otherwise
            // fail at the array allocation below.
            if (insertPointsOneQuadrant < 0)
            {
                throw new ArgumentException("insertPointsOneQuadrant can not be less than 0.", "insertPointsOneQuadrant");
            }

            List<PointF> arrResult = new List<PointF>();
            float centerX = ((outerRect.Left + outerRect.Right) / 2);
            float centerY = ((outerRect.Top + outerRect.Bottom) / 2);
            float a = outerRect.Width / 2;
            float b = outerRect.Height / 2;
            PointF right = new PointF(outerRect.Right, centerY);
            PointF left = new PointF(outerRect.Left, centerY);
            PointF bottom = new PointF(centerX, outerRect.Bottom);
            PointF top = new PointF(centerX, outerRect.Top);
            // Holds the quadrant lying between the right and bottom vertices, ordered from the
            // right vertex toward the bottom one; the other quadrants are mirrored from it.
            PointF[] midpointsOnQuadrant = new PointF[insertPointsOneQuadrant];

            if (insertPointsOneQuadrant > 0)
            {
                if (a >= b)
                {
                    for (int i = 0; i < insertPointsOneQuadrant; i++)
                    {
                        // Spacing along X is quadratic: with three points the offsets from the
                        // right edge are a/16, 4a/16 and 9a/16, so points gather near the end of
                        // the longer axis, where the curve bends most.
                        midpointsOnQuadrant[i] = new PointF(outerRect.Right - (float)(a * Math.Pow((i + 1) / (double)(insertPointsOneQuadrant + 1), 2)), centerY);
                    }

                    if (a > 0)
                    {
                        for (int i = 0; i < insertPointsOneQuadrant; i++)
                        {
                            // Solves the ellipse equation for y on the half below the center; for
                            // a=4, b=2 and one point, x-centerX is 3 and y is centerY +
                            // 2*sqrt(7/16), about centerY + 1.32.
                            midpointsOnQuadrant[i].Y = (float)(centerY + b * Math.Sqrt(1 - Math.Pow((midpointsOnQuadrant[i].X - centerX) / a, 2)));
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < insertPointsOneQuadrant; i++)
                    {
                        // When the rectangle is taller than wide, spacing is measured along Y from
                        // the bottom vertex, and indices are filled in reverse so index 0 still
                        // lies nearest the right vertex.
                        midpointsOnQuadrant[insertPointsOneQuadrant - i - 1] = new PointF(centerX, outerRect.Bottom - (float)(b * Math.Pow((i + 1) / (double)(insertPointsOneQuadrant + 1), 2)));
                    }

                    // Skipping this when b is zero avoids dividing by zero; the points then keep X
                    // equal to centerX.
                    if (b > 0)
                    {
                        for (int i = 0; i < insertPointsOneQuadrant; i++)
                        {
                            midpointsOnQuadrant[i].X = (float)(centerX + a * Math.Sqrt(1 - Math.Pow((midpointsOnQuadrant[i].Y - centerY) / b, 2)));
                        }
                    }
                }

                arrResult.Add(right);
                for (int i = 0; i < insertPointsOneQuadrant; i++)
                {
                    arrResult.Add(midpointsOnQuadrant[i]);
                }

                arrResult.Add(bottom);
                // Reflecting across the vertical center line gives the lower-left quadrant; the
                // reversed loop keeps the outline running from bottom toward left.
                for (int i = insertPointsOneQuadrant - 1; i >= 0; i--)
                {
                    arrResult.Add(new PointF(2 * centerX - midpointsOnQuadrant[i].X, midpointsOnQuadrant[i].Y));
                }

                // Point reflection through the center gives the upper-left quadrant, and the
                // forward loop runs from the left vertex toward the top one.
                arrResult.Add(left);
                for (int i = 0; i < insertPointsOneQuadrant; i++)
                {
                    arrResult.Add(new PointF(2 * centerX - midpointsOnQuadrant[i].X, 2 * centerY - midpointsOnQuadrant[i].Y));
                }

                arrResult.Add(top);
                // Reflecting across the horizontal center line gives the upper-right quadrant, run
                // backwards from top toward the right vertex, which is not repeated at the end.
                for (int i = insertPointsOneQuadrant - 1; i >= 0; i--)
                {
                    arrResult.Add(new PointF(midpointsOnQuadrant[i].X, 2 * centerY - midpointsOnQuadrant[i].Y));
                }
            }
            else
            {
                arrResult.Add(right);
                arrResult.Add(bottom);
                arrResult.Add(left);
                arrResult.Add(top);
            }
            return arrResult.ToArray();
        }

        /// <summary>
        /// 获取多边形拟合点集。
        /// </summary>
        /// <param name="points">顶点。</param>
        /// <param name="metaLen">元长度，按此长度分割每条边。</param>
        /// <returns></returns>
        public static IList<PointF> FitPolygon(IList<PointF> points, double metaLen)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            IList<PointF> fittedPoints = new List<PointF>();

            // A nonpositive metaLen or fewer than three vertices yields an empty list, not the
            // original vertices.
            if (metaLen <= 0)
            {
                return fittedPoints;
            }
            if (points.Count < 3)
            {
                return fittedPoints;
            }

            PointF p1 = PointF.Empty;
            PointF p2 = PointF.Empty;
            double distance;
            int count = points.Count;
            int countMetaOnLine = 0;
            double ratio;
            double offsetX, offsetY;
            double midX, midY;
            bool isXGreat = false;
            bool isYGreat = false;

            for (int i = 0; i <= count - 1; i++)
            {
                p1 = points[i];
                // The last vertex pairs with the first, so the closing edge is subdivided too,
                // while the first vertex is not appended again.
                p2 = (i == count - 1) ? points[0] : points[i + 1];
                fittedPoints.Add(p1);

                distance = GetDistance(p1, p2);
                if (FloatCompare.Compare(distance, metaLen, 0.01) >= 0)
                {
                    // floor(distance/metaLen) inner points split the edge into that many plus one
                    // equal parts, each no longer than metaLen: an edge of 10 with metaLen 3 gets
                    // points at 2.5, 5 and 7.5.
                    countMetaOnLine = (int)Math.Floor(distance / metaLen);

                    offsetX = Math.Abs(p1.X - p2.X);
                    offsetY = Math.Abs(p1.Y - p2.Y);
                    // Absolute offsets combined with these direction flags amount to linear
                    // interpolation from p1 toward p2.
                    isXGreat = (p1.X < p2.X);
                    isYGreat = (p1.Y < p2.Y);

                    for (int j = 1; j <= countMetaOnLine; j++)
                    {
                        ratio = j / (countMetaOnLine + 1.0);
                        midX = (isXGreat) ? p1.X + offsetX * ratio : p1.X - offsetX * ratio;
                        midY = (isYGreat) ? p1.Y + offsetY * ratio : p1.Y - offsetY * ratio;
                        fittedPoints.Add(new PointF((float)midX, (float)midY));
                    }
                }

            }

            return fittedPoints;
        }
    }
}
