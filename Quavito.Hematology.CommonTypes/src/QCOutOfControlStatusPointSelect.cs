/*
 * Selects QC points for the out-of-control status, with values None 0, One 1 and All 2.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QCOutOfControlStatusPointSelect
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        One = 1,
        [EnumMember]
        All = 2
         
    }
}
