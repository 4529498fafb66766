/*
 * Draws a scrollable trend chart of test results in which each row is a test parameter and each
 * column is a sample, and it fetches only the rows and columns in view. On each paint,
 * RaiseDataReqEvent turns the two scroll positions into an inclusive index window. When that
 * window is not strictly inside the cached one, it calls the overridable ObtainReqData and passes
 * the results, with drawData, to Translator.ToPoint. PreProcess measures text to size the columns
 * and side panels; SplitCanvas, SetScrollBar and every drawing method then read those measured
 * fields, so measuring has to come first. The Print methods repeat the screen layout on a supplied
 * Graphics, using explicit offsets and the separate print dictionaries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using System.Globalization;



namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 血常规虚拟病人结果对照图
    /// </summary>
    [ToolboxItem(true)]
    [DesignTimeVisible(true)]
    public partial class VirtualModeResultTrendCtrl2D : TrendCtrlBase
    {
        /// <summary>
        /// Holds all styling and spacing settings (row height, margins, colors, digit counts). The
        /// TrendProperty setter ignores null, so drawing code reads this field without null checks.
        /// </summary>
        private TestResultTrend2D trendProperty = new TestResultTrend2D();

        private int charHeight = 0;  //ASCII字符的高度
        private int floatW = 0;          //浮点数的宽度
        private int maxminW = 0;     //Max和Min浮点数的宽度
        private int deltaW = 0;   //Delta浮点数的宽度
        private int leftsideW = 0; //左边文本列宽度 
        private int rightsideW = 0; //右边文本和滚动条的宽度
        /// <summary>
        /// Inclusive row and column index window last passed to ObtainReqData. RaiseDataReqEvent
        /// compares each newly visible window against these four values to decide whether to fetch
        /// again, and ClearData resets them to zero.
        /// </summary>
        private int rowStartIndex = 0;
        private int rowEndIndex = 0;
        private int columnStartIndex = 0;
        private int columnEndIndex = 0;
        /// <summary>
        /// Sample text that mixes Latin letters and CJK characters, measured by GetCharHeight so
        /// that charHeight fits both scripts.
        /// </summary>
        private string testString = "Aa字符";
        /// <summary>
        /// Fixed sample timestamp measured by CalCellWidth. Formatting it with the current
        /// culture's short date and short time patterns gives the width one column needs.
        /// </summary>
        private DateTime datetimeReplace = new DateTime(2010, 12, 12, 12, 12, 12);
        /// <summary>
        /// Header labels. LoadCtrlsText replaces these defaults, and CalLeftSideWidth and
        /// CalRightSideWidth measure them, so a changed label reaches the layout only when
        /// PreProcess runs again.
        /// </summary>
        private string dateString = "Date";
        private string timeString = "Time";
        private string maxString = "Max";
        private string minString = "Min";
        private string detaAString = "Delta(#)";
        private string detaPString = "Delta(%)";
        /// <summary>
        /// 30 holds only until CalCellWidth measures the real width; Init puts it back to 30.
        /// </summary>
        private int hspaceOnePoint = 30;  //一个测试结果的横向距离

        /// <summary>
        /// Filled by SplitCanvas. navigationRect is the two-line header band, yaxisRect is
        /// everything below it at full width, and winRect is the plot area between the left label
        /// column and the right value columns.
        /// </summary>
        private Rectangle navigationRect = Rectangle.Empty;
        private Rectangle yaxisRect = Rectangle.Empty;
        private Rectangle winRect = Rectangle.Empty;

        private int rowCount = 10; //当前图表的测试项目数据估计值
        private int columnCount = 10;//当前图表的标本数据估计值
        private Dictionary<object, OneParamResult> testResults = new Dictionary<object, OneParamResult>(); //当前显示的对照测试结果集
        private Dictionary<object, OneParamResult> testResultsPrint = new Dictionary<object, OneParamResult>(); //打印的对照测试结果集
        /// <summary>
        /// Keyed like testResults. Each DrawPoint is read as an unscrolled chart coordinate:
        /// drawing code subtracts the scroll offset and adds leftsideW or the header height to
        /// place it on the control.
        /// </summary>
        private Dictionary<object, TestResultDrawPoint[]> drawData = new Dictionary<object, TestResultDrawPoint[]>();
        //当前显示的测试结果映射到坐标系统的助手类
        private Dictionary<object, TestResultDrawPoint[]> drawDataPrint = new Dictionary<object, TestResultDrawPoint[]>();//打印的测试结果映射到坐标系统的助手类
        /// <summary>
        /// 默认无参构造函数
        /// </summary>
        public VirtualModeResultTrendCtrl2D()
        {
            DrawBlankImage();
        }
        /// <summary>
        /// 行的数量，行代表测试项目(参数)
        /// </summary>
        public int RowCount
        {
            get { return rowCount; }
            set
            {
                // Zero is accepted, and ClearData uses it to mark an empty chart; only negative
                // counts throw.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("RowCount", value, "RowCount must not be less than 0");
                }
                rowCount = value;
            }
        }

        /// <summary>
        /// 列的数量，列代表病人标本
        /// </summary>
        public int ColumnCount
        {
            get { return columnCount; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("ColumnCount", value, "ColumnCount must not be less than 0");
                }
                columnCount = value;
            }
        }

        /// <summary>
        /// 属性集合
        /// </summary>
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Category("VntGraph2D"),
         Description("结果对照图属性")]
        public TestResultTrend2D TrendProperty
        {
            get { return trendProperty; }
            set
            {
                // A null value is ignored and the previous settings stay in place.
                if (value != null)
                {
                    trendProperty = value;
                }
            }
        }

        /// <summary>
        /// 重载的初始化方法
        /// </summary>
        public override void Initialize()
        {
            // Data is cleared before DrawBlankImage, so no cached results or index window carry
            // over into the blank state.
            ClearData();
            DrawBlankImage();
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public override void ClearData()
        {
            // Only the on-screen sets are cleared here; testResultsPrint and drawDataPrint keep
            // their contents.
            timeInfo = null;
            if (testResults != null)
            {
                testResults.Clear();
            }
            if (drawData != null)
            {
                drawData.Clear();
            }
            // With both counts at zero, RaiseDataReqEvent returns at once, so nothing is requested
            // until the counts are set again.
            RowCount = 0;
            ColumnCount = 0;

            // A zeroed window makes the next range check compare against 0..0. Any new start or
            // end satisfies <= 0 or >= 0, so the next paint always fetches.
            rowStartIndex = 0;
            rowEndIndex = 0;
            columnStartIndex = 0;
            columnEndIndex = 0;
        }

        /// <summary>
        /// Sample timestamps indexed by absolute column number, starting at column 0, not relative
        /// to columnStartIndex. When this is null the header shows no dates or times.
        /// </summary>
        DateTime[] timeInfo;
        /// <summary>
        /// 添加采样时间值
        /// </summary>
        /// <param name="timeArr"></param>
        public void AddTimeInfo(DateTime[] timeArr)
        {
            // The array reference is stored, not copied, so later changes to its elements show on
            // the next header paint.
            timeInfo = timeArr;
        }

        /// <summary>
        /// 滚动到最左端
        /// </summary>
        public void Home()
        {
            // Invalidate leads to OnPaint, which works out the new visible window and fetches data
            // for it if needed.
            ScrollH.Value = ScrollH.Minimum;
            this.Invalidate();
        }

        /// <summary>
        /// 滚动到最右端
        /// </summary>
        public void End()
        {
            // Total width of all columns. The scroll target is how far that width overruns the
            // plot area, plus one extra column so the last sample is fully in view. Example: 20
            // columns of 80 px and a 600 px plot area give 1600 − 600 + 80 = 1080. If the columns
            // fit, the target is 0.
            int columnhspace = columnCount * hspaceOnePoint;
            int columntotal = (columnhspace - (this.Width - leftsideW - rightsideW)) < 0 ?
                0 : (columnhspace - (this.Width - leftsideW - rightsideW)) + hspaceOnePoint;
            // Clamping into [Minimum, Maximum] keeps the Value assignment in range when the layout
            // has changed since SetScrollBar last ran.
            columntotal = columntotal > ScrollH.Maximum ? ScrollH.Maximum : columntotal;
            columntotal = columntotal < ScrollH.Minimum ? ScrollH.Minimum : columntotal;
            ScrollH.Value = columntotal;
            this.Invalidate();
        }

        /// <summary>
        /// 加载界面文本
        /// </summary>
        public void LoadCtrlsText()
        {
            // Both delta labels come from the same resource string and differ only by the (#) or
            // (%) suffix. Column widths pick up the new text only when PreProcess measures again.
            dateString = ResManager.GetString("IDS_SAMPLE_HISTORY_DATE");
            timeString = ResManager.GetString("IDS_SAMPLE_HISTORY_TIME");
            maxString = ResManager.GetString("IDS_SAMPLE_HISTORY_MAX_VALUE");
            minString = ResManager.GetString("IDS_SAMPLE_HISTORY_MIN_VALUE");
            detaAString = ResManager.GetString("IDS_TITLE_DELTA_CHECK_SHORT") + "(#)";
            detaPString = ResManager.GetString("IDS_TITLE_DELTA_CHECK_SHORT") + "(%)";
        }

        /// <summary>
        /// 重载的图形初始化
        /// </summary>
        protected override void Init()
        {
            base.Init();
            // Every measured size is reset to zero, and the column width to its default, so
            // PreProcess must recompute them from the current font and strings before layout.
            navigationRect = Rectangle.Empty;
            yaxisRect = Rectangle.Empty;
            winRect = Rectangle.Empty;
            charHeight = 0;
            floatW = 0;
            maxminW = 0;
            deltaW = 0;
            leftsideW = 0;
            rightsideW = 0;
            hspaceOnePoint = 30;
        }

        /// <summary>
        /// 重载的图形预处理方法
        /// </summary>
        protected override void PreProcess()
        {
            // The order matters. CalFloatWidth sets floatW, which CalRightSideWidth uses as the
            // minimum width for the Max/Min and delta columns. CalCellWidth sets hspaceOnePoint,
            // which scrolling and all column positions depend on.
            CalFloatWidth(DC);
            CalCellWidth(DC);
            GetCharHeight(DC);
            CalLeftSideWidth(DC);
            CalRightSideWidth(DC);
        }


        /// <summary>
        /// 重载的图形布局划分的方法
        /// </summary>
        protected override void SplitCanvas()
        {
            navigationRect.X = 0;
            navigationRect.Y = 0;
            navigationRect.Width = this.Width;
            // The header holds two text lines, each with charHeight plus SpacePixelV padding above
            // and below. Example: charHeight 12 and SpacePixelV 3 give 2 × (12 + 6) = 36 px.
            navigationRect.Height = 2 * (charHeight + 2 * trendProperty.SpacePixelV);

            yaxisRect.X = 0;
            yaxisRect.Y = navigationRect.Height;
            yaxisRect.Width = this.Width;
            yaxisRect.Height = this.Height - navigationRect.Height;

            // The plot area starts after the left label column and ends before the right value
            // columns, whose width rightsideW already includes the vertical scroll bar.
            winRect.X = leftsideW;
            winRect.Y = navigationRect.Height;
            winRect.Width = this.Width - leftsideW - rightsideW;
            winRect.Height = this.Height - navigationRect.Height;
        }

        /// <summary>
        /// 重载的设置滚动条的方法
        /// </summary>
        protected override void SetScrollBar()
        {
            // The horizontal bar spans only the plot area's width along the bottom edge. The
            // vertical bar sits at the right edge below the header, with 1 px insets so the frame
            // lines stay visible.
            ScrollH.Location = new Point(leftsideW + 1, this.Height - ScrollH.Height - 1);
            ScrollH.Width = this.Width - leftsideW - rightsideW - 1;
            ScrollV.Location = new Point(this.Width - ScrollV.Width - 1, navigationRect.Height + 1);
            ScrollV.Height = this.Height - navigationRect.Height - 2;

            int columnhspace = columnCount * hspaceOnePoint;  //横向的总宽度
            // Each row takes ParamSpaceHeight plus a margin above and below. Example: 40 + 2 × 5 =
            // 50 px per row, so 12 rows need 600 px.
            int rowvspace = rowCount * (trendProperty.ParamSpaceHeight + 2 * trendProperty.MarginV);  //竖向的总高度

            // Scrollable width is the overrun plus one extra column, the same formula End uses.
            // Example: 20 × 80 = 1600 against a 600 px plot area gives 1080.
            int columntotal = (columnhspace - (this.Width - leftsideW - rightsideW)) < 0 ?
                0 : (columnhspace - (this.Width - leftsideW - rightsideW)) + hspaceOnePoint;  //横向可滚动的宽度
            // The vertical overrun is measured against the height below the header minus the
            // horizontal bar, plus one extra row. Example: 600 px of rows in a 400 − 36 − 17 = 347
            // px area gives 253 + 50 = 303.
            int rowtotal = (rowvspace - (this.Height - navigationRect.Height - ScrollH.Height)) < 0 ?
                0 : (rowvspace - (this.Height - navigationRect.Height - ScrollH.Height)) + (trendProperty.ParamSpaceHeight + 2 * trendProperty.MarginV);  //竖向可滚动的高度

            //横向
            if (columntotal > 0)
            {
                ScrollH.Visible = true;
                ScrollH.Minimum = 0;
                // Maximum is padded by exactly LargeChange (10 columns), so Maximum − LargeChange
                // equals the scrollable width computed above.
                ScrollH.Maximum = columntotal + 10 * hspaceOnePoint;
                ScrollH.SmallChange = hspaceOnePoint;
                ScrollH.LargeChange = 10 * hspaceOnePoint;
            }
            else
            {
                // When all columns fit, the bar is hidden and given a zero range.
                ScrollH.Visible = false;
                ScrollH.Minimum = 0;
                ScrollH.Maximum = 0;
            }

            //纵向
            if (rowtotal > 0)
            {
                ScrollV.Visible = true;
                ScrollV.Minimum = 0;
                // As in the horizontal case, Maximum exceeds the scrollable height by exactly
                // LargeChange (5 rows).
                ScrollV.Maximum = rowtotal + 5 * (trendProperty.ParamSpaceHeight + 2 * trendProperty.MarginV);
                ScrollV.SmallChange = (trendProperty.ParamSpaceHeight + 2 * trendProperty.MarginV);
                ScrollV.LargeChange = 5 * (trendProperty.ParamSpaceHeight + 2 * trendProperty.MarginV);
            }
            else
            {
                ScrollV.Visible = false;
                ScrollV.Minimum = 0;
                ScrollV.Maximum = 0;
            }

        }

        /// <summary>
        /// 重绘图形
        /// </summary>
        protected override void DrawImage()
        {
            base.DrawImage();
            // Layers are painted back to front: header, row guides and labels, trend points, then
            // the frame and separator lines on top so they are never covered.
            DC.Clear(this.BackColor);

            DrawNavigationImage();
            DrawYAxisImage();
            DrawWinImage();
            DrawSplitLine();
        }

        /// <summary>
        /// 绘制事件方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Data is requested before base.OnPaint, so testResults and drawData already match the
            // current scroll position when painting happens.
            RaiseDataReqEvent();
            base.OnPaint(e);
        }

        /// <summary>
        /// 绘制图形需要和数据
        /// </summary>
        private void RaiseDataReqEvent()
        {
            // With no rows or columns there is nothing to request, and the existing cached data
            // stays as it is.
            if (rowCount <= 0 || columnCount <= 0)
            {
                return;
            }

            // Row indices come from pixel offsets divided by row height. Example: row height 50,
            // ScrollV 120 and plot height 300 give start 120 / 50 = 2 and end 420 / 50 = 8.
            int tempRowStartIndex = ScrollV.Value / (trendProperty.ParamSpaceHeight + 2 * trendProperty.MarginV);
            int tempRowEndIndex = (ScrollV.Value + winRect.Height) / (trendProperty.ParamSpaceHeight + 2 * trendProperty.MarginV);
            // The column window is widened by half a column on each side, so a point whose
            // connecting line reaches into view is still fetched. Example: column width 80,
            // ScrollH 200 and width 500 give (200 − 40) / 80 = 2 and (200 + 500 + 40) / 80 = 9.
            int tempColumnStartIndex = (ScrollH.Value - hspaceOnePoint / 2) / hspaceOnePoint;//剪裁开始点在数据点左边半个数据点间距到中间的区域都合理
            int tempColumnEndIndex = (ScrollH.Value + winRect.Width + hspaceOnePoint / 2) / hspaceOnePoint; //剪裁开始点到结束点边界的一半的距离

            //验证范围
            tempRowStartIndex = tempRowStartIndex < 0 ? 0 : tempRowStartIndex;
            // End indices are clamped to the last valid index and start indices to 0, so
            // ObtainReqData always gets inclusive in-range bounds. In the example above, with 6
            // rows, the row end 8 becomes 5.
            tempRowEndIndex = tempRowEndIndex >= rowCount - 1 ? rowCount - 1 : tempRowEndIndex;
            tempRowEndIndex = tempRowEndIndex < 0 ? 0 : tempRowEndIndex;
            tempColumnStartIndex = tempColumnStartIndex < 0 ? 0 : tempColumnStartIndex;
            tempColumnEndIndex = tempColumnEndIndex >= columnCount - 1 ? columnCount - 1 : tempColumnEndIndex;
            tempColumnEndIndex = tempColumnEndIndex < 0 ? 0 : tempColumnEndIndex;

            //如果这个区域之前不存在，那么需要请求数据
            bool isInRowRange = false;
            bool isInColumnRange = false;

            // Because the tests use <= and >=, a window equal to the cached one also sets the flag
            // despite the flag's name. Only a window lying strictly inside the cached bounds
            // reuses testResults without a new request.
            if (tempRowStartIndex <= rowStartIndex || tempRowStartIndex >= rowEndIndex)
            {
                isInRowRange = true;
            }
            if (tempRowEndIndex <= rowStartIndex || tempRowEndIndex >= rowEndIndex)
            {
                isInRowRange = true;
            }
            if (tempColumnStartIndex <= columnStartIndex || tempColumnStartIndex >= columnEndIndex)
            {
                isInColumnRange = true;
            }
            if (tempColumnEndIndex <= columnStartIndex || tempColumnEndIndex >= columnEndIndex)
            {
                isInColumnRange = true;
            }

            //只要有一个方向超出范围，就需要重新请求数据
            if (isInRowRange || isInColumnRange)
            {
                // The cache bounds are updated together with the new results. drawData is passed
                // to Translator.ToPoint along with the new results, the window's first row and
                // column, row spacing and column width; the drawing methods then read their points
                // from drawData.
                testResults = ObtainReqData(tempRowStartIndex, tempRowEndIndex, tempColumnStartIndex, tempColumnEndIndex);
                rowStartIndex = tempRowStartIndex;
                rowEndIndex = tempRowEndIndex;
                columnStartIndex = tempColumnStartIndex ;
                columnEndIndex = tempColumnEndIndex;
                Translator.ToPoint(testResults, rowStartIndex, columnStartIndex, trendProperty.ParamSpaceHeight, trendProperty.MarginV, hspaceOnePoint, drawData);
            }
        }

        /// <summary>
        /// Paints the header: Date/Time labels on the left, Max/Min and the two delta labels on the
        /// right, and each visible column's date on the upper line and time on the lower line. The
        /// container restores the text rendering hint afterwards.
        /// </summary>
        private void DrawNavigationImage()
        {
            DC.Clip = new Region(navigationRect);
            DC.Clear(trendProperty.NavigationColor);
            GeneralBrush.Color = trendProperty.TextColor;
            GraphicsContainer state = DC.BeginContainer();
            DC.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            DC.DrawString(dateString, this.Font, GeneralBrush, trendProperty.SpacePixelH, trendProperty.SpacePixelV);
            DC.DrawString(timeString, this.Font, GeneralBrush, trendProperty.SpacePixelH, navigationRect.Height / 2 + trendProperty.SpacePixelV);
            DC.DrawString(maxString, this.Font, GeneralBrush, this.Width - rightsideW + trendProperty.SpacePixelH, trendProperty.SpacePixelV);
            DC.DrawString(minString, this.Font, GeneralBrush, this.Width - rightsideW + trendProperty.SpacePixelH, navigationRect.Height / 2 + trendProperty.SpacePixelV);
            DC.DrawString(detaAString, this.Font, GeneralBrush, this.Width - rightsideW + maxminW + trendProperty.SpacePixelH, (navigationRect.Height - charHeight) / 2);
            DC.DrawString(detaPString, this.Font, GeneralBrush, this.Width - rightsideW + deltaW + maxminW + trendProperty.SpacePixelH, (navigationRect.Height - charHeight) / 2);

            //后续的时间，特别是多个结果，需要特殊处理
            if (timeInfo != null)
            {
                // Timestamps are clipped to the plot area's width, so text of partly scrolled
                // columns cannot run into the side columns.
                DC.Clip = new Region(new Rectangle(leftsideW, 0, this.Width - leftsideW - rightsideW, navigationRect.Height));
                int tcount = timeInfo.Length;
                SizeF timeSize = SizeF.Empty;

                for (int i = 0; i < tcount; i++)
                {
                    // A column is skipped only when its right edge lies left of the scroll offset.
                    // The loop stops at the first column whose left edge is past the plot width,
                    // so only visible timestamps are measured.
                    if ((i + 1) * hspaceOnePoint - ScrollH.Value < 0)
                    {
                        continue;
                    }
                    if (i * hspaceOnePoint - ScrollH.Value > this.Width - leftsideW - rightsideW)
                    {
                        break;
                    }
                    timeSize = DC.MeasureString(timeInfo[i].ToShortDateString(), this.Font);
                    // Each text is centered in its cell. Example: column 3, width 80, text 60 px,
                    // leftsideW 50, scroll 160 gives 50 + 240 + 10 − 160 = 140.
                    DC.DrawString(timeInfo[i].ToShortDateString(), this.Font, GeneralBrush, leftsideW + i * hspaceOnePoint + (hspaceOnePoint - timeSize.Width) / 2 - ScrollH.Value, trendProperty.SpacePixelV);
                    timeSize = DC.MeasureString(timeInfo[i].ToShortTimeString(), this.Font);
                    DC.DrawString(timeInfo[i].ToShortTimeString(), this.Font, GeneralBrush, leftsideW + i * hspaceOnePoint + (hspaceOnePoint - timeSize.Width) / 2 - ScrollH.Value, navigationRect.Height / 2 + trendProperty.SpacePixelV);
                }
            }
            DC.EndContainer(state);
        }

        /// <summary>
        /// Print counterpart of DrawNavigationImage for a target of size printArea. xoffset stands
        /// in for the horizontal scroll value, the header uses NavigationPrintColor, and no
        /// graphics container is used.
        /// </summary>
        private void PrintNavigationImage(Graphics dc, Size printArea, int xoffset)
        {
            Rectangle printNavigationRect = new Rectangle(0, 0, printArea.Width, navigationRect.Height);
            dc.Clip = new Region(printNavigationRect);
            dc.Clear(trendProperty.NavigationPrintColor);
            GeneralBrush.Color = trendProperty.TextColor;
            dc.DrawString(dateString, this.Font, GeneralBrush, trendProperty.SpacePixelH, trendProperty.SpacePixelV);
            dc.DrawString(timeString, this.Font, GeneralBrush, trendProperty.SpacePixelH, navigationRect.Height / 2 + trendProperty.SpacePixelV);
            dc.DrawString(maxString, this.Font, GeneralBrush, printArea.Width - rightsideW + trendProperty.SpacePixelH, trendProperty.SpacePixelV);
            dc.DrawString(minString, this.Font, GeneralBrush, printArea.Width - rightsideW + trendProperty.SpacePixelH, navigationRect.Height / 2 + trendProperty.SpacePixelV);
            dc.DrawString(detaAString, this.Font, GeneralBrush, printArea.Width - rightsideW + maxminW + trendProperty.SpacePixelH, (navigationRect.Height - charHeight) / 2);
            dc.DrawString(detaPString, this.Font, GeneralBrush, printArea.Width - rightsideW + deltaW + maxminW + trendProperty.SpacePixelH, (navigationRect.Height - charHeight) / 2);

            //后续的时间，特别是多个结果，需要特殊处理
            if (timeInfo != null)
            {
                dc.Clip = new Region(new Rectangle(leftsideW, 0, printArea.Width - leftsideW - rightsideW, printNavigationRect.Height));
                int tcount = timeInfo.Length;
                SizeF timeSize = SizeF.Empty;

                for (int i = 0; i < tcount; i++)
                {
                    if ((i + 1) * hspaceOnePoint - xoffset < 0)
                    {
                        continue;
                    }
                    if (i * hspaceOnePoint - xoffset > printArea.Width - leftsideW - rightsideW)
                    {
                        break;
                    }
                    timeSize = dc.MeasureString(timeInfo[i].ToShortDateString(), this.Font);
                    dc.DrawString(timeInfo[i].ToShortDateString(), this.Font, GeneralBrush, leftsideW + i * hspaceOnePoint + (hspaceOnePoint - timeSize.Width) / 2 - xoffset, trendProperty.SpacePixelV);
                    timeSize = dc.MeasureString(timeInfo[i].ToShortTimeString(), this.Font);
                    dc.DrawString(timeInfo[i].ToShortTimeString(), this.Font, GeneralBrush, leftsideW + i * hspaceOnePoint + (hspaceOnePoint - timeSize.Width) / 2 - xoffset, printNavigationRect.Height / 2 + trendProperty.SpacePixelV);
                }
            }
        }

        /// <summary>
        /// 画左侧结果单位和与右侧参考值
        /// </summary>
        private void DrawYAxisImage()
        {
            DC.Clip = new Region(yaxisRect);
            if (drawData != null)
            {
                // tempSum starts at the pixel top of the first fetched row and gains one row
                // height per key before drawing. It is therefore the bottom of that key's row,
                // measured in chart coordinates before scrolling.
                int tempSum = rowStartIndex * (trendProperty.ParamSpaceHeight + 2 * trendProperty.MarginV);
                DashStyle old;
                GraphicsContainer state;
                // Rows are placed by the order in which drawData enumerates its keys, not by any
                // index stored in the key.
                foreach (KeyValuePair<object, TestResultDrawPoint[]> kv in drawData)
                {
                    //这一步是为了比较准确的计算tempsum,因为这时候drawdata已经计算了区域,tempSUM 计算的就是区域之前的和
                    tempSum = tempSum + trendProperty.ParamSpaceHeight + 2 * trendProperty.MarginV;
                    // tempSum has already advanced, so a key that is absent from testResults
                    // leaves its row slot empty instead of shifting the rows below it.
                    if (testResults != null && testResults.ContainsKey(kv.Key))
                    {
                        GeneralPen.Color = trendProperty.FrameLineColor;
                        GeneralPen.Width = trendProperty.FrameLineWidth;
                        // Example: row height 50 (40 + 2 × 5), rowStartIndex 2, header 36, ScrollV
                        // 120. The first key's tempSum is 150, so the bottom frame line is at 36 +
                        // 150 − 120 = 66.
                        DC.DrawLine(GeneralPen, new Point(0, navigationRect.Height + tempSum - ScrollV.Value), new Point(this.Width, navigationRect.Height + tempSum - ScrollV.Value));
                        old = GeneralPen.DashStyle;

                        GeneralPen.Width = trendProperty.AvgLineWidth;
                        GeneralPen.DashStyle = trendProperty.AvgLineStyle;
                        // The average line sits mid-row (bottom − 20 − 5 = 41 in the example). The
                        // two limit lines bound the plot band at bottom − 40 − 5 = 21 and bottom −
                        // 5 = 61.
                        DC.DrawLine(GeneralPen, new Point(leftsideW, navigationRect.Height + tempSum - trendProperty.ParamSpaceHeight / 2 - trendProperty.MarginV - ScrollV.Value),
                            new Point(this.Width - rightsideW, navigationRect.Height + tempSum - trendProperty.ParamSpaceHeight / 2 - trendProperty.MarginV - ScrollV.Value));
                        GeneralPen.DashStyle = trendProperty.LimitLineStyle;
                        DC.DrawLine(GeneralPen, new Point(leftsideW, navigationRect.Height + tempSum - trendProperty.ParamSpaceHeight - trendProperty.MarginV - ScrollV.Value),
                            new Point(this.Width - rightsideW, navigationRect.Height + tempSum - trendProperty.ParamSpaceHeight - trendProperty.MarginV - ScrollV.Value));
                        DC.DrawLine(GeneralPen, new Point(leftsideW, navigationRect.Height + tempSum - trendProperty.MarginV - ScrollV.Value),
                            new Point(this.Width - rightsideW, navigationRect.Height + tempSum - trendProperty.MarginV - ScrollV.Value));

                        // The dash style is restored because GeneralPen is shared with the other
                        // drawing methods.
                        GeneralPen.DashStyle = old;

                        GeneralBrush.Color = trendProperty.TextColor;
                        state = DC.BeginContainer();
                        DC.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                        DC.DrawString(GetDiplayTextWithKey(kv.Key), this.Font, GeneralBrush, new PointF(trendProperty.SpacePixelH, navigationRect.Height + tempSum - ScrollV.Value - trendProperty.ParamSpaceHeight / 2 - trendProperty.MarginV - charHeight / 2));
                        // Max is drawn centered on the upper limit line and Min on the lower one.
                        // When there is no valid result, the stored invalid-marker strings are
                        // shown instead of the numbers.
                        DC.DrawString(testResults[kv.Key].HasValidResult ? testResults[kv.Key].Maxvalue.ToString(CultureInfo.CurrentCulture) : testResults[kv.Key].InvalidMaxStr, this.Font, GeneralBrush,
                            new RectangleF(this.Width - rightsideW + trendProperty.SpacePixelH, navigationRect.Height + tempSum - ScrollV.Value - trendProperty.ParamSpaceHeight - trendProperty.MarginV - charHeight / 2, maxminW, charHeight));
                        DC.DrawString(testResults[kv.Key].HasValidResult ? testResults[kv.Key].Minvalue.ToString(CultureInfo.CurrentCulture) : testResults[kv.Key].InvalidMinStr, this.Font, GeneralBrush,
                            new RectangleF(this.Width - rightsideW + trendProperty.SpacePixelH, navigationRect.Height + tempSum - ScrollV.Value - trendProperty.MarginV - charHeight / 2, maxminW, charHeight));
                        // Each delta value is drawn in black when in control and in
                        // DeltaOutofControlColor otherwise; the absolute and percent values are
                        // checked separately.
                        GeneralBrush.Color = testResults[kv.Key].DeltaCheck.AbsIsInControl ? Color.Black : trendProperty.DeltaOutofControlColor;
                        DC.DrawString(testResults[kv.Key].DeltaCheck.AbsData, this.Font, GeneralBrush, new RectangleF(this.Width - rightsideW + maxminW + trendProperty.SpacePixelH, navigationRect.Height + tempSum - ScrollV.Value - trendProperty.ParamSpaceHeight / 2 - trendProperty.MarginV - charHeight / 2, deltaW, charHeight));
                        GeneralBrush.Color = testResults[kv.Key].DeltaCheck.PercentIsInControl ? Color.Black : trendProperty.DeltaOutofControlColor;
                        DC.DrawString(testResults[kv.Key].DeltaCheck.PercentData, this.Font, GeneralBrush, new RectangleF(this.Width - rightsideW + maxminW + deltaW + trendProperty.SpacePixelH, navigationRect.Height + tempSum - ScrollV.Value - trendProperty.ParamSpaceHeight / 2 - trendProperty.MarginV - charHeight / 2, deltaW, charHeight));
                        DC.EndContainer(state);
                    }
                }
            }
        }

        /// <summary>
        /// 画左侧结果单位和与右侧参考值
        /// </summary>
        private void PrintYAxisImage(Graphics dc, Size printArea, int yoffset, int rowStartIndexPrint)
        {
            // Print counterpart of DrawYAxisImage. It reads testResultsPrint and drawDataPrint,
            // starts at rowStartIndexPrint and offsets by yoffset instead of ScrollV.Value.
            Rectangle printyaxisRect = new Rectangle(yaxisRect.X, yaxisRect.Y, printArea.Width, printArea.Height - navigationRect.Height);
            dc.Clip = new Region(printyaxisRect);
            if (drawDataPrint != null)
            {
                int tempSum = rowStartIndexPrint * (trendProperty.ParamSpaceHeight + 2 * trendProperty.MarginV);
                foreach (KeyValuePair<object, TestResultDrawPoint[]> kv in drawDataPrint)
                {
                    //这一步是为了比较准确的计算tempsum,因为这时候drawdata已经计算了区域,tempSUM 计算的就是区域之前的和
                    tempSum = tempSum + trendProperty.ParamSpaceHeight + 2 * trendProperty.MarginV;
                    if (testResultsPrint != null && testResultsPrint.ContainsKey(kv.Key))
                    {
                        GeneralPen.Color = trendProperty.FrameLineColor;
                        GeneralPen.Width = trendProperty.FrameLineWidth;
                        // The frame line stops one scroll bar width short of the right edge,
                        // matching the printed outer border drawn by PrintSplitLine.
                        dc.DrawLine(GeneralPen, new Point(0, navigationRect.Height + tempSum - yoffset), new Point(printArea.Width - ScrollV.Width, navigationRect.Height + tempSum - yoffset));
                        DashStyle old = GeneralPen.DashStyle;

                        GeneralPen.Width = trendProperty.AvgLineWidth;
                        GeneralPen.DashStyle = trendProperty.AvgLineStyle;
                        dc.DrawLine(GeneralPen, new Point(leftsideW, navigationRect.Height + tempSum - trendProperty.ParamSpaceHeight / 2 - trendProperty.MarginV - yoffset),
                            new Point(printArea.Width - rightsideW, navigationRect.Height + tempSum - trendProperty.ParamSpaceHeight / 2 - trendProperty.MarginV - yoffset));
                        GeneralPen.DashStyle = trendProperty.LimitLineStyle;
                        dc.DrawLine(GeneralPen, new Point(leftsideW, navigationRect.Height + tempSum - trendProperty.ParamSpaceHeight - trendProperty.MarginV - yoffset),
                            new Point(printArea.Width - rightsideW, navigationRect.Height + tempSum - trendProperty.ParamSpaceHeight - trendProperty.MarginV - yoffset));
                        dc.DrawLine(GeneralPen, new Point(leftsideW, navigationRect.Height + tempSum - trendProperty.MarginV - yoffset),
                            new Point(printArea.Width - rightsideW, navigationRect.Height + tempSum - trendProperty.MarginV - yoffset));

                        GeneralPen.DashStyle = old;

                        GeneralBrush.Color = trendProperty.TextColor;
                        dc.DrawString(GetDiplayTextWithKey(kv.Key), this.Font, GeneralBrush, new PointF(trendProperty.SpacePixelH, navigationRect.Height + tempSum - yoffset - trendProperty.ParamSpaceHeight / 2 - trendProperty.MarginV - charHeight / 2));
                        dc.DrawString(testResultsPrint[kv.Key].HasValidResult ? testResultsPrint[kv.Key].Maxvalue.ToString(CultureInfo.CurrentCulture) : testResultsPrint[kv.Key].InvalidMaxStr, this.Font, GeneralBrush,
                            new RectangleF(printArea.Width - rightsideW + trendProperty.SpacePixelH, navigationRect.Height + tempSum - yoffset - trendProperty.ParamSpaceHeight - trendProperty.MarginV - charHeight / 2, maxminW, charHeight));
                        dc.DrawString(testResultsPrint[kv.Key].HasValidResult ? testResultsPrint[kv.Key].Minvalue.ToString(CultureInfo.CurrentCulture) : testResultsPrint[kv.Key].InvalidMinStr, this.Font, GeneralBrush,
                            new RectangleF(printArea.Width - rightsideW + trendProperty.SpacePixelH, navigationRect.Height + tempSum - yoffset - trendProperty.MarginV - charHeight / 2, maxminW, charHeight));
                        GeneralBrush.Color = testResultsPrint[kv.Key].DeltaCheck.AbsIsInControl ? Color.Black : trendProperty.DeltaOutofControlColor;
                        dc.DrawString(testResultsPrint[kv.Key].DeltaCheck.AbsData, this.Font, GeneralBrush, new RectangleF(printArea.Width - rightsideW + maxminW + trendProperty.SpacePixelH, navigationRect.Height + tempSum - yoffset - trendProperty.ParamSpaceHeight / 2 - trendProperty.MarginV - charHeight / 2, deltaW, charHeight));
                        GeneralBrush.Color = testResultsPrint[kv.Key].DeltaCheck.PercentIsInControl ? Color.Black : trendProperty.DeltaOutofControlColor;
                        dc.DrawString(testResultsPrint[kv.Key].DeltaCheck.PercentData, this.Font, GeneralBrush, new RectangleF(printArea.Width - rightsideW + maxminW + deltaW + trendProperty.SpacePixelH, navigationRect.Height + tempSum - yoffset - trendProperty.ParamSpaceHeight / 2 - trendProperty.MarginV - charHeight / 2, deltaW, charHeight));
                    }
                }
            }
        }


        /// <summary>
        /// 绘制主视图
        /// </summary>
        private void DrawWinImage()
        {
            // Each series is drawn as filled squares joined by lines. Squares use default
            // smoothing so they stay crisp, and lines use high-quality smoothing; the original
            // mode is restored at the end.
            DC.Clip = new Region(winRect);
            //抗锯齿
            SmoothingMode old = DC.SmoothingMode;
            if (drawData != null)
            {
                GeneralPen.Color = trendProperty.TrendLineColor;
                GeneralPen.Width = trendProperty.TrendLineWidth;
                foreach (KeyValuePair<object, TestResultDrawPoint[]> kv in drawData)
                {
                    TestResultDrawPoint[] tempinfo = kv.Value;
                    if (tempinfo != null && tempinfo.Length > 0)
                    {
                        Point tempPoint = Point.Empty;
                        Point prePoint = Point.Empty;
                        int mcount = tempinfo.Length;
                        int i = 0;
                        // prePoint starts at the first point, so the first pass draws a
                        // zero-length line and every later line links consecutive points.
                        prePoint.X = (int)(tempinfo[i].DrawPoint.X - ScrollH.Value + leftsideW);
                        prePoint.Y = (int)(tempinfo[i].DrawPoint.Y - ScrollV.Value + navigationRect.Height);
                        for (i = 0; i < mcount; i++)
                        {
                            tempPoint.X = (int)(tempinfo[i].DrawPoint.X - ScrollH.Value + leftsideW);
                            tempPoint.Y = (int)(tempinfo[i].DrawPoint.Y - ScrollV.Value + navigationRect.Height);
                            // A high alarm takes priority over a low alarm when both are set.
                            if (tempinfo[i].IsalarmH)
                            {
                                GeneralBrush.Color = trendProperty.AlarmHPointColor;
                            }
                            else if (tempinfo[i].IsalarmL)
                            {
                                GeneralBrush.Color = trendProperty.AlarmLPointColor;
                            }
                            else
                            {
                                GeneralBrush.Color = trendProperty.PointBrushColor;
                            }
                            DC.SmoothingMode = SmoothingMode.Default;
                            DC.FillRectangle(GeneralBrush, tempPoint.X - trendProperty.PointWidth / 2f, tempPoint.Y - trendProperty.PointWidth / 2f, trendProperty.PointWidth, trendProperty.PointWidth);
                            DC.SmoothingMode = SmoothingMode.HighQuality;
                            // Points are joined only when they are less than 1.5 columns apart.
                            // Example: column width 80 gives a limit of 3 × 80 / 2 = 120, so
                            // adjacent samples (80 apart) connect but a skipped column (160 apart)
                            // leaves a gap.
                            if (tempPoint.X - prePoint.X < 3 * hspaceOnePoint / 2)
                            {
                                DC.DrawLine(GeneralPen, prePoint, tempPoint);
                            }
                            prePoint = tempPoint;
                        }
                    }
                }
            }
            DC.SmoothingMode = old;
        }

        /// <summary>
        /// 绘制主视图
        /// </summary>
        private void PrintWinImage(Graphics dc, Size printArea, int xoffset, int yoffset, bool isSupportColorPrint)
        {
            // The plot area is rebuilt from printArea's size, with xoffset and yoffset standing in
            // for the scroll values.
            Rectangle printwinRect = new Rectangle(winRect.X, winRect.Y, printArea.Width - leftsideW - rightsideW, printArea.Height - navigationRect.Height);
            dc.Clip = new Region(printwinRect);
            //抗锯齿
            SmoothingMode old = dc.SmoothingMode;
            if (drawDataPrint != null)
            {
                GeneralPen.Color = trendProperty.TrendLineColor;
                GeneralPen.Width = trendProperty.TrendLineWidth;
                foreach (KeyValuePair<object, TestResultDrawPoint[]> kv in drawDataPrint)
                {
                    TestResultDrawPoint[] tempinfo = kv.Value;
                    if (tempinfo != null && tempinfo.Length > 0)
                    {
                        Point tempPoint = Point.Empty;
                        Point prePoint = Point.Empty;
                        int mcount = tempinfo.Length;
                        int i = 0;
                        prePoint.X = (int)(tempinfo[i].DrawPoint.X - xoffset + leftsideW);
                        prePoint.Y = (int)(tempinfo[i].DrawPoint.Y - yoffset + navigationRect.Height);
                        for (i = 0; i < mcount; i++)
                        {
                            tempPoint.X = (int)(tempinfo[i].DrawPoint.X - xoffset + leftsideW);
                            tempPoint.Y = (int)(tempinfo[i].DrawPoint.Y - yoffset + navigationRect.Height);
                            // Without color printing every square is black. Alarm points are then
                            // hollowed by filling a white square inset 1 px on each side, so they
                            // stay distinguishable in monochrome.
                            if (isSupportColorPrint)
                            {
                                if (tempinfo[i].IsalarmH)
                                {
                                    GeneralBrush.Color = trendProperty.AlarmHPointColor;
                                }
                                else if (tempinfo[i].IsalarmL)
                                {
                                    GeneralBrush.Color = trendProperty.AlarmLPointColor;
                                }
                                else
                                {
                                    GeneralBrush.Color = trendProperty.PointBrushColor;
                                }
                            }
                            else
                            {
                                GeneralBrush.Color = Color.Black;
                            }
                            dc.SmoothingMode = SmoothingMode.Default;
                            RectangleF rectTest = new RectangleF(tempPoint.X - trendProperty.PointWidth / 2f, tempPoint.Y - trendProperty.PointWidth / 2f, trendProperty.PointWidth, trendProperty.PointWidth);
                            dc.FillRectangle(GeneralBrush, rectTest);
                            if (!isSupportColorPrint)
                            {
                                if (tempinfo[i].IsalarmH || tempinfo[i].IsalarmL)
                                {
                                    rectTest.Inflate(-1, -1);
                                    dc.FillRectangle(Brushes.White, rectTest);
                                }
                            }
                            dc.SmoothingMode = SmoothingMode.HighQuality;
                            if (tempPoint.X - prePoint.X < 3 * hspaceOnePoint / 2)
                            {
                                dc.DrawLine(GeneralPen, prePoint, tempPoint);
                            }
                            prePoint = tempPoint;
                        }
                    }
                }
            }
            dc.SmoothingMode = old;
        }

        /// <summary>
        /// 划分界线
        /// </summary>
        private void DrawSplitLine()
        {
            DC.Clip = new Region(new Rectangle(0, 0, this.Width, this.Height));
            int twidth = columnCount <= 0 ? 0 : columnCount * hspaceOnePoint;
            // tempsum is the x position where data columns end, or the right edge of the plot area
            // if that comes first. Example: 5 columns of 80 px with no scroll in a 600 px area
            // ends at leftsideW + 400.
            int tempsum = Math.Min(twidth - ScrollH.Value, this.Width - leftsideW - rightsideW) + leftsideW;
            GeneralPen.Width = trendProperty.FrameLineWidth;
            GeneralPen.Color = trendProperty.FrameLineColor;
            PenAlignment old = GeneralPen.Alignment;
            // Inset alignment keeps the border's full width inside the control's bounds.
            GeneralPen.Alignment = PenAlignment.Inset;
            DC.DrawRectangle(GeneralPen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            GeneralPen.Alignment = old;
            DC.DrawLine(GeneralPen, new Point(0, navigationRect.Height), new Point(this.Width, navigationRect.Height));
            DC.DrawLine(GeneralPen, new Point(leftsideW, 0), new Point(leftsideW, this.Height));
            DC.DrawLine(GeneralPen, new Point(this.Width - rightsideW, 0), new Point(this.Width - rightsideW, this.Height));
            DC.DrawLine(GeneralPen, new Point(this.Width - rightsideW + maxminW, 0), new Point(this.Width - rightsideW + maxminW, this.Height));
            DC.DrawLine(GeneralPen, new Point(this.Width - rightsideW + maxminW + deltaW, 0), new Point(this.Width - rightsideW + maxminW + deltaW, this.Height));
            // Since rightsideW = maxminW + 2 × deltaW + ScrollV.Width, this line falls 2 px left
            // of the vertical scroll bar. It is drawn only while the bar is shown.
            if (ScrollV.Visible)
            {
                DC.DrawLine(GeneralPen, new Point(this.Width - rightsideW + maxminW + 2 * deltaW - 2, navigationRect.Height), new Point(this.Width - rightsideW + maxminW + 2 * deltaW - 2, this.Height));
            }
            DC.DrawLine(GeneralPen, new Point(0, navigationRect.Height / 2), new Point(tempsum, navigationRect.Height / 2));
            // The loop has no exit condition of its own. It skips boundaries left of the scroll
            // offset and breaks at the first boundary past tempsum, drawing one vertical header
            // line per visible column boundary.
            for (int i = 0; ; i++)
            {
                if (i * hspaceOnePoint - ScrollH.Value < 0)
                {
                    continue;
                }
                if (i * hspaceOnePoint - ScrollH.Value > tempsum - leftsideW)
                {
                    break;
                }
                DC.DrawLine(GeneralPen, new Point(leftsideW + i * hspaceOnePoint - ScrollH.Value, 0), new Point(leftsideW + i * hspaceOnePoint - ScrollH.Value, navigationRect.Height));
            }
        }

        /// <summary>
        /// 划分界线
        /// </summary>
        private void PrintSplitLine(Graphics dc, Size printArea, int xoffset)
        {
            // Print counterpart of DrawSplitLine, using printArea and xoffset. The outer border
            // and the header line stop one scroll bar width short of the right edge, and the
            // separator next to the scroll bar is omitted.
            dc.Clip = new Region(new Rectangle(0, 0, printArea.Width, printArea.Height));
            int twidth = columnCount <= 0 ? 0 : columnCount * hspaceOnePoint;
            int tempsum = Math.Min(twidth - xoffset, printArea.Width - leftsideW - rightsideW) + leftsideW;
            GeneralPen.Width = trendProperty.FrameLineWidth;
            GeneralPen.Color = trendProperty.FrameLineColor;
            PenAlignment old = GeneralPen.Alignment;
            GeneralPen.Alignment = PenAlignment.Inset;
            dc.DrawRectangle(GeneralPen, new Rectangle(0, 0, printArea.Width - ScrollV.Width - 1, printArea.Height - 1));
            GeneralPen.Alignment = old;
            dc.DrawLine(GeneralPen, new Point(0, navigationRect.Height), new Point(printArea.Width - ScrollV.Width, navigationRect.Height));
            dc.DrawLine(GeneralPen, new Point(leftsideW, 0), new Point(leftsideW, printArea.Height));
            dc.DrawLine(GeneralPen, new Point(printArea.Width - rightsideW, 0), new Point(printArea.Width - rightsideW, printArea.Height));
            dc.DrawLine(GeneralPen, new Point(printArea.Width - rightsideW + maxminW, 0), new Point(printArea.Width - rightsideW + maxminW, printArea.Height));
            dc.DrawLine(GeneralPen, new Point(printArea.Width - rightsideW + maxminW + deltaW, 0), new Point(printArea.Width - rightsideW + maxminW + deltaW, printArea.Height));
            dc.DrawLine(GeneralPen, new Point(0, navigationRect.Height / 2), new Point(tempsum, navigationRect.Height / 2));
            for (int i = 0; ; i++)
            {
                if (i * hspaceOnePoint - xoffset < 0)
                {
                    continue;
                }
                if (i * hspaceOnePoint - xoffset > tempsum - leftsideW)
                {
                    break;
                }
                dc.DrawLine(GeneralPen, new Point(leftsideW + i * hspaceOnePoint - xoffset, 0), new Point(leftsideW + i * hspaceOnePoint - xoffset, navigationRect.Height));
            }
        }
        /// <summary>
        /// Finds the pixel width of the widest expected number by building a value with
        /// IntegerDigits nines before the decimal point and measuring it in the current culture.
        /// Example: 3 integer digits and 1 decimal digit measure "999.9" (with the culture's
        /// decimal separator).
        /// </summary>
        private void CalFloatWidth(Graphics graph)
        {
            if (graph == null) return;

            floatW = 0;
            //最大值
            float maxvalue = 0;
            for (int i = 0; i < trendProperty.IntegerDigits; i++)
            {
                maxvalue = maxvalue * 10 + 9;
            }
            float svalue = 0;
            for (int i = 0; i < trendProperty.DecimalDigits; i++)
            {
                svalue += svalue / 10f + 0.9f;
            }
            maxvalue += svalue;
            SizeF floatSize = graph.MeasureString(maxvalue.ToString(CultureInfo.CurrentCulture), this.Font);
            floatW = (int)floatSize.Width;
        }

        private void CalCellWidth(Graphics graph)
        {
            if (graph == null) return;
            // Column width is the wider of the sample's short date and short time texts, plus
            // SpacePixelH padding on both sides. This gives every header cell room for its two
            // timestamp lines.
            hspaceOnePoint = 0;
            SizeF tempsize = graph.MeasureString(datetimeReplace.ToShortDateString(), this.Font);
            hspaceOnePoint = (int)(hspaceOnePoint < tempsize.Width ? tempsize.Width : hspaceOnePoint);
            tempsize = graph.MeasureString(datetimeReplace.ToShortTimeString(), this.Font);
            hspaceOnePoint = (int)(hspaceOnePoint < tempsize.Width ? tempsize.Width : hspaceOnePoint);
            hspaceOnePoint = hspaceOnePoint + 2 * trendProperty.SpacePixelH;
        }

        private void GetCharHeight(Graphics graph)
        {
            if (graph == null) return;
            // Height of one text line, used for header spacing and for vertically centering labels
            // on row lines.
            SizeF tempsize = graph.MeasureString(testString, this.Font);
            charHeight = (int)tempsize.Height;
        }

        /// <summary>
        /// The left column must fit the Date and Time labels and every row label returned by
        /// GetKeyWords, plus padding on both sides. With no keys it still gets the padding.
        /// </summary>
        private void CalLeftSideWidth(Graphics graph)
        {
            if (graph == null) return;
            leftsideW = 0;
            SizeF tempsize = SizeF.Empty;
            tempsize = graph.MeasureString(dateString, this.Font);
            leftsideW = (int)(leftsideW < tempsize.Width ? tempsize.Width : leftsideW);
            tempsize = graph.MeasureString(timeString, this.Font);
            leftsideW = (int)(leftsideW < tempsize.Width ? tempsize.Width : leftsideW);
            string[] keys = GetKeyWords();
            if (keys == null)
            {
                leftsideW += 2 * trendProperty.SpacePixelH;
                return;
            }
            int kcount = keys.Length;
            for (int i = 0; i < kcount; i++)
            {
                tempsize = graph.MeasureString(keys[i], this.Font);
                leftsideW = (int)(leftsideW < tempsize.Width ? tempsize.Width : leftsideW);
            }
            leftsideW = leftsideW + 2 * trendProperty.SpacePixelH;
        }

        private void CalRightSideWidth(Graphics graph)
        {
            if (graph == null) return;
            rightsideW = 0;
            maxminW = 0;
            deltaW = 0;
            //Max,min
            SizeF tempsize = SizeF.Empty;
            // The Max/Min column is at least as wide as the widest number and as wide as either
            // label, plus padding. Both delta columns share deltaW, which is measured from the (#)
            // label only.
            maxminW = floatW;
            tempsize = graph.MeasureString(maxString, this.Font);
            maxminW = (int)(maxminW < tempsize.Width ? tempsize.Width : maxminW);
            tempsize = graph.MeasureString(minString, this.Font);
            maxminW = (int)(maxminW < tempsize.Width ? tempsize.Width : maxminW);
            maxminW = maxminW + 2 * trendProperty.SpacePixelH;
            deltaW = floatW;
            tempsize = graph.MeasureString(detaAString, this.Font);
            deltaW = (int)(deltaW < tempsize.Width ? tempsize.Width : deltaW);
            deltaW = deltaW + 2 * trendProperty.SpacePixelH;
            // rightsideW covers one Max/Min column, two delta columns and the vertical scroll bar.
            // SplitCanvas, SetScrollBar and the header all subtract it from the control width.
            rightsideW = maxminW + 2 * deltaW + ScrollV.Width;
        }

        /// <summary>
        /// Designer settings: the control's name and its default size of 367 × 258 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VirtualModeResultTrendCtrl2D
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "VirtualModeResultTrendCtrl2D";
            this.Size = new System.Drawing.Size(367, 258);
            this.ResumeLayout(false);


        }

        /// <summary>
        /// Fetches the results of the given row and column range. The base holds no data source
        /// and returns an empty set; a trend with data overrides it.
        /// </summary>
        protected virtual Dictionary<object, OneParamResult> ObtainReqData(int reqRowStartIndex, int reqRowEndIndex,
            int reqColumnStartIndex, int reqColumnEndIndex)
        {
            // The index bounds received here are inclusive and already clamped to valid rows and
            // columns. An empty result leaves RaiseDataReqEvent with no results to draw.
            return new Dictionary<object, OneParamResult>();
        }

        /// <summary>
        /// Supplies the row label drawn in the left column for each result key. A null key gives an
        /// empty label, and any other key uses its ToString text.
        /// </summary>
        protected virtual string GetDiplayTextWithKey(object key)
        {
            if (key == null)
            {
                return string.Empty;
            }
            return key.ToString();
        }      
    }
}
