/*
 * Groups two rule lists, parameter delta-check rules and alert delta-check rules, under one rule
 * model ID. Every constructor leaves both lists non-null. The copy constructor, which Clone calls,
 * rebuilds each list element by element through that element's Clone, so edits to the copy's lists
 * or items do not reach the source. Equality requires both lists to match under
 * CollectionAdditory.UniqueCollectionEquals and the RuleModelID to be equal; the == and !=
 * operators route through ObjectHelper.Equals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// DeltaCheck规则模型。
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class DeltaCheckModels : RuleModelBase, ICloneable, IEquatable<DeltaCheckModels>
    {
        #region ctor

        /// <summary>
        /// DeltaCheck规则模型。 
        /// </summary>
        public DeltaCheckModels()
        {
            // Both lists start empty rather than null because GetHashCode and the copy constructor
            // dereference them directly.
            ParamDeltaCheckModels = new List<ParamDeltaCheckModel>();
            AlertDeltaCheckModels = new List<AlertDeltaCheckModel>();
        }

        /// <summary>
        /// DeltaCheck规则模型。
        /// </summary>
        /// <param name="srcRuleModelID">规则模型的唯一标识。</param> 
        public DeltaCheckModels(String srcRuleModelID)
            : base(srcRuleModelID)
        {
            ParamDeltaCheckModels = new List<ParamDeltaCheckModel>();
            AlertDeltaCheckModels = new List<AlertDeltaCheckModel>();
        }

        /// <summary>
        /// 复制构造函数。
        /// </summary>
        /// <param name="src">源。</param>
        /// <exception cref="ArgumentNullException"> 如果<paramref name="src"/>为<c>null</c>，将引发异常。</exception>
        public DeltaCheckModels(DeltaCheckModels src)
            : base(src.RuleModelID)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Each element is cloned and cast back to its own type, so the cast relies on each
            // element's Clone returning that same type.
            this.ParamDeltaCheckModels = src.ParamDeltaCheckModels.Select(m => (ParamDeltaCheckModel)m.Clone()).ToList();
            // AlertDeltaCheckModel.Clone goes through its copy constructor, which copies Alert,
            // TimeRange and Comments after the RuleRunStatist base values.
            this.AlertDeltaCheckModels = src.AlertDeltaCheckModels.Select(m => (AlertDeltaCheckModel)m.Clone()).ToList();
        }

        #endregion ctor

        #region parameter

        /// <summary>
        /// 参数规则列表。
        /// </summary>
        [DataMember]
        public List<ParamDeltaCheckModel> ParamDeltaCheckModels { get; set; }

        /// <summary>
        /// 报警规则列表。
        /// </summary>
        [DataMember]
        public List<AlertDeltaCheckModel> AlertDeltaCheckModels { get; set; }

        #endregion parameter

        #region operator

        /// <summary>
        /// “等于”运算符。
        /// </summary>
        /// <param name="obj1">第一个对象。</param>
        /// <param name="obj2">第二个对象。</param>
        /// <returns>
        /// 如果两个参数对象的对等，返回<c>true</c>，否则返回<c>false</c>。
        /// </returns>
        public static bool operator ==(DeltaCheckModels obj1, DeltaCheckModels obj2)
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
        public static bool operator !=(DeltaCheckModels obj1, DeltaCheckModels obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion operator

        #region methods

        /// <summary>
        /// 克隆当前对象。
        /// </summary>
        /// <returns>克隆后的新对象。</returns>
        public override object Clone()
        {
            return new DeltaCheckModels(this);
        }

        /// <summary>
        /// 是否与 <paramref name="other"/> 是否相等。
        /// </summary>
        /// <param name="other">DeltaCheck规则模型。</param>
        /// <returns>如果相等，返回<c>true</c>，否则返回<c>false</c>。</returns>
        public bool Equals(DeltaCheckModels other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            // The lists are compared before the ID, and both list checks must pass. RuleModelID
            // then uses ordinal string equality, so two IDs that differ only in case are unequal.
            return CollectionAdditory.UniqueCollectionEquals(this.ParamDeltaCheckModels, other.ParamDeltaCheckModels)
                   && CollectionAdditory.UniqueCollectionEquals(this.AlertDeltaCheckModels, other.AlertDeltaCheckModels)
                   && this.RuleModelID == other.RuleModelID;
        }

        /// <summary>
        /// 当前实例是否与指定的对象相等。
        /// </summary>
        /// <param name="obj">另一个要与当前实例进行比较的对象。</param>
        /// <returns>如果相等，返回<c>true</c>，否则返回<c>false</c>。</returns>
        public override bool Equals(object obj)
        {
            // Null, or any object that is not a DeltaCheckModels, becomes null through the as cast
            // and so yields false.
            return this.Equals(obj as DeltaCheckModels);
        }

        /// <summary>
        /// 默认哈希函数。
        /// </summary>
        /// <returns>哈希码。</returns>
        public override int GetHashCode()
        {
            // The hash is only the parameter-rule count, so two instances with three parameter
            // rules each hash to 3 whatever their alert rules or ID.
            return ParamDeltaCheckModels.Count;
        }

        #endregion methods
    }
}
