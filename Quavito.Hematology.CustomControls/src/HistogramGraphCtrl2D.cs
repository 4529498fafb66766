/*
 * Draws a WBC, RBC or PLT histogram onto the coordinate canvas of the base graph control. Callers
 * pass a HistType and HistogramData through Render, SetData or GetImage. Unless defaultSetting is
 * false, SetRenderProperty then applies a per-type preset of colours, title, units, x range and
 * label values before RedrawGraph runs. TranslateToDrawData turns the source data into pixel
 * points sized to CoordRect, DrawData fills or outlines the curve and draws dashed boundary lines,
 * and DrawLabelAndAxis adds x ticks and labels. DrawData rewrites histMaxScaleX, histScaleArrX and
 * histScaleStrideX from the translated data, and those shared fields are what the axis drawing and
 * the next translation read.
 */
namespace Quavito.Hematology.CustomControls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.Windows.Forms;

    public class HistogramGraphCtrl2D : CoordinateGraphCtrl2D
    {
        /// <summary>
        /// X range in data units; it is the divisor that maps a data value to a pixel offset across
        /// CoordRect, so its setter rejects values of zero or less.
        /// </summary>
        private int histMaxScaleX = 40;
        private int histMaxScaleY = 150;
        /// <summary>
        /// Spacing in data units between tick marks; it must stay positive, because with 0 the tick
        /// loop condition index * stride &lt;= max would never fail.
        /// </summary>
        private int histScaleStrideX = 5;
        private HistType histType = HistType.Plt;
        /// <summary>
        /// Data values that get a text label under the x axis; when null, ticks are still drawn but
        /// no labels.
        /// </summary>
        private int[] histScaleArrX = null;
        private HistogramData srcHistData = null;
        /// <summary>
        /// Result of Translator.ToHistDrawData, with points and boundary positions in pixels
        /// relative to CoordRect; null means DrawData draws nothing.
        /// </summary>
        private HistgramEndData endData = null;
        private Color histFillColor = Color.Green;
        private Color histSideLineColor = Color.Gold;
        private Color histSortLineColor = Color.White;
        private DashStyle histSortLineStyle = DashStyle.Dash;
        private bool isShowMoreXScale = false;
        private bool histUseFill = true;

        public bool IsShowMoreXScale
        {
            get
            {
                return isShowMoreXScale;
            }
            set
            {
                isShowMoreXScale = value;
            }
        }

        public int HistMaxScaleX
        {
            get
            {
                return this.histMaxScaleX;
            }
            set
            {
                if (value > 0)
                {
                    this.histMaxScaleX = value;
                }
            }
        }

        public int HistMaxScaleY
        {
            get
            {
                return this.histMaxScaleY;
            }
            set
            {
                if (value > 0)
                {
                    this.histMaxScaleY = value;
                }
            }
        }

        public int HistScaleStrideX
        {
            get
            {
                return this.histScaleStrideX;
            }
            set
            {
                if (value > 0)
                {
                    this.histScaleStrideX = value;
                }
            }
        }

        public int[] HistScaleArrX
        {
            get {return histScaleArrX;}
            set {histScaleArrX = value;}
        }

        public HistogramData SrcHistData
        {
            get { return srcHistData; }
            set { this.srcHistData = value;}
        }

        public Color HistFillColor
        {
            get
            {
                return histFillColor;
            }

            set
            {
                histFillColor = value;
            }
        }

        public Color HistSideLineColor
        {
            get
            {
                return histSideLineColor;
            }

            set
            {
                histSideLineColor = value;
            }
        }

        public Color HistSortLineColor
        {
            get
            {
                return histSortLineColor;
            }

            set
            {
                histSortLineColor = value;
            }
        }

        public DashStyle HistSortLineStyle
        {
            get
            {
                return histSortLineStyle;
            }

            set
            {
                histSortLineStyle = value;
            }
        }

        public HistType HistType
        {
            get
            {
                return histType;
            }

            set
            {
                histType = value;
            }
        }

        public bool HistUseFill
        {
            get
            {
                return histUseFill;
            }

            set
            {
                histUseFill = value;
            }
        }

 


        public Image GetImage(HistType type, HistogramData histogramData)
        {
            return GetImage(type, histogramData, Size);
        }

        /// <summary>
        /// Resizes the control itself to histSize and renders with the preset for type, so the
        /// returned CanvasImage matches that size and the control keeps the new size afterwards.
        /// </summary>
        public Image GetImage(HistType type, HistogramData histogramData, Size histSize)
        {
            this.Size = histSize;
            Render(type, histogramData);
            return this.CanvasImage;
        }

        /// <summary>
        /// Discards both the source data and its translated form, then re-renders with the preset
        /// for the current histType.
        /// </summary>
        public override void Initialize()
        {
            this.CanRender = true;
            this.srcHistData = null;
            this.endData = null;
            this.Render();
        }

        /// <summary>
        /// Only stores the type and data and clears CanRender; nothing is drawn until a Render
        /// call, whose SetRenderProperty sets CanRender back to true.
        /// </summary>
        public void SetData(HistType histgramType, HistogramData histogramData)
        {
            this.CanRender = false;
            this.histType = histgramType;
            this.srcHistData = histogramData;
        }

        public void Render()
        {
            this.Render(true);
        }
        /// <summary>
        /// true-默认属性
        /// false-直接使用用户设置属性
        /// </summary>
        /// <param name="defaultSetting"></param>
        public void Render(bool defaultSetting)
        {
            // Even with defaultSetting false, this step still sets CanRender to true and
            // UsePasteImage to false before redrawing.
            this.SetRenderProperty(defaultSetting);
            this.RedrawGraph();
        }

        public void Render(HistType histgramType, HistogramData histogramData)
        {
            this.Render(histgramType, histogramData, true);
        }

        /// <summary>
        /// The type is stored before SetRenderProperty runs because the preset switch reads
        /// histType.
        /// </summary>
        public void Render(HistType histgramType, HistogramData histogramData,bool defaultSetting)
        {
            this.histType = histgramType;
            this.srcHistData = histogramData;
            this.SetRenderProperty(defaultSetting);
            this.RedrawGraph();
        }

        /// <summary>
        /// Returns false when nothing has been rendered yet; otherwise writes the current canvas to
        /// fileName as a BMP of the requested size.
        /// </summary>
        public bool SavePrintHistBmp(string fileName, Size size)
        {
            if (null == this.CanvasImage)
            {
                return false;
            }

            // When the target is taller than the canvas, the canvas is pushed down by the
            // difference and the band above it stays in CoordBackColor; e.g. a 200-pixel canvas
            // into a 300-pixel target starts at row 100. A shorter target gives offset 0 and the
            // canvas is scaled to fit.
            int imgOffsetHeight = Math.Max(0, (size.Height - this.CanvasImage.Height));
            Bitmap destination = new Bitmap(size.Width, size.Height);
            if (destination != null)
            {
                Graphics g = Graphics.FromImage(destination);
                g.Clear(this.CoordBackColor);   
                // Stretches the canvas to the full target width and to the height left below the
                // offset.
                g.DrawImage(this.CanvasImage, 0, imgOffsetHeight, size.Width, size.Height - imgOffsetHeight);
            }

            destination.Save(fileName, ImageFormat.Bmp);
            return true;
        }

        /// <summary>
        /// Uses the current histMaxScaleX, which DrawData may already have replaced with the
        /// MaxXCoord of an earlier translation.
        /// </summary>
        internal override void TranslateToDrawData()
        {
            Rectangle rect_Coord = this.CoordRect;
            this.endData = Translator.ToHistDrawData(this.srcHistData,
                                                           rect_Coord.Width,
                                                           this.histMaxScaleX,
                                                           rect_Coord.Height);

        }

        /// <summary>
        /// Draws the curve in histogram colours and restores the shared pen and brush colours and
        /// dash style at the end, so later drawing is not affected.
        /// </summary>
        internal override void DrawData()
        {
            if (null == this.endData)
            {
                return;
            }

            Point[] drawData = this.endData.GetData();
            // A polygon needs at least two points, so shorter data is skipped.
            if (2 > drawData.Length)
            {
                return;
            }

            // The x range now follows the translated data; through the setter, a MaxXCoord of zero
            // or less leaves the previous range in place.
            this.HistMaxScaleX = this.endData.MaxXCoord;

            // Labels go every 10 units with ticks every 5 (2 with more scale); above 100 they go
            // every 100 with ticks every 50 (20). E.g. MaxXCoord 40 gives labels 0,10,20,30 and
            // MaxXCoord 320 gives 0,100,200,300.
            int srcHistMaxScaleX = 10;
            int histMaxScaleStride = isShowMoreXScale ? 2 : 5;

            if (this.HistMaxScaleX > 100)
            {
                srcHistMaxScaleX = 100;
                histMaxScaleStride = isShowMoreXScale ? 20 : 50; ;
            }
            // Values start at 0 and stay strictly below the range, so a label is never placed at
            // the right edge; this replaces any label array set by the preset.
            List<int> tempArrX = new List<int>();
            for (int num_index = 0; num_index < this.HistMaxScaleX; num_index += srcHistMaxScaleX)
            {
                tempArrX.Add(num_index);
            }

            HistScaleArrX = tempArrX.ToArray();
            HistScaleStrideX = histMaxScaleStride;

            Color colorTemp = this.GeneralPen.Color;
            Color brushTemp = this.GeneralBrush.Color;
            this.GeneralPen.Color = this.histSideLineColor;
            this.GeneralBrush.Color = this.histFillColor;
            Rectangle rect_Coord = this.CoordRect;

            int num_max = drawData.Length;
            Point[] dataToDraw = (Point[])drawData.Clone();
            // Works on a copy so endData keeps its own points. X is shifted to the rect's left
            // edge, and Y is flipped because data heights count upward from the bottom while
            // screen Y grows downward.
            for (int num_index = 0; num_index < num_max; ++num_index)
            {
                dataToDraw[num_index].X = rect_Coord.X + dataToDraw[num_index].X;
                dataToDraw[num_index].Y = rect_Coord.Bottom - dataToDraw[num_index].Y;
            }

            // The previous smoothing mode is saved and restored after the curve, so antialiasing
            // applies only to the polygon and its outline.
            SmoothingMode smod = this.DC.SmoothingMode;
            this.DC.SmoothingMode = SmoothingMode.HighQuality;

            // With the presets, fill is used only on screen and the outline only when printing, so
            // each output shows one of the two.
            if (this.histUseFill)
            {
                this.DC.FillPolygon(this.GeneralBrush, dataToDraw);
            }

            if (this.Isprint)
            {
                for (int num_index = 0; num_index < num_max - 1; ++num_index)
                {
                    this.DC.DrawLine(this.GeneralPen, dataToDraw[num_index], dataToDraw[num_index + 1]);
                }
            }

            this.DC.SmoothingMode = smod;

            this.GeneralPen.Color = this.histSortLineColor;
            DashStyle drawStyleTemp = this.GeneralPen.DashStyle;
            this.GeneralPen.DashStyle = this.histSortLineStyle;

            // The start and end points span the full height of CoordRect at its left edge; each
            // boundary line below shifts both points by its pixel offset.
            Point startP = rect_Coord.Location;
            Point endP = new Point(rect_Coord.Left, rect_Coord.Bottom);

            // A Left or Right offset of 0 or less means that boundary line is not drawn.
            int num_left = this.endData.Left;
            if (num_left > 0)
            {
                this.DC.DrawLine(this.GeneralPen, new Point(startP.X + num_left, startP.Y), new Point(endP.X + num_left, endP.Y));
            }
            int num_right = this.endData.Right;
            if (num_right > 0)
            {
                this.DC.DrawLine(this.GeneralPen, new Point(startP.X + num_right, startP.Y), new Point(endP.X + num_right, endP.Y));
            }          

            this.GeneralPen.DashStyle = drawStyleTemp;
            this.GeneralBrush.Color = brushTemp;
            this.GeneralPen.Color = colorTemp;
        }

        /// <summary>
        /// Adds x ticks, value labels and the x unit on top of the base axes, drawn in the axis and
        /// text colours, and restores pen and brush afterwards.
        /// </summary>
        internal override void DrawLabelAndAxis()
        {
            base.DrawLabelAndAxis();
            Color colorTemp = this.GeneralPen.Color;
            Color brushTemp = this.GeneralBrush.Color;
            this.GeneralPen.Color = this.CoordAxisColor;
            Rectangle rect_Coord = this.CoordRect;

            int num_markX = 0;
            // Ticks start at one stride and include the range end; multiplying before dividing
            // keeps integer precision. E.g. range 40, stride 5, width 400 puts ticks every 50
            // pixels up to 400.
            for (int num_index = 1; num_index * this.histScaleStrideX <= this.histMaxScaleX; ++num_index)
            {
                num_markX = rect_Coord.Left + num_index * this.histScaleStrideX * rect_Coord.Width / this.histMaxScaleX;
                // Odd multiples of the stride get half-length ticks and even ones full-length, so
                // every second tick stands out; with stride 5, ticks at 10, 20, 30 and 40 are
                // long.
                if (0 != num_index % 2)
                {
                    this.DC.DrawLine(this.GeneralPen, new Point(num_markX, rect_Coord.Bottom), new Point(num_markX, rect_Coord.Bottom + (this.CoordScaleLineLen / 2)));
                }
                else
                {
                    this.DC.DrawLine(this.GeneralPen, new Point(num_markX, rect_Coord.Bottom), new Point(num_markX, rect_Coord.Bottom + (this.CoordScaleLineLen)));
                }
            }

            this.GeneralBrush.Color = this.CoordTextColor;

            if (null != this.histScaleArrX)
            {
                int num_length = this.histScaleArrX.Length;
                string str_value = string.Empty;
                for (int num_index = 0; num_index < num_length; ++num_index)
                {
                    str_value = this.histScaleArrX[num_index].ToString(CultureInfo.CurrentCulture);
                    // Same mapping as the ticks, so a label value that is a multiple of the stride
                    // sits on a tick.
                    num_markX = rect_Coord.Left + histScaleArrX[num_index] * rect_Coord.Width / this.histMaxScaleX;
                    // Every label except 0 is centred on its position; 0 stays left-aligned so it
                    // does not run past the axis start.
                    if (this.histScaleArrX[num_index] != 0)
                    {
                        num_markX = num_markX - (int)CoordinateGraphCtrl2D.GetStringSize(this.DC, this.CoordScaleFont, str_value).Width / 2;
                    }
                    this.DC.DrawString(str_value, this.CoordScaleFont, this.GeneralBrush, new PointF(num_markX, rect_Coord.Bottom + this.CoordScaleLineLen));
                }
            }

            // The unit is right-aligned to the rect's right edge, with a 2-pixel overshoot, on the
            // same row as the labels.
            if (!string.IsNullOrEmpty(this.CoordXunit))
            {
                this.DC.DrawString(this.CoordXunit, this.CoordScaleFont, this.GeneralBrush, new PointF(rect_Coord.Right - CoordinateGraphCtrl2D.GetStringSize(this.DC, this.CoordScaleFont, this.CoordXunit).Width + 2, rect_Coord.Bottom + this.CoordScaleLineLen));
            }

            this.GeneralBrush.Color = brushTemp;
            this.GeneralPen.Color = colorTemp;
        }

        /// <summary>
        /// Always re-enables rendering and turns off UsePasteImage; only with defaultSetting true
        /// does it then overwrite the appearance properties with the preset for histType.
        /// </summary>
        private void SetRenderProperty(bool defaultSetting)
        {
            this.CanRender = true;
            this.UsePasteImage = false;

            if (!defaultSetting)
            {
                return;
            }

            // Each case picks black on white for printing and white on black for screen. Its x
            // range, label array and stride apply only until DrawData replaces them from the
            // translated data.
            switch (this.histType)
            {
                case HistType.Wbc:
                    this.CoordAxisColor = Isprint ? Color.Black : Color.White;
                    this.CoordBackColor = Isprint ? Color.White : Color.Black;
                    this.CoordMargin = new Padding(4, 15, 4, 15);
                    this.CoordTextColor = Isprint ? Color.Black : Color.White;
                    this.CoordTitleColor = Isprint ? Color.Black : Color.White;
                    this.CoordTitle = "WBC";
                    this.CoordXunit = "LAS";
                    this.CoordYunit = string.Empty;
                    this.HistFillColor = Color.White;
                    this.HistMaxScaleX = 320;
                    this.HistMaxScaleY = 150;
                    // The more-scale option gives finer labels and a smaller tick stride than the
                    // default three labels every 100.
                    this.HistScaleArrX = isShowMoreXScale ? new int[] { 0, 40, 80, 120, 160, 200, 240, 280 } : new int[] { 0, 100, 200 };
                    this.HistScaleStrideX = isShowMoreXScale ? 20 : 50;
                    // The side line is black only for monochrome printing; colourful printing and
                    // screen use the histogram colour.
                    this.HistSideLineColor = Isprint && !IscolorfulPrint ? Color.Black : Color.Yellow;
                    this.HistSortLineColor = Isprint ? Color.Black : Color.White;
                    this.HistSortLineStyle = DashStyle.Dash;
                    this.HistUseFill = !Isprint;
                    break;

                case HistType.Rbc:
                    this.CoordAxisColor = Isprint ? Color.Black : Color.White;
                    this.CoordBackColor = Isprint ? Color.White : Color.Black;
                    this.CoordMargin = new Padding(4, 15, 4, 15);
                    this.CoordTextColor = Isprint ? Color.Black : Color.White;
                    this.CoordTitleColor = Isprint ? Color.Black : Color.White;
                    this.CoordTitle = "RBC";
                    this.CoordXunit = "fL";
                    this.CoordYunit = string.Empty;
                    this.HistFillColor = Color.Red;
                    this.HistMaxScaleX = 320;
                    this.HistMaxScaleY = 150;
                    this.HistScaleArrX = isShowMoreXScale ? new int[] { 0, 40, 80, 120, 160, 200, 240, 280 } : new int[] { 0, 100, 200 };
                    this.HistScaleStrideX = isShowMoreXScale ? 20 : 50;
                    this.HistSideLineColor = Isprint && !IscolorfulPrint ? Color.Black : Color.Red;
                    this.HistSortLineColor = Isprint ? Color.Black : Color.White;
                    this.HistSortLineStyle = DashStyle.Dash;
                    this.HistUseFill = !Isprint;
                    break;

                case HistType.Plt:
                    this.CoordAxisColor = Isprint ? Color.Black : Color.White;
                    this.CoordBackColor = Isprint ? Color.White : Color.Black;
                    this.CoordMargin = new Padding(4, 15, 4, 15);
                    this.CoordTextColor = Isprint ? Color.Black : Color.White;
                    this.CoordTitleColor = Isprint ? Color.Black : Color.White;
                    this.CoordTitle = "PLT";
                    this.CoordXunit = "fL";
                    this.CoordYunit = string.Empty;
                    this.HistFillColor = Color.FromArgb(0, 255, 0);
                    this.HistMaxScaleX = 40;
                    this.HistMaxScaleY = 150;
                    this.HistScaleArrX = isShowMoreXScale ? new int[] { 0, 4, 8, 12, 16, 20, 24, 28, 32, 36 } : new int[] { 0, 10, 20, 30 };
                    this.HistScaleStrideX = isShowMoreXScale ? 2 : 5;
                    this.HistSideLineColor = Isprint && !IscolorfulPrint ? Color.Black : Color.FromArgb(0, 255, 0);
                    this.HistSortLineColor = Isprint ? Color.Black : Color.White;
                    this.HistSortLineStyle = DashStyle.Dash;
                    this.HistUseFill = !Isprint;
                    break;

                // Any other type leaves every appearance property as it was.
                default:
                    break;
            }
        }
    }
}
