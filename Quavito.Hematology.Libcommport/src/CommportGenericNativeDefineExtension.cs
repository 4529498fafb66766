/*
 * Converts between .NET DateTime values and the native date-time struct one field at a time, and
 * builds a measure-info tag from two flags. A null DateTime? becomes NativeDateTime.Empty.
 * ToNullableDateTime uses CommportNativeTimeEquals to turn a struct equal to Empty back into null,
 * so null survives a round trip as long as Empty never stands for a real moment.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.Libcommport
{
    public static class CommportGenericNativeDefineExtension
    {
        /// <summary>
        /// Flags are appended in a fixed order and joined with "+". For example, both true gives
        /// "DIL+MUL", only multiQuantity gives "MUL", and neither gives an empty string.
        /// </summary>
        public static string ToMeasureInfo(bool needDilute, bool multiQuantity)
        {
            List<string> listMeasureInfo = new List<string>();
            if (needDilute)
            {
                listMeasureInfo.Add("DIL");
            }

            if (multiQuantity)
            {
                listMeasureInfo.Add("MUL");
            }

            return string.Join("+", listMeasureInfo);
        }

        public static CommportGenericNativeDefine.NativeDateTime ToCommportNativeDateTime(this DateTime time)
        {
            // Only whole seconds are copied: milliseconds, ticks and DateTimeKind are dropped, so
            // converting back with ToDateTime truncates to the second.
            return new CommportGenericNativeDefine.NativeDateTime()
            {
                year = time.Year,
                month = time.Month,
                day = time.Day,
                hour = time.Hour,
                minute = time.Minute,
                second = time.Second
            };
        }

        public static CommportGenericNativeDefine.NativeDateTime ToCommportNativeDateTime(this DateTime? time)
        {
            if (null != time)
            {
                return time.Value.ToCommportNativeDateTime();
            }
            else
            {
                return CommportGenericNativeDefine.NativeDateTime.Empty;
            }
        }

        public static DateTime ToDateTime(this CommportGenericNativeDefine.NativeDateTime time)
        {
            // The DateTime constructor throws ArgumentOutOfRangeException for impossible fields
            // such as month 0 or 31 April. Unlike ToNullableDateTime, this method does not screen
            // for Empty first. The result has Kind Unspecified.
            return new DateTime(time.year, time.month, time.day, time.hour, time.minute, time.second);
        }

        public static DateTime? ToNullableDateTime(this CommportGenericNativeDefine.NativeDateTime time)
        {
            // The match is field by field, so any struct whose six fields equal Empty's maps to
            // null, whatever produced it.
            if (CommportNativeTimeEquals(time, CommportGenericNativeDefine.NativeDateTime.Empty))
            {
                return null;
            }
            else
            {
                return new DateTime(time.year, time.month, time.day, time.hour, time.minute, time.second);
            }
        }

        /// <summary>
        /// Compares exactly the six fields that the conversions above read and write.
        /// </summary>
        public static bool CommportNativeTimeEquals(CommportGenericNativeDefine.NativeDateTime time1, CommportGenericNativeDefine.NativeDateTime time2)
        {
            return time1.year == time2.year &&
                    time1.month == time2.month &&
                    time1.day == time2.day &&
                    time1.hour == time2.hour &&
                    time1.minute == time2.minute &&
                    time1.second == time2.second;
        }
    }
}
