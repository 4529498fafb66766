/*
 * Run modes for specialist mode: Normal or DryRun, with None as the zero default when no mode is
 * set.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 专家模式运行方式
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public enum SpecialistOperateMode
    {
        [EnumMember]
        None,
        [EnumMember]
        Normal,
        [EnumMember]
        DryRun,
    }
}
