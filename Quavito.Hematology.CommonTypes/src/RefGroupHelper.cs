/*
 * Reads RefGroupTypeGroupAttribute marks for RefGroupType into a static map once, and answers two
 * questions from that map: the list of all resource ids, and whether a group type is custom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 区分参考值组是默认还是自定义的
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class RefGroupTypeGroupAttribute : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcGroup"></param>
        public RefGroupTypeGroupAttribute(RefGroupTypeGroup srcGroup, string srcIDS)
        {
            group = srcGroup;
            ids = srcIDS;
        }

        /// <summary>
        /// 参考值组类型区间
        /// </summary>
        public RefGroupTypeGroup Group
        {
            get
            {
                return group;
            }
        }

        /// <summary>
        /// 对应的语言文件ID
        /// </summary>
        public string IDS
        {
            get
            {
                return ids;
            }
        }

        RefGroupTypeGroup group;
        string ids = string.Empty;
    }

    /// <summary>
    /// 参考值组辅助类
    /// </summary>
    public static class RefGroupHelper
    {
        #region 静态数据
        /// <summary>
        /// Built once, when RefGroupHelper is first used, and only read after that.
        /// </summary>
        static Dictionary<RefGroupType, RefGroupTypeGroupAttribute> attributes = ReflectionHelper.ReadStaticAttributes<RefGroupType, RefGroupTypeGroupAttribute>(typeof(RefGroupType));
        #endregion // 静态数据        

        /// <summary>
        /// 获取所有参考值组ID
        /// </summary>
        public static List<string> AllRefGroupIds
        {
            get
            {
                // Builds a new list on every call, so callers may change it freely; its order is
                // the dictionary's enumeration order.
                return attributes.Values.Select(v => v.IDS).ToList();
            }
        }

        /// <summary>
        /// 是否为用户自定义的参考值组
        /// </summary>
        public static bool IsCustomRefGroup(this RefGroupType type)
        {
            // A type with no entry counts as not custom, so this returns false instead of throwing
            // KeyNotFoundException.
            return attributes.ContainsKey(type) && attributes[type].Group == RefGroupTypeGroup.Custom;
        }
    }
}
