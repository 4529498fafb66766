/*
 * Static date and time helpers. GetPreMonths steps back a number of months and clamps the day so
 * it fits the target month. GetEndsData returns the first and last day of the given month through
 * its ref arguments. GetTimeText renders a millisecond count as a rounded mm:ss or hh:mm:ss
 * string.
 */
using System;
using System.Globalization;

namespace Quavito.Hematology.Utility {
    /// <summary>
    /// 日期处理扩展
    /// date:2012-04-11
    /// </summary>
    public sealed class DateOptExt
    {
        #region public function

        /// <summary>
        /// 半年的月数
        /// </summary>
        public const int HalfYear = 6;

        /// <summary>
        /// 日期优化对象不可以实例化
        /// </summary>
        private DateOptExt()
        {

        }

        /// <summary>
        /// 获得指定之前的日期
        /// </summary>
        /// <param name="currendate">当前的日期</param>
        /// <param name="months">月数</param>
        /// <returns>指定之前的时间</returns>
        public static DateTime GetPreMonths(DateTime currendate, int months)
        {
            // Whole years come off first, then the leftover months; e.g. 14 months before
            // 2021-01-15 gives year 2020 and month -1, which the next step turns into 2019-11.
            int tYear = currendate.Year - months / 12;
            int tMonth = currendate.Month - months % 12;
            if (tMonth <= 0)
            {
                tYear--;
                tMonth += 12;
            }

            // Years below DateTime.MinValue.Year are raised to that year.
            tYear = tYear < DateTime.MinValue.Year ? DateTime.MinValue.Year : tYear;

            int tDay = currendate.Day;
            // February caps the day at 28, April and June at 30, September and November at 30, and
            // 31-day months pass through; e.g. 2021-03-31 minus 1 month gives 2021-02-28. The
            // result carries no time of day.
            if (tMonth >= 1 && tMonth <= 6)
            {
                tDay = tMonth == 2 ? (tDay > 28 ? 28 : tDay) : tMonth % 2 == 0 && tDay > 30 ? 30 : tDay;
            }
            else if (tMonth >= 9 && tMonth <= 12)
            {
                tDay = tMonth % 2 == 1 && tDay > 30 ? 30 : tDay;
            }

            return new DateTime(tYear, tMonth, tDay);
        }

        /// <summary>
        /// 获得指定时间所在月份的起止日期
        /// </summary>
        /// <param name="current">当前时间</param>
        /// <param name="start">起始时间</param>
        /// <param name="end">结束时间</param>
        public static void GetEndsData(DateTime current, ref DateTime start, ref DateTime end)
        {
            int tYear = current.Year;
            int tMonth = current.Month;
            start = new DateTime(tYear, tMonth, 1);
            int tMaxDay = DateTime.DaysInMonth(tYear, tMonth);
            end = new DateTime(tYear, tMonth, tMaxDay);
        }

        /// <summary>
        /// 获得文本形式的时间
        /// </summary>
        /// <param name="tick">时间毫秒数</param>
        /// <param name="hasHour">是否有小时</param>
        /// <returns>字符串形式的时间</returns>
        public static string GetTimeText(int tick, bool hasHour)
        {
            if (tick < 0)
            {
                return string.Empty;
            }

            // Adding 500 ms rounds to the nearest second: 61,499 ms becomes 61,999, giving
            // "01:01", while 61,500 becomes 62,000, giving "01:02".
            int tTick = tick + 500;
            int tHour = 0;
            int tMinute = 0;
            int tSecond = 0;
            if (hasHour)
            {
                tHour = tTick / 1000 / 60 / 60;
                tTick -= tHour * 60 * 60 * 1000;
            }

            // Without hasHour minutes do not wrap at 60, so 3,600,000 ms prints as "60:00".
            tMinute = tTick / 1000 / 60;
            tTick -= tMinute * 60 * 1000;
            tSecond = tTick / 1000;

            if (hasHour)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}:{1}:{2}", tHour.ToString("D2"), tMinute.ToString("D2"), tSecond.ToString("D2"));
            }
            else
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}:{1}", tMinute.ToString("D2"), tSecond.ToString("D2"));
            }
        }
        #endregion public function
    }
}
