namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// 排除条件数据类
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.example/")]
    public class ExcludeCondition : RuleCondition, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the ExcludeCondition class.
        /// </summary>
        public ExcludeCondition()
            : base()
        { 
        }

        /// <summary>
        /// Initializes a new instance of the ExcludeCondition class.
        /// </summary>
        /// <param name="src">原始对象.</param>
        public ExcludeCondition(ExcludeCondition src)
            : base(src)
        {
        }

        #region ICloneable 成员

        /// <summary>
        /// 克隆出新的对象.
        /// </summary>
        /// <returns>新的对象.</returns>
        public override object Clone()
        {
            // Returns an ExcludeCondition so the cast in RuleCtrModel's copy constructor holds. No
            // members are added here, so equality comes entirely from RuleCondition.
            return new ExcludeCondition(this);
        }

        #endregion
    }
}
