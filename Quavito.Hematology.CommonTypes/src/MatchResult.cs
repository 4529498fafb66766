using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 代定样本编号校验结果
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum MatchResult
    {
        /// <summary>
        /// 未知
        /// </summary>
        [EnumMember]
        Invalid,

        /// <summary>
        /// 匹配
        /// </summary>
        [EnumMember]
        Matched,

        /// <summary>
        /// 经验匹配
        /// </summary>
        [EnumMember]
        ExpMatched,

        /// <summary>
        /// 数据库中有，而且未匹配(K+中ODS表匹配结果?)
        /// </summary>
        [EnumMember]
        Repeat,  

        /// <summary>
        /// 重复(符合重复的条件，不符合经验匹配的条件)。用于自动复查
        /// </summary>
        [EnumMember]
        Duplicate,

        /// <summary>
        /// 符合经验匹配且是重复样本
        /// </summary>
        [EnumMember]
        Redundance,

        [EnumMember]
        Blocked,

        [EnumMember]
        BothBlockedAndExcepted,

        [EnumMember]
        SampleMode,

        [EnumMember]
        NotMatch
    }
}
