/*
 * Pairs a list of ParamRangeModel rules with a list of AlertModel entries and has no ID of its
 * own. The copy constructor, which Clone calls, clones every element of both lists, so the copy
 * gets its own lists and its own element copies. Equality requires both lists to match under
 * CollectionAdditory.UniqueCollectionEquals. ParamAndAlertCfgGroupModel holds one of these and
 * copies it through Clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 参数及报警规则模型。
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class ParamAndAlertModels : ICloneable, IEquatable<ParamAndAlertModels>
    {
        /// <summary>
        /// 参数及报警规则模型。
        /// </summary>
        public ParamAndAlertModels()
        {
            // Both lists start empty because GetHashCode and the copy constructor read them
            // without a null check.
            ParamRangeModels = new List<ParamRangeModel>();
            AlertModels = new List<AlertModel>();
        }

        /// <summary>
        /// 复制构造函数。
        /// </summary>
        /// <param name="src">源。</param>
        /// <exception cref="ArgumentNullException">如果 <paramref name="src"/> 为 <c>null</c>，将引发异常。</exception>
        public ParamAndAlertModels(ParamAndAlertModels src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Each element goes through its own Clone and is cast back, so the cast throws if an
            // element's Clone returns a different type.
            ParamRangeModels = src.ParamRangeModels.Select(m => (ParamRangeModel)m.Clone()).ToList<ParamRangeModel>();
            AlertModels = src.AlertModels.Select(m => (AlertModel)m.Clone()).ToList<AlertModel>();
        }

        /// <summary>
        /// 警报规则列表。
        /// </summary>
        [DataMember]
        public List<ParamRangeModel> ParamRangeModels { get; set; }

        /// <summary>
        /// 规则所推断出来的警报模型列表。
        /// </summary>
        [DataMember]
        public List<AlertModel> AlertModels { get; set; }

        #region operator

        /// <summary>
        /// “等于”运算符。
        /// </summary>
        /// <param name="obj1">第一个对象。</param>
        /// <param name="obj2">第二个对象。</param>
        /// <returns>
        /// 如果两个参数对象的对等，返回<c>true</c>，否则返回<c>false</c>。
        /// </returns>
        public static bool operator ==(ParamAndAlertModels obj1, ParamAndAlertModels obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// “不等于”运算符。
        /// </summary>
        /// <param name="obj1">第一个对象。</param>
        /// <param name="obj2">第二个对象。</param>
        /// <returns>
        /// 如果两个参数对象相异，返回<c>true</c>，否则返回<c>false</c>。
        /// </returns>
        public static bool operator !=(ParamAndAlertModels obj1, ParamAndAlertModels obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion operator

        #region methods

        /// <summary>
        /// 克隆当前对象。
        /// </summary>
        /// <returns>克隆后的新对象。</returns>
        public object Clone()
        {
            return new ParamAndAlertModels(this);
        }

        /// <summary>
        /// 是否与 <paramref name="other"/> 是否相等。
        /// </summary>
        /// <param name="other">参数及报警规则模型。</param>
        /// <returns>如果相等，返回<c>true</c>，否则返回<c>false</c>。</returns>
        public bool Equals(ParamAndAlertModels other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            // Only the two lists are compared, parameter ranges first; with no ID involved, two
            // instances whose lists match are equal.
            return CollectionAdditory.UniqueCollectionEquals(this.ParamRangeModels, other.ParamRangeModels)
                && CollectionAdditory.UniqueCollectionEquals(this.AlertModels, other.AlertModels);
        }

        /// <summary>
        /// 当前实例是否与指定的对象相等。
        /// </summary>
        /// <param name="obj">另一个要与当前实例进行比较的对象。</param>
        /// <returns>如果<paramref name="obj"/>与这个实例表示同一类型和同一个值。返回<c>true</c>，否则返回<c>false</c>。</returns>
        public override bool Equals(object obj)
        {
            // Null, or any other type, gives false through the as cast.
            return this.Equals(obj as ParamAndAlertModels);
        }

        /// <summary>
        /// 获取当前实例的哈希码。
        /// </summary>
        /// <returns>当前实例的哈希码。</returns>
        public override int GetHashCode()
        {
            // The hash is the parameter-range count, so the alert list never affects it: one
            // instance with 4 ranges and 0 alerts and another with 4 ranges and 9 alerts both hash
            // to 4.
            return ParamRangeModels.Count;
        }

        #endregion methods
    }
}
