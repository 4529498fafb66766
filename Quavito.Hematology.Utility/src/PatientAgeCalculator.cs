/*
 * Turns a birthday and a reference time into an age string with its unit, and compares ages given
 * in different units by converting both to hours. CalculateAge uses days below 30 days, months
 * below 730 days and years from then on. GetHours counts 30-day months plus 5 days per full 12
 * months, and 365-day years.
 */
using System;
using System.Globalization;


namespace Quavito.Hematology.Utility
{
    public class PatientAgeCalculator
    {
        private const int DayLowerLimit = 1;
        private const int DayUpperLimit = 30;
        private const int MonthUpperLimit = 730;
        public const string AgeStr = "<1";

        private PatientAgeCalculator()
        { }
        /// <summary>
        /// 计算年龄
        /// </summary>
        /// <param name="birthday"></param>
        /// <param name="time"></param>
        /// <param name="age"></param>
        /// <param name="ageType"></param>
        public static void CalculateAge(DateTime birthday, DateTime time, out string age, out AgeType ageType)
        {
            age = string.Empty;
            ageType = PatientAgeCalculator.AgeType.None;

            DateTime CurrentTime = time;

            // Measured from the start of the birthday's date to the full reference time, so the
            // time of day of birth is ignored.
            TimeSpan tickDiff = CurrentTime.Subtract(birthday.Date);

            // A reference time before the birth date leaves an empty string and AgeType.None.
            if (tickDiff.TotalDays < 0)
            {
                return;
            }
            else if (0 <= tickDiff.TotalDays && tickDiff.TotalDays < 1)
            {
                // Less than one day gives the fixed text "<1" in days.
                age = AgeStr;
                ageType = PatientAgeCalculator.AgeType.Day;
                return;
            }
            else if (DayLowerLimit <= tickDiff.TotalDays && tickDiff.TotalDays < DayUpperLimit)
            {
                // Whole days, truncated: 2.5 days gives "2".
                age = ((int)tickDiff.TotalDays).ToString(CultureInfo.CurrentCulture);
                ageType = PatientAgeCalculator.AgeType.Day;
                return;
            }

            // years counts whole 365-day periods, so years * 365 < 730 means fewer than 730 days.
            int years = ((CurrentTime - birthday.Date).Days) / 365;
            if (DayUpperLimit <= tickDiff.TotalDays && (years * 365) < MonthUpperLimit)
            {
                // Months are 30-day periods, truncated: 400 days gives years 1 and month 13.
                int month = (int)(tickDiff.TotalDays / 30);
                age = month.ToString(CultureInfo.CurrentCulture);
                ageType = PatientAgeCalculator.AgeType.Month;
                return;
            }
            else if (2 * 365 <= tickDiff.TotalDays)
            {	// 换算成年为滤除闰年的影响
                // 800 days gives years 2 and "2". Every span of at least 30 days falls into this
                // branch or the month branch.
                age = years.ToString(CultureInfo.CurrentCulture); ;
                ageType = PatientAgeCalculator.AgeType.Year;
            }
        }
        /// <summary>
        /// 比较年龄
        /// </summary>
        /// <param name="ageSrc"></param>
        /// <param name="ageTypeSrc"></param>
        /// <param name="ageDes"></param>
        /// <param name="agetTypeDes"></param>
        /// <returns></returns>
        public static CompareResultType CompareAge(double ageSrc, AgeType ageTypeSrc, double ageDes, AgeType agetTypeDes)
        {
            CompareResultType result = CompareResultType.Equal;

            double hourSrc = GetHours(ageSrc, ageTypeSrc);
            double hourDes = GetHours(ageDes, agetTypeDes);

            // Hour totals within 0.001 of each other count as equal.
            if (Math.Abs(hourSrc - hourDes) < 0.001)
            {
                result = CompareResultType.Equal;
            }
            else if (hourSrc < hourDes)
            {
                result = CompareResultType.Less;
            }
            else if (hourSrc > hourDes)
            {
                result = CompareResultType.Bigger;
            }
            return result;
        }

        /// <summary>
        /// 得到xx小时
        /// </summary>
        public static double GetHours(double age, AgeType at)
        {
            double result = 0;
            switch (at)
            {
                case AgeType.Hour:
                    result = age;
                    break;
                case AgeType.Day:
                    result = age * 24;
                    break;
                case AgeType.Week:
                    result = age * 24 * 7;
                    break;
                case AgeType.Month:
                    // Adds 5 days per full 12 months so that a year of months matches 365 days.
                    // For example, 13 months gives 13 * 720 + 1 * 120 = 9480 hours.
                    result = age * 30 * 24 + (int)age / 12 * 5 * 24;
                    break;
                case AgeType.Year:
                    result = age * 365 * 24;
                    break;
                // None, and any value without a case, gives 0 hours.
                default:
                    break;
            }
            return result;
        }

        public enum AgeType
        {
            None,
            Hour,
            Week,
            Day,
            Month,
            Year
        }

        public enum CompareResultType
        {
            None,
            Equal,
            Bigger,
            Less
        }
    }
}
