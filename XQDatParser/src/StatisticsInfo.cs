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

    /// <summary>
    /// Class of sample statistics Info
    /// </summary>
    public class SampleStatisticsInfo
    {
        /// <summary>
        /// Get or Set Serial No
        /// </summary>
        public string Serial { get; set; }
        /// <summary>
        /// Get or Set Mode Type
        /// </summary>
        public string Model { get; set; }
        /// <summary>
        /// Get or Set Install Date
        /// </summary>
        public DateTime? InstallDate { get; set; }
        /// <summary>
        /// Get or Set Export Data-Time
        /// </summary>
        public DateTime ExportDate { get; set; }
        /// <summary>
        /// Get or Set Statistic Report Type 
        /// </summary>
        public StatReportType StatReportType { get; set; }
        /// <summary>
        /// Get or Set Monthly Statistic Info
        /// </summary>
        public MonthSummaryStat MonthsStat { get; set; }
        /// <summary>
        /// Get or Set Annual Statistic Info
        /// </summary>
        public AnnalSummaryStat[] YearStat { get; set; }
    }

    /// <summary>
    /// Class of Month Summary Statistics Info
    /// </summary>
    public class MonthSummaryStat
    {
        /// <summary>
        /// Get or Set Statistic Month
        /// </summary>
        public DateTime StatMonth { get; set; }
        /// <summary>
        /// Get or Set Effective Counting
        /// </summary>
        public int EffectiveCount { get; set; }
        /// <summary>
        /// Get or Set Shutdown Count
        /// </summary>
        public int StopDays { get; set; }
        /// <summary>
        /// Get or Set Auto Mixing Average Counting
        /// </summary>
        public int AverageCount { get; set; }
        /// <summary>
        /// Get or Set Host Mode List and Sample Count(Dictionary key:mode, value: counting of each day)
        /// </summary>
        public Dictionary<string, int[]> MonthlyHostModesCount { get; set; }
    }

    /// <summary>
    /// Class of Annal Summary Statistics Info
    /// </summary>
    public class AnnalSummaryStat
    {
        /// <summary>
        /// Get or Set Statistic Year Begin
        /// </summary>
        public DateTime StatYearBegin { get; set; }
        /// <summary>
        ///  Get or Set Statistic Year End
        /// </summary>
        public DateTime StatYearEnd { get; set; }
        /// <summary>
        ///  Get or Set Effective Counting
        /// </summary>
        public int[] EffectiveCount { get; set; }
        /// <summary>
        /// Get Total Effective Counting
        /// </summary>
        public int TotalEffectiveCount
        {
            get
            {
                 // A null array gives 0. Entries are summed as stored, negatives included.
                 // Enumerable.Sum is checked, so a total beyond the int range throws
                 // OverflowException.
                 return null == this.EffectiveCount ? 0 : this.EffectiveCount.Sum();
            }
        }
        /// <summary>
        /// Get or Set Shutdown Count
        /// </summary>
        public int[] StopDays { get; set; }
        /// <summary>
        /// Get Total Shutdown Count
        /// </summary>
        public int TotalStopDays
        {
            get
            {
                // A null array gives 0. Entries are summed as stored, and overflow throws
                // OverflowException.
                return null == this.StopDays ? 0 : this.StopDays.Sum();
            }
        }
        /// <summary>
        /// Get or Set Auto Mixing Average Counting
        /// </summary>
        public int[] AverageCount { get; set; }
        /// <summary>
        /// Get Average Counting
        /// </summary>
        public int TatalAverageCount
        {
            get
            {
                if (null == this.AverageCount)
                {
                    return 0;
                }
                else
                {
                    // Negative entries, such as the -1 used for months without data, are left out
                    // of the average.
                    var avgCount = this.AverageCount.Where((c) => c >= 0).ToArray();
                    // Math.Round rounds midpoints to even, so {2, 3} averages 2.5 and gives 2,
                    // while {3, 4} averages 3.5 and gives 4. An array with no entries at or above
                    // zero gives 0.
                    return avgCount.Length <= 0 ? 0 : (int)Math.Round(avgCount.Average());
                }
            }
        }
        /// <summary>
        /// Get or Set Host Mode List and Sample Count(Dictionary key:mode, value: counting of each day)
        /// </summary>
        public Dictionary<string, int[]> AnnalHostModesCount { get; set; }
    }
}
