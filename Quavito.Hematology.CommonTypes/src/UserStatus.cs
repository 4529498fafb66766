/*
 * User account states serialized by name; LogOn is 0, so a default value reads as logged on.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 用户状态
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public enum UserStatus
    {
        [EnumMember]
        LogOn = 0,
        [EnumMember]
        LogOff,
        [EnumMember]
        Deleted
    }
}
