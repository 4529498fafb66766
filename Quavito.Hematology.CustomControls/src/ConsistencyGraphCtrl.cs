/*
 * Draws a scrollable grid in which each row is one parameter and each column is one sample, and
 * within each row a polyline per instrument serial number. RefreshGraphCtrlSummaryDrawData
 * rebuilds the row, column and legend lists and then calls Render. On every paint,
 * ConsistencyResultNeeded is raised with the visible row and column keys and the control's
 * consistencyDrawNeededData list. DrawImage then paints the columns, the rows and the lines from
 * that list, using the rectangles set by SplitCanvas and the scroll offsets set by SetScrollBar. A
 * mouse click selects a column and may show a tooltip for the point under the cursor.
 * GetLegendImage renders the legend entries to a separate bitmap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// Lets the control appear in the Windows Forms designer toolbox and be visible at design time.
    /// </summary>
    [ToolboxItem(true)]
    [DesignTimeVisible(true)]
    public class ConsistencyGraphCtrl : TrendCtrlBase
    {
        #region The fields and properties

        /// <summary>
        /// Passed as the last argument to tips.ShowTips whenever a click tooltip is shown.
        /// </summary>
        private const int TipsShowTimes = 5000;
        /// <summary>
        /// Shown in the tooltip wherever a value is missing or the out-of-control range does not
        /// apply.
        /// </summary>
        private const string ExceptionValue = "N/A";
        /// <summary>
        /// Left edge of the first date column; the left menu spans from LeftsideW to this value, so
        /// it is 65 pixels wide.
        /// </summary>
        public const int ConsistencyGraphCtrlFixLeftWidth = 68;
        /// <summary>
        /// Margin on the left of the scroll bars and menus; it appears in every width and hit-test
        /// calculation along with RightsideW.
        /// </summary>
        public const int LeftsideW = 3;
        public const int RightsideW = 3;

        /// <summary>
        /// Static, so every instance shares the font and setting CtrlFont on one control changes it
        /// for all of them.
        /// </summary>
        private static Font ctrlFont = new Font("Arial", 9.75F);
        /// <summary>
        /// One tooltip helper is shared by all instances of the control.
        /// </summary>
        private static MRMsgTipsHelp tips = new MRMsgTipsHelp();

        /// <summary>
        /// Maps each point style to its attribute; its keys are one of the two inputs to the legend
        /// pair ordering.
        /// </summary>
        public static Dictionary<ConsistencyPointStyle, PointStyleAttribute> PointStyleMap = ReflectionHelper.ReadStaticAttributes<ConsistencyPointStyle, PointStyleAttribute>(typeof(ConsistencyPointStyle));
        public static Dictionary<ConsistencyLineColor, LineColorAttribute> LineStyleMap = ReflectionHelper.ReadStaticAttributes<ConsistencyLineColor, LineColorAttribute>(typeof(ConsistencyLineColor));
        /// <summary>
        /// C# runs static field initializers in textual order, and this one reads PointStyleMap and
        /// LineStyleMap, so it must stay below both of them or it will find them null.
        /// </summary>
        private static List<Pair<ConsistencyLineColor, ConsistencyPointStyle>> LineColorPointStylePairLengend = CreateOrderLineColorPointStylePairLegend();

        /// <summary>
        /// The event fires when need the consistency data.
        /// </summary>
        public event EventHandler<ConsistencyResultNeededEventArgs> ConsistencyResultNeeded;

        /// <summary>
        /// Get or set the ctrl's font.
        /// </summary>
        public Font CtrlFont
        {
            // Reads and writes the static field, not per-instance state.
            get { return ctrlFont; }
            set { ctrlFont = value; }
        }

        /// <summary>
        /// Get or set the string resource of paramName.
        /// </summary>
        public string ParamNameResStr { private get; set; }

        /// <summary>
        /// Get or set the string resource of analyze info.
        /// </summary>
        public string AnalyzeInfoResStr { private get; set; }

        /// <summary>
        /// Get or set the string resource of out of control.
        /// </summary>
        public string OutOfControlResStr { private get; set; }

        /// <summary>
        /// Get or set the string resource of target value.
        /// </summary>
        public string TargetValueResStr { private get; set; }

        /// <summary>
        /// Get or set the string resource of analysis value.
        /// </summary>
        public string AnalysisValueResStr { private get; set; }

        /// <summary>
        /// Get or set the string resource of limit value.
        /// </summary>
        public string LimitValueResStr { private get; set; }

        #endregion

        /// <summary>
        /// The consitency row object collection.
        /// </summary>
        private List<ConsistencyRow> consistencyRows = new List<ConsistencyRow>();

        /// <summary>
        /// The consistency column object collection.
        /// </summary>
        private List<ConsistencyColumn> consistencyColumns = new List<ConsistencyColumn>();

        /// <summary>
        /// Cleared and handed to ConsistencyResultNeeded on each paint; DrawLine reads it when the
        /// lines are drawn.
        /// </summary>
        private List<ConsistencyDrawNeededData> consistencyDrawNeededData = new List<ConsistencyDrawNeededData>();

        /// <summary>
        /// Holds one entry per distinct instrument serial number, each with its assigned colour and
        /// point style; DrawLine passes it to the rows.
        /// </summary>
        private List<ConsistencyLegendData> legends = new List<ConsistencyLegendData>();

        #region The private area member initilization

        /// <summary>
        /// Header strip across the top that holds the column labels; set by SplitCanvas.
        /// </summary>
        private Rectangle topMenuRect = new Rectangle();
        /// <summary>
        /// Strip on the left that holds the row labels; set by SplitCanvas.
        /// </summary>
        private Rectangle leftMenuRect = new Rectangle();
        /// <summary>
        /// Plot area to the right of the left menu and below the header; also bounds the
        /// AdjustHScrollBarValue check.
        /// </summary>
        private Rectangle curveRect = new Rectangle();

        #endregion

        /// <summary>
        /// The default constructor.
        /// </summary>
        public ConsistencyGraphCtrl()
        {
            // No setup is done here; the lists start empty and fill only through
            // RefreshGraphCtrlSummaryDrawData.
            ;
        }

        /// <summary>
        /// Create ConsistencyRow according to the originalData.
        /// </summary>
        /// <param name="consistencyRowDrawData">The original Data.</param>
        private void CreateConsistencyRow(List<ConsistencyRowDrawData> consistencyRowDrawData)
        {
            // clear the io rows before draw consistency graph.
            consistencyRows.Clear();
            // Each row's index is its position in the input list; CalculateRowIndex and the
            // visibility checks depend on that.
            for (int i = 0; i < consistencyRowDrawData.Count; i++)
            {
                consistencyRows.Add(new ConsistencyRow(i, consistencyRowDrawData[i]));
            }
        }

        /// <summary>
        /// Create ConsistencyColumn according to the originalData.
        /// </summary>
        /// <param name="consistencyColumnDrawData">The original Data.</param>
        /// <param name="rowCount">The count of row.</param>
        private void CreateConsistencyColumn(List<ConsistencyColumnDrawData> consistencyColumnDrawData, int rowCount)
        {
            // Each column spans the header plus every row. For example, with 3 rows the height is
            // OneDateDrawRectHeight + 3 * OneParamDrawRectHeight.
            int topMenuHeight = ConsistencyColumn.OneDateDrawRectHeight + rowCount * ConsistencyRow.OneParamDrawRectHeight;

            // clear the line columns before draw consistency graph.
            consistencyColumns.Clear();
            for (int i = 0; i < consistencyColumnDrawData.Count; i++)
            {
                // Columns sit side by side starting at the fixed left width. For example, column 2
                // starts at 68 + 2 * OneDateDrawRectWidth before any scrolling.
                int topMenuLeftPoint = ConsistencyGraphCtrlFixLeftWidth + i * ConsistencyColumn.OneDateDrawRectWidth;
                consistencyColumns.Add(new ConsistencyColumn(this, i, false, consistencyColumnDrawData[i], new Rectangle(topMenuLeftPoint, 0, ConsistencyColumn.OneDateDrawRectWidth, topMenuHeight)));
            }
        }

        /// <summary>
        /// Create the ordered pair list depending on the LineColorPointStylePairLengend.
        /// </summary>
        /// <returns>The pair list.</returns>
        private static List<Pair<ConsistencyLineColor, ConsistencyPointStyle>> CreateOrderLineColorPointStylePairLegend()
        {
            // Builds a matrix with one list per line colour, holding that colour paired with every
            // point style.
            ConsistencyPointStyle[] pointStyleArr = PointStyleMap.Keys.ToArray();
            ConsistencyLineColor[] lineColorArr = LineStyleMap.Keys.ToArray();
            List<List<Pair<ConsistencyLineColor, ConsistencyPointStyle>>> preResult = new List<List<Pair<ConsistencyLineColor, ConsistencyPointStyle>>>();
            for (int i = 0; i < lineColorArr.Length; i++)
            {
                List<Pair<ConsistencyLineColor, ConsistencyPointStyle>> line = new List<Pair<ConsistencyLineColor, ConsistencyPointStyle>>();
                for (int j = 0; j < pointStyleArr.Length; j++)
                {
                    line.Add(new Pair<ConsistencyLineColor, ConsistencyPointStyle>(lineColorArr[i], pointStyleArr[j]));
                }
                preResult.Add(line);
            }

            // With no line colours there are no pairs, so an empty list is returned.
            if (preResult.Count == 0)
            {
                return new List<Pair<ConsistencyLineColor, ConsistencyPointStyle>>();
            }

            List<Pair<ConsistencyLineColor, ConsistencyPointStyle>> result = new List<Pair<ConsistencyLineColor, ConsistencyPointStyle>>();
            List<Pair<ConsistencyLineColor, ConsistencyPointStyle>> resultline = new List<Pair<ConsistencyLineColor, ConsistencyPointStyle>>();
            int start = 0;
            Pair<ConsistencyLineColor, ConsistencyPointStyle> find = null;
            // Interleaves the matrix so that consecutive entries change colour. Step j visits
            // colour row j % colourCount and scans styles from the running start index for the
            // first unused pair. Each row is visited exactly styleCount times, so a free pair
            // always exists and every combination appears once. For example, with colours A,B and
            // styles p,q the result is (A,p),(B,q),(A,q),(B,p).
            for (int j = 0; j < pointStyleArr.Length * lineColorArr.Length; j++)
            {
                resultline = preResult[j % preResult.Count];

                for (int i = start; ; i++)
                {
                    // The modulo wraps the scan back to the first style once start passes the end
                    // of the row.
                    find = resultline[i % pointStyleArr.Length];

                    if (!result.Contains(find))
                    {
                        // The next search resumes just after this pick, so styles rotate instead
                        // of restarting at the first style each time.
                        start = i + 1;
                        break;
                    }
                }

                result.Add(find);
            }

            return result;
        }

        /// <summary>
        /// Create consistency legend in order depending on the input output.
        /// Actually, it's the map relationship between ConsistencyLegendData and ConsistencyRowDrawData.
        /// </summary>
        /// <param name="consistencyRowDrawData">The consistency row original data.</param>
        private void CreateConsistencyLegend(List<ConsistencyRowDrawData> consistencyRowDrawData)
        {
            // Rebuilt from scratch so that legends match only the current rows.
            legends.Clear();
            for (int i = 0; i < consistencyRowDrawData.Count; i++)
            {
                List<Pair<string, string>> serialNoPairs = consistencyRowDrawData[i].InstrumentSerialNoPairs;
                for (int j = 0; j < serialNoPairs.Count; j++)
                {
                    // If there is no same serial No, add it.
                    if (legends.Find(l => l.SerialNo == serialNoPairs[j].First) == null)
                    {
                        // The k-th distinct serial number takes pair k % pairCount. For example,
                        // with 4 pairs the fifth instrument reuses the first pair.
                        Pair<ConsistencyLineColor, ConsistencyPointStyle> lineColorPointStyleNewPair = LineColorPointStylePairLengend[legends.Count % LineColorPointStylePairLengend.Count];
                        // The pair's First value is the serial number and its Second value is the
                        // display name.
                        legends.Add(new ConsistencyLegendData(serialNoPairs[j].First, serialNoPairs[j].Second, lineColorPointStyleNewPair.First, lineColorPointStyleNewPair.Second));
                    }
                }
            }
        }

        /// <summary>
        /// Draws the x coordinate.
        /// </summary>
        /// <remarks>
        /// Draw the x coordinates on the top menu of the control.
        /// </remarks>
        private void DrawColumn()
        {
            for (int i = 0; i < consistencyColumns.Count; i++)
            {
                // Visible width excludes the parameter strip and both margins; columns scrolled
                // fully outside it are skipped.
                if (ConsistencyColumn.CheckColumnIsOutOfVisible(i, Width - ConsistencyRow.OneParamDrawRectWidth - LeftsideW - RightsideW, ScrollH.Value))
                {
                    continue;
                }

                // Column painting receives both the header and the plot rectangles plus the
                // horizontal offset.
                consistencyColumns[i].Paint(DC, GeneralBrush, GeneralPen, ctrlFont, topMenuRect, curveRect, ScrollH.Value);
            }
        }

        /// <summary>
        /// Draws the y coordinate
        /// </summary>
        /// <remarks>
        /// In this method, will specifies the current row of param name,
        /// the master instrument type label and the Y-axis scale.
        /// </remarks>
        private List<ConsistencyRow> DrawRow()
        {
            for (int i = 0; i < consistencyRows.Count; i++)
            {
                // Visible height is the control height minus the date header; rows scrolled out of
                // view are skipped.
                if (ConsistencyRow.CheckRowIsOutOfVisible(i, Height - ConsistencyColumn.OneDateDrawRectHeight, ScrollV.Value))
                {
                    continue;
                }

                consistencyRows[i].Paint(DC, GeneralBrush, GeneralPen, ctrlFont, leftMenuRect, curveRect, ScrollV.Value);
            }

            // Returns the whole list, not only the painted rows; DrawLine repeats the same
            // visibility test.
            return consistencyRows;
        }

        /// <summary>
        /// Set the associated column in IsSelected state.
        /// </summary>
        /// <param name="clickPoint">
        /// The click position of mouse.
        /// </param>
        private void SetSelectedColumn(Point clickPoint)
        {
            // Exactly one column ends up selected when the index is in range; a click outside
            // every column deselects them all.
            int currentColumnIndex = CalculateColumnIndex(clickPoint);

            // Deselect all other columns.
            foreach (ConsistencyColumn column in consistencyColumns)
            {
                if (column.ColumnIndex == currentColumnIndex)
                {
                    column.IsSelected = true;
                }
                else
                {
                    column.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Draws the curve.
        /// </summary>
        /// <param name="ConsistencyRows">The rows which need to draw lines.</param>
        /// <param name="consistencyDrawNeededData">The consistency data which need show in the control.</param>
        private void DrawLine(List<ConsistencyRow> consistencyRows, List<ConsistencyDrawNeededData> consistencyDrawNeededData)
        {
            for (int i = 0; i < consistencyRows.Count; i++)
            {
                // Uses the same vertical visibility test as DrawRow, so lines are drawn only for
                // rows whose labels were painted.
                if (ConsistencyRow.CheckRowIsOutOfVisible(i, Height - ConsistencyColumn.OneDateDrawRectHeight, ScrollV.Value))
                {
                    continue;
                }

                // The rows draw the lines from the supplied draw data and look up each serial
                // number's colour and style in legends.
                consistencyRows[i].Paint(
                        DC,
                        GeneralBrush,
                        GeneralPen,
                        consistencyDrawNeededData,
                        curveRect,
                        ScrollH.Value,
                        ScrollV.Value,
                        legends);
            }
        }

        /// <summary>
        /// Gets the column index based on the click position of mouse.
        /// </summary>
        /// <param name="clickPoint">
        /// The x coordinates of clicked point.
        /// </param>
        /// <returns>
        /// the column index.
        /// </returns>
        private int CalculateColumnIndex(Point clickPoint)
        {
            // Removes the parameter strip and left margin, adds the horizontal scroll offset, then
            // divides by the column width. C# integer division truncates toward zero, so an offset
            // between minus one column width and zero also yields column 0.
            return (clickPoint.X - ConsistencyRow.OneParamDrawRectWidth - LeftsideW + ScrollH.Value) / ConsistencyColumn.OneDateDrawRectWidth;
        }

        /// <summary>
        /// Gets the row index based on the click position of mouse.
        /// </summary>
        /// <param name="clickPoint">
        /// The y coordinates of clicked point.
        /// </param>
        /// <returns>
        /// The row index.
        /// </returns>
        private int CalculateRowIndex(Point clickPoint)
        {
            // Removes the date header, adds the vertical scroll offset, then divides by the row
            // height; the same truncation toward zero applies.
            return (clickPoint.Y - ConsistencyColumn.OneDateDrawRectHeight + ScrollV.Value) / ConsistencyRow.OneParamDrawRectHeight;
        }

        /// <summary>
        /// Get the tips string.
        /// </summary>
        /// <param name="clickPoint">
        /// The click point of mouse.
        /// </param>
        /// <returns>
        /// The string information.
        /// </returns>
        private string GetTipsString(Point clickPoint)
        {
            int currentColumnIndex = CalculateColumnIndex(clickPoint);
            int currentRowIndex = CalculateRowIndex(clickPoint);
            // Row indices are unique positions, so an index outside the list matches nothing and
            // yields an empty tooltip.
            List<ConsistencyRow> tipsRow = consistencyRows.Where(r => r.RowIndex == currentRowIndex).ToList();
            if (tipsRow.Count != 1)
            {
                return string.Empty;
            }

            List<ConsistencyPoint> clickConsistencyPoints = new List<ConsistencyPoint>();
            foreach (ConsistencyRow row in tipsRow)
            {
                // Collects every point that any line in the row has at the clicked column.
                clickConsistencyPoints.AddRange(row.ConsistencyLines.SelectMany(l => l.GetClickPoint(currentColumnIndex)));
            }

            StringBuilder builder = new StringBuilder();
            foreach (ConsistencyPoint ConsistencyPoint in clickConsistencyPoints)
            {
                // Builds a 10-pixel box centred on the point and inflates it by 2 on each side.
                // For a point at (100,50) this covers x 93 to 106 and y 43 to 56, because
                // Rectangle.Contains excludes the right and bottom edges.
                int rectLeft = (int)ConsistencyPoint.PointPosition.X - 5;
                int rectTop = (int)ConsistencyPoint.PointPosition.Y - 5;
                const int Size = 10;
                Rectangle tipsRect = new Rectangle(rectLeft, rectTop, Size, Size);
                tipsRect.Inflate(2, 2);
                // Points without draw data produce no text even when the click hits them.
                if (tipsRect.Contains(clickPoint.X, clickPoint.Y) && ConsistencyPoint.ConsistencyPointDrawData != null)
                {
                    // First tooltip line: parameter display name and the normalised result.
                    builder.Append(ParamNameResStr);
                    builder.Append(tipsRow[0].RowDrawData.ParamNamePair.ParamShowName).Append(",  ");
                    builder.Append(NormalizedParamResultToStr(ConsistencyPoint.NormalizedParamResult)).Append(Environment.NewLine);

                    // Second line: instrument name, analysis date and tester.
                    builder.Append(AnalyzeInfoResStr);
                    builder.Append(GetInstrumentName(tipsRow[0], ConsistencyPoint.OwnerRelateInstrumentSerialNo)).Append(",  ");
                    builder.Append(ConsistencyColumn.GetDate(ConsistencyPoint.ConsistencyPointDrawData.AnalysisTime)).Append(",  ");
                    builder.Append(ConsistencyPoint.ConsistencyPointDrawData.Tester).Append(Environment.NewLine);

                    builder.Append(OutOfControlResStr);
                    // The limit range is shown as N/A when the target value is invalid or the
                    // result's section range is OutOfSection.
                    if (!ConsistencyHelper.IsParamResultValid(ConsistencyPoint.ConsistencyPointDrawData.TargetValue)
                        || ConsistencyPoint.ConsistencyPointDrawData.ParamSectionRangeType == ConsistencyGraphCtrlComputeResultSectionRangeType.OutOfSection)
                    {
                        builder.Append(ExceptionValue).Append(Environment.NewLine);
                    }
                    else
                    {
                        // Prints the range as "[low,up)"; a null limit prints as an empty string,
                        // not as N/A.
                        builder.Append("[").Append(ParamValueToStr(ConsistencyPoint.ConsistencyPointDrawData.OutOfCtrlDowmLimit, ConsistencyPoint.ConsistencyPointDrawData.AbsoluteFmt)).Append(",").Append(ParamValueToStr(ConsistencyPoint.ConsistencyPointDrawData.OutOfCtrlUpLimit, ConsistencyPoint.ConsistencyPointDrawData.AbsoluteFmt)).Append(")").Append(",  ");
                        builder.Append(OffsetValueToStr(ConsistencyPoint.ConsistencyPointDrawData.OffsetValue, ConsistencyPoint.ConsistencyPointDrawData.DeviationType, ConsistencyPoint.ConsistencyPointDrawData.AbsoluteFmt, ConsistencyPoint.ConsistencyPointDrawData.PercentFmt)).Append(Environment.NewLine);
                    }

                    // Last line: target value, analysed result and allowed deviation, with each
                    // offset suffixed by its type.
                    builder.Append(TargetValueResStr).Append(ParamResultToStr(ConsistencyPoint.ConsistencyPointDrawData.TargetValue, ConsistencyPoint.ConsistencyPointDrawData.AbsoluteFmt)).Append(",  ");
                    builder.Append(AnalysisValueResStr).Append(ParamResultToStr(ConsistencyPoint.ConsistencyPointDrawData.Result, ConsistencyPoint.ConsistencyPointDrawData.AbsoluteFmt)).Append(",  ");
                    builder.Append(LimitValueResStr).Append(OffsetValueToStr(
                        ConsistencyPoint.ConsistencyPointDrawData.Deviation,
                        ConsistencyPoint.ConsistencyPointDrawData.DeviationType,
                        ConsistencyPoint.ConsistencyPointDrawData.AbsoluteFmt,
                        ConsistencyPoint.ConsistencyPointDrawData.PercentFmt)).Append(Environment.NewLine);

                    // At this point the builder always holds the text just appended, so each
                    // matched point's block is followed by a blank line.
                    if (builder.Length > 0)
                    {
                        builder.Append(Environment.NewLine);
                    }
                }
            }

            // Empty when no point was hit; OnMouseClick then shows no tooltip.
            return builder.ToString();
        }

        /// <summary>
        /// The NormalizedParamResult's value Actual ctorstring.
        /// </summary>
        /// <param name="value">The NormalizedParamResult object.</param>
        /// <returns>The string value.</returns>
        private string NormalizedParamResultToStr(NormalizedResultPair value)
        {
            // A missing pair or a missing computed value both show as N/A.
            if (value == null || value.ActualCalculateNormalizedVal == null)
            {
                return ExceptionValue;
            }

            // Two decimals, for example 1.236 becomes "1.24".
            return value.ActualCalculateNormalizedVal.Value.ToString("F2");
        }

        /// <summary>
        /// The param value to string.
        /// </summary>
        /// <param name="limitValue">The param value string.</param>
        /// <param name="digitFmt">The digit format.</param>
        /// <returns>The string will be returned.</returns>
        private string ParamValueToStr(double? limitValue, string digitFmt)
        {
            // A null limit returns an empty string, unlike the offset, which returns N/A.
            if (limitValue != null)
            {
                return ((double)limitValue).ToString(digitFmt);
            }

            return string.Empty;
        }

        /// <summary>
        /// The param result to string.
        /// </summary>
        /// <param name="result">The param result.</param>
        /// <param name="digitFmt">The digit format.</param>
        /// <returns>The Param result string.</returns>
        private string ParamResultToStr(object result, string digitFmt)
        {
            // The result is an object so that invalid results can be shown as their own text
            // instead of a number.
            if (result == null)
            {
                return string.Empty;
            }

            if (!ConsistencyHelper.IsParamResultValid(result))
            {
                return result.ToString();
            }

            // Valid results are unboxed to double; that cast succeeds only when the boxed value is
            // a double.
            return ((double)result).ToString(digitFmt);
        }

        /// <summary>
        /// Offset value to string.
        /// </summary>
        /// <param name="offsetValue">The value.</param>
        /// <param name="offsetType">The offset type.</param>
        /// <param name="absoluteFmt">The absubite  fmt.</param>
        /// <param name="percentFmt">The percent fmt.</param>
        /// <returns>The string.</returns>
        private string OffsetValueToStr(double? offsetValue, ConsistencyOffsetType offsetType, string absoluteFmt, string percentFmt)
        {
            // A missing offset shows as N/A.
            if (offsetValue == null)
            {
                return ExceptionValue;
            }

            // Percent offsets use percentFmt and end in "(%)", all others use absoluteFmt and end
            // in "(#)". For example, 3.456 with format "F1" and PercentVal gives "3.5(%)".
            return ConsistencyOffsetType.PercentVal == offsetType ? string.Format("{0}(%)", ((double)offsetValue).ToString(percentFmt)) : string.Format("{0}(#)", ((double)offsetValue).ToString(absoluteFmt));
        }

        /// <summary>
        /// Get the instrument name.
        /// </summary>
        /// <param name="row">consisitency row.</param>
        /// <param name="instrumentSerialNo">The instrument serial No.</param>
        /// <returns>the string.</returns>
        private string GetInstrumentName(ConsistencyRow row, string instrumentSerialNo)
        {
            // Returns an empty string when the row does not list this serial number, the display
            // name when one is set, and otherwise the serial number itself.
            Pair<string, string> serialNoPair = row.RowDrawData.InstrumentSerialNoPairs.Find(p => p.First == instrumentSerialNo);
            if (serialNoPair == null)
            {
                return string.Empty;
            }

            if (!string.IsNullOrEmpty(serialNoPair.Second))
            {
                return serialNoPair.Second;
            }

            return instrumentSerialNo;
        }

        /// <summary>
        /// Get required column sampleIdentifier pairs.
        /// </summary>
        /// <returns>The sampleIdentifier pair list.</returns>
        private List<Pair<int, string>> GetReqColumnSampleIdentifierPairs()
        {
            int startColumnIndex = -1;
            int endColumnIndex = -1;

            // Uses the same visible-width expression as DrawColumn, so the data request covers the
            // columns that will be painted.
            ConsistencyColumn.GetVisibleColumnRange(this.Width - ConsistencyRow.OneParamDrawRectWidth - LeftsideW - RightsideW, this.ScrollH.Value, out startColumnIndex, out endColumnIndex);

            List<ConsistencyColumn> reqColumn = consistencyColumns.Where(c => c.ColumnIndex >= startColumnIndex && c.ColumnIndex <= endColumnIndex).ToList();
            // Pairs each visible column's index with its sample identifier; these are the column
            // keys sent with the event.
            List<Pair<int, string>> columnSampleIdentifiers = reqColumn.Select(m => new Pair<int, string>(m.ColumnIndex, m.ColumnDrawData.SampleIdentifier)).ToList();
            return columnSampleIdentifiers;
        }

        /// <summary>
        /// Get required row paramName pairs.
        /// </summary>
        /// <returns>The param list.</returns>
        private List<Pair<int, string>> GetReqRowParamNamePairs()
        {
            int startRowIndex = -1;
            int endRowIndex = -1;

            // Uses the same visible-height expression as DrawRow and DrawLine.
            ConsistencyRow.GetVisibleRowRange(this.Height - ConsistencyColumn.OneDateDrawRectHeight, this.ScrollV.Value, out startRowIndex, out endRowIndex);

            List<ConsistencyRow> reqRow = consistencyRows.Where(c => c.RowIndex >= startRowIndex && c.RowIndex <= endRowIndex).ToList();
            // Uses the internal parameter name, not the display name shown in the tooltip.
            List<Pair<int, string>> rowParamNames = reqRow.Select(m => new Pair<int, string>(m.RowIndex, m.RowDrawData.ParamNamePair.ParamInternalName)).ToList();
            return rowParamNames;
        }

        /// <summary>
        /// Raise the event.
        /// </summary>
        private void RaiseDataReqEvent()
        {
            List<Pair<int, string>> rowParamNames = GetReqRowParamNamePairs();
            List<Pair<int, string>> columnSampleIdentifiers = GetReqColumnSampleIdentifierPairs();
            // Copies the handler to a local before the null check.
            EventHandler<ConsistencyResultNeededEventArgs> handler = this.ConsistencyResultNeeded;
            if (handler != null)
            {
                // The list is cleared only when a subscriber exists, so with no subscriber the
                // previous draw data stays in place.
                consistencyDrawNeededData.Clear();
                // Passes the control's own list into the args; DrawLine later reads this same
                // field.
                ConsistencyResultNeededEventArgs args = new ConsistencyResultNeededEventArgs(columnSampleIdentifiers, rowParamNames, consistencyDrawNeededData);
                handler(this, args);
            }
        }

        /// <summary>
        /// Adjust HScroll Bar Value.
        /// </summary>
        /// <param name="columnIndex">The column index.</param>
        private void AdjustHScrollBarValue(int columnIndex)
        {
            // Returns without changes when there is no horizontal scroll bar.
            if (ScrollH == null)
            {
                return;
            }

            // Step uses a fixed 50 pixels per column with a 25-pixel margin. For example, column 4
            // gives columnRight 250: if Value is 300, the check 175 - 300 < 0 sets Value to 175.
            // If Value is 0 and curveRect is 200 wide, 275 > 200 sets Value to 75. Results are
            // clamped to Minimum or Maximum.
            const int Intervalx = 50;

            int columnRight = (columnIndex + 1) * Intervalx;
            int disIntervalX = 25;
            if ((columnRight - Intervalx - disIntervalX) - ScrollH.Value < 0)
            {
                ScrollH.Value = (columnRight - Intervalx - disIntervalX) < ScrollH.Minimum ? ScrollH.Minimum : (columnRight - Intervalx - disIntervalX);
            }
            else if ((columnRight + disIntervalX - ScrollH.Value) > curveRect.Width)
            {
                ScrollH.Value = (columnRight - curveRect.Width + disIntervalX) > ScrollH.Maximum ? ScrollH.Maximum : (columnRight - curveRect.Width + disIntervalX);
            }
        }

        /// <summary>
        /// Set the associated column in IsSelected state.
        /// </summary>
        /// <param name="columnIndex">
        /// The associated column index.
        /// </param>
        private void SetSelectedColumn(int columnIndex)
        {
            // Selects only the column with the given index and clears every other column, so at
            // most one column is selected.
            if (this.consistencyColumns == null)
            {
                return;
            }

            // Deselect all other columns.
            foreach (ConsistencyColumn column in consistencyColumns)
            {
                if (column.ColumnIndex == columnIndex)
                {
                    column.IsSelected = true;
                }
                else
                {
                    column.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Split canvas.
        /// </summary>
        protected override void SplitCanvas()
        {
            // Header starts at the fixed left width and is as wide as the visible column area.
            int topMenuLeftPoint = ConsistencyGraphCtrlFixLeftWidth;
            int topMenuHeight = ConsistencyColumn.OneDateDrawRectHeight;
            int topMenuWidth = Width - ConsistencyRow.OneParamDrawRectWidth - LeftsideW - RightsideW;
            topMenuRect = new Rectangle(topMenuLeftPoint, 0, topMenuWidth, topMenuHeight);

            // Left menu sits below the header and runs from the left margin to the fixed left
            // width, 65 pixels wide.
            int leftMenuLeftPoint = LeftsideW;
            int leftMenuy = topMenuHeight;
            int leftMenuWidth = ConsistencyGraphCtrlFixLeftWidth - LeftsideW;
            int leftMenuHeight = Height - leftMenuy;
            leftMenuRect = new Rectangle(leftMenuLeftPoint, leftMenuy, leftMenuWidth, leftMenuHeight);

            // Plot area starts at the left menu's right edge (68) and ends at the right margin.
            // For example, a control 800 by 600 gives a plot 729 wide and 600 minus the header
            // height tall.
            int curvexLeft = leftMenuRect.Right;
            int curveyTop = topMenuHeight;
            int curveWidth = Width - curvexLeft - RightsideW;
            int curveHeight = Height - curveyTop;
            curveRect = new Rectangle(curvexLeft, curveyTop, curveWidth, curveHeight);
        }

        /// <summary>
        /// Set the ScrollBar.
        /// </summary>
        protected override void SetScrollBar()
        {
            // Horizontal bar runs along the bottom, between the left margin and the vertical bar;
            // the vertical bar sits against the right margin above it.
            ScrollH.Location = new Point(LeftsideW, Height - ScrollH.Height);
            ScrollH.Width = Width - LeftsideW - ScrollV.Width - RightsideW;
            ScrollV.Location = new Point(Width - ScrollV.Width - RightsideW, 0);
            ScrollV.Height = Height - ScrollH.Height;

            const int PreExtraSpace = 500;
            const int PostExtraSpace = 25;
            // Content height uses a fixed 264 pixels per row, not OneParamDrawRectHeight.
            const int ConsistencyRowHeight = 264;
            int consistencyGraphWidth = consistencyColumns.Count * ConsistencyColumn.OneDateDrawRectWidth + ConsistencyRow.OneParamDrawRectWidth;
            int consistencyGraphHeight = consistencyRows.Count * ConsistencyRowHeight + ConsistencyColumn.OneDateDrawRectHeight;

            // Overflow is zero when the content fits; otherwise 25 pixels are added. For example,
            // content 1000 wide in a control 806 wide (800 usable) gives 200 + 25 = 225.
            int deltaX = consistencyGraphWidth - (Width - LeftsideW - RightsideW) < 0 ? 0 : consistencyGraphWidth - (Width - LeftsideW - RightsideW) + PostExtraSpace;
            int deltaY = consistencyGraphHeight - (Height - ScrollH.Height) < 0 ? 0 : consistencyGraphHeight - (Height - ScrollH.Height);

            if (deltaX > 0)
            {
                ScrollH.Visible = true;
                ScrollH.Minimum = 0;
                // A Windows Forms scroll bar can be dragged only up to Maximum - LargeChange + 1,
                // so with LargeChange 500 the reachable offset is deltaX + 1.
                ScrollH.Maximum = deltaX + PreExtraSpace;
                ScrollH.SmallChange = ConsistencyColumn.OneDateDrawRectWidth;
                ScrollH.LargeChange = PreExtraSpace;
            }
            else
            {
                // With no overflow the bar is hidden and its range collapses to zero.
                ScrollH.Visible = false;
                ScrollH.Minimum = 0;
                ScrollH.Maximum = 0;
            }

            if (deltaY > 0)
            {
                ScrollV.Visible = true;
                ScrollV.Minimum = 0;
                // Adds 2 * 264 on top of the overflow while LargeChange is also 528, so the
                // reachable offset is deltaY + 1; one arrow click scrolls one row.
                ScrollV.Maximum = deltaY + 2 * ConsistencyRowHeight;
                ScrollV.SmallChange = ConsistencyRowHeight;
                ScrollV.LargeChange = 2 * ConsistencyRowHeight;
            }
            else
            {
                ScrollV.Visible = false;
                ScrollV.Minimum = 0;
                ScrollV.Maximum = 0;
            }
        }

        /// <summary>
        /// Draws the image.
        /// </summary>
        protected override void DrawImage()
        {
            // Columns are painted first, then row labels, then lines, so the lines appear on top
            // of the column and row drawing in the plot area.
            base.DrawImage();
            DC.Clear(this.BackColor);

            DrawColumn();
            List<ConsistencyRow> rows = DrawRow();
            DrawLine(rows, consistencyDrawNeededData);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/>
        /// event.
        /// </summary>
        /// <param name="e">
        /// A <see cref="T:System.Windows.Forms.PaintEventArgs"/>
        /// that contains the event data.
        /// </param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The draw-data list is refreshed for the current scroll position before the base
            // paint runs.
            this.RaiseDataReqEvent();
            base.OnPaint(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseClick"/>
        /// event.
        /// </summary>
        /// <param name="e">
        /// An <see cref="T:System.Windows.Forms.MouseEventArgs"/>
        /// that contains the event data.
        /// </param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // Selection and tooltip both use the click position and the current scroll offsets.
            SetSelectedColumn(e.Location);

            string msgTipStr = GetTipsString(e.Location);
            if (!string.IsNullOrEmpty(msgTipStr))
            {
                // The tooltip opens 5 pixels right of and below the cursor.
                tips.ShowTips(this, msgTipStr, e.X + 5, e.Y + 5, TipsShowTimes);
            }

            // Repaints so that the new selection appears even when no tooltip is shown.
            this.Invalidate();
        }

        #region Public method

        /// <summary>
        /// Refresh the graph control depending on the whole history data.
        /// Previous quality control will be overrided.
        /// </summary>
        /// <param name="srcConsistencyRowDrawData">The source consistency row Draw data.</param>
        /// <param name="srcConsistencyColumnDrawData">The source consistency column Draw data.</param>
        public void RefreshGraphCtrlSummaryDrawData(List<ConsistencyRowDrawData> srcConsistencyRowDrawData, List<ConsistencyColumnDrawData> srcConsistencyColumnDrawData)
        {
            // Both lists are required; null input throws before any existing state is cleared.
            if (srcConsistencyRowDrawData == null)
            {
                throw new ArgumentNullException("srcConsistencyRowDrawData");
            }

            if (srcConsistencyColumnDrawData == null)
            {
                throw new ArgumentNullException("srcConsistencyColumnDrawData");
            }

            // Each Create step clears its own list, so this replaces all previous rows, columns
            // and legends. Columns need only the row count to size their height.
            this.CreateConsistencyRow(srcConsistencyRowDrawData);
            this.CreateConsistencyColumn(srcConsistencyColumnDrawData, srcConsistencyRowDrawData.Count);
            this.CreateConsistencyLegend(srcConsistencyRowDrawData);
            // Runs only after the rows, columns and legends are rebuilt.
            this.Render();
        }

        /// <summary>
        /// Indicate that the user pressed the "End" key.
        /// </summary>
        /// <returns>The column index.</returns>
        public int End()
        {
            // Returns -1 with no change when there are no columns; otherwise it selects the last
            // column, scrolls it into view and returns its index.
            int selectedColumnIndex = -1;
            if (consistencyColumns.Count > 0)
            {
                selectedColumnIndex = this.consistencyColumns.Count - 1;
                SetSelectedColumn(selectedColumnIndex);
                AdjustHScrollBarValue(selectedColumnIndex);
                this.Invalidate();
            }

            return selectedColumnIndex;
        }

        /// <summary>
        /// Gets the selected column
        /// </summary>
        /// <returns>consistency column</returns>
        public ConsistencyColumn GetSelectedColumn()
        {
            // Returns null when there are no columns or none is selected.
            if (consistencyColumns.Count <= 0)
            {
                return null;
            }

            return consistencyColumns.Find(c => c.IsSelected);
        }

        /// <summary>
        /// Refresh the display.
        /// </summary>
        public void RefreshConsistencyGraph()
        {
            // Repainting raises ConsistencyResultNeeded again through OnPaint, so the draw data is
            // requested anew.
            this.Invalidate();
        }

        /// <summary>
        /// Get the legend image to show on the wpf.
        /// </summary>
        /// <param name="size">The control size.</param>
        /// <returns>The legend's Display Image.</returns>
        public Image GetLegendImage(Size size)
        {
            // A zero or negative size returns null; otherwise the caller receives a new Bitmap,
            // white when there are no legends.
            if (size.Width <= 0 || size.Height <= 0)
            {
                return null;
            }

            Bitmap b = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                if (legends != null && legends.Count > 0)
                {
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                    // GeneralPen and GeneralBrush belong to the base control, so their settings
                    // are saved here and restored after the legend is drawn.
                    Color primePenColor = GeneralPen.Color;
                    float primePenWidth = GeneralPen.Width;
                    DashStyle dashStyle = GeneralPen.DashStyle;
                    Color brushColor = GeneralBrush.Color;

                    GeneralPen.Width = 2.0F;
                    GeneralPen.DashStyle = DashStyle.Solid;
                    GeneralBrush.Color = Color.Black;

                    // Each entry occupies a 220-pixel slot: a 30-pixel line with the point at its
                    // centre, a 10-pixel gap, then a 170-by-30 text box.
                    int legendWidth = 220;
                    int legendPointWidth = 10;
                    int legendLineWidth = 30;
                    int legendDescWidth = 170;
                    int legendHeight = 30;
                    int drawRectLeft = 0;
                    int drawRectTop = 0;
                    int ptWidth = 10;

                    int currentX = drawRectLeft;
                    // Lines and points are drawn on the vertical centre of the current 30-pixel
                    // row.
                    int currentY = drawRectTop + legendHeight / 2;

                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Near;
                        format.LineAlignment = StringAlignment.Center;

                        foreach (ConsistencyLegendData legendData in legends)
                        {
                            int legendRightX = currentX + legendLineWidth;
                            int legenRgithY = currentY;
                            Rectangle pointRectangle = new Rectangle(currentX + legendLineWidth / 2 - ptWidth / 2, currentY - ptWidth / 2, ptWidth, ptWidth);
                            Rectangle legendDescRect = new Rectangle(legendRightX + legendPointWidth, drawRectTop, legendDescWidth, legendHeight);
                            Color legendColor = ConsistencyHelper.GetColor(legendData.LineColor);

                            GeneralPen.Color = legendColor;

                            g.DrawLine(GeneralPen, currentX, currentY, legendRightX, legenRgithY);
                            ConsistencyHelper.DrawPoint(g, legendData.PointStyle, legendColor, pointRectangle);
                            // Uses the control's Font, not the shared ctrlFont.
                            g.DrawString(legendData.Name, this.Font, GeneralBrush, legendDescRect, format);

                            // Checked after drawing, this decides where the next entry goes; the
                            // test adds 430 to the current x. For example, at width 700, entries
                            // at x 0 and 220 pass (430 and 650), and the one at x 440 gives 870,
                            // so the next entry wraps to a new row.
                            if (currentX + legendWidth + legendLineWidth + legendPointWidth + legendDescWidth > size.Width)
                            {
                                currentX = drawRectLeft;
                                currentY = currentY + legendHeight;
                                // The text row top moves down with the centre line so that labels
                                // stay aligned with their lines.
                                drawRectTop = drawRectTop + legendHeight;
                            }
                            else
                            {
                                currentX = currentX + legendWidth;
                            }
                        }
                    }

                    // Restores the shared pen and brush so that later painting of the control is
                    // not affected.
                    GeneralPen.Color = primePenColor;
                    GeneralPen.Width = primePenWidth;
                    GeneralPen.DashStyle = dashStyle;
                    GeneralBrush.Color = brushColor;
                }
            }

            return b;
        }

        #endregion
    }
}
