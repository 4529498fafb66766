/*
 * Turns a reference group id into its display text through ResManager when the id is a known one.
 */
using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 参考值组转换工具类
    /// </summary>
    public class RefGroupConvertor
    {
        /// <summary>
        /// 将参考值组类型转换为语言包资源文件中对应的字符串
        /// </summary>
        /// <param name="refGroupID">需要转换字符串的参考值组类型</param>
        /// <returns></returns>
        public static string GetRefGroupStr(string refGroupID)
        {
            // A null or empty id throws ArgumentNullException, including an empty string.
            if (String.IsNullOrEmpty(refGroupID))
            {
                throw new ArgumentNullException("refGroupID");
            }

            var ids = RefGroupHelper.AllRefGroupIds;

            var targetId = ids.Find(r => r.Equals(refGroupID));

            if (!String.IsNullOrEmpty(targetId))
            {
                return ResManager.GetString(targetId);
            }

            // An id not found in RefGroupHelper.AllRefGroupIds is returned unchanged.
            return refGroupID;
        }
    }
}
