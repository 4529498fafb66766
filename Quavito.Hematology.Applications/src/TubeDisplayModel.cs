/*
 * Describes one tube for display: its identifier, resolved flag, sample id and serial number.
 * Equality is by value over all four properties, and the hash comes from the identifier alone.
 */
using System;
using System.Runtime.Serialization;

using Quavito.Hematology.Utility;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 试管信息。
    /// </summary>
    [DataContractAttribute(Namespace = ApplicationsNameSpace.ClientServiceBasicNameSpace)]
    public class TubeDisplayModel : IEquatable<TubeDisplayModel>
    {
        /// <summary>
        /// 标识号。
        /// </summary>
        [DataMemberAttribute]
        public string Identifier { get; set; }

        /// <summary>
        /// 是否已结果化。
        /// </summary>
        [DataMemberAttribute]
        public bool IsResolved { get; set; }

        /// <summary>
        /// 样本号。
        /// </summary>
        [DataMemberAttribute]
        public string SampleID { get; set; }

        /// <summary>
        /// 序号。
        /// </summary>
        [DataMemberAttribute]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Starts every string as empty rather than null, so two new instances compare equal; a
        /// value later set to null no longer equals an empty one.
        /// </summary>
        public TubeDisplayModel()
        {
            this.IsResolved = false;
            this.SampleID = string.Empty;
            this.SerialNumber = string.Empty;
            this.Identifier = string.Empty;
        }
        #region 运算符重载
        /// <summary>
        /// 重载相等判断符。
        /// </summary>
        /// <param name="obj1">左侧对象。</param>
        /// <param name="obj2">右侧对象。</param>
        /// <returns>是否相等</returns>
        public static bool operator ==(TubeDisplayModel obj1, TubeDisplayModel obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// 重载不等判断符。
        /// </summary>
        /// <param name="obj1">左侧对象。</param>
        /// <param name="obj2">右侧对象。</param>
        /// <returns>是否不相等</returns>
        public static bool operator !=(TubeDisplayModel obj1, TubeDisplayModel obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region IEquatable方法
        /// <summary>
        /// 根据属性是否相等判断两个对象是否相等。
        /// </summary>
        /// <param name="other">要比对的另外一个对象。</param>
        /// <returns>是否相等。</returns>
        public bool Equals(TubeDisplayModel other)
        {
            // All four properties must match, with strings compared ordinally and
            // case-sensitively, so two tubes that differ only in IsResolved are not equal.
            return !ReferenceEquals(other, null)
                && Identifier == other.Identifier
                && IsResolved == other.IsResolved
                && SampleID == other.SampleID
                && SerialNumber == other.SerialNumber
                ;
        }
        #endregion

        #region Object重载的方法
        /// <summary>
        /// 根据属性是否相等判断两个对象是否相等。
        /// </summary>
        /// <param name="obj">要比对的另外一个对象。</param>
        /// <returns>是否相等。</returns>
        public override bool Equals(object obj)
        {
            // The as cast makes null, or any argument of another type, compare unequal.
            return Equals(obj as TubeDisplayModel);
        }

       
        /// <summary>
        /// 获得属性Hash值。
        /// </summary>
        /// <returns>属性Hash值。</returns>
        public override int GetHashCode()
        {
            // Identifier is one of the fields Equals requires to match, so equal tubes always hash
            // alike; a null Identifier hashes to 0.
            if (this.Identifier == null)
            {
                return 0;
            }

            return this.Identifier.GetHashCode();
        }
        #endregion
    }
}
