/*
 * Draws a Levey-Jennings trend for several parameters, one row per entry of qcResultDict, with
 * upper limit, target and lower limit lines and the points placed by Translator.ToPoint. Screen
 * drawing and printing share PaintTrend and PaintRowTexts and differ only in the origin offsets,
 * the 1-based index range passed in and the statistics dictionary shown on the right.
 * TranslateData fills statisticDict from all data, GetPrintDataPath fills printStatisticDict from
 * the print range, and prevalue mode fills preValueDict from the points between a static line and
 * a draggable moving line. StartCalPrevalue sets up that mode and EndCalPrevalue resets it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 多参数质控趋势图（L-J图）：每个参数一行，质控点按次序画在上控制线、靶值线、下控制线之间，
    /// 左侧为参数和限值，右侧为均值、SD、CV；支持新批号线、焦点线、预设值计算和分页打印。
    /// </summary>
    [ToolboxItem(true)]
    public class MultiQCTrendCtrl2D : MultiQCCtrlBase
    {
        /// <summary>
        /// 质控数据，参数显示名为键，按添加顺序一行一个参数
        /// </summary>
        private readonly Dictionary<string, QCResult> qcResultDict = new Dictionary<string, QCResult>();
        /// <summary>
        /// 全部数据的均值、SD、CV
        /// </summary>
        private readonly Dictionary<string, PreValue> statisticDict = new Dictionary<string, PreValue>();
        /// <summary>
        /// 预设值线之间数据的均值、SD、CV
        /// </summary>
        private readonly Dictionary<string, PreValue> preValueDict = new Dictionary<string, PreValue>();
        /// <summary>
        /// 打印范围数据的均值、SD、CV
        /// </summary>
        private readonly Dictionary<string, PreValue> printStatisticDict = new Dictionary<string, PreValue>();

        public override int CountQC
        {
            get { return Translator.GetQCCount(qcResultDict); }
        }

        public override int ParamCount
        {
            get { return qcResultDict.Count; }
        }

        public override int IncontrolCount
        {
            // The range 0 to CountQC - 1 is zero-based and covers all data.
            get { return Translator.GetIncontrolQCCount(qcResultDict, 0, CountQC - 1); }
        }

        /// <summary>
        /// 一个参数行的高度：上下边距加上两倍控制线到靶值线的距离
        /// </summary>
        public override int OneParamSpaceHeight
        {
            // Example: Border2Limit 10 and Limit2Target 20 give 60: the upper line at 10, the
            // target at 30, the lower line at 50 and a 10-pixel margin below it.
            get { return 2 * (QcctrlBaseProperty.Border2Limit + QcctrlBaseProperty.Limit2Target); }
        }

        /// <summary>
        /// 添加一个参数的质控数据，同名替换
        /// </summary>
        public void AddData(string name, QCResult result)
        {
            // A new name adds a row. statisticDict is only refilled by TranslateData, so
            // statistics for this data appear after that runs.
            qcResultDict[name] = result;
        }

        /// <summary>
        /// 预设值计算中该参数的预设值，不在计算中或数据不足时为null
        /// </summary>
        public PreValue GetPreValue(string name)
        {
            PreValue value;
            // Returns null outside prevalue mode even if the dictionary holds entries, and also
            // when the parameter has no entry.
            return PrevalueCalcing && preValueDict.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>
        /// 开始预设值计算，没有参数有足够的在控点时返回false
        /// </summary>
        public bool StartCalPrevalue()
        {
            // Both start at -1, so a call that leaves them unchanged fails the check below.
            int first = -1, second = -1;
            Translator.GetInitPreValueLinesPos(qcResultDict, StatisticCalThreshold, ref first, ref second);
            // Line positions are 1-based (CalculatePrevalue subtracts 1), so a value below 1 means
            // there is no usable start and prevalue mode stays off.
            if (first < 1)
            {
                return false;
            }
            PrevalueCalcing = true;
            PrevalueStaticLinePos = first;
            // The moving line is never left of the static line; for example first 5 and second 3
            // give 5 for both, a range of one point.
            PrevalueMovingLinePos = Math.Max(first, second);
            // Fills preValueDict and repaints, so the lines and the right-hand values appear at
            // once.
            CalculatePrevalue();
            return true;
        }

        /// <summary>
        /// 结束预设值计算
        /// </summary>
        public void EndCalPrevalue()
        {
            PrevalueCalcing = false;
            IsprevalueLineMoveing = false;
            PrevalueStaticLinePos = 0;
            PrevalueMovingLinePos = 0;
            // Clearing here keeps a later StartCalPrevalue from showing values of an old range.
            preValueDict.Clear();
            // Repaints to remove both lines and to switch the right-hand column back to
            // statisticDict.
            Invalidate();
        }

        public override bool IsQCTrendEmpty()
        {
            return ParamCount == 0 || CountQC == 0;
        }

        public override void ClearData()
        {
            base.ClearData();
            qcResultDict.Clear();
            statisticDict.Clear();
            preValueDict.Clear();
        }

        /// <summary>
        /// 按打印范围（StartIndexPrinted到EndIndexPrinted，从0开始）生成打印图片，每页paramCount个参数、pointCount个点
        /// </summary>
        public override string[] GetPrintDataPath(int paramCount, int pointCount, bool isSupportColor, string pathDir)
        {
            // Null is returned when the page would hold no parameter or no point.
            if (paramCount <= 0 || pointCount <= 0 || DC == null)
            {
                return null;
            }
            int fds = QcctrlBaseProperty.FixedDataSpace;
            // Clamps the requested range to the data; for example StartIndexPrinted -2,
            // EndIndexPrinted 50 and 30 points give 0 to 29.
            int first = Math.Max(0, StartIndexPrinted), last = Math.Min(CountQC - 1, EndIndexPrinted);
            // With no data last becomes -1, so the range is inverted and an empty graph is
            // printed.
            IsprintEmptyGraph = last < first;
            // The right-hand values on the printout use only the printed range, zero-based.
            Translator.CalPreValue(qcResultDict, first, last, StatisticCalThreshold, printStatisticDict);
            // The plot gets pointCount columns plus half a column: with fds 20 and pointCount 10
            // it is 210 pixels wide, and the page's points sit at 20 to 200, leaving the last
            // point 10 pixels from the right edge.
            Size area = new Size(LeftSideW + RightSideW + pointCount * fds + fds / 2,
                NavigationRect.Height + XaxisRect.Height + paramCount * OneParamSpaceHeight);
            List<string> files = new List<string>();
            // Example: first 0, last 24 and pointCount 10 give 3 horizontal pages holding indexes
            // 0-9, 10-19 and 20-24. An empty graph still gets one page.
            int xPages = IsprintEmptyGraph ? 1 : (last - first) / pointCount + 1;
            // Runs at least once, so even zero parameters produce a page; 7 parameters with
            // paramCount 3 give pages for y = 0, 1 and 2.
            for (int y = 0; y == 0 || y * paramCount < ParamCount; y++)
            {
                for (int x = 0; x < xPages; x++)
                {
                    using (Bitmap bmp = new Bitmap(area.Width, area.Height))
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        // Shifts content so the page starts at data index first + x * pointCount;
                        // PrintExtendGraph turns this back into a 1-based index range.
                        int xoffset = (first + x * pointCount) * fds;
                        g.Clear(QcctrlBaseProperty.DataAreaBackColor);
                        PrintNavigationImage(g, area);
                        PrintXAxisScaleTextImage(g, area, xoffset);
                        PrintXAxisDate(g, area, xoffset);
                        // Skips the rows already printed on earlier vertical pages.
                        PrintYAxisScaleTextImage(g, area, y * paramCount * OneParamSpaceHeight);
                        PrintExtendGraph(g, area, xoffset, y * paramCount * OneParamSpaceHeight, isSupportColor);
                        PrintSplitLine(g, area);
                        // Files are listed with vertical pages outer and horizontal pages inner.
                        files.Add(SingleQCCtrl.SavePrintImage(bmp, pathDir, isSupportColor));
                    }
                }
            }
            return files.ToArray();
        }

        protected override void TranslateData()
        {
            base.TranslateData();
            // Zero-based range over all data, shown on screen whenever prevalue mode is off.
            Translator.CalPreValue(qcResultDict, 0, CountQC - 1, StatisticCalThreshold, statisticDict);
        }

        protected override void DrawYAxisScaleTextImage()
        {
            DC.Clip = new Region(YaxisRect);
            // During prevalue calculation the right-hand column shows the range between the two
            // lines instead of all data.
            PaintRowTexts(DC, YaxisRect.Y - ScrollV.Value, Width, PrevalueCalcing ? preValueDict : statisticDict);
        }

        protected override void PrintYAxisScaleTextImage(Graphics dc, Size printArea, int yoffset)
        {
            // Rows start below the navigation and x-axis areas; yoffset moves earlier rows above
            // the clip.
            int top = NavigationRect.Height + XaxisRect.Height;
            dc.Clip = new Region(new Rectangle(0, top, printArea.Width, printArea.Height - top));
            PaintRowTexts(dc, top - yoffset, printArea.Width, printStatisticDict);
        }

        protected override void DrawExtendGraph()
        {
            DC.Clip = new Region(WinRect);
            // x0 is the screen x of column 0, so a 1-based index i sits at x0 + i * fds.
            int x0 = WinRect.X - ScrollH.Value, fds = QcctrlBaseProperty.FixedDataSpace;
            // Passes the whole index range 1 to CountQC; the clip hides what is outside the
            // window.
            PaintTrend(DC, WinRect, x0, WinRect.Y - ScrollV.Value, 1, CountQC);
            // The focus index is 1-based, 0 meaning no focus, so the line runs through the focused
            // point's column.
            if (CurrentFocusedIndex > 0)
            {
                using (Pen focus = new Pen(QcctrlBaseProperty.FocusLineColor))
                {
                    DC.DrawLine(focus, x0 + CurrentFocusedIndex * fds, WinRect.Top, x0 + CurrentFocusedIndex * fds, WinRect.Bottom);
                }
            }
            if (PrevalueCalcing)
            {
                // 固定线在第一个计算点左侧，移动线在最后一个计算点右侧
                int staticX = x0 + PrevalueStaticLinePos * fds - fds / 2, movingX = x0 + PrevalueMovingLinePos * fds + fds / 2;
                using (Pen staticPen = new Pen(PrevalueLineColor, NormalPrevalueLineWidth))
                using (Pen movingPen = new Pen(PrevalueLineColor, MovingPrevalueLineWidth))
                {
                    DC.DrawLine(staticPen, staticX, WinRect.Top, staticX, WinRect.Bottom);
                    DC.DrawLine(movingPen, movingX, WinRect.Top, movingX, WinRect.Bottom);
                }
                GeneralBrush.Color = QcctrlBaseProperty.TxtColor;
                // The label text is drawn just right of the static line, near the top.
                DC.DrawString(PrevalueString, Font, GeneralBrush, staticX + SpacePixelH, WinRect.Top + SpacePixelV);
            }
        }

        protected override void PrintExtendGraph(Graphics dc, Size printArea, int xoffset, int yoffset, bool isSupportColor)
        {
            int top = NavigationRect.Height + XaxisRect.Height, fds = QcctrlBaseProperty.FixedDataSpace;
            Rectangle rect = new Rectangle(LeftSideW, top, printArea.Width - LeftSideW - RightSideW, printArea.Height - top);
            dc.Clip = new Region(rect);
            // Turns the page offset into 1-based indexes: with fds 20, pointCount 10 and xoffset
            // 200, pageFirst is 11 and pageLast is min(EndIndexPrinted + 1, 410 / 20 = 20).
            int pageFirst = xoffset / fds + 1;
            // For an empty graph pageLast 0 is below pageFirst, so no point or new-bottle line
            // passes the range test.
            int pageLast = IsprintEmptyGraph ? 0 : Math.Min(EndIndexPrinted + 1, (xoffset + rect.Width) / fds);
            PaintTrend(dc, rect, LeftSideW - xoffset, top - yoffset, pageFirst, pageLast);
        }

        /// <summary>
        /// 拖动预设值移动线
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int fds = QcctrlBaseProperty.FixedDataSpace;
            int movingX = WinRect.X - ScrollH.Value + PrevalueMovingLinePos * fds + fds / 2;
            // A drag starts only in prevalue mode, with the left button, within 3 pixels of the
            // moving line as drawn in DrawExtendGraph.
            IsprevalueLineMoveing = PrevalueCalcing && e.Button == MouseButtons.Left && Math.Abs(e.X - movingX) <= 3;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!IsprevalueLineMoveing)
            {
                return;
            }
            // Maps the mouse to a column: WinRect.X 50, scroll 0, fds 20 and e.X 175 give 6,
            // putting the line just right of point 6.
            int pos = (e.X - WinRect.X + ScrollH.Value) / QcctrlBaseProperty.FixedDataSpace;
            // Keeps the moving line between the static line and the last point, so the range never
            // inverts.
            pos = Math.Max(PrevalueStaticLinePos, Math.Min(CountQC, pos));
            // Recalculates only when the column changes, not on every pixel of movement.
            if (pos != PrevalueMovingLinePos)
            {
                PrevalueMovingLinePos = pos;
                CalculatePrevalue();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any button release ends the drag.
            IsprevalueLineMoveing = false;
        }

        private void CalculatePrevalue()
        {
            // Converts the 1-based line positions to zero-based data indexes: static 3 and moving
            // 8 give indexes 2 to 7, six points.
            Translator.CalPreValue(qcResultDict, PrevalueStaticLinePos - 1, PrevalueMovingLinePos - 1, StatisticCalThreshold, preValueDict);
            Invalidate();
        }

        /// <summary>
        /// 在行的左右两侧写参数名、上限、靶值、下限和均值、SD、CV。top为第一行的顶部
        /// </summary>
        private void PaintRowTexts(Graphics g, int top, int width, Dictionary<string, PreValue> statistics)
        {
            // valueX is the limit column after the parameter name area; rightX is the first column
            // of the right-hand side.
            float valueX = 2 * SpacePixelH + ParamRct.Width, rightX = width - RightSideW + SpacePixelH;
            int row = 0;
            foreach (KeyValuePair<string, QCResult> item in qcResultDict)
            {
                // Each text is centred on the line it labels: the upper line, the target line or
                // the lower line of this row.
                float upper = top + row++ * OneParamSpaceHeight + QcctrlBaseProperty.Border2Limit;
                float target = upper + QcctrlBaseProperty.Limit2Target, lower = target + QcctrlBaseProperty.Limit2Target;
                // A null result or limit node shows only the parameter name plus the statistics
                // column.
                TargetLimitNode node = item.Value == null ? null : item.Value.QCLimitNode;
                string meanFormat = node == null ? null : node.MeanFormat;
                PaintText(g, item.Key, SpacePixelH, target, Color.Empty);
                if (node != null)
                {
                    Color rangeFill = node.IsRangeModified ? QcctrlBaseProperty.RangeModifiedFillColor : Color.Empty;
                    PaintText(g, node.UpLimit.ToString(item.Value.DataFormat), valueX, upper, rangeFill);
                    PaintText(g, node.Target.ToString(item.Value.DataFormat), valueX, target,
                        node.IsTargetModified ? QcctrlBaseProperty.TargetModifiedFillColor : Color.Empty);
                    PaintText(g, node.LowLimit.ToString(item.Value.DataFormat), valueX, lower, rangeFill);
                }
                PreValue value;
                // A parameter with no statistics entry shows InvalidStatisticValueString in all
                // three places.
                bool valid = statistics.TryGetValue(item.Key, out value);
                PaintText(g, valid ? value.PreMean.ToString(meanFormat) : InvalidStatisticValueString, rightX, upper, Color.Empty);
                PaintText(g, valid ? value.PreSD.ToString(meanFormat) : InvalidStatisticValueString, rightX, target, Color.Empty);
                PaintText(g, valid ? value.PreCV.ToString(Cvformat) : InvalidStatisticValueString, rightX, lower, Color.Empty);
            }
        }

        private void PaintText(Graphics g, string text, float x, float centerY, Color fill)
        {
            // Null text is drawn as empty so MeasureString and the fill size still work.
            text = text ?? string.Empty;
            SizeF size = g.MeasureString(text, Font);
            RectangleF rect = new RectangleF(x, centerY - size.Height / 2f, size.Width, size.Height);
            // Color.Empty means no background box.
            if (!fill.IsEmpty)
            {
                GeneralBrush.Color = fill;
                g.FillRectangle(GeneralBrush, rect);
            }
            // The shared brush is reset because the fill may have changed its colour.
            GeneralBrush.Color = QcctrlBaseProperty.TxtColor;
            g.DrawString(text, Font, GeneralBrush, rect.Location);
        }

        /// <summary>
        /// 画各参数行的控制线、靶值线、走势线和质控点，以及新批号线。
        /// x0为序号0的横坐标，top为第一行的顶部，只画序号在firstIndex到lastIndex（从1开始，即数据序号加1）之间的点。
        /// </summary>
        private void PaintTrend(Graphics g, Rectangle area, int x0, int top, int firstIndex, int lastIndex)
        {
            QCCtlPropertyBase prop = QcctrlBaseProperty;
            int fds = prop.FixedDataSpace, rowH = OneParamSpaceHeight, row = 0;
            // The container undoes the SmoothingMode change at EndContainer, leaving the caller's
            // state as it was.
            GraphicsContainer container = g.BeginContainer();
            g.SmoothingMode = SmoothingMode.HighQuality;
            using (Pen limit = new Pen(prop.LimitLineColor, prop.LimitLineWidth) { DashStyle = prop.LimitLineStyle })
            using (Pen target = new Pen(prop.TargetLineColor, prop.TargetLineWidth) { DashStyle = prop.TargetLineStyle })
            using (Pen trend = new Pen(prop.TrendLineColor, prop.TrendLineWidth))
            using (Pen split = new Pen(prop.SplitLineColor))
            using (SolidBrush point = new SolidBrush(prop.PointColor))
            {
                foreach (QCResult result in qcResultDict.Values)
                {
                    int rowTop = top + row++ * rowH;
                    int upper = rowTop + prop.Border2Limit, middle = upper + prop.Limit2Target, lower = middle + prop.Limit2Target;
                    g.DrawLine(limit, area.Left, upper, area.Right, upper);
                    g.DrawLine(target, area.Left, middle, area.Right, middle);
                    g.DrawLine(limit, area.Left, lower, area.Right, lower);
                    // The split line sits at the bottom of the row, the border margin below the
                    // lower line.
                    g.DrawLine(split, area.Left, rowTop + rowH, area.Right, rowTop + rowH);

                    List<OneQCEndData> shown = new List<OneQCEndData>();
                    // rowTop is passed in and Y is drawn without any offset, while X is shifted by
                    // x0. A null array counts as no points.
                    foreach (OneQCEndData data in Translator.ToPoint(result, rowTop, fds, prop.Border2Limit, prop.Limit2Target, prop.OverLimitPixel) ?? new OneQCEndData[0])
                    {
                        // Recovers the 1-based column from X: with fds 20, X 60 gives index 3.
                        int index = (int)Math.Round(data.QCPoint.X / fds);
                        if (index >= firstIndex && index <= lastIndex)
                        {
                            shown.Add(data);
                        }
                    }
                    // Trend segments join only the points inside the range, so no line runs off
                    // the page to hidden points.
                    for (int i = 1; i < shown.Count; i++)
                    {
                        g.DrawLine(trend, x0 + shown[i - 1].QCPoint.X, shown[i - 1].QCPoint.Y, x0 + shown[i].QCPoint.X, shown[i].QCPoint.Y);
                    }
                    foreach (OneQCEndData data in shown)
                    {
                        point.Color = data.Incontrol ? prop.PointColor : prop.OverColor;
                        // A 6-pixel circle centred on the point, coloured by its in-control flag.
                        g.FillEllipse(point, x0 + data.QCPoint.X - 3, data.QCPoint.Y - 3, 6, 6);
                    }
                }
            }
            // 新批号线画在该序号点的左侧
            using (Pen newBottle = new Pen(NewbottleLineColor, NewbottleLineWidth))
            {
                // Keys are compared with the same 1-based range as the points, and each line spans
                // the full area height across all rows.
                foreach (int index in NewbottleLineDict.Keys)
                {
                    if (index >= firstIndex && index <= lastIndex)
                    {
                        g.DrawLine(newBottle, x0 + index * fds - fds / 2, area.Top, x0 + index * fds - fds / 2, area.Bottom);
                    }
                }
            }
            g.EndContainer(container);
        }
    }
}
