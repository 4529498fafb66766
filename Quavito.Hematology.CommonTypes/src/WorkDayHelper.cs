namespace Quavito.Hematology.CommonTypes
{
    using ConfigService;
    using Quavito.Hematology.Utility;
    using System;
    using System.Linq;

    /// <summary>
    /// WorkDay工作助手类，提供WorkDay的生成与判断
    /// </summary>
    public class WorkDayHelper
    {
        #region 判断当前的分析结果是否在当前的工作日内

        /// <summary>
        /// 生成WorkDay。
        /// </summary>
        /// <returns>默认的WorkDay对象。 </returns>
        public static WorkDay ComputeWorkDay()
        {
            // Each call reads the configured start time and the current clock, so two calls around
            // the boundary can return different work days.
            return new WorkDay(FreshTimeConfig.GetFreshTime(), DateTimeHelper.Now);
        }

        /// <summary>
        /// 根据指定的系统时间生成WorkDay。
        /// </summary>
        /// <param name="systemWorkTime">The system work time.</param>
        public static WorkDay ComputeWorkDay(DateTime systemWorkTime)
        {
            return new WorkDay(FreshTimeConfig.GetFreshTime(), systemWorkTime);
        }

        /// <summary>
        /// 计算某个时间是否激活于当前的工作日
        /// </summary>
        /// <param name="currentWorkDay">The current work day.</param>
        /// <param name="dateTime">The date time.</param>
        /// <returns>该时间值是否位于传入的WorkDay的范围之中。</returns>
        public static bool IsActivedOnCurrentWorkDay(WorkDay currentWorkDay, DateTime dateTime)
        {
            // The union of both ranges. For a start of D 08:00 it covers D-1 00:00 up to, but not
            // including, D+1 08:00. The two-day range alone would miss D+1 00:00 to 08:00. A null
            // work day throws NullReferenceException.
            return currentWorkDay.Contains(dateTime) || currentWorkDay.ContainsInExpandWorkDay(dateTime);
        }

        /// <summary>
        /// Gets the actived time range of two days.
        /// <remarks>不包括当前时间的明天</remarks>
        /// </summary>
        /// <param name="currentWorkDay">The current work day.</param>
        public static Pair<DateTime, DateTime> GetActivedTimeRangeOfTwoDays(WorkDay currentWorkDay)
        {
            // For a start of D 08:00 this gives (D-1 00:00, D+1 08:00).
            return new Pair<DateTime, DateTime>(currentWorkDay.StartTimeExpand, currentWorkDay.EndTime);
        }

        /// <summary>
        /// Gets the actived time range of one days.
        /// <remarks>不包括当前时间的昨天</remarks>
        /// </summary>
        /// <param name="currentWorkDay">The current work day.</param>
        public static Pair<DateTime, DateTime> GetActivedTimeRangeOfOneDays(WorkDay currentWorkDay)
        {
            // Starts at midnight of the start date, not at the start hour. For a start of D 08:00
            // this gives (D 00:00, D+1 08:00).
            return new Pair<DateTime, DateTime>(currentWorkDay.StartTime.Date, currentWorkDay.EndTime);
        }

        /// <summary>
        /// Gets the actived time range of one days.
        /// </summary>
        /// <param name="currentWorkDay">The current work day.</param>
        /// <param name="isDirectTransmit">if set to <c>true</c> [is direct transmit].</param>
        /// <returns>时间段的从头（当前时间之前）到尾的范围 以及中间的分至点</returns>
        public static TimeRangeCross GetActivedTimeRangeIncludeCross(WorkDay currentWorkDay, bool isDirectTransmit)
        {
            if (null == currentWorkDay)
            {
                throw new ArgumentNullException("currentWorkDay");
            }

            // Placeholder value. Both branches below replace it.
            Pair<DateTime, DateTime> timeRange = new Pair<DateTime, DateTime>(DateTimeHelper.Now, DateTimeHelper.Now);

            if (isDirectTransmit)
            {
                timeRange = GetActivedTimeRangeOfOneDays(currentWorkDay);
            }
            else
            {
                timeRange = GetActivedTimeRangeOfOneDays(currentWorkDay);
            }

            // Arguments are the beginning (one day before the range start), the end, and the
            // crossing point. For a start of D 08:00 this gives (D-1 00:00, D+1 08:00, D 00:00).
            return new TimeRangeCross(timeRange.First.AddDays(-1), timeRange.Second, timeRange.First);
        }
        #endregion 
    }
}
