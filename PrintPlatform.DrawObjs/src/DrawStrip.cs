/*
 * Draws a three-segment gauge: the area is split into three equal boxes with a gap between them,
 * and a vertical colour bar sits in the box that matches ParamValue's band (below 33, 33 to 66,
 * above 66). Within that box, the bar's position is proportional to the value inside its band. The
 * stored rectangle, gap and bar width are in millimetres. Draw converts them to screen pixels
 * through UnitChange, while Print converts them to printer pixels from the Graphics DPI. Both
 * paths share GetOffSize for the bar position, and Print needs SetData to have run first.
 */
using System.Globalization;
using PrintPlatform.Common;


namespace PrintPlatform.DrawObjs
{
    using System;
    using System.Drawing;

    public class DrawStrip : DrawRgn
    {
        #region 变量定义
        
        #region 常量定义
        
        /// <summary>
        /// Upper clamp for ParamValue; the setter forces every assigned value into 0..99.
        /// </summary>
        private const int VALUE_LIMIT = 99;
        /// <summary>
        /// Values below this use the first box and LowValueColor.
        /// </summary>
        private const int LOW_LIMIT = 33;
        /// <summary>
        /// Values from LOW_LIMIT up to this one, inclusive, use the second box and NormalColor;
        /// anything higher uses the third box and HighValueColor.
        /// </summary>
        private const int HIG_LIMIT = 66;

        #endregion
        
        /// <summary>
        /// Held in millimetres and converted to pixels on each draw or print, so it is the gap
        /// between boxes in both outputs.
        /// </summary>
        private int rectDis = 1;      /// 两个矩形之间的距离
        /// <summary>
        /// Width of the coloured bar in millimetres; it is converted like rectDis before GetOffSize
        /// positions the bar.
        /// </summary>
        private int paraRectWidth = 3;
        /// <summary>
        /// Recomputed as two thirds of the pixel gap on every Draw and Print, then subtracted from
        /// each box width so that three boxes plus two gaps fill about the whole width.
        /// </summary>
        private int rectShrink;                    // 缩小时的实际像素
        private Color normalColor;                 /// 正常值颜色
        private Color lowValueColor;               /// 低值颜色
        private Color highValueColor;              /// 高值颜色
        /// <summary>
        /// Kept within 0..99 by the ParamValue setter; starts at 0 until a value is assigned.
        /// </summary>
        private int paramValue;                    /// 参数值
        #endregion

        #region 公共属性
        public int RectDis
        {
            get { return rectDis; }
            set { rectDis = value; }
        }

        public int ParaRectWidth
        {
            get { return paraRectWidth; }
            set { paraRectWidth = value; }
        }

        public Color NormalColor
        {
            get { return normalColor; }
            set { normalColor = value; }
        }
        public Color LowValueColor
        {
            get { return lowValueColor; }
            set { lowValueColor = value; }
        }
        public Color HighValueColor
        {
            get { return highValueColor; }
            set { highValueColor = value; }
        }
        public int ParamValue
        {
            get { return paramValue; }
            // Clamps rather than rejects: 150 is stored as 99 and -1 as 0, so SetData's -1 marker
            // ends up as 0 here.
            set 
            {
                paramValue = value;
                if (paramValue > VALUE_LIMIT)
                {
                    paramValue = VALUE_LIMIT;
                }
                if (paramValue < 0)
                {
                    paramValue = 0;
                }
            }
            
        }

        public Point ScrPoint
        {
            get
            {
                return new Point(rectangle.X, rectangle.Y);
            }
            set
            {
                rectangle.X = value.X;
                rectangle.Y = value.Y;
            }
        }

        /// <summary>
        /// Convert.ToUInt32 throws OverflowException when the stored width is negative, and the
        /// setter throws for values above int.MaxValue.
        /// </summary>
        public uint RectWidth
        {
            get
            {
                return Convert.ToUInt32(rectangle.Width);
            }
            set
            {
                rectangle.Width = Convert.ToInt32(value);
            }
        }
        
        public uint RectHeight
        {
            get
            {
                return Convert.ToUInt32(rectangle.Height);
            }
            set
            {
                rectangle.Height = Convert.ToInt32(value);
            }
        }
        #endregion

        /// <summary>
        /// Delegates to the main constructor with a 1 by 1 rectangle at the origin.
        /// </summary>
        public DrawStrip() : this(0, 0, 1, 1)
        {
        }

        /// <summary>
        /// Initialize is called last, after the rectangle and the black, red and blue band colours
        /// are set.
        /// </summary>
        public DrawStrip(int x, int y, int width, int height)
        {
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height = height;

            normalColor = Color.Black;
            lowValueColor = Color.Red;
            highValueColor = Color.Blue;
            Initialize();
        }
        
        /// <summary>
        /// Box size comes from the normalized pixel rectangle, but the boxes start at ScrPoint
        /// converted to pixels, and the bar is measured from normalizedRect's left edge. Draw does
        /// not check IsPrint or HasSetData, so the bar shows the current ParamValue (0 before any
        /// data). Only ArgumentNullException is caught and logged; the finally block disposes the
        /// pen and brushes either way.
        /// </summary>
        public override void Draw(Graphics g)
        {
            Pen pen = new Pen(BorderLineColor, (float)BorderLineWidth);
            pen.DashStyle = BorderLineStyle;
            
            Brush brsUnworking = new SolidBrush(lowValueColor);
            Brush brsWorking = new SolidBrush(normalColor);
            
            Brush brsBlank = new SolidBrush((BackColor));

            try
            {
                
                // Converts the millimetre rectangle to pixels with positive width and height,
                // using DrawTextRect's helper.
                Rectangle normalizedRect = DrawTextRect.GetNormalizedRectangle(this.Rectangle);
                int distance = UnitChange.MmToPixX(rectDis);
                // Example: a 300-pixel area with a 6-pixel gap gives rectShrink 4 and box width
                // 300/3-4 = 96, and 3*96 + 2*6 = 300. With integer division the total can miss the
                // area width by a pixel or two, as with a 4-pixel gap: 3*98 + 8 = 302.
                rectShrink = distance * 2 / 3;
                int width = normalizedRect.Width / 3 - rectShrink;
                int height = normalizedRect.Height;

                // 绘制矩形 1
                Point scrPoint = UnitChange.MmToPixPoint(ScrPoint);
                // Each box is outlined and then filled with BackColor; each following box starts
                // one gap to the right of the previous box's Right edge.
                Rectangle newRect = new Rectangle(scrPoint, new Size(width, height));
                g.DrawRectangle(pen, newRect);
                g.FillRectangle(brsBlank, newRect);

                // 绘制矩形 2
                Point newScrPoint = new Point((newRect.Right + distance), scrPoint.Y);
                Rectangle newRect2 = new Rectangle(newScrPoint, new Size(width, height));
                g.DrawRectangle(pen, newRect2);
                g.FillRectangle(brsBlank, newRect2);
                // 绘制矩形 3
                Point newScrPoint3 = new Point((newRect2.Right + distance), scrPoint.Y);
                Rectangle newRect3 = new Rectangle(newScrPoint3, new Size(width, height));
                g.DrawRectangle(pen, newRect3);
                g.FillRectangle(brsBlank, newRect3);

                // 绘制参数色条
                int colorWidth = UnitChange.MmToPixX(paraRectWidth); 

                // The bar spans the full height. y1 is Bottom and y2 is Top, so the helper swaps
                // them to get a positive height. The NoConvert helper is used because these values
                // are already pixels.
                int offSize = GetOffSize(normalizedRect, width, colorWidth, distance);
                int x1 = normalizedRect.Left + offSize;
                int y1 = normalizedRect.Bottom;
                int x2 = x1 + colorWidth;
                int y2 = normalizedRect.Top;
                Rectangle paraColor =GetNormalizedRectangleNoConvert(x1, y1, x2, y2); 
               
                // The fill colour follows the same bands as GetOffSize: 33..66 normal, below 33
                // low, above 66 high.
                if ( paramValue >= LOW_LIMIT && paramValue <= HIG_LIMIT)
                {
                    g.FillRectangle(brsWorking, paraColor);
                }
                else if (paramValue <  LOW_LIMIT)
                {
                    brsUnworking = new SolidBrush(lowValueColor);
                    g.FillRectangle(brsUnworking, paraColor);
                }
                else
                {
                    brsUnworking = new SolidBrush(highValueColor);
                    g.FillRectangle(brsUnworking, paraColor);
                }
            }
            catch (ArgumentNullException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            finally
            {
                if (brsBlank != null)
                {
                    brsBlank.Dispose();
                    brsBlank = null;
                }
                if (brsUnworking != null)
                {
                    brsUnworking.Dispose();
                    brsUnworking = null;
                }
                if (brsWorking != null)
                {
                    brsWorking.Dispose();
                    brsWorking = null;
                }
                if (pen != null)
                {
                    pen.Dispose();
                    pen = null;
                }
            }
        }

        /// <summary>
        /// 计算 偏移大小
        /// </summary>
        /// <param name="rect">总矩形边界</param>
        /// <param name="rectWidth">普通矩形宽度</param>
        /// <param name="cursorWidth">参数框宽度</param>
        /// <param name="rectDisPix">矩形间距</param>
        private int GetOffSize(Rectangle rect, int rectWidth, int cursorWidth, int rectDisPix)
        {
            // Works in pixels. Each band covers 33 values and maps onto one box width: the
            // position within the band times rectWidth, plus the widths and gaps of the boxes to
            // its left. The result is clamped so the bar stays inside its own box, or inside the
            // whole area for the third band.
            int offSize = 0;
            double rate = 0;         
            if (ParamValue < LOW_LIMIT)
            {
                // Example: rectWidth 96 and cursorWidth 12. Value 20 gives 20/33 ≈ 0.606 and
                // offset 58. Value 30 gives 87, and since 87+12 ≥ 96 it is clamped to 84.
                rate = (double)paramValue / 33;
                offSize =Convert.ToInt32(rectWidth * rate) ;
                if ((offSize + cursorWidth) >= rectWidth)
                {
                    offSize = rectWidth - cursorWidth;
                }
                
            }
            else if (ParamValue >= LOW_LIMIT && ParamValue <= HIG_LIMIT)
            {

                // Example with a 6-pixel gap: value 50 gives (50-33)/33 ≈ 0.515, so the offset is
                // 96+6+49 = 151, inside the second box.
                rate =(double)(ParamValue - LOW_LIMIT) / 33;
                offSize = rectWidth + rectDisPix + Convert.ToInt32(rate *rectWidth);
                if ( (offSize + cursorWidth) >= rectWidth + rectDisPix + rectWidth)
                {
                    offSize = rectWidth + rectDisPix + rectWidth - cursorWidth;
                }

                // Pins value 33 to the left edge of the second box, after the clamp.
                if (LOW_LIMIT == ParamValue)
                {
                    offSize = rectWidth + rectDisPix;
                }
            }
            else
            {
                // Example: value 99 gives rate 1 and offset 2*(96+6)+96 = 300, which is clamped
                // against the whole area width to 300-12 = 288.
                rate = (double)(ParamValue - HIG_LIMIT) / 33;
                offSize = 2 * (rectWidth + rectDisPix) + Convert.ToInt32(rate * rectWidth);
                if ((offSize + cursorWidth) >= rect.Width)
                {
                    offSize = rect.Width - cursorWidth;
                }
                // Pins value 67 to the left edge of the third box instead of the small offset its
                // rate would give.
                if (67 == ParamValue)
                {
                    offSize = rectWidth + rectDisPix + rectWidth + rectDisPix;
                }
            }
            return offSize;
        }

        /// <summary>
        /// Prints the same layout as Draw, but only when IsPrint is true and data has been set, so
        /// a strip without bound data prints nothing. The rectangle is converted from millimetres
        /// to printer pixels with the Graphics' own DPI and is used as stored, without normalizing.
        /// </summary>
        public override void Print(Graphics g)
        {
            if (IsPrint && HasSetData())
            {
                Rectangle rectPrint;
                
                Rectangle rect = Rectangle;
                rectPrint = new Rectangle(rect.X, Rectangle.Y, Rectangle.Width, Rectangle.Height);

                int dpix = Convert.ToInt32(g.DpiX);
                int dpiy = Convert.ToInt32(g.DpiY);

                rectPrint.X = UnitChange.MmToPrintPixel(dpix, rectPrint.X);
                rectPrint.Y = UnitChange.MmToPrintPixel(dpiy, rectPrint.Y);
                rectPrint.Width = UnitChange.MmToPrintPixel(dpix, rectPrint.Width);
                rectPrint.Height = UnitChange.MmToPrintPixel(dpiy, rectPrint.Height);


                Pen pen = new Pen(BorderLineColor, (float)BorderLineWidth);
                pen.DashStyle = BorderLineStyle;
                
                Brush brsUnworking = new SolidBrush(lowValueColor);
                Brush brsWorking = new SolidBrush(normalColor);
            
                Brush brsBlank = new SolidBrush((BackColor));

                try
                {
                
                    // The gap and the bar width use the horizontal DPI, matching the horizontal
                    // layout.
                    int distance = UnitChange.MmToPrintPixel(dpix, rectDis);
                    rectShrink = distance * 2 / 3;
                    int width = rectPrint.Width / 3 - rectShrink;
                    int height = rectPrint.Height;

                    Point scrPoint = rectPrint.Location;
                    // 绘制矩形 1
                    
                    Rectangle newRect = new Rectangle(scrPoint, new Size(width, height));
                    g.DrawRectangle(pen, newRect);
                    g.FillRectangle(brsBlank, newRect);

                    // 绘制矩形 2
                    Point newScrPoint = new Point((newRect.Right + distance), scrPoint.Y);
                    Rectangle newRect2 = new Rectangle(newScrPoint, new Size(width, height));
                    g.DrawRectangle(pen, newRect2);
                    g.FillRectangle(brsBlank, newRect2);
                    // 绘制矩形 3
                    Point newScrPoint3 = new Point((newRect2.Right + distance), scrPoint.Y);
                    Rectangle newRect3 = new Rectangle(newScrPoint3, new Size(width, height));
                    g.DrawRectangle(pen, newRect3);
                    g.FillRectangle(brsBlank, newRect3);

                    // 绘制参数色条
                    int colorWidth = UnitChange.MmToPrintPixel(dpix, paraRectWidth);

                    // Passing rectPrint makes the third band's clamp use the printed area width.
                    int offSize = GetOffSize(rectPrint, width, colorWidth, distance);
                    int x1 = rectPrint.Left + offSize;
                    int y1 = rectPrint.Bottom;
                    int x2 = x1 + colorWidth;
                    int y2 = rectPrint.Top;
                    Rectangle paraColor = GetNormalizedRectangleNoConvert(x1, y1, x2, y2);

                   
                    if ( paramValue >= LOW_LIMIT && paramValue <= HIG_LIMIT)
                    {
                        g.FillRectangle(brsWorking, paraColor);
                    }
                    else if (paramValue <  LOW_LIMIT)
                    {
                        brsUnworking = new SolidBrush(lowValueColor);
                        g.FillRectangle(brsUnworking, paraColor);
                    }
                    else
                    {
                        brsUnworking = new SolidBrush(highValueColor);
                        g.FillRectangle(brsUnworking, paraColor);
                    }
                }
                catch (ArgumentNullException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                }
                finally
                {
                    if (brsBlank != null)
                    {
                        brsBlank.Dispose();
                        brsBlank = null;
                    }
                    if (brsUnworking != null)
                    {
                        brsUnworking.Dispose();
                        brsUnworking = null;
                    }
                    if (brsWorking != null)
                    {
                        brsWorking.Dispose();
                        brsWorking = null;
                    }
                    if (pen != null)
                    {
                        pen.Dispose();
                        pen = null;
                    }
                }
                
            }
        }

        public override DrawObject Clone(bool isSameUniqueID)
        {
            // Rectangle, ParamValue and the strip's colours and sizes are set here; the rest goes
            // through FillDrawObjectFields. Passing through the ParamValue setter re-applies the
            // 0..99 clamp.
            DrawStrip p = new DrawStrip();
            p.Rectangle = Rectangle;
            p.ParamValue = ParamValue;
            p.rectDis = rectDis;
            p.paraRectWidth = paraRectWidth;
            p.normalColor = normalColor;
            p.lowValueColor = lowValueColor;
            p.highValueColor = highValueColor;
            FillDrawObjectFields(p, isSameUniqueID);
            return p;
        }

        public override Point GetLocation()
        {
            return new Point(rectangle.X, rectangle.Y);
        }

        public override int LeftX()
        {
            return rectangle.X;
        }

        /// <summary>
        /// Computed from the stored rectangle without normalizing, so a negative width gives a
        /// right edge left of X.
        /// </summary>
        public override int RightX()
        {
            return rectangle.X + rectangle.Width;
        }

        public override int BottomY()
        {
            return rectangle.Y + rectangle.Height;
        }

        public override int TopY()
        {
            return rectangle.Y;
        }

        public override int Height()
        {
            return rectangle.Height;
        }

        public override int Width()
        {
            return rectangle.Width;
        }

        public override void SetHeight(int height)
        {
            rectangle.Height = height;
        }

        public override void SetWidth(int width)
        {
            rectangle.Width = width;
        }

        //向新建打印文件的业务逻辑中写数据
        public override void SetData(string value)
        {
            // Convert.ToInt32 returns 0 for a null string and throws on non-numeric text. On
            // failure the error is logged, hasSetData is cleared, and ParamValue and IsPrint keep
            // their old values. A value of -1 turns IsPrint off, and ParamValue is clamped to 0.
            // Any other number turns printing on.
            try
            {
                int param = Convert.ToInt32(value);
                ParamValue = param;

                hasSetData = true;

                if (-1 == param)
                {
                    IsPrint = false;
                }
                else
                {
                    IsPrint = true;
                }
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                hasSetData = false;
            }
        }

        public override bool HasSetData()
        {
            return hasSetData;
        }

        public override void ClearSetData()
        {
            // Resets only the flag; ParamValue and IsPrint keep the values from the last SetData.
            hasSetData = false;
        }
        
        public override bool IntersectsWith(Rectangle rectangle)
        {
            // The parameter hides the rectangle field, so this object's bounds come from the
            // Rectangle property, in stored units.
            return (Rectangle).IntersectsWith(rectangle);
        }

        public override void Dump()
        {
            // Traces the raw stored coordinates, formatted with the invariant culture, after the
            // base dump.
            base.Dump();
            System.Diagnostics.Trace.WriteLine("rectangle.X = " + rectangle.X.ToString(CultureInfo.InvariantCulture));
            System.Diagnostics.Trace.WriteLine("rectangle.Y = " + rectangle.Y.ToString(CultureInfo.InvariantCulture));
            System.Diagnostics.Trace.WriteLine("rectangle.Width = " + rectangle.Width.ToString(CultureInfo.InvariantCulture));
            System.Diagnostics.Trace.WriteLine("rectangle.Height = " + rectangle.Height.ToString(CultureInfo.InvariantCulture));
        }

        #region 坐标转换
        public static Rectangle GetNormalizedRectangleNoConvert(int x1, int y1, int x2, int y2)
        {
            // Swaps corners so x1 ≤ x2 and y1 ≤ y2, giving non-negative width and height with no
            // unit change. For example, (10, 50, 22, 5) becomes X 10, Y 5, width 12, height 45.
            if (x2 < x1)
            {
                int temp = x2;
                x2 = x1;
                x1 = temp;
            }

            if (y2 < y1)
            {
                int temp = y2;
                y2 = y1;
                y1 = temp;
            }

            return new Rectangle(x1,y1,x2-x1,y2-y1);
        }
        /// <summary>
        ///  文本显示区间转换
        /// </summary>
        /// <param name="x1">左</param>
        /// <param name="y1">顶</param>
        /// <param name="x2">右</param>
        /// <param name="y2">底</param>
        /// <returns>矩形区域</returns>
        public static Rectangle GetNormalizedRectangle(int x1, int y1, int x2, int y2)
        {
            // Same swap, then converts the origin and the size from millimetres to pixels
            // separately, so the pixel width is the converted difference rather than the
            // difference of converted edges.
            if (x2 < x1)
            {
                int temp = x2;
                x2 = x1;
                x1 = temp;
            }

            if (y2 < y1)
            {
                int temp = y2;
                y2 = y1;
                y1 = temp;
            }

            return new Rectangle(UnitChange.MmToPixX(x1), UnitChange.MmToPixY(y1),
                                        UnitChange.MmToPixX(x2-x1), UnitChange.MmToPixY(y2-y1));
        }
        public static Rectangle GetNormalizedRectangle(Point p1, Point p2)
        {
            return GetNormalizedRectangle(p1.X, p1.Y, p2.X, p2.Y);
        }

        public static Rectangle GetNormalizedRectangle(Rectangle r)
        {
            // Uses the far corner as the second point, so a negative width or height is flipped
            // before conversion.
            return GetNormalizedRectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height);
        }
        #endregion //坐标转换
    }
}
