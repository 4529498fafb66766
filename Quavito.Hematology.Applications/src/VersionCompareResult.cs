/*
 * Outcome of comparing system versions; Invalid is separate from None, the zero default, so an
 * unset result and an invalid one differ.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 系统版本比较结果
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public enum VersionCompareResult
    {
        [EnumMember]
        None,
        [EnumMember]
        Invalid,
        [EnumMember]
        Equal,
        [EnumMember]
        High,
        [EnumMember]
        Low,
    }
}
