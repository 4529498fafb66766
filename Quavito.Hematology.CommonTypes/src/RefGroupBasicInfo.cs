/*
 * Holds the basic settings of a reference group: its name, its upper and lower ages with their age
 * types, and its gender type, each paired with a Default counterpart. The default constructor sets
 * each of the twelve values to empty text, zero or None, and the copy constructor and Clone copy
 * all twelve. Because these are strings, ints and enums, a copy shares nothing that can be changed
 * in place. Equality compares all twelve values, and the hash uses only the name.
 */
using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 参考值组基本信息
    /// </summary>
    [DataContract(Namespace = "http://datacontracts.example/")]
    public class RefGroupBasicInfo : ICloneable, IEquatable<RefGroupBasicInfo>
    {
        #region 接口
        /// <summary>
        /// 获取或设置参考值组名称
        /// </summary>
        [DataMember]
        public string RefGroupName
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置默认参考值组名称
        /// </summary>
        [DataMember]
        public string DefaultRefGroupName
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置年龄上限
        /// </summary>
        [DataMember]
        public int UpperAge
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置默认年龄上限
        /// </summary>
        [DataMember]
        public int DefaultUpperAge
        {
            // The Default members hold a second set of the same kinds of values; nothing in this
            // class links them to the current ones or copies one set over the other.
            get;
            set;
        }

        /// <summary>
        /// 获取或设置年龄上限类型
        /// </summary>
        [DataMember]
        public AgeType UpperAgeType
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置默认年龄上限类型
        /// </summary>
        [DataMember]
        public AgeType DefaultUpperAgeType
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置年龄下限
        /// </summary>
        [DataMember]
        public int DownAge
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置默认年龄下限
        /// </summary>
        [DataMember]
        public int DefaultDownAge
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置年龄下限类型
        /// </summary>
        [DataMember]
        public AgeType DownAgeType
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置默认年龄下限类型
        /// </summary>
        [DataMember]
        public AgeType DefaultDownAgeType
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置性别类型
        /// </summary>
        [DataMember]
        public GenderType GenderType
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置默认性别类型
        /// </summary>
        [DataMember]
        public GenderType DefaultGenderType
        {
            get;
            set;
        }
        #endregion // 接口

        #region 构造
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public RefGroupBasicInfo()
        {
            // Names start as string.Empty rather than null, which keeps GetHashCode, which hashes
            // RefGroupName, from failing on a new object.
            RefGroupName = string.Empty;
            DefaultRefGroupName = string.Empty;
            UpperAge = 0;
            DefaultUpperAge = 0;
            UpperAgeType = AgeType.None;
            DefaultUpperAgeType = AgeType.None;
            DownAge = 0;
            DefaultDownAge = 0;
            DownAgeType = AgeType.None;
            DefaultDownAgeType = AgeType.None;
            GenderType = GenderType.None;
            DefaultGenderType = GenderType.None;
        }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="src"></param>
        public RefGroupBasicInfo(RefGroupBasicInfo src)
        {
            // A null source throws ArgumentNullException naming the parameter.
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            RefGroupName = src.RefGroupName;
            DefaultRefGroupName = src.DefaultRefGroupName;
            UpperAge = src.UpperAge;
            DefaultUpperAge = src.DefaultUpperAge;
            UpperAgeType = src.UpperAgeType;
            DefaultUpperAgeType = src.DefaultUpperAgeType;
            DownAge = src.DownAge;
            DefaultDownAge = src.DefaultDownAge;
            DownAgeType = src.DownAgeType;
            DefaultDownAgeType = src.DefaultDownAgeType;
            GenderType = src.GenderType;
            DefaultGenderType = src.DefaultGenderType;
        }
        #endregion // 构造

        #region object 重载
        /// <summary>
        /// Returns a full copy, since every member is a value type or a string.
        /// </summary>
        public object Clone()
        {
            return new RefGroupBasicInfo(this);
        }

        /// <summary>
        /// The class defines no == operator, so == on two instances compares references; this
        /// override and Equals(RefGroupBasicInfo) give value comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as RefGroupBasicInfo);
        }
        #endregion // object 重载

        #region IEquatable<RefGroupBasicInfo> 成员

        public bool Equals(RefGroupBasicInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Every current and default value must match; names use ordinal, case-sensitive
            // comparison, and ages are compared together with their types, so an upper age of 12
            // of one AgeType is unequal to 12 of another.
            return RefGroupName == other.RefGroupName
                && DefaultRefGroupName == other.DefaultRefGroupName
                && UpperAge == other.UpperAge
                && DefaultUpperAge == other.DefaultUpperAge
                && UpperAgeType == other.UpperAgeType
                && DefaultUpperAgeType == other.DefaultUpperAgeType
                && DownAge == other.DownAge
                && DefaultDownAge == other.DefaultDownAge
                && DownAgeType == other.DownAgeType
                && DefaultDownAgeType == other.DefaultDownAgeType
                && GenderType == other.GenderType
                && DefaultGenderType == other.DefaultGenderType;
        }

        public override int GetHashCode()
        {
            // Agrees with Equals because equal objects share RefGroupName; if that name was set to
            // null, this throws NullReferenceException.
            return RefGroupName.GetHashCode();
        }

        #endregion
    }
}
