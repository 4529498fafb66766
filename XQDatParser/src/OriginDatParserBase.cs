/*
 * Shared static helpers for the .dat text parsers. They define the 2-byte head size, the version
 * marker and the 5-line header, and provide a checksum check on decrypted bytes, readers for the
 * header lines, month title and count cells, and the choice between month and year reports. None
 * of them keep state between calls.
 */
using System;
using System.Linq;
using System.Text;

namespace XQDatParser
{
    /// <summary>
    /// 统计数据，老.dat, V1.0版本解析器基类
    /// </summary>
    internal class OriginDatParserBase
    {
        /// <summary>
        /// The bytes skipped before decryption starts.
        /// </summary>
        protected const int HeadInfoByteCount = 2;
        protected const string VersionInfo = "RDVer:10";//版本信息
        /// <summary>
        /// 报告标题行；导出时间；型号；序列号；投运日期
        /// </summary>
        protected const int ReportHeadCount = 5;

        protected OriginDatParserBase() { }

        /// <summary>
        /// Expects the decrypted bytes to be a body, a zero byte, decimal digits, then optional
        /// trailing zeros, and compares the digits with the sum of the body bytes read as signed
        /// bytes. Example: {1, 2, 0, '3', 0} gives body {1, 2}, sum 3 and digits "3", so it returns
        /// true. A negative sum can never match, because only digits are collected.
        /// </summary>
        protected static bool Verify(byte[] data)
        {
            if (null == data || data.Length <= 0)
            {
                return false;
            }
            #region 字典：数据尾部带有0表示0x00，不是表示 '0'
            int index = data.Length - 1;
            //尾部可能有0, 为0，表示本段数据结束
            for (; index > 0 && 0 == data[index]; index--) ;
            //获取验证内容长度
            for (; index > 0 && 0 != data[index]; index--) ;
            // No zero byte was found between the body and the digits.
            if (index <= 0)
            {
                return false;
            }
            //获取需要验证的字节数, 实际会收集1行数据
            int validateByteCount = index;
            StringBuilder hashDigits = new StringBuilder();
            //收集Hash验证码,虽然数据是1行，字符值是’0’～’9’
            while (++index < data.Length && data[index] >= '0' && data[index] <= '9')
            {
                hashDigits.Append((char)data[index]);
            }
            int expectHashValue = 0;
            // An empty digit run or a value beyond int range fails here.
            if (false == int.TryParse(hashDigits.ToString(), out expectHashValue))
            {
                return false;
            }
            int hashValue = 0;
            for (int i = 0; i < validateByteCount; ++i)
            {
                hashValue += (sbyte)data[i];
            }
            //理论判断语句hashValue == expectHashValue && validateByteCount == expectByteCount，简化为判断expectHashValue即可
            return expectHashValue == hashValue;
            #endregion
        }

        /// <summary>
        /// Reads four lines from index in the order model, serial, install date, export date, and
        /// advances index by 4; callers must make sure those lines exist. An install date that
        /// cannot be parsed becomes null, and an export date that cannot be parsed becomes
        /// DateTime.MinValue.
        /// </summary>
        protected static void ParseReportTitleInfo(string[] data, SampleStatisticsInfo statInfo, ref int index)
        {
            // 型号
            string line = data[index++];
            statInfo.Model = GetTitleValue(line);
            // 序列号
            line = data[index++];
            statInfo.Serial = GetTitleValue(line);

            DateTime dt = DateTime.MinValue;
            // 2014-09-20
            line = data[index++];
            string strValue = GetTitleValue(line);
            if (DateTime.TryParse(strValue, out dt))
            {
                statInfo.InstallDate = dt;
            }
            else
            {
                statInfo.InstallDate = null;
            }


            // 2014-09-20 10:58:29
            line = data[index++];
            strValue = GetTitleValue(line);
            if (DateTime.TryParse(strValue, out dt))
            {
                statInfo.ExportDate = dt;
            }
            else
            {
                statInfo.ExportDate = DateTime.MinValue;
            }
        }

        protected static bool TryGetReportMonthDateTime(string title, out DateTime dtMonth)
        {
            dtMonth = DateTime.MinValue;

            if (string.IsNullOrEmpty(title))
            {
                return false;
            }

            // The month comes from the last part after splitting on the parentheses, so any text
            // after the closing parenthesis makes the title fail.
            string[] parts = title.Split(new char[] { '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2)
            {
                return false;
            }

            string monthText = parts.Last();
            // Accepts a four-digit year, a dash and a one- or two-digit month, in the invariant
            // culture; the result is the first day of that month.
            if (!DateTime.TryParseExact(monthText, "yyyy-MM", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dtMonth)
                && !DateTime.TryParseExact(monthText, "yyyy-M", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dtMonth))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 解析计数
        /// </summary>
        /// <param name="countText"></param>
        /// <returns>内容为空时将返回-1</returns>
        protected static int ParseCountTimes(string countText)
        {
            // Blank or whitespace gives -1; the three down words give 0; an integer gives its
            // value, so " 12 " gives 12; any other text gives 0 because TryParse sets the output
            // to 0 when it fails.
            int parsedCount = 0;

            if (string.IsNullOrWhiteSpace(countText))
            {
                parsedCount = -1;
            }
            else if (countText == "停机" || countText == "Down" || countText == "Offline")
            {
                parsedCount = 0;
            }
            else if (!int.TryParse(countText, out parsedCount))
            {
                parsedCount = 0;
            }

            return parsedCount;
        }

        protected static bool VersionCheck(string data)
        {
            bool allow = true;
            // string.Contains is ordinal, so the marker must appear anywhere in the text with
            // exact case.
            if (!data.Contains(VersionInfo))
            {
                allow = false;
            }
            return allow;
        }

        protected static StatReportType GetReportType(string title)
        {
            if (String.IsNullOrWhiteSpace(title))
            {
                return StatReportType.Invalid;
            }
            DateTime dt = DateTime.MinValue;
            // A title counts as Month only when its last parenthesised part parses as a
            // year-month.
            if (TryGetReportMonthDateTime(title, out dt))
            {
                return StatReportType.Month;
            }
            return StatReportType.Year;
        }

        private static string GetTitleValue(string text)
        {
            string value = string.Empty;
            if (string.IsNullOrEmpty(text))
            {
                return value;
            }
            // Splits at the first full-width or ASCII colon and keeps the trimmed rest of the line.
            // A line with no colon yields an empty value.
            char[] sp = new char[] { '：', ':' };
            // The limit of 2 keeps later colons in the value: "a: b: c" yields "b: c".
            string[] parts = text.Split(sp, 2);
            if (parts != null && parts.Length >= 2)
            {
                value = parts[parts.Length - 1].Trim();
            }
            return value;
        }
    }
}
