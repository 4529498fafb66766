using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Provides some geometric functions.
    /// </summary>
    public static class GeometricHelper
    {
        /// <summary>
        /// Calculates the polygon centric point.
        /// </summary>
        /// <param name="points">The points which belong to a closed polygon.</param>
        /// <returns>Centric point of the closed polygon which described by points.</returns>
        /// <remarks>
        /// The <a href="http://en.wikipedia.org/wiki/Centroid"> wikipedia page</a> shows the formulas
        /// to calculate the centroid.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#", Justification = "AS points are nullable, so points is checked")]
        public static Point CalculatePolygonCentricPoint(Point[] points)
        {
            Point centralPoint = Point.Empty;
            if (points == null || points.Length == 0)
            {
                return centralPoint;
            }

            // Shoelace sum of twice the signed area, in integer arithmetic. It is positive for
            // counter-clockwise order with Y up, which appears clockwise on screen, where Y grows
            // downward.
            int area = 0;
            int pointCount = points.Length;
            for (int index = 0; index < pointCount; index++)
            {
                // The last vertex is paired with the first to close the polygon. A repeated
                // closing point adds a zero term, so either form of input works.
                if ((index + 1) < pointCount)
                {
                    area += points[index].X * points[index + 1].Y - points[index + 1].X * points[index].Y;
                }
                else if ((index + 1) == pointCount)
                {
                    area += points[index].X * points[0].Y - points[0].X * points[index].Y;
                }
            }
            // Integer division truncates. For example, the square (0,0),(2,0),(2,2),(0,2) sums to
            // 8, giving an area of 4.
            area = area / 2;

            long centroidX = 0;
            long centroidY = 0;

            for (int index = 0; index < pointCount; index++)
            {
                if ((index + 1) < pointCount)
                {
                    centroidX += (long)(points[index].X + points[index + 1].X) * ((long)points[index].X * points[index + 1].Y - (long)points[index + 1].X * points[index].Y);
                    centroidY += (long)(points[index].Y + points[index + 1].Y) * ((long)points[index].X * points[index + 1].Y - (long)points[index + 1].X * points[index].Y);
                }
                else if ((index + 1) == pointCount)
                {
                    centroidX += (long)(points[index].X + points[0].X) * ((long)points[index].X * points[0].Y - (long)points[0].X * points[index].Y);
                    centroidY += (long)(points[index].Y + points[0].Y) * ((long)points[index].X * points[0].Y - (long)points[0].X * points[index].Y);
                }
            }

            // A zero area (collinear points, or a sum truncated to zero) falls back to the vertex
            // average. For the square above, 24 / (6 * 4) gives (1,1).
            if (area != 0)
            {
                centralPoint.X = (int)(centroidX / (6L * area));
                centralPoint.Y = (int)(centroidY / (6L * area));
            }
            else
            {
                centralPoint = CalculatePolygonGravitationalPoint(points);
            }
            return centralPoint;
        }

        /// <summary>
        /// Calculates the polygon gravitational point.
        /// </summary>
        /// <param name="points">The points which belong to a closed polygon.</param>
        /// <returns>Gravitational point of the closed polygon which described by points.</returns>
        public static Point CalculatePolygonGravitationalPoint(Point[] points)
        {
            // This is the mean of the vertices, not the area centroid, and it truncates; for
            // example, (0,0),(3,0),(0,3) gives (1,1).
            Point gravitationalPoint = Point.Empty;
            if (points == null || points.Length == 0)
            {
                return gravitationalPoint;
            }

            foreach (Point p in points)
            {
                gravitationalPoint.X += p.X;
                gravitationalPoint.Y += p.Y;
            }
            gravitationalPoint.X /= points.Length;
            gravitationalPoint.Y /= points.Length;
            return gravitationalPoint;
        }

        /// <summary>
        /// Calculates the two points distance.
        /// <para>This method uses <see cref="Math.Sqrt"/> to calculate the distance.</para>
        /// </summary>
        /// <param name="pt1">The PT1.</param>
        /// <param name="pt2">The PT2.</param>
        /// <returns></returns>
        public static double CalculateTwoPointsDistance(Point pt1, Point pt2)
        {
            // The squares are computed in integers before Sqrt; for example, (0,0) to (3,4) gives
            // 5.
            return Math.Sqrt((pt1.X - pt2.X) * (pt1.X - pt2.X) + (pt1.Y - pt2.Y) * (pt1.Y - pt2.Y));
        }

        /// <summary>
        /// Calculates the translation vector from the old point to the new point.
        /// </summary>
        /// <param name="oldPoint">The old point.</param>
        /// <param name="newPoint">The new point.</param>
        /// <returns>A <see cref="Point"/> as the translation vector which created by subtracting oldPoint from newPoint.</returns>
        public static Point CalculateTranslationVector(Point oldPoint, Point newPoint)
        {
            return new Point(newPoint.X - oldPoint.X, newPoint.Y - oldPoint.Y);
        }
    }
}
