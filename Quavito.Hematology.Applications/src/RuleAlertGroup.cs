/*
 * Alert groups for rules; the data contract sends each member by name, so renaming one breaks
 * existing clients.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public enum RuleAlertGroup
    {
        [EnumMember]
        Wbc,
        [EnumMember]
        Rbc,
        [EnumMember]
        Plt,
        [EnumMember]
        Crp,
        [EnumMember]
        Saa
    }
}
