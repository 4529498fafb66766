/*
 * Represents a missing value with sentinels instead of null: -100000 for int, float and double,
 * and DateTime.MinValue for dates. IsEmpty tests a value against its sentinel, and ToStr turns a
 * sentinel into an empty string and any other value into its default text. The To*Value converters
 * turn an arbitrary object into a number, falling back to the sentinel when it is null or cannot
 * be parsed. Callers store the sentinel, then test it with IsEmpty or display it with ToStr.
 */
using System;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 定义的系统空值类型，由于项目本身必须存在空值，而系统默认的空值--null为不确定值，
    /// 所以之前定义的系统类型需要定义为int等类型，其中 某一值表示空值，有很多情况下根
    /// 据设计人员的心态定义为当前系统不可能返回的值才比较合理，与其定义为0, 或者-1 ,定义为 Empty 比较出彩
    /// 
    /// 例程：
    /// <code>
    /// int a = ConstEmpty.Empty;
    /// 
    /// if(ConstEmpty.IsEmpty(a))
    /// {
    ///    a = 0;
    /// }
    /// </code>
    /// </summary>
    public static class ConstEmpty
    {
        public static readonly DateTime TimeEmpty = DateTime.MinValue;

        /// <summary>
        /// 定义的空值
        /// </summary>
        public const int Empty = -100000;

        public const double DoubleEmpty = -100000;

        public const float FltEmpty = -100000;

        public static bool IsEmpty(int desvalue)
        {
            return (Empty == desvalue);
        }

        public static bool IsEmpty(float desvalue)
        {
            // Floats are compared after formatting both with one decimal, so any value that rounds
            // to -100000.0, such as -99999.96f, counts as empty, while -100000.1f does not.
            return (FltEmpty.ToString("F1") == desvalue.ToString("F1"));
        }

        public static bool IsEmpty(double desvalue)
        {
            // Uses the same one-decimal text comparison as the float overload, so -99999.96 also
            // formats as -100000.0 and is treated as empty.
            return (DoubleEmpty.ToString("F1") == desvalue.ToString("F1"));
        }

        public static bool IsEmpty(DateTime desvalue)
        {
            return (TimeEmpty == desvalue);
        }

        public static string ToStr(int desvalue)
        {
            // Only the exact sentinel displays blank; 0 or -1 still display as numbers.
            if (Empty == desvalue)
            {
                return string.Empty;
            }
            return desvalue.ToString();
        }

        public static string ToStr(float desvalue)
        {
            // Applies the same rounding test as IsEmpty(float) before falling back to default
            // formatting, which keeps full precision for values that are not empty.
            if (FltEmpty.ToString("F1") == desvalue.ToString("F1"))
            {
                return string.Empty;
            }
            return desvalue.ToString();
        }

        public static string ToStr(double desvalue)
        {
            if (DoubleEmpty.ToString("F1") == desvalue.ToString("F1"))
            {
                return string.Empty;
            }
            return desvalue.ToString();
        }

        public static string ToStr(DateTime desvalue)
        {
            if (TimeEmpty == desvalue)
            {
                return string.Empty;
            }
            return desvalue.ToString();
        }

        public static int ToIValue(object desvalue)
        {
            if (desvalue == null)
            {
                return Empty;
            }

            // A boxed int is returned as is, and any other type goes through its text. A boxed
            // long 5 therefore becomes 5, but a boxed double 3.5 fails int.TryParse and yields
            // Empty.
            if (desvalue is int)
            {
                return (int)desvalue;
            }
            string str = desvalue.ToString();
            int val = Empty;
            // TryParse also fails for text such as "abc" or a number beyond the int range, and
            // both cases end in Empty.
            if (!string.IsNullOrEmpty(str) && int.TryParse(str, out val))
            {
                return val;
            }
            return Empty;
        }

        public static float ToFValue(object desvalue)
        {
            if (desvalue == null)
            {
                return FltEmpty;
            }

            // Only an exact boxed float skips parsing; a boxed double is parsed from its text and
            // so is rounded to float precision.
            if (desvalue is float)
            {
                return (float)desvalue;
            }
            string str = desvalue.ToString();
            float val = FltEmpty;
            if (!string.IsNullOrEmpty(str) && float.TryParse(str, out val))
            {
                return val;
            }
            return FltEmpty;
        }

        public static double ToDValue(object desvalue)
        {
            if (desvalue == null)
            {
                return DoubleEmpty;
            }

            // A boxed double is returned directly; other inputs such as the string "1.5" parse to
            // 1.5, and unparseable text gives DoubleEmpty.
            if (desvalue is double)
            {
                return (double)desvalue;
            }
            string str = desvalue.ToString();
            double val = DoubleEmpty;
            if (!string.IsNullOrEmpty(str) && double.TryParse(str, out val))
            {
                return val;
            }
            return DoubleEmpty;
        }
    }
}
