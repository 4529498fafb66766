/*
 * Decrypts a statistics payload that follows a 2-byte head, checks its trailing checksum and
 * version marker, decodes it as UTF-16 text, and turns the monthly or yearly report in it into a
 * SampleStatisticsInfo. The text is split on '\r', trailing tabs are stripped and blank lines
 * dropped, and the first line's title then selects the month or year reader. Both readers move one
 * row index forward through the same lines: the title and four header lines, some column-title
 * rows, then one tab-separated row per analysis mode in the order of AnalyzeModes, then summary
 * rows. Every cell goes through ParseCountTimes, so a blank cell becomes -1 and a down, offline or
 * non-numeric cell becomes 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace XQDatParser
{
    /// <summary>
    /// 3合1原始日志版
    /// </summary>
    internal class BC53CRPParser : OriginDatParserBase
    {
        private BC53CRPParser()
        {

        }

        /// <summary>
        /// The single instance; every parsing member is static, so the instance holds no state.
        /// </summary>
        private static BC53CRPParser instance = new BC53CRPParser();
        internal static BC53CRPParser Instance { get { return instance; } }

        /// <summary>
        /// 16 = 3 column-title rows + 12 mode rows + 1 stop row, so a month report needs at least 5
        /// + 16 = 21 non-blank lines.
        /// </summary>
        private const int MonthlyReportRowCount = 16;//月度表行数
        /// <summary>
        /// 18 per yearly block = 1 month row + 2 skipped rows + 12 mode rows + effective, stop and
        /// average rows.
        /// </summary>
        private const int AnnalReportRowCount = 18;//年度表行数
        /// <summary>
        /// Row j of the mode section is stored under AnalyzeModes[j] by position alone, so the
        /// order of this list must match the row order in the file.
        /// </summary>
        private static List<string> AnalyzeModes = InitAnalyzeMode();

        /// <summary>
        /// Returns false at the first failing stage: null input, decryption, checksum, version
        /// marker, then parsing. Only the final Parse step assigns statInfo, and it assigns a new
        /// object even when it returns false.
        /// </summary>
        internal static bool ParseStatistic(byte[] data, out SampleStatisticsInfo statInfo)
        {
            statInfo = null;
            bool ret = false;
            if (null == data)
            {
                return false;
            }
            SimpleEncrypter encrypter = new SimpleEncrypter();
            // The first HeadInfoByteCount (2) bytes are skipped and are not read; the rest is
            // decrypted, with ret reporting success.
            byte[] decStatBytes = encrypter.Decrypt(data, HeadInfoByteCount, data.Length - HeadInfoByteCount, ref ret);
            if (!ret)
            {
                return false;
            }
            // The checksum is checked on the raw decrypted bytes, before they are decoded as text.
            if (!Verify(decStatBytes))
            {
                return false;
            }
            //统计数据是Unicode编码
            string statisticDataStr = Encoding.Unicode.GetString(decStatBytes);
            if (!VersionCheck(statisticDataStr))
            {
                return false;
            }
            return Parse(statisticDataStr, out statInfo);
        }

        /// <summary>
        /// statInfo is non-null after this call even when it returns false.
        /// </summary>
        private static bool Parse(string decryptedData, out SampleStatisticsInfo statInfo)
        {
            statInfo = new SampleStatisticsInfo();
            //普通版 '\r\n'可能也是数据，所以用'\r'来分割
            const char rowSplitStr = '\r';
            const char vSplitStr = '\t';
            // Only '\r' splits rows, so a '\n' stays inside the line that follows it.
            string[] data = decryptedData.Split(new char[] { rowSplitStr }, StringSplitOptions.None);
            if (null == data || data.Length <= 0)
            {
                return false;
            }

            #region 整理数据
            List<string> formattedLines = new List<string>();
            data.ToList().ForEach(m =>
            {
                // A line made only of tabs becomes empty and is dropped, so the row positions used
                // later count non-blank lines only.
                string newLine = m.TrimEnd(vSplitStr);
                if (!string.IsNullOrEmpty(newLine))
                {
                    formattedLines.Add(newLine);
                }
            });
            #endregion

            //已经调整格式
            if (formattedLines.Count < ReportHeadCount)
            {
                return false;
            }
            data = formattedLines.ToArray();

            string reportTitle = data[0];
            // Any non-blank title whose last parenthesised part is not a year-month is treated as
            // a year report.
            StatReportType reportType = GetReportType(reportTitle);
            switch (reportType)
            {
                case StatReportType.Invalid:
                    return false;
                case StatReportType.Month:
                    return ParseMonthReportDat(data, statInfo);
                case StatReportType.Year:
                    return ParseYearReportDat(data, statInfo);
            }
            //前2行分别是月报表与年度报表的标题，通过标题判断数据项
            return false;
        }

        /// <summary>
        /// For a title ending in a 30-day month, dayCount is 30 and each mode and stop row must
        /// split into exactly 32 cells: a label, one cell per day, and one trailing cell that is
        /// not read.
        /// </summary>
        private static bool ParseMonthReportDat(string[] data, SampleStatisticsInfo statInfo)
        {
            const char vSplitStr = '\t';
            if (data == null || statInfo == null || data.Length < ReportHeadCount)
            {
                return false;
            }
            int index = 0;
            string reportTitle = data[index++];
            DateTime reportMonth = DateTime.MinValue;
            if (!TryGetReportMonthDateTime(reportTitle, out reportMonth))
            {
                return false;
            }
            // Reads the model, serial, install-date and export-date lines, leaving index at 5.
            ParseReportTitleInfo(data, statInfo, ref index);

            // Checked after the header because the rows read below reach index 20, the 21st line.
            if (data.Length < ReportHeadCount + MonthlyReportRowCount)
            {
                return false;
            }

            int dayCount = DateTime.DaysInMonth(reportMonth.Year, reportMonth.Month);
            int cellCountPerRow = dayCount + 2;

            MonthSummaryStat monthStat = new MonthSummaryStat();
            monthStat.StatMonth = reportMonth;

            // Together with the next two increments this skips three rows, so the first mode row
            // is read at index 8.
            ++ index;//分析模式的列标题数据行
            ++ index;//月度天数的列标题数据行
            ++ index;
            # region 分析模式行号和行数不确定
            for (int j = 0;j < AnalyzeModes.Count; ++j)
            {
                // A row with a different cell count, for example one that lost its trailing empty
                // cells to TrimEnd, fails the whole report.
                string[] firstRowDataSummaryArray = data[index++].Split(vSplitStr);
                if (null == firstRowDataSummaryArray || firstRowDataSummaryArray.Length != cellCountPerRow)
                {
                    return false;
                }
                // Only the first mode row's label is compared; the other rows are taken by
                // position.
                if ( 0 == j && "WholeBloodCD" != firstRowDataSummaryArray[0])
                {
                    return false;
                }

                List<int> firstRowNumList = new List<int>();
                // Always 31 entries per mode. In a 28-day February, entries 28 to 30 are -1 and
                // entries 0 to 27 come from cells 1 to 28.
                for (int i = 1; i <= 31; ++i)
                {
                    if (i > dayCount)
                    {
                        firstRowNumList.Add(-1);
                    }
                    else
                    {
                        firstRowNumList.Add(ParseCountTimes(firstRowDataSummaryArray[i]));
                    }
                }
                monthStat.MonthlyHostModesCount.Add(AnalyzeModes[j], firstRowNumList.ToArray());
            }
            #endregion

            //停机有效判断
            List<int> stopCountByDay = new List<int>();
            // The stop row comes right after the 12 mode rows, at index 20.
            string[] stopInfos = data[index++].Split(vSplitStr);
            if (null == stopInfos || stopInfos.Length != cellCountPerRow)
            {
                return false;
            }
            // Unlike the mode rows, this list has only dayCount entries and no -1 padding for
            // missing days.
            for (int k = 1; k <= dayCount; ++k)
            {
                int parsedIntValue = ParseCountTimes(stopInfos[k]);
                stopCountByDay.Add(parsedIntValue);
            }
            // A day counts as stopped when its cell parsed to 0; blank cells (-1) count as neither
            // stopped nor effective.
            monthStat.StopDays = stopCountByDay.Where(m => m == 0).Count();
            monthStat.EffectiveCount = stopCountByDay.Where(m => m > 0).Sum();

            int validDays = stopCountByDay.Where(m => m > 0).Count();
            if (validDays > 0)
            {
                // Rounds up over the days with a positive count: 10 runs over 3 days gives
                // Ceiling(3.33) = 4.
                monthStat.AverageCount = (int)Math.Ceiling((double)monthStat.EffectiveCount / validDays);
            }
            else
            {
                monthStat.AverageCount = 0;
            }

            statInfo.MonthsStat = monthStat;
            statInfo.StatReportType = StatReportType.Month;
            return true;
        }

        /// <summary>
        /// Reads one or more 18-line blocks after the header, each block giving one
        /// AnnalSummaryStat. A failed check ends the loop and keeps the blocks already read; the
        /// parse fails only when no block was read or the first mode label is wrong.
        /// </summary>
        private static bool ParseYearReportDat(string[] data, SampleStatisticsInfo statInfo)
        {
            const char vSplitStr = '\t';
            if (data == null || statInfo == null || data.Length < ReportHeadCount)
            {
                return false;
            }
            int index = 0;

            #region 年度报告处理
            ++index;//年度统计中此行数据可以无视
            ParseReportTitleInfo(data, statInfo, ref index);

            List<AnnalSummaryStat> annalSummaryStats = new List<AnnalSummaryStat>();
            // 14 cells per row: a label, 12 month cells, and one more cell that is not read.
            int totalColNum = 14;//总月数+月份模式列车
            // The loop has no condition and stops only through one of the breaks below.
            for (int i = 0;;++ i)
            {
                #region
                // Block i is read only if the line count is at least 5 + 18*(i+1); block 0 therefore
                // needs at least 23 lines.
                if (data.Length < ReportHeadCount + AnnalReportRowCount * (i + 1))
                {
                    //退出年度统计条目解析
                    break;
                }
                // This month row's first cell supplies the year used for StatYearBegin and
                // StatYearEnd.
                string[] rowDataSummaryArray1 = data[index++].Split(vSplitStr);//第一行 月份行
                if (null == rowDataSummaryArray1 || rowDataSummaryArray1.Length != totalColNum)
                {
                    break;
                }
                // Two rows are skipped, so the mode rows start 3 lines into the block.
                ++index;
                ++index;

                #region//分析模式行数和行号不确定
                AnnalSummaryStat yearStat = new AnnalSummaryStat();
                for (int j = 0; j < AnalyzeModes.Count; j++ )
                {
                    string[] monthCountsArray = data[index++].Split(vSplitStr);
                    if (null == monthCountsArray || monthCountsArray.Length != totalColNum)
                    {
                        // This break leaves only the mode loop; the block is still read from the
                        // next row on, with the remaining modes missing from AnnalHostModesCount.
                        break;
                    }
                    // A wrong label on the very first mode row rejects the whole report instead of
                    // ending the loop.
                    if (i == 0 && j == 0 && "WholeBloodCD" != monthCountsArray[0])
                    {
                        return false;
                    }

                    List<int> monthlyCount = new List<int>();
                    for (int k = 1; k <= 12; ++k)
                    {
                        monthlyCount.Add(ParseCountTimes(monthCountsArray[k]));
                    }
                    yearStat.AnnalHostModesCount.Add(AnalyzeModes[j], monthlyCount.ToArray());
                }
                #endregion

                // The effective, stop and average rows follow the 12 mode rows in that order.
                string[] effectiveInfos = data[index++].Split(vSplitStr);
                string[] stopInfos = data[index++].Split(vSplitStr);
                string[] averageInfos = data[index++].Split(vSplitStr);
                List<int> effectiveCountByMonth = new List<int>();
                List<int> stopCountByMonth = new List<int>();
                List<int> averageCountByMonth = new List<int>();
                if (null == effectiveInfos || null == stopInfos || null == averageInfos || effectiveInfos.Length != totalColNum
                    || stopInfos.Length != totalColNum || averageInfos.Length != totalColNum || rowDataSummaryArray1.Length != totalColNum)
                {
                    break;
                }
                for (int i1 = 1; i1 <= 12; ++i1)
                {
                    effectiveCountByMonth.Add(ParseCountTimes(effectiveInfos[i1]));
                    stopCountByMonth.Add(ParseCountTimes(stopInfos[i1]));
                    averageCountByMonth.Add(ParseCountTimes(averageInfos[i1]));
                }
                yearStat.EffectiveCount = effectiveCountByMonth.ToArray();
                yearStat.StopDays = stopCountByMonth.ToArray();
                yearStat.AverageCount = averageCountByMonth.ToArray();

                #region 计算统计截止年份
                int statYear = 0;
                string pattern = "[0-9]+";
                // Takes the first run of digits in the month row's label; a label holding no digit
                // ends the loop.
                Match m = Regex.Match(rowDataSummaryArray1[0], pattern);
                if (null == m || false == m.Success || false == int.TryParse(m.Value, out statYear))
                {
                    break;
                }

                Predicate<int> validityJudgement = value => -1 != value;
                // The first and last months whose effective cell was not blank. If only the cells
                // for months 3 to 10 hold values, the indices are 2 and 9, giving begin month 3
                // and end month 10 of statYear.
                int statStartMonthIndex = effectiveCountByMonth.FindIndex(validityJudgement);
                int statEndMonthIndex = effectiveCountByMonth.FindLastIndex(validityJudgement);
                //开始月的明细月份会在前面，没有有效数据的在后面 
                if (statStartMonthIndex < 0 || statStartMonthIndex >= 12 || statEndMonthIndex < 0 || statEndMonthIndex >= 12 || statStartMonthIndex > statEndMonthIndex)
                {
                    break;
                }
                yearStat.StatYearBegin = new DateTime(statYear, 1 + statStartMonthIndex, 1);
                yearStat.StatYearEnd = new DateTime(statYear, 1 + statEndMonthIndex, 1);
                #endregion
                // A block is added only after every check above has passed.
                annalSummaryStats.Add(yearStat);
                #endregion
            }

            // A year report with no readable block fails.
            if (annalSummaryStats.Count <= 0)
            {
                return false;
            }
            statInfo.YearStat = annalSummaryStats.ToArray();
            statInfo.StatReportType = StatReportType.Year;
            #endregion
            return true;
        }

        /// <summary>
        /// Twelve mode names in file row order; the first one is the label checked on the first
        /// mode row.
        /// </summary>
        private static List<string> InitAnalyzeMode()
        {
            return new List<string> { "WholeBloodCD", "WholeBloodCBC", "WholeBloodCrp", "WholeBloodCDC",
                                "PeripheralWholeBloodCD", "PeripheralWholeBloodCBC", "PeripheralWholeBloodCRP", "PeripheralWholeBloodCDC",
                                "PreDilutionCD", "PreDilutionCBC", "PreDilutionCRP", "PreDilutionCDC" };
        }
    }
}
