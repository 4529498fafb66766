/*
 * User roles serialized by name, with values 0 to 4 in declaration order and Normal as the zero
 * default.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://labxpert.example/")]
    public enum UserRole
    {
        [EnumMember]
        Normal = 0,
        [EnumMember]
        Admin,
        [EnumMember]
        Service,
        [EnumMember]
        Product,
        [EnumMember]
        Develop
    }
}
