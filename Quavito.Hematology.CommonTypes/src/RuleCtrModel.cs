namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Utility;

    /// <summary>
    /// 原则控制数据类.
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.example/")]
    public class RuleCtrModel : RuleRunStatist, IEquatable<RuleCtrModel>
    {
        private bool firstTimeHit;

        /// <summary>
        /// 警告标签忽略的参数范围.
        /// </summary>
        private List<string> ignoreParamRange = new List<string>();

        /// <summary>
        /// 警告标签忽略的标签.
        /// </summary>
        private List<AbnormalAlert> ignoreFlag = new List<AbnormalAlert>();

        /// <summary>
        /// 复查指令.
        /// </summary>
        private string recheckInstruction = string.Empty;

        /// <summary>
        /// 参数差值校验表达式列表.
        /// </summary>
        private List<ParamDeltaCheckModel> deltaCheckExpression = new List<ParamDeltaCheckModel>();

        /// <summary>
        /// Initializes a new instance of the RuleCtrModel class.
        /// </summary>
        public RuleCtrModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the RuleCtrModel class.
        /// </summary>
        /// <param name="srcUsedRate">所用率.</param>
        /// <param name="srcPassRate">通过率.</param>
        /// <param name="srcRuleModelID">原则模型唯一标识符.</param>
        /// <param name="srcRelatedNodeID">关联配置项唯一标识符.</param>
        /// <param name="srcRelateCfgGroup">关联的配置项分组， 连接的分组之间通过逗号隔开.</param>
        public RuleCtrModel(double srcUsedRate, double srcPassRate, string srcRuleModelID, string srcRelatedNodeID, string srcRelateCfgGroup)
            : base(srcUsedRate, srcPassRate, srcRuleModelID, srcRelatedNodeID, srcRelateCfgGroup)
        {
        }

        /// <summary>
        /// Initializes a new instance of the RuleCtrModel class.
        /// </summary>
        /// <param name="srcRecheckInstruction">复查指令.</param>
        public RuleCtrModel(string srcRecheckInstruction)
        {
            // Null is rejected, but an empty instruction is accepted and is also the field's
            // default.
            if (srcRecheckInstruction == null)
            {
                throw new ArgumentNullException("srcRecheckInstruction");
            }

            this.recheckInstruction = srcRecheckInstruction;
        }

        /// <summary>
        /// Initializes a new instance of the RuleCtrModel class.
        /// </summary>
        /// <param name="srcRecheckInstruction">复查指令.</param>
        /// <param name="srcUsedRate">所用率.</param>
        /// <param name="srcPassRate">通过率.</param>
        /// <param name="srcRuleModelID">原则模型唯一标识符.</param>
        /// <param name="srcRelatedNodeID">关联配置项唯一标识符.</param>
        /// <param name="srcRelateCfgGroup">关联的配置项分组， 连接的分组之间通过逗号隔开.</param>
        public RuleCtrModel(string srcRecheckInstruction, double srcUsedRate, double srcPassRate, string srcRuleModelID, string srcRelatedNodeID, string srcRelateCfgGroup)
            : base(srcUsedRate, srcPassRate, srcRuleModelID, srcRelatedNodeID, srcRelateCfgGroup)
        {
            if (srcRecheckInstruction == null)
            {
                throw new ArgumentNullException("srcRecheckInstruction");
            }

            this.recheckInstruction = srcRecheckInstruction;
        }

        /// <summary>
        /// Initializes a new instance of the RuleCtrModel class.
        /// </summary>
        /// <param name="srcRuleCtrModel">原命令数据.</param>
        public RuleCtrModel(RuleCtrModel srcRuleCtrModel)
            : base(srcRuleCtrModel)
        {
            // Copies member by member. The conditions and delta-check models become new objects,
            // the two ignore lists become new List instances over the same elements, and strings
            // are shared.
            this.Name = srcRuleCtrModel.Name;
            // These casts rely on each Clone override returning its own derived type, which
            // IncludeCondition and ExcludeCondition both do.
            this.Include = srcRuleCtrModel.Include == null ? null : (IncludeCondition)srcRuleCtrModel.Include.Clone();
            this.Exclude = srcRuleCtrModel.Exclude == null ? null : (ExcludeCondition)srcRuleCtrModel.Exclude.Clone();
            this.Enable = srcRuleCtrModel.Enable;
            this.IgnoreParamRange = srcRuleCtrModel.IgnoreParamRange.Select(i => i).ToList<string>();
            this.IgnoreFlag = srcRuleCtrModel.IgnoreFlag.Select(i => i).ToList<AbnormalAlert>();
            this.Msg = srcRuleCtrModel.Msg;
            this.InnerParameterExpression = srcRuleCtrModel.InnerParameterExpression;
            this.InnerFlagExpression = srcRuleCtrModel.InnerFlagExpression;
            // Each delta-check model is cloned, so editing the copy's entries leaves the source
            // rule untouched.
            this.DeltaCheckExpression = srcRuleCtrModel.DeltaCheckExpression.Select(d => (ParamDeltaCheckModel)d.Clone()).ToList<ParamDeltaCheckModel>();
            this.LogicalRelation1 = srcRuleCtrModel.LogicalRelation1;
            this.LogicalRelation2 = srcRuleCtrModel.LogicalRelation2;
            this.RecheckInstruction = srcRuleCtrModel.RecheckInstruction;
            this.FirstTimeHit = srcRuleCtrModel.FirstTimeHit;
        }

        #region 属性

        /// <summary>
        /// Gets or sets 原则名.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets 触发条件.
        /// </summary>
        [DataMember]
        public IncludeCondition Include { get; set; }

        /// <summary>
        /// Gets or sets 排除条件.
        /// </summary>
        [DataMember]
        public ExcludeCondition Exclude { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether 是否启用.
        /// </summary>
        [DataMember]
        public bool Enable { get; set; }

        /// <summary>
        /// Gets or sets 警告标签忽略的参数范围.
        /// </summary>
        [DataMember]
        public List<string> IgnoreParamRange
        {
            get
            {
                return ignoreParamRange;
            }

            set
            {
                ignoreParamRange = value;
            }
        }

        /// <summary>
        /// Gets or sets 警告标签忽略的标签.
        /// </summary>
        [DataMember]
        public List<AbnormalAlert> IgnoreFlag
        {
            get
            {
                return ignoreFlag;
            }

            set
            {
                ignoreFlag = value;
            }
        }

        /// <summary>
        /// Gets or sets 触发原则时输出的文本.
        /// </summary>
        [DataMember]
        public string Msg { get; set; }

        /// <summary>
        /// Gets or sets 参数条件（满足原则的参数）.
        /// </summary>
        [DataMember]
        public string InnerParameterExpression { get; set; }

        /// <summary>
        /// Gets or sets 标志条件（满足原则的警告符）.
        /// </summary>
        [DataMember]
        public string InnerFlagExpression { get; set; }

        /// <summary>
        /// Gets or sets 参数差值校验表达式列表.
        /// </summary>
        [DataMember]
        public List<ParamDeltaCheckModel> DeltaCheckExpression
        {
            get
            {
                return deltaCheckExpression;
            }

            set
            {
                deltaCheckExpression = value;
            }
        }

        /// <summary>
        /// Gets or sets 逻辑关系1.
        /// </summary>
        [DataMember]
        public string LogicalRelation1 { get; set; }

        /// <summary>
        /// Gets or sets 逻辑关系2.
        /// </summary>
        [DataMember]
        public string LogicalRelation2 { get; set; }

        /// <summary>
        /// Gets or sets 复查指令.
        /// </summary>
        [DataMember]
        public string RecheckInstruction
        {
            get
            {
                return recheckInstruction;
            }

            set
            {
                recheckInstruction = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether 是否需要首次命中.
        /// </summary>
        [DataMember]
        public bool FirstTimeHit
        {
            get
            {
                return firstTimeHit;
            }

            set
            {
                firstTimeHit = value;
            }
        }
        #endregion

        #region 操作符重载

        /// <summary>
        /// 判断两个原则控制MODEL是否相等.
        /// </summary>
        /// <param name="obj1">原则控制对象1.</param>
        /// <param name="obj2">原则控制对象2.</param>
        /// <returns>true（相等）/false（不相等）.</returns>
        public static bool operator ==(RuleCtrModel obj1, RuleCtrModel obj2)
        {
            return ObjectHelper.Equals<RuleCtrModel>(obj1, obj2);
        }

        /// <summary>
        /// 判断两个原则控制MODEL是否不相等.
        /// </summary>
        /// <param name="obj1">原则控制对象1.</param>
        /// <param name="obj2">原则控制对象2.</param>
        /// <returns>true（不相等）/false（相等）.</returns>
        public static bool operator !=(RuleCtrModel obj1, RuleCtrModel obj2)
        {
            return !ObjectHelper.Equals<RuleCtrModel>(obj1, obj2);
        }
        #endregion

        #region IEquatable<RuleCtrModel> 成员

        /// <summary>
        /// 判断两个对象是否相等.
        /// </summary>
        /// <param name="other">另一个对象.</param>
        /// <returns>True(相等)/False(不相等).</returns>
        public bool Equals(RuleCtrModel other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            // Lists are compared with SequenceEqual, so the same items in a different order make
            // two rules unequal. Include uses IncludeCondition's overloaded ==. Exclude uses
            // RuleCondition's ==, because ExcludeCondition declares none. base.Equals adds the
            // inherited comparison.
            return
                base.Equals(other) &&
                this.Name == other.Name &&
                this.Include == other.Include &&
                this.Exclude == other.Exclude &&
                this.Enable == other.Enable &&
                this.firstTimeHit == other.firstTimeHit &&
                this.IgnoreParamRange.SequenceEqual(other.IgnoreParamRange) &&
                this.IgnoreFlag.SequenceEqual(other.IgnoreFlag) &&
                this.Msg == other.Msg &&
                this.InnerParameterExpression == other.InnerParameterExpression &&
                this.InnerFlagExpression == other.InnerFlagExpression &&
                this.DeltaCheckExpression.SequenceEqual(other.DeltaCheckExpression) &&
                this.LogicalRelation1 == other.LogicalRelation1 &&
                this.LogicalRelation2 == other.LogicalRelation2 &&
                this.recheckInstruction == other.recheckInstruction;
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
            return this.Equals(obj as RuleCtrModel);
        }

        /// <summary>
        /// 重载Object.GetHashCode方法，返回当前对象的哈希代码。
        /// </summary>
        /// <returns>当前对象的哈希代码。</returns>
        public override int GetHashCode()
        {
            // Only Name feeds the hash, and a null Name gives 0. Equal rules share a Name, so this
            // agrees with Equals. Changing Name while the rule sits in a hash-based collection
            // leaves it filed under the old hash.
            return Name == null ? 0 : Name.GetHashCode();
        }
        #endregion

        public override object Clone()
        {
            // Goes through the copy constructor, so a clone has the same depth: the conditions and
            // delta checks are new objects, while list elements are shared.
            return new RuleCtrModel(this);
        }
    }
}
