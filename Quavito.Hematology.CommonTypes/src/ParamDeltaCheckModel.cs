/*
 * Holds the settings of one parameter-difference rule: a parameter name, a time range, optional
 * absolute and percentage thresholds, a change type and comments. These sit on top of the data
 * handled by the RuleRunStatist base class. The type is serialized as a data contract. Equality is
 * by value over its own fields plus the base class's Equals, and cloning goes through the copy
 * constructor.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// 参数差异值规则 
    /// </summary>
    [DataContract(Namespace = "http://datacontract.example/")]
    public class ParamDeltaCheckModel : RuleRunStatist, ICloneable, IEquatable<ParamDeltaCheckModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParamDeltaCheckModel" /> class.
        /// </summary>
        public ParamDeltaCheckModel()
        {
            // A rule built this way starts with no thresholds (both null), a zero time range and
            // Increase as its change type.
            this.Name = string.Empty;
            this.TimeRange = 0;
            this.AbsValue = null;
            this.PerValue = null;
            this.ChangeType = CommonTypes.ChangeType.Increase;
            this.Comments = string.Empty;
        }

        /// <summary>Initializes a new instance of the <see cref="ParamDeltaCheckModel" /> class.</summary>
        /// <param name="srcName">定量参数的名称。</param>
        /// <param name="srcTimeRange">时间范围。</param>
        /// <param name="srcAbsValue">差异绝对值。</param>
        /// <param name="srcPerValue">差异百分比。</param>
        /// <param name="srcChangeType">差异类型。</param>
        /// <param name="srcComment">说明。</param>
        /// <param name="srcUsedRate">使用该规则的占比。</param>
        /// <param name="srcPassRate">通过该规则的占比。</param>
        /// <param name="srcRuleModelID">规则ID。</param>
        /// <param name="srcRelatedNodeID">相关节点ID。</param>
        /// <param name="srcRelateCfgGroup">相关分组。</param>
        public ParamDeltaCheckModel(
            string srcName,
            int srcTimeRange,
            double? srcAbsValue,
            double? srcPerValue,
            ChangeType srcChangeType,
            string srcComment,
            double srcUsedRate,
            double srcPassRate,
            string srcRuleModelID,
            string srcRelatedNodeID,
            string srcRelateCfgGroup)
            : base(srcUsedRate, srcPassRate, srcRuleModelID, srcRelatedNodeID, srcRelateCfgGroup)
        {
            #region 参数检查
            // Unlike the parameterless constructor, this one requires a non-empty name and a
            // non-null comment. Either threshold may be null.
            if (string.IsNullOrEmpty(srcName))
            {
                throw new ArgumentNullException("srcName");
            }

            if (srcComment == null)
            {
                throw new ArgumentNullException("srcComment");
            }
            #endregion

            this.Name = srcName;
            this.TimeRange = srcTimeRange;
            this.AbsValue = srcAbsValue;
            this.PerValue = srcPerValue;
            this.ChangeType = srcChangeType;
            this.Comments = srcComment;
        }

        /// <summary>
        /// Copy构造函
        /// </summary>
        /// <param name="src">
        /// The SRC.
        /// </param>
        public ParamDeltaCheckModel(ParamDeltaCheckModel src)
            : base(src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // Each property is copied by assignment. Strings and nullable doubles are immutable,
            // so changing a property on either object afterwards leaves the other unchanged.
            this.Name = src.Name;
            this.TimeRange = src.TimeRange;
            this.AbsValue = src.AbsValue;
            this.PerValue = src.PerValue;
            this.ChangeType = src.ChangeType;
            this.Comments = src.Comments;
        }

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 时间范围(天)
        /// </summary>
        [DataMember]
        public int TimeRange { get; set; }

        /// <summary>
        /// 变化类型
        /// </summary>
        [DataMember]
        public ChangeType ChangeType { get; set; }

        /// <summary>
        /// 绝对值
        /// </summary>
        [DataMember]
        public double? AbsValue { get; set; }

        /// <summary>
        /// 百分比
        /// </summary>
        [DataMember]
        public double? PerValue { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        [DataMember]
        public string Comments { get; set; }

        /// <summary>判断物件是否相等。</summary>
        /// <param name="obj1">传入Model。</param>
        /// <param name="obj2">传入Model。</param>
        /// <returns>判定结果。</returns>
        public static bool operator ==(ParamDeltaCheckModel obj1, ParamDeltaCheckModel obj2)
        {
            // Both operators delegate to ObjectHelper.Equals rather than comparing references, and
            // != is the exact negation of ==.
            return ObjectHelper.Equals<ParamDeltaCheckModel>(obj1, obj2);
        }

        /// <summary>判断物件是否不相等。</summary>
        /// <param name="obj1">传入Model。</param>
        /// <param name="obj2">传入Model。</param>
        /// <returns>判定结果。</returns>
        public static bool operator !=(ParamDeltaCheckModel obj1, ParamDeltaCheckModel obj2)
        {
            return !ObjectHelper.Equals<ParamDeltaCheckModel>(obj1, obj2);
        }

        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>
        /// 返回克隆、新建的对象
        /// </returns>
        public override object Clone()
        {
            // The clone is built by the copy constructor, which also hands this object to the base
            // class constructor.
            return new ParamDeltaCheckModel(this);
        }

        /// <inheritdoc/>
        public bool Equals(ParamDeltaCheckModel other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            // The nullable thresholds compare with lifted ==: two nulls are equal, and null
            // against a value is not, so AbsValue null against 0.5 gives false. The strings
            // compare ordinally.
            return base.Equals(other)
                   && string.Equals(this.Name, other.Name)
                   && this.TimeRange == other.TimeRange
                   && this.AbsValue == other.AbsValue
                   && this.PerValue == other.PerValue
                   && this.ChangeType == other.ChangeType
                   && string.Equals(this.Comments, other.Comments);
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            // An argument of another type becomes null through "as" and so compares unequal.
            return this.Equals(obj as ParamDeltaCheckModel);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Only Name feeds the hash. Equal models always share a Name and so hash alike, while
            // models that differ only in other fields collide.
            return this.Name.GetHashCode();
        }
    }
}
