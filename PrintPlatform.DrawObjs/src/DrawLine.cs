/*
 * A straight-line drawing object whose two endpoints, in millimetres, drive everything it does:
 * on-screen drawing, printing, hit testing, handle dragging and moving. Draw converts each whole
 * point with UnitChange.MmToPixPoint. Print converts each coordinate on its own with
 * MmToPrintPixel at the printer Graphics' DPI. LeftX through Height use Min and Max of the two
 * points, so a line drawn right-to-left or upward still reports non-negative extents.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PrintPlatform.Common;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 直线：起点和终点以毫米为单位，线色、线宽、线型取边框属性
    /// </summary>
    public class DrawLine : DrawObject
    {
        private Point startPoint;
        private Point endPoint;

        /// <summary>
        /// The default line runs from (0,0) to (1,0), a one-unit horizontal segment.
        /// </summary>
        public DrawLine()
            : this(0, 0, 1, 0)
        {
        }

        public DrawLine(int x1, int y1, int x2, int y2)
        {
            startPoint = new Point(x1, y1);
            endPoint = new Point(x2, y2);
            Initialize();
        }

        public Point StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        public Point EndPoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        public override HandlePosition[] HandlePositions
        {
            // LeftTop stands for the start point and RightBottom for the end point, whichever end
            // is actually upper-left; GetHandle and MoveHandleTo use the same mapping. Each call
            // builds a new array.
            get { return new HandlePosition[] { HandlePosition.LeftTop, HandlePosition.RightBottom }; }
        }

        public override DrawObject Clone(bool isSameUniqueID)
        {
            // Endpoints go through the constructor, and FillDrawObjectFields copies the shared
            // DrawObject fields, honouring isSameUniqueID.
            DrawLine line = new DrawLine(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y);
            FillDrawObjectFields(line, isSameUniqueID);
            return line;
        }

        public override Point GetLocation()
        {
            // The location is the start point, not the top-left of the bounds, so it can lie right
            // of or below the end point.
            return startPoint;
        }

        public override void Draw(Graphics g)
        {
            using (Pen pen = new Pen(BorderLineColor, BorderLineWidth))
            {
                pen.DashStyle = BorderLineStyle;
                g.DrawLine(pen, UnitChange.MmToPixPoint(startPoint), UnitChange.MmToPixPoint(endPoint));
            }
        }

        public override void Print(Graphics g)
        {
            if (!IsPrint)
            {
                return;
            }
            // The DPI is rounded to an integer before the millimetre conversion.
            int dpiX = Convert.ToInt32(g.DpiX);
            int dpiY = Convert.ToInt32(g.DpiY);
            using (Pen pen = new Pen(BorderLineColor, BorderLineWidth))
            {
                pen.DashStyle = BorderLineStyle;
                g.DrawLine(pen,
                    UnitChange.MmToPrintPixel(dpiX, startPoint.X), UnitChange.MmToPrintPixel(dpiY, startPoint.Y),
                    UnitChange.MmToPrintPixel(dpiX, endPoint.X), UnitChange.MmToPrintPixel(dpiY, endPoint.Y));
            }
        }

        public override Point GetHandle(HandlePosition handlePos)
        {
            // Any handle other than RightBottom, including unexpected values, maps to the start
            // point.
            return handlePos == HandlePosition.RightBottom ? endPoint : startPoint;
        }

        public override Cursor GetHandleCursor(HandlePosition pos)
        {
            // Both handles use the same cursor, since either end can be dragged in any direction.
            return Cursors.SizeAll;
        }

        public override void MoveHandleTo(Point point, HandlePosition handlePos)
        {
            if (handlePos == HandlePosition.RightBottom)
            {
                endPoint = point;
            }
            else
            {
                startPoint = point;
            }
        }

        public override int HitTest(Point point)
        {
            // Handles are tested only while selected, and the hit handle is returned as its enum
            // value cast to int; otherwise 0 means the line itself was hit and -1 means a miss.
            if (IsSelected)
            {
                foreach (HandlePosition handlePos in HandlePositions)
                {
                    if (GetHandlePhRectangle(handlePos).Contains(point))
                    {
                        return (int)handlePos;
                    }
                }
            }
            return PointInObject(point) ? 0 : -1;
        }

        /// <summary>
        /// 点在线段两侧1毫米以内即算命中
        /// </summary>
        protected override bool PointInObject(Point point)
        {
            // The segment is widened by a 2-unit pen and tested with IsOutlineVisible, so a point
            // up to about one unit from the line on either side counts as a hit.
            using (GraphicsPath path = new GraphicsPath())
            using (Pen pen = new Pen(Color.Black, 2))
            {
                path.AddLine(startPoint, endPoint);
                return path.IsOutlineVisible(point, pen);
            }
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            // Bounds come from GetBounds, which gives a horizontal or vertical line a thickness of
            // 1 so it can still intersect.
            return GetBounds().IntersectsWith(rectangle);
        }

        public override bool Contains(Rectangle rectangle)
        {
            // Both endpoints must be inside; System.Drawing's Rectangle.Contains excludes the
            // right and bottom edges, so an endpoint lying exactly on them does not count.
            return rectangle.Contains(startPoint) && rectangle.Contains(endPoint);
        }

        public override void Move(int deltaX, int deltaY)
        {
            // Point is a struct, and Offset on the fields changes the stored points in place.
            startPoint.Offset(deltaX, deltaY);
            endPoint.Offset(deltaX, deltaY);
        }

        public override int LeftX()
        {
            return Math.Min(startPoint.X, endPoint.X);
        }

        public override int RightX()
        {
            return Math.Max(startPoint.X, endPoint.X);
        }

        public override int TopY()
        {
            return Math.Min(startPoint.Y, endPoint.Y);
        }

        public override int BottomY()
        {
            return Math.Max(startPoint.Y, endPoint.Y);
        }

        public override int Width()
        {
            return RightX() - LeftX();
        }

        public override int Height()
        {
            return BottomY() - TopY();
        }

        private Rectangle GetBounds()
        {
            // Example: (0,5)-(10,5) has Width 10 and Height 0, giving Rectangle(0,5,10,1).
            return new Rectangle(LeftX(), TopY(), Math.Max(Width(), 1), Math.Max(Height(), 1));
        }
    }
}
