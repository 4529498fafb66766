/*
 * Shows a multi-parameter quality-control trend chart, both on screen and in print. Per-point QC
 * records are kept in a dictionary keyed by zero-based position. New-bottle split lines are kept
 * as one-based start indices. The focus line index is one-based, and 0 means nothing is focused.
 * Navigation methods, dialog keys and left clicks clamp the focus to 1..CountQC, adjust the
 * horizontal scrollbar, request a repaint, and then raise the focus-line and new-bottle events in
 * that order. Layout runs through SplitCanvas and SetScrollBar and stacks a navigation strip, an
 * x-axis strip and the data window from top to bottom. CountQC, ParamCount and OneParamSpaceHeight
 * return 0 unless a derived class overrides them, so this base alone draws no points.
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
    /// 多参数质控控件。实现了对多个质控值的显示，支持2个以上的参数质控。
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class MultiQCCtrlBase : QCCtrlBase
    {
        /// <summary>
        /// Reset to false by Init and exposed to derived classes only through PrevalueCalcing.
        /// </summary>
        private bool prevalueCalcing = false;// 预设值计算步骤中
        /// <summary>
        /// Reset to 0 by Init; exposed to derived classes through PrevalueStaticLinePos.
        /// </summary>
        private int prevalueStaticLinePos;// 预设值固定线，表示上次线位置
        /// <summary>
        /// Reset to 0 by Init; exposed to derived classes through PrevalueMovingLinePos.
        /// </summary>
        private int prevalueMovingLinePos;// 预设值移动线，表示本次线位置
        /// <summary>
        /// While true, OnMouseClick returns at once, so a click does not move the focus line during
        /// a drag.
        /// </summary>
        private bool isprevalueLineMoveing = false;// 预设值线是否被拖动中
        /// <summary>
        /// When true, PrintXAxisScaleTextImage and PrintXAxisDate return without drawing anything.
        /// </summary>
        private bool isprintEmptyGraph = false; // 是否打印空趋势图

        // 开始打印索引，从0开始
        private int startIndexPrinted = 0;
        // 结束打印索引，从0开始
        private int endIndexPrinted = 0;

        /// <summary>
        /// 焦点线位置发生变化
        /// </summary>
        public event EventHandler<FocusLineEventArgs> FocusLineEvent;
        /// <summary>
        /// 新批号线位置发生变化
        /// </summary>
        public event EventHandler<NewBottleLineEventArgs> NewBottleLineEvent;

        /// <summary>
        /// 统计计算的阈值
        /// </summary>
        private int statisticCalThreshold = 3;

        /// <summary>
        /// 预设值标签
        /// </summary>
        private string prevalueString = "预设值";
        /// <summary>
        /// 预设值固定线的粗细
        /// </summary>
        private int normalPrevalueLineWidth = 1;
        /// <summary>
        /// 预设值可移动线的粗细
        /// </summary>
        private int movingPrevalueLineWidth = 2;

        /// <summary>
        /// 新批号分割线的粗细
        /// </summary>
        private int newbottleLineWidth = 1;

        /// <summary>
        /// 新批号分割线的颜色
        /// </summary>
        private Color newbottleLineColor = Color.Blue;

        /// <summary>
        /// 预设值分割线的颜色
        /// </summary>
        private Color prevalueLineColor = Color.Black;

        /// <summary>
        /// 保存每个位置的质控信息, 关键字为总个数顺序编号（从0开始）
        /// </summary>
        private Dictionary<int, OneqcInfo> qcinfoDict = new Dictionary<int, OneqcInfo>();

        /// <summary>
        /// 新批号分割线位置列表
        /// </summary>
        private Dictionary<int, bool> newbottleLineDict = new Dictionary<int, bool>();
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public MultiQCCtrlBase()
        {
            // These shared settings are read later by DrawSplitLine and PrintSplitLine for the pen
            // width and colour of every border and divider.
            QcctrlBaseProperty.SplitLineWidth = 1f;
            QcctrlBaseProperty.SplitLineColor = Color.FromArgb(131, 157, 185);
        }

        /// <summary>
        /// 预设值标签
        /// </summary>
        public string PrevalueString
        {
            get
            {
                return prevalueString;
            }

            set
            {
                // Stored without a null check; LoadCtlsText overwrites this value with the
                // resource text each time the control text is reloaded.
                prevalueString = value;
            }
        }

        /// <summary>
        /// 开始打印索引，从0开始
        /// </summary>
        public int StartIndexPrinted
        {
            get
            {
                return startIndexPrinted;
            }

            set
            {
                // Stored without range checks.
                startIndexPrinted = value;
            }
        }

        /// <summary>
        /// 结束打印索引，从0开始
        /// </summary>
        public int EndIndexPrinted
        {
            get
            {
                return endIndexPrinted;
            }

            set
            {
                // Stored without range checks. A negative value makes both print header methods
                // return early. Otherwise the last tick and date printed belong to point
                // EndIndexPrinted + 1.
                endIndexPrinted = value;
            }
        }

        /// <summary>
        /// 预设值固定线的粗细
        /// </summary>
        public int NormalPrevalueLineWidth
        {
            get
            {
                return normalPrevalueLineWidth;
            }

            set
            {
                // Zero or negative widths are ignored and the previous width is kept.
                // NewbottleLineWidth behaves differently and clamps such values to 1.
                if(value>0)
                {
                    normalPrevalueLineWidth = value;
                }
            }
        }

        /// <summary>
        /// 预设值可移动线的粗细
        /// </summary>
        public int MovingPrevalueLineWidth
        {
            get
            {
                return movingPrevalueLineWidth;
            }

            set
            {
                // Zero or negative widths are ignored, so the width is never reset below 1 through
                // this setter.
                if(value>0)
                {
                    movingPrevalueLineWidth = value;
                }
            }
        }

        /// <summary>
        /// 预设值分割线的颜色
        /// </summary>
        public Color PrevalueLineColor
        {
            get
            {
                return prevalueLineColor;
            }

            set
            {
                prevalueLineColor = value;
            }
        }

        /// <summary>
        /// 当前焦点所在索引，从1开始，若为0，则表示没有元素
        /// </summary>
        public override int CurrentFocusedIndex
        {
            get
            {
                return base.CurrentFocusedIndex;
            }

            set
            {
                // Clamps into 1..CountQC. With CountQC 10, a value of 15 becomes 10 and a value of
                // 0 becomes 1. When CountQC is 0 the setter does nothing at all: the stored index
                // is unchanged and no event is raised.
                int totalLines = this.CountQC;
                if(totalLines>0)
                {
                    if(value<1)
                    {
                        base.CurrentFocusedIndex = 1;
                    }
                    else if(value>totalLines)
                    {
                        base.CurrentFocusedIndex = totalLines;
                    }
                    else
                    {
                        base.CurrentFocusedIndex = value;
                    }
                    // The base index is already set when these run, so scrolling, repainting and
                    // both event handlers all see the clamped value.
                    AdjustHScrollBarValue();
                    this.Invalidate();
                    RaiseFocusLineEvent();
                    RaiseNewBottleLineEvent();
                }
            }
        }

        /// <summary>
        /// 统计计算的阈值
        /// </summary>
        public int StatisticCalThreshold
        {
            get { return statisticCalThreshold; }
            set
            {
                // Negative thresholds clamp to 0 instead of being ignored.
                if (value < 0)
                {
                    statisticCalThreshold = 0;
                    return;
                }

                statisticCalThreshold = value;
            }
        }

        /// <summary>
        /// 新批号分割线的粗細
        /// </summary>
        public int NewbottleLineWidth
        {
            get { return newbottleLineWidth; }
            set
            {
                // Values below 1 clamp to 1, so the split line is always drawn at least one pixel
                // wide.
                if (value < 1)
                {
                    newbottleLineWidth = 1;
                    return;
                }
                newbottleLineWidth = value;
            }
        }

        /// <summary>
        /// 新批号分割线的颜色
        /// </summary>
        public Color NewbottleLineColor
        {
            get { return newbottleLineColor; }
            set { newbottleLineColor = value; }
        }

        /// <summary>
        /// 元素个数
        /// </summary>
        public virtual int CountQC
        {
            // Returns 0 unless overridden. With 0, Home, Next, Previous, End, the dialog keys and
            // the focus setter all leave the focus unchanged, and SetScrollBar sizes the width for
            // only 5 empty slots.
            get { return 0; }
        }

        /// <summary>
        /// 参数个数
        /// </summary>
        public virtual int ParamCount
        {
            // SetScrollBar multiplies this by OneParamSpaceHeight to get the content height. With
            // the base value 0, the vertical scrollbar stays hidden.
            get { return 0; }
        }

        /// <summary>
        /// 受控元素个数
        /// </summary>
        public virtual int IncontrolCount
        {
            // Returns 0 unless overridden.
            get { return 0; }
        }

        /// <summary>
        /// 每个质控点信息log报告在底部的高度
        /// </summary>
        public virtual int OneParamSpaceHeight
        {
            // Height of one parameter's band. SetScrollBar multiplies it by ParamCount to decide
            // whether vertical scrolling is needed.
            get { return 0; }
        }

        /// <summary>
        /// 质控信息对应元素信息列表
        /// </summary>
        public Dictionary<int, OneqcInfo> QcinfoDict
        {
            get
            {
                // Returns the same dictionary instance the drawing code reads, so changes made
                // through it show on the next repaint.
                return qcinfoDict; 
            }
        }

        /// <summary>
        /// 是否打印空趋势图
        /// </summary>
        protected bool IsprintEmptyGraph
        {
            get
            {
                return isprintEmptyGraph; 
            }

            set
            {
                isprintEmptyGraph = value;
            }
        }
        
        /// <summary>
        /// 新批号分割线位置列表
        /// </summary>
        protected Dictionary<int, bool> NewbottleLineDict
        {
            // Keys are one-based start indices added by NewBottle. Only key presence is checked
            // anywhere in this class; the stored value is always true.
            get { return newbottleLineDict;}
        }

        /// <summary>
        /// 预设值计算步骤中
        /// </summary>
        protected bool PrevalueCalcing
        {
            get { return prevalueCalcing;}
            set { prevalueCalcing = value;}
        }

        /// <summary>
        /// 预设值固定线，表示上次线位置
        /// </summary>
        protected int PrevalueStaticLinePos
        {
            get { return prevalueStaticLinePos;}
            set { prevalueStaticLinePos = value;}
        }

        /// <summary>
        /// 预设值移动线，表示本次线位置
        /// </summary>
        protected int PrevalueMovingLinePos
        {
            get { return prevalueMovingLinePos;}
            set { prevalueMovingLinePos = value;}
        }

        /// <summary>
        /// 预设值线是否被拖动中
        /// </summary>
        protected bool IsprevalueLineMoveing
        {
            get { return isprevalueLineMoveing; }
            set { isprevalueLineMoveing = value;}
        }

        /// <summary>
        /// 质控元素内容显示时所占的一行宽度
        /// </summary>
        protected override int QcinfoWidth
        {
            get 
            {
                // Returns 0 in three cases: there are no points, the focused point has no entry
                // (keys are zero-based, so focus n looks up n - 1), or no drawing surface exists
                // yet.
                int qcinfoW = 0;
                if (this.CountQC <= 0)
                {
                    return qcinfoW;
                }
                if (!QcinfoDict.ContainsKey(CurrentFocusedIndex - 1))
                {
                    return qcinfoW;
                }
                
                OneqcInfo qcinfo = QcinfoDict[CurrentFocusedIndex - 1];
                if (DC == null)
                {
                    return qcinfoW;
                }

                // The date-time line and the operator line are measured separately with the
                // control font, and the wider of the two becomes the info width.
                string strDate = qcinfo.QCTime.ToShortDateString() + " " + qcinfo.QCTime.ToShortTimeString();
                // A null operator is treated as an empty string.
                string strOper = string.IsNullOrEmpty(qcinfo.StrOperator) ? string.Empty : qcinfo.StrOperator;
                int dateWid = DC.MeasureString(strDate, this.Font).ToSize().Width;
                int opWid = DC.MeasureString(strOper, this.Font).ToSize().Width;
                qcinfoW = dateWid > opWid ? dateWid : opWid;

                return qcinfoW;
            }
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public override void ClearData()
        {
            // Only the two dictionaries are emptied. The focus index, print range and scrollbars
            // keep their current values, and no repaint is requested here.
            qcinfoDict.Clear();
            newbottleLineDict.Clear();
        }

        /// <summary>
        /// 判断趋势图是否为空（不包括打印趋势图时添加的不含数据，仅含屏蔽义）
        /// </summary>
        /// <returns></returns>
        public virtual bool IsQCTrendEmpty()
        {
            // Base answer is "not empty" unless a derived class overrides it.
            return false;
        }

        /// <summary>
        /// 添加质控信息至字典
        /// </summary>
        /// <param name="index">质控元素个数顺序编号（从0开始）</param>
        /// <param name="qcinfo">质控元素信息</param>
        public void AddQCInfo(int index, OneqcInfo qcinfo)
        {
            // An entry at the same index is replaced instead of throwing a duplicate-key
            // exception. Index is zero-based, so the point shown at focus index n must be stored
            // under n - 1.
            if(qcinfoDict.ContainsKey(index))
            {
                qcinfoDict.Remove(index);
            }
            qcinfoDict.Add(index, qcinfo);
        }

        /// <summary>
        /// 质控记录父类虚函数
        /// </summary>
        /// <param name="qcindex"></param>
        /// <param name="state">屏蔽状态</param>
        /// <returns></returns>
        public virtual  bool ChangeQCRecordState(int qcindex, bool state)
        {
            // The base does nothing and always reports false.
            return false;
        }

        /// <summary>
        /// 增加一个新批号，自起始索引开始（起始索引从1开始）
        /// </summary>
        /// <param name="startIndex"></param>
        /// <returns>true：新批号分割线添加成功，false：起始索引大于总个数，添加不成功</returns>
        public bool NewBottle(int startIndex)
        {
            // startIndex is one-based and must lie within 1..CountQC. With CountQC 20,
            // NewBottle(21) and NewBottle(0) both return false but still request a repaint, while
            // NewBottle(5) adds key 5.
            int totalLines = this.CountQC;
            if (startIndex > totalLines || startIndex < 1)
            {
                Invalidate();
                return false;
            }
            // A repeated start index is removed and added again, so calling twice leaves one line
            // at that position.
            if (NewbottleLineDict.ContainsKey(startIndex))
            {
                NewbottleLineDict.Remove(startIndex);
            }
            NewbottleLineDict.Add(startIndex, true);
            Invalidate();

            // The event reports whether the currently focused index carries a line, not whether
            // startIndex does.
            RaiseNewBottleLineEvent();

            return true;
        }

        /// <summary>
        /// 取消全部新批号
        /// </summary>
        public void CancelNewBottle()
        {
            // After clearing, the event always reports false, because no key can match the focus
            // index.
            NewbottleLineDict.Clear();
            Invalidate();
            RaiseNewBottleLineEvent();
        }

        /// <summary>
        /// 取消指定索引的新批号
        /// </summary>
        /// <param name="startIndex"></param>
        public void CancelNewBottle(int startIndex)
        {
            // An index with no line is ignored: no repaint and no event.
            if (NewbottleLineDict.ContainsKey(startIndex))
            {
                NewbottleLineDict.Remove(startIndex);
                Invalidate();
                RaiseNewBottleLineEvent();
            }
        }

        /// <summary>
        /// 移动至第一个点，若无元素，则焦点线索引仍为0.
        /// </summary>
        /// <returns></returns>
        public override int Home()
        {
            // With no points nothing happens, and the current index is returned unchanged.
            if(CountQC>0)
            {
                CurrentFocusedIndex = 1;
                AdjustHScrollBarValue();
                this.Invalidate();
                RaiseFocusLineEvent();
                RaiseNewBottleLineEvent();
            }

            return CurrentFocusedIndex;
        }

        /// <summary>
        /// 移动至下一个点，若无元素或到达结束点，则焦点线索引仍为0或最后点索引.
        /// </summary>
        /// <returns></returns>
        public override int Next()
        {
            if(CountQC > 0)
            {
                // Stops at the last point. With CountQC 8, focus 8 stays 8 and focus 3 becomes 4.
                CurrentFocusedIndex = CurrentFocusedIndex >= CountQC ? CurrentFocusedIndex : CurrentFocusedIndex + 1;
                AdjustHScrollBarValue();
                this.Invalidate();
                RaiseFocusLineEvent();
                RaiseNewBottleLineEvent();
            }

            return CurrentFocusedIndex;
        }

        /// <summary>
        /// 移动至上一个点，若无元素或到达第一点，则焦点线索引仍为0或1.
        /// </summary>
        /// <returns></returns>
        public override int Previous()
        {
            if(CountQC > 0)
            {
                // Stops at 1. A focus of 0 with points present also becomes 1, because 0 <= 1.
                CurrentFocusedIndex = CurrentFocusedIndex <=1 ? 1 : CurrentFocusedIndex- 1;
                AdjustHScrollBarValue();
                this.Invalidate();
                RaiseFocusLineEvent();
                RaiseNewBottleLineEvent();
            }

            return CurrentFocusedIndex;
        }

        /// <summary>
        /// 移动至最后一点，若无元素，则焦点线索引仍为0.
        /// </summary>
        /// <returns></returns>
        public override int End()
        {
            if(CountQC > 0)
            {
                // Jumps to the last one-based index, which equals CountQC.
                CurrentFocusedIndex = CountQC;
                AdjustHScrollBarValue();
                this.Invalidate();
                RaiseFocusLineEvent();
                RaiseNewBottleLineEvent();
            }

            return CurrentFocusedIndex;
        }

        /// <summary>
        /// 语言变化时改变控件文字显示
        /// </summary>
        protected override void LoadCtlsText()
        {
            base.LoadCtlsText();
            // Runs after the base reload and replaces any label set earlier through
            // PrevalueString.
            prevalueString = Utility.ResManager.GetString("IDS_QC_CALCULATE_PRE_DEFINE");
        }


        /// <summary>
        /// 接收左右Home End键
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // The first switch computes an unclamped candidate; the second applies the clamp. Left
            // from focus 1 gives 0, which is clamped back to 1. Right from CountQC gives CountQC +
            // 1, which is clamped back to CountQC.
            int focusedIndex = CurrentFocusedIndex;
            int totalLines = CountQC;
            switch (keyData)
            {
                case Keys.Left: focusedIndex--; break;
                case Keys.Right: focusedIndex++; break;
                case Keys.Home: focusedIndex = 1; break;
                case Keys.End: focusedIndex = totalLines; break;
            }
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                    if (totalLines > 0)
                    {
                        if (focusedIndex < 1)
                        {
                            CurrentFocusedIndex = 1;
                        }
                        else if (focusedIndex > totalLines)
                        {
                            CurrentFocusedIndex = totalLines;
                        }
                        else
                        {
                            CurrentFocusedIndex = focusedIndex;
                        }
                        AdjustHScrollBarValue();
                        this.Invalidate();
                        RaiseFocusLineEvent();
                        RaiseNewBottleLineEvent();
                    }

                    // These four keys are consumed even when there are no points, so
                    // base.ProcessDialogKey never uses them to move input focus to another
                    // control.
                    return true;
            }

            // Every other key gets the default dialog-key handling.
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// 鼠标点击事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Clicks are ignored while the predefined-value line is being dragged and for any
            // button other than left.
            if (IsprevalueLineMoveing || e.Button!=MouseButtons.Left)
            {
                return;
            }

            // Only clicks inside the data window can move the focus line.
            if (!WinRect.Contains(e.Location))
            {
                return;
            }
            
            // Point i sits at WinRect.X + i * FixedDataSpace - ScrollH.Value, and adding half a
            // spacing rounds to the nearest point. With spacing 20 and scroll 0, a click 47 px
            // right of WinRect.X gives (47 + 10) / 20 = 2, and a click 51 px right gives 61 / 20 =
            // 3.
            int tempIndex = (ScrollH.Value + e.Location.X - WinRect.X + QcctrlBaseProperty.FixedDataSpace / 2) / QcctrlBaseProperty.FixedDataSpace;
            // A click less than half a spacing from the left edge gives 0, which is forced to the
            // first point.
            tempIndex = tempIndex < 1 ? 1 : tempIndex; // 防止tempindex=0
            // A click to the right of the last point is ignored, and the focus stays where it was.
            if (tempIndex > CountQC)
            {
                return;
            }

            CurrentFocusedIndex = tempIndex;
            this.Invalidate();

            RaiseFocusLineEvent();
            RaiseNewBottleLineEvent();
        }

        /// <summary>
        /// 默认情况预设值显示固定线
        /// </summary>
        protected override void Init()
        {
            // Base initialisation runs first. The focus assignment below goes through the
            // overridden setter: with no points it changes nothing, and with points it clamps to 1
            // and raises both events.
            base.Init();
            CurrentFocusedIndex = 0;
            prevalueCalcing = false;
            prevalueStaticLinePos = 0;
            prevalueMovingLinePos = 0;
            isprevalueLineMoveing = false;
        }

        /// <summary>
        /// 计算右侧区域宽度。
        /// 左中右区域都未定义的情况下，右侧区域宽度为0.
        /// 右侧区域指包含了背景色的Rectangle区域，非具体可显示的rect矩形。
        /// </summary>
        protected override void CalculateRightSideWidth()
        {
            base.CalculateRightSideWidth();

            // Extra width is reserved on the right so the vertical scrollbar does not cover the
            // right-side panel.
            RightSideW = RightSideW + this.ScrollV.Width;
        }

        /// <summary>
        /// 计算X轴坐标标尺刻度值显示区域
        /// </summary>
        protected override void CalculateXAxisScaleArea()
        {
            // Without a drawing surface nothing is measured, and the previously stored label array
            // is kept.
            if (DC == null)
            {
                return;
            }

            base.CalculateXAxisScaleArea();

            StringFormat format = new StringFormat();

            // 元素个数越大，刻度值越多，刻度值值显示区域也越大
            int totalLines = this.CountQC;
            // One slot per point plus one, with slot 0 unused because the loop starts at 1. For
            // example, if MinscaleNum is 10, CountQC 4 gives 11 and CountQC 25 gives 26.
            ScaleNum = totalLines < MinscaleNum ? MinscaleNum + 1 : totalLines + 1;
            RectangleF[] xScaleTxtRct = new RectangleF[ScaleNum];
            for (int i = 1; i < ScaleNum; i++)
            {
                // 计算刻度值文本及位置
                xScaleTxtRct[i].Size = DC.MeasureString(i.ToString(System.Globalization.CultureInfo.CurrentCulture), ScaleFont,
                                                     xScaleTxtRct[i].Location, format);
                // Each rect holds only a relative offset: half the text width across, and below
                // the spacing and tick length vertically.
                xScaleTxtRct[i].X = xScaleTxtRct[i].Width / 2;
                xScaleTxtRct[i].Y = SpacePixelV + ScaleLinePixel + xScaleTxtRct[i].Height;
            }
            // The stored array is what makes DrawXAxisScaleTextImage and PrintXAxisScaleTextImage
            // proceed, since both return when no array exists.
            SetXTxtRectArr(xScaleTxtRct);
            format.Dispose();
        }

        /// <summary>
        /// 整体窗体切分
        /// </summary>
        protected override void SplitCanvas()
        {
            // Reads LeftSideW, RightSideW and XAxisTextH, so those must be computed before this
            // runs. The data window gets whatever height is left below the navigation and x-axis
            // strips.
            int tempWinRectWidth = this.Width - LeftSideW - RightSideW;
            int tempWinRectHeight = this.Height - QcctrlBaseProperty.NavigationHeight - XAxisTextH;
            NavigationRect = new Rectangle(0, 0, this.Width, QcctrlBaseProperty.NavigationHeight);
            XaxisRect = new Rectangle(LeftSideW, QcctrlBaseProperty.NavigationHeight, tempWinRectWidth, XAxisTextH);
            WinRect = new Rectangle(LeftSideW, QcctrlBaseProperty.NavigationHeight + XAxisTextH, tempWinRectWidth, tempWinRectHeight);
            YaxisRect = new Rectangle(0, WinRect.Y, this.Width, tempWinRectHeight);            
        }

        /// <summary>
        /// 设置滚动条
        /// </summary>
        protected override void SetScrollBar()
        {
            // Both scrollbars sit inside the chart area, inset by 1-2 px from its edges: the
            // vertical one at the right of YaxisRect and the horizontal one along the bottom of
            // WinRect.
            ScrollV.Location = new Point(YaxisRect.X + YaxisRect.Width - ScrollV.Width - 2, YaxisRect.Y + 1);
            ScrollV.Height = YaxisRect.Height - 3;
            ScrollH.Location = new Point(WinRect.X + 1, WinRect.Y + WinRect.Height - this.ScrollH.Height - 2);
            ScrollH.Width = WinRect.Width - 2;

            // Five empty slots are added after the last point.
            int fixedHpixel = CountQC + 5;// 为了使平均值线和固定标准差数值线再移出时仍有效果
            int paramCount = ParamCount;
            int maxSpacePixcelV = paramCount * OneParamSpaceHeight;
            // With CountQC 30 and a spacing of 20, the content is (30 + 5) * 20 = 700 px wide.
            // Horizontal scrolling appears only when that exceeds the window width.
            int maxSpacePixcelH = fixedHpixel * QcctrlBaseProperty.FixedDataSpace;

            int minLh, biglH, scrollWidth, minLv, bigLv, scrollHeight;
            if (maxSpacePixcelH > WinRect.Width)
            {
                minLh = QcctrlBaseProperty.FixedDataSpace;
                biglH = Math.Max(WinRect.Width, minLh);
                scrollWidth = maxSpacePixcelH - WinRect.Width;
                this.ScrollH.Visible = true;
                this.ScrollH.Minimum = 0;
                // A WinForms scrollbar can only reach Maximum - LargeChange + 1. With 700 px of
                // content and a 500 px window, Maximum is 700 and LargeChange is 500, so the
                // highest Value is 201, just over the 200 px overflow.
                this.ScrollH.Maximum = scrollWidth + biglH;
                this.ScrollH.SmallChange = minLh;
                this.ScrollH.LargeChange = biglH;
            }
            else
            {
                this.ScrollH.Visible = false;
                // Value is zeroed so every drawing offset that subtracts ScrollH.Value falls back
                // to no scroll.
                this.ScrollH.Value = 0;
                this.ScrollH.Minimum = 0;
                this.ScrollH.Maximum = 0;
            }

            if (maxSpacePixcelV > WinRect.Height)
            {
                // The small vertical step is twice the sum of the Border2Limit and Limit2Target
                // spacings, and it is also the lower bound for the page step.
                minLv = 2 * (QcctrlBaseProperty.Border2Limit + QcctrlBaseProperty.Limit2Target);
                bigLv = Math.Max(WinRect.Height, minLv);
                // Two extra pixels are added to the vertical overflow before it feeds Maximum, in
                // the same way as the horizontal case.
                scrollHeight = maxSpacePixcelV - WinRect.Height + 2;
                this.ScrollV.Visible = true;
                this.ScrollV.Minimum = 0;
                this.ScrollV.Maximum = scrollHeight + bigLv;
                this.ScrollV.SmallChange = minLv;
                this.ScrollV.LargeChange = bigLv;
            }
            else
            {
                this.ScrollV.Visible = false;
                this.ScrollV.Value = 0;
                this.ScrollV.Minimum = 0;
                this.ScrollV.Maximum = 0;
            }
        }

        /// <summary>
        /// 为各区域设置默认背景色。注意该方法不设置标准矩形区域BackColor以外的部分.
        /// </summary>
        protected override void ClearBackColor()
        {
            // The clip is widened to the whole control first, so a clip left by earlier drawing
            // cannot limit the clear.
            DC.Clip = new Region(new Rectangle(0, 0, this.Width, this.Height));
            DC.Clear(QcctrlBaseProperty.DataAreaBackColor);
        }

        /// <summary>
        /// 绘制趋势图的导航区域
        /// </summary>
        protected override void DrawNavigationImage()
        {
            // 处理导航区域
            DC.Clip = new Region(NavigationRect);
            // The strip is filled before the labels because Clear paints over everything inside
            // the current clip.
            DC.Clear(QcctrlBaseProperty.NavigationColor);

            StringFormat format = new StringFormat();
            // Row positions divide the combined navigation and x-axis height with integer division
            // before the float offset is applied. With 40 + 30 = 70 px, the rows sit at 17, 35 and
            // 52, each then raised by half the ParamRct height. Mean, SD and CV reuse these three
            // rows inside the right-side panel.
            PointF paramLftHideStart = new PointF(NavigationRect.X + SpacePixelH, NavigationRect.Y + (NavigationRect.Height + XaxisRect.Height) / 2 - ParamRct.Height / 2f);
            PointF upperlmtStart = new PointF(NavigationRect.X + 2 * SpacePixelH + ParamRct.Width, NavigationRect.Y + (NavigationRect.Height + XaxisRect.Height) / 4 - ParamRct.Height / 2f);
            PointF targetStart = new PointF(NavigationRect.X + 2 * SpacePixelH + ParamRct.Width, NavigationRect.Y + (NavigationRect.Height + XaxisRect.Height) / 2 - ParamRct.Height / 2f);
            PointF lowerlmtStart = new PointF(NavigationRect.X + 2 * SpacePixelH + ParamRct.Width, NavigationRect.Y + 3 * (NavigationRect.Height + XaxisRect.Height) / 4 - ParamRct.Height / 2f);
            PointF avgRightStart = new PointF(NavigationRect.X + NavigationRect.Width - RightSideW + SpacePixelH, upperlmtStart.Y);
            PointF sdRightStart = new PointF(NavigationRect.X + NavigationRect.Width - RightSideW + SpacePixelH, targetStart.Y);
            PointF cvRightStart = new PointF(NavigationRect.X + NavigationRect.Width - RightSideW + SpacePixelH, lowerlmtStart.Y);
            PointF qcinfoRightStart = new PointF(NavigationRect.X + LeftSideW + SpacePixelH, NavigationRect.Y + NavigationRect.Height + XaxisRect.Height - ParamRct.Height - 5f);

            GeneralBrush.Color = QcctrlBaseProperty.TxtColor;

            // The clip reaches down through the x-axis strip, because the lower label rows can
            // fall below the navigation strip.
            DC.Clip = new Region(new Rectangle(NavigationRect.X, NavigationRect.Y, NavigationRect.Width, NavigationRect.Height + XaxisRect.Height));
            // The container confines the smoothing and text-hint changes; EndContainer restores
            // the earlier settings.
            GraphicsContainer ctnr = DC.BeginContainer();
            DC.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            DC.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            DC.DrawString(QCNavigation.Parameter, this.Font, GeneralBrush, paramLftHideStart, format);
            DC.DrawString(QCNavigation.UpperLimit, this.Font, GeneralBrush, upperlmtStart, format);
            DC.DrawString(QCNavigation.TargetValue, this.Font, GeneralBrush, targetStart, format);
            DC.DrawString(QCNavigation.LowerLimit, this.Font, GeneralBrush, lowerlmtStart, format);
            DC.DrawString(QCNavigation.Mean, this.Font, GeneralBrush, avgRightStart, format);
            DC.DrawString(QCNavigation.SD, this.Font, GeneralBrush, sdRightStart, format);
            DC.DrawString(QCNavigation.CV, this.Font, GeneralBrush, cvRightStart, format);
            DC.EndContainer(ctnr);

            // 显示焦点线的info
            DC.Clip = new Region(NavigationRect);
            // Info is drawn only when the focused one-based index has an entry at index - 1.
            if (CountQC > 0 && QcinfoDict.ContainsKey(CurrentFocusedIndex - 1))
            {
                OneqcInfo qcinfo = QcinfoDict[CurrentFocusedIndex - 1];
                // This clip keeps the info text between the left and right side panels.
                DC.Clip = new Region(new Rectangle(NavigationRect.X + LeftSideW, NavigationRect.Y, NavigationRect.Width - LeftSideW - RightSideW, NavigationRect.Height + XaxisRect.Height));
                ctnr = DC.BeginContainer();
                DC.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                DC.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                // The on-screen label shows only the short time plus the operator; the date is not
                // included.
                string strDate = qcinfo.QCTime.ToShortTimeString() + " " + (string.IsNullOrEmpty((qcinfo.StrOperator)) ? string.Empty : qcinfo.StrOperator);
                SizeF message = DC.MeasureString(strDate, this.Font, qcinfoRightStart, format);
                // The label is centred on the focus line unless that would start it left of
                // SpacePixelH. With spacing 20 and a 100 px label, focus 2 gives 40 - 50 = -10 and
                // is pinned to the left edge. Focus 10 gives 150, so the label starts at 200 -
                // scroll - 50 past the left panel.
                if (CurrentFocusedIndex * QcctrlBaseProperty.FixedDataSpace - message.Width / 2f < SpacePixelH)
                {
                    qcinfoRightStart.X = NavigationRect.X + LeftSideW + SpacePixelH;
                }
                else
                {
                    qcinfoRightStart.X = NavigationRect.X + LeftSideW + CurrentFocusedIndex * QcctrlBaseProperty.FixedDataSpace
                                - ScrollH.Value - message.Width / 2f;
                }

                // An out-of-date reagent gets a filled background behind its text. The shared
                // brush is switched back to the text colour before the string is drawn.
                if (qcinfo.IsreagentOutofDate)
                {
                    GeneralBrush.Color = QcctrlBaseProperty.ReagentOutofDateFillColor;
                    DC.FillRectangle(GeneralBrush, new RectangleF(qcinfoRightStart, message));
                    GeneralBrush.Color = QcctrlBaseProperty.TxtColor;
                }
                DC.DrawString(strDate, this.Font, GeneralBrush, qcinfoRightStart, format);

                DC.EndContainer(ctnr);
            }
            format.Dispose();
        }

        /// <summary>
        /// 绘制X轴刻度值
        /// </summary>
        protected override void DrawXAxisScaleTextImage()
        {
            RectangleF[] xScaleTxtRct = GetXTxtRctArr();
            // Nothing is drawn until CalculateXAxisScaleArea has stored an array; positions below
            // are computed from the index, not from the stored rects.
            if (xScaleTxtRct == null)
            {
                return;
            }

            StringFormat format = new StringFormat();
            // The clip covers the navigation strip as well, because full dates are drawn rotated
            // and rise into it.
            DC.Clip = new Region(new Rectangle(XaxisRect.X, NavigationRect.Y, XaxisRect.Width, NavigationRect.Height + XaxisRect.Height));
            GraphicsContainer ctnr = DC.BeginContainer();
            DC.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            DC.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // Only visible slots are drawn. With scroll 95, spacing 20 and a 400 px strip, sIndex
            // is 4 and eIndex is (95 + 400 + 20) / 20 = 25, capped at ScaleNum.
            int sIndex = ScrollH.Value / QcctrlBaseProperty.FixedDataSpace;
            int eIndex = (ScrollH.Value + XaxisRect.Width + QcctrlBaseProperty.FixedDataSpace) / QcctrlBaseProperty.FixedDataSpace;
            sIndex = sIndex < 1 ? 1 : sIndex;
            eIndex = eIndex < ScaleNum ? eIndex : ScaleNum;

            DateTime preTime = DateTime.MinValue;
            // A font 3 points smaller than the control font is used for the day and date labels;
            // it is disposed after the loop.
            Font tempScaleFont = new Font(Font.FontFamily, Font.Size - 3);
            string tempScaleValue = string.Empty;
            for (int i = sIndex; i < eIndex; i++)
            {
                GeneralBrush.Color = QcctrlBaseProperty.TxtColor;

                // 刻度值文本起始位置
                SizeF tempSize = SizeF.Empty;
                if (QcinfoDict.ContainsKey(i - 1))
                {
                    OneqcInfo qcinfo = QcinfoDict[i - 1];
                    float tempPixel = (float)XaxisRect.X + i * QcctrlBaseProperty.FixedDataSpace - ScrollH.Value;
                    // Points at or left of the strip's left edge get no label, but preTime is
                    // still updated for them. The first visible point therefore compares its month
                    // against the hidden point before it.
                    if (tempPixel > XaxisRect.X)
                    {
                        // A full date is drawn when the year or month differs from the previous
                        // point; otherwise only the day number is drawn. preTime starts at
                        // DateTime.MinValue, so the first point compared shows a full date unless
                        // it falls in January of year 1.
                        if (preTime.Year != qcinfo.QCTime.Year || preTime.Month != qcinfo.QCTime.Month)
                        {
                            tempScaleValue = qcinfo.QCTime.ToShortDateString();
                            tempSize = DC.MeasureString(tempScaleValue, tempScaleFont);
                            PointF textOrigin = new PointF(0, 0);
                            // After the 90-degree rotation the text runs downward. Shifting X by
                            // half the text height centres it on the tick, and setting Y to the
                            // strip height minus the text width makes it end at the navigation
                            // strip's bottom edge.
                            textOrigin.X = tempPixel + tempSize.Height / 2f;
                            textOrigin.Y = (float)NavigationRect.Height - (int)tempSize.Width;

                            DC.TranslateTransform(textOrigin.X, textOrigin.Y);
                            DC.RotateTransform(90);
                            DC.DrawString(tempScaleValue, tempScaleFont, GeneralBrush, 0, 0, format);
                            // The translate and rotate are cleared before the next label, so each
                            // label is positioned from untransformed coordinates.
                            DC.ResetTransform();
                        }
                        else
                        {
                            tempScaleValue = qcinfo.QCTime.Day.ToString();
                            tempSize = DC.MeasureString(tempScaleValue, tempScaleFont);
                            DC.DrawString(tempScaleValue, tempScaleFont, GeneralBrush, new PointF(tempPixel - tempSize.Width / 2f, NavigationRect.Y + NavigationRect.Height - tempSize.Height), format);
                        }
                    }
                    preTime = qcinfo.QCTime;
                }

                // A tick is drawn for every slot in the range, even one without a QC record. It
                // rises ScaleLinePixel up from the bottom of the x-axis strip.
                GeneralPen.Color = QcctrlBaseProperty.SplitLineColor;
                GeneralPen.Width = 1;
                DC.DrawLine(GeneralPen, new PointF(XaxisRect.X + i * QcctrlBaseProperty.FixedDataSpace - ScrollH.Value, XaxisRect.Y + XaxisRect.Height),
                            new PointF(XaxisRect.X + i * QcctrlBaseProperty.FixedDataSpace - ScrollH.Value, XaxisRect.Y + XaxisRect.Height - ScaleLinePixel));
               
            }

            // 释放上下文
            DC.EndContainer(ctnr);
            format.Dispose();
            tempScaleFont.Dispose();
        }

        /// <summary>
        /// 绘制分割线。
        /// 注意：要将中间层次的背景色区域向内移动绘制
        /// </summary>
        protected override void DrawSplitLine()
        {
            // Draws the outer border, a horizontal line at the top of the x-axis strip between the
            // side panels, a full-width line at the top of the data window, and vertical lines at
            // both side-panel edges.
            GeneralPen.Color = QcctrlBaseProperty.SplitLineColor;
            GeneralPen.Width = QcctrlBaseProperty.SplitLineWidth;

            // 设置绘图范围,整个控件范围内绘制
            Rectangle tempRect = new Rectangle(0, 0, this.Width, this.Height);
            DC.Clip = new Region(tempRect);
            // Shrinking the rectangle by 1 px and centring the pen keep the border stroke inside
            // the control.
            tempRect.Inflate(-1, -1);

            // GeneralPen is shared by all drawing, so its alignment is saved and restored around
            // the border.
            PenAlignment penAlignStyle = GeneralPen.Alignment;
            GeneralPen.Alignment = PenAlignment.Center;
            DC.DrawRectangle(GeneralPen, tempRect);
            GeneralPen.Alignment = penAlignStyle;

            DC.DrawLine(GeneralPen, new Point(LeftSideW, XaxisRect.Y), new Point(this.Width - RightSideW, XaxisRect.Y));
            DC.DrawLine(GeneralPen, new Point(1, YaxisRect.Y), new Point(this.Width, YaxisRect.Y));

            DC.DrawLine(GeneralPen,new Point(LeftSideW, 1), new Point(LeftSideW, this.Height));
            DC.DrawLine(GeneralPen, new Point(this.Width - RightSideW, 1), new Point(this.Width - RightSideW, this.Height));
        }

        /// <summary>
        /// 打印导航区域（每页都一样）
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="printArea"></param>
        protected override void PrintNavigationImage(Graphics dc, Size printArea)
        {
            // 处理导航区域
            dc.Clip = new Region(new Rectangle(0, 0, printArea.Width, NavigationRect.Height));
            // Uses the same label layout as DrawNavigationImage, but with origin 0,0 and the print
            // width, and without the focused-point info.
            dc.Clear(QcctrlBaseProperty.NavigationColor);

            StringFormat format = new StringFormat();
            PointF paramLftHideStart = new PointF(SpacePixelH, (NavigationRect.Height + XaxisRect.Height) / 2 - ParamRct.Height / 2f);
            PointF upperlmtStart = new PointF(2 * SpacePixelH + ParamRct.Width, (NavigationRect.Height + XaxisRect.Height) / 4 - ParamRct.Height / 2f);
            PointF targetStart = new PointF(2 * SpacePixelH + ParamRct.Width, (NavigationRect.Height + XaxisRect.Height) / 2 - ParamRct.Height / 2f);
            PointF lowerlmtStart = new PointF(2 * SpacePixelH + ParamRct.Width, 3 * (NavigationRect.Height + XaxisRect.Height) / 4 - ParamRct.Height / 2f);
            PointF avgRightStart = new PointF(printArea.Width - RightSideW + SpacePixelH, upperlmtStart.Y);
            PointF sdRightStart = new PointF(printArea.Width - RightSideW + SpacePixelH, targetStart.Y);
            PointF cvRightStart = new PointF(printArea.Width - RightSideW + SpacePixelH, lowerlmtStart.Y);

            GeneralBrush.Color = QcctrlBaseProperty.TxtColor;

            dc.Clip = new Region(new Rectangle(0, 0, printArea.Width, NavigationRect.Height + XaxisRect.Height));
            dc.DrawString(QCNavigation.Parameter, this.Font, GeneralBrush, paramLftHideStart, format);
            dc.DrawString(QCNavigation.UpperLimit, this.Font, GeneralBrush, upperlmtStart, format);
            dc.DrawString(QCNavigation.TargetValue, this.Font, GeneralBrush, targetStart, format);
            dc.DrawString(QCNavigation.LowerLimit, this.Font, GeneralBrush, lowerlmtStart, format);
            dc.DrawString(QCNavigation.Mean, this.Font, GeneralBrush, avgRightStart, format);
            dc.DrawString(QCNavigation.SD, this.Font, GeneralBrush, sdRightStart, format);
            dc.DrawString(QCNavigation.CV, this.Font, GeneralBrush, cvRightStart, format);

            // Leaves the clip on the navigation strip for whatever prints next.
            dc.Clip = new Region(new Rectangle(0, 0, printArea.Width, NavigationRect.Height));

            format.Dispose();
        }

        /// <summary>
        /// 打印X轴刻度值
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="printArea">格式：宽，高</param>
        /// <param name="xoffset">上一个控件已经做刻度线偏移量</param>
        protected override void PrintXAxisScaleTextImage(Graphics dc, Size printArea, int xoffset)
        {
            // An empty graph or a negative end index prints no ticks.
            if (IsprintEmptyGraph || EndIndexPrinted < 0)
            {
                return;
            }

            StringFormat format = new StringFormat();
            RectangleF[] xScaleTxtRct = GetXTxtRctArr();
            if (xScaleTxtRct == null)
            {
                return;
            }

            // 处理X轴区域
            dc.Clip = new Region(new Rectangle(LeftSideW, NavigationRect.Height, printArea.Width - LeftSideW - RightSideW, XaxisRect.Height));
            // xoffset is the pixel width already printed. With xoffset 400 and spacing 20, sIndex
            // is 21, and tick 21 lands at LeftSideW + 20.
            int sIndex = (xoffset + QcctrlBaseProperty.FixedDataSpace) / QcctrlBaseProperty.FixedDataSpace;
            sIndex = sIndex < 1 ? 1 : sIndex;
            // The last slot index that fits the printable width between the side panels, one past
            // the last visible tick before the cap below.
            int eIndex = (xoffset + printArea.Width - LeftSideW - RightSideW + QcctrlBaseProperty.FixedDataSpace) / QcctrlBaseProperty.FixedDataSpace;
            // The last tick drawn is EndIndexPrinted + 1, the last printed point's: ticks count from 1,
            // the printed indices from 0. With EndIndexPrinted 30, the loop stops after index 31.
            eIndex = eIndex < EndIndexPrinted + 1 + 1 ? eIndex : EndIndexPrinted + 1 + 1;
            for (int i = sIndex; i < eIndex; i++)
            {
                GeneralPen.Color = QcctrlBaseProperty.SplitLineColor;
                GeneralPen.Width = 1;
                // Tick i is drawn at LeftSideW + i * FixedDataSpace - xoffset, so consecutive
                // pages continue the same sequence.
                dc.DrawLine(GeneralPen, new PointF(LeftSideW + i * QcctrlBaseProperty.FixedDataSpace - xoffset, NavigationRect.Height + XaxisRect.Height),
                            new PointF(LeftSideW + i * QcctrlBaseProperty.FixedDataSpace - xoffset, NavigationRect.Height + XaxisRect.Height - ScaleLinePixel));
            }

            format.Dispose();
        }

        /// <summary>
        /// 打印日期。
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="printArea"></param>
        /// <param name="xoffset"></param>
        protected override void PrintXAxisDate(Graphics dc, Size printArea, int xoffset)
        {
            // Same early exit as PrintXAxisScaleTextImage: an empty graph or a negative end index
            // prints no dates.
            if (isprintEmptyGraph || endIndexPrinted < 0)
            {
                return;
            }

            StringFormat format = new StringFormat();

            // 日期
            dc.Clip = new Region(new Rectangle(LeftSideW, 0, printArea.Width - LeftSideW - RightSideW, NavigationRect.Height));
            int sIndex = (xoffset + QcctrlBaseProperty.FixedDataSpace) / QcctrlBaseProperty.FixedDataSpace;
            int eIndex = (xoffset + printArea.Width - LeftSideW - RightSideW + QcctrlBaseProperty.FixedDataSpace) / QcctrlBaseProperty.FixedDataSpace;
            sIndex = sIndex < 1 ? 1 : sIndex;
            // Uses the same index range and EndIndexPrinted cap as the printed ticks, so each date
            // lines up with a printed tick.
            eIndex = eIndex < endIndexPrinted + 1 + 1 ? eIndex : endIndexPrinted + 1 + 1;
            PointF textOrigin = new PointF(0, 0);
            string tempScaleValue = string.Empty;
            for (int i = sIndex; i < eIndex; i++)
            {
                if (QcinfoDict.ContainsKey(i - 1))
                {
                    OneqcInfo qcinfo = QcinfoDict[i - 1];
                    tempScaleValue = qcinfo.QCTime.ToShortDateString();
                    // Unlike the screen, every printed point gets the full date rotated 90
                    // degrees, measured with ScaleFont instead of the reduced font.
                    SizeF tempSize = dc.MeasureString(tempScaleValue, ScaleFont, new PointF(0, 0), format);
                    // Centred on tick i by half the text height, using the same xoffset shift as
                    // the ticks.
                    textOrigin.X = LeftSideW + i * QcctrlBaseProperty.FixedDataSpace + tempSize.Height / 2f - xoffset;
                    textOrigin.Y = (float)NavigationRect.Height - (int)tempSize.Width;

                    dc.TranslateTransform(textOrigin.X, textOrigin.Y);
                    dc.RotateTransform(90);
                    dc.DrawString(tempScaleValue, ScaleFont, GeneralBrush, 0, 0, format);
                    dc.ResetTransform();
                }
            }
            format.Dispose();
        }

        /// <summary>
        /// 打印分割线
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="printArea">格式：宽，高</param>
        protected override void PrintSplitLine(Graphics dc, Size printArea)
        {
            // Mirrors DrawSplitLine, but takes its sizes from printArea and its strip boundaries
            // from the NavigationRect and XaxisRect heights.
            GeneralPen.Color = QcctrlBaseProperty.SplitLineColor;
            GeneralPen.Width = QcctrlBaseProperty.SplitLineWidth;

            // 设置绘图范围,整个控件范围内绘制
            Rectangle tempRect = new Rectangle(0, 0, printArea.Width, printArea.Height);
            dc.Clip = new Region(tempRect);
            tempRect.Inflate(-1, -1);
            PenAlignment penAlignStyle = GeneralPen.Alignment;

            GeneralPen.Alignment = PenAlignment.Center;
            dc.DrawRectangle(GeneralPen, tempRect);
            GeneralPen.Alignment = penAlignStyle;

            dc.DrawLine(GeneralPen, new Point(LeftSideW, NavigationRect.Height), new Point(printArea.Width - RightSideW, NavigationRect.Height));
            dc.DrawLine(GeneralPen, new Point(0, NavigationRect.Height + XaxisRect.Height), new Point(printArea.Width, NavigationRect.Height + XaxisRect.Height));

            dc.DrawLine(GeneralPen, new Point(LeftSideW, 0), new Point(LeftSideW, printArea.Height));
            dc.DrawLine(GeneralPen, new Point(printArea.Width - RightSideW, 0), new Point(printArea.Width - RightSideW, printArea.Height));
        }

        /// <summary>
        /// 事件处理，新批号分割线变化时，升级当前最新的状态信息
        /// </summary>
        private void RaiseNewBottleLineEvent()
        {
            // The handler is copied to a local first, so an unsubscribe between the null test and
            // the call cannot leave a null delegate to invoke.
            EventHandler<NewBottleLineEventArgs> handler = this.NewBottleLineEvent;
            if (handler != null)
            {
                NewBottleLineEventArgs args = new NewBottleLineEventArgs();
                // Compares the one-based focus index with the one-based start keys, so it is true
                // exactly when the focused point starts a new bottle.
                args.IsnewBottleLine = NewbottleLineDict.ContainsKey(CurrentFocusedIndex) ? true : false;
                handler(this, args);
            }
        }

        /// <summary>
        /// 事件处理，焦点线变化时，升级当前最新的状态信息
        /// </summary>
        private void RaiseFocusLineEvent()
        {
            EventHandler<FocusLineEventArgs> handler = this.FocusLineEvent;
            if (handler != null)
            {
                FocusLineEventArgs args = new FocusLineEventArgs();
                // Carries the one-based index, or 0 when nothing is focused.
                args.FocusIndex = CurrentFocusedIndex;
                handler(this, args);
            }
        }
    }
}
