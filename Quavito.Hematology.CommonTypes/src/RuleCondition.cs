namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Utility;

    /// <summary>
    /// 条件数据类.
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.example/")]
    public class RuleCondition : IEquatable<RuleCondition>
    {
        /// <summary>
        /// 样本架号下限.
        /// </summary>
        private int? rackIdLower;

        /// <summary>
        /// 样本架号上限.
        /// </summary>
        private int? rackIdUpper;

        /// <summary>
        /// 样本下限.
        /// </summary>
        private string sampleIdLower = string.Empty;

        /// <summary>
        /// 样本上限.
        /// </summary>
        private string sampleIdUpper = string.Empty;

        /// <summary>
        /// Initializes a new instance of the RuleCondition class.
        /// </summary>
        public RuleCondition()
        {
            // Strings start empty, Depts starts as an empty list, and both rack bounds start as
            // null. A fresh instance can therefore go straight into Equals and SequenceEqual.
            this.Depts = new List<string>();
            this.PatientArea = string.Empty;
            this.DiagnosisInfo = string.Empty;
            this.Remarks = string.Empty;
            this.PatientType = string.Empty;
            this.SpecimenType = string.Empty;
            this.SampleIdLower = string.Empty;
            this.SampleIdUpper = string.Empty;
            this.RackIdLower = null;
            this.RackIdUpper = null;
        }

        /// <summary>
        /// Initializes a new instance of the RuleCondition class.
        /// </summary>
        /// <param name="src">原始对象.</param>
        public RuleCondition(RuleCondition src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Depts gets its own list, so edits to the copy's departments do not reach the source.
            // The other members are strings or nullable ints.
            this.Depts = new List<string>(src.Depts);
            this.PatientArea = src.PatientArea;
            this.DiagnosisInfo = src.DiagnosisInfo;
            this.Remarks = src.Remarks;
            this.PatientType = src.PatientType;
            this.SpecimenType = src.SpecimenType;
            this.SampleIdLower = src.SampleIdLower;
            this.SampleIdUpper = src.SampleIdUpper;
            this.RackIdLower = src.RackIdLower;
            this.RackIdUpper = src.RackIdUpper;
        }

        #region 属性

        /// <summary>
        /// Gets or sets 科室.
        /// </summary>
        [DataMember]
        public List<string> Depts { get; set; }

        /// <summary>
        /// Gets or sets 病区.
        /// </summary>
        [DataMember]
        public string PatientArea { get; set; }

        /// <summary>
        /// Gets or sets 主诊断.
        /// </summary>
        [DataMember]
        public string DiagnosisInfo { get; set; }

        /// <summary>
        /// Gets or sets 备注.
        /// </summary>
        [DataMember]
        public string Remarks { get; set; }

        /// <summary>
        /// Gets or sets 病人类型.
        /// </summary>
        [DataMember]
        public string PatientType { get; set; }

        /// <summary>
        /// Gets or sets 样本类型.
        /// </summary>
        [DataMember]
        public string SpecimenType { get; set; }

        /// <summary>
        /// Gets or sets 样本下限.
        /// </summary>
        [DataMember]
        public string SampleIdLower
        {
            get
            {
                return sampleIdLower;
            }

            set
            {
                sampleIdLower = value;
            }
        }

        /// <summary>
        /// Gets or sets 样本上限.
        /// </summary>
        [DataMember]
        public string SampleIdUpper
        {
            get
            {
                return sampleIdUpper;
            }

            set
            {
                sampleIdUpper = value;
            }
        }

        /// <summary>
        /// Gets or sets 样本架号下限.
        /// </summary>
        [DataMember]
        public int? RackIdLower
        {
            get
            {
                return rackIdLower;
            }

            set
            {
                rackIdLower = value;
            }
        }

        /// <summary>
        /// Gets or sets 样本架号上限.
        /// </summary>
        [DataMember]
        public int? RackIdUpper
        {
            get
            {
                return rackIdUpper;
            }

            set
            {
                rackIdUpper = value;
            }
        }
        #endregion

        #region 操作符重载

        /// <summary>
        /// 判断两个条件MODEL是否相等.
        /// </summary>
        /// <param name="obj1">条件对象1.</param>
        /// <param name="obj2">条件对象2.</param>
        /// <returns>true（相等）/false（不相等）.</returns>
        public static bool operator ==(RuleCondition obj1, RuleCondition obj2)
        {
            // Static operators bind by compile-time type. Two IncludeCondition objects held in
            // RuleCondition variables use this operator, not IncludeCondition's.
            return ObjectHelper.Equals<RuleCondition>(obj1, obj2);
        }

        /// <summary>
        /// 判断两个条件MODEL是否不相等.
        /// </summary>
        /// <param name="obj1">条件对象1.</param>
        /// <param name="obj2">条件对象2.</param>
        /// <returns>true（不相等）/false（相等）.</returns>
        public static bool operator !=(RuleCondition obj1, RuleCondition obj2)
        {
            return !ObjectHelper.Equals<RuleCondition>(obj1, obj2);
        }
        #endregion

        /// <summary>
        /// 克隆出新的对象.
        /// </summary>
        /// <returns>新的对象.</returns>
        public virtual object Clone()
        {
            // Derived classes override this to return their own type, and RuleCtrModel casts the
            // result to that type.
            return new RuleCondition(this);
        }

        #region IEquatable<RuleCondition> 成员

        /// <summary>
        /// 判断两个对象是否相等.
        /// </summary>
        /// <param name="other">另一个对象.</param>
        /// <returns>True(相等)/False(不相等).</returns>
        public bool Equals(RuleCondition other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            // Depts order matters, so {A, B} and {B, A} differ. Rack bounds compare as nullable
            // ints: null equals null, but null and 0 differ.
            return
                this.Depts.SequenceEqual(other.Depts) &&
                this.PatientArea == other.PatientArea &&
                this.DiagnosisInfo == other.DiagnosisInfo &&
                this.Remarks == other.Remarks &&
                this.PatientType == other.PatientType &&
                this.SpecimenType == other.SpecimenType &&
                this.sampleIdLower == other.sampleIdLower &&
                this.sampleIdUpper == other.sampleIdUpper &&
                this.rackIdLower == other.rackIdLower &&
                this.rackIdUpper == other.rackIdUpper;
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
            return this.Equals(obj as RuleCondition);
        }

        /// <summary>
        /// 重载Object.GetHashCode方法，返回当前对象的哈希代码。
        /// </summary>
        /// <returns>当前对象的哈希代码。</returns>
        public override int GetHashCode()
        {
            // Only SpecimenType feeds the hash. Conditions equal by Equals share it, so the hash
            // agrees with Equals. IncludeCondition reuses it.
            return SpecimenType.GetHashCode();
        }
        #endregion
    }
}
