/*
 * Categories used to group samples, from General through Danger, TatAlarm and TatWarning to STAT
 * and ASAP; General is the zero default.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 该程序样本分组的依据
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public enum SampleGroupType
    {
        [EnumMember]
        General,
        [EnumMember]
        Danger,
        [EnumMember]
        TatAlarm,
        [EnumMember]
        TatWarning,
        [EnumMember]
        STAT,
        [EnumMember]
        ASAP
    }
}
