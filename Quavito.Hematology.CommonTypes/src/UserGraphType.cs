/*
 * Identifies a graph by the pair of a usage class and a data type, with value equality so that two
 * instances holding the same pair compare equal through Equals. The static instances below serve
 * as the named graphs that graph tables refer to.
 */
using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 用户数据类型
    /// </summary>
    /// <remarks>
    /// Usage和Data的不同组合可以确定一个唯一的图形定义。
    /// </remarks>
    public class UserGraphType : IEquatable<UserGraphType>
    {
        //用途
        private UserGraphClass usage;
        //数据类型
        private GraphDataType data;

        /// <summary>
        /// The pair is fixed at construction; the getters offer no way to change it.
        /// </summary>
        public UserGraphType(UserGraphClass srcUsage, GraphDataType srcData)
        {
            usage = srcUsage;
            data = srcData;
        }

        public UserGraphClass Usage
        {
            get
            {
                return usage;
            }
        }

        public GraphDataType Data
        {
            get
            {
                return data;
            }
        }

        public static bool operator ==(UserGraphType obj1, UserGraphType obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }
        public static bool operator !=(UserGraphType obj1, UserGraphType obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region IEquatable<UserGraphType> 成员

        /// <summary>
        /// Null never equals; otherwise both usage and data must match.
        /// </summary>
        public bool Equals(UserGraphType other)
        {
            return (!object.ReferenceEquals(other, null)) && (this.usage == other.usage) && (this.data == other.data);
        }

        #endregion

        /// <summary>
        /// Any object that is not a UserGraphType becomes null through as and so compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as UserGraphType);
        }

        /// <summary>
        /// Hashes on data alone: equal instances share data, so this stays consistent with Equals,
        /// and pairs differing only in usage share a bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)(data);
        }

        /// <summary>
        /// Enum values print by member name, so RbcHist formats as "(Hist, Rbc)".
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "({0}, {1})", usage, data);
        }

        #region 实例定义

        /// <summary>
        /// Every instance below has a distinct usage-data pair, so none compares equal to another.
        /// </summary>
        public static UserGraphType WbcHist = new UserGraphType(UserGraphClass.Hist, GraphDataType.Wbc);//柱状图
        public static UserGraphType RbcHist = new UserGraphType(UserGraphClass.Hist, GraphDataType.Rbc);//柱状图
        public static UserGraphType PltHist = new UserGraphType(UserGraphClass.Hist, GraphDataType.Plt);//柱状图

        public static UserGraphType Diff = new UserGraphType(UserGraphClass.ReportScatter, GraphDataType.Diff);
        public static UserGraphType Baso = new UserGraphType(UserGraphClass.ReportScatter, GraphDataType.Baso);
        public static UserGraphType Nrbc = new UserGraphType(UserGraphClass.ReportScatter, GraphDataType.Nrbc);
        public static UserGraphType Ret = new UserGraphType(UserGraphClass.ReportScatter, GraphDataType.Ret);
        public static UserGraphType Wnb = new UserGraphType(UserGraphClass.ReportScatter, GraphDataType.Wnb);

        /// <summary>
        /// Despite the Research suffix, these two use the ReportScatter class, unlike
        /// RbcVhfResearch and RbcSctResearch below.
        /// </summary>
        public static UserGraphType PltoResearch = new UserGraphType(UserGraphClass.ReportScatter, GraphDataType.PltO);
        public static UserGraphType RetextResearch = new UserGraphType(UserGraphClass.ReportScatter, GraphDataType.RetExt);

        public static UserGraphType RbcVhfResearch = new UserGraphType(UserGraphClass.ResearchScatter, GraphDataType.RbcVhf);
        public static UserGraphType RbcSctResearch = new UserGraphType(UserGraphClass.ResearchScatter, GraphDataType.RbcSct);

        public static UserGraphType Chramato = new UserGraphType(UserGraphClass.Chromato, GraphDataType.Chromato);//A1C色谱图

        #endregion
    }
}
