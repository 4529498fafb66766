/*
 * Turns a daily sample statistics result into a monthly statistics record for an IoT report. A
 * caller first gets the lookup table from GetSampleStatItems2IoTStr, which pairs a blood mode and
 * an analysis mode with an output name, and passes it with the statistics to
 * FillIoTSampleStatisticsInfo. That method fills the header fields and hands off to
 * FillMonthSummaryStatinfo, which works out totals, stopped days and a daily average, then calls
 * FillMonthlyHostModesCount to build one per-day count array for each statistic item.
 * CheckMultiMode and GetIoTStatItemStr decide each array's name: the bare blood mode, or the
 * table's detailed name when one blood mode has several items. All members are static and share no
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;
using XQDatParser;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;
using BloodMode = Quavito.Hematology.CommonTypes.BloodMode;
using DailySampleStatisticKey = Quavito.Hematology.CommonTypes.DailySampleStatisticKey;

namespace Quavito.Hematology.CommonComponents
{
    /// <summary>
    /// Stateless helper class: every method is static, and the name table travels between them as a
    /// parameter, so callers can reuse one table across several conversions.
    /// </summary>
    public class IoTSampleStatService
    {
        /// <summary>
        ///    转换后的结果指定一些常规内容的值
        /// </summary>
        /// <returns></returns>
        public static Dictionary<DailySampleStatisticKey, string> GetSampleStatItems2IoTStr()
        {
            // Each entry pairs a blood mode with an analysis mode word and gives the name used in
            // the report. Combined modes are keyed by the mode words joined with "+", so a key
            // such as CD plus CRP only matches statistics whose mode string was built the same
            // way. Because the collection initializer calls Add, two entries whose keys compare
            // equal would throw when the table is built. Lookups elsewhere rely on
            // DailySampleStatisticKey equality to match these newly built keys against keys from
            // the statistics.
            var statItems2IoTStr = new Dictionary<DailySampleStatisticKey, string>()
                                       {
                                           {
                                               new DailySampleStatisticKey(BloodMode.WholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.C),
                                               "WholeBloodCBC"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.WholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CD),
                                               "WholeBloodCD"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.WholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CR),
                                               "WholeBloodCR"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.WholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CN),
                                               "WholeBloodCN"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.WholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CDR),
                                               "WholeBloodCDR"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.WholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CDN),
                                               "WholeBloodCDN"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.WholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.
                                                                               CDNR),
                                               "WholeBloodCDNR"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.WholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.R),
                                               "WholeBloodRet"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.Prediluent,
                                                                           DictionaryServiceOP.AnalyzeModeWords.C),
                                               "PreDilutionCBC"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.Prediluent,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CD),
                                               "PreDilutionCD"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.Prediluent,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CR),
                                               "PreDilutionCR"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.Prediluent,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CN),
                                               "PreDilutionCN"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.Prediluent,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CDR),
                                               "PreDilutionCDR"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.Prediluent,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CDN),
                                               "PreDilutionCDN"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.Prediluent,
                                                                           DictionaryServiceOP.AnalyzeModeWords.
                                                                               CDNR),
                                               "PreDilutionCDNR"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.Prediluent,
                                                                           DictionaryServiceOP.AnalyzeModeWords.R),
                                               "PreDilutionRet"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.BodyFluid,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CD),
                                               "BodyFluidCD"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.WholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CR8X),
                                               "WholeBloodCR_PLT8X"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.WholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.
                                                                               CDR8X),
                                               "WholeBloodCDR_PLT8X"
                                               },
                                            {
                                               new DailySampleStatisticKey(BloodMode.TinyWholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CR8X),
                                               "CapBloodCR_PLT8X"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.TinyWholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.
                                                                               CDR8X),
                                               "CapBloodCDR_PLT8X"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.TinyWholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CD),
                                               "CapBloodCD"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.TinyWholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CDR),
                                               "CapBloodCDR"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.TinyWholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CR),
                                               "CapBloodCR"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.TinyWholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.C),
                                               "CapBloodCBC"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.TinyWholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.R),
                                               "CapBloodRet"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.WholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CRP),
                                               "WholeBloodCrp"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.WholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.SAA),
                                               "WholeBloodSAA"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.WholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.SAAD),
                                               "WholeBloodSAA_D"
                                               },
                                           {
                                               new DailySampleStatisticKey(
                                                   BloodMode.WholeBlood,
                                                   string.Join("+",
                                                               new[] { DictionaryServiceOP.AnalyzeModeWords.CD,
                                                                       DictionaryServiceOP.AnalyzeModeWords.CRP }
                                                               )
                                                   ),
                                               "WholeBloodCDC"
                                               },
                                           {
                                               new DailySampleStatisticKey(
                                                   BloodMode.WholeBlood,
                                                   string.Join("+",
                                                               new[] { DictionaryServiceOP.AnalyzeModeWords.CDR,
                                                                       DictionaryServiceOP.AnalyzeModeWords.CRP }
                                                               )
                                                   ),
                                               "WholeBloodCDRC"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.Prediluent,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CRP),
                                               "PreDilutionCRP"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.Prediluent,
                                                                           DictionaryServiceOP.AnalyzeModeWords.SAA),
                                               "PreDilutionSAA"
                                               },
                                           {
                                               new DailySampleStatisticKey(
                                                   BloodMode.Prediluent,
                                                   string.Join("+",
                                                               new[] { DictionaryServiceOP.AnalyzeModeWords.CD,
                                                                       DictionaryServiceOP.AnalyzeModeWords.CRP }
                                                               )
                                                   ),
                                               "PreDilutionCDC"
                                               },
                                           {
                                               new DailySampleStatisticKey(
                                                   BloodMode.Prediluent,
                                                   string.Join("+",
                                                               new[] { DictionaryServiceOP.AnalyzeModeWords.CDR,
                                                                       DictionaryServiceOP.AnalyzeModeWords.CRP }
                                                               )
                                                   ),
                                               "PreDilutionCDRC"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.TinyWholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.CRP),
                                               "CapBloodCRP"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.TinyWholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.SAA),
                                               "CapBloodSAA"
                                               },
                                           {
                                               new DailySampleStatisticKey(BloodMode.TinyWholeBlood,
                                                                           DictionaryServiceOP.AnalyzeModeWords.SAAD),
                                               "CapBloodSAA_D"
                                               },
                                           {
                                               new DailySampleStatisticKey(
                                                   BloodMode.TinyWholeBlood,
                                                   string.Join("+",
                                                               new[] { DictionaryServiceOP.AnalyzeModeWords.CD,
                                                                       DictionaryServiceOP.AnalyzeModeWords.CRP }
                                                               )
                                                   ),
                                               "CapBloodCDC"
                                               },
                                           {
                                               new DailySampleStatisticKey(
                                                   BloodMode.TinyWholeBlood,
                                                   string.Join("+",
                                                               new[] { DictionaryServiceOP.AnalyzeModeWords.CDR,
                                                                       DictionaryServiceOP.AnalyzeModeWords.CRP }
                                                               )
                                                   ),
                                               "CapBloodCDRC"
                                               }
                                       };

            // A new dictionary is built on each call, so callers may change the returned table
            // without affecting later calls.
            return statItems2IoTStr;
        }
        /// <summary>
        ///     填充统计结果数据
        /// </summary>
        /// <param name="statisticResult"></param>
        /// <param name="statItems2IoTStr"></param>
        /// <returns></returns>
        public static SampleStatisticsInfo FillIoTSampleStatisticsInfo(DailySampleStatisticsDto statisticResult, Dictionary<DailySampleStatisticKey, string> statItems2IoTStr)
        {
            // A null result still yields a non-null record, so callers never get null back. That
            // record has none of the header or month fields below set.
            if (statisticResult == null)
            {
                return new SampleStatisticsInfo();
            }
            // The record is always marked as a monthly report. Model, install date and yearly
            // statistics are left empty or null, and only the serial number, export time and month
            // data are filled.
            var iotStat = new SampleStatisticsInfo();
            iotStat.StatReportType = StatReportType.Month;
            iotStat.Model = string.Empty;
            // Both the option object and its serial number list may be null; the null-conditional
            // chain folds either case into a null array, which the next line handles.
            string[] serialNO = statisticResult.StatisticOption != null ? statisticResult.StatisticOption.StatisticInstrumentSerialNo?.ToArray() : null;
            // Only the first instrument serial is reported. For example, serials {"A1", "B2"} give
            // "A1", and a null or empty list gives an empty string.
            iotStat.Serial = serialNO != null && serialNO.Length > 0 ? serialNO[0] : string.Empty;
            iotStat.InstallDate = null;
            // The export time is taken when this record is built, not from the statistics
            // themselves.
            iotStat.ExportDate = DateTimeHelper.Now;
            iotStat.YearStat = null;
            // The month data comes from the helper below. Because that helper catches non-critical
            // errors, it can return a partly filled month summary instead of throwing.
            iotStat.MonthsStat = FillMonthSummaryStatinfo(statisticResult, statItems2IoTStr);
            return iotStat;
        }
        /// <summary>
        ///     填充月统计结果数据
        /// </summary>
        /// <param name="statisticRet"></param>
        /// <param name="statItems2IoTStr"></param>
        /// <returns></returns>
        private static MonthSummaryStat FillMonthSummaryStatinfo(DailySampleStatisticsDto statisticRet, Dictionary<DailySampleStatisticKey, string> statItems2IoTStr)
        {
            // Same null guard as the caller, so the method also returns a usable empty summary
            // when called on its own.
            if (statisticRet == null)
            {
                return new MonthSummaryStat();
            }
            var monthSummary = new MonthSummaryStat();
            // Any non-critical failure in the steps below, such as a null StatisticResults,
            // StatisticOption or sums dictionary, or a duplicate name while building the mode
            // counts, is logged. The summary then keeps whatever fields were set before the
            // failure.
            try
            {
                // Copied to an array once so the stopped-day count can scan it by position.
                SingleDaySampleStatisticResult[] singleDaySampleResult = statisticRet.StatisticResults.ToArray();

                // With no begin date the month falls back to DateTime.MinValue, which is year 1,
                // January. The month length used below is then 31 days.
                monthSummary.StatMonth = statisticRet.StatisticOption.BeginDate != null
                                       ? (DateTime) statisticRet.StatisticOption.BeginDate
                                       : DateTime.MinValue;

                // EffectiveCount is the total over all items and all days, taken from the
                // precomputed per-item sums rather than from the daily results.
                Dictionary<DailySampleStatisticKey, int> sums = statisticRet.StaticItemAllDaysSum;
                monthSummary.EffectiveCount = sums.Values.Sum();
                // A day counts as stopped when every item on that day sums to zero. Days absent
                // from StatisticResults are not counted here, so they count as working days below.
                monthSummary.StopDays = singleDaySampleResult.Count(n => n.SingleDayStatisticResults.Values.Sum() == 0);
                // The divisor uses the calendar length of the statistic month, not the number of
                // daily results supplied.
                int daysInMonth = DateTime.DaysInMonth(monthSummary.StatMonth.Year, monthSummary.StatMonth.Month);
                int actualWorkingDays = daysInMonth - monthSummary.StopDays;
                // The average rounds up. For example, 1000 samples in a 30-day month with 4
                // stopped days gives 26 working days, and 1000 / 26 ≈ 38.46 becomes 39. If stopped
                // days reach or exceed the month length, the divisor is not positive and the
                // average is set to 0 instead of dividing.
                monthSummary.AverageCount = actualWorkingDays > 0 ? (int)Math.Ceiling(((double)monthSummary.EffectiveCount) / actualWorkingDays) : 0;
                // Built last, so an error while building the per-mode arrays leaves the totals and
                // average above in place.
                monthSummary.MonthlyHostModesCount = FillMonthlyHostModesCount(statisticRet, statItems2IoTStr);
            }
            catch(Exception ex)
            {
                // The exception is recorded before the critical check, so even critical errors are
                // logged once before they are rethrown.
                ExceptionLogger.RecordInfo(ex);
                if (Utility.ExceptionHelper.IsCritialException(ex))
                {
                    // A bare throw keeps the original stack trace. Non-critical errors fall
                    // through and the partial summary is returned.
                    throw;
                }
            }

            return monthSummary;
        }

        /// <summary>
        /// 检查是否为多种模式
        /// </summary>
        /// <param name="statisticKeys"></param>
        /// <returns></returns>
        private static Dictionary<string, bool> CheckMultiMode(Dictionary<DailySampleStatisticKey, int[]> statisticKeys)
        {
            // Maps each blood mode's name to whether that mode appears under more than one
            // statistic key. For example, keys WholeBlood/C and WholeBlood/CD plus BodyFluid/CD
            // give WholeBlood → true and BodyFluid → false.
            Dictionary<string, bool> multiModeDic = new Dictionary<string, bool>();
            foreach(var key in statisticKeys.Keys)
            {
                // The blood mode's ToString text is the dictionary key, so the caller must look
                // modes up by the same text.
                if (multiModeDic.ContainsKey(key.StatisticBloodMode.ToString()))
                {
                    // A second or later key for the same blood mode marks it as multi-mode.
                    // Further repeats just keep it true.
                    multiModeDic[key.StatisticBloodMode.ToString()] = true;
                }
                else
                {
                    // The first time a blood mode is seen, it is recorded as single-mode.
                    multiModeDic.Add(key.StatisticBloodMode.ToString(), false);
                }
            }
            // Every blood mode present in the input has exactly one entry, so the caller's lookup
            // always finds its mode.
            return multiModeDic;
        }

        /// <summary>
        ///     填充统计月上位机模式统计数据
        /// </summary>
        /// <param name="statisticRet"></param>
        /// <param name="statItems2IoTStr"></param>
        /// <returns></returns>
        private static Dictionary<string, int[]> FillMonthlyHostModesCount(DailySampleStatisticsDto statisticRet, Dictionary<DailySampleStatisticKey, string> statItems2IoTStr)
        {
            // A null input gives an empty mapping rather than null, keeping MonthlyHostModesCount
            // non-null.
            if (statisticRet == null)
            {
                return new Dictionary<string, int[]>();
            }
            // Each statistic item gets 31 slots, one per possible day, all preset to -1 so that a
            // day with no data for that item stays -1 and is not read as zero. ToDictionary throws
            // if StatisticItems holds two equal keys.
            Dictionary<DailySampleStatisticKey, int[]> statisticDic = statisticRet.StatisticItems.ToDictionary(k => k, v => Enumerable.Repeat(-1, 31).ToArray());
            SingleDaySampleStatisticResult[] singleDaySampleResult = statisticRet.StatisticResults.ToArray();

            // Slots are filled by position in StatisticResults, so slot i holds the i-th daily
            // result, not necessarily calendar day i + 1. The order of that list decides which
            // slot each day lands in.
            foreach (DailySampleStatisticKey key in statisticDic.Keys)
            {
                for (int i = 0; i < singleDaySampleResult.Length; i++)
                {
                    Dictionary<DailySampleStatisticKey, int> daySRet = singleDaySampleResult[i].SingleDayStatisticResults;
                    // If an item is missing from a day's results, that slot keeps its -1 marker.
                    // An item present with a count of 0 writes a real 0.
                    if (daySRet.ContainsKey(key))
                        statisticDic[key][i] = daySRet[key];
                }
            }

            //检查是否为多种模式
            Dictionary<string, bool> isMultiModeDic = CheckMultiMode(statisticDic);

            // The output is keyed by report names instead of statistic keys, so the name chosen
            // for each key must be unique, or Add throws.
            var kvStatisticDic = new Dictionary<string, int[]>();
            foreach (var key in statisticDic.Keys)
            {
                // When a blood mode has a single item, the array is named after the blood mode
                // alone, for example "BodyFluid". When it has several, each gets the table's
                // detailed name, for example "WholeBloodCD". FirstOrDefault always finds the mode
                // here, because CheckMultiMode was built from these same keys.
                var monthlyMode = isMultiModeDic.FirstOrDefault(item => item.Key == key.StatisticBloodMode.ToString()).Value == true ? GetIoTStatItemStr(key, statItems2IoTStr) : key.StatisticBloodMode.ToString();
                
                // A multi-mode key missing from the table gets an empty name. Two such keys, or
                // two keys with the same table name, make Add throw, and the month summary's
                // handler then catches the error.
                kvStatisticDic.Add(monthlyMode, statisticDic[key]);
            }
            // Each value is the same array built above, not a copy, so changing it through the
            // result also changes statisticDic's entry.
            return kvStatisticDic;
        }

        /// <summary>
        /// 获取转换IoT统计项目
        /// </summary>
        /// <param name="key"></param>
        /// <param name="statItems2IoTStr"></param>
        /// <returns></returns>
        private static string GetIoTStatItemStr(DailySampleStatisticKey key, Dictionary<DailySampleStatisticKey, string> statItems2IoTStr)
        {
            // Unmapped keys give an empty string instead of throwing, so the caller always gets a
            // name, even if it is blank.
            if (!statItems2IoTStr.ContainsKey(key))
            {
                return string.Empty;
            }

            // The key is matched by DailySampleStatisticKey equality, so a key from the statistics
            // finds a table entry only if both have the same blood mode and an identical mode
            // string.
            return statItems2IoTStr[key];
        }      
    }
}
