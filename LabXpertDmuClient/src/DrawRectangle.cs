/*
 * Base shape for the drawing surface: holds one Rectangle, paints it as a rounded rectangle of
 * radius 10 built by DrawHelper.RoundRectangle, and answers hit tests, intersection and
 * bounding-box queries from that stored rectangle. The static GetNormalizedRectangle overloads
 * turn any two corners into a rectangle of non-negative size, which Draw applies before painting
 * and Normalize writes back into the stored value. DrawEllipse reuses the stored rectangle and
 * every member here except Draw and Clone.
 */
using System; 
using System.Windows.Forms; 
using System.Drawing; 
using System.Drawing.Drawing2D;
using Quavito.Hematology.ClientCommonTypes;
using System.Diagnostics.CodeAnalysis;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{ 
	public class DrawRectangle : DrawObject 
	{
        private const int roundRadius = 10;
		private Rectangle rectangle = new Rectangle(); 

        protected Rectangle Rectangle
        {
            get
            {
                return rectangle;
            }
            set
            {
                rectangle = value;
            }
        }

        public DrawRectangle()
            : this(0, 0, 1, 1)
        {
        } 

		public DrawRectangle(int x, int y, int width, int height) 
		{
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height = height;
        } 

		/// <summary>
		/// Swaps coordinates so the result always runs from the smaller to the larger value:
		/// corners (10,20) and (4,5) give Rectangle(4,5,6,15).
		/// </summary>
		public static Rectangle GetNormalizedRectangle(int x1, int y1, int x2, int y2) 
		{ 
			if (x2 < x1) 
			{ 
				int tmp = x2; 
				x2 = x1; 
				x1 = tmp; 
			} 

			if (y2 < y1) 
			{ 
				int tmp = y2; 
				y2 = y1; 
				y1 = tmp; 
			} 

			return new Rectangle(x1, y1, x2 - x1, y2 - y1); 
		} 

		public static Rectangle GetNormalizedRectangle(Point p1, Point p2) 
		{ 
			return GetNormalizedRectangle(p1.X, p1.Y, p2.X, p2.Y); 
		} 

		public static Rectangle GetNormalizedRectangle(Rectangle r) 
		{ 
			// A rectangle at (10,10) with width -6 and height 4 becomes corners (10,10) and
			// (4,14), so the result is Rectangle(4,10,6,4).
			return GetNormalizedRectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height); 
		} 

		public override DrawObject Clone() 
		{ 
			DrawRectangle tmp = new DrawRectangle(); 
			// Copies the rectangle through the private field, then passes the copy to
			// FillDrawObjectFields.
			tmp.rectangle = rectangle; 
			this.FillDrawObjectFields(tmp); 
			return tmp; 
		} 

		public override void Draw(Graphics g) 
		{
            Color fillColor = this.Focused ? this.FocusedFillColor : this.FillColor;
            Color borderColor = this.Focused ? this.FocusedBorderColor : this.BorderColor;
            Color textColor = this.Focused ? this.FocusedTextColor : this.TextColor;
            int borderWidth = this.Focused ? this.FocusedBorderWidth : this.BorderWidth;

            using (SolidBrush brush = new SolidBrush(fillColor))
            {
                Rectangle r = GetNormalizedRectangle(rectangle);

                // One path serves both the fill and, after the text, the outline, so border and
                // fill follow the same rounded shape.
                using (GraphicsPath path = DrawHelper.RoundRectangle(r, roundRadius, Corners.All))
                {
                    g.FillPath(brush, path);

                    if (!string.IsNullOrEmpty(this.Text))
                    {
                        GraphicsContainer graphContainer = g.BeginContainer();

                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                        using (StringFormat format = new StringFormat())
                        {
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;

                            brush.Color = textColor;

                            // Rectangle is a value type, so widening this copy by 2 pixels on each
                            // side changes only the text layout box, not the path already built.
                            r.Inflate(2, 0);
                            g.DrawString(Text, Font, brush, r, format);
                        }

                        g.EndContainer(graphContainer);
                    }

                    using (Pen pen = new Pen(borderColor, (float)borderWidth))
                    {
                        g.DrawPath(pen, path);
                    }

                }
            }
        }

        /// <summary>
        /// 设置矩形范围
        /// </summary>
		public void SetRectangle(int x, int y, int width, int height)
        {
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height = height;
        }

        /// <summary>
        /// 搜索鼠标单击点
        /// </summary>
		public override int HitTest(Point point) 
		{ 
			// Returns 0 for a hit and -1 otherwise; DrawArea treats only 0 as a hit.
			return this.PointInObject(point) ? 0 : -1; 
		} 

        /// <summary>
        /// 判断点是否在矩形范围内
        /// </summary>
        protected override bool PointInObject(Point point) 
        { 
            return rectangle.Contains(point); 
        }

        /// <summary>
        /// 相交
        /// </summary>
		public override bool IntersectsWith(Rectangle rect) 
		{ 
			return Rectangle.IntersectsWith(rect); 
		} 

        /// <summary>
        /// 绘图对象的范围大小
        /// </summary>
		public override Rectangle GetBoundingBox() 
		{ 
			return rectangle; 
		} 

        /// <summary>
        /// 修正矩形范围
        /// </summary>
		public override void Normalize() 
		{ 
			rectangle = DrawRectangle.GetNormalizedRectangle(rectangle); 
		} 
	} 
}
