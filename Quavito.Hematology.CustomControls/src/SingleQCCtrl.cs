/*
 * Draws a single-parameter Levey-Jennings chart with a date, value and operator table below it.
 * SetData stores the raw result and takes the new-bottle marks from it; TranslateData filters
 * entries by SqcShowType through GetShownResult, records orgIndexMap and flattens Translator's
 * point groups into points. PaintChart draws everything for both the screen (DrawFrame) and the
 * print bitmap. Focus is a 1-based index into points, while new-bottle marks are stored as
 * original result indexes, so every lookup goes through OrgIndex and orgIndexMap. PreProcess sets
 * LeftSideW and RightSideW, which SplitCanvas uses to place GraphicRect and the table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 单参数质控图（L-J图）：质控点按列绘制在均值±1/2/3SD线之间，下方表格列出日期、测量值和操作者，
    /// 支持焦点线、新批号线与打印。
    /// </summary>
    [ToolboxItem(true)]
    public class SingleQCCtrl : SingleQCBase
    {
        /// <summary>
        /// Holds the unfiltered data; the filtered copy is rebuilt from it in each TranslateData.
        /// </summary>
        private SqcResult result;
        private SingleQCPoint sqcShowType = SingleQCPoint.All;
        private bool sqcInControl = true;
        /// <summary>
        /// 1-based index into points; 0 means no focus.
        /// </summary>
        private int currentFocusedIndex;
        /// <summary>
        /// 显示的点（按列顺序），OrgIndex为显示结果中的索引
        /// </summary>
        private readonly List<OneSqcDrawPoint> points = new List<OneSqcDrawPoint>();
        /// <summary>
        /// 显示结果索引到原始结果索引的对应
        /// </summary>
        private int[] orgIndexMap = new int[0];
        /// <summary>
        /// 新批号点的原始结果索引
        /// </summary>
        private readonly SortedSet<int> newBottles = new SortedSet<int>();
        private Color sqcFocusLineColor = Color.LightGreen;
        private DashStyle sqcFocusLineStyle;
        private int sqcFocusLineWidth = 1;
        private Color sqcNewBottleLineColor = Color.Blue;
        private DashStyle sqcNewBottleLineStyle;
        private int sqcNewBottleLineWidth = 1;

        /// <summary>
        /// 焦点线位置发生变化
        /// </summary>
        public event EventHandler<FocusLineEventArgs> FocusLineEvent;

        [Category("SingleQCBase")]
        public SingleQCPoint SqcShowType
        {
            get { return sqcShowType; }
            // The new type takes effect only at the next TranslateData.
            set { sqcShowType = value; }
        }

        /// <summary>
        /// 是否在控，失控时走势线用失控颜色
        /// </summary>
        [Category("SingleQCBase")]
        public bool SqcInControl
        {
            get { return sqcInControl; }
            // Read when PaintChart creates the trend pen.
            set { sqcInControl = value; }
        }

        [Category("SingleQCBase")]
        public Color SqcFocusLineColor
        {
            get { return sqcFocusLineColor; }
            set { sqcFocusLineColor = value; }
        }

        [Category("SingleQCBase")]
        public DashStyle SqcFocusLineStyle
        {
            get { return sqcFocusLineStyle; }
            set { sqcFocusLineStyle = value; }
        }

        [Category("SingleQCBase")]
        public int SqcFocusLineWidth
        {
            get { return sqcFocusLineWidth; }
            // Widths of zero or less are ignored and the old width is kept.
            set { if (value > 0) { sqcFocusLineWidth = value; } }
        }

        [Category("SingleQCBase")]
        public Color SqcNewBottleLineColor
        {
            get { return sqcNewBottleLineColor; }
            set { sqcNewBottleLineColor = value; }
        }

        [Category("SingleQCBase")]
        public DashStyle SqcNewBottleLineStyle
        {
            get { return sqcNewBottleLineStyle; }
            set { sqcNewBottleLineStyle = value; }
        }

        [Category("SingleQCBase")]
        public int SqcNewBottleLineWidth
        {
            get { return sqcNewBottleLineWidth; }
            set { if (value > 0) { sqcNewBottleLineWidth = value; } }
        }

        /// <summary>
        /// 当前数据
        /// </summary>
        public SqcResult Result
        {
            get { return result; }
        }

        /// <summary>
        /// 焦点点位，从1开始，0表示没有焦点
        /// </summary>
        public int CurrentFocusedIndex
        {
            get { return currentFocusedIndex; }
            set
            {
                // Clamps to 0..points.Count: with 10 points, 15 becomes 10 and -2 becomes 0.
                currentFocusedIndex = Math.Max(0, Math.Min(value, points.Count));
                // Scrolls the point into view before repainting; the event is raised on every set,
                // even when the index does not change.
                AdjustHScrollBarValue();
                Invalidate();
                EventHandler<FocusLineEventArgs> handler = FocusLineEvent;
                if (handler != null)
                {
                    handler(this, new FocusLineEventArgs() { FocusIndex = currentFocusedIndex });
                }
            }
        }

        /// <summary>
        /// 设置数据，下次Render时显示；新批号取自数据
        /// </summary>
        public void SetData(SqcResult srcResult)
        {
            // The displayed points and the focus are not touched here; they change at the next
            // TranslateData.
            result = srcResult;
            // Marks made with NewBottle are dropped and replaced by the NewBottle flags in the
            // data, stored by original index.
            newBottles.Clear();
            OneSqcResult[] arr = srcResult == null ? null : srcResult.GetSqcResult();
            for (int i = 0; arr != null && i < arr.Length; i++)
            {
                if (arr[i].NewBottle)
                {
                    newBottles.Add(i);
                }
            }
        }

        public override void ClearData()
        {
            result = null;
            points.Clear();
            newBottles.Clear();
            orgIndexMap = new int[0];
            // Set on the field, not the property, so no scrolling or FocusLineEvent takes place.
            currentFocusedIndex = 0;
            Invalidate();
        }

        /// <summary>
        /// 焦点移至最后一点
        /// </summary>
        public int End()
        {
            // Goes through the property so the view scrolls and the event fires; with no points
            // the focus becomes 0.
            CurrentFocusedIndex = points.Count;
            return currentFocusedIndex;
        }

        /// <summary>
        /// 焦点点位上为新批号的原始结果索引
        /// </summary>
        public int[] GetCurrentNewBottleLines()
        {
            // The result is in ascending order, since GetFocusedOrgIndexes sorts its output.
            return GetFocusedOrgIndexes().Where(i => newBottles.Contains(i)).ToArray();
        }

        /// <summary>
        /// 在焦点点位上设置新批号，没有焦点或已是新批号时返回false
        /// </summary>
        public bool NewBottle()
        {
            int[] org = GetFocusedOrgIndexes();
            // Only the smallest original index in the focused column is marked; Add returns false
            // when it is already marked.
            bool added = org.Length > 0 && newBottles.Add(org[0]);
            Invalidate();
            return added;
        }

        /// <summary>
        /// 取消焦点点位上的新批号，没有可取消的返回false
        /// </summary>
        public bool CancelNewBottle()
        {
            bool removed = false;
            foreach (int i in GetFocusedOrgIndexes())
            {
                // Tries to remove every index in the column; |= still calls Remove for each one,
                // and a single removal makes the result true.
                removed |= newBottles.Remove(i);
            }
            Invalidate();
            return removed;
        }

        /// <summary>
        /// 生成打印图片（整幅图，不含滚动），返回图片路径及质控数据的起止日期
        /// </summary>
        public string[] GetPrintDataPath(bool isSupportColor, string pathDir, out DateTime firstDate, out DateTime lastDate)
        {
            // The dates are taken before the null check, so the out values are assigned on every
            // path.
            firstDate = Translator.GetSQCResultFirstDate(result, true);
            lastDate = Translator.GetSQCResultLastDate(result);
            if (result == null || DC == null)
            {
                return null;
            }
            // The plot is widened to hold every column: 30 columns with SqcHSpace 20 need (30 + 1)
            // * 20 = 620 pixels, more than a narrower window would show.
            Rectangle plot = new Rectangle(LeftSideW, GraphicRect.Y, Math.Max(GraphicRect.Width, (ColumnCount + 1) * SqcHSpace), GraphicRect.Height);
            // RightSideW includes the vertical scrollbar width (see PreProcess), which the bitmap
            // leaves out.
            using (Bitmap bmp = new Bitmap(plot.Right + RightSideW - ScrollV.Width, TableRect.Bottom + SqcTopPadding))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(SqcBackColor);
                // Zero offsets draw the whole chart unscrolled, and showFocus false leaves out the
                // focus line.
                PaintChart(g, plot, 0, 0, false);
                return new string[] { SavePrintImage(bmp, pathDir, isSupportColor) };
            }
        }

        /// <summary>
        /// 保存打印图片，不支持彩色时转为灰度
        /// </summary>
        internal static string SavePrintImage(Bitmap image, string pathDir, bool isSupportColor)
        {
            // CreateDirectory does nothing when the directory already exists.
            Directory.CreateDirectory(pathDir);
            // A new GUID per call gives each page its own file.
            string file = Path.Combine(pathDir, Guid.NewGuid().ToString("N") + ".bmp");
            if (isSupportColor)
            {
                image.Save(file, ImageFormat.Bmp);
                return file;
            }
            // Every output channel becomes 0.3 R + 0.59 G + 0.11 B and alpha is kept; pure red
            // (255, 0, 0) becomes a grey of about 77.
            ColorMatrix gray = new ColorMatrix(new float[][] {
                new float[] { .3f, .3f, .3f, 0, 0 }, new float[] { .59f, .59f, .59f, 0, 0 },
                new float[] { .11f, .11f, .11f, 0, 0 }, new float[] { 0, 0, 0, 1, 0 }, new float[] { 0, 0, 0, 0, 1 } });
            using (Bitmap grayImage = new Bitmap(image.Width, image.Height))
            using (Graphics g = Graphics.FromImage(grayImage))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(gray);
                // The colour matrix applies while drawing into a new bitmap; the source image is
                // left unchanged.
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
                grayImage.Save(file, ImageFormat.Bmp);
            }
            return file;
        }

        /// <summary>
        /// 列数（最后一点所在列）
        /// </summary>
        private int ColumnCount
        {
            // The last column is the largest X over SqcHSpace, rounded: max X 200 with spacing 20
            // gives 10. No points gives 0.
            get { return points.Count == 0 ? 0 : (int)Math.Round(points.Max(p => p.CoordValue.X) / SqcHSpace); }
        }

        private int RowHeight
        {
            get { return CharHeight + 2 * SqcSeperatorSpaceV; }
        }

        protected override int ValueStrMaxWidth
        {
            get
            {
                int width = ValueLabelMaxWidth;
                if (result != null)
                {
                    // Measures the Mean + 3SD and Mean - 3SD labels drawn right of the outer SD
                    // lines, plus one pixel, and keeps the widest.
                    foreach (double value in new double[] { result.Mean + 3 * result.SD, result.Mean - 3 * result.SD })
                    {
                        width = Math.Max(width, (int)DC.MeasureString(value.ToString(result.ValueFormat), SqcFont).Width + 1);
                    }
                }
                return width;
            }
        }

        protected override int OperatorsMaxHeight
        {
            get
            {
                int height = OperatorMinHeight;
                foreach (OneSqcDrawPoint p in points)
                {
                    // The operator is drawn vertically, so its string length decides the height;
                    // OperatorMinHeight is the floor.
                    height = Math.Max(height, GetStringVDirectionHeight(p.SqcOperator));
                }
                return height;
            }
        }

        protected override void PreProcess()
        {
            base.PreProcess();
            SqcValueLabelStrMaxWidth = ValueLabelMaxWidth;
            SqcInfoStrMaxWidth = CalcSqcInfoStrMaxWidth();
            SqcValueStrMaxWidth = ValueStrMaxWidth;
            // The left side fits the wider of the info text and the SD labels; the right side also
            // holds the vertical scrollbar so the values are not covered.
            LeftSideW = 2 * SqcSeperatorSpaceH + Math.Max(SqcInfoStrMaxWidth, SqcValueLabelStrMaxWidth);
            RightSideW = 2 * SqcSeperatorSpaceH + SqcValueStrMaxWidth + ScrollV.Width;
        }

        protected override void SplitCanvas()
        {
            base.SplitCanvas();
            // 走势图：均值在4倍SD间距处，上下各3条SD线，再各留一个间距
            GraphicRect = new Rectangle(LeftSideW, SqcTopPadding, Math.Max(0, Width - LeftSideW - RightSideW), 8 * SqcSDSpace);
            // The sequence row starts one padding below the plot, and TableRect shares its top, so
            // the table's first row is the date row.
            SeqRect = new Rectangle(LeftSideW, GraphicRect.Bottom + SqcSeperatorSpaceV, GraphicRect.Width, RowHeight);
            // Three rows: date and value rows of RowHeight, then the operator row sized by
            // OperatorNamesMaxHeight.
            TableRect = new Rectangle(LeftSideW, SeqRect.Y, GraphicRect.Width, 2 * RowHeight + OperatorNamesMaxHeight + 2 * SqcSeperatorSpaceV);
        }

        protected override void TranslateData()
        {
            base.TranslateData();
            // Cleared before the null check so old points disappear when the data is removed.
            points.Clear();
            if (result == null)
            {
                return;
            }
            SqcResult shown = GetShownResult();
            SqcDrawPoints[] groups;
            switch (sqcShowType)
            {
                case SingleQCPoint.OnePointPerDay:
                    groups = Translator.ToSqcPointOnePerDay(shown, SqcHSpace, SqcSDSpace);
                    break;
                case SingleQCPoint.ByqcDate:
                    groups = Translator.ToSqcPointByDate(shown, SqcHSpace, SqcSDSpace);
                    break;
                default:
                    groups = Translator.ToSqcPointAll(shown, SqcHSpace, SqcSDSpace);
                    break;
            }
            // A null group array adds no points.
            foreach (SqcDrawPoints group in groups ?? new SqcDrawPoints[0])
            {
                points.AddRange(group.GetDrawPointArr());
            }
            // The operator height depends on the new points, so the layout is rebuilt because
            // TableRect's height uses it.
            OperatorNamesMaxHeight = OperatorsMaxHeight;
            SplitCanvas();
            // Keeps the focus inside the new point count without raising FocusLineEvent.
            currentFocusedIndex = Math.Min(currentFocusedIndex, points.Count);
        }

        protected override void SetScrollBar()
        {
            // Content reaches one column past the last point.
            int hRange = (ColumnCount + 1) * SqcHSpace;
            ScrollH.Location = new Point(0, Height - ScrollH.Height);
            ScrollH.Width = Width - ScrollV.Width;
            // The bar is shown only when content is wider than the visible plot.
            ScrollH.Visible = hRange > GraphicRect.Width && GraphicRect.Width > 0;
            ScrollH.Minimum = 0;
            ScrollH.LargeChange = Math.Max(1, GraphicRect.Width);
            ScrollH.SmallChange = Math.Max(1, SqcHSpace);
            // 最大值加上LargeChange才能滚动到最右侧
            ScrollH.Maximum = ScrollH.Visible ? hRange - GraphicRect.Width + ScrollH.LargeChange : 0;

            // The vertical content ends at the table bottom plus room for the horizontal bar.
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
            // The screen uses the scroll offsets and shows the focus line.
            PaintChart(DC, GraphicRect, ScrollH.Value, ScrollV.Value, true);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Only left clicks inside the plot's x span count; y is not checked, so a click in a
            // table column also selects.
            if (e.Button != MouseButtons.Left || e.X < GraphicRect.Left || e.X > GraphicRect.Right)
            {
                return;
            }
            // Converts to content x by adding the horizontal scroll.
            float x = e.X - GraphicRect.Left + ScrollH.Value;
            for (int i = 0; i < points.Count; i++)
            {
                // The first point within half a column wins: with spacing 20 a click at content x
                // 207 selects the point at 200.
                if (Math.Abs(points[i].CoordValue.X - x) <= SqcHSpace / 2f)
                {
                    // Stored 1-based, matching the focus convention.
                    CurrentFocusedIndex = i + 1;
                    return;
                }
            }
        }

        /// <summary>
        /// 按SqcShowType取显示的结果：每天第一个/最后一个有效点，其他类型为全部结果
        /// </summary>
        private SqcResult GetShownResult()
        {
            // A null array from the result counts as no entries.
            OneSqcResult[] all = result.GetSqcResult() ?? new OneSqcResult[0];
            bool perDate = sqcShowType == SingleQCPoint.FirstPointPerDate || sqcShowType == SingleQCPoint.LastPointPerDate;
            List<int> keep = new List<int>();
            for (int i = 0; i < all.Length; i++)
            {
                // Types other than the two per-date ones keep every entry, invalid ones included.
                if (!perDate)
                {
                    keep.Add(i);
                }
                else if (all[i].Isvalid)
                {
                    int last = keep.Count - 1;
                    // Compares only with the last kept entry, so just consecutive valid entries of
                    // one date merge: dates A, A, B, A keep 0, 2, 3 for the first point and 1, 2,
                    // 3 for the last.
                    if (last >= 0 && all[keep[last]].SqcDate.Date == all[i].SqcDate.Date)
                    {
                        // The first-point mode keeps the earlier index; the last-point mode
                        // replaces it with the later one.
                        keep[last] = sqcShowType == SingleQCPoint.LastPointPerDate ? i : keep[last];
                    }
                    else
                    {
                        keep.Add(i);
                    }
                }
            }
            orgIndexMap = keep.ToArray();
            // Mean, SD and CV are copied unchanged, not recalculated from the filtered entries.
            return new SqcResult(result.ParamName, result.ParamFormat, result.ValueFormat, result.Cvformat, result.Mean, result.SD,
                result.CV, result.DisplayRangeHigh, result.DisplayRangeLow, keep.Select(i => all[i]).ToArray());
        }

        /// <summary>
        /// 焦点点位所在列上所有点的原始结果索引
        /// </summary>
        private int[] GetFocusedOrgIndexes()
        {
            // No focus or a focus beyond the points gives an empty array, which NewBottle and
            // CancelNewBottle treat as nothing to do.
            if (currentFocusedIndex < 1 || currentFocusedIndex > points.Count)
            {
                return new int[0];
            }
            float x = points[currentFocusedIndex - 1].CoordValue.X;
            // Points with exactly the same X share a column; all their original indexes are
            // returned in ascending order.
            return points.Where(p => p.CoordValue.X == x && p.OrgIndex < orgIndexMap.Length)
                .Select(p => orgIndexMap[p.OrgIndex]).OrderBy(i => i).ToArray();
        }

        private void AdjustHScrollBarValue()
        {
            if (!ScrollH.Visible || currentFocusedIndex < 1 || currentFocusedIndex > points.Count)
            {
                return;
            }
            int x = (int)points[currentFocusedIndex - 1].CoordValue.X;
            // The highest value a WinForms scrollbar can reach is Maximum - LargeChange + 1.
            int maxValue = Math.Max(ScrollH.Minimum, ScrollH.Maximum - ScrollH.LargeChange + 1);
            int value = ScrollH.Value;
            // A point within half a column of the right edge scrolls so it sits one column in from
            // it: width 400, spacing 20, x 500, value 0 give 120, placing the point at 380.
            if (x - value > GraphicRect.Width - SqcHSpace / 2)
            {
                value = x - GraphicRect.Width + SqcHSpace;
            }
            else if (x - value < SqcHSpace / 2)
            {
                // A point near the left edge scrolls so it sits one column in: x 100 at value 120
                // gives 80, placing it at 20.
                value = x - SqcHSpace;
            }
            // Clamps into the reachable range, so points near either end cannot scroll past the
            // content.
            ScrollH.Value = Math.Max(ScrollH.Minimum, Math.Min(maxValue, value));
        }

        private static Pen CreatePen(Color color, int width, DashStyle style)
        {
            return new Pen(color, width) { DashStyle = style };
        }

        /// <summary>
        /// 绘制走势图和表格。plot为走势图区域，hOffset/vOffset为滚动偏移。
        /// </summary>
        private void PaintChart(Graphics g, Rectangle plot, int hOffset, int vOffset, bool showFocus)
        {
            int v = SqcSDSpace, h = SqcHSpace;
            // top and x0 are the content origins after scrolling; data coordinates are added to
            // them.
            int top = plot.Top - vOffset, x0 = plot.Left - hOffset;
            int tableTop = TableRect.Top - vOffset, rowH = RowHeight;
            int tableBottom = tableTop + TableRect.Height;
            string fmt = result == null ? null : result.ValueFormat;
            // EndContainer restores the smoothing, text hint and the clips set below.
            GraphicsContainer container = g.BeginContainer();
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // Fixed texts use the table line colour through the shared brush.
            GeneralBrush.Color = SqcTableLineColor;

            // 左侧SD线标签和右侧对应数值，均值在4倍间距处
            string[] labels = { "+3" + SDStr, "+2" + SDStr, "+1" + SDStr, "Mean", "-1" + SDStr, "-2" + SDStr, "-3" + SDStr };
            for (int k = 1; k <= 7; k++)
            {
                // Label k is centred on line k: k 1 is +3SD at top + v and k 4 is the mean at top
                // + 4v.
                float y = top + k * v - CharHeight / 2f;
                g.DrawString(labels[k - 1], SqcFont, GeneralBrush, SqcSeperatorSpaceH, y);
                if (result != null)
                {
                    // With Mean 5 and SD 0.2, k 1 gives 5.6, k 4 gives 5 and k 7 gives 4.4.
                    g.DrawString((result.Mean + (4 - k) * result.SD).ToString(fmt), SqcFont, GeneralBrush, plot.Right + SqcSeperatorSpaceH, y);
                }
            }
            // 表格左侧标题
            g.DrawString(SeqStr, SqcFont, GeneralBrush, SqcSeperatorSpaceH, tableTop + SqcSeperatorSpaceV);
            g.DrawString(ValueStr, SqcFont, GeneralBrush, SqcSeperatorSpaceH, tableTop + rowH + SqcSeperatorSpaceV);
            g.DrawString(OperatorStr, SqcFont, GeneralBrush, SqcSeperatorSpaceH, tableTop + 2 * rowH + SqcSeperatorSpaceV);

            // Clips to the plot's horizontal span, down to the table bottom, so scrolled grid,
            // table lines and cells stay between the side areas.
            g.SetClip(new Rectangle(plot.Left, 0, plot.Width, Math.Max(tableBottom, 0) + 1));
            using (Pen mean = CreatePen(SqcMeanLineColor, SqcMeanLineWidth, SqcMeanLineStyle))
            using (Pen sd1 = CreatePen(SqcSDLineColor, SqcHGridLineWidth, SqcSDLineStyle))
            using (Pen sd2 = CreatePen(Sqc2SDLineColor, SqcHGridLineWidth, Sqc2SDLineStyle))
            using (Pen sd3 = CreatePen(Sqc3SDLineColor, SqcHGridLineWidth, Sqc3SDLineStyle))
            using (Pen grid = CreatePen(SqcVGridLineColor, SqcVGridLineWidth, SqcVGridLineStyle))
            using (Pen table = CreatePen(SqcTableLineColor, SqcTableLineWidth, SqcTableLineStyle))
            using (Pen lb = CreatePen(SqcLBBorderLineColor, SqcLBBorderLineWith, SqcLBBorderLineStyle))
            using (Pen tr = CreatePen(SqcTRBorderLineColor, SqcTRBorderLineWidth, SqcTRBorderLineStyle))
            using (Pen newBottle = CreatePen(SqcNewBottleLineColor, SqcNewBottleLineWidth, SqcNewBottleLineStyle))
            using (Pen trend = CreatePen(SqcInControl ? SqcTrendLineColor : SqcTrendLineOutofControlColor, SqcTrendLineWidth, SqcTrendLineStyle))
            {
                // Symmetric pens, from +3SD down to -3SD around the mean.
                Pen[] sdPens = { sd3, sd2, sd1, mean, sd1, sd2, sd3 };
                for (int k = 1; k <= 7; k++)
                {
                    g.DrawLine(sdPens[k - 1], plot.Left, top + k * v, plot.Right, top + k * v);
                }
                for (int c = 0; c <= ColumnCount; c++)
                {
                    g.DrawLine(grid, x0 + c * h, top, x0 + c * h, top + plot.Height);
                    // Table separators are half a column right of the grid lines, so each cell is
                    // centred on its point's x.
                    g.DrawLine(table, x0 + c * h + h / 2, tableTop, x0 + c * h + h / 2, tableBottom);
                }
                for (int r = 0; r <= 3; r++)
                {
                    // Rows 0 to 2 draw the top of each table row and the last pass draws the table
                    // bottom.
                    int y = r < 3 ? tableTop + r * rowH : tableBottom;
                    g.DrawLine(table, plot.Left, y, plot.Right, y);
                }
                g.DrawLine(tr, plot.Left, top, plot.Right, top);
                // The right border is drawn at Right - 1 so it stays inside the clip.
                g.DrawLine(tr, plot.Right - 1, top, plot.Right - 1, top + plot.Height);
                g.DrawLine(lb, plot.Left, top, plot.Left, top + plot.Height);
                g.DrawLine(lb, plot.Left, top + plot.Height, plot.Right, top + plot.Height);

                // 表格内容：日期、测量值、操作者（竖排）
                using (StringFormat vertical = new StringFormat(StringFormatFlags.DirectionVertical))
                {
                    foreach (OneSqcDrawPoint p in points)
                    {
                        // Text starts at the cell's left edge plus padding.
                        float x = x0 + p.CoordValue.X - h / 2f + SqcSeperatorSpaceH;
                        string value = p.OrgSqcValue.ToString(fmt);
                        g.DrawString(p.OrgSqcDate.ToString("MM-dd"), SqcFont, GeneralBrush, x, tableTop + SqcSeperatorSpaceV);
                        // Values longer than SqcValueStrMaxLength characters are cut to that
                        // length.
                        g.DrawString(value.Length > SqcValueStrMaxLength ? value.Substring(0, SqcValueStrMaxLength) : value,
                            SqcFont, GeneralBrush, x, tableTop + rowH + SqcSeperatorSpaceV);
                        g.DrawString(p.SqcOperator ?? string.Empty, SqcFont, GeneralBrush, x, tableTop + 2 * rowH + SqcSeperatorSpaceV, vertical);
                    }
                }

                // The clip grows by one point size above and below the plot so points on the outer
                // lines are not cut, and it leaves out the table.
                g.SetClip(new Rectangle(plot.Left, top - SqcPointSize, plot.Width, plot.Height + 2 * SqcPointSize));
                // 新批号线画在该点的左侧列间
                foreach (OneSqcDrawPoint p in points.Where(p => p.OrgIndex < orgIndexMap.Length && newBottles.Contains(orgIndexMap[p.OrgIndex])))
                {
                    float x = x0 + p.CoordValue.X - h / 2f;
                    g.DrawLine(newBottle, x, top, x, top + plot.Height);
                }
                // Only the screen shows focus; prints pass showFocus false.
                if (showFocus && currentFocusedIndex > 0 && currentFocusedIndex <= points.Count)
                {
                    using (Pen focus = CreatePen(SqcFocusLineColor, SqcFocusLineWidth, SqcFocusLineStyle))
                    {
                        float x = x0 + points[currentFocusedIndex - 1].CoordValue.X;
                        g.DrawLine(focus, x, top, x, top + plot.Height);
                    }
                }
                // CoordValue X is relative to column 0 and Y to the plot top.
                PointF[] line = points.Select(p => new PointF(x0 + p.CoordValue.X, top + p.CoordValue.Y)).ToArray();
                if (line.Length > 1)
                {
                    // DrawLines needs at least two points.
                    g.DrawLines(trend, line);
                }
                for (int i = 0; i < line.Length; i++)
                {
                    // Points with IsCurrent false get SqcNotParticipatePointColor; the others take
                    // their colour from their status.
                    GeneralBrush.Color = points[i].IsCurrent ? GetPointColor(points[i].PointStatus) : SqcNotParticipatePointColor;
                    g.FillEllipse(GeneralBrush, line[i].X - SqcPointSize / 2f, line[i].Y - SqcPointSize / 2f, SqcPointSize, SqcPointSize);
                }
            }
            g.EndContainer(container);
        }
    }
}
