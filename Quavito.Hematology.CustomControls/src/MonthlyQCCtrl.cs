/*
 * Draws a monthly QC chart through the SingleQCBase overrides: SetData stores results in lot
 * order, TranslateData turns them into date columns and point groups through Translator,
 * SplitCanvas and SetScrollBar size the graph and date areas, and DrawFrame paints each graph and
 * the date row at the current scroll offsets. GetPrintDataPath reuses the same PaintGraph and
 * PaintDates routines to draw into bitmaps. All these steps share lots, drawData, slots and
 * slotDateIndex; slots and slotDateIndex are always replaced together with equal lengths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 月质控图：2或3个水平、每个水平两个批号的质控点，按日期列画在均值±1/2/3SD线之间；
    /// 可画在一张图上或每个水平一张图，下方为日期行，批号之间有分割线。
    /// </summary>
    [ToolboxItem(true)]
    public class MonthlyQCCtrl : SingleQCBase
    {
        /// <summary>
        /// 质控数据，每个水平依次为批号1、批号2
        /// </summary>
        private SqcResult[] lots = new SqcResult[0];
        /// <summary>
        /// Read by PaintGraph as lot 1 of a level at index 2*level and lot 2 at 2*level+1.
        /// </summary>
        private List<SqcDrawPoints[]> drawData = new List<SqcDrawPoints[]>();
        /// <summary>
        /// 每一列的日期
        /// </summary>
        private List<MonthlyQCDatetime> slots = new List<MonthlyQCDatetime>();
        /// <summary>
        /// 每一列所在日期的序号，用于斑马纹
        /// </summary>
        private int[] slotDateIndex = new int[0];
        private bool showOnOneGraph = true;
        /// <summary>
        /// Only Month changes behavior in TranslateData; any other value, the default SpanMonth
        /// included, passes oneMonth as false.
        /// </summary>
        private SingleQCDataType sqcDataRangeType = SingleQCDataType.SpanMonth;
        /// <summary>
        /// Any value other than All is passed to ComputeDrawPointsTimeRange as true; the value
        /// itself also goes to ToMonthDrawPoints.
        /// </summary>
        private MonthlyQCPoint sqcShowType = MonthlyQCPoint.OnePointPerDay;
        private string levelHStr = "高";
        private string levelMStr = "中";
        private string levelLStr = "低";
        private Color sqcLevel2InControlColor = Color.Green;
        private Color sqcLevel3InControlColor = Color.Blue;
        private Color sqcLotSplitLineColor = Color.Blue;
        private DashStyle sqcLotSplitLineStyle = DashStyle.Dash;
        private int sqcLotSplitLineWidth = 1;
        private Color sqcSeqBackColor = Color.FromArgb(163, 163, 163);
        private Color sqcSeqZebraBackColor = Color.FromArgb(196, 196, 196);
        private Color sqcTrendZebraColor = Color.FromArgb(246, 246, 246);

        /// <summary>
        /// 所有水平画在一张图上，改变时重画
        /// </summary>
        [Category("SingleQCBase")]
        public bool ShowOnOneGraph
        {
            get { return showOnOneGraph; }
            set
            {
                // Only a real change re-renders, since the graph count and the canvas split depend
                // on this flag.
                if (showOnOneGraph != value)
                {
                    showOnOneGraph = value;
                    Render();
                }
            }
        }

        /// <summary>
        /// Month时从数据第一天所在月的1号开始显示
        /// </summary>
        [Category("SingleQCBase")]
        public SingleQCDataType SqcDataRangeType
        {
            get { return sqcDataRangeType; }
            // Unlike ShowOnOneGraph this does not re-render; it takes effect at the next
            // TranslateData.
            set { sqcDataRangeType = value; }
        }

        [Category("SingleQCBase")]
        public MonthlyQCPoint SqcShowType
        {
            get { return sqcShowType; }
            set { sqcShowType = value; }
        }

        public string LevelHStr
        {
            get { return levelHStr; }
            set { levelHStr = value; }
        }

        public string LevelMStr
        {
            get { return levelMStr; }
            set { levelMStr = value; }
        }

        public string LevelLStr
        {
            get { return levelLStr; }
            set { levelLStr = value; }
        }

        /// <summary>
        /// 第二个水平在控点和走势线的颜色（第一个水平用SqcInControlPointColor）
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcLevel2InControlColor
        {
            get { return sqcLevel2InControlColor; }
            set { sqcLevel2InControlColor = value; }
        }

        [Category("SingleQCBase")]
        public Color SqcLevel3InControlColor
        {
            get { return sqcLevel3InControlColor; }
            set { sqcLevel3InControlColor = value; }
        }

        [Category("SingleQCBase")]
        public Color SqcLotSplitLineColor
        {
            get { return sqcLotSplitLineColor; }
            set { sqcLotSplitLineColor = value; }
        }

        [Category("SingleQCBase")]
        public DashStyle SqcLotSplitLineStyle
        {
            get { return sqcLotSplitLineStyle; }
            set { sqcLotSplitLineStyle = value; }
        }

        [Category("SingleQCBase")]
        public int SqcLotSplitLineWidth
        {
            get { return sqcLotSplitLineWidth; }
            // Zero or negative widths are ignored and the previous width is kept.
            set { if (value > 0) { sqcLotSplitLineWidth = value; } }
        }

        /// <summary>
        /// 日期行的背景色，相邻日期交替使用SqcSeqZebraBackColor
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcSeqBackColor
        {
            get { return sqcSeqBackColor; }
            set { sqcSeqBackColor = value; }
        }

        [Category("SingleQCBase")]
        public Color SqcSeqZebraBackColor
        {
            get { return sqcSeqZebraBackColor; }
            set { sqcSeqZebraBackColor = value; }
        }

        /// <summary>
        /// 走势图中隔一个日期的列的背景色
        /// </summary>
        [Category("SingleQCBase")]
        public Color SqcTrendZebraColor
        {
            get { return sqcTrendZebraColor; }
            set { sqcTrendZebraColor = value; }
        }

        /// <summary>
        /// 两个水平的数据（每个水平批号1、批号2），下次Render时显示
        /// </summary>
        public void SetData(SqcResult level1Lot1, SqcResult level1Lot2, SqcResult level2Lot1, SqcResult level2Lot2)
        {
            // Index order matters: each level takes two consecutive entries, and LevelCount is
            // half the array length.
            lots = new SqcResult[] { level1Lot1, level1Lot2, level2Lot1, level2Lot2 };
        }

        /// <summary>
        /// 三个水平的数据
        /// </summary>
        public void SetData(SqcResult level1Lot1, SqcResult level1Lot2, SqcResult level2Lot1, SqcResult level2Lot2,
            SqcResult level3Lot1, SqcResult level3Lot2)
        {
            lots = new SqcResult[] { level1Lot1, level1Lot2, level2Lot1, level2Lot2, level3Lot1, level3Lot2 };
        }

        public override void ClearData()
        {
            // Empties all four data fields together so slots and slotDateIndex keep matching
            // lengths, then requests a repaint with Invalidate.
            lots = new SqcResult[0];
            drawData = new List<SqcDrawPoints[]>();
            slots = new List<MonthlyQCDatetime>();
            slotDateIndex = new int[0];
            Invalidate();
        }

        /// <summary>
        /// 生成图例图片（各水平的颜色和名称）
        /// </summary>
        public string GetLegendDataPath(Size size, string pathDir)
        {
            // A zero or negative size is raised to one pixel, since Bitmap rejects empty
            // dimensions.
            using (Bitmap bmp = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height)))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(SqcBackColor);
                g.SmoothingMode = SmoothingMode.HighQuality;
                // The dot is capped at the image height; LevelCount is at least 1, so one entry is
                // drawn even with no data.
                int count = LevelCount, dot = Math.Min(SqcPointSize, bmp.Height);
                for (int level = 0; level < count; level++)
                {
                    // Each level gets an equal share of the width: three levels on a 300-pixel
                    // image start at x = 0, 100 and 200.
                    float x = level * bmp.Width / (float)count;
                    GeneralBrush.Color = GetLevelColor(level);
                    g.FillEllipse(GeneralBrush, x, (bmp.Height - dot) / 2f, dot, dot);
                    GeneralBrush.Color = SqcTableLineColor;
                    SizeF textSize = g.MeasureString(GetLevelName(level), SqcFont);
                    g.DrawString(GetLevelName(level), SqcFont, GeneralBrush, x + dot + SqcSeperatorSpaceH, (bmp.Height - textSize.Height) / 2f);
                }
                return SingleQCCtrl.SavePrintImage(bmp, pathDir, true);
            }
        }

        /// <summary>
        /// 生成打印图片：一张图或每个水平一张，宽高比为ratio
        /// </summary>
        public void GetPrintDataPath(float ratio, string pathDir, ref string[] files)
        {
            // With no DC nothing is drawn and files keeps the array passed in.
            if (DC == null)
            {
                return;
            }
            // Width covers the left labels, one column per slot plus one spare, and a margin: 30
            // slots at SqcHSpace 20 give 620 pixels of columns after LeftSideW. Height holds one
            // graph of 8 SD spaces, two gaps and the date row.
            int width = LeftSideW + (slots.Count + 1) * SqcHSpace + SqcSeperatorSpaceH;
            int height = SqcTopPadding + 8 * SqcSDSpace + 2 * SqcSeperatorSpaceV + RowHeight;
            // The bitmap only grows to reach the ratio: 600x300 with ratio 3 becomes 900 wide, and
            // height stays 300 since 900/3 is 300; a zero or negative ratio keeps the natural
            // size.
            if (ratio > 0)
            {
                width = Math.Max(width, (int)(height * ratio));
                height = Math.Max(height, (int)(width / ratio));
            }
            List<string> result = new List<string>();
            // Each image holds one graph and its own date row, so per-level mode gives one file
            // per level; x0 equals LeftSideW, so the scroll position is ignored.
            for (int graph = 0; graph < GraphCount; graph++)
            {
                using (Bitmap bmp = new Bitmap(width, height))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(SqcBackColor);
                    int right = LeftSideW + (slots.Count + 1) * SqcHSpace;
                    PaintGraph(g, LeftSideW, right, SqcTopPadding, LeftSideW, graph);
                    PaintDates(g, LeftSideW, right, SqcTopPadding + 8 * SqcSDSpace + SqcSeperatorSpaceV, LeftSideW);
                    result.Add(SingleQCCtrl.SavePrintImage(bmp, pathDir, true));
                }
            }
            files = result.ToArray();
        }

        private int LevelCount
        {
            // Two lots per level and at least one level: six lots give three, no data still gives
            // one.
            get { return Math.Max(1, lots.Length / 2); }
        }

        private int GraphCount
        {
            get { return showOnOneGraph ? 1 : LevelCount; }
        }

        private int RowHeight
        {
            // One text line padded above and below; it sets the date row height, the print height
            // and the date clip.
            get { return CharHeight + 2 * SqcSeperatorSpaceV; }
        }

        protected override void PreProcess()
        {
            base.PreProcess();
            // The left margin must fit the info strings, the value labels and the three level
            // names; the +1 offsets the truncating cast of each measured width.
            SqcInfoStrMaxWidth = CalcSqcInfoStrMaxWidth();
            SqcValueLabelStrMaxWidth = ValueLabelMaxWidth;
            foreach (string name in new string[] { levelHStr, levelMStr, levelLStr })
            {
                SqcValueLabelStrMaxWidth = Math.Max(SqcValueLabelStrMaxWidth, (int)DC.MeasureString(name ?? string.Empty, SqcFont).Width + 1);
            }
            LeftSideW = 2 * SqcSeperatorSpaceH + Math.Max(SqcInfoStrMaxWidth, SqcValueLabelStrMaxWidth);
            RightSideW = 2 * SqcSeperatorSpaceH + ScrollV.Width;
        }

        protected override void SplitCanvas()
        {
            base.SplitCanvas();
            // 每张图：均值在4倍SD间距处，上下各3条SD线，再各留一个间距；图之间留SqcHSpace
            int graphsHeight = GraphCount * 8 * SqcSDSpace + (GraphCount - 1) * SqcHSpace;
            // Width is clamped at zero when the control is narrower than both side margins.
            GraphicRect = new Rectangle(LeftSideW, SqcTopPadding, Math.Max(0, Width - LeftSideW - RightSideW), graphsHeight);
            SeqRect = new Rectangle(LeftSideW, GraphicRect.Bottom + SqcSeperatorSpaceV, GraphicRect.Width, RowHeight);
            // TableRect points at the date row, and SetScrollBar uses its Bottom for the vertical
            // range.
            TableRect = SeqRect;
        }

        protected override void TranslateData()
        {
            base.TranslateData();
            List<SqcResult> data = lots.ToList();
            bool oneMonth = sqcDataRangeType == SingleQCDataType.Month;
            DateTime begin, end;
            // When ComputeDrawPointsBeninAndEndTime returns false, slots is empty and no date
            // columns are drawn.
            slots = Translator.ComputeDrawPointsBeninAndEndTime(data, out begin, out end, oneMonth)
                ? Translator.ComputeDrawPointsTimeRange(data, begin, end, sqcShowType != MonthlyQCPoint.All)
                : new List<MonthlyQCDatetime>();
            // A null result becomes an empty list so the Count checks in PaintGraph still work.
            drawData = Translator.ToMonthDrawPoints(data, sqcShowType, oneMonth) ?? new List<SqcDrawPoints[]>();
            // Numbers each column's calendar date from 0: columns on 3, 3, 4, 6 March get 0, 0, 1,
            // 2. Odd numbers choose the zebra colors, and a change marks where PaintDates writes
            // the day.
            slotDateIndex = new int[slots.Count];
            for (int i = 1; i < slots.Count; i++)
            {
                slotDateIndex[i] = slotDateIndex[i - 1] + (slots[i].Time.Date == slots[i - 1].Time.Date ? 0 : 1);
            }
        }

        protected override void SetScrollBar()
        {
            // Covers every column plus one spare, matching the x positions used in drawing.
            int hRange = (slots.Count + 1) * SqcHSpace;
            ScrollH.Location = new Point(0, Height - ScrollH.Height);
            ScrollH.Width = Width - ScrollV.Width;
            // Shown only when the columns are wider than a graph area that has some width.
            ScrollH.Visible = hRange > GraphicRect.Width && GraphicRect.Width > 0;
            ScrollH.Minimum = 0;
            ScrollH.LargeChange = Math.Max(1, GraphicRect.Width);
            ScrollH.SmallChange = Math.Max(1, SqcHSpace);
            // 最大值加上LargeChange才能滚动到最右侧
            ScrollH.Maximum = ScrollH.Visible ? hRange - GraphicRect.Width + ScrollH.LargeChange : 0;

            // Date row bottom plus room for the horizontal bar: a row ending at 500 with a
            // 17-pixel bar on a 400-pixel control gives Maximum 517 - 400 + 400 = 517.
            int vRange = TableRect.Bottom + ScrollH.Height;
            ScrollV.Location = new Point(Width - ScrollV.Width, 0);
            ScrollV.Height = Height;
            ScrollV.Visible = vRange > Height;
            ScrollV.Minimum = 0;
            ScrollV.LargeChange = Math.Max(1, Height);
            ScrollV.SmallChange = Math.Max(1, SqcSDSpace);
            ScrollV.Maximum = ScrollV.Visible ? vRange - Height + ScrollV.LargeChange : 0;
        }

        protected override void DrawFrame()
        {
            // Column 0 starts at the graph's left edge shifted by the horizontal scroll, so
            // scrolling right moves every column left.
            int x0 = GraphicRect.Left - ScrollH.Value;
            for (int graph = 0; graph < GraphCount; graph++)
            {
                // Graphs are stacked 8 SD spaces plus SqcHSpace apart, the spacing SplitCanvas
                // reserved, and all shift up by the vertical scroll.
                PaintGraph(DC, GraphicRect.Left, GraphicRect.Right, GraphicRect.Top - ScrollV.Value + graph * (8 * SqcSDSpace + SqcHSpace), x0, graph);
            }
            PaintDates(DC, GraphicRect.Left, GraphicRect.Right, SeqRect.Top - ScrollV.Value, x0);
        }

        private string GetLevelName(int level)
        {
            // Level 0 takes the high name, 1 the middle, and any higher level the low name.
            return level == 0 ? levelHStr : (level == 1 ? levelMStr : levelLStr);
        }

        private Color GetLevelColor(int level)
        {
            return level == 0 ? SqcInControlPointColor : (level == 1 ? sqcLevel2InControlColor : sqcLevel3InControlColor);
        }

        private static Pen CreatePen(Color color, int width, DashStyle style)
        {
            return new Pen(color, width) { DashStyle = style };
        }

        /// <summary>
        /// 画一张图：斑马纹、SD线、边框、标签，以及该图各水平的走势线、质控点和批号分割线。
        /// x0为第0列的横坐标，第c列在x0 + c * SqcHSpace。
        /// </summary>
        private void PaintGraph(Graphics g, int left, int right, int top, int x0, int graph)
        {
            // Line k (1 to 7) lies k SD spaces below top, from +3SD at k=1 through the mean at k=4
            // to -3SD at k=7, leaving one empty space above and below in the 8-space area.
            int v = SqcSDSpace, h = SqcHSpace;
            // The container keeps the smoothing and clip set here from leaking into later drawing
            // on the same Graphics; EndContainer restores them.
            GraphicsContainer container = g.BeginContainer();
            g.SmoothingMode = SmoothingMode.HighQuality;
            GeneralBrush.Color = SqcTableLineColor;
            string[] labels = { "+3" + SDStr, "+2" + SDStr, "+1" + SDStr, "Mean", "-1" + SDStr, "-2" + SDStr, "-3" + SDStr };
            for (int k = 1; k <= 7; k++)
            {
                // Labels are drawn before the clip is set, so they land in the left margin outside
                // the graph area.
                g.DrawString(labels[k - 1], SqcFont, GeneralBrush, SqcSeperatorSpaceH, top + k * v - CharHeight / 2f);
            }
            if (!showOnOneGraph)
            {
                g.DrawString(GetLevelName(graph), SqcFont, GeneralBrush, SqcSeperatorSpaceH, top);
            }

            // Clipping keeps columns scrolled outside the graph, and their points, off the
            // margins.
            g.SetClip(new Rectangle(left, top, right - left, 8 * v));
            using (SolidBrush zebra = new SolidBrush(sqcTrendZebraColor))
            {
                for (int c = 0; c < slots.Count; c++)
                {
                    if (slotDateIndex[c] % 2 == 1)
                    {
                        // Every column of an odd-numbered date gets a column-wide stripe centered
                        // on it: with SqcHSpace 20 and x0 100, column 2 is centered at 160 and
                        // filled from 150 to 170.
                        g.FillRectangle(zebra, x0 + (c + 1) * h - h / 2f, top, h, 8 * v);
                    }
                }
            }
            using (Pen mean = CreatePen(SqcMeanLineColor, SqcMeanLineWidth, SqcMeanLineStyle))
            using (Pen sd1 = CreatePen(SqcSDLineColor, SqcHGridLineWidth, SqcSDLineStyle))
            using (Pen sd2 = CreatePen(Sqc2SDLineColor, SqcHGridLineWidth, Sqc2SDLineStyle))
            using (Pen sd3 = CreatePen(Sqc3SDLineColor, SqcHGridLineWidth, Sqc3SDLineStyle))
            using (Pen lb = CreatePen(SqcLBBorderLineColor, SqcLBBorderLineWith, SqcLBBorderLineStyle))
            using (Pen tr = CreatePen(SqcTRBorderLineColor, SqcTRBorderLineWidth, SqcTRBorderLineStyle))
            using (Pen split = CreatePen(sqcLotSplitLineColor, sqcLotSplitLineWidth, sqcLotSplitLineStyle))
            {
                // Listed top to bottom, so the same SD pen serves the matching lines above and
                // below the mean.
                Pen[] sdPens = { sd3, sd2, sd1, mean, sd1, sd2, sd3 };
                for (int k = 1; k <= 7; k++)
                {
                    g.DrawLine(sdPens[k - 1], left, top + k * v, right, top + k * v);
                }
                // The right border is drawn one pixel inside because the clip excludes x = right.
                g.DrawLine(tr, left, top, right, top);
                g.DrawLine(tr, right - 1, top, right - 1, top + 8 * v);
                g.DrawLine(lb, left, top, left, top + 8 * v);
                g.DrawLine(lb, left, top + 8 * v, right, top + 8 * v);

                for (int level = 0; level < LevelCount; level++)
                {
                    // In per-level mode a graph draws only its own level; on one graph every level
                    // is drawn.
                    if (!showOnOneGraph && level != graph)
                    {
                        continue;
                    }
                    // The split line needs points in both lots and goes half a column left of lot
                    // 2's leftmost column: lot 2 starting at column 12 with SqcHSpace 20 and x0 0
                    // gives x = 230.
                    SqcDrawPoints[] lot2 = 2 * level + 1 < drawData.Count ? drawData[2 * level + 1] : null;
                    if (2 * level < drawData.Count && drawData[2 * level].Length > 0 && lot2 != null && lot2.Length > 0)
                    {
                        float splitX = x0 + lot2.Min(p => p.GetDrawPointArr().Min(d => d.CoordValue.X)) * h - h / 2f;
                        g.DrawLine(split, splitX, top, splitX, top + 8 * v);
                    }
                    // Lots missing from drawData are skipped, so a level with only lot 1 still
                    // draws it.
                    for (int lot = 2 * level; lot <= 2 * level + 1 && lot < drawData.Count; lot++)
                    {
                        PaintLot(g, drawData[lot], x0, top, GetLevelColor(level));
                    }
                }
            }
            g.EndContainer(container);
        }

        /// <summary>
        /// 画一个批号的走势线和质控点，同一列多个点取有效点纵坐标的均值
        /// </summary>
        private void PaintLot(Graphics g, SqcDrawPoints[] groups, int x0, int top, Color levelColor)
        {
            // Filled in step, so index i of line and shown refers to the same column.
            List<PointF> line = new List<PointF>();
            List<OneSqcDrawPoint> shown = new List<OneSqcDrawPoint>();
            foreach (SqcDrawPoints group in groups)
            {
                // A group with no valid point adds nothing, and the trend line joins its neighbors
                // across that column.
                OneSqcDrawPoint[] valid = group.GetDrawPointArr().Where(p => p.IsValid).ToArray();
                if (valid.Length > 0)
                {
                    // X comes from the first valid point and Y is the average: valid Y coordinates
                    // 2.0 and 3.0 with SqcSDSpace 10 place the dot 25 pixels below top.
                    line.Add(new PointF(x0 + valid[0].CoordValue.X * SqcHSpace, top + valid.Average(p => p.CoordValue.Y) * SqcSDSpace));
                    // The ordering is stable, so an out-of-control point is shown when the column
                    // has one, otherwise the first valid point.
                    shown.Add(valid.OrderByDescending(p => p.PointStatus == QCPointStatus.LoseControl).First());
                }
            }
            using (Pen trend = CreatePen(levelColor, SqcTrendLineWidth, SqcTrendLineStyle))
            {
                // DrawLines needs at least two points; a lot with one column shows only its dot.
                if (line.Count > 1)
                {
                    g.DrawLines(trend, line.ToArray());
                }
            }
            for (int i = 0; i < line.Count; i++)
            {
                // Points outside the current set use the not-participating color; in-control and
                // invalid points take the level color, and other statuses use GetPointColor.
                GeneralBrush.Color = !shown[i].IsCurrent ? SqcNotParticipatePointColor
                    : (shown[i].PointStatus == QCPointStatus.InControl || shown[i].PointStatus == QCPointStatus.Invalid ? levelColor : GetPointColor(shown[i].PointStatus));
                g.FillEllipse(GeneralBrush, line[i].X - SqcPointSize / 2f, line[i].Y - SqcPointSize / 2f, SqcPointSize, SqcPointSize);
            }
        }

        /// <summary>
        /// 画日期行：每个日期的第一列写日，相邻日期背景交替
        /// </summary>
        private void PaintDates(Graphics g, int left, int right, int top, int x0)
        {
            int h = SqcHSpace;
            GraphicsContainer container = g.BeginContainer();
            GeneralBrush.Color = SqcTableLineColor;
            g.DrawString(SeqStr, SqcFont, GeneralBrush, SqcSeperatorSpaceH, top + SqcSeperatorSpaceV);
            g.SetClip(new Rectangle(left, top, right - left, RowHeight));
            using (SolidBrush back = new SolidBrush(sqcSeqBackColor))
            {
                for (int c = 0; c < slots.Count; c++)
                {
                    // Colors alternate by date, not by column, so all columns of one date share a
                    // color.
                    back.Color = slotDateIndex[c] % 2 == 0 ? sqcSeqBackColor : sqcSeqZebraBackColor;
                    g.FillRectangle(back, x0 + (c + 1) * h - h / 2f, top, h, RowHeight);
                    // The day is written at the first column of each date only: columns on 3, 3, 4
                    // March get 3 at column 0 and 4 at column 2.
                    if (c == 0 || slotDateIndex[c] != slotDateIndex[c - 1])
                    {
                        g.DrawString(slots[c].Time.Day.ToString(), SqcFont, GeneralBrush, x0 + (c + 1) * h - h / 2f + SqcSeperatorSpaceH, top + SqcSeperatorSpaceV);
                    }
                }
            }
            g.EndContainer(container);
        }
    }
}
