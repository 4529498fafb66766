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
        [NativeDataTransConvertOutOfControlStatus(DataTransNativeMethods.OutOfControlStatus.OutOfControlStatus_None)]
        Invalid = 0,
        /// <summary>
        /// 在控
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertOutOfControlStatus(DataTransNativeMethods.OutOfControlStatus.OutOfControlStatus_InControl)]
        InControl = 1,

        /// <summary>
        /// 失控
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertOutOfControlStatus(DataTransNativeMethods.OutOfControlStatus.OutOfControlStatus_OutOfControl)]
        LostControl = 2,

        /// <summary>
        /// 警告
        /// </summary>
        [EnumMember]
        [NativeDataTransConvertOutOfControlStatus(DataTransNativeMethods.OutOfControlStatus.OutOfControlStatus_Warning)]
        Warning = 3



    }
}
