/*
 * Parses the older plain-text statistics layout. It takes the same path as BC53CRPParser through
 * decryption, checksum, version marker and line cleanup, but each report holds one summary count
 * per day or per month, stored under the key "SummaryMode", and IsSubsectionMode is set to false.
 * Month reports are four pairs of rows, a day-number row followed by a count row of up to eight
 * days. Year reports are repeated four-row blocks, and the year may come either from each block's
 * month row or from the title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace XQDatParser
{
    /// <summary>
    /// 原始日志版本
    /// </summary>
    internal class OriginDatParser : OriginDatParserBase
    {
        private static OriginDatParser instance = new OriginDatParser();
        internal static OriginDatParser Instance { get { return instance; } }

        /// <summary>
        /// 8 is both the minimum number of body lines (5 + 8 = 13) and the number of day cells read
        /// from each count row; 8 &gt;&gt; 1 gives 4 row pairs, which cover 4 * 8 = 32 slots,
        /// enough for 31 days.
        /// </summary>
        private const int MonthlyReportRowCount = 8;//月度表行数,有完全没有的月份数据，不能固定
        /// <summary>
        /// Each yearly block has 4 rows: month row, effective row, stop row, average row.
        /// </summary>
        private const int AnnalReportRowCount = 4;//年度表行数

        private OriginDatParser()
        {
        }

        /// <summary>
        /// Returns false at the first failing stage; only the final Parse step assigns statInfo,
        /// and it assigns a non-null value even when it returns false.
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
            byte[] decStatBytes = encrypter.Decrypt(data, HeadInfoByteCount, data.Length - HeadInfoByteCount, ref ret);
            if (!ret)
            {
                return false;
            }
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

        private static bool Parse(string decryptedData, out SampleStatisticsInfo statInfo)
        {
            statInfo = new SampleStatisticsInfo();
            //普通版 '\r\n'可能也是数据，所以用'\r'来分割
            const char rowSplitStr = '\r';
            const char vSplitStr = '\t';
            // Rows are split on '\r' alone, so a '\n' stays at the start of the following line.
            string[] data = decryptedData.Split(new char[] { rowSplitStr }, StringSplitOptions.None);
            if (null == data || data.Length <= 0)
            {
                return false;
            }

            #region 整理数据
            List<string> formattedLines = new List<string>();
            data.ToList().ForEach(m =>
            {
                // Lines made only of tabs become empty and are dropped, so row positions count
                // non-blank lines only.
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
            // A non-blank title that does not end in a parenthesised year-month is read as a year
            // report.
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
            ParseReportTitleInfo(data, statInfo, ref index);

            if (data.Length < ReportHeadCount + MonthlyReportRowCount)
            {
                return false;
            }

            int dayCount = DateTime.DaysInMonth(reportMonth.Year, reportMonth.Month);
            int rowCount = MonthlyReportRowCount >> 1;

            MonthSummaryStat monthStat = new MonthSummaryStat();
            monthStat.StatMonth = reportMonth;
            // All 31 slots start at -1, so days past the month's end or with missing cells stay
            // -1.
            int[] monthlyData = Enumerable.Repeat(-1, 31).ToArray();
            for (int j = 0; j < rowCount; ++j )
            {
                // Skips the day-number title row of the pair.
                ++ index;//当月天数的行标题
                string[] monthlyArr2 = data[index++].Split(vSplitStr);//月度表最后一个数据列时总次数

                if (monthlyArr2 == null)
                {
                    return false;
                }
                for (int k = 1; k < monthlyArr2.Length; ++k)
                {
                    // Maps pair j and cell k to a day slot: j = 1, k = 3 gives i = 8 + 2 = 10, the
                    // 11th day.
                    int i = j * MonthlyReportRowCount + k - 1;
                    // Reads at most 8 day cells per row and stops at the month's end: in a 30-day
                    // month, pair j = 3 stops at k = 7 because i = 30.
                    if (k >= MonthlyReportRowCount + 1 || i >= dayCount)
                    {
                        break;
                    }
                    monthlyData[i] = ParseCountTimes(monthlyArr2[k]);
                }
            }
            //停机有效判断
            monthStat.StopDays = monthlyData.Where(m => m == 0).Count();
            monthStat.EffectiveCount = monthlyData.Where(m => m > 0).Sum();
            // The full 31-slot array is stored, -1 padding included.
            monthStat.MonthlyHostModesCount.Add("SummaryMode", monthlyData);

            int validDays = monthlyData.Where(m => m > 0).Count();
            if (validDays > 0)
            {
                // Rounds up over days with a positive count: 10 over 3 days gives 4.
                monthStat.AverageCount = (int)Math.Ceiling((double)monthStat.EffectiveCount / validDays);
            }
            else
            {
                monthStat.AverageCount = 0;
            }

            statInfo.MonthsStat = monthStat;
            statInfo.IsSubsectionMode = false;//v1的是混合模式，无法判断
            statInfo.StatReportType = StatReportType.Month;
            return true;
        }

        private static bool ParseYearReportDat(string[] data, SampleStatisticsInfo statInfo)
        {
            const char vSplitStr = '\t';
            if (data == null || statInfo == null || data.Length < ReportHeadCount)
            {
                return false;
            }
            int index = 0;
            string reportTitle = data[index++];
            // Year from the title, used only when a block's month row holds no digits; -1 when it
            // cannot be read.
            int yearValue = GetReportYear(reportTitle);
            ParseReportTitleInfo(data, statInfo, ref index);

            List<AnnalSummaryStat> annalSummaryStats = new List<AnnalSummaryStat>();
            int totalColNum = 14;//总月数+月份模式列车

            // Block i is read only while 5 + 4*(i+1) does not exceed the line count; with 13 lines
            // blocks 0 and 1 are read.
            for (int i = 0; ReportHeadCount + AnnalReportRowCount * (i + 1) <= data.Length; ++i) 
            {
                string[] rowDataSummaryArray1 = data[index++].Split(vSplitStr);//第一行 月份行
                string[] effectiveInfos = data[index++].Split(vSplitStr);
                string[] stopInfos = data[index++].Split(vSplitStr);
                string[] averageInfos = data[index++].Split(vSplitStr);
                List<int> effectiveCountByMonth = new List<int>();
                List<int> stopCountByMonth = new List<int>();
                List<int> averageCountByMonth = new List<int>();

                if (null == effectiveInfos || null == stopInfos || null == averageInfos || null == averageInfos ||
                    effectiveInfos.Length != totalColNum || stopInfos.Length != totalColNum || averageInfos.Length != totalColNum || rowDataSummaryArray1.Length != totalColNum)
                {
                    // Any row with other than 14 cells ends the loop and keeps the blocks already
                    // read.
                    break;//退出年度统计条目解析
                }

                AnnalSummaryStat yearStat = new AnnalSummaryStat();

                for (int j = 1; j <= 12; ++j)
                {
                    effectiveCountByMonth.Add(ParseCountTimes(effectiveInfos[j]));
                    stopCountByMonth.Add(ParseCountTimes(stopInfos[j]));
                    averageCountByMonth.Add(ParseCountTimes(averageInfos[j]));
                }
                yearStat.EffectiveCount = effectiveCountByMonth.ToArray();
                yearStat.StopDays = stopCountByMonth.ToArray();
                yearStat.AverageCount = averageCountByMonth.ToArray();
                // The same array as EffectiveCount is stored under "SummaryMode".
                yearStat.AnnalHostModesCount.Add("SummaryMode", yearStat.EffectiveCount);
                #region 计算统计截止年份
                int statYear = 0;
                string pattern = "[0-9]+";
                // Uses the first digit run in the month row's label; with no digits it falls back
                // to the title's year, and the loop ends when that is not positive.
                Match m = Regex.Match(rowDataSummaryArray1[0], pattern);
                if (null == m || false == m.Success || false == int.TryParse(m.Value, out statYear))
                {
                    if (yearValue <= 0)
                    {
                        break;
                    }
                    statYear = yearValue;
                }
                Predicate<int> validityJudgement = value => -1 != value;
                // First and last months whose effective cell was not blank set the begin and end
                // month, for example indices 2 and 9 give months 3 and 10.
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
                annalSummaryStats.Add(yearStat);
            }

            // A year report fails only when no block passed every check.
            if (annalSummaryStats.Count <= 0)
            {
                return false;
            }
            statInfo.YearStat = annalSummaryStats.ToArray();
            statInfo.IsSubsectionMode = false;//不是分段模式v1.0的Dat，
            statInfo.StatReportType = StatReportType.Year;
            return true;
        }

        /// <summary>
        /// 年度统计报表首行文本信息：统计2013年度仪器主机的计数
        /// </summary>
        /// <param name="text"></param>
        /// <returns>像没有得到正确报表年份数据的时候返回:-1</returns>
        private static int GetReportYear(string text)
        {
            // Takes the last part after splitting on '(' and ')'. A title of the form A(digits)
            // returns those digits as an int. A title of the form A(digits)B returns -1 because
            // its last part is B, and text with no parenthesis returns -1 because it has only one
            // part.
            int year = -1;
            if (string.IsNullOrEmpty(text))
            {
                return -1;
            }

            string[] parts = text.Split(new char[] { '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
            {
                return -1;
            }
            string lv = parts.Last();
            if (!int.TryParse(lv, out year))
            {
                return -1;
            }
            return year;
        }
    }
}
