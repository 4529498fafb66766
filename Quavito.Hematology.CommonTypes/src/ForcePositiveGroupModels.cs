/*
 * Holds a list of RuleCtrModel entries under one rule model ID, exposed through
 * ForcePositiveModels over a private backing field. The list-taking constructor and the copy
 * constructor, which Clone uses, both make deep copies by cloning each entry. The property setter
 * instead stores whatever list it receives. Equality needs the lists to match under
 * CollectionAdditory.UniqueCollectionEquals and the RuleModelID values to be identical.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 强阳性规则模型。
    /// </summary>
    [DataContract(Namespace = "http://contracts.example/")]
    public class ForcePositiveGroupModels : RuleModelBase, ICloneable, IEquatable<ForcePositiveGroupModels>
    {
        /// <summary>
        /// The initializer gives every constructor a non-null list before its body runs; the
        /// parameterized constructors then replace it through the property.
        /// </summary>
        private List<RuleCtrModel> forcePositiveModels = new List<RuleCtrModel>();

        #region ctor

        /// <summary>
        /// 强阳性规则模型。
        /// </summary>
        public ForcePositiveGroupModels()
        {
            this.forcePositiveModels = new List<RuleCtrModel>();
        }

        /// <summary>
        /// 强阳性规则模型。
        /// </summary>
        /// <param name="srcForcePositiveModels">强阳性 Flag。</param>
        /// <param name="srcRuleModelID">规则模型的唯一标识。</param>
        public ForcePositiveGroupModels(List<RuleCtrModel> srcForcePositiveModels, string srcRuleModelID)
            : base(srcRuleModelID)
        {
            // Each entry is cloned, so later changes to the caller's list or its entries do not
            // affect this model; a null list makes LINQ's Select throw ArgumentNullException.
            this.ForcePositiveModels = srcForcePositiveModels.Select(m => (RuleCtrModel)m.Clone()).ToList();
        }

        /// <summary>
        /// 复制构造函数。
        /// </summary>
        /// <param name="src">源。</param>
        /// <exception cref="ArgumentNullException">如果 <paramref name="src"/> 为 <c>null</c>，将抛出异常。</exception>
        public ForcePositiveGroupModels(ForcePositiveGroupModels src)
            : base(src.RuleModelID)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.ForcePositiveModels = src.ForcePositiveModels.Select(m => (RuleCtrModel)m.Clone()).ToList();
        }

        #endregion ctor

        #region paramater

        /// <summary>
        /// 强阳性 Flag 标识。
        /// </summary>
        [DataMember]
        public List<RuleCtrModel> ForcePositiveModels
        {
            get { return this.forcePositiveModels; }
            // No copy is taken here, so an assigned list stays shared with whoever supplied it,
            // unlike the lists built in the constructors.
            set { this.forcePositiveModels = value; }
        }

        #endregion paramater

        #region operator

        /// <summary>
        /// “等于”运算符。
        /// </summary>
        /// <param name="obj1">第一个对象。</param>
        /// <param name="obj2">第二个对象。</param>
        /// <returns>
        /// 如果两个参数对象的对等，返回<c>true</c>，否则返回<c>false</c>。
        /// </returns>
        public static bool operator ==(ForcePositiveGroupModels obj1, ForcePositiveGroupModels obj2)
        {
            // The operator delegates to ObjectHelper.Equals rather than comparing references.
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
        public static bool operator !=(ForcePositiveGroupModels obj1, ForcePositiveGroupModels obj2)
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
            return new ForcePositiveGroupModels(this);
        }

        /// <summary>
        /// 是否与 <paramref name="other"/> 是否相等。
        /// </summary>
        /// <param name="other">强阳性规则模型。</param>
        /// <returns>如果相等，返回<c>true</c>，否则返回<c>false</c>。</returns>
        public bool Equals(ForcePositiveGroupModels other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            // The entry lists are checked first and the ID only if they match; RuleModelID uses
            // ordinal string comparison.
            return CollectionAdditory.UniqueCollectionEquals(this.ForcePositiveModels, other.ForcePositiveModels)
                && this.RuleModelID == other.RuleModelID;
        }

        /// <summary>
        /// 当前实例是否与指定的对象相等。
        /// </summary>
        /// <param name="obj">另一个要与当前实例进行比较的对象。</param>
        /// <returns>如果相等，返回<c>true</c>，否则返回<c>false</c>。</returns>
        public override bool Equals(object obj)
        {
            // Anything not castable to ForcePositiveGroupModels, including null, compares unequal.
            return this.Equals(obj as ForcePositiveGroupModels);
        }

        /// <summary>
        /// 默认哈希函数。
        /// </summary>
        /// <returns>哈希码。</returns>
        public override int GetHashCode()
        {
            // The hash is the entry count alone, so instances with two entries each hash to 2
            // regardless of their entries or ID, and adding or removing entries changes the hash.
            return this.ForcePositiveModels.Count;
        }

        #endregion methods
    }
}
