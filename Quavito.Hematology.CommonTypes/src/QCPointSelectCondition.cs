/*
 * The condition for selecting QC points: Date (0), One (1) or All (2).
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QCPointSelectCondition
    {
        // by date
        [EnumMember]
        Date = 0,
        [EnumMember]
        One = 1,
        [EnumMember]
        All = 2
    }
}
