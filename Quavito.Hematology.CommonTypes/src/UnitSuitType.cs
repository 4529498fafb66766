/*
 * Unit-set choices with explicit values 0 to 7, serialized by member name through the data
 * contract; Custom is the zero default of an uninitialized value.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 单位适用的语言
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public enum UnitSuitType
    {
        [EnumMember]
        Custom = 0,
        [EnumMember]
        Chinese = 1,
        [EnumMember]
        SI=2,
        [EnumMember]
        America=3,
        [EnumMember]
        Canada=4,
        [EnumMember]
        Holand=5,
        [EnumMember]
        English=6,
        [EnumMember]
        Europe=7,
    }
}
