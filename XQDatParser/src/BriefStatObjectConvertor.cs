/*
 * Converts SampleStatisticsInfo objects to and from nested dictionaries built from strings, ints,
 * int arrays, lists and dictionaries, keyed by the constants below. Writing runs
 * ConvertStatisticToDic, then GetStatisticDetailInfo, then the monthly or annual builder, then
 * GetHostModesCountInfo, and stamps the last entry of StatVersion. Reading runs the other way:
 * ConvertDicToStatistic checks the version, ConvertDicToStatisticDetail reads each field and falls
 * back to a default when a key is missing or has the wrong type, and the monthly, annual and
 * per-mode readers check types and array lengths. On input, nested objects must be
 * IDictionary<string, object> and arrays must be object[]; any other shape is treated as absent. A
 * result is returned only when the statistics section for its report type passes these checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using XQDatParser;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace XQDatParser
{
    /// <summary>
    /// Has only static members and no mutable state besides the StatVersion array, so its methods
    /// can be called in any order.
    /// </summary>
    internal class BriefStatObjectConvertor
    {

        #region -- Constant Field --

        /// <summary>
        /// Key of the top-level version string, which ConvertDicToStatistic checks before reading
        /// anything else.
        /// </summary>
        internal const string Version = "Version";
        /// <summary>
        /// Key of the top-level entry that holds the whole detail dictionary.
        /// </summary>
        internal const string SampleStat = "SampleStat";
        internal const string Serial = "Serial";
        /// <summary>
        /// Holds the same text as Mode, so the machine model and each host-mode entry's mode name
        /// share one key string at different nesting levels.
        /// </summary>
        internal const string MachineType = "Mode";
        internal const string InstallDate = "InstallDate";
        internal const string ExportDate = "ExportDate";
        internal const string ReportType = "ReportType";
        /// <summary>
        /// Key of the monthly section, which is written only for Month reports and is otherwise
        /// null.
        /// </summary>
        internal const string MonthlyStat = "MonthlyStat";
        internal const string StatMonth = "StatMonth";
        internal const string EffectiveCount = "EffectiveCount";
        internal const string StopDays = "StopDays";
        internal const string AverageCount = "AverageCount";
        /// <summary>
        /// Key of the per-mode list, which holds 31 daily counts per mode in a monthly section and
        /// 12 monthly counts per mode in an annual one.
        /// </summary>
        internal const string HostModesCount = "HostModesCount";
        internal const string Mode = "Mode";
        internal const string Count = "Count";
        /// <summary>
        /// Key of the annual section, a list of year dictionaries that is written only for Year
        /// reports.
        /// </summary>
        internal const string AnnalStat = "AnnalStat";
        internal const string StatYearBegin = "StatYearBegin";
        internal const string StatYearEnd = "StatYearEnd";     
        /// <summary>
        /// Shared date layout for every date written or read: four-digit year, two-digit month,
        /// two-digit day, parsed and formatted with the invariant culture.
        /// </summary>
        private const string BriefDateFormt = "yyyyMMdd";
        /// <summary>
        /// Wire text for StatReportType.Year; reading matches it with an exact, case-sensitive
        /// comparison.
        /// </summary>
        private const string AnnalReportType = "Annal";
        /// <summary>
        /// Wire text for StatReportType.Month; reading matches it with the same exact comparison.
        /// </summary>
        private const string MonthlyReportType = "Month";
        /// <summary>
        /// Versions accepted on read; the last element is the one written on export, so a new
        /// version must be appended at the end.
        /// </summary>
        private static string[] StatVersion = new string[]{ "1.0" };

        #endregion

        #region -- General Method --

        /// <summary>
        /// Builds the top-level dictionary with exactly two keys: the current version and the
        /// detail dictionary for statInfo. statInfo must not be null, because the detail builder
        /// reads its properties directly.
        /// </summary>
        internal static Dictionary<string, object> ConvertStatisticToDic(SampleStatisticsInfo statInfo)
        {
            Dictionary<string, object> statResultDic = new Dictionary<string, object>();
            // Takes the last element of StatVersion, which is "1.0" while the array holds a single
            // entry.
            statResultDic.Add(BriefStatObjectConvertor.Version, BriefStatObjectConvertor.StatVersion[BriefStatObjectConvertor.StatVersion.Length - 1]);
            statResultDic.Add(BriefStatObjectConvertor.SampleStat, BriefStatObjectConvertor.GetStatisticDetailInfo(statInfo));
            return statResultDic;
        }

        /// <summary>
        /// Reverses ConvertStatisticToDic. isSuccess is set to true only when the version is
        /// accepted, SampleStat is a dictionary, and the detail reader reports success; in every
        /// other case the method returns null with isSuccess false.
        /// </summary>
        internal static SampleStatisticsInfo ConvertDicToStatistic(Dictionary<string, object> statInfoDic, ref bool isSuccess)
        {
            isSuccess = false;
            SampleStatisticsInfo sampleStatisticsInfo = null;

            // An entry that is missing, empty or unknown ends the read before any other field is
            // looked at.
            if (!BriefStatObjectConvertor.VersionCheck(statInfoDic))
            {
                return sampleStatisticsInfo;
            }

            object value = null;
            if (statInfoDic.TryGetValue(BriefStatObjectConvertor.SampleStat, out value))
            {
                var statDic = value as IDictionary<string, object>;
                if (statDic != null)
                {
                    sampleStatisticsInfo = BriefStatObjectConvertor.ConvertDicToStatisticDetail(statDic, ref isSuccess);
                }
            }

            // Discards a partly filled object, so callers see either a validated result or null.
            if (!isSuccess)
            {
                sampleStatisticsInfo = null;
            }
            return sampleStatisticsInfo;
        }

        /// <summary>
        /// Fills a new SampleStatisticsInfo field by field. Missing or badly typed values become
        /// defaults rather than errors, and success depends only on the report type and its
        /// matching section. A Month report needs MonthsStat; a Year report needs at least one
        /// valid year. An Invalid or unknown type never succeeds, even when both sections are
        /// present.
        /// </summary>
        private static SampleStatisticsInfo ConvertDicToStatisticDetail(IDictionary<string, object> statInfoDic, ref bool isSuccess)
        {
            isSuccess = false;
            SampleStatisticsInfo sampleStatisticsInfo = new SampleStatisticsInfo();
            object value = null;
            string valueString = string.Empty;
            DateTime dateTime = DateTime.MinValue;

            // Serial
            if (statInfoDic.TryGetValue(BriefStatObjectConvertor.Serial, out value))
            {
                valueString = value as string;
                // A non-string value and an empty string both give an empty Serial, so Serial is
                // never null after a read.
                sampleStatisticsInfo.Serial = string.IsNullOrEmpty(valueString) ? string.Empty : valueString;
            }
            else
            {
                sampleStatisticsInfo.Serial = string.Empty;
            }

            // Mode
            if (statInfoDic.TryGetValue(BriefStatObjectConvertor.MachineType, out value))
            {
                valueString = value as string;
                // Uses the same "Mode" key and the same empty-string default as Serial.
                sampleStatisticsInfo.Model = string.IsNullOrEmpty(valueString) ? string.Empty : valueString;
            }
            else
            {
                sampleStatisticsInfo.Model = string.Empty;
            }

            // InstallDate
            if (statInfoDic.TryGetValue(BriefStatObjectConvertor.InstallDate, out value))
            {
                valueString = value as string;
                if (BriefStatObjectConvertor.ConvertToDateTime(valueString, out dateTime))
                {
                    sampleStatisticsInfo.InstallDate = dateTime;
                }
                else
                {
                    // InstallDate is nullable, so an unreadable date becomes null rather than a
                    // sentinel.
                    sampleStatisticsInfo.InstallDate = null;
                }
            }
            else
            {
                sampleStatisticsInfo.InstallDate = null;
            }

            // ExportDate
            if (statInfoDic.TryGetValue(BriefStatObjectConvertor.ExportDate, out value))
            {
                valueString = value as string;
                if (BriefStatObjectConvertor.ConvertToDateTime(valueString, out dateTime))
                {
                    sampleStatisticsInfo.ExportDate = dateTime;
                }
                else
                {
                    // ExportDate is not nullable, so an unreadable value becomes
                    // DateTime.MinValue. The writer formats that value as "00010101", which this
                    // parser reads back as MinValue again.
                    sampleStatisticsInfo.ExportDate = DateTime.MinValue;
                }
            }
            else
            {
                sampleStatisticsInfo.ExportDate = DateTime.MinValue;
            }

            // ReportType
            if (statInfoDic.TryGetValue(BriefStatObjectConvertor.ReportType, out value))
            {
                valueString = value as string;
                // Any text other than the exact Month or Annal strings gives
                // StatReportType.Invalid, which makes the final success check fail.
                sampleStatisticsInfo.StatReportType = BriefStatObjectConvertor.GetReportType(valueString);
            }
            else
            {
                sampleStatisticsInfo.StatReportType = StatReportType.Invalid;
            }

            // MonthlyStat
            if (statInfoDic.TryGetValue(BriefStatObjectConvertor.MonthlyStat, out value))
            {
                var monthData = value as IDictionary<string, object>;
                // GetMonthlyStatInfo returns null when no valid per-mode entry remains, so a Month
                // report whose daily counts are all malformed fails as a whole.
                sampleStatisticsInfo.MonthsStat = null == monthData ? null : GetMonthlyStatInfo(monthData);
            }
            else
            {
                sampleStatisticsInfo.MonthsStat = null;
            }

            // YearStat
            if (statInfoDic.TryGetValue(BriefStatObjectConvertor.AnnalStat, out value))
            {
                var yearDatas = value as object[];
                // A JSON-style array must arrive as object[]; a List or any other collection type
                // is treated as missing.
                sampleStatisticsInfo.YearStat = null == yearDatas ? null : GetAnnalStatInfo(yearDatas);
            }
            else
            {
                sampleStatisticsInfo.YearStat = null;
            }

            if (StatReportType.Month == sampleStatisticsInfo.StatReportType)
            {
                isSuccess = !(null == sampleStatisticsInfo.MonthsStat);
            }
            else if(StatReportType.Year == sampleStatisticsInfo.StatReportType)
            {
                // GetAnnalStatInfo drops invalid years and can return an empty array, so an empty
                // array is treated as failure in the same way as null.
                isSuccess = null != sampleStatisticsInfo.YearStat && sampleStatisticsInfo.YearStat.Length > 0;
            }
            return sampleStatisticsInfo;
        }

        /// <summary>
        /// Parses an eight-digit year-month-day string exactly. It returns false for null or empty
        /// input and for any parse error that ExceptionHelper.IsCritialException does not flag;
        /// flagged exceptions are rethrown. dateTime is MinValue whenever the result is false.
        /// </summary>
        private static bool ConvertToDateTime(string dateString, out DateTime dateTime)
        {
            dateTime = DateTime.MinValue;
            try
            {
                if (string.IsNullOrEmpty(dateString))
                {
                    return false;
                }
                dateTime = DateTime.ParseExact(dateString, BriefStatObjectConvertor.BriefDateFormt, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception exception)
            {
                if (ExceptionHelper.IsCritialException(exception))
                {
                    throw;
                }

                return false;
            }
        }

        /// <summary>
        /// Succeeds only when the Version entry is a non-empty string that is listed in
        /// StatVersion, compared case-sensitively.
        /// </summary>
        private static bool VersionCheck(Dictionary<string, object> statInfoDic)
        {
            bool isRight = false;
            object value = null;
            if (statInfoDic.TryGetValue(BriefStatObjectConvertor.Version, out value))
            {
                string version = value as string;
                if (!string.IsNullOrEmpty(version)&&BriefStatObjectConvertor.StatVersion.Contains(version))
                {
                    isRight = true;
                }
            }
            return isRight;
        }

        #endregion

        #region -- Convert SampleStatisticsInfo to Dictionary --

        /// <summary>
        /// Writes every detail key on every export. Sections that do not apply are present with a
        /// null value rather than left out, and a null Model or Serial is written as an empty
        /// string.
        /// </summary>
        private static Dictionary<string, object> GetStatisticDetailInfo(SampleStatisticsInfo statInfo)
        {
            Dictionary<string, object> statDetailInfo = new Dictionary<string, object>();
            statDetailInfo.Add("Mode", statInfo.Model == null ? string.Empty : statInfo.Model);
            statDetailInfo.Add(BriefStatObjectConvertor.Serial, statInfo.Serial == null ? string.Empty : statInfo.Serial);
            // A missing install date is written as a null value, which the reader maps back to a
            // null InstallDate.
            statDetailInfo.Add(BriefStatObjectConvertor.InstallDate, statInfo.InstallDate.HasValue ? statInfo.InstallDate.Value.ToString(BriefStatObjectConvertor.BriefDateFormt, CultureInfo.InvariantCulture) : null);
            statDetailInfo.Add(BriefStatObjectConvertor.ExportDate, statInfo.ExportDate.ToString(BriefStatObjectConvertor.BriefDateFormt, CultureInfo.InvariantCulture));
            // Passes through the enum overload of GetReportType, which writes "Annal" for any
            // value other than Month.
            statDetailInfo.Add(BriefStatObjectConvertor.ReportType, GetReportType(statInfo.StatReportType));
            statDetailInfo.Add(BriefStatObjectConvertor.MonthlyStat, GetMonthlyStatInfo(statInfo));
            statDetailInfo.Add(BriefStatObjectConvertor.AnnalStat, GetAnnalStatInfo(statInfo));
            return statDetailInfo;
        }

        /// <summary>
        /// Maps Month to "Month" and every other value, Invalid included, to "Annal", so a report
        /// with an Invalid type is exported as annual.
        /// </summary>
        private static string GetReportType(StatReportType type)
        {
            if(StatReportType.Month == type)
            {
                return BriefStatObjectConvertor.MonthlyReportType;
            }
            return BriefStatObjectConvertor.AnnalReportType;
        }

        /// <summary>
        /// Reverse mapping with exact, case-sensitive string equality; for example, "month" in
        /// lower case gives Invalid.
        /// </summary>
        private static StatReportType GetReportType(string type)
        {
            StatReportType reportType =  StatReportType.Invalid;
            if (string.IsNullOrEmpty(type))
            {
                return reportType;
            }

            if(type.Equals(BriefStatObjectConvertor.MonthlyReportType))
            {
                reportType = StatReportType.Month;
            }
            else if(type.Equals(BriefStatObjectConvertor.AnnalReportType))
            {
                reportType = StatReportType.Year;
            }
            return reportType;
        }

        /// <summary>
        /// Returns null unless the report is monthly and MonthsStat is set, so a Year report never
        /// carries a monthly section even if MonthsStat happens to hold data.
        /// </summary>
        private static Dictionary<string, object> GetMonthlyStatInfo(SampleStatisticsInfo statInfo)
        {
            if (StatReportType.Month != statInfo.StatReportType || null == statInfo.MonthsStat)
            {
                return null;
            }

            Dictionary<string, object> monthlyStatDic = new Dictionary<string, object>();
            // StatMonth is written as a full date in the shared eight-digit format, not as a
            // month-only string.
            monthlyStatDic.Add(BriefStatObjectConvertor.StatMonth, statInfo.MonthsStat.StatMonth.ToString(BriefStatObjectConvertor.BriefDateFormt, CultureInfo.InvariantCulture));
            monthlyStatDic.Add(BriefStatObjectConvertor.EffectiveCount, statInfo.MonthsStat.EffectiveCount);
            monthlyStatDic.Add(BriefStatObjectConvertor.StopDays, statInfo.MonthsStat.StopDays);
            monthlyStatDic.Add(BriefStatObjectConvertor.AverageCount, statInfo.MonthsStat.AverageCount);
            // The per-mode arrays are written as they are; their lengths are not checked here,
            // although the reader accepts only 31 entries per mode.
            monthlyStatDic.Add(BriefStatObjectConvertor.HostModesCount, GetHostModesCountInfo(statInfo.MonthsStat.MonthlyHostModesCount));
            return monthlyStatDic;
        }

        /// <summary>
        /// Returns null unless the report is annual and YearStat has at least one element. Each
        /// year becomes its own dictionary holding the dates, the three 12-entry arrays and the
        /// per-mode list.
        /// </summary>
        private static List<Dictionary<string, object>> GetAnnalStatInfo(SampleStatisticsInfo statInfo)
        {
            if (StatReportType.Year != statInfo.StatReportType || null == statInfo.YearStat || statInfo.YearStat.Length <= 0)
            {
                return null;
            }

            List<Dictionary<string, object>> yearStatList = new List<Dictionary<string, object>>();
            for (int i = 0; i < statInfo.YearStat.Length; i++)
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                dic.Add(BriefStatObjectConvertor.StatYearBegin, statInfo.YearStat[i].StatYearBegin.ToString(BriefStatObjectConvertor.BriefDateFormt, CultureInfo.InvariantCulture));
                dic.Add(BriefStatObjectConvertor.StatYearEnd, statInfo.YearStat[i].StatYearEnd.ToString(BriefStatObjectConvertor.BriefDateFormt, CultureInfo.InvariantCulture));
                dic.Add(BriefStatObjectConvertor.EffectiveCount, statInfo.YearStat[i].EffectiveCount);
                dic.Add(BriefStatObjectConvertor.StopDays, statInfo.YearStat[i].StopDays);
                dic.Add(BriefStatObjectConvertor.AverageCount, statInfo.YearStat[i].AverageCount);
                // As with the monthly section, the writer does not check array lengths; the reader
                // accepts only 12 entries per array and per mode.
                dic.Add(BriefStatObjectConvertor.HostModesCount, GetHostModesCountInfo(statInfo.YearStat[i].AnnalHostModesCount));
                yearStatList.Add(dic);
            }
            return yearStatList;
        }

        /// <summary>
        /// Turns the mode-to-counts map into a list of two-key dictionaries, one with Mode and
        /// Count per mode. A null or empty map gives null, and the reader rejects a null list just
        /// as it rejects an empty one.
        /// </summary>
        private static List<Dictionary<string, object>> GetHostModesCountInfo(Dictionary<string, int[]> hostModesCount)
        {
            List<Dictionary<string, object>> monthlyHostModesCount = new List<Dictionary<string, object>>();
            if (null == hostModesCount || hostModesCount.Count <= 0)
            {
                return null;
            }

            Dictionary<string, object> dic;
            foreach (var item in hostModesCount)
            {
                dic = new Dictionary<string, object>();
                dic.Add(BriefStatObjectConvertor.Mode, item.Key);
                dic.Add(BriefStatObjectConvertor.Count, item.Value);
                monthlyHostModesCount.Add(dic);
            }
            return monthlyHostModesCount;
        }

        #endregion

        #region -- Convert Dictionary to SampleStatisticsInfo --

        /// <summary>
        /// Reads one monthly section. Missing or non-int scalar values become 0, and a missing or
        /// unreadable StatMonth becomes MinValue. The whole section is returned as null unless at
        /// least one mode entry with exactly 31 daily counts survives.
        /// </summary>
        private static MonthSummaryStat GetMonthlyStatInfo(IDictionary<string, object> monthDataDic)
        {
            bool isSuccess = false;             // if success, return when monthlyHostModesCount is right.
            MonthSummaryStat monthStatInfo = new MonthSummaryStat();
            object value = null;
            string valueString = string.Empty;
            DateTime dateTime = DateTime.MinValue;

            // StatMonth
            if (monthDataDic.TryGetValue(BriefStatObjectConvertor.StatMonth, out value))
            {
                valueString = value as string;
                if (BriefStatObjectConvertor.ConvertToDateTime(valueString, out dateTime))
                {
                    monthStatInfo.StatMonth = dateTime;
                }
                else
                {
                    monthStatInfo.StatMonth = DateTime.MinValue;
                }
            }
            else
            {
                monthStatInfo.StatMonth = DateTime.MinValue;
            }

            // EffectiveCount
            if (monthDataDic.TryGetValue(BriefStatObjectConvertor.EffectiveCount, out value))
            {
                // The pattern match accepts only a boxed int; a boxed long or a numeric string
                // falls through to 0.
                if (value is int)
                {
                    monthStatInfo.EffectiveCount = (int)value;
                }
                else
                {
                    monthStatInfo.EffectiveCount = 0;
                }
            }
            else
            {
                monthStatInfo.EffectiveCount = 0;
            }

            // StopDays
            if (monthDataDic.TryGetValue(BriefStatObjectConvertor.StopDays, out value))
            {
                if (value is int)
                {
                    monthStatInfo.StopDays = (int)value;
                }
                else
                {
                    monthStatInfo.StopDays = 0;
                }
            }
            else
            {
                monthStatInfo.StopDays = 0;
            }

            // AvgCount
            if (monthDataDic.TryGetValue(BriefStatObjectConvertor.AverageCount, out value))
            {
                if (value is int)
                {
                    monthStatInfo.AverageCount = (int)value;
                }
                else
                {
                    monthStatInfo.AverageCount = 0;
                }
            }
            else
            {
                monthStatInfo.AverageCount = 0;
            }

            // MonthlyHostModesCount
            if (monthDataDic.TryGetValue(BriefStatObjectConvertor.HostModesCount, out value))
            {
                object[] monthlyHostModesCount = value as object[];
                // 31 is the required length of each mode's daily array; a mode with 30 entries is
                // dropped rather than padded.
                monthStatInfo.MonthlyHostModesCount = null == monthlyHostModesCount ? null : GetHostModesCountInfo(monthlyHostModesCount, 31);
            }
            else
            {
                monthStatInfo.MonthlyHostModesCount = null;
            }

            isSuccess = null != monthStatInfo.MonthlyHostModesCount && monthStatInfo.MonthlyHostModesCount.Count > 0;
            if (!isSuccess)
            {
                monthStatInfo = null;
            }
            return monthStatInfo;
        }

        /// <summary>
        /// Keeps only items that are dictionaries and that GetAnnalSummaryStat accepts, in their
        /// original order; rejected years are skipped silently, so the result can be empty.
        /// </summary>
        private static AnnalSummaryStat[] GetAnnalStatInfo(object[] yearDataDics)
        {
            List<AnnalSummaryStat> annalSummaryStats = new List<AnnalSummaryStat>();
            foreach (var item in yearDataDics)
            {
                var yearDataDic = item as IDictionary<string, object>;
                if (null != yearDataDic)
                {
                    bool isSuccess = false;
                    AnnalSummaryStat yearStatInfo = GetAnnalSummaryStat(yearDataDic, ref isSuccess);
                    if (isSuccess)
                    {
                        annalSummaryStats.Add(yearStatInfo);
                    }
                }
            }
            return annalSummaryStats.ToArray();
        }

        /// <summary>
        /// Reads one year. Each of the three count arrays must have exactly 12 ints, or it is
        /// replaced by twelve -1 values. The year is accepted only when at least one mode has a
        /// valid 12-entry count array.
        /// </summary>
        private static AnnalSummaryStat GetAnnalSummaryStat(IDictionary<string, object> yearDataDic, ref bool isSuccess)
        {
            AnnalSummaryStat annalStatInfo = new AnnalSummaryStat();
            isSuccess = false;
            object value = null;
            string valueString = string.Empty;
            DateTime dateTime = DateTime.MinValue;

            // StatYearBegin
            if (yearDataDic.TryGetValue(BriefStatObjectConvertor.StatYearBegin, out value))
            {
                valueString = value as string;
                if (BriefStatObjectConvertor.ConvertToDateTime(valueString, out dateTime))
                {
                    annalStatInfo.StatYearBegin = dateTime;
                }
                else
                {
                    annalStatInfo.StatYearBegin = DateTime.MinValue;
                }
            }
            else
            {
                annalStatInfo.StatYearBegin = DateTime.MinValue;
            }

            // StatYearEnd
            if (yearDataDic.TryGetValue(BriefStatObjectConvertor.StatYearEnd, out value))
            {
                valueString = value as string;
                if (BriefStatObjectConvertor.ConvertToDateTime(valueString, out dateTime))
                {
                    annalStatInfo.StatYearEnd = dateTime;
                }
                else
                {
                    annalStatInfo.StatYearEnd = DateTime.MinValue;
                }
            }
            else
            {
                annalStatInfo.StatYearEnd = DateTime.MinValue;
            }

            // EffectiveCount
            if (yearDataDic.TryGetValue(BriefStatObjectConvertor.EffectiveCount, out value))
            {
                int[] validCount = GetCountInfo(value);
                if (null != validCount && 12 == validCount.Length)
                {
                    annalStatInfo.EffectiveCount = validCount;
                }
                else
                {
                    // With twelve -1 values, AnnalSummaryStat.TotalEffectiveCount sums to -12,
                    // whereas TatalAverageCount drops negative entries and falls back to 0.
                    annalStatInfo.EffectiveCount = Enumerable.Repeat(-1, 12).ToArray();
                }
            }
            else
            {
                annalStatInfo.EffectiveCount = Enumerable.Repeat(-1, 12).ToArray();
            }

            // StopDays
            if (yearDataDic.TryGetValue(BriefStatObjectConvertor.StopDays, out value))
            {
                int[] stopDays = GetCountInfo(value);
                if (null != stopDays && 12 == stopDays.Length)
                {
                    annalStatInfo.StopDays = stopDays;
                }
                else
                {
                    annalStatInfo.StopDays = Enumerable.Repeat(-1, 12).ToArray();
                }
            }
            else
            {
                annalStatInfo.StopDays = Enumerable.Repeat(-1, 12).ToArray();
            }

            // AvgCount
            if (yearDataDic.TryGetValue(BriefStatObjectConvertor.AverageCount, out value))
            {
                int[] avgCount = GetCountInfo(value);
                if (null != avgCount && 12 == avgCount.Length)
                {
                    annalStatInfo.AverageCount = avgCount;
                }
                else
                {
                    annalStatInfo.AverageCount = Enumerable.Repeat(-1, 12).ToArray();
                }
            }
            else
            {
                annalStatInfo.AverageCount = Enumerable.Repeat(-1, 12).ToArray();
            }

            // AnnalHostModesCount
            if (yearDataDic.TryGetValue(BriefStatObjectConvertor.HostModesCount, out value))
            {
                object[] hostModesCount = value as object[];
                // 12 is the required per-mode array length for a year, one entry per month.
                annalStatInfo.AnnalHostModesCount = null == hostModesCount ? null : GetHostModesCountInfo(hostModesCount, 12);
            }
            else
            {
                annalStatInfo.AnnalHostModesCount = null;
            }

            isSuccess = null != annalStatInfo.AnnalHostModesCount && annalStatInfo.AnnalHostModesCount.Count > 0;
            if (!isSuccess)
            {
                annalStatInfo = null;
            }
            return annalStatInfo;
        }

        /// <summary>
        /// Collects every entry that GetModeCountInfo accepts, each of whose arrays is exactly
        /// count long, and skips the rest. If two accepted entries share the same mode name,
        /// Dictionary.Add throws ArgumentException, and nothing here catches it.
        /// </summary>
        private static Dictionary<string, int[]> GetHostModesCountInfo(object[] datas, int count)
        {
            Dictionary<string, int[]> hostModesCount = new Dictionary<string, int[]>();
            foreach (var item in datas)
            {
                bool isSucess = false;
                KeyValuePair<string, int[]> modeCount = GetModeCountInfo(item, count, ref isSucess);
                if (isSucess)
                {
                    hostModesCount.Add(modeCount.Key, modeCount.Value);
                }
            }
            return hostModesCount;
        }

        /// <summary>
        /// Accepts data only when it is a dictionary with exactly two entries, a non-empty string
        /// under Mode, and an int array under Count whose length equals count. A dictionary with a
        /// third key is rejected even if Mode and Count are valid. On failure, the default pair is
        /// returned with isSuccess false.
        /// </summary>
        private static KeyValuePair<string, int[]> GetModeCountInfo(object data, int count, ref bool isSuccess)
        {
            isSuccess = false;
            object value = null;
            string valueString = string.Empty;
            int[] valueInt = null;
            KeyValuePair<string, int[]> modeCount = new KeyValuePair<string, int[]>();

            var modeCountInfo = data as IDictionary<string, object>;
            if (null != modeCountInfo && 2 == modeCountInfo.Count)
            {
                if (modeCountInfo.TryGetValue(BriefStatObjectConvertor.Mode, out value))
                {
                    valueString = value as string;
                }
                if (modeCountInfo.TryGetValue(BriefStatObjectConvertor.Count, out value))
                {
                    valueInt = GetCountInfo(value);
                }
            }

            if (!string.IsNullOrEmpty(valueString) && null != valueInt && count == valueInt.Length)
            {
                modeCount = new KeyValuePair<string, int[]>(valueString, valueInt);
                isSuccess = true;
            }

            return modeCount;
        }

        /// <summary>
        /// Converts an object[] of boxed ints to int[], and returns null when the input is not
        /// object[]. Cast&lt;int&gt; unboxes each element, so a null element or an element of
        /// another numeric type makes ToArray throw, and that exception is turned into null unless
        /// ExceptionHelper.IsCritialException flags it.
        /// </summary>
        private static int[] GetCountInfo(object countsObject)
        {
            int[] annalCounts = null;
            try
            {
                var counts = countsObject as Object[];
                if (counts != null)
                {
                    // ToArray forces the lazy Cast inside the try block, so a bad element is
                    // caught here rather than later in the caller.
                    annalCounts = counts.Cast<int>().ToArray();
                }
                return annalCounts;
            }
            catch (Exception exception)
            {
                if (ExceptionHelper.IsCritialException(exception))
                {
                    throw;
                }

                return null;
            }
        }

        #endregion
    }
}
