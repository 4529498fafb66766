/*
 * Describes one rack, its optional number and its tubes, as a data contract, with a clone that
 * copies the tube list and value equality over the list and the number.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Quavito.Hematology.Utility;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 试管架数据Model。
    /// </summary>
    [DataContract(Namespace = ApplicationsNameSpace.ClientServiceBasicNameSpace)]
    public class RackDisplayModel : IEquatable<RackDisplayModel>
    {
        /// <summary>
        /// 获取或设置试管集合。
        /// </summary>
        [DataMember]
        public List<TubeDisplayModel> TubeInfos { get; set; }

        /// <summary>
        /// 获取或设试管架编号。
        /// </summary>
        [DataMember]
        public int? RackNo { get; set; }

        /// <summary>
        ///  ==
        /// </summary>
        public static bool operator ==(RackDisplayModel obj1, RackDisplayModel obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        ///  !=
        /// </summary>
        public static bool operator !=(RackDisplayModel obj1, RackDisplayModel obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        ///  clone
        /// </summary>
        public RackDisplayModel LightClone()
        {
            // The new list holds the same TubeDisplayModel objects, so editing a tube through the
            // clone edits it in the source too, while adding or removing tubes in either list does
            // not affect the other.
            return new RackDisplayModel()
                {
                    TubeInfos = TubeInfos == null ? null : new List<TubeDisplayModel>(TubeInfos),
                    RackNo = RackNo
                };
        }

        #region IEquatable方法
        /// <summary>
        /// 根据属性是否相等判断两个对象是否相等。
        /// </summary>
        /// <param name="other">要比对的另外一个对象。</param>
        /// <returns>是否相等。</returns>
        public bool Equals(RackDisplayModel other)
        {
            // RackNo uses lifted nullable equality: two nulls are equal, but null against 5 is
            // not.
            return (!ReferenceEquals(other, null)
                && CollectionAdditory.OrderEqualsIncludingNull(this.TubeInfos, other.TubeInfos)
                && this.RackNo == other.RackNo);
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
            return Equals(obj as RackDisplayModel);
        }

        public override int GetHashCode()
        {
            // Nullable GetHashCode returns 0 when RackNo has no value; racks with the same number
            // share a hash whatever their tubes, which still agrees with Equals.
            return this.RackNo.GetHashCode(); ;
        }
        #endregion
    }
}
