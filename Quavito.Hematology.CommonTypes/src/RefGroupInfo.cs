/*
 * Bundles a reference group's type, its basic info and its list of per-parameter limits. The copy
 * constructor and Clone give a deep copy: the basic info and each RefLimit are cloned, so edits to
 * the copy do not reach the source. Equality combines the type, the basic info and
 * CollectionAdditory.UniqueCollectionEquals on the limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 参考值组信息
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public class RefGroupInfo : ICloneable, IEquatable<RefGroupInfo>
    {
        #region 构造函数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public RefGroupInfo()
        {
            // A new group is Common, with empty basic info and an empty limit list, so the copy
            // constructor and Equals can use both without null checks.
            GroupType = RefGroupType.Common;
            RefGrpBasic = new RefGroupBasicInfo();
            RefLimitInfos = new List<RefLimit>();
        }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="src"></param>
        public RefGroupInfo(RefGroupInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            GroupType = src.GroupType;
            // RefGrpBasic and RefLimitInfos are both settable, so if either was set to null on the
            // source, this throws NullReferenceException.
            RefGrpBasic = (RefGroupBasicInfo)src.RefGrpBasic.Clone();
            RefLimitInfos = src.RefLimitInfos.Select(r => (RefLimit)r.Clone()).ToList();
        }

        #endregion // 构造函数

        #region 接口
        /// <summary>
        /// 获取或设置参考值组类型
        /// </summary>
        [DataMember]
        public RefGroupType GroupType
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置基本信息
        /// </summary>
        [DataMember]
        public RefGroupBasicInfo RefGrpBasic
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置参考值上下限信息
        /// </summary>
        [DataMember]
        public List<RefLimit> RefLimitInfos
        {
            get;
            set;
        }
        #endregion // 接口
        #region ICloneable 成员

        public object Clone()
        {
            return new RefGroupInfo(this);
        }

        #endregion

        #region IEquatable<RefGroupInfo> 成员

        public bool Equals(RefGroupInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return GroupType.Equals(other.GroupType)
                && RefGrpBasic.Equals(other.RefGrpBasic)
                && CollectionAdditory.UniqueCollectionEquals(RefLimitInfos, other.RefLimitInfos);
        }

        #endregion


        public override bool Equals(object obj)
        {
            return Equals(obj as RefGroupInfo);
        }

        public override int GetHashCode()
        {
            // Hashes only GroupType, which equal groups share; every group of one type collides.
            return GroupType.GetHashCode();
        }
    }
}
