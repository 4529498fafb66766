/*
 * Renders a text box by filling a background, optionally outlining it, and drawing Text with the
 * configured alignment, trimming, vertical direction or no-wrap. When character alignment is on,
 * it instead spreads the characters one per fixed-width cell. Draw keeps coordinates in stored
 * millimetres and converts each rectangle to screen pixels through GetNormalizedRectangle, while
 * Print converts the rectangle once to printer pixels from the Graphics DPI. SetData and
 * ClearSetData bind and unbind the value; a title object fills a "%s" placeholder and restores the
 * template on clear. SetFont and GetFont translate between TextFont and LOGFONT.
 */
using System.Globalization;
using PrintPlatform.Common;


namespace PrintPlatform.DrawObjs
{
    using System;
    using System.Drawing;
    using System.ComponentModel;

    /// <summary>
    /// 描述：文字显示矩形
    /// 
    /// 修改履历： 添加打印类型
    /// </summary>
    public class DrawTextRect:DrawRgn
    {
        private Alignment align;		       //文本的对齐方式（左对齐，居中对齐，右对齐）
        private StringAlignment lineAlign; // 文本行对齐方式，靠近顶部，靠近底部，居中
        private int angle;			        //文本的旋转角度
        private Font textFont;                //文本的字体
        private string text;			       //要写入的字符串
        private TextType textType;            //打印项类型（固定文本或者表格数据）        
        private Color textColor;            ///字体颜色
        /// <summary>
        /// Written only by SetData for the common-title print ID, where it keeps the template text
        /// so ClearSetData can restore it; starts empty.
        /// </summary>
        private string txtTile;//临时保存标题，因为我需要拼在一起显示
        /// <summary>
        /// When true, Draw and Print place each character centred in its own cell, as wide as a
        /// measured "H".
        /// </summary>
        private bool isCharAligment = false; ///是否按字符区域布局对齐

        [System.ComponentModel.DefaultValue(false)]
        [CustomDescription("IDS_PROPERTY_ISROTATED")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDisplayName("IDS_PROPERTY_ISROTATED")]
        public bool IsRotated
        {
            get
            {
                return isRotated;
            }
            set
            {
                isRotated = value;
            }
        }

        /// <summary>
        /// Turns on StringFormatFlags.DirectionVertical in Draw and Print; that assignment replaces
        /// the flags, which are still empty at that point.
        /// </summary>
        private bool isRotated = false;          /// 是否旋转90度

        [CustomDisplayName("IDS_PROPERTY_NoWrap")]
        [DefaultValue(false)]
        [CustomDescription("IDS_PROPERTY_NoWrap")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public bool NoWrap
        {
            // When true, StringFormatFlags.NoWrap is combined with any vertical flag before
            // drawing.
            get;
            set;
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        public Color TextColor
		{
			get
			{
				return textColor;
			}
			set
			{
				textColor = value;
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
        /// setter throws above int.MaxValue.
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

        public Font TextFont
        {
            get
            {
                return textFont;
            }
            set
            {
                textFont = value;
            }
        }

        public Alignment Align
        {
            get
            {
                return align;
            }
            set
            {
                align = value;
            }
        }

        public StringAlignment LineAlign
        {
            get
            {
                return lineAlign;
            }
            set
            {
                lineAlign = value;
            }
        }

        public int Angle
        {
            get
            {
                return angle;
            }
            set
            {
                angle = value;
            }
        }

        public TextType Type
        {
            get
            {
                return textType;
            }
            set
            {
                textType = value;
            }
        }

        /// <summary>
        /// By default, text that does not fit is cut at a word boundary and ends with an ellipsis.
        /// </summary>
        private StringTrimming strTrimming = StringTrimming.EllipsisWord;

        public StringTrimming StrTrimming
        {
            get
            {
                return strTrimming;
            }
            set
            {
                strTrimming = value;
            }
        }

        public bool IsCharAlignment
        {
            get
            {
                return isCharAligment;
            }
            set
            {
                isCharAligment = value;
            }
        }

        /// <summary>
        /// Defaults to an Edit-type box, 1 by 1 at the origin.
        /// </summary>
        public DrawTextRect() : this(0, 0, 1, 1,TextType.Edit)
        {
        }

        public DrawTextRect(int x, int y,int width,int height,TextType type)
        {
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height = height;

            txtTile = "";
            // Assigned through the property; Print uses it to decide whether the border and text
            // are drawn.
            Type = type;
            textColor = Color.Black;
            // Default font: 10.5-point regular, chosen by face name.
            TextFont = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point); 
            align = Alignment.Left;
            lineAlign = StringAlignment.Near;
            isCharAligment = false;
            Initialize();
        }

        public override DrawObject Clone(bool isSameUniqueID)
        {
            // TextFont is a reference, so the clone shares the source's Font object. txtTile is
            // copied so a cloned title can still restore its template.
            DrawTextRect p = new DrawTextRect();
            p.Rectangle = Rectangle;
            p.Text = Text;
            p.TextFont = TextFont;
            p.textType = textType;
            p.TextColor = TextColor;
            p.Align = Align;
            p.lineAlign = lineAlign;
            p.StrTrimming = StrTrimming;
            p.Angle = Angle;
            p.txtTile = txtTile;
            p.isCharAligment = isCharAligment;
            p.isRotated = isRotated;
            p.NoWrap = NoWrap;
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

        public override void Draw(Graphics g)
        {
            // Draw ignores IsPrint, Type and hasSetData. The background and optional border are
            // always drawn, and the text whenever Text is not null. Each step catches and logs
            // only ArgumentNullException, so a failure in one step does not stop the next.
            try
            {
                using (Brush brsBlank = new SolidBrush((BackColor)))
                {
                    // Rectangle is in millimetres; GetNormalizedRectangle flips a negative size
                    // and converts to pixels.
                    g.FillRectangle(brsBlank, GetNormalizedRectangle(this.Rectangle));
                }
               
                
            }
            catch (ArgumentNullException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
            if (IsPrintBorderLine)
            {
                try
                {
                    using (Pen pen = new Pen(BorderLineColor, (float)BorderLineWidth))
                    {
                        pen.DashStyle = BorderLineStyle;
                        g.DrawRectangle(pen, GetNormalizedRectangle(rectangle));
                    }
                }
                catch (ArgumentNullException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                }
            }

            // A null Text skips all text output; an empty string still goes through DrawString and
            // shows nothing.
            if (Text != null)
            {
                using (Brush brsTxt = new SolidBrush(textColor))
                {
                    try
                    {
                        // new StringFormatFlags() is zero, so with neither option set the format
                        // keeps default behaviour.
                        StringFormatFlags flags = new StringFormatFlags();
                        if (isRotated)
                        {
                            flags = StringFormatFlags.DirectionVertical;
                        }
                        if (NoWrap)
                        {
                            flags = flags | StringFormatFlags.NoWrap;
                        }
                        using(StringFormat sftFormat = new StringFormat(flags))
                        {
                            sftFormat.Alignment = DrawTextRect.AlignToStringAlign(Align);
                            sftFormat.Trimming = strTrimming;
                            // The 1-unit inset is applied to the millimetre rectangle before
                            // conversion, moving the text box in from the top-left.
                            Rectangle rect = Rectangle;
                            rect.X = Rectangle.X + 1;
                            rect.Y = Rectangle.Y + 1;
                            rect.Width = Rectangle.Width - 1;
                            rect.Height = Rectangle.Height - 1;

                            sftFormat.LineAlignment = LineAlign;
                            if (isCharAligment && !string.IsNullOrWhiteSpace(Text))
                            {
                                // Measured in screen pixels and converted to whole millimetres,
                                // because the character cells are built in stored units and
                                // converted by GetNormalizedRectangle like the rest. Each cell
                                // starts where the previous one ended.
                                SizeF stringSize = g.MeasureString("H", textFont, new PointF(0, 0), StringFormat.GenericDefault);
                                int charWidth = UnitChange.PixToMmX((int)stringSize.Width); //字符的单个宽度
                                int startX = rect.Left; 
                                sftFormat.Alignment = StringAlignment.Center;
                                foreach (char ch in Text)
                                {
                                    Rectangle charRect = new Rectangle(startX, rect.Y, charWidth, rect.Height);
                            
                                    g.DrawString(ch.ToString(CultureInfo.CurrentCulture), TextFont, brsTxt,
                                                        GetNormalizedRectangle(charRect), sftFormat);
                                    startX += charWidth;
                                }
                            }
                            else
                            {
                                // Whole-string path: wrapping, trimming and both alignments come
                                // from sftFormat inside the inset rectangle.
                                g.DrawString(Text, TextFont, brsTxt,
                                                         GetNormalizedRectangle(rect), sftFormat);
                            }

                        }/// END using(StringFormat sftFormat
                        
                    }
                    catch (ArgumentNullException e)
                    {
                        ExceptionLog.WriteToLogFile(e);
                    }   
                }  
            }
        }

        public override void Print(Graphics g)
        {
            // Printing is gated on IsPrint alone. The background is filled even for an Edit box
            // without data, so an unbound box prints as an empty area.
            if (IsPrint)
            {
                Rectangle rectPrint;
                
                Rectangle rect = Rectangle;
                rectPrint = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);

                int dpix = Convert.ToInt32(g.DpiX);
                int dpiy = Convert.ToInt32(g.DpiY);

                rectPrint.X = UnitChange.MmToPrintPixel(dpix, rectPrint.X);
                rectPrint.Y = UnitChange.MmToPrintPixel(dpiy, rectPrint.Y);
                rectPrint.Width = UnitChange.MmToPrintPixel(dpix, rectPrint.Width);
                rectPrint.Height = UnitChange.MmToPrintPixel(dpiy, rectPrint.Height);

                try
                {
                    using(Brush brsBlank = new SolidBrush((BackColor)))
                    {
                        g.FillRectangle(brsBlank, rectPrint);
                    }
                
                }
                catch (ArgumentNullException e)
                {
                    ExceptionLog.WriteToLogFile(e);
                }

                // && binds tighter than ||, so Edit boxes need bound data, while Fix and Title
                // boxes always print their border and text. Any other type gets only the
                // background.
                if (((Type == TextType.Edit) && HasSetData() ||
                    (Type == TextType.Fix || Type == TextType.Title)))
                {
                    if (IsPrintBorderLine)
                    {
                        try
                        {
                            using(Pen pen = new Pen(BorderLineColor, (float)BorderLineWidth))
                            {
                                pen.DashStyle = BorderLineStyle;
                                g.DrawRectangle(pen, rectPrint);                                
                            }
                        }
                        catch (ArgumentNullException e)
                        {
                            ExceptionLog.WriteToLogFile(e);
                        }
                    }

                    using(Brush brsTxt = new SolidBrush(textColor))
                    {
                        StringFormatFlags flags = new StringFormatFlags();
                        if (isRotated)
                        {
                            flags = StringFormatFlags.DirectionVertical;
                        }
                        if (NoWrap)
                        {
                            flags = flags | StringFormatFlags.NoWrap;
                        }
                        using (StringFormat strFormat = new StringFormat(flags))
                        {
                            strFormat.Trimming = strTrimming;
                            strFormat.Alignment = DrawTextRect.AlignToStringAlign(Align);
                            strFormat.LineAlignment = LineAlign;
                            if (isCharAligment && !string.IsNullOrWhiteSpace(Text))
                            {
                                // The rectangle is already in printer pixels, so the "H" width
                                // measured with GenericTypographic is used directly as the cell
                                // width, with no conversion.
                                SizeF stringSize = g.MeasureString("H", textFont, new PointF(0, 0), StringFormat.GenericTypographic);
                                int charWidth = (int)stringSize.Width; //字符的单个宽度
                                int startX = rectPrint.Left;
                                strFormat.Alignment = StringAlignment.Center;
                                foreach (char ch in Text)
                                {
                                    Rectangle charRect = new Rectangle(startX, rectPrint.Y, charWidth, rectPrint.Height);

                                    g.DrawString(ch.ToString(CultureInfo.CurrentCulture), TextFont, brsTxt,
                                                        charRect, strFormat);
                                    startX += charWidth;
                                }
                            }
                            else
                            {
                                // Draws into rectPrint without the 1-unit inset used on screen.
                                g.DrawString(Text, TextFont, brsTxt,
                                                         rectPrint, strFormat);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 拷贝另外图形的通用属性
        /// </summary>
        /// <param name="dro">源对象</param>
        public override void CopyAttribute(DrawObject dro)
        {
            // Copies only when the source is also a DrawTextRect, including its position and size.
            // Text, Type, rotation and NoWrap are not copied. The base copy runs in every case.
            DrawTextRect drt = dro as DrawTextRect;
            if (drt != null)
            {
                this.Angle = drt.Angle;
                this.Align = drt.Align;
                this.LineAlign = drt.LineAlign;
                this.StrTrimming = drt.StrTrimming;
                this.RectHeight = drt.RectHeight;
                this.RectWidth = drt.RectWidth;
                this.ScrPoint = drt.ScrPoint;
                this.TextColor = drt.TextColor;
                this.TextFont = drt.TextFont;
            }
            base.CopyAttribute(dro);
        }

        #region ----文字处理工具----

        public static StringAlignment AlignToStringAlign(Alignment align)
        {
            // Left maps to Near, Mid to Center, Right to Far; any other value falls back to Near.
            StringAlignment sAlign = StringAlignment.Near;
            switch (align)
            {
                case Alignment.Left:
                    sAlign = StringAlignment.Near;
                    break;
                case Alignment.Mid:
                    sAlign = StringAlignment.Center;
                    break;
                case Alignment.Right:
                    sAlign = StringAlignment.Far;
                    break;
                default:
                    break;
            }
            return sAlign;
        }
        #endregion ----文字处理工具----

        public override TextStyle GetTextStyle()
        {
            // Carries only alignment, background colour and text colour; font and line alignment
            // are not part of the style.
            TextStyle style = new TextStyle();

            style.align = Align;
            style.backColor = BackColor;
            style.textColor = TextColor;
            return style;
        }

        public override void SetTextStyle(TextStyle style)
        {
            Align = style.align;
            BackColor = style.backColor;
            TextColor = style.textColor;
        }

        public override void SetFont(LOGFONT logFont)
        {
            // A face name that is not installed makes the FontFamily constructor throw
            // ArgumentException.
            FontFamily lfFamily = new FontFamily(logFont.lfFaceName);
            FontStyle pStyle = FontStyle.Regular;
            // Only the byte value 1 sets a style flag; any other value counts as off.
            if (logFont.lfBold == 1)
            {
                pStyle |= FontStyle.Bold;
            }
            if (logFont.lfItalic == 1)
            {
                pStyle |= FontStyle.Italic;
            }
            if (logFont.lfStrikeOut == 1)
            {
                pStyle |= FontStyle.Strikeout;
            }
            if (logFont.lfUnderline == 1)
            {
                pStyle |= FontStyle.Underline;
            }


            // This Font constructor takes fSize in points.
            Font pFont = new Font(lfFamily, logFont.fSize, pStyle);

            TextFont = pFont;
        }

        public override LOGFONT GetFont()
        {
            LOGFONT logFont = new LOGFONT();

            const byte TRUE = 1;
            const byte FALSE = 0;
            
            // Size is in the font's own unit, which is points for the default font and for fonts
            // from SetFont, so the pair round-trips size, style bits and face name.
            logFont.fSize = TextFont.Size;
            logFont.lfBold = (TextFont.Bold) ? TRUE : FALSE;
            logFont.lfItalic = (TextFont.Italic) ? TRUE : FALSE;
            logFont.lfStrikeOut = (TextFont.Strikeout) ? TRUE : FALSE;
            logFont.lfUnderline = (TextFont.Underline) ? TRUE : FALSE;
            logFont.lfFaceName = TextFont.Name;

            return logFont;
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            // The parameter hides the rectangle field, so this object's bounds come from the
            // Rectangle property, in stored units.
            return (Rectangle).IntersectsWith(rectangle);
        }

        public override void Dump()
        {
            base.Dump();
            System.Diagnostics.Trace.WriteLine("rectangle.X = " + rectangle.X.ToString(CultureInfo.InvariantCulture));
            System.Diagnostics.Trace.WriteLine("rectangle.Y = " + rectangle.Y.ToString(CultureInfo.InvariantCulture));
            System.Diagnostics.Trace.WriteLine("rectangle.Width = " + rectangle.Width.ToString(CultureInfo.InvariantCulture));
            System.Diagnostics.Trace.WriteLine("rectangle.Height = " + rectangle.Height.ToString(CultureInfo.InvariantCulture));
        }

        public override void Write(string docName)
        {
        }

#region 重要方法
        //向新建打印文件的业务逻辑中写数据
        public override void SetData(String value)
        {
            
            // For the common title, the current text is the template. It is saved to txtTile, and
            // every "%s" is replaced by value, so "Report %s" with "A" gives "Report A"; a null
            // value removes the placeholder. A second SetData without ClearSetData would save the
            // filled text as the template, so ClearSetData must run before binding a new title
            // value. For other objects, the value replaces the text.
            if (this.PrintID == "PRINTID_COMMON_TITLE")//注意，标题栏绑定标题时，是在标题后面加字符串
            {
                txtTile = text;
                text = text.Replace("%s", value);
            }
            else
            {
                this.text = value;
            }

            // Edit-type boxes print their border and text only once this flag is set.
            hasSetData = true;
            
        }

        public override bool HasSetData()
        {
            return hasSetData;
        }        
        public override void  ClearSetData()
        {
            // Title objects get back the saved template. Since txtTile starts empty, clearing a
            // title that was never bound empties its text.
            if (this.PrintID == "PRINTID_COMMON_TITLE")//注意，标题栏绑定标题时，是在标题后面加字符串
            {
                text = txtTile;
            }
            else
            {
                // Set to an empty string rather than null, so Draw still takes its text path and
                // draws nothing visible.
                this.text = "";
            }
            hasSetData = false;
        }
#endregion
#region 坐标转换
        /// <summary>
        /// 文本显示区间转换
        /// </summary>
        /// <param name="x1">左</param>
        /// <param name="y1">顶</param>
        /// <param name="x2">右</param>
        /// <param name="y2">底</param>
        /// <returns>矩形区域</returns>
        public static Rectangle GetNormalizedRectangle(int x1, int y1, int x2, int y2)
        {
            // Swaps so x1 ≤ x2 and y1 ≤ y2, then converts the origin and the size from millimetres
            // to screen pixels separately. For example, corners (30, 20) and (10, 5) become origin
            // (10, 5) and size (20, 15) before conversion.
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
            // Builds the far corner from width and height, so a rectangle with negative size is
            // flipped before conversion.
            return GetNormalizedRectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height);
        }

        public static Rectangle NormalizedRectNoChangeUnit(int x1, int y1, int x2, int y2)
        {
            // Same swap as GetNormalizedRectangle, but the result stays in the input's units.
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
        public static Rectangle GetNormalizedRectangleNoChangeUnit(Point p1, Point p2)
        {
            // Point-pair form of NormalizedRectNoChangeUnit.
            return NormalizedRectNoChangeUnit(p1.X, p1.Y, p2.X, p2.Y);
        }

#endregion
    }
}
