/*
 * Represents one marker on a consistency chart row: it turns a deviation and an offset into a
 * normalised ratio, classifies it, and from that derives a screen position, colour and shape.
 * ReCalculatePoint does all of this from the legend and scroll offsets and must run before
 * DrawPoint, which only centres a 10-pixel square on the stored position and hands it to
 * ConsistencyHelper. The position uses layout values from ConsistencyRow and ConsistencyColumn,
 * and the vertical offset scales the ratio value meant for drawing. Results outside the normal
 * band are drawn red, and missing data shows as a cross or as no marker.
 */
using System;
using System.Drawing;
using Quavito.Hematology.Utility;


namespace Quavito.Hematology.CustomControls
{
    public class ConsistencyPoint
    {
        /// <summary>
        /// Ratio used for points without draw data; with the vertical scale below it places them
        /// about 9.2 pixels above the target line.
        /// </summary>
        const float VitualPointValue = 0.1f;

        // 这里定义的点大小，即在图上为直径为10个像素的小球，必须为定义中心点坐标的计算
        public const int PointSize = 10;

        const string CrossMark = "X";

        /// <summary>
        /// Stays null until the first ReCalculatePoint, so the property returns null before then.
        /// </summary>
        NormalizedResultPair normalizedParamResult = null;

        int ownerRowIndex = -1;
        int ownerColounIndex = -1;
        string ownerLineIdentifier = string.Empty;
        ConsistencyPointDrawData consistencyPointDrawData = new ConsistencyPointDrawData();

        /// <summary>
        /// Until ReCalculatePoint runs, the point sits at the origin and is black.
        /// </summary>
        PointF pointPosition = new Point(0, 0);
        Color pointColor = Color.Black;
        ConsistencyPointStyle pointStyle;

        public ConsistencyPoint(string srcRelateInstrumentSerialNo, int srcOwnerRowIndex, int srcOwnerColumnIndex,
            ConsistencyPointDrawData srcConsistencyPointDrawData)
        {
            this.ownerLineIdentifier = srcRelateInstrumentSerialNo;
            this.ownerRowIndex = srcOwnerRowIndex;
            this.ownerColounIndex = srcOwnerColumnIndex;
            // Draw data may be null; such a point is classed as virtual, so it gets no marker but
            // is still joined into the line.
            this.consistencyPointDrawData = srcConsistencyPointDrawData;

            this.pointPosition = new PointF();
        }

        public int OwnerColounIndex
        {
            get { return ownerColounIndex; }
        }

        public PointF PointPosition
        {
            get { return pointPosition; }
        }

        public NormalizedResultPair NormalizedParamResult
        {
            get { return normalizedParamResult; }
        }

        public ConsistencyPointDrawData ConsistencyPointDrawData
        {
            get { return consistencyPointDrawData; }
        }

        public string OwnerRelateInstrumentSerialNo
        {
            get { return ownerLineIdentifier; }
        }

        public void ReCalculatePoint(ConsistencyLegendData legend, int scrollValueH, int scrollValueV)
        {
            if (legend == null)
            {
                legend = new ConsistencyLegendData(string.Empty, string.Empty, ConsistencyLineColor.Green, ConsistencyPointStyle.Circle);
            }

            ConsistencyResultDrawType consistencyResultType;
            // Position is computed first because the same call yields the result type that chooses
            // colour and style.
            this.pointPosition = this.CalculateCurrentPoint(ownerRowIndex, scrollValueV, ownerColounIndex, scrollValueH, out consistencyResultType);

            this.pointColor = this.CorrectPointColor(ConsistencyHelper.GetColor(legend.LineColor), consistencyResultType);
            this.pointStyle = this.CorrectPointStyle(legend.PointStyle, consistencyResultType);
        }

        public void DrawPoint(Graphics graphics, SolidBrush brush, RectangleF curveDrawRect)
        {
            // PointSize / 2 is integer division giving 5, so the 10×10 square is centred on the
            // position.
            RectangleF pointRect = new RectangleF(pointPosition.X - PointSize / 2, pointPosition.Y - PointSize / 2,
                PointSize, PointSize);

            ConsistencyHelper.DrawPoint(graphics, pointStyle, pointColor, pointRect);
        }

        private NormalizedResultPair CalculateNormalizationConsistencyDeviation(out ConsistencyResultDrawType consistencyResultDrawType)
        {
            // Cases are checked in order: no draw data, then a missing value, then a near-zero
            // offset, then the ratio bands.
            if (consistencyPointDrawData == null)
            {
                consistencyResultDrawType = ConsistencyResultDrawType.VitualPoint;
                return new NormalizedResultPair(VitualPointValue, VitualPointValue);
            }

            if (!consistencyPointDrawData.Deviation.HasValue || !consistencyPointDrawData.OffsetValue.HasValue)
            {
                consistencyResultDrawType = ConsistencyResultDrawType.NotNumber;
                return new NormalizedResultPair(null, 1.2f);
            }

            const double tolerance = 0.000001;
            // An offset within 1e-6 of zero is treated as no number instead of being divided by,
            // and the cross is placed at the +1.2 limit.
            if (FloatCompare.Equals(consistencyPointDrawData.OffsetValue.Value, 0, tolerance))
            {
                consistencyResultDrawType = ConsistencyResultDrawType.NotNumber;
                return new NormalizedResultPair(null, 1.2f);
            }

            // Example: deviation 3 with offset 2 gives 1.5, which is at or above 1.2, so it is out
            // of max limit and held at 1.2; deviation -1.1 with offset 1 gives -1.1, which falls
            // in the 1.0 to 1.2 band.
            float deviationNormalized = (float)consistencyPointDrawData.Deviation.Value / (float)consistencyPointDrawData.OffsetValue;

            if (deviationNormalized >= 1.2f)
            {
                consistencyResultDrawType = ConsistencyResultDrawType.OutOfMaxLimit;
                return new NormalizedResultPair(deviationNormalized, 1.2f);
            }

            if (deviationNormalized <= (-1.2f))
            {
                consistencyResultDrawType = ConsistencyResultDrawType.OutOfMaxLimit;
                return new NormalizedResultPair(deviationNormalized, -1.2f);
            }

            // Magnitudes from 1.0 up to but not including 1.2 are flagged yet drawn at their true
            // value; anything below 1.0 is OK.
            if (Math.Abs(deviationNormalized) >= 1.0f
                && Math.Abs(deviationNormalized) < 1.2f)
            {
                consistencyResultDrawType = ConsistencyResultDrawType.OutOfLimitButMax;
                return new NormalizedResultPair(deviationNormalized, deviationNormalized);
            }

            consistencyResultDrawType = ConsistencyResultDrawType.OK;
            return new NormalizedResultPair(deviationNormalized, deviationNormalized);
        }

        private PointF CalculateCurrentPoint(int currentRowIndex, int scrollValueV, int currentColumnIndex, int scrollValueH, out ConsistencyResultDrawType consistencyResultType)
        {
            Point curveLineRowStartPoint = ConsistencyRow.CalculateCurrentRowStartPoint(currentRowIndex, scrollValueV);
            Point curveLineColumnStartPoint = ConsistencyColumn.CalculateCurrentColumnStartPoint(currentColumnIndex, scrollValueH);

            normalizedParamResult = CalculateNormalizationConsistencyDeviation(out consistencyResultType);

            // The scale turns the draw ratio into pixels: 1.2 gives 110 and 0 gives 0. A positive
            // ratio moves the point up, because the offset is subtracted from the distance down to
            // the target line.
            float pointYOffset = 91.666664f * normalizedParamResult.DrawPointNormalizedVal;

            // The marker sits 25 pixels to the right of the column's start point.
            float pointX = curveLineColumnStartPoint.X + 25;
            float pointY = curveLineRowStartPoint.Y + ConsistencyRow.Border2MaxLimitHeight + (ConsistencyRow.MaxLimit2TargetHeight - pointYOffset);

            return new PointF(pointX, pointY);
        }

        private Color CorrectPointColor(Color color, ConsistencyResultDrawType consistencyResultDrawType)
        {
            // Every result other than OK is red, including virtual and not-a-number ones; virtual
            // points still paint no marker.
            if (consistencyResultDrawType != ConsistencyResultDrawType.OK)
            {
                return Color.Red;
            }

            return color;
        }

        private ConsistencyPointStyle CorrectPointStyle(ConsistencyPointStyle pointStyle, ConsistencyResultDrawType consistencyResultDrawType)
        {
            // Missing or undividable data gets a cross, virtual points get the style
            // ConsistencyHelper paints as nothing, and all others keep the legend's shape.
            if (consistencyResultDrawType == ConsistencyResultDrawType.NotNumber)
            {
                return ConsistencyPointStyle.Cross;
            }

            if (consistencyResultDrawType == ConsistencyResultDrawType.VitualPoint)
            {
                return ConsistencyPointStyle.Vitual;
            }

            return pointStyle;
        }

        /// <summary>
        /// Square of side length centred on center.
        /// </summary>
        private RectangleF CreatePointRectangle(PointF center, float length)
        {
            return new RectangleF(center.X - length / 2, center.Y - length / 2, length, length);
        }

        /// <summary>
        /// Same geometry as the helper's triangle: equilateral, centroid on center, apex up.
        /// </summary>
        private PointF[] CreateTrianglePoints(PointF center, float length)
        {
            PointF[] points = new PointF[3];
            float deltaY1 = (float)(length * Math.Tan((Math.PI / 6)) / 2);
            float deltaY2 = (float)(length / Math.Cos((Math.PI / 6)) / 2);
            points[0] = new PointF(center.X - length / 2, center.Y + deltaY1);
            points[1] = new PointF(center.X, center.Y - deltaY2);
            points[2] = new PointF(center.X + length / 2, center.Y + deltaY1);

            return points;
        }

        /// <summary>
        /// Same geometry as the helper's diamond: length wide and length·tan60° tall.
        /// </summary>
        private PointF[] CreateDiamondPoints(PointF center, float length)
        {
            PointF[] points = new PointF[4];
            float delta = (float)(length * Math.Tan((Math.PI / 3)) / 2);
            points[0] = new PointF(center.X - length / 2, center.Y);
            points[1] = new PointF(center.X, center.Y - delta);
            points[2] = new PointF(center.X + length / 2, center.Y);
            points[3] = new PointF(center.X, center.Y + delta);

            return points;
        }
    //end of Class
    }
//end of namespace
}
