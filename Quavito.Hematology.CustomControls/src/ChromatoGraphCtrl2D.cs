/*
 * Draws a chromatogram on the base coordinate canvas: a wave curve, a baseline curve under it,
 * vertical separators at each peak's start and end, and a grey fill between the curves over the
 * first peak of type Sa1c. Data comes in through SetData or GetImage and is held in srcChromaData.
 * Render applies fixed styling and calls the base RedrawGraph, which rebuilds the bitmap and then
 * calls the DrawData and DrawLabelAndAxis overrides in that order. Both overrides use the base pen
 * and brush, change their colors and restore them before returning. Sample positions are scaled by
 * x and y factors computed from CoordRect, the sample count and MaxYScale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// 色谱图画板
    /// </summary>
    public class ChromatoGraphCtrl2D : CoordinateGraphCtrl2D
    {
        
        #region 类常量

        // X和Y轴刻度的数量
        private const int YSectionCount = 10;
        /// <summary>
        /// X ticks are spaced in data units, not pixels: one every XSectionLen units, starting at
        /// XSectionLen.
        /// </summary>
        private const int XSectionLen = 10;

        // X轴刻度标注长度
        private const int ScaleLen = 3;

        // Y反方向空间边长度
        private const int YRevSpace = 8;

        #endregion

        #region 变量

        #region 外部输入变量

	    // 色谱原始数据
        private ChromatogramData srcChromaData = null;

        #endregion

        #region 控制变量

        // 色谱图线的颜色
        private Color curveColor = Color.Black;
        // 分析区内充填色
        private Color fillColor = Color.FromArgb(195, 195, 195);
        #endregion

        #region 属性

        // X刻度最大值
        private int MaxXScale
        {
            // Falls back to 72 when no data is set and to 1 when the data gives zero or a negative
            // value, so the divisions by it in DrawLabelAndAxis never divide by zero; for example,
            // MaxAxisX -3 returns 1.
            get
            {
                int maxAxisX = 72;
                maxAxisX = srcChromaData != null ? srcChromaData.MaxAxisX : maxAxisX;
                maxAxisX = maxAxisX <= 0 ? 1 : maxAxisX;
                return maxAxisX;
            }
        }

        // Y刻度最大值
        private int MaxYScale
        {
            // Falls back to 5 both when no data is set and when the data gives a non-positive
            // value, so yFactor is always finite.
            get
            {
                int maxAxisY = 5;
                maxAxisY = srcChromaData != null ? srcChromaData.MaxAxisY : maxAxisY;
                maxAxisY = maxAxisY <= 0 ? 5 : maxAxisY;
                return maxAxisY;
            }
        }

        #endregion
        #endregion

        // 设置数据
        public void SetData(ChromatogramData chromaData)
        {
            // Only stores the reference; nothing is redrawn until Render runs or a size, margin or
            // back color change triggers RedrawGraph.
            srcChromaData = chromaData;
        }

        // 按默认设置绘图
        public void Render()
        {
            Render(true);
        }

        /// <summary>
        /// With defaultSetting false the current style properties are kept and only the graph is
        /// rebuilt. With true, the CoordBackColor and CoordMargin setters each call RedrawGraph
        /// themselves when the value changes, so the graph can be rebuilt more than once before the
        /// final call.
        /// </summary>
        public void Render(bool defaultSetting)
        {
            // 全部采用默认的值进行显示
            if (defaultSetting)
            {
                CoordAxisColor = Color.Black;
                CoordBackColor = Color.White;
                // The 23 px bottom margin leaves room below CoordRect for the YRevSpace gap and
                // the X labels.
                CoordMargin = new Padding(10, 10, 10, 23);
                CoordScaleFont = new Font("Arial", 10);
                CoordScaleLineLen = 4;
                CoordTextColor = Color.Black;
                CoordTitle = "";
                CoordTitleFont = new Font("Arial", 10);
                CoordXunit = "";
                // This unit is appended to the single Y label in DrawLabelAndAxis, giving for
                // example "5 mOD".
                CoordYunit = "mOD";
            }

            RedrawGraph();
        }

        // 得到打印的图片
        public Image GetImage(ChromatogramData chromaData)
        {
            // Renders at the control's current size.
            return GetImage(chromaData, this.Size);
        }
        // 得到打印的图片
        public Image GetImage(ChromatogramData chromaData, Size chromaSize)
        {
            // 设置数据
            srcChromaData = chromaData;
            
            // 获得图片
            this.Size = chromaSize;
            // Setting Size first matters: if it changes, OnSizeChanged already redraws, and
            // Render(true) then draws again at that size with default styling. The control keeps
            // the new size afterwards, and the returned bitmap is the control's own canvas, which
            // the next RedrawGraph disposes and replaces.
            Render(true);

            return this.CanvasImage;
        }

        // 作指示线和注解
        internal override void DrawLabelAndAxis()
        {
            // 绘制坐标系
            if (DC != null)
            {
                // 绘制坐标的保存系统
                GraphicsContainer toDraw_gContainner = DC.BeginContainer();

                // The container begun above saves the Graphics state, so the SmoothingMode and
                // TextRenderingHint changes below are undone by EndContainer; pen and brush colors
                // are not part of that state and are saved and restored by hand.
                Rectangle rect = CoordRect;

                // 保存颜色
                Color penColor = GeneralPen.Color;
                Color brushColorTemp = GeneralBrush.Color;

                // 坐标刻度轴
                GeneralPen.Color = CoordAxisColor;
                // The Y axis runs from the plot top down to rect.Bottom + YRevSpace, where it
                // meets the X axis spanning the full plot width.
                DC.DrawLine(GeneralPen, rect.Location, new Point(rect.Left, rect.Bottom + YRevSpace));//Y轴
                DC.DrawLine(GeneralPen, new Point(rect.Left, rect.Bottom + YRevSpace), new Point(rect.Right, rect.Bottom + YRevSpace));//X轴

                // 轴上的刻度
                for (int index = 0; index <= YSectionCount; index++)
                {
                    // Integer pixel arithmetic: with Top 10 and Height 167, index 3 gives 10 + 501
                    // / 10 = 60. Index 10 lands exactly on rect.Bottom and is moved 2 px lower by
                    // the next line, still above the X axis.
                    int y = rect.Top + index * rect.Height / YSectionCount;

                    y += (YSectionCount == index) ? 2 : 0;

                    DC.DrawLine(GeneralPen, new Point(rect.Left, y),
                                          new Point(rect.Left + ScaleLen, y));
                }

                int maxSize = MaxXScale;
                // Ticks sit at each multiple of XSectionLen up to MaxXScale, scaled so that
                // MaxXScale maps to rect.Right. With MaxXScale 72 and Width 360, ticks fall at 10
                // to 70 units, i.e. rect.Left + 50, 100, ..., 350; below 10 no tick is drawn. Each
                // tick rises ScaleLen pixels from the X axis.
                for (int indexx = XSectionLen; indexx <= maxSize; indexx += XSectionLen)
                {
                    int x = rect.Left + indexx * rect.Width / maxSize;

                    DC.DrawLine(GeneralPen, new Point(x, rect.Bottom + YRevSpace),
                                          new Point(x, rect.Bottom + YRevSpace - ScaleLen));
                }

                // 轴上的文字标注 使用平滑
                DC.SmoothingMode = SmoothingMode.HighQuality;
                DC.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                GeneralBrush.Color = CoordTextColor;

                // Y轴
                int maxAxisY = MaxYScale;
                // Only the top of the Y range is labelled, with the unit appended when one is set;
                // the label is drawn right of the axis and raised by half the font height so its
                // middle lines up with rect.Top.
                string yScaleDescription = maxAxisY.ToString() + (string.IsNullOrEmpty(CoordYunit) ? string.Empty : " " + CoordYunit);
                CoordinateGraphCtrl2D.GetStringSize(DC, CoordScaleFont, yScaleDescription);
                DC.DrawString(yScaleDescription, CoordScaleFont, GeneralBrush, new Point(rect.Left + ScaleLen + 5, rect.Top - (CoordScaleFont.Height / 2)));

                // X轴标注起始
                string xStart = "0";
                SizeF strSize = DC.MeasureString(xStart, CoordScaleFont);
                // 左偏移Width/2 + 底部偏移 ScaleLen + 底部偏移1
                Size sizeXStart = strSize.ToSize();
                {
                    // The origin label is centred horizontally on the Y axis, one pixel below the
                    // X axis line.
                    DC.DrawString(xStart, CoordScaleFont, GeneralBrush, new PointF(rect.Left - sizeXStart.Width / 2,
                                           rect.Bottom + YRevSpace + 1));
                }

                // X轴标注
                int xAxisMax = maxSize - maxSize % 10;
                // The maximum label is MaxXScale rounded down to a multiple of 10, matching the
                // last tick: 72 gives 70, centred at rect.Left + 70 * 360 / 72 = rect.Left + 350
                // for Width 360. Below 10 it becomes 0, and a second "0" is drawn at the origin.
                string maxXStr = xAxisMax.ToString();
                Size sizeXMax = DC.MeasureString(maxXStr, CoordScaleFont).ToSize();
                int xgoal = rect.Left + xAxisMax * rect.Width / maxSize;
                DC.DrawString(maxXStr, CoordScaleFont, GeneralBrush, new PointF(xgoal - sizeXMax.Width / 2,
                                       rect.Bottom + YRevSpace + 1));


                //还原颜色
                GeneralBrush.Color = brushColorTemp;
                GeneralPen.Color = penColor;

                // 回复到之前的绘制状态
                DC.EndContainer(toDraw_gContainner);
            }
            else
            {
                // Without a Graphics nothing is drawn; the call is only logged.
                GenericLogger<TraceLogger>.RecordInfo("ChromatoGraphCtrl2D.DrawLabelAndAxis,DC is {0}", new object[] { DC });
            }
        }

        #region 画图方法：重载基类的对应虚方法

        // 绘制数据
        internal override void DrawData()
        {
            // Nothing is drawn unless wave and baseline both exist, each has at least two samples
            // and they have equal length, and the data's own MaxAxisY is positive. Equal lengths
            // let one index address both lists, and two points is the minimum DrawLines accepts.
            if (srcChromaData == null || srcChromaData.Wave == null || srcChromaData.Wave.Count <= 1 ||
                srcChromaData.BaseLine == null || srcChromaData.BaseLine.Count <= 1 || srcChromaData.Wave.Count != srcChromaData.BaseLine.Count ||
                srcChromaData.MaxAxisY <= 0)
            {
                return;
            }

            List<float> singleWave = srcChromaData.Wave;
            List<float> baseLine = srcChromaData.BaseLine;
            // 获得长宽比
            Rectangle rect = CoordRect;
            // Sample i goes to rect.Left + i * xFactor: Width 360 with 720 samples gives 0.5 px
            // per sample, with the last sample at Left + 359.5. Value v goes to rect.Bottom - v *
            // yFactor: Height 100 with MaxYScale 5 gives 20 px per unit, so v = 2.5 lands 50 px
            // above the bottom. Values outside 0..MaxYScale fall outside CoordRect, and nothing
            // here clamps them.
            float xFactor = (float)rect.Width / (float)singleWave.Count;
            float yFactor = (float)rect.Height / (float)MaxYScale;

            // 保存绘制颜色
            GraphicsContainer gContainner = DC.BeginContainer();
            Color penColor = GeneralPen.Color;
            Color brushColor = GeneralBrush.Color; // 文本刷颜色

            // 绘制A1c 充填区
            DC.SmoothingMode = SmoothingMode.HighQuality;
            // The fill is painted first so that the separators and curves are drawn over it.
            if (srcChromaData.Peaks != null)
            {
                // Only the first Sa1c peak in the list is filled; any later Sa1c peak gets
                // separators but no fill.
                ChromatoPeakData a1cPeak = srcChromaData.Peaks.Find(p => p.Type == ChromatoGraphPeakType.Sa1c);
                if (a1cPeak != null)
                {
                    List<PointF> fillPoints = GetA1cPoints(singleWave, baseLine, a1cPeak, xFactor, yFactor);
                    // Fewer than three points means the index range was rejected or start equals
                    // end, which yields two points; neither forms a polygon.
                    if (fillPoints.Count >= 3)
                    {
                        GeneralBrush.Color = fillColor;
                        DC.FillPolygon(GeneralBrush, fillPoints.ToArray());
                    }
                }
            }

            // 绘制波形和基线
            GeneralPen.Color = curveColor;

            // 绘制波峰分隔线
            if (srcChromaData.Peaks != null)
            {
                List<Pair<PointF, PointF>> SepLines = GetSepLines(singleWave, baseLine, srcChromaData.Peaks);
                // Separators are drawn without antialiasing; smoothing is switched back on before
                // the curves.
                DC.SmoothingMode = SmoothingMode.None;
                foreach (Pair<PointF, PointF> vLine in SepLines)
                {
                    DC.DrawLine(GeneralPen, vLine.First, vLine.Second);
                }
            }

            // 使用平滑
            DC.SmoothingMode = SmoothingMode.HighQuality;

            // 绘制基线
            {
                // The baseline is drawn before the wave, both in curveColor, so where they overlap
                // the wave lies on top.
                List<PointF> basePoints = GetCurvePoints(baseLine, xFactor, yFactor);
                DC.DrawLines(GeneralPen, basePoints.ToArray());
            }

            // 绘制色谱波形
            {
                List<PointF> wavePoints = GetCurvePoints(singleWave, xFactor, yFactor);
                DC.DrawLines(GeneralPen, wavePoints.ToArray());
            }

            // 设置到之前的绘制状态
            GeneralPen.Color = penColor;
            GeneralBrush.Color = brushColor;
            DC.EndContainer(gContainner);
        }
        #endregion
       // 以下函数均为绘图配套的计算函数
        #region 支持画图的得到计算值的函数
        // 获取a1c充填的数据
        private List<PointF> GetA1cPoints(List<float> wave, List<float> baseLine, ChromatoPeakData a1cPeak, float xfactor, float yfactor)
        {
            // Builds a closed outline of the area between the curves: wave points from start to
            // end, then baseline points from end back to start, so FillPolygon joins the last
            // baseline point to the first wave point. Peak times are truncated to int and used as
            // sample indices.
            List<PointF> results = new List<PointF>();

            int start = (int)a1cPeak.StartTime;
            int end = (int)a1cPeak.EndTime;

            // If either index is outside the sample range, the list comes back empty. Start
            // greater than end also gives an empty list, because neither loop runs.
            if (start < 0 || start >= wave.Count || end < 0 || end >= wave.Count)
            {
                return results;
            }

            Rectangle rect = CoordRect;
            // 波形数据
            for (int i = start; i <= end; i++)
            {
                results.Add(new PointF(rect.Left + i * xfactor, rect.Bottom - wave[i] * yfactor));
            }
            // 下方的基线数据
            for (int i = end; i >= start; i--)
            {
                results.Add(new PointF(rect.Left + i * xfactor, rect.Bottom - baseLine[i] * yfactor));
            }

            return results;
        }
        //获取波峰分隔线段集合
        private List<Pair<PointF, PointF>> GetSepLines(List<float> wave, List<float> baseLine, List<ChromatoPeakData> peaks)
        {
            // The same x and y factors as in DrawData are recomputed from CoordRect and
            // wave.Count, so the segments line up with the drawn curves.
            Rectangle rect = CoordRect;

            float xfactor = (float)rect.Width / (float)wave.Count;
            float yfactor = (float)rect.Height / (float)MaxYScale;

            List<Pair<PointF, PointF>> Lines = new List<Pair<PointF, PointF>>();

            // Each peak adds up to two vertical segments, from the wave point to the baseline
            // point at its start and at its end index. Each index is checked on its own, so a peak
            // with one index out of range still gets the other segment. Peaks that share a
            // boundary index produce the same segment twice.
            foreach (ChromatoPeakData peak in peaks)
            {
                int start = (int)peak.StartTime;
                int end = (int)peak.EndTime;

                if (start >= 0 && start < wave.Count)
                {
                    PointF pWav = new PointF(rect.Left + start * xfactor, rect.Bottom - wave[start] * yfactor);
                    PointF pBase = new PointF(rect.Left + start * xfactor, rect.Bottom - baseLine[start] * yfactor);

                    Pair<PointF, PointF> singleLine = new Pair<PointF, PointF>(pWav, pBase);
                    Lines.Add(singleLine);
                }

                if (end >= 0 && end < wave.Count)
                {
                    PointF pWav = new PointF(rect.Left + end * xfactor, rect.Bottom - wave[end] * yfactor);
                    PointF pBase = new PointF(rect.Left + end * xfactor, rect.Bottom - baseLine[end] * yfactor);

                    Pair<PointF, PointF> singleLine = new Pair<PointF, PointF>(pWav, pBase);
                    Lines.Add(singleLine);
                }
            }
            return Lines;
        }

        // 获取画图数据
        private List<PointF> GetCurvePoints(List<float> curve, float xfactor, float yfactor)
        {
            // One point per sample in index order, so an n-sample curve gives n points.
            Rectangle rect = CoordRect;
            List<PointF> results = new List<PointF>();
            // 曲线数据
            for (int i = 0; i < curve.Count; i++)
            {
                results.Add(new PointF(rect.Left + i * xfactor, rect.Bottom - curve[i] * yfactor));
            }

            return results;
        }
        #endregion
    }
}
