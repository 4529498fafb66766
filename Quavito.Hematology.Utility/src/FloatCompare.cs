/*
 * Compares doubles within a tolerance. Compare and Equals take the tolerance directly. FmtCompare
 * and FmtEquals first round both values to a given number of decimals through formatted text, then
 * compare with a tolerance of one tenth of the last kept decimal.
 */
using System;
using System.Globalization;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 浮点数比较
    /// eg:  1.9996的计算规则为
    ///      a:取小数点后两位转换为字符串 "1.99"
    ///      b:取小数点后4位转换为字符串 "1.9996"
    ///      c:比较两个字符串是否相等。相等的话就是相等，不相等的话就是不相等。
    /// </summary>
    public sealed class FloatCompare
    {
        /// <summary>
        /// The class holds only static methods, and the private constructor prevents instances.
        /// </summary>
        private FloatCompare() { }

        /// <summary>
        /// 通过小数位数获取其比较值
        /// </summary>
        /// <param name="digit"></param>
        /// <returns></returns>
        public static double GetEpsilion(int digit)
        {
            // A negative digit is treated as 0, so the tolerance is at most 0.1. Digit 2 gives 1 /
            // 10^3 = 0.001, which is below one unit of the kept decimal, so values one unit apart
            // stay different.
            if (digit < 0)
            {
                digit = 0;
            }
            //需要把多取的1位略去
            double temp = Math.Pow(10, digit + 1);
            temp = 1 / temp;
            return temp;
        }

        /// <summary>
        /// 获取小数说明符
        /// </summary>
        public static string GetFormatString(int digit)
        {
            return String.Format(CultureInfo.InvariantCulture, "F{0}", digit);
        }


        /// <summary>
        /// 以指定格式比较小数是否相同  
        /// 特点：存在边缘误差，超过数字精度的部分会出现不能算作相同的数字
        /// </summary>
        /// <returns></returns>
        public static int FmtCompare(double value1, double value2, int digit)
        {
            //保留应有的精度
            string format = GetFormatString(digit);

            // Formatting and parsing use the same current culture, so the decimal separator
            // matches. With digit 2, 1.234 and 1.2349 both become 1.23 and compare equal, while
            // 1.20 and 1.21 differ by 0.01 and return -1.
            CultureInfo cultureInfo = CultureInfo.CurrentCulture;

            double temp1 = double.Parse(value1.ToString(format, cultureInfo), cultureInfo);
            double temp2 = double.Parse(value2.ToString(format, cultureInfo), cultureInfo);

            return Compare(temp1, temp2, GetEpsilion(digit));
        }

        /// <summary>
        /// 以指定格式比较小数是否相同  
        /// 特点：存在边缘误差，超过数字精度的部分会出现不能算作相同的数字
        /// 使用偏差较大
        /// Math.Round(value1,4) == Math.Round(value2,4)故用Fmt代替。
        /// </summary>
        /// <returns></returns>
        public static bool FmtEquals(double value1, double value2, int digit)
        {
            if (FmtCompare(value1, value2, digit) != 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 将浮点数进行精度比较
        /// 返回0 ==   1 >   -1 <
        /// </summary>
        /// <returns></returns>
        public static int Compare(double value1, double value2, double epsilion)
        {
            // NaN fails both tests and returns -1.
            if (Math.Abs(value1 - value2) <= epsilion)
            {
                return 0;
            }
            if (value1 > value2)
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        ///  将浮点数进行精度比较
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="epsilion"></param>
        /// <returns></returns>
        public static bool Equals(double value1, double value2, double epsilion)
        {
            if (Compare(value1, value2, epsilion) != 0)
            {
                return false;
            }
            return true;
        }
    }
}
