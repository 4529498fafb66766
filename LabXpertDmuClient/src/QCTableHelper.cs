/*
 * Builds, fills and styles the QC result grid and reads the user's point choices back out of it.
 * The grid has fixed header rows (sequence, date, time, optional operator) and fixed columns
 * (parameter, reference, limit), then one column per test time in the sorted date set and one
 * block of parameter rows per channel. The methods share layout through the grid itself.
 * CreateRows stores each row's parameter name in column 0's Tag, which FillRefLimits and
 * FillOneChannelOnePoint read back. FillData stores a per-column dictionary of point tags, which
 * GetCurrentPoints and GetChoosePoints read back. GetNewQCPointParticipateData rebuilds that
 * per-date point state to find points whose participation was switched on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using System.Drawing;
using Quavito.Hematology.Logger;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public static class QCTableHelper
    {
        /// <summary>
        /// Shared palette. CreateFarAlignColumns tells date groups apart by comparing
        /// TableColHeaderColor and the two zebra colors by value, so these three must stay distinct
        /// for the alternation to work.
        /// </summary>
        private static Color TableGridColor = Color.FromArgb(211, 216, 222);
        private static Color TableSelectionBackColor = Color.FromArgb(184, 212, 226);
        private static Color TableBackgroundColor = Color.FromArgb(240, 240, 240);
        private static Color TableColHeaderColor = Color.FromArgb(217, 225, 238);
        private static Color TableColHeaderZebraColor1 = Color.FromArgb(187, 203, 228);
        private static Color TableColHeaderZebraColor2 = Color.FromArgb(174, 190, 216);
        /// <summary>
        /// SetRefLimitCellStyle uses this color for reference and limit cells whose status is
        /// Modified.
        /// </summary>
        private static Color RefLimitModifiedColor = Color.FromArgb(255, 255, 0);
        /// <summary>
        /// FillData paints the date and time header cells of points dated after the valid date with
        /// this color.
        /// </summary>
        private static Color ExpiryColor = Color.FromArgb(255, 100, 100);
        private static Color TableRowZebraColor = Color.FromArgb(241, 245, 246);

        /// <summary>
        /// 获取新的质控点在时间轴上分布的变化信息
        /// </summary>
        public static Dictionary<CountChannelType, List<string>> GetNewQCPointParticipateData(IList<QCChannelInfo> channelInfos, SortedSet<DateTime> dateSet, Dictionary<int, Dictionary<CountChannelType, QCPointTag>> newDict)
        {
            // Result maps each channel to the identifiers of points that were not current before
            // but are now. The function returns it empty when the two states cannot be compared.
            Dictionary<CountChannelType, List<string>> pointDic = new Dictionary<CountChannelType, List<string>>();

            // The old state is rebuilt here with keys 0..dateCount-1, one per date index, so
            // newDict must use the same date indexing.
            var oldDict = GetQCPointParticipateState(channelInfos, dateSet);

            // Nothing is compared when either state is missing or empty, or when the two states
            // cover a different number of dates.
            if (null == oldDict || 0 >= oldDict.Count || null == newDict || 0 >= newDict.Count || oldDict.Count != newDict.Count)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCTableHelper.GetNewQCPointParticipateData, dataError! oldDict Count = {0}, newDict Count = {1}", null == oldDict ? 0 : oldDict.Count, null == newDict ? 0 : newDict.Count);
                return pointDic;
            }

            int count = oldDict.Count;

            for (int i = 0; i < count; i++)
            {
                // Indexing by i assumes both dictionaries hold every key from 0 to count-1.
                var oldOneData = oldDict[i];

                var newOneData = newDict[i];

                // A channel-count mismatch at one date is only logged; the comparison still runs
                // for that date.
                if (oldOneData.Count != newOneData.Count)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCTableHelper.GetNewQCPointParticipateData, oneDataError! Seq = {0}, oldOneData Count = {1}, newOneData Count = {2}", i, oldOneData.Count, newOneData.Count);
                }

                // A date counts only when every channel's point is now current and at least one
                // was not before. Example: old {A: not current, B: current} and new {A: current,
                // B: current} adds A's identifier under A.
                if (newOneData.All(kvp => kvp.Value.IsCurrent))
                {
                    if (!oldOneData.All(kvp => kvp.Value.IsCurrent))
                    {
                        foreach (var kvp in newOneData)
                        {
                            // A matching identifier ensures the same point is being compared. Each
                            // channel in newOneData must also be a key in oldOneData, otherwise
                            // the lookup throws.
                            if (kvp.Value.Identifier == oldOneData[kvp.Key].Identifier && !oldOneData[kvp.Key].IsCurrent)
                            {
                                if (!pointDic.ContainsKey(kvp.Key))
                                {
                                    pointDic[kvp.Key] = new List<string>();
                                }

                                // The same identifier is never listed twice for one channel.
                                if (!pointDic[kvp.Key].Contains(kvp.Value.Identifier))
                                {
                                    pointDic[kvp.Key].Add(kvp.Value.Identifier);
                                }
                            }
                        }
                    }
                }             
            }
            return pointDic;
        }

        public static void SetTableProperties(QCDataGridView dgv, int headerColCount)
        {
            // Grid color, selection color and background are set for the whole grid. Only the
            // first headerColCount columns get the background as their default cell color, so
            // headerColCount must not exceed the column count.
            dgv.GridColor = TableGridColor;
            dgv.DefaultCellStyle.SelectionBackColor = TableSelectionBackColor;
            dgv.BackgroundColor = TableBackgroundColor;
            for (int i = 0; i < headerColCount; i++)
			{
                dgv.Columns[i].DefaultCellStyle.BackColor = TableBackgroundColor;
			}
        }

        /// <summary>
        /// Both row and column ranges are inclusive.
        /// </summary>
        public static void SetHeaderCellStyle(QCDataGridView dgv, int startRowIndex, int endRowIndex, int startColIndex, int endColIndex, Color backColor)
        {
            for (int i = startRowIndex; i <= endRowIndex; i++)
            {
                for (int j = startColIndex; j <= endColIndex; j++)
                {
                    // The DataGridView indexer takes the column first, then the row.
                    SetHeaderCellStyle(dgv[j, i], backColor);
                }
            }
        }

        public static void SetHeaderCellStyle(DataGridViewCell cell, Color backColor)
        {
            // The selection color is set to the same value so header cells keep their color when
            // selected.
            cell.Style.BackColor = backColor;
            cell.Style.SelectionBackColor = backColor;
        }

        public static void SetRefLimitCellStyle(DataGridViewCell cell, QCParamRefLimitStatus status)
        {
            // Any status other than Modified resets the cell to the table background, which clears
            // an earlier highlight.
            Color backColor = status == QCParamRefLimitStatus.Modified ? RefLimitModifiedColor : TableBackgroundColor;
            cell.Style.BackColor = backColor;
            cell.Style.SelectionBackColor = backColor;
        }

        public static void SetDataCellStyle(DataGridViewCell cell, HighLowAlaram alarm)
        {
            // In text-color mode alarms use red and blue text; otherwise they use light background
            // tints.
            Color colorAlaramH = DisplayConfigHelper.Instance.ColorPosition == ColorPosition.TextColor ? Color.Red : Color.FromArgb(247, 221, 185);
            Color colorAlaramL = DisplayConfigHelper.Instance.ColorPosition == ColorPosition.TextColor ? Color.Blue : Color.FromArgb(211, 228, 237);

            // With no alarm the color is Color.Empty, so the style property counts as unset and
            // the cell falls back to its inherited style.
            Color resultColor = alarm == HighLowAlaram.High ? colorAlaramH : alarm == HighLowAlaram.Low ? colorAlaramL : Color.Empty;
            if (DisplayConfigHelper.Instance.ColorPosition == ColorPosition.TextColor)
            {
                cell.Style.ForeColor = resultColor;
                cell.Style.SelectionForeColor = resultColor;
            }
            else
            {
                cell.Style.BackColor = resultColor;
                cell.Style.SelectionBackColor = resultColor;
            }
        }

        public static void InitDataGrid(QCDataGridView dgvList, int fixedRowCount, int fixedColCount)
        {
            // fixedColCount columns are passed to CannotSelectedColumnsCount.
            dgvList.CannotSelectedColumnsCount = fixedColCount;
            // The grid is reset to just the header rows. Row 0 is then made read-only, so
            // fixedRowCount must be at least 1.
            dgvList.RowCount = fixedRowCount;
            dgvList.Rows[0].ReadOnly = true;
            for (int i = 0; i < fixedRowCount; i++)
            {
                // Header rows are frozen so they stay visible while the data rows scroll.
                dgvList.Rows[i].Frozen = true;
            }
            // Paints the top-left header block, rows 0..fixedRowCount-1 by columns
            // 0..fixedColCount-1. Those columns must already exist.
            SetHeaderCellStyle(dgvList, 0, fixedRowCount - 1, 0, fixedColCount - 1, TableColHeaderColor);
            SetTableProperties(dgvList, fixedColCount);
        }

        public static void InitDataGridView(CallanexDGV dgv)
        {
            // Applies the shared palette to a CallanexDGV list grid, with single vertical cell
            // borders, left-aligned text and zebra rows.
            dgv.GridColor = TableGridColor;
            dgv.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dgv.AdvancedRowHeadersBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
            dgv.ColumnHeadersDefaultCellStyle.BackColor = TableColHeaderColor;
            dgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgv.DefaultCellStyle.SelectionBackColor = TableSelectionBackColor;
            dgv.BackgroundColor = TableBackgroundColor;
            dgv.RowsDefaultCellStyle.SelectionBackColor = TableSelectionBackColor;
            dgv.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            dgv.RowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgv.AlternatingRowsDefaultCellStyle.BackColor= TableRowZebraColor;
        }

        public static void ClearDgv(QCDataGridView dgvList, int fixedRowCount, int fixedColCount)
        {
            // Removal runs from the end so the remaining indices stay valid. Only rows and columns
            // beyond the fixed header area are removed.
            for (int i = dgvList.RowCount - 1; i >= fixedRowCount; i--)
            {
                dgvList.Rows.RemoveAt(i);
            }
            for (int i = dgvList.ColumnCount - 1; i >= fixedColCount; i--)
            {
                dgvList.Columns.RemoveAt(i);
            }
        }

        public static void FillListDiagonalHeader(QCDataGridView dgvList, bool isCrpChannel, bool hasOperator)
        {
            // Cell (0,0) shows a channel and parameter caption only for CRP channels; otherwise it
            // is blank.
            dgvList[0, 0].Value = isCrpChannel ? string.Format("{0}  {1}", ResManager.GetString("IDS_OPT_GAIN_CAL_CHANNAL"), ResManager.GetStrOrId("IDS_TITLE_PARAMETER")) : string.Empty;
            dgvList[1, 0].Value = ResManager.GetStrOrId("IDS_QC_REFERENCE");
            // FillRefLimits later replaces this caption with an absolute or percent caption,
            // depending on the limit mode.
            dgvList[2, 0].Value = ResManager.GetStrOrId("IDS_QC_LIMIT_ABS");
            dgvList[0, 1].Value = ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_DATE");
            dgvList[0, 2].Value = ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_TIME");
            if (hasOperator)
            {
                dgvList[0, 3].Value = ResManager.GetStrOrId("IDS_OPERATOR");
            }
            // The reference and limit cells of the date, time and optional operator rows are
            // filled with "/". With an operator that is rows 1..3 by columns 1..2, six cells in
            // all.
            for (int i = 1; i <= (hasOperator ? 3 : 2); i++)
            {
                for (int j = 1; j <= 2; j++)
                {
                    dgvList[j, i].Value = "/";
                }
            }
        }

        public static void CreateFarAlignColumns(QCDataGridView dgvList, int fixedRowCount, int fixedColCount, SortedSet<DateTime> dateSet, bool isFileInUse)
        {
            // No date columns are created when the QC file is not in use.
            if (isFileInUse)
            {
                int dateCount = dateSet.Count;
                for (int i = 0; i < dateCount; i++)
                {
                    FarAlignDataGridViewColumn column = new FarAlignDataGridViewColumn();
                    column.ReadOnly = true;
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    column.Width = 120;
                    column.DefaultCellStyle.Padding = new Padding(8, 1, 8, 1);
                    dgvList.Columns.Add(column);
                    // Row 0 of each new column holds its 1-based position in the date order.
                    dgvList[fixedColCount + i, 0].Value = (i + 1).ToString();
                }
                // counts holds the number of consecutive points per calendar day. Each group of
                // columns below is colored as one block.
                List<int> counts = GetCountsGroupByDate(dateSet);
                Color lastColor = TableColHeaderColor;
                int pos = fixedColCount;
                foreach (int count in counts)
                {
                    // A day with one point uses the plain header color. A day with several points
                    // alternates between the two zebra colors. Example: counts [2,1,3,2] gives
                    // Zebra1, plain, Zebra1, Zebra2, because the alternation restarts at Zebra1
                    // after a plain group.
                    if (1 == count)
                    {
                        lastColor = TableColHeaderColor;
                    }
                    else
                    {
                        lastColor = TableColHeaderColor == lastColor || TableColHeaderZebraColor2 == lastColor ? TableColHeaderZebraColor1 : TableColHeaderZebraColor2;
                    }
                    // Colors every header row of this day's columns, pos through pos+count-1.
                    SetHeaderCellStyle(dgvList, 0, fixedRowCount - 1, pos, pos + count - 1, lastColor);
                    pos += count;
                }
            }
        }

        public static void CreateRows(QCDataGridView dgvList, int fixedRowCount, IList<QCChannelInfo> channelInfos, InstrumentQCChannelType qcChannelType, string analyzeMode)
        {
            var dict = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParams(qcChannelType, new string[] { analyzeMode });
            // Without display parameters no data rows are added.
            string[] paramNames = null == dict ? null : QCHelper.GetSequenceQCParams(dict);
            int channelCount = QCGraphHelper.GetChannelCount(channelInfos);
            if (null != paramNames && paramNames.Length > 0)
            {
                int totalParamCount = paramNames.Length;
                // Rows are grouped by channel. Parameter i of channel j sits at row fixedRowCount
                // + j*totalParamCount + i. Example: with 4 fixed rows and 5 parameters, channel
                // 1's third parameter is row 11.
                dgvList.Rows.Add(totalParamCount * channelCount);
                for (int i = 0; i < paramNames.Length; i++)
                {
                    for (int j = 0; j < channelCount; j++)
                    {
                        // The Tag keeps the raw parameter name, which FillRefLimits and
                        // FillOneChannelOnePoint match on. Value holds the channel-specific
                        // display name.
                        dgvList[0, fixedRowCount + j * totalParamCount + i].Tag = paramNames[i];
                        dgvList[0, fixedRowCount + j * totalParamCount + i].Value = QCHelper.GetParamDisplayName(channelInfos, j, DataDictionary.GetParamName(paramNames[i]));
                    }
                }
            }
        }

        /// <summary>
        /// 根据批号查询该批质控在质控批统计列表中的位置
        /// </summary>
        public static int FindRowIndexByBatchNo(DataGridView filedgv, int colfilenoindex, int batchNo)
        {
            // Returns -1 for an empty grid or when no row matches.
            if (filedgv.RowCount <= 0)
            {
                return -1;
            }
            int nBatch = 0;
            int nRow = -1;
            foreach (DataGridViewRow row in filedgv.Rows)
            {
                nBatch = 0;
                // Cells that are null or do not parse as an integer are skipped. The first
                // matching row wins.
                if (row.Cells[colfilenoindex].Value != null && int.TryParse(row.Cells[colfilenoindex].Value.ToString(), out nBatch))
                {
                    if (nBatch == batchNo)
                    {
                        nRow = row.Index;
                        break;
                    }
                }
            }
            return nRow;
        }

        public static Dictionary<CountChannelType, string[]> GetCurrentPoints(QCDataGridView dgvList)
        {
            Dictionary<CountChannelType, QCPointTag> pointTags = null;
            Dictionary<CountChannelType, List<string>> identifiersByChannel = new Dictionary<CountChannelType, List<string>>();
            // Only selected columns whose Tag is a point dictionary contribute, so fixed columns
            // without such a Tag are ignored.
            foreach (DataGridViewColumn column in dgvList.SelectedColumns)
            {
                pointTags = column.Tag as Dictionary<CountChannelType, QCPointTag>;
                if (null != pointTags)
                {
                    foreach (var kvp in pointTags)
                    {
                        if (!identifiersByChannel.ContainsKey(kvp.Key))
                        {
                            identifiersByChannel.Add(kvp.Key, new List<string>());
                        }
                        // Each identifier is kept once per channel, in the order first seen.
                        if (!identifiersByChannel[kvp.Key].Contains(kvp.Value.Identifier))
                        {
                            identifiersByChannel[kvp.Key].Add(kvp.Value.Identifier);
                        }
                    }
                }
            }
            return QCTableHelper.Translate(identifiersByChannel);
        }

        public static Dictionary<CountChannelType, string[]> GetChoosePoints(QCDataGridView dgvList, int fixedColCount, DateTime start, DateTime end)
        {
            object value = null;
            string strValue = string.Empty;
            DateTime dt = DateTime.MinValue;
            int colCount = dgvList.ColumnCount;
            Dictionary<CountChannelType, QCPointTag> pointTags = null;
            Dictionary<CountChannelType, List<string>> identifiersByChannel = new Dictionary<CountChannelType, List<string>>();
            // Only data columns are scanned. Row 1 holds the date text written by FillData.
            for (int i = fixedColCount; i < colCount; i++)
            {
                value = dgvList[i, 1].Value;
                strValue = value == null ? string.Empty : value.ToString();
                if (!string.IsNullOrEmpty(strValue))
                {
                    if (DateTimeHelper.TryParse(strValue, out dt))
                    {
                        // The range is inclusive at both ends. Empty or unparsable dates are
                        // skipped.
                        if (!(dt < start || dt > end))
                        {
                            pointTags = dgvList.Columns[i].Tag as Dictionary<CountChannelType, QCPointTag>;
                            if (null != pointTags)
                            {
                                foreach (var kvp in pointTags)
                                {
                                    if (!identifiersByChannel.ContainsKey(kvp.Key))
                                    {
                                        identifiersByChannel.Add(kvp.Key, new List<string>());
                                    }
                                    if (!identifiersByChannel[kvp.Key].Contains(kvp.Value.Identifier))
                                    {
                                        identifiersByChannel[kvp.Key].Add(kvp.Value.Identifier);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return QCTableHelper.Translate(identifiersByChannel);
        }

        public static bool CheckLimitIsSD(QCLimitMagnify limitMagnify)
        {
            // Only the TwoSD and ThreeSD modes count as SD. Every other mode shows limits as a
            // percentage.
            return limitMagnify == QCLimitMagnify.TwoSD || limitMagnify == QCLimitMagnify.ThreeSD;
        }

        public static Double? GetDisPlayValue(Double? refValue, Double? limitValue, QCLimitMagnify limitMagnify)
        {
            if (refValue.HasValue && limitValue.HasValue)
            {
                // CV modes turn the absolute limit into a percent of the reference. Example: limit
                // 0.5 with reference 10 gives 5.
                if (limitMagnify == QCLimitMagnify.ThreeCV || limitMagnify == QCLimitMagnify.TwoCV)
                {
                    if (refValue.Value == 0)
                    {
                        // A zero reference gives 0 instead of dividing by zero.
                        return 0;
                    }
                    else
                    {
                        return limitValue.Value * 100 / refValue.Value;
                    }
                }
            }
            // In non-CV modes, or when either value is missing, the limit is returned unchanged,
            // possibly null.
            return limitValue;
        }

        public static void FillRefLimits(QCDataGridView dgvList, int fixedRowCount, Dictionary<Quavito.Hematology.CommonTypes.CountChannelType, IList<QCParamRefLimit>> refLimitsDict, SortedSet<DateTime> dateSet, QCLimitMagnify limitMagnify)
        {
            bool isUsingSD = CheckLimitIsSD(limitMagnify);
            dgvList[2, 0].Value = isUsingSD ? ResManager.GetStrOrId("IDS_QC_LIMIT_ABS") : ResManager.GetStrOrId("IDS_QC_LIMIT_PER");

            if (null != refLimitsDict)
            {
                IList<QCParamRefLimit> limits = null;
                int dateCount = dateSet.Count;
                // Each data row finds its channel from its display name. Rows whose channel has no
                // reference and limit entry are skipped.
                for (int i = fixedRowCount; i < dgvList.RowCount; i++)
                {
                    string displayName = (string)dgvList[0, i].Value;
                    string paramName = (string)dgvList[0, i].Tag;
                    Quavito.Hematology.CommonTypes.CountChannelType channelType = (Quavito.Hematology.CommonTypes.CountChannelType)QCHelper.GetChannelType(displayName);
                    if (refLimitsDict.ContainsKey(channelType))
                    {
                        limits = refLimitsDict[channelType];
                    }
                    else
                    {
                        continue;
                    }

                    if (null != limits)
                    {
                        if (0 < limits.Count(a => a.ParamName == paramName))
                        {
                            // Uses the first reference/limit entry whose parameter name matches
                            // the row's Tag.
                            QCParamRefLimit limit = limits.First(a => a.ParamName == paramName);
                            // A modified reference or limit is highlighted only when the batch has
                            // at least one dated point.
                            QCParamRefLimitStatus status = (dateCount > 0 && (QCParamRefLimitStatus.Modified == limit.RefStatus || QCParamRefLimitStatus.Modified == limit.LimitStatus)) ? QCParamRefLimitStatus.Modified : QCParamRefLimitStatus.None;
                            // The parameter and unit decide the number format. An empty format
                            // falls back to the default ToString.
                            string formatString = ParamResultHelper.GetResultFormat(limit.ParamName, limit.Unit, 0);
                            dgvList[1, i].Value = limit.RefValue.HasValue ? (string.IsNullOrEmpty(formatString) ? limit.RefValue.Value.ToString() : limit.RefValue.Value.ToString(formatString, System.Globalization.CultureInfo.CurrentCulture)) : string.Empty;
                            SetRefLimitCellStyle(dgvList[1, i], status);
                            double? displayValue = GetDisPlayValue(limit.RefValue, limit.Limit, limitMagnify);
                            if (!isUsingSD)
                            {
                                // In non-SD modes the limit is a percentage and is shown with one
                                // decimal, e.g. 5 as "5.0" in the current culture.
                                formatString = "F1";
                            }
                            dgvList[2, i].Value = displayValue.HasValue ? (string.IsNullOrEmpty(formatString) ? displayValue.Value.ToString() : displayValue.Value.ToString(formatString, System.Globalization.CultureInfo.CurrentCulture)) : string.Empty;
                            SetRefLimitCellStyle(dgvList[2, i], status);
                        }
                    }
                }
            }
        }

        public static InstrumentQCChannelType GetCurQcChannelType(CallanexDGV dgv)
        {
            // None is returned whenever there is no current row or its Tag is not a
            // QCBatchSummary.
            if (null == dgv || dgv.RowCount <= 0 || null == dgv.CurrentCell)
            {
                return InstrumentQCChannelType.None;
            }
            int curCellRowIndex = dgv.CurrentCell.RowIndex;
            if (curCellRowIndex < 0 || curCellRowIndex >= dgv.RowCount)
            {
                return InstrumentQCChannelType.None;
            }
            object oTemp = dgv.Rows[curCellRowIndex].Tag;
            if (oTemp == null)
            {
                return InstrumentQCChannelType.None;
            }
            QCBatchSummary summary = oTemp as QCBatchSummary;
            if (null == summary)
            {
                return InstrumentQCChannelType.None;
            }
            // The batch's channel type is cast straight to InstrumentQCChannelType.
            return (InstrumentQCChannelType)summary.QCChannelType;
        }

        public static string GetCurQCAnalyzeMode(CallanexDGV dgv)
        {
            // Uses the same guard chain as GetCurQcChannelType, but returns an empty string
            // instead of None.
            if (null == dgv || dgv.RowCount <= 0 || null == dgv.CurrentCell)
            {
                return string.Empty;
            }
            int curCellRowIndex = dgv.CurrentCell.RowIndex;
            if (curCellRowIndex < 0 || curCellRowIndex >= dgv.RowCount)
            {
                return string.Empty;
            }
            object oTemp = dgv.Rows[curCellRowIndex].Tag;
            if (oTemp == null)
            {
                return string.Empty;
            }
            QCBatchSummary summary = oTemp as QCBatchSummary;
            if (null == summary)
            {
                return string.Empty;
            }
            return summary.QCCountInfo.AnalyzeMode;
        }

        public static void FillData(QCDataGridView dgvList, int fixedRowCount, int fixedColCount, IList<QCChannelInfo> channelInfos, Dictionary<Quavito.Hematology.CommonTypes.CountChannelType, IList<QCParamRefLimit>> refLimitsDict, SortedSet<DateTime> dateSet, DateTime validDate, bool hasOperator, InstrumentQCChannelType qcChannelType, string analyseMode, bool isQCFileInUse)
        {
            // Nothing is filled without channel data, or when the QC file is not in use.
            if (null != channelInfos && isQCFileInUse)
            {
                var formattingSpecification = GetSampleFormattingSpecification();
                var dict = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParams(qcChannelType, new string[] { analyseMode });
                string[] paramNames = null == dict ? null : QCHelper.GetSequenceQCParams(dict);
                int paramCount = null == paramNames ? 0 : paramNames.Length;
                Dictionary<CountChannelType, QCPointTag> pointDatas = null;
                // Column fixedColCount+i belongs to the i-th date in ascending order, matching the
                // columns created by CreateFarAlignColumns.
                for (int i = 0; i < dateSet.Count; i++)
                {
                    DateTime time = dateSet.ElementAt(i);
                    dgvList[fixedColCount + i, 1].Value = time.ToShortDateString();
                    dgvList[fixedColCount + i, 2].Value = time.ToShortTimeString();

                    // Points dated after the valid date get the expiry color. Otherwise the date
                    // and time cells copy row 0's color, so they match the day group
                    // CreateFarAlignColumns painted, which must run first.
                    SetHeaderCellStyle(dgvList[fixedColCount + i, 1], time.Date > validDate ? ExpiryColor : dgvList[fixedColCount + i, 0].Style.BackColor);
                    SetHeaderCellStyle(dgvList[fixedColCount + i, 2], time.Date > validDate ? ExpiryColor : dgvList[fixedColCount + i, 0].Style.BackColor);

                    pointDatas = new Dictionary<CountChannelType, QCPointTag>();
                    // This Tag is what GetCurrentPoints and GetChoosePoints read. A channel
                    // appears in it only if it has a point at exactly this time.
                    dgvList.Columns[fixedColCount + i].Tag = pointDatas;
                    for (int j = 0; j < channelInfos.Count; j++)
                    {
                        QCChannelInfo channelInfo = channelInfos[j];
                        if (null != channelInfo.TestPoints)
                        {
                            if (channelInfo.TestPoints.Count(a => a.Time == time) > 0)
                            {
                                QCPointInfo pointInfo = channelInfo.TestPoints.First(a => a.Time == time);
                                pointDatas[(CountChannelType)channelInfo.Type] = new QCPointTag(pointInfo.Identifier, pointInfo.Show);
                                if (hasOperator)
                                {
                                    // Every channel with a point at this time writes the operator,
                                    // so the last such channel's value is the one shown.
                                    dgvList[fixedColCount + i, 3].Value = pointInfo.Operater;
                                }
                                // The row block is laid out as in CreateRows. The end index is
                                // exclusive.
                                int startRowIndex = fixedRowCount + j * paramCount;
                                FillOneChannelOnePoint(dgvList, formattingSpecification, pointInfo, null != refLimitsDict && refLimitsDict.ContainsKey(channelInfo.Type) ? refLimitsDict[channelInfo.Type] : null, startRowIndex, startRowIndex + paramCount, fixedColCount + i);
                            }
                        }
                    }
                }
            }
        }

        public static SampleFormattingSpecification GetSampleFormattingSpecification()
        {
            // Falls back to the default specification when none is configured.
            var formattingSpecification = DisplayConfigHelper.Instance.SampleFormattingSpecification;
            formattingSpecification = formattingSpecification == null ? SampleFormattingSpecification.CreateDefault() : formattingSpecification;
            return formattingSpecification;
        }

        private static void FillOneChannelOnePoint(QCDataGridView dgvList, SampleFormattingSpecification formattingSpecification, QCPointInfo pointInfo, IList<QCParamRefLimit> refLimits, int startRowIndex, int endRowIndex, int colIndex)
        {
            // Rows whose parameter has no result in this point are left as they are.
            for (int i = startRowIndex; i < endRowIndex; i++)
            {
                string paramName = (string)dgvList[0, i].Tag;
                if (pointInfo.ParamResults.Count(a => a.Name == paramName) > 0)
                {
                    QCPointParamFinalResult paramFinalResult = pointInfo.ParamResults.First(a => a.Name == paramName);
                    HighLowAlaram alarm = HighLowAlaram.None;
                    // The display text and the high/low alarm both come from the result and the
                    // channel's limits. The alarm then drives the cell color.
                    string dispValue = ParamResultHelper.GetDispValue(formattingSpecification, refLimits, paramFinalResult, out alarm);

                    dgvList[colIndex, i].Value = dispValue;
                    QCTableHelper.SetDataCellStyle(dgvList[colIndex, i], alarm);
                }
            }
        }

        private static Dictionary<CountChannelType, string[]> Translate(Dictionary<CountChannelType, List<string>> points)
        {
            Dictionary<CountChannelType, string[]> dict = new Dictionary<CountChannelType, string[]>();
            // A null or empty input gives an empty dictionary.
            if (null == points || 0 >= points.Count)
            {
                return dict;
            }
            foreach (var kvp in points)
            {
                dict.Add(kvp.Key, kvp.Value.ToArray());
            }
            return dict;
        }

        /// <summary>
        /// Returns run lengths of points on the same calendar day, in sorted order, and their sum
        /// equals dateSet.Count. Example: two times on one day followed by one on the next gives
        /// [2,1]. An empty set gives an empty list.
        /// </summary>
        private static List<int> GetCountsGroupByDate(SortedSet<DateTime> dateSet)
        {
            List<int> counts = new List<int>();
            int dateCount = dateSet.Count;
            if (dateCount > 0)
            {
                DateTime lastDate = dateSet.ElementAt(0);
                DateTime curDate;
                int sameDateCount = 0;
                for (int i = 0; i < dateCount; i++)
                {
                    curDate = dateSet.ElementAt(i);
                    // The first element is compared with itself, so the first run starts at 1.
                    if (lastDate.Date == curDate.Date)
                    {
                        sameDateCount++;
                    }
                    else
                    {
                        counts.Add(sameDateCount);
                        sameDateCount = 1;
                    }
                    lastDate = curDate;
                }
                counts.Add(sameDateCount);
            }
            return counts;
        }

        private static Dictionary<int, Dictionary<CountChannelType, QCPointTag>> GetQCPointParticipateState(IList<QCChannelInfo> channelInfos, SortedSet<DateTime> dateSet)
        {
            // Keys are date indexes 0..dateCount-1, each mapped to that time's points per channel.
            // This is the same shape FillData stores in column Tags and
            // GetNewQCPointParticipateData compares. The result is empty when channelInfos is
            // null.
            Dictionary<int, Dictionary<CountChannelType, QCPointTag>> stateArr = new Dictionary<int, Dictionary<CountChannelType, QCPointTag>>();
            if (null != channelInfos)
            {
                Dictionary<CountChannelType, QCPointTag> dict = null;
                for (int i = 0; i < dateSet.Count; i++)
                {
                    DateTime time = dateSet.ElementAt(i);
                    dict = new Dictionary<CountChannelType, QCPointTag>();
                    for (int j = 0; j < channelInfos.Count; j++)
                    {
						QCChannelInfo channelInfo = channelInfos[j];
                        if (null != channelInfo.TestPoints)
                        {
                            if (channelInfo.TestPoints.Count(a => a.Time == time) > 0)
                            {
                                QCPointInfo pointInfo = channelInfo.TestPoints.First(a => a.Time == time);
                                dict[(CountChannelType)channelInfo.Type] = new QCPointTag(pointInfo.Identifier, pointInfo.Show);
                            }                           
                        }
					}
                    stateArr[i] = dict;
				}
            }
            return stateArr;
        }
    }
}
