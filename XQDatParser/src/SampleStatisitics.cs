/*
 * Plain data holders for statistics decoded from an instrument file: SampleStatisticsInfo carries
 * the header values plus a month summary and an array of year summaries, and StatReportType says
 * which report kind applies. The constructors set defaults that mark values as not yet filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
 
namespace XQDatParser
{
    /// <summary>
    /// Report Date Method (Month or Annal)
    /// </summary>
    public enum StatReportType
    {
        /// <summary>
        /// Invalid
        /// </summary>
        Invalid = 0,
        /// <summary>
        /// Monthly
        /// </summary>
        Month = 1,
        /// <summary>
        /// Annal
        /// </summary>
        Year = 2
    }

    public class SampleStatisticsInfo
    {
        public string Model { get; set; }

        public string Serial { get; set; }

        public DateTime? InstallDate { get; set; }

        public DateTime ExportDate { get; set; }

        public MonthSummaryStat MonthsStat { get; set; }

        /// <summary>
        /// An array of year summaries rather than one, each covering its own StatYearBegin to
        /// StatYearEnd span; null until assigned.
        /// </summary>
        public AnnalSummaryStat[] YearStat { get; set; }

        public StatReportType StatReportType {get;set;}

        public bool IsSubsectionMode { get; set; }     

        public SampleStatisticsInfo()
        {
            this.Model = string.Empty;
            this.Serial = string.Empty;
            this.InstallDate = null;
            // DateTime.MinValue rather than null marks an export date not yet set, since this
            // property is not nullable.
            this.ExportDate = DateTime.MinValue;
            this.MonthsStat = null;
            this.YearStat = null;
            // Invalid is the enum's zero value and means no report type has been chosen yet.
            this.StatReportType = StatReportType.Invalid;
            // Subsection mode defaults to on, so a reader that never sets it gets true.
            this.IsSubsectionMode = true;        
        }
    }
  
    public class MonthSummaryStat
    {
        /// <summary>
        /// 统计月份
        /// </summary>
        public DateTime StatMonth { get; set; }
        
        /// <summary>
        /// 月华统计
        ///  dict["月华天数"]可能的情况：
        ///  1.null
        ///  2.int[30]
        ///  dict["仪器停开机"] 右情况：
        /// 1.null
        /// 2.int[] {0/1,int}
        /// </summary>
        public Dictionary<string, int[]> MonthlyHostModesCount { get; set; }

        /// <summary>
        /// 有效观测天数
        /// </summary>
        public int EffectiveCount { get; set; }

        /// <summary>
        /// 停开机天数
        /// </summary>
        public int StopDays { get; set; }

        /// <summary>
        /// 平均观测天数
        /// </summary>
        public int AverageCount { get; set; }

        public MonthSummaryStat()
        {
            this.StatMonth = DateTime.MinValue;
            this.EffectiveCount = 0;
            this.StopDays = 0;
            this.AverageCount = 0;
            // The dictionary starts empty rather than null so callers can add keys without a
            // check, though the array stored under a key may still be null as the doc comment
            // allows.
            this.MonthlyHostModesCount = new Dictionary<string, int[]>();
        }
    }

    public class AnnalSummaryStat
    {
        /// <summary>
        /// 统计起始年月
        /// </summary>
        public DateTime StatYearBegin { get; set; }

        /// <summary>
        /// 统计结束年月
        /// </summary>
        public DateTime StatYearEnd { get; set; }

        /// <summary>
        /// 年华统计
        ///  dict["年华天数"]可能的情况：
        ///  1.null
        ///  2.int[12]
        ///  dict["仪器停开机"] 右情况：
        /// 1.null
        /// 2.int[] {0/1,int}
        /// </summary>
        public Dictionary<string, int[]> AnnalHostModesCount { get; set; }

        /// <summary>
        /// 有效观测月数
        /// </summary>
        public int[] EffectiveCount { get; set; }

        /// <summary>
        /// 停开机月数
        /// </summary>
        public int[] StopDays { get; set; }

        /// <summary>
        /// 平均观测月数
        /// </summary>
        public int[] AverageCount { get; set; }

        public AnnalSummaryStat()
        {
            this.StatYearBegin = DateTime.MinValue;
            this.StatYearEnd = DateTime.MinValue;
            // Each of the three per-month arrays has 12 slots, all starting at -1, so a slot still
            // holding -1 was never written, whereas 0 would read as a real count.
            this.EffectiveCount = Enumerable.Repeat(-1, 12).ToArray();
            this.StopDays = Enumerable.Repeat(-1, 12).ToArray();
            this.AverageCount = Enumerable.Repeat(-1, 12).ToArray();

            this.AnnalHostModesCount = new Dictionary<string, int[]>();
        }
    }
}
