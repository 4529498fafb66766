/*
 * UC: 质控结果组间查看
 */

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// Draws a group precision quality-control chart. Each reagent batch gets one point on a scale
    /// from zero to three SD, the points are joined by a trend line, batch labels sit underneath,
    /// and the parameter name and SD labels sit on the left. SetData stores a GroupPreciseResult.
    /// TranslateData turns it into endData pixel coordinates with Translator, using SqcHSpace and
    /// SqcSDSpace, so it depends on PreProcess having set those values. SplitCanvas builds
    /// GraphicRect and SeqRect from the side widths that PreProcess computes, and the drawing,
    /// scroll bar and tooltip methods then read endData, result and those rectangles. GeneralPen,
    /// GeneralBrush and the DC clip are shared with the base class, so every drawing method saves
    /// and restores them.
    /// </summary>
    [DesignTimeVisible(true)]
    [ToolboxItem(true)]
    public class GroupPreciseCtrl : SingleQCBase
    {
        #region field
        /// <summary>
        /// Serves two purposes: the width of the parameter-name column on the left, and (via
        /// PreProcess) the horizontal distance SqcHSpace between neighbouring points.
        /// </summary>
        private const int ParamNameLength = 60;
        private GroupPreciseResult result;
        /// <summary>
        /// Bold font used only for the parameter name in DrawGraphicY. It is owned by this control
        /// and released in Dispose.
        /// </summary>
        private Font paramFont = new Font("Microsoft YaHei", 10.5f, FontStyle.Bold);
        /// <summary>
        /// Fill colour for points flagged Warning. Normal points and unknown flags use
        /// SqcInControlPointColor, and Abnormal points use SqcOutofControlPointColor.
        /// </summary>
        private Color warningPointColor = Color.FromArgb(255, 168, 0);
        /// <summary>
        /// Point coordinates relative to the top-left of GraphicRect, before scrolling is applied.
        /// Each entry also carries its flag and OrgIndex, which is its index into GetGroupResult().
        /// The array is null whenever result is null.
        /// </summary>
        private GroupDrawPoint[] endData;
        /// <summary>
        /// Designer container; it is disposed in Dispose only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion

        public GroupPreciseCtrl()
        {
            InitializeComponent();
            // Out-of-control points are painted with this red. The in-control colour is left as
            // the base class provides it.
            this.SqcOutofControlPointColor = Color.FromArgb(255, 84, 84);
        }

        
        //标注点的颜色按照新的规则来标注，判断方法在外部
        private Color GetPointDrawColor(PointFlag flag)
        {
            switch(flag)
            {
                case PointFlag.Normal:
                    return this.SqcInControlPointColor;
                case PointFlag.Warning:
                    return this.warningPointColor;
                case PointFlag.Abnormal:
                    return this.SqcOutofControlPointColor;
                // Any flag value outside the three listed cases is drawn like a normal point.
                default:
                    return this.SqcInControlPointColor;
            }
        }

        /// <summary>
        /// Only keeps the reference; unlike ClearData it neither translates nor redraws, so the
        /// chart changes only on the next render pass. Passing null makes TranslateData clear
        /// endData.
        /// </summary>
        public void SetData(GroupPreciseResult srcResult)
        {
            this.result = srcResult;
        }

        public override void ClearData()
        {
            // Both the source and the translated points are dropped before Render, so the redraw
            // shows an empty frame and GetTipsString returns empty text.
            this.result = null;
            this.endData = null;
            this.Render();
        }

        protected override void PreProcess()
        {
            base.PreProcess();
            this.SqcHSpace = ParamNameLength;//单位间距跟组间查看的参数名是一样长的，并且没有保存单位间距的属性
            this.SqcValueLabelStrMaxWidth = ValueLabelMaxWidth;
            this.SqcValueStrMaxWidth = ValueStrMaxWidth;
            this.SqcInfoStrMaxWidth = CalcSqcInfoStrMaxWidth();

            // Example with SqcHSpace 60 (half 30), SqcInfoStrMaxWidth 100, SqcSeperatorSpaceH 5
            // and SqcValueLabelStrMaxWidth 50: 30 + max(70, 55) gives 100.
            this.TableHeaderWidth = SqcHSpace / 2 + Math.Max(SqcInfoStrMaxWidth - SqcHSpace / 2, SqcSeperatorSpaceH + SqcValueLabelStrMaxWidth);
            // With the same numbers: 2*5 + max(50, 70) + 60 gives 140 pixels to the left of the
            // graph. This value becomes GraphicRect.X in SplitCanvas.
            this.LeftSideW = 2 * SqcSeperatorSpaceH + Math.Max(SqcValueLabelStrMaxWidth, SqcInfoStrMaxWidth - SqcHSpace / 2) + ParamNameLength;
            // Reserves room for value strings and the vertical scroll bar. Example:
            // SqcValueStrMaxWidth 40 and scroll bar width 17 give 15 + max(40, 30) + 17 = 72.
            this.RightSideW = 3 * SqcSeperatorSpaceH + Math.Max(SqcValueStrMaxWidth, SqcHSpace / 2) + this.ScrollV.Width;
        }

        protected override void SplitCanvas()
        {
            base.SplitCanvas();
            Rectangle grect = Rectangle.Empty;
            grect.X = LeftSideW;
            grect.Y = this.SqcTopPadding;
            grect.Width = this.Width - LeftSideW - RightSideW;
            // Four SD bands tall. The zero line is the bottom edge and the lines for 1, 2 and 3 SD
            // lie above it; the topmost band ends at the top border drawn in DrawFrame.
            grect.Height = 4 * SqcSDSpace;
            this.GraphicRect = grect;

            Rectangle lrect = Rectangle.Empty;
            // Moving the label row half a spacing to the right makes DrawHeaders centre each label
            // under its gridline. Example: control width 600 with side widths 140 and 72 gives a
            // graph 388 wide, and the label row starts at x 170.
            lrect.X = GraphicRect.Left + SqcHSpace / 2;
            lrect.Y = GraphicRect.Bottom + this.SqcSeperatorSpaceV;
            lrect.Width = GraphicRect.Width;
            lrect.Height = CharHeight;
            this.SeqRect = lrect;
        }

        protected override void TranslateData()
        {
            if (result == null)
            {
                // A null endData is what DrawGraphicPoint, SetScrollBar and GetTipsString test to
                // skip their work.
                endData = null;
                return;
            }
            endData = Translator.ToGroupPrecisePointAll(this.result, this.SqcHSpace, this.SqcSDSpace);
        }

        protected override void DrawFrame()
        {
            Rectangle gframe = this.GraphicRect;
            // This is the bottom edge of GraphicRect shifted by vertical scrolling, and the zero
            // (mean) line is drawn there. Each SD line lies SqcSDSpace higher, so sd4th coincides
            // with the scrolled top of GraphicRect.
            int upprtBorder = gframe.Top + gframe.Height - this.ScrollV.Value;
            int sd1st = upprtBorder - SqcSDSpace;
            int sd2nd = upprtBorder - 2 * SqcSDSpace;
            int sd3rd = upprtBorder - 3 * SqcSDSpace;
            int sd4th = upprtBorder - 4 * SqcSDSpace;
            int lowerBorder = upprtBorder;

            Region oldRegion = DC.Clip;
            GraphicsContainer container = DC.BeginContainer();
            DC.SmoothingMode = SmoothingMode.HighQuality;
            DC.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // GeneralPen is shared with the base class, so its colour, width and dash style are
            // saved here and put back at the end.
            Color oldPenColor = this.GeneralPen.Color;
            float oldPenWidth = this.GeneralPen.Width;
            DashStyle oldLineStyle = this.GeneralPen.DashStyle;
            this.GeneralPen.Color = this.SqcMeanLineColor;
            this.GeneralPen.Width = this.SqcMeanLineWidth;
            this.GeneralPen.DashStyle = this.SqcMeanLineStyle;
            DC.DrawLine(this.GeneralPen, new Point(gframe.Left, upprtBorder), new Point(gframe.Right, upprtBorder));


            this.GeneralPen.Color = this.SqcSDLineColor;
            this.GeneralPen.Width = this.SqcHGridLineWidth;
            this.GeneralPen.DashStyle = this.SqcSDLineStyle;
            DC.DrawLine(this.GeneralPen, new Point(gframe.Left, sd1st), new Point(gframe.Right, sd1st));

            this.GeneralPen.Color = this.Sqc2SDLineColor;
            this.GeneralPen.Width = this.SqcHGridLineWidth;
            this.GeneralPen.DashStyle = this.Sqc2SDLineStyle;
            DC.DrawLine(this.GeneralPen, new Point(gframe.Left, sd2nd), new Point(gframe.Right, sd2nd));

            this.GeneralPen.Color = this.Sqc3SDLineColor;
            this.GeneralPen.Width = this.SqcHGridLineWidth;
            this.GeneralPen.DashStyle = this.Sqc3SDLineStyle;
            DC.DrawLine(this.GeneralPen, new Point(gframe.Left, sd3rd), new Point(gframe.Right, sd3rd));

            this.GeneralPen.Color = this.SqcVGridLineColor;//垂直虚线
            this.GeneralPen.Width = this.SqcVGridLineWidth;
            this.GeneralPen.DashStyle = this.SqcVGridLineStyle;
            int endPosX = 0;
            Rectangle grect = this.GraphicRect;
            int upperBorder = grect.Top - this.ScrollV.Value;
            grect = this.GraphicRect;
            int lowerborder = grect.Bottom - this.ScrollV.Value;
            // The loop relies on SqcHSpace being positive, which PreProcess ensures, to reach the
            // break. Gridlines at or left of the graph's left edge are skipped. Example: spacing
            // 60 and ScrollH 100 give i=1 at -40 (skipped) and i=2 at 20, drawn at GraphicRect.X +
            // 20.
            for (int i = 1; ; ++i)
            {
                endPosX = i * this.SqcHSpace - this.ScrollH.Value;
                if (endPosX <= 0)
                {
                    continue;
                }
                else if (endPosX >= this.GraphicRect.Width)
                {
                    break;
                }
                endPosX += this.GraphicRect.X;
                DC.DrawLine(this.GeneralPen, new Point(endPosX, upperBorder), new Point(endPosX, lowerborder));
            }

            this.GeneralPen.Color = this.SqcLBBorderLineColor;//底行虚线
            this.GeneralPen.Width = this.SqcLBBorderLineWith;
            this.GeneralPen.DashStyle = this.SqcLBBorderLineStyle;
            // The left and bottom borders share one pen style, and the top and right borders use
            // another.
            DC.DrawLine(this.GeneralPen, new Point(GraphicRect.Left, sd4th), new Point(GraphicRect.Left, lowerBorder));
            DC.DrawLine(this.GeneralPen, new Point(grect.Left, lowerBorder), new Point(grect.Right, lowerBorder));


            this.GeneralPen.Color = this.SqcTRBorderLineColor;
            this.GeneralPen.Width = this.SqcTRBorderLineWidth;
            this.GeneralPen.DashStyle = this.SqcTRBorderLineStyle;
            DC.DrawLine(this.GeneralPen, new Point(grect.Left, sd4th), new Point(grect.Right, sd4th));
            DC.DrawLine(this.GeneralPen, new Point(grect.Right, sd4th), new Point(grect.Right, lowerBorder));
            

            this.GeneralPen.Color = oldPenColor;
            this.GeneralPen.Width = oldPenWidth;
            this.GeneralPen.DashStyle = oldLineStyle;

            // EndContainer puts back the smoothing and text hints; the clip is then reset
            // explicitly to the saved region.
            DC.EndContainer(container);
            DC.Clip = oldRegion;
        }

        protected override void DrawHeaders()
        {
            if (this.result == null)
            {
                return;
            }
            OnePreciseResult[] groupRet = this.result.GetGroupResult();
            if (groupRet == null || groupRet.Length <= 0)
            {
                return;
            }
            // Labels keep the order of GetGroupResult(), which is the same array that OrgIndex
            // indexes in GetTipsString.
            List<string> xLabelList = groupRet.Select(r => r.Batch).ToList();//所有试剂批次
            GraphicsContainer container = DC.BeginContainer();
            DC.SmoothingMode = SmoothingMode.HighQuality;
            DC.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            Region originalRegion = DC.Clip;

            int xpos = 0;
            int xlabelIndex = 0;
            // Column i covers the strip from xpos - SqcHSpace to xpos inside SeqRect and holds
            // label i-1. Because SeqRect starts half a spacing to the right, the label centre
            // works out to GraphicRect.Left + i*SqcHSpace - ScrollH, which is exactly gridline i.
            // Example: spacing 60 with no scroll puts label 0 centred at GraphicRect.Left + 60.
            for (int i = 0; ; ++i)
            {
                xpos = i * this.SqcHSpace - ScrollH.Value;
                xlabelIndex = i - 1;
                if (xpos <= 0)
                {
                    continue;
                }
                else if (xpos - this.SqcHSpace >= this.SeqRect.Width || xlabelIndex >= xLabelList.Count)
                {
                    break;
                }
                Rectangle clip = Rectangle.Empty;
                clip.Y = this.SeqRect.Y - this.ScrollV.Value;
                clip.Height = this.SeqRect.Height;

                // A column that begins left of SeqRect has its clip anchored at SeqRect.X.
                if (xpos - this.SqcHSpace < 0)
                {
                    clip.X = this.SeqRect.X;
                    clip.Width = 2 * this.SqcHSpace - xpos;
                }
                else if (xpos > this.SeqRect.Width)
                {
                    clip.X = this.SeqRect.X + xpos - this.SqcHSpace;
                    clip.Width = this.SqcHSpace - (xpos - this.SeqRect.Width);
                }
                else
                {
                    clip.X = this.SeqRect.X + xpos - this.SqcHSpace;
                    clip.Width = this.SqcHSpace;
                }

                // Each label is clipped to its own column, so a long batch name cannot spill into
                // its neighbours.
                DC.Clip = new Region(clip);

                // xlabelIndex follows the gridline number, so each batch stays under its own
                // point. Drawing stops when the batches run out.
                string xlb = xLabelList[xlabelIndex++];//横坐标的标签
                Size xlbSZ = DC.MeasureString(xlb, this.SqcFont).ToSize();
                DC.DrawString(xlb, this.SqcFont, this.GeneralBrush,
                    (SeqRect.X + xpos - SqcHSpace + (this.SqcHSpace - xlbSZ.Width) / 2), clip.Y + (clip.Height - xlbSZ.Height) / 2);

            }

            DC.EndContainer(container);

            DC.Clip = originalRegion;
        }

        protected override void DrawGraphicY()
        {
            // The base drawing runs first, then the parameter name and SD labels are drawn over
            // it.
            base.DrawGraphicY();
            GraphicsContainer container = DC.BeginContainer();
            DC.SmoothingMode = SmoothingMode.HighQuality;
            DC.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            Rectangle gframe = this.GraphicRect;
            int upprtBorder = gframe.Top + gframe.Height - this.ScrollV.Value;
            int sd1st = upprtBorder - SqcSDSpace;
            int sd2nd = upprtBorder - 2 * SqcSDSpace;
            int sd3rd = upprtBorder - 3 * SqcSDSpace;
            // The parameter name stays fixed at the top padding while the SD labels below move
            // with vertical scrolling. A null result or an empty name draws nothing.
            string paramName = (result == null) ? string.Empty : result.ParamName;
            if (!string.IsNullOrEmpty(paramName))
            {
                DC.DrawString(paramName, this.paramFont, this.GeneralBrush,
                    new PointF(0, this.SqcTopPadding));
            }

            // Each label starts just right of the parameter-name column and is moved up half a
            // text height so it is vertically centred on its line. No label is drawn for the top
            // border at four SD.
            DC.DrawString("0", this.SqcFont, this.GeneralBrush,
                new PointF(this.SqcSeperatorSpaceH + ParamNameLength, upprtBorder - this.CharHeight / 2));
            DC.DrawString(this.SDStr, this.SqcFont, this.GeneralBrush,
                new PointF(this.SqcSeperatorSpaceH + ParamNameLength, sd1st - this.CharHeight / 2));
            DC.DrawString("2" + this.SDStr, this.SqcFont, this.GeneralBrush,
                new PointF(this.SqcSeperatorSpaceH + ParamNameLength, sd2nd - this.CharHeight / 2));
            DC.DrawString("3" + this.SDStr, this.SqcFont, this.GeneralBrush,
                new PointF(this.SqcSeperatorSpaceH + ParamNameLength, sd3rd - this.CharHeight / 2));

            DC.EndContainer(container);
        }

        protected override void DrawGraphicPoint()
        {
            int hOffset = this.ScrollH.Value, vOffset = this.ScrollV.Value;
            //没有曲线坐标数据时不绘制曲线
            if (this.endData == null || endData.Length <= 0)
            {
                return;
            }
            int pntCnt = this.endData.Length;
            // Both the clip and the shared pen and brush state are saved, because everything below
            // changes them.
            Region oldRegion = DC.Clip;
            GraphicsContainer container = DC.BeginContainer();
            DC.SmoothingMode = SmoothingMode.HighQuality;
            DC.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            Color oldPenColor = this.GeneralPen.Color;
            float oldPenWidth = this.GeneralPen.Width;
            DashStyle oldLineStyle = this.GeneralPen.DashStyle;

            Color oldBrushColor = this.GeneralBrush.Color;

            // Horizontally, points scrolled outside the graph are hidden. Vertically, the clip
            // runs from the scrolled control top down to GraphicRect.Bottom plus the separator, so
            // high points can reach into the top padding but never the label row.
            DC.Clip = new Region(new Rectangle(this.GraphicRect.Left, -vOffset, GraphicRect.Width, this.GraphicRect.Height+SqcTopPadding+ SqcSeperatorSpaceV));
            
                this.GeneralPen.Color = this.SqcTrendLineColor;
                this.GeneralPen.Width = this.SqcTrendLineWidth;
                this.GeneralPen.DashStyle = this.SqcTrendLineStyle;
                
                // p1 starts empty, so the first point only seeds the trend line and each later
                // point draws a segment from the previous one.
                PointF p1 = PointF.Empty, drawPnt = PointF.Empty;
                PointF coord = PointF.Empty;

                List<PointF> dPointList = new List<PointF>();
                int pi = 0;
                for (; pi < pntCnt; ++pi)
                {
                    coord = this.endData[pi].CoordValue;
                    // Converts graph-relative coordinates to control coordinates, using the same
                    // offset DrawFrame applies to its lines.
                    drawPnt = PointF.Add(coord, new Size(GraphicRect.Left-hOffset,GraphicRect.Top-vOffset));

                    dPointList.Add(new PointF(drawPnt.X, drawPnt.Y));
                    if (!p1.IsEmpty)
                    {
                        DC.DrawLine(this.GeneralPen, p1, drawPnt);
                    }
                    p1 = drawPnt;
                }


                float pointHalf = this.SqcPointSize / 2.0f;
                SizeF sz = new SizeF(this.SqcPointSize, this.SqcPointSize);
                SizeF hsz = new SizeF(pointHalf, pointHalf);
                RectangleF ellipseRect;
                // Dots are filled after every segment is drawn, so they sit on top of the trend
                // line. Each dot is centred on its point by subtracting half the point size.
                for (int i = 0; i < pntCnt; ++i)
                {
                    this.GeneralBrush.Color = GetPointDrawColor(endData[i].Flag); 
                    drawPnt = PointF.Subtract(dPointList[i], hsz);
                    ellipseRect = new RectangleF(drawPnt, sz);
                    DC.FillEllipse(this.GeneralBrush, ellipseRect);//组间显示不做色斑相关的处理
                }
                dPointList.Clear();

            this.GeneralPen.Color = oldPenColor;
            this.GeneralPen.Width = oldPenWidth;
            this.GeneralPen.DashStyle = oldLineStyle;
            // Restores the shared brush colour that the loop above changed once per point.
            this.GeneralBrush.Color = oldBrushColor;

            DC.EndContainer(container);
            DC.Clip = oldRegion;
        }

        protected override void SetScrollBar()
        {
            // Total content height: the top padding, the span from the graph top to the bottom of
            // the label row, and room for the horizontal bar.
            int vRange = this.SqcTopPadding + (this.SeqRect.Bottom - this.GraphicRect.Top) +
               +this.ScrollH.Height;

            int hRange = 0;
            if (endData != null && endData.Length >= 1)
            {
                // The horizontal extent is taken from the last point's X.
                hRange = (int)endData.Last().CoordValue.X;
            }

            if (hRange > this.GraphicRect.Width)
            {
                // Example: hRange 900, graph width 388 and spacing 60 give hMax 632, Maximum 695,
                // SmallChange 31 and LargeChange 63. A WinForms scroll bar can only reach Maximum
                // - LargeChange + 1, which is 633 here, so the extra tenth makes about hMax
                // reachable.
                int hMax = hRange -
                    this.GraphicRect.Width + 2 * this.SqcHSpace;
                this.ScrollH.Visible = true;
                this.ScrollH.Location = new Point(0, this.Height - this.ScrollH.Height);
                this.ScrollH.Width = this.Width - this.ScrollV.Width;
                this.ScrollH.Minimum = 0;
                this.ScrollH.Maximum = 11*hMax/10;
                this.ScrollH.SmallChange = hMax/20;
                this.ScrollH.LargeChange = hMax/10;
            }
            else
            {
                this.ScrollH.Visible = false;
                this.ScrollH.Minimum = 0;
                this.ScrollH.Maximum = 0;
                // When the bar is hidden its Value is set to 0, so the drawing offsets that read
                // ScrollH.Value add nothing.
                this.ScrollH.Value = ScrollH.Minimum;
            }
            if (vRange > this.Height)
            {
                // Same scheme as the horizontal bar, with one extra SD band of slack added to the
                // overflow.
                int vMax = vRange - this.Height + 
                    this.SqcSDSpace;

                this.ScrollV.Visible = true;
                this.ScrollV.Location = new Point(this.Width - this.ScrollV.Width, 0);
                this.ScrollV.Height = this.Height - this.ScrollH.Height;
                this.ScrollV.Minimum = 0;
                this.ScrollV.Maximum = 11*vMax/10;
                this.ScrollV.SmallChange = vMax/20;
                this.ScrollV.LargeChange = vMax/10;
            }
            else
            {
                this.ScrollV.Visible = false;
                this.ScrollV.Minimum = 0;
                this.ScrollV.Maximum = 0;
                this.ScrollV.Value = ScrollV.Minimum;
            }
            // When only one bar is visible, it stretches along the whole edge because there is no
            // corner to leave for the other bar.
            if (!this.ScrollH.Visible || !this.ScrollV.Visible)
            {
                if (this.ScrollH.Visible)
                {
                    this.ScrollH.Width = this.Width;
                }
                if (this.ScrollV.Visible)
                {
                    this.ScrollV.Height = this.Height;
                }
            }
        }

        protected override string GetTipsString(Point clickPoint)
        {
            OnePreciseResult[] resultArr = this.result == null ? null : this.result.GetGroupResult();
            if (resultArr == null || this.endData == null)
            {
                return string.Empty;
            }

            // Converts the click into the same unscrolled, graph-relative space as CoordValue.
            // Example: a click at (200, 80) with GraphicRect at (140, 20) and ScrollH 30 becomes
            // (90, 60).
            Point clickInCtrl = new Point(clickPoint.X - GraphicRect.X + ScrollH.Value,
                clickPoint.Y - GraphicRect.Y + ScrollV.Value);

            foreach (var mp in endData)
            {
                PointF drawPoint = mp.CoordValue;
                // The hit box is a square of SqcPointSize centred on the point, truncated to whole
                // pixels.
                var pointRect = new RectangleF(drawPoint.X - SqcPointSize / 2, mp.CoordValue.Y -
                    SqcPointSize / 2, SqcPointSize, SqcPointSize);

                var pointRectInt = Rectangle.Truncate(pointRect);
                // The first point in endData order whose box contains the click decides the
                // tooltip.
                if (pointRectInt.Contains(clickInCtrl))
                {
                    int index = mp.OrgIndex;
                    // OrgIndex must index the current group result array; an index outside it
                    // gives empty text rather than an exception.
                    if (index  < 0 || index >= resultArr.Length)
                    {
                        return string.Empty;
                    }
                    return GetTipShowString(resultArr[index]);
                }
            }

            return string.Empty;
        }
        private string GetTipShowString(OnePreciseResult groupret)
        {
            // ValueFormat is read from result, so without a result no tooltip text is built.
            if (result == null)
            {
                return string.Empty;
            }
            var sb = new StringBuilder();
            // Each line is a resource label, the resource colon string and a value. The lines are
            // separated by Environment.NewLine, and there is no newline after the last one.
            var colonStr = ResManager.GetStrOrId("IDS_COLON");

            sb.AppendFormat("{0}{1}{2}", ResManager.GetStrOrId("IDS_LOT_NO"), colonStr, groupret.LotNo);
            sb.Append(Environment.NewLine);

            sb.AppendFormat("{0}{1}{2}", ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE"), colonStr,
                groupret.ExpiryDate.ToString("d"));
            sb.Append(Environment.NewLine);

            // The PI label is literal text rather than a resource. PI is the only value formatted
            // with result.ValueFormat; the others use their default string form.
            sb.AppendFormat("{0}{1}{2}", "PI", colonStr, groupret.PI.ToString(result.ValueFormat));
            sb.Append(Environment.NewLine);

            sb.AppendFormat("{0}{1}{2}", ResManager.GetStrOrId("IDS_QC_DEPT_SD"), colonStr, groupret.InnerSD);
            sb.Append(Environment.NewLine);

            sb.AppendFormat("{0}{1}{2}", ResManager.GetStrOrId("IDS_QC_GROUP_SD"), colonStr, groupret.GroupSD);
            sb.Append(Environment.NewLine);

            sb.AppendFormat("{0}{1}{2}", ResManager.GetStrOrId("IDS_QC_FACILITY_COUNT"), colonStr, groupret.FacilityCount);
            sb.Append(Environment.NewLine);

            sb.AppendFormat("{0}{1}{2}", ResManager.GetStrOrId("IDS_QC_PROMPT"), colonStr, groupret.Prompt);
            return sb.ToString();
        }
        #region release resource
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The bold parameter font is released only when disposing is true. Setting it to null
            // makes a second Dispose skip it.
            if(disposing&&this.paramFont!=null)
            {
                this.paramFont.Dispose();
                this.paramFont = null;
            }
            base.Dispose(disposing);
        }

        #region 构造相关代码
        /// <summary>
        /// AutoScaleMode None turns off WinForms auto-scaling, so the fixed pixel widths such as
        /// ParamNameLength are used unchanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        }

        #endregion

        #endregion
    }
}
