/*
 * Defines the serializable recheck states. Each state is tagged through a ReexamState attribute
 * with the report types it applies to: None and Reexam apply to BloodRoutine and HbA1c, and Smear
 * to BloodRoutine only.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://labdata.example/")]
    public enum ReexamState
    {
        /// <summary>
        /// 无复检状态
        /// </summary>
        [EnumMember]
        [ReexamState(ReportType.BloodRoutine, ReportType.HbA1c)]
        None,
        /// <summary>
        /// 进行复检
        /// </summary>
        [EnumMember]
        [ReexamState(ReportType.BloodRoutine, ReportType.HbA1c)]
        Reexam,
        /// <summary>
        /// 涂片
        /// </summary>
        [EnumMember]
        [ReexamState(ReportType.BloodRoutine)]
        Smear
    }
}
