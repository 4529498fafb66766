namespace Quavito.Hematology.CommonTypes
{
    using System;
    using Quavito.Hematology.ConfigService;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// The lis order keep day factory.
    /// </summary>
    public class LisOrderKeepDayFactory
    {
        /// <summary>
        /// Computes the lis order keep day.
        /// </summary>
        /// <returns>
        /// An instance of LisOrderKeepDay.
        /// </returns>
        public static LisOrderKeepDay ComputeLisOrderKeepDay()
        {
            return ComputeLisOrderKeepDay(DateTimeHelper.Now);
        }

        /// <summary>
        /// Computes the lis order keep day.
        /// </summary>
        /// <param name="systemWorkTime">The system work time.</param>
        /// <returns>
        /// An instance of LisOrderKeepDay.
        /// </returns>
        public static LisOrderKeepDay ComputeLisOrderKeepDay(DateTime systemWorkTime)
        {
            int keepDays = 0;
            LisOrderConfig lisOrderConfig = ConfigProvider.ReadConfig<LisOrderConfig>();
            if (lisOrderConfig != null)
            {
                keepDays = lisOrderConfig.DaysToKeepOrder;
            }
            else
            {
                // With no order config, orders are kept for one day.
                keepDays = 1;
            }

            // The daily start time comes from the stored fresh time, which is midnight when none
            // is set.
            return ComputeLisOrderKeepDay(FreshTimeConfig.GetFreshTime(), systemWorkTime, keepDays);
        }

        /// <summary>
        /// Computes the lis order keep day.
        /// </summary>
        /// <param name="beginWorkTime">The begin work time.</param>
        /// <param name="systemWorkTime">The system work time.</param>
        /// <param name="keepDays">The keep days.</param>
        /// <returns>
        /// An instance of LisOrderKeepDay.
        /// </returns>
        internal static LisOrderKeepDay ComputeLisOrderKeepDay(TimeSpan beginWorkTime, DateTime systemWorkTime, int keepDays)
        {
            // Both branches below overwrite this value.
            DateTime startTime = DateTimeHelper.Now;
            // If the clock has not yet reached today's start time, the current work day began
            // yesterday. The window then ends at today's start time. Example: start 08:00, now day
            // 10 at 06:00, 2 days gives day 8 at 08:00 to day 10 at 08:00.
            if (beginWorkTime.CompareTo(systemWorkTime.TimeOfDay) > 0)
            {
                DateTime date = systemWorkTime.Date;

                DateTime dtToday = date.Add(beginWorkTime);
                startTime = dtToday.AddDays(-keepDays);
            }
            else
            {
                DateTime date = systemWorkTime.Date;
                // Reaching the start time exactly counts as the new work day. Example: start
                // 08:00, now day 10 at 09:00, 2 days gives day 9 at 08:00 to day 11 at 08:00.
                startTime = date.Add(beginWorkTime).AddDays(1 - keepDays);
            }

            return new LisOrderKeepDay(startTime, keepDays);
        }
    }
}
