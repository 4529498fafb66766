using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控失控策略
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QCOutOfControlRulePolicy
    {
        /// <summary>
        /// 没有
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 按照质控靶值
        /// </summary>
        [EnumMember]
        RefLimitRule,

        /// <summary>
        /// 按照警告的判断规则
        /// </summary>
        [EnumMember]
        MeanSDWarningRule,

        /// <summary>
        /// 按照失控的判断规则
        /// </summary>
        [EnumMember]
        MeanSDOutOfControlRule
    }
}
