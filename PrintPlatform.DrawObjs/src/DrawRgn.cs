/*
 * Rectangular region object built on DrawObject, adding a background color and a border-print
 * flag. All geometry comes from the Rectangle property: GetHandle places eight handles on its
 * corners and edge midpoints, MoveHandleTo rebuilds it from the dragged edges, and Move shifts it.
 * HitTest checks handles before the body.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

using PrintPlatform.Common;

namespace PrintPlatform.DrawObjs
{
    public class DrawRgn : DrawObject
    {
        bool isPrintBorderLine;
        Color backColor;

        /// <summary>
        /// Runs the base defaults first, then defaults the region to no printed border and a
        /// transparent background.
        /// </summary>
        protected void Initialize()
        {
            base.Initialize();
            isPrintBorderLine = false;
            backColor = Color.Transparent;
        }

        public DrawRgn()
        {
        }


        public bool IsPrintBorderLine
        {
            set { isPrintBorderLine = value; }
            get { return isPrintBorderLine; }
        }

        [CustomDescription("IDS_PROPERTY_BACK_COLOR")]
        [CustomDisplayName("IDS_PROPERTY_BACK_COLOR")]
        [CustomCategory("IDS_PRINT_PROPERTY_ADVANCE")]
        public Color BackColor
        {
            set { backColor = value; }
            get { return backColor; }
        }

        protected Rectangle rectangle;

        [Browsable(false)]
        public virtual Rectangle Rectangle
        {
            set { rectangle = value; }
            get { return rectangle; }
        }

        /// <summary>
        /// Fetched once per instance from HandlePositionHelper; every read returns this same array.
        /// </summary>
        readonly HandlePosition[] handlePositons = HandlePositionHelper.GetSupportHandlePosition();

        [Browsable(false)]
        public override HandlePosition[] HandlePositions
        {
            get
            {
                return (handlePositons);
            }
        }

        /// <summary>
        /// Copies the region fields first, then lets the base overload copy the shared fields.
        /// </summary>
        protected void FillDrawObjectFields(DrawRgn drawObject, bool isSameUniqueID)
        {
            drawObject.isPrintBorderLine = isPrintBorderLine;
            drawObject.backColor = this.backColor;
            base.FillDrawObjectFields(drawObject, isSameUniqueID);

        }

        /// <summary>
        /// This overload of FillDrawObjectFields is chosen because cloneObject is typed as DrawRgn,
        /// so the region fields get assigned a second time there.
        /// </summary>
        public override DrawObject Clone(bool isSameUniqueID)
        {
            DrawRgn cloneObject = new DrawRgn();
            cloneObject.isPrintBorderLine = isPrintBorderLine;
            cloneObject.backColor=this.backColor;
            FillDrawObjectFields(cloneObject, isSameUniqueID);            
            return cloneObject;
        }


        /// <summary>
        /// Reads the field rather than the virtual Rectangle property.
        /// </summary>
        public override Point GetLocation()
        {
            return new Point(this.rectangle.X, this.rectangle.Y);
        }

        /// <summary>
        /// Region settings are copied only when the source is also a DrawRgn. The shared settings
        /// are copied for any source.
        /// </summary>
        public override void CopyAttribute(DrawObject dro)
        {
            DrawRgn drgn = dro as DrawRgn;
            if (drgn != null)
            {
                this.IsPrintBorderLine = drgn.IsPrintBorderLine;
                this.BackColor = drgn.BackColor;
            }
            base.CopyAttribute(dro);
        }

        public override void Write(string docName)
        {
        }

        /// <summary>
        /// Centres use integer division, so X = 10 with Width = 5 gives xCenter = 12. A position
        /// outside the eight cases falls back to the top-left corner.
        /// </summary>
        public override Point GetHandle(HandlePosition handlePos)
        {
            int x, y, xCenter, yCenter;

            xCenter = Rectangle.X + Rectangle.Width / 2;
            yCenter = Rectangle.Y + Rectangle.Height / 2;
            x = Rectangle.X; y = Rectangle.Y;

            switch (handlePos)
            {
                case HandlePosition.LeftTop:
                    x = Rectangle.X;
                    y = Rectangle.Y;
                    break;
                case HandlePosition.TopCenter:
                    x = xCenter;
                    y = Rectangle.Y;
                    break;
                case HandlePosition.RightTop:
                    x = Rectangle.Right;
                    y = Rectangle.Y;
                    break;
                case HandlePosition.RightCenter:
                    x = Rectangle.Right;
                    y = yCenter;
                    break;
                case HandlePosition.RightBottom:
                    x = Rectangle.Right;
                    y = Rectangle.Bottom;
                    break;
                case HandlePosition.BottomCenter:
                    x = xCenter;
                    y = Rectangle.Bottom;
                    break;
                case HandlePosition.LeftBottom:
                    x = Rectangle.X;
                    y = Rectangle.Bottom;
                    break;
                case HandlePosition.LeftCenter:
                    x = Rectangle.X;
                    y = yCenter;
                    break;
            }

            return new Point(x, y);

        }

        /// <summary>
        /// Corner handles map to diagonal resize cursors and edge midpoints to vertical or
        /// horizontal ones. Anything else gets the default cursor.
        /// </summary>
        public override Cursor GetHandleCursor(HandlePosition handlePos)
        {
            switch (handlePos)
            {
                case HandlePosition.LeftTop:
                case HandlePosition.RightBottom:
                    return Cursors.SizeNWSE;
                case HandlePosition.TopCenter:
                case HandlePosition.BottomCenter:
                    return Cursors.SizeNS;
                case HandlePosition.RightTop:
                case HandlePosition.LeftBottom:
                    return Cursors.SizeNESW;
                case HandlePosition.RightCenter:
                case HandlePosition.LeftCenter:
                    return Cursors.SizeWE;
                default:
                    return Cursors.Default;
            }
        }

        /// <summary>
        /// Only the edges tied to the dragged handle change. Dragging past the opposite edge gives
        /// a negative size: (10, 10, 20, 20) with RightBottom moved to (5, 40) becomes (10, 10, -5,
        /// 30), which Normalize later rebuilds from its edges.
        /// </summary>
        public override void MoveHandleTo(Point point, HandlePosition handlePos)
        {
            int left, top, right, bottom;

            left = Rectangle.Left;
            top = Rectangle.Top;
            right = Rectangle.Right;
            bottom = Rectangle.Bottom;
            {
                switch (handlePos)
                {
                    case HandlePosition.LeftTop:
                        left = point.X;
                        top = point.Y;
                        break;
                    case HandlePosition.TopCenter:
                        top = point.Y;
                        break;
                    case HandlePosition.RightTop:
                        right = point.X;
                        top = point.Y;
                        break;
                    case HandlePosition.RightCenter:
                        right = point.X;
                        break;
                    case HandlePosition.RightBottom:
                        right = point.X;
                        bottom = point.Y;
                        break;
                    case HandlePosition.BottomCenter:
                        bottom = point.Y;
                        break;
                    case HandlePosition.LeftBottom:
                        left = point.X;
                        bottom = point.Y;
                        break;
                    case HandlePosition.LeftCenter:
                        left = point.X;
                        break;
                }
               
                Rectangle = new Rectangle(left, top, right - left, bottom - top);
            }
        }

        /// <summary>
        /// Handles are tested only while the region is selected, and before the body, so a point on
        /// a handle returns that handle's enum value. Inside the rectangle returns 0, and a miss
        /// returns -1. The point must be in Rectangle's units.
        /// </summary>
        public override int HitTest(Point point)
        {
            if (IsSelected)
            {
                foreach (HandlePosition handlePos in this.HandlePositions)
                {
                    if (this.GetHandlePhRectangle(handlePos).Contains(point))
                        return (int)handlePos;
                }
            }

            if (PointInObject(point))
                return 0;

            return -1;
        }

        protected override bool PointInObject(Point point)
        {
            return Rectangle.Contains(point);
        }

        /// <summary>
        /// The parameter shadows the field. This tests whether the given area wholly encloses the
        /// region, not the reverse.
        /// </summary>
        public override bool Contains(Rectangle rectangle)
        {
            return rectangle.Contains(this.Rectangle);
        }

        /// <summary>
        /// Keeps the size and shifts the position, assigning through the virtual property.
        /// </summary>
        public override void Move(int deltaX, int deltaY)
        {
            Rectangle = new Rectangle(Rectangle.X + deltaX, Rectangle.Y + deltaY,
              Rectangle.Width, Rectangle.Height);
        }

        /// <summary>
        /// Derives the right and bottom edges from position and size, and replaces the rectangle
        /// with what DrawTextRect.NormalizedRectNoChangeUnit returns for those edges.
        /// </summary>
        public override void Normalize()
        {
            int left, top, right, bottom;

            left = Rectangle.X;
            top = Rectangle.Y;
            right = left + Rectangle.Width;
            bottom = top + Rectangle.Height;           
            this.Rectangle = DrawTextRect.NormalizedRectNoChangeUnit(left, top, right, bottom);
        }
    }
}
