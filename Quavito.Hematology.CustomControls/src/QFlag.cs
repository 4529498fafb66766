/*
 * Draws a flags table: a header strip with two captions and a scale from 0 to MaxValue, then one
 * row per QFlagData showing its name, its value, a bar scaled to the value and a dashed limit
 * marker. OnPaintBackground draws the grid, header and scale from the layout fields alone, and
 * OnPaint then draws the rows of the current data list on top. UpdateData and Clear replace that
 * list and request a repaint. OnSizeChanged keeps Height at the header plus a whole number of
 * rows, never fewer than MinRowCount.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 质控图上的Flags条的控件。
    /// </summary>
    public class QFlag : UserControl
    {
        /// <summary>
        /// Point size for the header captions and the row text. It is static, so every instance
        /// shares it; the font family comes from the control's Font at paint time.
        /// </summary>
        private static float fontSize = 10f;

        /// <summary>
        /// Point size for the scale numbers and the limit labels.
        /// </summary>
        private static float scaleFontSize = 7f;

        /// <summary>
        /// Designer container; Dispose releases it when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Gap between the value column and the scale origin. With the column widths below, the bar
        /// area starts at x = 240 + 90 + 20 = 350.
        /// </summary>
        private int graphLeftMargin = 20;   // 左边距

        /// <summary>
        /// Gap kept to the right of the bar area. The last scale tick and the warning boundary line
        /// both sit at Width - 36.
        /// </summary>
        private int graphRightMargin = 36; // 右边距

        /// <summary>
        /// Bar thickness; OnPaint centres the bar vertically in its row.
        /// </summary>
        private int graphHeight = 10;       // 条高

        /// <summary>
        /// The value that maps to the full bar width and to the last scale label. The setter keeps
        /// it above zero because bar and limit positions divide by it.
        /// </summary>
        private int maxValue = 100;          // 最大值

        /// <summary>
        /// Number of tick intervals: 21 ticks numbered 0 to 20, with a label on each even one,
        /// which gives 11 labels.
        /// </summary>
        private int scaleCount = 20;        // 刻度个数

        /// <summary>
        /// Header band height; data row n, counting from 0, starts at y = 24 + 40n.
        /// </summary>
        private int headerHeight = 24;      // 表格头高

        /// <summary>
        /// Row height, which is also the unit OnSizeChanged snaps Height to.
        /// </summary>
        private int rowHeight = 40;         // 行高

        /// <summary>
        /// The long and the short tick both end 2 pixels above the bottom of the header.
        /// </summary>
        private int longScaleLen = 4;       // 长刻度线长

        private int shortScaleLen = 2;      // 短刻度线长

        /// <summary>
        /// The name column spans x 0 to 240 and the value column spans 240 to 330. Header captions
        /// and row text are laid out in these boxes.
        /// </summary>
        private int paramNameWidth = 240;   // 参数名宽

        private int paramValueWidth = 90;  // 参数值宽 

        /// <summary>
        /// Row names are inset by this amount, so the name box spans x 18 to 240.
        /// </summary>
        private int paramNameLeftMargin = 18;   // 参数名左边距

        /// <summary>
        /// A single brush used for every fill and every text draw; each step sets its Color before
        /// use.
        /// </summary>
        private SolidBrush generalBrush = new SolidBrush(colorTable.DgvAlternateColor2);

        /// <summary>
        /// A single pen used for every line. Each step sets its colour, and OnPaint restores its
        /// DashStyle after drawing the dashed limit lines.
        /// </summary>
        private Pen generalPen = new Pen(colorTable.DgvVerticalSepratorLine);

        /// <summary>
        /// Being static, this is created before any instance field initializer runs, which the
        /// brush and pen initializers above depend on.
        /// </summary>
        private static RibbonProfesionalRendererColorTable colorTable = new RibbonProfesionalRendererColorTable();

        private string textParamName = "参数名";

        private string textParamValue = "参数值";

        /// <summary>
        /// Shared text layout. Each drawing step resets its alignment, and the constructor sets
        /// ellipsis trimming for text that overflows its box.
        /// </summary>
        private StringFormat sf = new StringFormat();

        /// <summary>
        /// Rows to draw; null means no rows. The list reference is kept, not copied.
        /// </summary>
        private List<QFlagData> data;

        /// <summary>
        /// The default floor of 6 rows gives a minimum height of 24 + 6 * 40 = 264.
        /// </summary>
        private int minRowCount = 6;

        /// <summary>
        /// 构造函数。
        /// </summary>
        public QFlag()
        {
            this.InitializeComponent();
            // Painting goes to an off-screen buffer first, so the background pass and the row pass
            // do not flicker.
            this.DoubleBuffered = true;
            this.sf.Trimming = StringTrimming.EllipsisCharacter;
        }

        /// <summary>
        /// 最大值，必须大于0. 
        /// </summary>
        public int MaxValue
        {
            get
            {
                return this.maxValue;
            }

            set
            {
                // Zero or negative values are ignored and the previous value is kept. No repaint
                // is requested, so a change shows on the next paint.
                if (value > 0)
                {
                    this.maxValue = value;
                }
            }
        }

        /// <summary>
        /// 表头参数名列的文字。
        /// </summary>
        public string TextParamName
        {
            get
            {
                return this.textParamName;
            }

            set
            {
                // No repaint is requested here; the new caption appears the next time the
                // background is painted.
                this.textParamName = value;
            }
        }

        /// <summary>
        /// 表头参数值列的文字。
        /// </summary>
        public string TextParamValue
        {
            get
            {
                return this.textParamValue;
            }

            set
            {
                this.textParamValue = value;
            }
        }

        /// <summary>
        /// 最少显示的行数。
        /// </summary>
        public int MinRowCount
        {
            get
            {
                return this.minRowCount;
            }

            set
            {
                // Acts only when the value changes. Negative values are clamped to 0. The control
                // grows to the new minimum but never shrinks: 3 rows give minHeight = 24 + 3 * 40
                // = 144.
                if (this.minRowCount != value)
                {
                    this.minRowCount = value < 0 ? 0 : value;
                    int minHeight = this.headerHeight + this.minRowCount * this.rowHeight;
                    if (this.Height < minHeight)
                    {
                        // Setting Height raises OnSizeChanged, which snaps the height again; any
                        // height of the form 24 + 40n maps back to itself.
                        this.Height = minHeight;
                    }
                }
            }
        }

        /// <summary>
        /// 更新数据。
        /// </summary>
        /// <param name="valuedata">数据源，保存Flags的参数名与根据质控报告算出的参数值。</param>
        public void UpdateData(List<QFlagData> valuedata)
        {
            // The caller's list is used directly, so later changes to it show on the next repaint.
            this.data = valuedata;
            Invalidate();
        }

        /// <summary>
        /// 清屏。
        /// </summary>
        public void Clear()
        {
            if (this.data != null)
            {
                this.data = null;
            }

            // Only the rows are removed; the background grid and the scale are still painted.
            this.Invalidate();
        }

        /// <summary>
        /// 当在控件上改变控件尺寸时进行操作
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // Rounds the body height to the nearest whole number of rows. Height 207 gives (207 -
            // 24 + 20 - 2) / 40 = 5, which is raised to the floor of 6, so Height becomes 264.
            // Height 300 gives 294 / 40 = 7 rows and becomes 304.
            int newHeight = (this.Height - this.headerHeight + this.rowHeight / 2 - 2) / this.rowHeight;
            if (newHeight < this.minRowCount)
            {
                newHeight = this.minRowCount;
            }

            // Assigning Height runs this method again, but 24 + 40n gives n rows once more, so the
            // height stays the same and the repetition stops.
            this.Height = this.headerHeight + newHeight * this.rowHeight;
        }

        /// <summary>
        /// 背景重绘.
        /// </summary>
        /// <param name="pevent">图形参数</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // BeginContainer saves the Graphics state, so EndContainer at the end undoes the
            // smoothing and text settings made below.
            System.Drawing.Drawing2D.GraphicsContainer state = pevent.Graphics.BeginContainer();
            pevent.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            pevent.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // Paint alternate lines.
            this.generalBrush.Color = colorTable.DgvAlternateColor1;
            // The whole area first takes the first alternate colour; the loop below then paints
            // over every other row.
            pevent.Graphics.FillRectangle(this.generalBrush, this.ClientRectangle);

            // Starts at the second data row (y = 64) and steps two rows at a time, so rows 1, 3, 5
            // and so on get the second colour.
            int i = this.headerHeight + this.rowHeight;
            this.generalBrush.Color = colorTable.DgvAlternateColor2;
            while (i < this.Height)
            {
                pevent.Graphics.FillRectangle(this.generalBrush, new Rectangle(0, i, this.Width, this.rowHeight));
                i += 2 * this.rowHeight;
            }

            // 绘制横分割线
            int startx = 0;
            int endx = this.Width;
            // Row borders start at y = 64, the bottom of the first row. The header band painted
            // next covers the top 24 pixels.
            int k = this.headerHeight + this.rowHeight;
            this.generalPen.Color = colorTable.DgvHorizontalSepratorLine;

            while (k < this.Height)
            {
                pevent.Graphics.DrawLine(this.generalPen, new Point(startx, k), new Point(endx, k));
                k += this.rowHeight;
            }

            // Painted after the row fills, so it covers whatever they left in the header band.
            this.DrawDgvColumnHeaderBackground(new Rectangle(0, 0, this.Width, this.headerHeight), pevent.Graphics);

            Rectangle rname = new Rectangle(0, 0, this.paramNameWidth, this.headerHeight);
            Rectangle rvalue = new Rectangle(this.paramNameWidth, 0, this.paramValueWidth, this.headerHeight);
            // Header captions are centred both horizontally and vertically in their column boxes.
            using (Font ft = new Font(this.Font.FontFamily, fontSize))
            {
                this.sf.Alignment = StringAlignment.Center;
                this.sf.LineAlignment = StringAlignment.Center;
                this.generalBrush.Color = colorTable.CommonText;
                pevent.Graphics.DrawString(this.textParamName, ft, this.generalBrush, rname, this.sf);
                pevent.Graphics.DrawString(this.TextParamValue, ft, this.generalBrush, rvalue, this.sf);
            }

            // Pixels per tick interval. With Width 600: (600 - 240 - 90 - 20 - 36) / 20 = 10.7.
            float unitary = (this.Width - this.paramNameWidth - this.paramValueWidth - this.graphLeftMargin - this.graphRightMargin) * 1F / this.scaleCount;
            // Long ticks run from y 18 to 22 and short ticks from y 20 to 22.
            int top = this.headerHeight - this.longScaleLen - 2;
            int top1 = this.headerHeight - this.shortScaleLen - 2;
            int bottom = this.headerHeight - 2;
            int x = this.paramNameWidth + this.paramValueWidth + this.graphLeftMargin;
            this.generalPen.Color = colorTable.QflagScale;
            this.generalBrush.Color = colorTable.CommonText;
            // The label box is two intervals wide and centred on the current long tick. The Far
            // line alignment places the label at the bottom of the box, just above the tick.
            RectangleF rf = new RectangleF(x - unitary, 0, 2F * unitary, this.headerHeight - this.longScaleLen - 2);
            // These alignments are saved here and put back once the scale is drawn.
            StringAlignment oldAlignment = this.sf.Alignment;
            StringAlignment oldLineAlignment = this.sf.LineAlignment;
            this.sf.Alignment = StringAlignment.Center;
            this.sf.LineAlignment = StringAlignment.Far;
            using (Font font = new Font(this.Font.FontFamily, scaleFontSize, FontStyle.Regular))
            {
                for (int idx = 0; idx <= this.scaleCount; idx++)
                {
                    if (idx % 2 == 0)
                    {
                        pevent.Graphics.DrawLine(this.generalPen, new Point(x, top), new Point(x, bottom));
                        // Integer arithmetic, evaluated left to right. With MaxValue 100, idx 6
                        // gives 3 * 100 / 10 = 30. With MaxValue 15, idx 2 gives 15 / 10, which
                        // truncates to 1.
                        pevent.Graphics.DrawString((idx / 2 * this.maxValue / (this.scaleCount / 2)).ToString(), font, this.generalBrush, rf, this.sf);
                        // Moves only on labelled ticks, two intervals at a time, so the box stays
                        // centred on the next even tick.
                        rf.X += 2F * unitary;
                    }
                    else
                    {
                        pevent.Graphics.DrawLine(this.generalPen, new Point(x, top1), new Point(x, bottom));
                    }

                    // Recomputed from the origin each time instead of added up step by step, so
                    // int truncation does not build up. At 10.7 pixels per interval, idx 0 gives
                    // 360 and idx 1 gives 371. For Width 600, idx 19 gives 350 + 214 = 564, which
                    // is Width - 36.
                    x = this.paramNameWidth + this.paramValueWidth + this.graphLeftMargin + (int)((idx + 1) * unitary);
                }
            }

            this.sf.Alignment = oldAlignment;
            this.sf.LineAlignment = oldLineAlignment;

            // 分割线
            int sepx = this.paramNameWidth;
            // Header separators at the two column boundaries. Each is a pair of one-pixel lines in
            // two colours, at x and x + 1.
            int sepy = 0;
            int sepy1 = this.headerHeight;
            this.generalPen.Color = colorTable.SepratorLine1;
            pevent.Graphics.DrawLine(this.generalPen, new Point(sepx, sepy), new Point(sepx, sepy1));
            this.generalPen.Color = colorTable.SepratorLine2;
            sepx += 1;
            pevent.Graphics.DrawLine(this.generalPen, new Point(sepx, sepy), new Point(sepx, sepy1));

            sepx = this.paramNameWidth + this.paramValueWidth;
            this.generalPen.Color = colorTable.SepratorLine1;
            pevent.Graphics.DrawLine(this.generalPen, new Point(sepx, sepy), new Point(sepx, sepy1));
            this.generalPen.Color = colorTable.SepratorLine2;
            sepx += 1;
            pevent.Graphics.DrawLine(this.generalPen, new Point(sepx, sepy), new Point(sepx, sepy1));

            // 垂直线
            sepx = this.paramNameWidth;
            // Body column lines run from the bottom of the header to the bottom of the control, at
            // x 240 and x 330.
            sepy = this.headerHeight;
            sepy1 = this.Height;
            this.generalPen.Color = colorTable.DgvVerticalSepratorLine;
            pevent.Graphics.DrawLine(this.generalPen, new Point(sepx, sepy), new Point(sepx, sepy1));

            // 参数值列边界
            sepx = this.paramNameWidth + this.paramValueWidth;
            pevent.Graphics.DrawLine(this.generalPen, new Point(sepx, sepy), new Point(sepx, sepy1));

            // 刻度尺右边界
            sepx = this.Width - this.graphRightMargin;
            // Marks the right edge of the bar area, where MaxValue lies, in the warning colour.
            this.generalPen.Color = colorTable.CommonWarning;
            pevent.Graphics.DrawLine(this.generalPen, new Point(sepx, sepy), new Point(sepx, sepy1));

            this.generalPen.Color = colorTable.DgvVerticalSepratorLine;
            // Width - 1 and Height - 1 keep the one-pixel outline inside the client area.
            pevent.Graphics.DrawRectangle(this.generalPen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            pevent.Graphics.EndContainer(state);
        }

        /// <summary>
        /// 控件重绘。
        /// </summary>
        /// <param name="e">图形参数</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Rows are drawn over the background that OnPaintBackground painted. The Graphics
            // state is saved and restored the same way as there.
            System.Drawing.Drawing2D.GraphicsContainer state = e.Graphics.BeginContainer();
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // 条起始横坐标
            int x = this.paramNameWidth + this.paramValueWidth + this.graphLeftMargin;

            // 条最大长度
            int w = this.Width - x - this.graphRightMargin;

            // 条起始纵坐标
            int y = this.headerHeight + (this.rowHeight - this.graphHeight) / 2;

            // 警告线
            int limitX = 0;
            // Each limit marker spans the full height of its row.
            int limitY = this.headerHeight;
            int limitY1 = this.headerHeight + this.rowHeight;

            int valueLen;
            Rectangle rName = new Rectangle(this.paramNameLeftMargin, this.headerHeight, this.paramNameWidth - this.paramNameLeftMargin, this.rowHeight);
            Rectangle rValue = new Rectangle(this.paramNameWidth, this.headerHeight, this.paramValueWidth, this.rowHeight);
            // Nothing is drawn when the bar area has no width, which happens when the control is
            // 386 pixels wide or less, or when there are no rows.
            if (w > 0 && this.data != null && this.data.Count > 0)
            {
                this.generalBrush.Color = colorTable.CommonText;
                // The dash style is saved and restored at the end, because the background pass
                // uses the same pen and never sets DashStyle.
                System.Drawing.Drawing2D.DashStyle bk = this.generalPen.DashStyle;
                this.generalPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                this.generalPen.Color = colorTable.CommonWarning;
                using (Font font = new Font(this.Font.FontFamily, fontSize))
                {
                    foreach (QFlagData tdata in this.data)
                    {
                        // Reset for each row, because the value text below switches the alignment
                        // to centred.
                        this.sf.LineAlignment = StringAlignment.Center;
                        this.sf.Alignment = StringAlignment.Near;

                        // 参数名
                        e.Graphics.DrawString(tdata.ParamName, font, this.generalBrush, rName, this.sf);
                        this.sf.Alignment = StringAlignment.Center;

                        // 参数值
                        e.Graphics.DrawString(tdata.ParamValue.ToString(), font, this.generalBrush, rValue, this.sf);

                        // Flags条
                        valueLen = tdata.ParamValue * w / this.maxValue;
                        // Bar length in whole pixels. Value 45 with w 214 and MaxValue 100 gives
                        // 45 * 214 / 100 = 96 pixels. Values above MaxValue are capped to the full
                        // width, and a length of zero or less draws no bar.
                        valueLen = valueLen > w ? w : valueLen;
                        // The bar is graphHeight tall starting at y, which centres it in the row:
                        // the first row has y = 24 + (40 - 10) / 2 = 39.
                        Rectangle r = new Rectangle(x, y, valueLen, this.graphHeight);
                        if (valueLen > 0)
                        {
                            // Only a value strictly above the limit gets the warning bar; a value
                            // equal to the limit gets the normal bar.
                            if (tdata.ParamValue > tdata.LimitValue)
                            {
                                this.DrawQFlagWarning(e.Graphics, r);
                            }
                            else
                            {
                                this.DrawQFlagNormal(e.Graphics, r);
                            }
                        }

                        // Limit线
                        limitX = this.paramNameWidth + this.paramValueWidth + this.graphLeftMargin + w * tdata.LimitValue / this.maxValue;
                        // The limit position is scaled like the bar but is not capped. Limit 30
                        // with w 214 gives 350 + 64 = 414, and a limit above MaxValue lands to the
                        // right of the boundary line.
                        e.Graphics.DrawLine(this.generalPen, new Point(limitX, limitY), new Point(limitX, limitY1));
                        using (Font smallFont = new Font(this.Font.FontFamily, scaleFontSize, FontStyle.Regular))
                        {
                            // The brush switches to the warning colour for the limit number, which
                            // is drawn at the top of the marker. The old colour is restored
                            // afterwards so the next row's text keeps the text colour.
                            Color bkColor = this.generalBrush.Color;
                            this.generalBrush.Color = colorTable.CommonWarning;
                            e.Graphics.DrawString(tdata.LimitValue.ToString(), smallFont, this.generalBrush, new PointF(limitX, limitY));
                            this.generalBrush.Color = bkColor;
                        }

                        // Moves every per-row rectangle and coordinate down by one row together.
                        rName.Y += this.rowHeight;
                        rValue.Y += this.rowHeight;
                        y += this.rowHeight;
                        limitY += this.rowHeight;
                        limitY1 += this.rowHeight;
                    }
                }

                this.generalPen.DashStyle = bk;
            }

            e.Graphics.EndContainer(state);
        }

        /// <summary>
        /// 增加一个有表头样式的图块。
        /// </summary>
        /// <param name="g">传入的g。</param>
        /// <param name="r">绘制的范围</param>
        private void DrawDgvColumnHeaderBackground(Rectangle r, Graphics g)
        {
            // Throws before any drawing if no Graphics object is passed.
            if (g == null)
            {
                throw new System.ArgumentNullException("g");
            }

            // A LinearGradientBrush cannot be built on an empty rectangle, so a zero or negative
            // size returns without drawing anything.
            if (r.Width <= 0 || r.Height <= 0)
            {
                return;
            }

            var backup = g.SmoothingMode;
            // Smoothing is switched off for the fill and restored afterwards.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

            Color[] colors = new Color[] 
            { 
                colorTable.DgvColumnHeader1, 
                colorTable.DgvColumnHeader2, 
                colorTable.DgvColumnHeader3, 
                colorTable.DgvColumnHeader4, 
                colorTable.DgvColumnHeader5 
            };
            // Five stops, one for each of the five colours, running from 0 at the top to 1 at the
            // bottom. The two colours passed to the brush constructor are replaced by this blend.
            float[] positions = new float[] { 0F, 0.05F, 0.09F, 0.9F, 1F };
            var colorBlend = new System.Drawing.Drawing2D.ColorBlend();
            colorBlend.Colors = colors;
            colorBlend.Positions = positions;
            Rectangle bounds = r;
            // A 90-degree angle runs the gradient from top to bottom.
            using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(bounds, Color.Black, Color.White, 90F))
            {
                brush.InterpolationColors = colorBlend;
                g.FillRectangle(brush, bounds);
            }

            g.SmoothingMode = backup;
        }

        /// <summary>
        ///  据传入的rectangle绘制正常条。
        /// </summary>
        /// <param name="g">传入的g。</param>
        /// <param name="bounds">绘制的范围</param>
        private void DrawQFlagNormal(Graphics g, Rectangle bounds)
        {
            if (g == null)
            {
                throw new System.ArgumentNullException("g");
            }

            var backup = g.SmoothingMode;
            // Unlike the header helper, this method has no size check. OnPaint calls it only with
            // a positive width and a height of graphHeight.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

            Color[] colors = new Color[] 
            { 
                colorTable.QflagNormal1, 
                colorTable.QflagNormal2, 
                colorTable.QflagNormal3 
            };
            // Three stops: the first two colours blend over the top 30 percent of the bar and the
            // last two over the rest.
            float[] positions = new float[] { 0F, 0.3F, 1F };
            var colorBlend = new System.Drawing.Drawing2D.ColorBlend();
            colorBlend.Colors = colors;
            colorBlend.Positions = positions;
            Rectangle r = bounds;
            using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(r, Color.Black, Color.White, 90F))
            {
                brush.InterpolationColors = colorBlend;
                g.FillRectangle(brush, bounds);
            }

            g.SmoothingMode = backup;
        }

        /// <summary>
        /// 据传入的rectangle绘制警告条。
        /// </summary>
        /// <param name="g">传入的g。</param>
        /// <param name="bounds">绘制的范围</param>
        private void DrawQFlagWarning(Graphics g, Rectangle bounds)
        {
            if (g == null)
            {
                throw new System.ArgumentNullException("g");
            }

            var backup = g.SmoothingMode;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

            Color[] colors = new Color[] 
            { 
                colorTable.QflagWarning1, 
                colorTable.QflagWarning2,
                colorTable.QflagWarning3 
            };
            // Same layout as the normal bar, but with the warning colours.
            float[] positions = new float[] { 0F, 0.3F, 1F };
            var colorBlend = new System.Drawing.Drawing2D.ColorBlend();
            colorBlend.Colors = colors;
            colorBlend.Positions = positions;
            Rectangle r = bounds;
            using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(r, Color.Black, Color.White, 90F))
            {
                brush.InterpolationColors = colorBlend;
                g.FillRectangle(brush, bounds);
            }

            g.SmoothingMode = backup;
        }

        /// <summary>
        /// Release resource.
        /// </summary>
        /// <param name="disposing">bool disposing</param>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released first, then the shared drawing objects.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            if (disposing)
            {
                // Each object is set to null after disposal, so a second Dispose call skips it.
                if (this.generalBrush != null)
                {
                    this.generalBrush.Dispose();
                    this.generalBrush = null;
                }

                if (this.generalPen != null)
                {
                    this.generalPen.Dispose();
                    this.generalPen = null;
                }

                if (this.sf != null)
                {
                    this.sf.Dispose();
                    this.sf = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // QFlag
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.Name = "QFlag";
            this.Size = new System.Drawing.Size(280, 207);
            this.ResumeLayout(false);
        }
    }
}
