/*
 * Represents one header or content cell of a printed table and draws it. A cell is built from its
 * TableColumn, which supplies colors from the owning table, an alignment and a cloned font that
 * the cell then owns. Layout code sets the cell's rectangle through SetDrawRetangle and the
 * limit-text width through SetMaxTextStringLen; CalcMaxUpLowStringLen can measure that width. Draw
 * and Print both go through DrawCell. DrawCell fills the background, then draws either a
 * reference-range graphic parsed from Text or the text itself, with special layouts chosen by the
 * column's type string.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using PrintPlatform.Common;
using System.Collections.Generic;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 表格单元格类,表格分为header cell和context cell
    /// </summary>
    public class TableCell : DrawRgn,IDisposable, ICustomSerialize
    {
        /// <summary>
        /// 是否是表头单元格
        /// </summary>
        private bool isHeaderCell;

        /// <summary>
        /// 绘制矩形
        /// </summary>
        private Rectangle drawRect;

        /// <summary>
        /// 文本自定义样式
        /// </summary>
        public CustomStyle CustomStyle
        {
            // Passed unchanged to RefRangeCustomDraw for reference-range cells; the text path does
            // not read it.
            get;
            set;
        }

        /// <summary>
        /// 文本内容
        /// </summary>
        public string Text
        {
            // For ParamRange columns this holds the range as low-measure-up-decimals, which
            // ParseRefRangeValue parses.
            get;
            set;
        }

        /// <summary>
        /// 文本对齐方式
        /// </summary>
        public Alignment Alignment
        {
            get;
            set;
        }

        /// <summary>
        /// 文本颜色
        /// </summary>
        public Color TextColor
        {
            get;
            set;
        }

        /// <summary>
        /// 单元字体
        /// </summary>
        public Font TextFont
        {
            get;
            set;
        }

        /// <summary>
        /// 列对象
        /// </summary>
        public TableColumn RelatedCol
        {
            get;
            set;
        }

        /// <summary>
        /// 参考范围上限
        /// </summary>
        private float upRangeValue = -1;

        /// <summary>
        /// 参考范围下限
        /// </summary>
        private float lowRangeValue = -1;

        /// <summary>
        /// 定量点
        /// </summary>
        private float measureValue = -1;

        /// <summary>
        /// 上限、下限数值宽度
        /// </summary>
        private float upLowValueWidth = 10;

        /// <summary>
        /// 上下限数值保留位数
        /// </summary>
        private int fmtValue = 3;

        /// <summary>
        /// 用像素还是mm计算区间
        /// </summary>
        private bool bPix = true;

        /// <summary>
        /// These three are used only when drawing reference ranges. The two int widths apply on the
        /// non-pixel path; the float right width applies on the pixel path for the
        /// graphic-after-text and graphic-only styles.
        /// </summary>
        private int intervalLeftWidth = 40;
        private int intervalRightWidth = 10;
        private float fIntervalRightWidth = 2.0f;

        /// <summary>
        /// 标志位的偏移值
        /// </summary>
        private int flagYOff = -1;

        /// <summary>
        /// 参考范围和文字标志对应的绘制方式
        /// </summary>
        private static readonly Dictionary<ColumnDisplayStyle, RefRangeDrawType> refRangeDrawTypeDict = new Dictionary<ColumnDisplayStyle, RefRangeDrawType>()
        {
            {ColumnDisplayStyle.Text, RefRangeDrawType.TextOnly},
            {ColumnDisplayStyle.Graph, RefRangeDrawType.GraphicOnly},
            {ColumnDisplayStyle.MixtureGraphFront, RefRangeDrawType.GraphicInFront},
            {ColumnDisplayStyle.MixtureGraphBehind, RefRangeDrawType.GraphicAfterText},
            {ColumnDisplayStyle.MixtureGraphMid, RefRangeDrawType.GraphicAtCenter}
        };

        /// <summary>
        /// TableCell构造函数
        /// </summary>
        /// <param name="col">单元格所属列对象</param>
        /// <param name="isHeader">是否表头单元格</param>
        public TableCell(TableColumn col,bool isHeader)
        {
            // RelatedCol must be non-null, and so must its table, because the colors below are
            // read through it.
            this.Text = string.Empty;
            this.RelatedCol = col;
            this.isHeaderCell = isHeader;

            //设置文字颜色
            this.TextColor = this.RelatedCol.GetTextColor();

            //设置背景色
            this.BackColor = this.RelatedCol.GetBackColor();

            //设置对齐方式
            this.Alignment = isHeader ? this.RelatedCol.HeaderStyle.Align : col.Alignment;

            //设置单元字体
            this.TextFont = col.GetTextFont(isHeader);
        }

        /// <summary>
        /// Chooses how DrawCell lays out a range: true (the default) uses the DPI-converted print
        /// info, false a plain RefRangeDrawInfo with fixed intervals.
        /// </summary>
        public void SetUsePix(bool bPix)
        {
            this.bPix = bPix;
        }

        /// <summary>
        /// 计算最大上下限数值
        /// </summary>
        /// <param name="g">参与计算的位置</param>
        /// <returns>计算上下限数值的最大长度</returns>
        public float CalcMaxUpLowStringLen(Graphics g)
        {
            // Header cells hold no range, so they contribute zero width.
            if (isHeaderCell)
            {
                return 0.0f;
            }

            // Parsing first updates the limits and fmtValue from Text. If Text is empty or
            // malformed, the previously stored values (initially -1) are measured.
            this.ParseRefRangeValue();

            // The format string is derived from fmtValue, and both limits are formatted with it
            // before being measured in TextFont.
            string limitFormat = this.fmtValue.ToString(@"{0:F0}");

            SizeF sizeLowF = g.MeasureString(string.Format(limitFormat, this.lowRangeValue), this.TextFont);
            SizeF sizeUpF  = g.MeasureString(string.Format(limitFormat, this.upRangeValue), this.TextFont);
            // Returns the wider of the two strings, in the Graphics object's page units.
            return Math.Max(sizeLowF.Width, sizeUpF.Width);
        }

        /// <summary>
        /// 设置最大文本宽度
        /// </summary>
        /// <param name="width">宽度</param>
        public void SetMaxTextStringLen(float width)
        {
            // Stored as a float; DrawCell turns it into UpLowValueWidth by rounding up and adding
            // CalibrationPixel.
            this.upLowValueWidth = width;
        }

        /// <summary>
        /// 设置绘制矩形
        /// </summary>
        /// <param name="rect">绘制矩形</param>
        public void SetDrawRetangle(Rectangle rect)
        {
            // DrawCell changes this stored rectangle in place: it shrinks it, and moves it for
            // category cells. The rectangle set here is therefore only the starting point for the
            // next draw.
            this.drawRect = rect;
        }

        /// <summary>
        /// 设置不共享字体
        /// <remarks>
        /// 已绘制的cell不能共享绘制过的情况下使用
        /// </remarks>
        /// </summary>
        /// <param name="font">字体</param>
        public void SetUnSharedTextFont(Font font)
        {
            // A null font leaves the current font in place.
            if (font == null)
            {
                return;
            }

            // The new font is assigned before the old one is disposed. The cell takes ownership of
            // the passed font and disposes it later, so callers must not share or dispose it.
            Font fontTemp = this.TextFont;
            this.TextFont = font;
            ObjectHelper.SafeDispose(fontTemp);
        }

        #region 函数重写

        /// <summary>
        /// 绘制图形
        /// </summary>
        /// <param name="g">待绘制图形的位置</param>
        public override void Draw(Graphics g)
        {
            // Screen drawing and printing use the same routine.
            this.DrawCell(g);
        }

        /// <summary>
        /// 打印图形
        /// </summary>
        /// <param name="g">待绘制图形的位置</param>
        public override void Print(Graphics g)
        {
            this.DrawCell(g);
        }

        #endregion

        #region ICustomSerialize 成员

        /// <summary>
        /// ICustomSerialize接口自定义序列化定义-----TableCell类序列化
        /// </summary>
        /// <returns>返回类的变量的信息</returns>
        public List<SerialFieldInfo> CreateSerializeFields()
        {
            List<SerialFieldInfo> fields = new List<SerialFieldInfo>();
            // Six fields, each given a name, type, current value and default. The cell's padding
            // and range values are not among them.
            SerialFieldInfo f1 = new SerialFieldInfo("Text",
                typeof(string),
                this.Text,
                string.Empty,
                null,
                null);
            fields.Add(f1);

            SerialFieldInfo f2 = new SerialFieldInfo("BackColor",
                typeof(Color),
                this.BackColor,
                Color.White,
                null,
                null);
            fields.Add(f2);

            SerialFieldInfo f3 = new SerialFieldInfo("Alignment",
                typeof(Alignment),
                this.Alignment,
                Alignment.Left,
                null,
                null);
            fields.Add(f3);

            // ColumnType is taken from the related column rather than stored on the cell.
            SerialFieldInfo f4 = new SerialFieldInfo("ColumnType",
                typeof(string),
                this.RelatedCol.ColumnType,
                string.Empty,
                null,
                null);
            fields.Add(f4);

            SerialFieldInfo f5 = new SerialFieldInfo("TextColor",
                typeof(Color),
                this.TextColor,
                Color.Black,
                null,
                null);
            fields.Add(f5);

            // The font is stored as a LOGFONT and rebuilt through DrawObject.ConvertToFont.
            SerialFieldInfo f6 = new SerialFieldInfo("TextFont",
                typeof(LOGFONT),
                DrawObject.GetLogFont(this.TextFont),
                LOGFONT.Empty,
                new Func<object, object>(DrawObject.ConvertToFont),
                null);
            fields.Add(f6);

            return fields;
        }

        #endregion

        /// <summary>
        /// 转换边距由毫米到打印机坐标系
        /// </summary>
        /// <param name="g">参与转换的位置</param>
        /// <returns>打印机坐标系下的边距</returns>
        private Padding ConvertToDrawPadding(Graphics g)
        {
            // Without a column there is no padding to apply.
            if (this.RelatedCol == null)
            {
                return Padding.Empty;
            }

            Padding paddingMm = Padding.Empty;

            // Header cells take padding from the column's HeaderStyle and content cells from the
            // column; both are in millimetres.
            if (this.isHeaderCell)
            {
                paddingMm = this.RelatedCol.HeaderStyle == null ? Padding.Empty : this.RelatedCol.HeaderStyle.Padding;
            }
            else
            {
                paddingMm = this.RelatedCol.Padding;
            }

            int cxLeft;
            int cxRight;
            int cyTop;
            int cyBottom;

            // With no Graphics, the UnitChange MmToPixX and MmToPixY helpers convert without a DPI
            // argument. Otherwise horizontal sides use DpiX and vertical sides DpiY.
            if (g == null)
            {
                cxLeft = UnitChange.MmToPixX(paddingMm.Left);
                cxRight = UnitChange.MmToPixX(paddingMm.Right);
                cyTop = UnitChange.MmToPixY(paddingMm.Top);
                cyBottom = UnitChange.MmToPixY(paddingMm.Bottom);
                return new Padding(cxLeft, cyTop, cxRight, cyBottom);
            }
            else
            {
                cxLeft = UnitChange.MmToPixel(g.DpiX, paddingMm.Left);
                cxRight = UnitChange.MmToPixel(g.DpiX, paddingMm.Right);
                cyTop = UnitChange.MmToPixel(g.DpiY, paddingMm.Top);
                cyBottom = UnitChange.MmToPixel(g.DpiY, paddingMm.Bottom);
                return new Padding(cxLeft, cyTop, cxRight, cyBottom);
            }
        }

        /// <summary>
        /// 获取去除边距后的绘制内容矩形
        /// </summary>
        /// <param name="g">参与转换的位置</param>
        /// <returns>打印机坐标系下的内容矩形</returns>
        private Rectangle GetDrawContentRect(Graphics g)
        {
            Padding paddingPix = this.ConvertToDrawPadding(g);

            Rectangle rectPix = this.drawRect;

            // Example: a rectangle from x 0 to 100 with 5-pixel left and right padding gives x 5
            // to 95.
            int left = rectPix.Left + paddingPix.Left;
            int right = rectPix.Right - paddingPix.Right;
            int top = rectPix.Top + paddingPix.Top;
            int bottom = rectPix.Bottom - paddingPix.Bottom;

            // Min and Max keep the result well-formed when padding exceeds the rectangle. For
            // example, left 8 and right 2 swap to a 6-wide rectangle from 2 to 8.
            return Rectangle.FromLTRB(Math.Min(left, right), 
                                      Math.Min(top, bottom), 
                                      Math.Max(left, right), 
                                      Math.Max(top, bottom));
        }
        
        /// <summary>
        /// 解析参考范围字符串
        /// </summary>
        public void ParseRefRangeValue()
        {
            // Empty text, or text with the wrong number of parts, returns early and leaves all
            // stored values unchanged.
            if (this.Text == null || this.Text == string.Empty)
            {
                return;
            }

            // Splitting on '-' means a negative number adds a part, so such text fails the
            // four-part check below and is ignored.
            string[] values = this.Text.Split(new char[] { '-' });

            if (values.Length != 4)
            {
                return;
            }

            // Example: "3.5-4.2-5.8-2" gives low 3.5, measured 4.2, up 5.8 and 2 decimals.
            string lowText = values[0];
            string measureText = values[1];
            string upText = values[2];
            string decimalsText = values[3];

            // The measured value is parsed on its own so that a missing marker still lets the
            // limits be drawn; an unparsable value becomes -1.
            try
            {
                this.measureValue = float.Parse(measureText);
            }
            catch
            {
                this.measureValue = -1;
            }

            // If the lower limit, upper limit or decimal count fails to parse, low, measured and
            // up are all reset to -1 and DrawCell skips the range. fmtValue keeps its previous
            // value in that case.
            try
            {
                this.lowRangeValue = float.Parse(lowText);
                this.upRangeValue  = float.Parse(upText);
                this.fmtValue = int.Parse(decimalsText);
            }
            catch
            {
                this.lowRangeValue = -1;
                this.measureValue  = -1;         //不画指针时也需要数值，保证不重复计算[上下限]
                this.upRangeValue =  -1;
            }
        }

        /// <summary>
        /// Sets the text, then the optional style and font. A null style keeps the current
        /// alignment and colors, and a null font keeps the current font.
        /// </summary>
        public void SetData(string text, TextStyle style, Font font)
        {
            this.Text = text;

            if (style != null)
            {
                this.Alignment = style.align;
                this.BackColor = style.backColor;
                this.TextColor = style.textColor;
            }

            // The passed font is adopted and owned by the cell, and the previous font is disposed.
            this.SetUnSharedTextFont(font);
        }

        #region IDisposable Members

        /// <summary>
        /// IDisposable:用以释放非托管资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 实现了dispose方法
        /// </summary>
        /// <param name="disposing">是否释放了资源</param>
        virtual protected void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            // TextFont is owned by the cell and nulled after disposal, so a repeated Dispose call
            // does nothing.
            if (this.TextFont != null)
            {
                this.TextFont.Dispose();
                this.TextFont = null;
            }
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~TableCell()
        {
            // With false, Dispose returns at once, so finalization releases nothing itself.
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// 绘制单元格
        /// </summary>
        /// <param name="g">待绘制的位置</param>
        private void DrawCell(Graphics g)
        {
            //背景色绘制
            this.drawRect.Inflate(-1, -1);
            // The stored drawRect was shrunk by one pixel per side just above. Because the field
            // itself changes, later content rectangles in this call use the shrunk size.
            using (Brush bkBrush = new SolidBrush(this.BackColor))
            {
                // Content cells of ParamCategory columns are shifted up 2 pixels. For one specific
                // category text, the one-pixel shrink is first undone when the rectangle is taller
                // than one pixel.
                if (this.RelatedCol.ColumnType == "ParamCategory" && !this.isHeaderCell) //参数大类处理
                {
                    if (this.Text == "网织红参数" && this.drawRect.Height > 1)
                    {
                        this.drawRect.Inflate(1,1);
                    }
                    this.drawRect.Y -= 2;
                }

                g.FillRectangle(bkBrush, this.drawRect);
            }

            //参考点和参考范围绘制
            if ((this.RelatedCol.ColumnType.Equals("ParamRange")) && !this.isHeaderCell)
            {
                // Range text is parsed on every draw. A negative lower limit, from unset or
                // unparsable text, means only the background is drawn.
                this.ParseRefRangeValue();
                if (this.lowRangeValue < 0)
                {
                    return;
                }

                RefRangeDrawInfo drawInfo = null;
                // Pixel path: the derived print info is given the Graphics DPI through
                // ConvertToPix before use.
                if (bPix)
                {
                    //OnDraw中，按像素绘制
                    RefRangeDrawPrintInfo drawInfoTemp = new RefRangeDrawPrintInfo(this.lowRangeValue, this.measureValue, this.upRangeValue, this.fmtValue, TextFont);

                    // The graphic-after-text and graphic-only styles get a right interval of
                    // fIntervalRightWidth (2.0). A display style missing from refRangeDrawTypeDict
                    // throws KeyNotFoundException.
                    if (refRangeDrawTypeDict[this.RelatedCol.ColumnDisplayStyle] == RefRangeDrawType.GraphicAfterText
                       || refRangeDrawTypeDict[this.RelatedCol.ColumnDisplayStyle] == RefRangeDrawType.GraphicOnly)
                    {
                        drawInfoTemp.RectIntervalRightF = this.fIntervalRightWidth;
                    }
                    
                    drawInfoTemp.ConvertToPix(g.DpiX, g.DpiY);
                    drawInfo = drawInfoTemp;
                }
                else
                {
                    // Non-pixel path: fixed intervals of 40 and 10 and a marker offset of -1
                    // replace the RefRangeDrawInfo defaults.
                    drawInfo = new RefRangeDrawInfo(this.lowRangeValue, this.measureValue, this.upRangeValue, this.fmtValue, TextFont);
                    drawInfo.RectIntervalLeft  = this.intervalLeftWidth;
                    drawInfo.RectIntervalRight = this.intervalRightWidth;
                    drawInfo.FlagYOff = flagYOff;
                }
                // Example: a stored width of 37.2 becomes 38 plus CalibrationPixel.
                drawInfo.UpLowValueWidth = (int)Math.Ceiling(this.upLowValueWidth) + drawInfo.CalibrationPixel;
                
                // Drawing happens inside the padded content rectangle, with the draw type mapped
                // from the column's display style.
                RefRangeCustomDraw.CustomDrawRefRangeRectImageAndText(
                    g, 
                    this.GetDrawContentRect(g),
                    drawInfo, 
                    this.CustomStyle,
                    refRangeDrawTypeDict[this.RelatedCol.ColumnDisplayStyle],
                    bPix);
            }
            else //其他文字内容绘制
            {
                // Blank or whitespace-only text draws nothing beyond the background.
                if (string.IsNullOrWhiteSpace(this.Text))
                {
                    return;
                }

                using (Brush brush = new SolidBrush(this.TextColor))
                {
                    // Text stays on one line by default. ParamCategory content cells switch to
                    // vertical text, and ClinicalSignificance or DiagnosticHint content cells
                    // clear all flags so the text can wrap.
                    StringFormatFlags sfFlags = StringFormatFlags.NoWrap;
                    if (this.RelatedCol.ColumnType == "ParamCategory" && !this.isHeaderCell) //参数大类处理
                    {
                        sfFlags = StringFormatFlags.DirectionVertical;
                    }
                    else if (this.RelatedCol.ColumnType == "ClinicalSignificance" || this.RelatedCol.ColumnType == "DiagnosticHint")//临床意义处理
                    {
                        if (!isHeaderCell)
                        {
                            sfFlags = 0;//自动换行
                        }
                    }

                    using (StringFormat sf = new StringFormat(sfFlags))
                    {
                        // Header cells take trimming and vertical alignment from the HeaderStyle;
                        // content cells take them from the column.
                        sf.Alignment = DrawTextRect.AlignToStringAlign(this.Alignment);
                        sf.Trimming = this.isHeaderCell ?
                                      this.RelatedCol.HeaderStyle.StringTrimming
                                    : this.RelatedCol.StringTrimming;
                        sf.LineAlignment = this.isHeaderCell ?
                                      this.RelatedCol.HeaderStyle.LineAlign
                                    : this.RelatedCol.LineAlignment;

                        // Character alignment applies only to content cells and overrides the
                        // horizontal alignment set above.
                        if (this.RelatedCol.IsCharAlignment && !this.isHeaderCell)
                        {
                            this.DrawWithCharAlignment(g, brush, sf);
                        }
                        else
                        {
                            g.DrawString(this.Text, this.TextFont, brush, this.GetDrawContentRect(g), sf);
                        }
                    }
                }
            }// end of else
        }

        /// <summary>
        /// 等宽垂直对齐形式画字符
        /// </summary>
        /// <param name="g">待绘图位置</param>
        /// <param name="brush">画刷</param>
        /// <param name="sf">sf文本格式</param>
        private void DrawWithCharAlignment(Graphics g, Brush brush, StringFormat sf)
        {
            // Empty text would divide by zero below, so it returns first.
            int cc = Text.Length;
            if (cc == 0)
            {
                return;
            }

            Rectangle rect = this.GetDrawContentRect(g);
            // Each character gets an equal slot from integer division. For example, width 100 and
            // 3 characters give 33-pixel slots and 1 unused pixel at the right.
            int cx = rect.Width / cc;
            int xPos = rect.Left;
            
            // Each character is centered in its slot. This changes the caller's StringFormat,
            // which is disposed right after.
            sf.Alignment = StringAlignment.Center;
            foreach (char c in this.Text)
            {
                Rectangle rcChar = new Rectangle(xPos, rect.Y, cx, rect.Height);
                g.DrawString(c.ToString(CultureInfo.CurrentCulture), this.TextFont, brush, rcChar, sf);
                xPos += cx;
            }
        }
    }
}
