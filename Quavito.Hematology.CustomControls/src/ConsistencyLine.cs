/*
 * Holds the chart points of one instrument on one grid row and draws them as a connected line.
 * FilterTheSampleLineDrawPointData keeps the data for one parameter and this instrument's serial
 * number, and the rebuild then keeps only entries on the owning row, replacing every earlier
 * point. DrawConsistencyLine looks up the instrument's legend, recomputes each point's position,
 * colour and style from the scroll offsets, strokes the joining segments and then paints the
 * markers over them. GetClickPoint reads the same list to find points by column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.CustomControls
{
    public class ConsistencyLine
    {
        const int SolidLineWidth = 2;
        const int DashLineWidth = 1;

        /// <summary>
        /// Row and serial are fixed at construction; only data matching both becomes a point.
        /// </summary>
        int ownerRowIndex = -1;
        string relateInstrumentSerialNo = string.Empty;

        List<ConsistencyPoint> consistencyPoints = new List<ConsistencyPoint>();

        public ConsistencyLine(string srcRelateInstrumentSerialNo, int srcOwnerRowIndex)
        {
            relateInstrumentSerialNo = srcRelateInstrumentSerialNo;
            ownerRowIndex = srcOwnerRowIndex;

            this.consistencyPoints.Clear();
        }

        public List<ConsistencyPoint> GetClickPoint(int columnIndex)
        {
            // Returns every point in that column, possibly several or none; their positions are
            // those computed by the last draw.
            return this.consistencyPoints.Where(p => p.OwnerColounIndex == columnIndex).ToList();
        }

        public void FilterTheSampleLineDrawPointData(string paramName, List<ConsistencyDrawNeededData> consistencyDrawNeededData)
        {
            if (consistencyDrawNeededData == null)
            {
                throw new ArgumentNullException("consistencyDrawNeededData");
            }

            // Matching is exact string equality on both the parameter name and the serial number.
            List<ConsistencyDrawNeededData> curveShowDatas = consistencyDrawNeededData
                .Where(d => d.ParamName == paramName && d.InstrumentSerialNo == relateInstrumentSerialNo).ToList();

            this.RrfreshConsistencyPoint(curveShowDatas);
        }

        public void DrawConsistencyLine(Graphics graphics, SolidBrush brush, Pen pen,
            List<ConsistencyLegendData> consistencyDrawLegend, int scrollValueH, int scrollValueV, RectangleF curveDrawRect)
        {
            // The legend list must not be null; a serial with no legend entry falls back to a
            // green circle.
            ConsistencyLegendData legendData = consistencyDrawLegend.Find(l => l.SerialNo == relateInstrumentSerialNo);

            //没有找到则显示默认单机数据
            if (legendData == null)
            {
                legendData = new ConsistencyLegendData(string.Empty, string.Empty, ConsistencyLineColor.Green, ConsistencyPointStyle.Circle);
            }

            // Positions must be recomputed before the line is stroked, because the segments read
            // PointPosition from each point.
            consistencyPoints.ForEach(p => p.ReCalculatePoint(legendData, scrollValueH, scrollValueV));

            DrawConsistencyLine(graphics, pen, ConsistencyHelper.GetColor(legendData.LineColor), curveDrawRect);

            // Markers are painted last so they sit on top of the line.
            consistencyPoints.ForEach(p => p.DrawPoint(graphics, brush, curveDrawRect));
        }

        private List<ConsistencyPoint> GetOrderLinkPoint()
        {
            // Points with no draw data (virtual points) are always kept; the others join the line
            // only when flagged as link points. Sorting by column makes the line run left to right
            // whatever the input order.
            List<ConsistencyPoint> linkPoints = this.consistencyPoints
                .Where(p => p.ConsistencyPointDrawData == null || p.ConsistencyPointDrawData.IsLinkPoint).ToList();

            return linkPoints.OrderBy(link => link.OwnerColounIndex).ToList();
        }

        private void DrawConsistencyLine(Graphics graphics, Pen pen, Color color, RectangleF curveDrawRect)
        {
            using (new ObjectAccessScope<GraphicsContainer>(graphics.BeginContainer(), (c) => graphics.EndContainer(c)))
            {
                try
                {
                    graphics.SmoothingMode = SmoothingMode.HighQuality;

                    // The caller's pen is changed in place; after return its colour, dash style
                    // and width stay as last set here.
                    pen.Color = color;

                    List<ConsistencyPoint> linkPoints = GetOrderLinkPoint();
                    // With fewer than two link points there is nothing to join, so no line is
                    // drawn; the early return still ends the container.
                    if (linkPoints == null || linkPoints.Count < 2)
                    {
                        return;
                    }

                    ConsistencyPoint fromPoint = linkPoints[0];
                    ConsistencyPoint toPoint = fromPoint;

                    foreach (var point in linkPoints)
                    {
                        toPoint = point;

                        // A segment is solid and 2 wide only when both ends carry draw data; any
                        // end that is a virtual point makes it dashed and 1 wide. Example: columns
                        // 1, 2 (virtual) and 3 give two dashed segments.
                        pen.DashStyle = (toPoint.ConsistencyPointDrawData != null && fromPoint.ConsistencyPointDrawData != null)
                            ? DashStyle.Solid : DashStyle.Dash;

                        pen.Width = (DashStyle.Dash == pen.DashStyle) ? DashLineWidth : SolidLineWidth;

                        graphics.DrawLine(pen, fromPoint.PointPosition, toPoint.PointPosition);

                        fromPoint = toPoint;
                    }
                }
                catch (Exception excp)
                {
                    ExceptionLogger.RecordInfo(excp);
                    if (excp.IsCritialException())
                    {
                        throw;
                    }
                }
            }
        }

        private void RrfreshConsistencyPoint(List<ConsistencyDrawNeededData> currentNeededDrawDatas)
        {
            if (currentNeededDrawDatas == null)
            {
                throw new ArgumentNullException("currentNeededDrawDatas");
            }

            // Earlier points are discarded on every refresh, so the list never mixes data from two
            // calls.
            this.consistencyPoints.Clear();
            foreach (var data in currentNeededDrawDatas)
            {
                if (data.CurrentRowIndex == ownerRowIndex)
                {
                    this.consistencyPoints.Add(new ConsistencyPoint(this.relateInstrumentSerialNo, data.CurrentRowIndex, data.CurrentColumnIndex, data.PointDrawData));
                }
            }
        }
    //end of class
    }
//end of namespace
}
