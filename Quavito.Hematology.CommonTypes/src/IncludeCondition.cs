namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Runtime.Serialization;
    using Utility;

    /// <summary>
    /// 触发条件数据类.
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.example/")]
    public class IncludeCondition : RuleCondition, IEquatable<IncludeCondition>, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the IncludeCondition class.
        /// </summary>
        public IncludeCondition()
            : base()
        {
            // The base constructor has already set the shared members. These are the defaults for
            // the members added here: every visit type, and no age limits with unit None.
            this.Visit = VisitType.All;
            this.Gender = string.Empty;
            this.AgeUpperLimit = null;
            this.AgeUpperLimitUnit = AgeType.None;
            this.AgeLowerLimit = null;
            this.AgeLowerLimitUnit = AgeType.None;
        }

        /// <summary>
        /// Initializes a new instance of the IncludeCondition class.
        /// </summary>
        /// <param name="src">原始对象.</param>
        public IncludeCondition(IncludeCondition src)
            : base(src)
        {
            // base(src) throws ArgumentNullException for a null src before this body runs, so src
            // is never null here.
            this.Visit = src.Visit;
            this.Gender = src.Gender;
            this.AgeUpperLimit = src.AgeUpperLimit.HasValue ? (double?)src.AgeUpperLimit.Value : null;
            this.AgeUpperLimitUnit = src.AgeUpperLimitUnit;
            this.AgeLowerLimit = src.AgeLowerLimit.HasValue ? (double?)src.AgeLowerLimit.Value : null;
            this.AgeLowerLimitUnit = src.AgeLowerLimitUnit;
        }

        #region 属性

        /// <summary>
        /// Gets or sets 触发原则的是否首次/复查/全部.
        /// </summary>
        [DataMember]
        public VisitType Visit { get; set; }

        /// <summary>
        /// Gets or sets 性别.
        /// </summary>
        [DataMember]
        public string Gender { get; set; }

        /// <summary>
        /// Gets or sets 年龄上限.
        /// </summary>
        [DataMember]
        public double? AgeUpperLimit { get; set; }

        /// <summary>
        /// Gets or sets 年龄下限.
        /// </summary>
        [DataMember]
        public double? AgeLowerLimit { get; set; }

        /// <summary>
        /// Gets or sets 年龄下限单位.
        /// </summary>
        [DataMember]
        public AgeType AgeLowerLimitUnit { get; set; }

        /// <summary>
        /// Gets or sets 年龄上限单位.
        /// </summary>
        [DataMember]
        public AgeType AgeUpperLimitUnit { get; set; }
        #endregion

        #region 操作符重载

        /// <summary>
        /// 判断两个条件MODEL是否相等.
        /// </summary>
        /// <param name="obj1">条件对象1.</param>
        /// <param name="obj2">条件对象2.</param>
        /// <returns>true（相等）/false（不相等）.</returns>
        public static bool operator ==(IncludeCondition obj1, IncludeCondition obj2)
        {
            return ObjectHelper.Equals<IncludeCondition>(obj1, obj2);
        }

        /// <summary>
        /// 判断两个条件MODEL是否不相等.
        /// </summary>
        /// <param name="obj1">条件对象1.</param>
        /// <param name="obj2">条件对象2.</param>
        /// <returns>true（不相等）/false（相等）.</returns>
        public static bool operator !=(IncludeCondition obj1, IncludeCondition obj2)
        {
            return !ObjectHelper.Equals<IncludeCondition>(obj1, obj2);
        }
        #endregion

        #region ICloneable 成员

        /// <summary>
        /// 克隆出新的对象.
        /// </summary>
        /// <returns>新的对象.</returns>
        public override object Clone()
        {
            // Returns an IncludeCondition so the cast in RuleCtrModel's copy constructor holds.
            return new IncludeCondition(this);
        }
        #endregion

        #region IEquatable<IncludeCondition> 成员

        /// <summary>
        /// 判断两个对象是否相等.
        /// </summary>
        /// <param name="other">另一个对象.</param>
        /// <returns>True(相等)/False(不相等).</returns>
        public bool Equals(IncludeCondition other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            // Age limits compare as nullable doubles: two nulls are equal, null and 0 are not. A
            // limit and its unit are compared separately, so 18 with two different units counts as
            // unequal only through the unit fields.
            return
                base.Equals(other) &&
                this.Visit == other.Visit &&
                this.Gender == other.Gender &&
                this.AgeUpperLimit == other.AgeUpperLimit &&
                this.AgeLowerLimit == other.AgeLowerLimit &&
                this.AgeLowerLimitUnit == other.AgeLowerLimitUnit &&
                this.AgeUpperLimitUnit == other.AgeUpperLimitUnit;
        }

        #endregion

        #region Object 重载函数

        /// <summary>
        /// 重载Object.Equals方法，判断是否与目标对象相等。
        /// </summary>
        /// <param name="obj">指定的要比较的对象。</param>
        /// <returns>如果指定对象与当前对象相等，则为true；否则为false。</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as IncludeCondition);
        }

        /// <summary>
        /// 重载Object.GetHashCode方法，返回当前对象的哈希代码。
        /// </summary>
        /// <returns>当前对象的哈希代码。</returns>
        public override int GetHashCode()
        {
            // Reuses the base hash. Equals requires base equality, so equal include conditions
            // hash alike.
            return base.GetHashCode();
        }
        #endregion
    }
}
