using System.Runtime.Serialization;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控点控制状态类型
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QCPointControlStatus
    {
        /// <summary>
        /// 未知状态
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertOutOfControlStatus(DataTransNativeMethods.OutOfControlStatus.OCS_Unknow)]
        Invalid = 0,
        /// <summary>
        /// 在控
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertOutOfControlStatus(DataTransNativeMethods.OutOfControlStatus.OCS_InControl)]
        InControl = 1,

        /// <summary>
        /// 失控
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertOutOfControlStatus(DataTransNativeMethods.OutOfControlStatus.OCS_Failure)]
        LostControl = 2,

        /// <summary>
        /// 警告
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertOutOfControlStatus(DataTransNativeMethods.OutOfControlStatus.OCS_Warning)]
        Warning = 3



    }
}
