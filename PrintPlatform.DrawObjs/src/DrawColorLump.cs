/*
 * Draws a labelled colour swatch: a filled background, an optional border, a square of LumpColor
 * inset by LumpGap, and text to its right drawn by an embedded DrawTextRect. The text properties
 * all read and write that embedded object, so cloning, attribute copying, font and style calls and
 * print data are forwarded to it. Draw(Graphics, bool) serves both preview (Draw) and printing
 * (Print); the two differ in how millimetre values become device pixels. Serialization goes
 * through an ObjectInnerVersion whose history versions must be registered first, which the
 * CreateSerializeFields overloads do on first use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using PrintPlatform.Common;
using System.Linq;

namespace PrintPlatform.DrawObjs
{
    public class DrawColorLump : DrawRgn, ICustomSerialize, IInnerVersion
    {
        #region 成员变量

        /// <summary>
        /// Owns the caption's text, font, colour and alignment. Draw gives it a new rectangle on
        /// every call, so its rectangle only reflects the last draw.
        /// </summary>
        DrawTextRect drawTextRect = new DrawTextRect();

        #endregion

        #region 构造函数

        /// <summary>
        /// Initialize runs first, so the assignments below override any of the same values it sets.
        /// Clone and the sized constructor both pass through here before overwriting values.
        /// </summary>
        public DrawColorLump()
        {
            Initialize();
            this.PrintID = "PRINTID_COLOR_LUMP";
            this.drawTextRect.IsPrintBorderLine = false;
            this.drawTextRect.Type = TextType.Fix;
            this.drawTextRect.Text = "Color lump";
            this.drawTextRect.IsPrintBorderLine = false;
            this.drawTextRect.LineAlign = StringAlignment.Center;
            this.drawTextRect.Align = Alignment.Left;
            this.PageRepeatPrint = false;
            this.LumpColor = Color.Red;
            this.TextColor = Color.Black;
            this.LumpGap = Padding.Empty;
            this.TextGap = 1;
        }

        /// <summary>
        /// Chains to the default constructor so every default is in place, then writes the bounding
        /// rectangle field directly.
        /// </summary>
        public DrawColorLump(int x, int y, int width, int height)
            : this()
        {
            this.rectangle.X = x;
            this.rectangle.Y = y;
            this.rectangle.Width = width;
            this.rectangle.Height = height;
        }

        #endregion

        #region 公共属性

        /// <summary>
        /// 内部版本管理对象
        /// </summary>
        [Browsable(false)]
        public ObjectInnerVersion InnerVersionObj
        {
            get
            {
                return innerVersion;
            }
        }

        /// <summary>
        /// 对象当前版本号
        /// </summary>
        [Browsable(false)]
        public string InnerCurrentVersion
        {
            // InitHistoryVersions sets this to 1.0.
            get
            {
                return innerVersion.InnerCurrentVersion;
            }
            set
            {
                innerVersion.InnerCurrentVersion = value;
            }
        }

        /// <summary>
        /// 对象最新版本号
        /// </summary>
        [Browsable(false)]
        public string InnerNewestVersion
        {
            get
            {
                return innerVersion.InnerNewestVersion;
            }
        }

        /// <summary>
        /// Fill colour of the square. The constructor sets Red, and version 1.0 serialization lists
        /// Red as its default.
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_COLORLUMP_COLOR")]
        [System.ComponentModel.DefaultValue(typeof(Color), "Gray")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDescription("IDS_PROPERTY_COLORLUMP_COLOR")]
        public Color LumpColor
        {
            get;
            set;
        }

        /// <summary>
        /// Inset of the square from the bounding edges in millimetres; Draw converts each side with
        /// UnitChange.MmToPrintPixel. Left and Right also add to the text's horizontal offset.
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_COLORLUMP_GAP")]
        [CustomDescription("IDS_PROPERTY_COLORLUMP_GAP")]
        [System.ComponentModel.DefaultValue(typeof(Padding), "0,0,0,0")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public Padding LumpGap
        {
            get;
            set;
        }

        /// <summary>
        /// Horizontal space between the square's right gap and the text, added to the text offset
        /// in Draw after unit conversion.
        /// </summary>
        [CustomDescription("IDS_PROPERTY_TEXT_GAP")]
        [DefaultValue(1)]
        [CustomDisplayName("IDS_PROPERTY_TEXT_GAP")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public int TextGap
        {
            get;
            set;
        }

        #region override property

        /// <summary>
        /// 打印Id
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(PrintIDConverter))]
        [Browsable(true)]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDisplayName("IDS_PRINT_PRINTID")]
        [CustomDescription("IDS_PRINT_PRINTID")]
        public override string PrintID
        {
            get
            {
                return base.PrintID;
            }
            set
            {
                base.PrintID = value;
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        [CustomDescription("IDS_PRINT_PRINTIDNAME")]
        [Browsable(true)]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDisplayName("IDS_PRINT_PRINTIDNAME")]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// 分组序号
        /// </summary>
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [Browsable(true)]
        [System.ComponentModel.DefaultValue(0)]
        [CustomDisplayName("IDS_PROPERTY_GROUP_INDEX")]
        [CustomDescription("IDS_PROPERTY_GROUP_INDEX_COMMENT")]
        public override int GroupIndex
        {
            get
            {
                return base.GroupIndex;
            }
            set
            {
                base.GroupIndex = value;
            }
        }
        /// <summary>
        /// 打印位置（左上角）
        /// </summary>
        [CustomDescription("IDS_PROPERTY_POSITION")]
        [Browsable(true)]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDisplayName("IDS_PROPERTY_POSITION")]
        public Point Location
        {
            // Moves the bounding rectangle without changing its size; RectangleWidth and
            // RectangleHeight below edit the size alone.
            get
            {
                return this.rectangle.Location;
            }
            set
            {
                this.rectangle.Location = value;
            }
        }

        /// <summary>
        /// 矩形宽
        /// </summary>
        [Browsable(true)]
        [CustomDisplayName("IDS_PROPERTY_RECTANGLE_WIDTH")]
        [CustomDescription("IDS_PROPERTY_RECTANGLE_WIDTH")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public int RectangleWidth
        {
            get
            {
                return this.rectangle.Width;
            }
            set
            {
                this.rectangle.Width = value;
            }
        }

        /// <summary>
        /// 矩形高
        /// </summary>
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDisplayName("IDS_PROPERTY_RECTANGLE_HEIGHT")]
        [CustomDescription("IDS_PROPERTY_RECTANGLE_HEIGHT")]
        [Browsable(true)]
        public int RectangleHeight
        {
            get
            {
                return this.rectangle.Height;
            }
            set
            {
                this.rectangle.Height = value;
            }
        }

        /// <summary>
        /// Text and the caption properties after it store nothing here; they pass through to
        /// drawTextRect, so copying or cloning that object carries them along.
        /// </summary>
        [CustomDescription("IDS_PROPERTY_TEXT")]
        [CustomDisplayName("IDS_PROPERTY_TEXT")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [System.ComponentModel.DefaultValue("Color Lump")]
        public string Text
        {
            get
            {
                return this.drawTextRect.Text;
            }
            set
            {
                this.drawTextRect.Text = value;
            }
        }

        [CustomDescription("IDS_PROPERTY_TEXT_COLOR")]
        [CustomDisplayName("IDS_PROPERTY_TEXT_COLOR")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [System.ComponentModel.DefaultValue(typeof(Color), "Black")]
        public Color TextColor
        {
            get
            {
                return this.drawTextRect.TextColor;
            }
            set
            {
                this.drawTextRect.TextColor = value;
            }
        }

        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDisplayName("IDS_PROPERTY_FONT")]
        [CustomDescription("IDS_PROPERTY_FONT")]
        public Font TextFont
        {
            get
            {
                return this.drawTextRect.TextFont;
            }
            set
            {
                this.drawTextRect.TextFont = value;
            }
        }

        [CustomDescription("IDS_PROPERTY_ALIGNMENT")]
        [CustomDisplayName("IDS_PROPERTY_ALIGNMENT")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public Alignment Align
        {
            get
            {
                return this.drawTextRect.Align;
            }
            set
            {
                this.drawTextRect.Align = value;
            }
        }

        [CustomDisplayName("IDS_PROPERTY_LINE_ALIGNMENT")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDescription("IDS_PROPERTY_LINE_ALIGNMENT")]
        public StringAlignment LineAlign
        {
            get
            {
                return this.drawTextRect.LineAlign;
            }
            set
            {
                this.drawTextRect.LineAlign = value;
            }
        }

        /// <summary>
        /// 字符串裁剪方式
        /// </summary>
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        [CustomDescription("IDS_PROPERTY_STRING_TRIMMING")]
        [CustomDisplayName("IDS_PROPERTY_STRING_TRIMMING")]
        public StringTrimming StrTrimming
        {
            get
            {
                return this.drawTextRect.StrTrimming;
            }
            set
            {
                this.drawTextRect.StrTrimming = value;
            }
        }

        /// <summary>
        /// 字符级别对齐
        /// </summary>
        [CustomDisplayName("IDS_PROPERTY_CHAR_ALIGN")]
        [CustomDescription("IDS_PROPERTY_CHAR_ALIGN")]
        [CustomCategory("IDS_PRINT_PROPERTY_COMMON")]
        public bool IsCharAlignment
        {
            get
            {
                return this.drawTextRect.IsCharAlignment;
            }
            set
            {
                this.drawTextRect.IsCharAlignment = value;
            }
        }

        /// <summary>
        /// Redeclared with new only to attach Browsable(false), which hides these base members from
        /// a property grid while the base storage stays in use.
        /// </summary>
        [Browsable(false)]
        public new string IdvmName
        {
            get
            {
                return base.IdvmName;
            }
            set
            {
                base.IdvmName = value;
            }
        }

        [Browsable(false)]
        public new string IDVM
        {
            get
            {
                return base.IDVM;
            }
            set
            {
                base.IDVM = value;
            }
        }

        [Browsable(false)]
        public new bool HasSetPrintData
        {
            get
            {
                return base.HasSetPrintData;
            }
            set
            {
                base.HasSetPrintData = value;
            }
        }

        #endregion

        #endregion

        #region 公共方法

        /// <summary>
        /// 克隆对象
        /// </summary>
        public override DrawObject Clone(bool isSameUniqueID)
        {
            // The new instance's constructor defaults are overwritten field by field. The text
            // object goes through its own Clone(false) rather than being assigned directly.
            DrawColorLump drawRectangle = new DrawColorLump();
            drawRectangle.rectangle = this.rectangle;
            drawRectangle.LumpColor = this.LumpColor;
            drawRectangle.LumpGap = this.LumpGap;
            drawRectangle.TextGap = this.TextGap;
            drawRectangle.drawTextRect = (DrawTextRect)this.drawTextRect.Clone(false);
            // The remaining base-class fields are filled by FillDrawObjectFields, which receives
            // isSameUniqueID.
            this.FillDrawObjectFields(drawRectangle, isSameUniqueID);
            return drawRectangle;
        }

        /// <summary>
        /// 预览或者打印
        /// </summary> 
        protected void Draw(Graphics g, bool isPrinter)
        {
            // Works on a copy of Rectangle. LumpGap is always converted from millimetres with the
            // device DPI. The rectangle and TextGap are converted to printer pixels only when
            // printing; preview instead normalizes rt and converts TextGap with
            // UnitChange.MmToPixX.
            Rectangle rt = this.Rectangle;
            Padding lumpGap = this.LumpGap;
            int textGap = this.TextGap;
            // DpiX and DpiY are floats; Convert.ToInt32 rounds them to the nearest integer, taking
            // the even one on a tie.
            int dpix = Convert.ToInt32(g.DpiX);
            int dpiy = Convert.ToInt32(g.DpiY);
            lumpGap.Left = UnitChange.MmToPrintPixel(dpix, lumpGap.Left);
            lumpGap.Right = UnitChange.MmToPrintPixel(dpix, lumpGap.Right);
            lumpGap.Top = UnitChange.MmToPrintPixel(dpiy, lumpGap.Top);
            lumpGap.Bottom = UnitChange.MmToPrintPixel(dpiy, lumpGap.Bottom);
            if (isPrinter)
            {
                rt.X = UnitChange.MmToPrintPixel(dpix, rt.X);
                rt.Y = UnitChange.MmToPrintPixel(dpiy, rt.Y);
                rt.Width = UnitChange.MmToPrintPixel(dpix, rt.Width);
                rt.Height = UnitChange.MmToPrintPixel(dpiy, rt.Height);
                textGap = UnitChange.MmToPrintPixel(dpix, textGap);
            }
            else
            {
                rt = DrawTextRect.GetNormalizedRectangle(rt);
                textGap = UnitChange.MmToPixX(textGap);
            }

            // An ArgumentNullException from the background fill is logged, and drawing carries on
            // with the border and swatch.
            try
            {
                using (Brush bkbrush = new SolidBrush(this.BackColor))
                {
                    g.FillRectangle(bkbrush, rt);
                }
            }
            catch (ArgumentNullException ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }

            // The border is drawn after the background fill, so it sits on top of it.
            if (this.IsPrintBorderLine)
            {
                try
                {
                    using (Pen pen = new Pen(this.BorderLineColor, this.BorderLineWidth))
                    {
                        pen.DashStyle = this.BorderLineStyle;
                        g.DrawRectangle(pen, rt);
                    }
                }
                catch (ArgumentNullException ex2)
                {
                    ExceptionLog.WriteToLogFile(ex2);
                }
            }

            // The square's side is the smaller of the inner width and inner height left after the
            // gaps, so it fits the shorter side. Example: rt of 40 by 10 with a gap of 1 on every
            // side gives min(38, 8) = 8, an 8 by 8 square at (X+1, Y+1).
            int width = Math.Min(rt.Width-lumpGap.Left-lumpGap.Right, rt.Height-lumpGap.Top-lumpGap.Bottom);
            Rectangle colorRect = new Rectangle(
                rt.X + lumpGap.Left,
                rt.Y + lumpGap.Top,
                width,
                width);
            try
            {
                using (Brush fgBrush = new SolidBrush(this.LumpColor))
                {
                    g.FillRectangle(fgBrush, colorRect);
                }
            }
            catch (ArgumentNullException ex3)
            {
                ExceptionLog.WriteToLogFile(ex3);
            }

            // Printer branch: the text rectangle is built from the unconverted property values, so
            // x is in the same units as Rectangle. Continuing the example with TextGap 1 gives x =
            // 1 + 1 + 1 + 8 = 11, so the text starts at X+11 with width 29 and the full height.
            if (isPrinter)
            {
                System.Windows.Forms.Padding localPadding = LumpGap;
                int x = localPadding.Left
                    + LumpGap.Right
                    + TextGap
                    + Math.Min(Rectangle.Width - LumpGap.Left - LumpGap.Right, Rectangle.Height - LumpGap.Top - LumpGap.Bottom);
                drawTextRect.Rectangle = new Rectangle(Rectangle.X + x, Rectangle.Y,
                    Rectangle.Width - x, Rectangle.Height);
                drawTextRect.Print(g);
            }
            else
            {
                // Preview branch: the offset is computed in pixels from the drawn square, the
                // converted gaps and textGap. The pixel rectangle then goes back through
                // UnitChange.PixToMmX and PixToMmY before drawTextRect.Draw uses it.
                int textX = colorRect.Width + lumpGap.Left + lumpGap.Right + textGap;
                drawTextRect.Rectangle = new Rectangle(UnitChange.PixToMmX(rt.X + textX),
                    UnitChange.PixToMmY(rt.Y), UnitChange.PixToMmX(rt.Width - textX),
                    UnitChange.PixToMmY(rt.Height));

                this.drawTextRect.Draw(g);
            }            
        }

        /// <summary>
        /// 预览
        /// </summary>
        public override void Draw(Graphics g)
        {
            Draw(g, false);
        }

        /// <summary>
        /// 打印绘制
        /// </summary>
        public override void Print(Graphics g)
        {
            // When IsPrint is false, printing produces nothing; preview through Draw(Graphics)
            // does not check this flag.
            if (!this.IsPrint)
            {
                return;
            }
            Draw(g,true);
        }

        /// <summary>
        /// 拷贝属性
        /// </summary>
        public override void CopyAttribute(DrawObject dro)
        {
            // Acts only when the source is a DrawColorLump. For any other type nothing is copied,
            // not even the base attributes.
            DrawColorLump drawRectangle = dro as DrawColorLump;
            if (drawRectangle != null)
            {
                base.CopyAttribute(dro);
                // The caption styling is copied by the text object itself.
                this.drawTextRect.CopyAttribute(drawRectangle.drawTextRect);
                this.LumpColor = drawRectangle.LumpColor;
                this.LumpGap = drawRectangle.LumpGap;
                this.TextGap = drawRectangle.TextGap;
            }
        }

        /// <summary>
        /// 取得文本样式
        /// </summary>
        /// <returns></returns>
        public override TextStyle GetTextStyle()
        {
            return this.drawTextRect.GetTextStyle();
        }

        /// <summary>
        /// 设置文本样式
        /// </summary>
        /// <param name="style">文本样式</param>
        public override void SetTextStyle(TextStyle style)
        {
            this.drawTextRect.SetTextStyle(style);
        }

        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="logFont"></param>
        public override void SetFont(LOGFONT logFont)
        {
            this.drawTextRect.SetFont(logFont);
        }

        /// <summary>
        /// 取得字体
        /// </summary>
        public override LOGFONT GetFont()
        {
            return this.drawTextRect.GetFont();
        }
      
        /// <summary>
        /// 选取框判断
        /// </summary>
        public override bool IntersectsWith(Rectangle rectangle)
        {
            // Tests the whole bounding rectangle, so a selection box that overlaps only the text
            // area or a gap still hits this object.
            return this.Rectangle.IntersectsWith(rectangle);
        }

        /// <summary>
        /// 正常Draw输出属性成员信息
        /// </summary>
        public override void Dump()
        {
            // Writes the base state, then the rectangle values in invariant culture, then the
            // embedded text object's dump, all to the trace listeners.
            base.Dump();
            System.Diagnostics.Trace.WriteLine("rectangle.X = " + this.rectangle.X.ToString(System.Globalization.CultureInfo.InvariantCulture));
            System.Diagnostics.Trace.WriteLine("rectangle.Y = " + this.rectangle.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
            System.Diagnostics.Trace.WriteLine("rectangle.Width = " + this.rectangle.Width.ToString(System.Globalization.CultureInfo.InvariantCulture));
            System.Diagnostics.Trace.WriteLine("rectangle.Height = " + this.rectangle.Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
            this.drawTextRect.Dump();
        }

        public override void SetData(string value)
        {
            // Print data replaces the caption through the text object, and hasSetData records
            // this; ClearSetData resets both.
            drawTextRect.SetData(value);
            hasSetData = true;
        }

        public override bool HasSetData()
        {
            return hasSetData;
        }

        public override void ClearSetData()
        {
            drawTextRect.ClearSetData();
            hasSetData = false;
        }

        #region ICustomSerialzie Interface methods

        public List<SerialFieldInfo> CreateSerializeFields()
        {
            // History versions are registered on the first serialization call, so a freshly built
            // object can serialize without an explicit InitHistoryVersions call.
            if (!innerVersion.HasHistoryVersions)
            {
                InitHistoryVersions();
            }

            return innerVersion.CreateSerializeFields();
        }

        public List<SerialFieldInfo> CreateSerializeFields(string objVersion)
        {
            // Same lazy registration as the parameterless overload, then objVersion is passed on
            // to innerVersion.
            if (!innerVersion.HasHistoryVersions)
            {
                InitHistoryVersions();
            }

            return innerVersion.CreateSerializeFields(objVersion);
        }

        #endregion

        #region IInnerVersion Interface methods

        public void InitHistoryVersions()
        {
            // Registers the builder method rather than a finished list, so the delegate reads the
            // current property values whenever it is invoked. Version 1.0, the only one registered
            // here, becomes both the current and the newest version.
            innerVersion.AddHistoryVersions("1.0", CreateSerializeFieldsVersion_10);
            innerVersion.InnerCurrentVersion = "1.0";
            innerVersion.InnerNewestVersion = "1.0";
        }

        #endregion

        #endregion

        #region 内部变量
        /// <summary>
        /// Version bookkeeping, created with the object and used by the serialization methods and
        /// the Inner version properties.
        /// </summary>
        private ObjectInnerVersion innerVersion = new ObjectInnerVersion();      

        #endregion

        #region 内部方法

        private List<SerialFieldInfo> CreateSerializeFieldsVersion_10()
        {
            // Each entry gives a field name, its type, the current value and a default. The font
            // is listed as a LOGFONT produced by GetLogFont, with ConvertToFont passed to turn it
            // back. The first entry comes from innerVersion, so the version field is part of the
            // list.
            return new List<SerialFieldInfo>
                   {
                       innerVersion.GetVersionSerializeField(),
                       new SerialFieldInfo("GroupIndex", typeof(int), GroupIndex, GroupIndex, null, null),
                       new SerialFieldInfo("Rectangle",typeof(Rectangle), Rectangle, new Rectangle(), null, null),
                       new SerialFieldInfo("LumpColor", typeof(Color), LumpColor, Color.Red, null, null),
                       new SerialFieldInfo("TextColor", typeof(Color), TextColor, Color.Black, null, null),
                       new SerialFieldInfo("LumpGap", typeof(Padding), LumpGap, Padding.Empty, null, null),
                       new SerialFieldInfo("TextGap", typeof(int), TextGap, 1, null, null),
                       new SerialFieldInfo("Text", typeof(string), Text,
                           "Color Lump", null, null),
                       new SerialFieldInfo("TextFont", typeof(LOGFONT), GetLogFont(TextFont), LOGFONT.Empty,
                           ConvertToFont, null),
                       new SerialFieldInfo("Align", typeof(Alignment), Align, Alignment.Left, null, null),
                       new SerialFieldInfo("LineAlign", typeof(StringAlignment), LineAlign, StringAlignment.Center, null,
                           null),
                       new SerialFieldInfo("StrTrimming", typeof(StringTrimming), StrTrimming,
                           StringTrimming.EllipsisWord, null, null),
                       new SerialFieldInfo("IsPrintBorderLine", typeof(bool), IsPrintBorderLine, false, null, null),
                       new SerialFieldInfo("BackColor", typeof(Color), BackColor, Color.White, null, null),
                       new SerialFieldInfo("UniqueID", typeof(int), UniqueID, 0, null, null),
                       new SerialFieldInfo("PrintID", typeof(string), PrintID, string.Empty, null, null),
                       new SerialFieldInfo("PageRepeatPrint", typeof(bool), PageRepeatPrint, false, null, null),
                       new SerialFieldInfo("IsPrint", typeof(bool), IsPrint, false, null, null),
                       new SerialFieldInfo("EveryPagePrint", typeof(bool), EveryPagePrint, false, null, null),
                       new SerialFieldInfo("BorderLineWidth", typeof(int), BorderLineWidth, 0, null, null),
                       new SerialFieldInfo("BorderLineStyle", typeof(DashStyle), BorderLineStyle, DashStyle.Solid, null,
                           null),
                       new SerialFieldInfo("BorderLineColor", typeof(Color), BorderLineColor, Color.Black, null, null),
                   };
        }

        #endregion
    }
}
