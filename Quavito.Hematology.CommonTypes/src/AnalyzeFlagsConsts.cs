/*
 * Parses, tests and builds the plus-separated analysis flag strings. SplitAnalyseFlags breaks a
 * stored string into trimmed, non-empty parts. HasAnalyseFlag uses SplitAnalyseFlags to look for
 * one flag by exact match. JoinAnalyseFlag works the other way: it trims the parts, drops null,
 * blank and repeated ones, and joins the rest with Seperator.
 */
using System;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 表示仪器分析标识结果
    /// </summary>
    public class AnalyzeFlagsConsts
    {
       /// <summary>
        /// 表示使用 6 分类 WBC 通道分析的标识
        /// </summary>
        public const string Wbc6DiffCategoryFlag = "6D";

        /// <summary>
        /// 表示多标识记录的分隔符
        /// </summary>
        public const string Seperator = "+";

        /// <summary>
        /// 将序列化的仪器分析标识解析成数组对象
        /// </summary>
        /// <param name="srcAnalyseFlags">仪器分析标识</param>
        /// <returns>分析标识数组。如果 <paramref name="srcAnalyseFlags"/> 为 null，返回长度为 0 的数组</returns>
        public static string[] SplitAnalyseFlags(string srcAnalyseFlags)
        {
            // Null and empty input both return an empty array, so callers can enumerate the result
            // without checking for null.
            if (string.IsNullOrEmpty(srcAnalyseFlags))
            {
                return new string[0];
            }
            // Each character of Seperator is a split point. Parts are trimmed and blank ones are
            // dropped, so " 6D + +X " gives ["6D", "X"].
            return (from m in srcAnalyseFlags.Split(Seperator.ToCharArray())
                    select m.Trim()
                    into n
                    where !string.IsNullOrEmpty(n)
                    select n).ToArray();
        }

        /// <summary>
        /// 判断序列化仪器分析标识中是否包含特定的标识值
        /// </summary>
        /// <param name="srcAnalyseFlags">序列化的仪器分析标识</param>
        /// <param name="flag">特定的标识值</param>
        /// <returns>true - 表示序列化的仪器分析标识中包含了特定的标识值。
        /// false - 表示序列化的仪器分析标识中不包含特定的标识值或者 <paramref name="srcAnalyseFlags"/> 或 <paramref name="flag"/> 为 null。</returns>
        public static bool HasAnalyseFlag(string srcAnalyseFlags, string flag)
        {
            if (string.IsNullOrEmpty(srcAnalyseFlags) || string.IsNullOrEmpty(flag))
            {
                return false;
            }
            // The wanted flag is trimmed the same way the stored parts are, so " 6D " matches a
            // stored "6D". A flag made only of spaces gets the same false result as an empty one.
            string tmp = flag.Trim();
            if (string.IsNullOrEmpty(tmp))
            {
                return false;
            }

            var flags = SplitAnalyseFlags(srcAnalyseFlags);
            // The match is exact and case-sensitive. "6d" and the partial "6" both miss a stored
            // "6D".
            return flags.Contains(tmp);
        }


        /// <summary>
        /// 将各标识部分连接一个序列化字符串
        /// </summary>
        /// <param name="analyseFlagParts">分析标识的各个部分</param>
        /// <returns>返回以规定的分隔符为间隔的多个分析标识部分连接的序列化标识</returns>
        public static string JoinAnalyseFlag(params string[] analyseFlagParts)
        {
            // Null parts become empty, all parts are trimmed, empty ones are removed and Distinct
            // collapses repeats. For example, ("6D", null, " 6D", "X") joins to "6D+X".
            return string.Join(Seperator, (from m in analyseFlagParts
                                           select m == null ? string.Empty : m.Trim()
                                               into n
                                               where !string.IsNullOrEmpty(n)
                                               select n).Distinct().ToArray());
        }
    }
}
