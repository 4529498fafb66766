/*
 * Version comparison results serialized by name; each member except None pairs with the native
 * comm-port definition's EQUAL, HIGH or LOW through its attribute.
 */
using System.Runtime.Serialization;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://labxpert.example/")]
    public enum VersionStatus
    {
        /// <summary>
        /// None carries no native conversion attribute, so it has no native counterpart.
        /// </summary>
        [EnumMember]
        None = 0,
        [EnumMember]
        [NativeCommportConvertVersionStatus(CommportGenericNativeDefine.VersionStatus.EQUAL)]
        Equal ,
        [EnumMember]
        [NativeCommportConvertVersionStatus(CommportGenericNativeDefine.VersionStatus.HIGH)]
        High ,
        [EnumMember]
        [NativeCommportConvertVersionStatus(CommportGenericNativeDefine.VersionStatus.LOW)]
        Low
    }
}
