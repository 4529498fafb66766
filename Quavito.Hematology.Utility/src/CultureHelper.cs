/*
 * Date and name display helpers across cultures. GetSystemCalendars lists one instance of each
 * System.Globalization calendar type. ToDateTime turns calendar-specific fields into a DateTime
 * and reports invalid input as null instead of throwing. FormatPersonName and GetDefaultNameFormat
 * together decide how first and last names are joined for the current language and culture.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.ServiceModel;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 日期时间与Calendar互转，并判断合法性
    /// </summary>
    public static class CultureHelper
    {
        /// <summary>
        /// 获取系统支持的Calendar数组
        /// http://msdn.microsoft.com/zh-cn/library/system.globalization.calendar(v=VS.80).aspx
        /// </summary>
        /// <returns>System.Globalization下的Calendar数组</returns>
        public static Calendar[] GetSystemCalendars()
        {
            //Calendar类下挂了所有的日期类型
            Calendar[] tCalendars = new Calendar[]
            {
                new ChineseLunisolarCalendar(),
                new GregorianCalendar(),
                new HebrewCalendar(),
                new HijriCalendar(),
                new JapaneseCalendar(),
                new JapaneseLunisolarCalendar(),
                new JulianCalendar(),
                new KoreanCalendar(),
                new KoreanLunisolarCalendar(),
                new PersianCalendar(),
                new TaiwanCalendar(),
                new TaiwanLunisolarCalendar(),
                new ThaiBuddhistCalendar(),
                new UmAlQuraCalendar()
            };

            // A new array of fresh calendar objects is built on each call, so callers can change
            // or keep them without affecting anyone else.
            return tCalendars;
        }
        
        /// <summary>
        /// 制定日期字段转换为日期时间类型
        /// </summary>
        /// <param name="cd">给定的日期类型</param>
        /// <param name="year">日历年</param>
        /// <param name="month">日历月</param>
        /// <param name="day">日历天</param>
        /// <param name="hour">时</param>
        /// <param name="minute">分</param>
        /// <param name="second">秒</param>
        /// <param name="millisecond">毫秒</param>
        /// <returns>日期时间类型值</returns>
        /// <remarks>假定Calendar类的合法性已经确定，缺省其他参数的时间为0</remarks>
        public static DateTime? ToDateTime(Calendar cd, int year, int month, int day, int hour, int minute, int second, int millisecond)
        {
            // A null calendar gives null instead of an exception.
            if (cd == null)
            {
                return null;
            }

            try
            {
                // Valid ranges depend on the calendar; for example month 13 exists in Hebrew leap
                // years but not in the Gregorian calendar. Any out-of-range field makes this call
                // throw, which is turned into null below.
                DateTime tResult = cd.ToDateTime(year, month, day, hour, minute, second, millisecond);
                return tResult;
            }
            catch (ArgumentOutOfRangeException)//无效月份中无效的月份日，会抛出此异常
            {
                // Only ArgumentOutOfRangeException becomes null; any other exception from the
                // calendar still reaches the caller.
                return null;
            }
        }

        /// <summary>
        /// 格式化显示人员姓名：只考虑中文和英文
        /// </summary>
        /// <param name="currentLanguage">当前的语言</param>
        /// <param name="firstName">输入的FirstName</param>
        /// <param name="lastName">输入的LastName</param>
        /// <param name="nameFormat">姓名格式枚举</param>
        /// <returns>中文时直接返回FirstName，其他语言按姓名格式拼接FirstName和LastName</returns>
        public static string FormatPersonName(MRLanguageType currentLanguage,string firstName, string lastName, PersonNameFormat nameFormat)
        {
            if (currentLanguage==MRLanguageType.Chinese)
            {
                // For Chinese only firstName is returned, and lastName and nameFormat are ignored.
                return firstName;
            }

            string tFormatText = string.Empty;
            // A space separates the parts only when both are non-empty, so first "Ann" with an
            // empty last name gives "Ann", not "Ann ".
            string tCenter = string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName) ? string.Empty : " ";
            switch (nameFormat)
            {
                // With first "Ann" and last "Lee", FamilyNameFirst gives "Lee Ann" and
                // FamilyNameLast gives "Ann Lee".
                case PersonNameFormat.FamilyNameFirst:
                    {
                        tFormatText = lastName + tCenter + firstName;
                        break;
                    }
                case PersonNameFormat.FamilyNameLast:
                    {
                        tFormatText = firstName + tCenter + lastName;
                        break;
                    }
                // Default, or any value not listed, returns an empty string, so a caller needs a
                // concrete format, for example from GetDefaultNameFormat.
                case PersonNameFormat.Default:
                default:
                    break;
            }

            return tFormatText;
        }

        /// <summary>
        /// 获取项目默认的姓名显示格式
        /// </summary>
        /// <param name="languageType">当前的显示语言</param>
        /// <param name="currentCultureInfo">当前的语言文化信息</param>
        /// <returns>首选项值的姓名格式</returns>
        public static PersonNameFormat GetDefaultNameFormat(MRLanguageType languageType, CultureInfo currentCultureInfo)
        {
            // This is an exact, case-sensitive match on "fr-FR", checked before the language.
            // "fr-CA" falls through to FamilyNameLast unless the language is Chinese.
            if (currentCultureInfo != null && string.Equals(currentCultureInfo.Name, "fr-FR"))
            {
                return PersonNameFormat.FamilyNameFirst;
            }

            // With a null culture the fr-FR test is skipped and the result rests on the language
            // alone.
            if (languageType == MRLanguageType.Chinese)
            {
                return PersonNameFormat.FamilyNameFirst;
            }

            return PersonNameFormat.FamilyNameLast;
        }
    }
}
