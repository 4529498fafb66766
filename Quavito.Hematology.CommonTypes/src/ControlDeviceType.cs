using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 控制设备类型
    /// </summary>
    [DataContract(Name = "ControlDeviceType", Namespace = "http://hemalab.example/")]
    public enum ControlDeviceType
    {
        /// <summary>
        /// 无
        /// </summary>
        [EnumMember]
        [ControlDeviceTypeAttribute(false)]
        None = 0,

        /// <summary>
        /// CAL 8000
        /// </summary>
        [EnumMember]
        [ControlDeviceTypeAttribute(true)]
        Cal8000 = 1,

        /// <summary>
        /// CAL 3000
        /// </summary>
        [EnumMember]
        [ControlDeviceTypeAttribute(false)]
        Cal3000 = 2,

        /// <summary>
        /// CAL 6000
        /// </summary>
        [EnumMember]
        [ControlDeviceTypeAttribute(true)]
        Cal6000 = 3,

        /// <summary>
        /// CAL 3000 Plus
        /// </summary>
        [ControlDeviceTypeAttribute(false)]
        [EnumMember]
        Cal3000Plus = 4
    }
}
