/*
 * Static checks on sample ID strings: an ID counts as invalid when it begins with "Invalid" or
 * "Inv.", checked either with or without regard to case, and as background only when it is exactly
 * "0". GetInvalidSampleIds returns the same two prefixes that both invalid checks hardcode, so a
 * change in one place needs the others changed to match.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;

    public static class SampleDataHelper
    {
        /// <summary>
        /// 判断样本是否Invalid（不区分大小写）
        /// </summary>
        /// <param name="sampleID">样本ID</param>
        public static bool IsSampleInvalidIgnoreCase(string sampleID)
        {
            // A null sampleID throws NullReferenceException; "inv.12" and "INVALID" both match
            // here.
            return sampleID.StartsWith("Invalid", StringComparison.InvariantCultureIgnoreCase) ||
                   sampleID.StartsWith("Inv.", StringComparison.InvariantCultureIgnoreCase);
        }


        /// <summary>
        /// 判断样本是否Invalid（大小写区分）
        /// </summary>
        /// <param name="sampleID">样本ID</param>
        public static bool IsSampleInvalid(string sampleID)
        {
            return sampleID.StartsWith("Invalid") || sampleID.StartsWith("Inv.");
        }

        /// <summary>
        /// 获取Invalid样本ID前缀列表
        /// </summary>
        public static List<string> GetInvalidSampleIds()
        {
            return new List<string>() { "Invalid", "Inv." };
        }

        /// <summary>
        /// 是否Background样本
        /// </summary>
        public static bool IsBackground(string sampleID)
        {
            return sampleID == "0";
        }
    }
}
