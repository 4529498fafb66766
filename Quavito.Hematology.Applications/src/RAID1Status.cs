/*
 * Serialized enum reporting RAID1 state, with None as the zero default.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public enum RAID1Status
    {
        [EnumMember]
        None,
        [EnumMember]
        Healthy,
        [EnumMember]
        Unhealthy
    }
}
