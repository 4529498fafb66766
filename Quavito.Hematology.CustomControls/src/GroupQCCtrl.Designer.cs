using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CustomControls
{
    [System.ComponentModel.ToolboxItem(true)]
    [System.ComponentModel.DesignTimeVisible(true)]
    public class GroupQCCtrl : SingleQCBase
    {
        private const int ParamNameLength = 60;

        private GroupResult result;
        private GroupDrawPoint[] endData;
        private System.ComponentModel.IContainer components = null;
        private Font paramFont = new Font("Microsoft YaHei", 10.5f, FontStyle.Bold);
        private Color warningPointColor = Color.FromArgb(255,168,0);

        public GroupQCCtrl()
            : base()
        {
            InitializeComponent();

            SqcOutofControlPointColor = Color.FromArgb(255, 84, 84);
        }

        private Color GetPointDrawColor(PointFlag flag)
        {
            switch (flag)
            {
                case PointFlag.Normal:
                default:
                    return SqcInControlPointColor;
                case PointFlag.Warning:
                    return warningPointColor;
                case PointFlag.Abnormal:
                    return SqcOutofControlPointColor;
            }
        }

        public void SetData(GroupResult srcResult)
        {
            result = srcResult;
        }

        public override void ClearData()
        {
            result = null;
            endData = null;

            Render();
        }

        protected override void PreProcess()
        {
            base.PreProcess();

            SqcHSpace = 24;
            SqcValueLabelStrMaxWidth = ValueLabelMaxWidth;
            SqcValueStrMaxWidth = ValueStrMaxWidth;
            SqcInfoStrMaxWidth = CalcSqcInfoStrMaxWidth();
            TableHeaderWidth = SqcHSpace / 2 + Math.Max(SqcInfoStrMaxWidth - SqcHSpace / 2, SqcSeperatorSpaceH + SqcValueLabelStrMaxWidth);
            LeftSideW = 2 * SqcSeperatorSpaceH + Math.Max(SqcValueLabelStrMaxWidth, SqcInfoStrMaxWidth - SqcHSpace / 2) + ParamNameLength;
            RightSideW = 3 * SqcSeperatorSpaceH + Math.Max(SqcValueStrMaxWidth, SqcHSpace / 2) + ScrollV.Width;
        }

        protected override void SplitCanvas()
        {
            base.SplitCanvas();

            GraphicRect = new Rectangle()
            {
                X = LeftSideW,
                Y = SqcTopPadding,
                Width = this.Width - LeftSideW - RightSideW,
                Height = 8 * SqcSDSpace
            };

            SeqRect = new Rectangle()
            {
                X = GraphicRect.Left + SqcHSpace / 2,
                Y = GraphicRect.Bottom + SqcSeperatorSpaceV,
                Width = GraphicRect.Width,
                Height = CharHeight
            };
        }

        protected override void TranslateData()
        {
            if (result == null)
            {
                endData = null;
            }
            else
            {
                endData = Translator.ToGroupPointAll(result, SqcHSpace, SqcSDSpace);
            }
        }

        protected override void DrawFrame()
        {
            int midleLine = GraphicRect.Top + GraphicRect.Height / 2 - ScrollV.Value;
            int pSd = midleLine - SqcSDSpace;
            int nSd = midleLine + SqcSDSpace;
            int pSd2 = midleLine - 2 * SqcSDSpace;
            int nSd2 = midleLine + 2 * SqcSDSpace;
            int pSd3 = midleLine - 3 * SqcSDSpace;
            int nSd3 = midleLine + 3 * SqcSDSpace;
            int leftBdLine = midleLine - 4 * SqcSDSpace;
            int rightBdLine = midleLine + 4 * SqcSDSpace;

            Region OrgClip = DC.Clip;
            GraphicsContainer containerDrawFrame = DC.BeginContainer();
            DC.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            DC.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            Color SavedGeneralColor = GeneralPen.Color;
            float SaveGeneralWidth = GeneralPen.Width;
            DashStyle SaveGeneralDash = GeneralPen.DashStyle;

            GeneralPen.Color = SqcMeanLineColor;
            GeneralPen.Width = SqcMeanLineWidth;
            GeneralPen.DashStyle = SqcMeanLineStyle;
            DC.DrawLine(GeneralPen, new Point(GraphicRect.Left, midleLine), new Point(GraphicRect.Right, midleLine));

            GeneralPen.Color = SqcSDLineColor;
            GeneralPen.Width = SqcHGridLineWidth;
            GeneralPen.DashStyle = SqcSDLineStyle;
            DC.DrawLine(GeneralPen, new Point(GraphicRect.Left, pSd), new Point(GraphicRect.Right, pSd));
            DC.DrawLine(GeneralPen, new Point(GraphicRect.Left, nSd), new Point(GraphicRect.Right, nSd));

            GeneralPen.Color = Sqc2SDLineColor;
            GeneralPen.Width = SqcHGridLineWidth;
            GeneralPen.DashStyle = Sqc2SDLineStyle;
            DC.DrawLine(GeneralPen, new Point(GraphicRect.Left, pSd2), new Point(GraphicRect.Right, pSd2));
            DC.DrawLine(GeneralPen, new Point(GraphicRect.Left, nSd2), new Point(GraphicRect.Right, nSd2));

            GeneralPen.Color = Sqc3SDLineColor;
            GeneralPen.Width = SqcHGridLineWidth;
            GeneralPen.DashStyle = Sqc3SDLineStyle;
            DC.DrawLine(GeneralPen, new Point(GraphicRect.Left, pSd3), new Point(GraphicRect.Right, pSd3));
            DC.DrawLine(GeneralPen, new Point(GraphicRect.Left, nSd3), new Point(GraphicRect.Right, nSd3));

            GeneralPen.Color = SqcVGridLineColor;
            GeneralPen.Width = SqcVGridLineWidth;
            GeneralPen.DashStyle = SqcVGridLineStyle;
            int offer = 0;
            int vlineTop = GraphicRect.Top - ScrollV.Value;
            int vlineBottom = GraphicRect.Bottom - ScrollV.Value;
            for (int day = 1; ; day++)
            {
                offer = day * SqcHSpace - ScrollH.Value;
                if (offer <= 0) continue;
                if (offer >= GraphicRect.Width) break;

                offer += GraphicRect.X;
                DC.DrawLine(GeneralPen, new Point(offer, vlineTop), new Point(offer, vlineBottom));
            }

            GeneralPen.Color = SqcLBBorderLineColor;
            GeneralPen.Width = SqcLBBorderLineWith;
            GeneralPen.DashStyle = SqcLBBorderLineStyle;
            DC.DrawLine(GeneralPen, new Point(GraphicRect.Left, leftBdLine), new Point(GraphicRect.Left, rightBdLine));
            DC.DrawLine(GeneralPen, new Point(GraphicRect.Left, rightBdLine), new Point(GraphicRect.Right, rightBdLine));

            GeneralPen.Color = SqcTRBorderLineColor;
            GeneralPen.Width = SqcTRBorderLineWidth;
            GeneralPen.DashStyle = SqcTRBorderLineStyle;
            DC.DrawLine(GeneralPen, new Point(GraphicRect.Left, leftBdLine), new Point(GraphicRect.Right, leftBdLine));
            DC.DrawLine(GeneralPen, new Point(GraphicRect.Right, leftBdLine), new Point(GraphicRect.Right, rightBdLine));

            GeneralPen.Color = SavedGeneralColor;
            GeneralPen.Width = SaveGeneralWidth;
            GeneralPen.DashStyle = SaveGeneralDash;

            DC.EndContainer(containerDrawFrame);
            DC.Clip = OrgClip;
        }

        protected override void DrawHeaders()
        {
            if (result == null)
            {
                return;
            }

            DateTime firstDate = Translator.GetGroupResultFirstDate(result);
            GraphicsContainer containerDrawYHeaders = DC.BeginContainer();
            DC.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            DC.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            Region OrgClip = DC.Clip;

            int headerXStart = GraphicRect.X - (TableHeaderWidth - SqcHSpace / 2);
            string monthStr = string.Format(CultureInfo.InvariantCulture, "{0}-{1}", firstDate.Year, firstDate.Month);
            DC.DrawString(monthStr, SqcFont, GeneralBrush, new RectangleF()
            {
                X = headerXStart,
                Y = SeqRect.Y - ScrollV.Value,
                Width = TableHeaderWidth + 1,
                Height = SeqRect.Height
            });

            for (int day = 0; ; day++)
            {
                int offerx = day * SqcHSpace - ScrollH.Value;
                if (offerx <= 0) continue;
                if (offerx - SqcHSpace >= SeqRect.Width) break;

                Rectangle targetRect = new Rectangle();
                targetRect.Y = SeqRect.Y - ScrollV.Value;
                targetRect.Height = SeqRect.Height;
                if (offerx - SqcHSpace < 0) // 已经滚动过一天的大小
                {
                    targetRect.X = SeqRect.X;
                    targetRect.Width = 2 * SqcHSpace - offerx;
                }
                else if (offerx > SeqRect.Width) // 右侧不能显示全的
                {
                    targetRect.X = SeqRect.X + offerx - SqcHSpace;
                    targetRect.Width = SqcHSpace - (offerx - SeqRect.Width);
                }
                else
                {
                    targetRect.X = SeqRect.X + offerx - SqcHSpace;
                    targetRect.Width = SqcHSpace;
                }

                DC.Clip = new Region(targetRect);
                string dayStr = firstDate.AddDays((double)(day - 1)).Day.ToString();
                Size strSize = DC.MeasureString(dayStr, SqcFont).ToSize();
                DC.DrawString(dayStr, SqcFont, GeneralBrush,
                    SeqRect.X + offerx - SqcHSpace + (SqcHSpace - strSize.Width) / 2,
                    targetRect.Y + (targetRect.Height - strSize.Height) / 2);
            }

            DC.EndContainer(containerDrawYHeaders);
            DC.Clip = OrgClip;
        }

        protected override void DrawGraphicY()
        {
            base.DrawGraphicY();

            GraphicsContainer containerDrawYLabels = DC.BeginContainer();
            DC.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            DC.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            int midleLine = GraphicRect.Top + GraphicRect.Height / 2 - ScrollV.Value;
            int pSd = midleLine - SqcSDSpace;
            int nSd = midleLine + SqcSDSpace;
            int pSd2 = midleLine - 2 * SqcSDSpace;
            int nSd2 = midleLine + 2 * SqcSDSpace;
            int pSd3 = midleLine - 3 * SqcSDSpace;
            int nSd3 = midleLine + 3 * SqcSDSpace;

            string paramName = (result == null) ? string.Empty : result.ParamName;
            if (!string.IsNullOrEmpty(paramName))
            {
                DC.DrawString(paramName, paramFont, GeneralBrush, new PointF(0, SqcTopPadding));
            }

            DC.DrawString("0", SqcFont, GeneralBrush, new PointF(SqcSeperatorSpaceH + ParamNameLength, midleLine - CharHeight / 2));
            DC.DrawString(SDStr, SqcFont, GeneralBrush, new PointF(SqcSeperatorSpaceH + ParamNameLength, pSd - CharHeight / 2));
            DC.DrawString("-" + SDStr, SqcFont, GeneralBrush, new PointF(SqcSeperatorSpaceH + ParamNameLength, nSd - CharHeight / 2));
            DC.DrawString("2" + SDStr, SqcFont, GeneralBrush, new PointF(SqcSeperatorSpaceH + ParamNameLength, pSd2 - CharHeight / 2));
            DC.DrawString("-2" + SDStr, SqcFont, GeneralBrush, new PointF(SqcSeperatorSpaceH + ParamNameLength, nSd2 - CharHeight / 2));
            DC.DrawString("3" + SDStr, SqcFont, GeneralBrush, new PointF(SqcSeperatorSpaceH + ParamNameLength, pSd3 - CharHeight / 2));
            DC.DrawString("-3" + SDStr, SqcFont, GeneralBrush, new PointF(SqcSeperatorSpaceH + ParamNameLength, nSd3 - CharHeight / 2));

            DC.EndContainer(containerDrawYLabels);
        }

        protected override void DrawGraphicPoint()
        {
            int horizontalOffer = ScrollH.Value;
            int verticalOffer = ScrollV.Value;

            if (endData == null || endData.Length <= 0)
            {
                return;
            }

            int dataCount = endData.Length;
            Region OrgClip = DC.Clip;
            GraphicsContainer containerDrawPoint = DC.BeginContainer();
            DC.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            DC.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            Color OriGeneralColor = GeneralPen.Color;
            float OriGeneralWidth = GeneralPen.Width;
            DashStyle OriGeneralDash = GeneralPen.DashStyle;
            Color OriBrushColor = GeneralBrush.Color;

            DC.Clip = new Region(new Rectangle(GraphicRect.Left, -verticalOffer, GraphicRect.Width, GraphicRect.Height + SqcTopPadding + SqcSeperatorSpaceV));
            GeneralPen.Color = SqcTrendLineColor;
            GeneralPen.Width = SqcTrendLineWidth;
            GeneralPen.DashStyle = SqcTrendLineStyle;
            PointF prefPoint = PointF.Empty;
            PointF curPoint = PointF.Empty;
            PointF coordPoint;
            List<PointF> lstViewPoint = new List<PointF>();
            for (int index = 0; index < dataCount; index++)
            {
                coordPoint = endData[index].CoordValue;
                curPoint = coordPoint + new Size(GraphicRect.Left - horizontalOffer, GraphicRect.Top - verticalOffer);
                lstViewPoint.Add(new PointF(curPoint.X, curPoint.Y));
                if (!prefPoint.IsEmpty)
                {
                    DC.DrawLine(GeneralPen, prefPoint, curPoint);
                }
                prefPoint = curPoint;
            }

            float halfSize = SqcPointSize / 2f;
            SizeF sourceSize = new SizeF(SqcPointSize, SqcPointSize);
            SizeF deltaSize = new SizeF(halfSize, halfSize);
            for (int index = 0; index < dataCount; index++)
            {
                GeneralBrush.Color = GetPointDrawColor(endData[index].Flag);
                coordPoint = PointF.Subtract(lstViewPoint[index], deltaSize);
                RectangleF fillingRect = new RectangleF(coordPoint, sourceSize);
                DC.FillEllipse(GeneralBrush, fillingRect);
            }

            lstViewPoint.Clear();

            GeneralPen.Color = OriGeneralColor;
            GeneralPen.Width = OriGeneralWidth;
            GeneralPen.DashStyle = OriGeneralDash;
            GeneralBrush.Color = OriBrushColor;

            DC.EndContainer(containerDrawPoint);
            DC.Clip = OrgClip;
        }

        protected override void SetScrollBar()
        {
            int vOffer = SqcTopPadding + (SeqRect.Bottom - GraphicRect.Top) + ScrollH.Height;
            int hOffer = 0;
            if (endData != null && endData.Length >= 1)
            {
                hOffer = (int)endData.Last().CoordValue.X;
            }

            if (hOffer > GraphicRect.Width)
            {
                int hiddenSize = hOffer - GraphicRect.Width + 2 * SqcHSpace;
                ScrollH.Visible = true;
                ScrollH.Location = new Point(0, Height - ScrollH.Height);
                ScrollH.Width = Width - ScrollV.Width;
                ScrollH.Minimum = 0;
                ScrollH.Maximum = hiddenSize * 11 / 10;
                ScrollH.SmallChange = hiddenSize / 20;
                ScrollH.LargeChange = hiddenSize / 10;
            }
            else
            {
                ScrollH.Visible = false;
                ScrollH.Minimum = 0;
                ScrollH.Maximum = 0;
                ScrollH.Value = ScrollH.Minimum;
            }

            if (vOffer > Height)
            {
                int hiddenSize = vOffer - Height + SqcSDSpace;
                ScrollV.Visible = true;
                ScrollV.Location = new Point(Width - ScrollV.Width, 0);
                ScrollV.Height = Height - ScrollH.Height;
                ScrollV.Minimum = 0;
                ScrollV.Maximum = hiddenSize * 11 / 10;
                ScrollV.SmallChange = hiddenSize / 20;
                ScrollV.LargeChange = hiddenSize / 10;
            }
            else
            {
                ScrollV.Visible = false;
                ScrollV.Minimum = 0;
                ScrollV.Maximum = 0;
                ScrollV.Value = ScrollV.Minimum;
            }

            if (ScrollH.Visible && !ScrollV.Visible)
            {
                ScrollH.Width = Width;
            }
            else if (!ScrollH.Visible && ScrollV.Visible)
            {
                ScrollV.Height = Height;
            }
        }

        protected override string GetTipsString(Point clickPoint)
        {
            OneGroupResult[] groupResults = result == null ? null : result.GetGroupResult();
            if (groupResults == null || endData == null)
            {
                return string.Empty;
            }

            Point limitedPoint = new Point(clickPoint.X - GraphicRect.X + ScrollH.Value, clickPoint.Y - GraphicRect.Y + ScrollV.Value);
            RectangleF limitedRect;
            Rectangle limitedCorrectRect;
            foreach (GroupDrawPoint point in endData)
            {
                PointF coordPoint = point.CoordValue;
                limitedRect = new RectangleF(coordPoint.X - SqcPointSize / 2, point.CoordValue.Y - SqcPointSize / 2, SqcPointSize, SqcPointSize);
                limitedCorrectRect = Rectangle.Truncate(limitedRect);

                if (limitedCorrectRect.Contains(limitedPoint))
                {
                    int dataIndex = point.OrgIndex;
                    if (dataIndex < 0 || dataIndex >= groupResults.Length)
                    {
                        return string.Empty;
                    }
                    OneGroupResult groupret = groupResults[dataIndex];
                    return GetTipShowString(groupret);
                }
            }

            return string.Empty;
        }

        private string GetTipShowString(OneGroupResult groupret)
        {
            if (result == null)
            {
                return string.Empty;
            }

            StringBuilder showet = new StringBuilder();
            string colonStr = ResManager.GetStrOrId("IDS_COLON");

            showet.AppendFormat("{0}{1}{2}", ResManager.GetStrOrId("IDS_QC_ANALYZE_TIME"), colonStr, groupret.SqcDate.ToString("G"));
            showet.Append(System.Environment.NewLine);
            showet.AppendFormat("{0}{1}{2} {3}", ResManager.GetStrOrId("IDS_QC_RESULT"), colonStr, groupret.QcValue, result.Unit);
            showet.Append(System.Environment.NewLine);
            showet.AppendFormat("{0}{1}{2}", ResManager.GetStrOrId("IDS_QC_FACILITY_COUNT"), colonStr, groupret.FacilityCount);
            showet.Append(System.Environment.NewLine);
            showet.AppendFormat("{0}{1}{2}", ResManager.GetStrOrId("IDS_QC_GROUP_MEAN"), colonStr, groupret.GroupMean);
            showet.Append(System.Environment.NewLine);
            showet.AppendFormat("{0}{1}{2}", ResManager.GetStrOrId("IDS_QC_SDI_GROUP_SD"), colonStr, groupret.GroupSD);
            showet.Append(System.Environment.NewLine);
            showet.AppendFormat("{0}{1}{2}", "SDI", colonStr, groupret.Sdi.ToString(result.ValueFormat));
            showet.Append(System.Environment.NewLine);
            showet.AppendFormat("{0}{1}{2}", ResManager.GetStrOrId("IDS_QC_PROMPT"), colonStr, groupret.Prompt);

            return showet.ToString();
        }

        #region Component Designer generated code

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && paramFont != null)
            {
                paramFont.Dispose();
                paramFont = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GroupQCCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "GroupQCCtrl";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
