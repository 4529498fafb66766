/*
 * The actions taken when a QC rule is broken. Each member has an attribute that links it to the
 * matching native out-of-control action value, and the numbers 0 to 3 are set explicitly. The
 * native values come from the data-transfer library, so any new member needs a matching native
 * value and attribute.
 */
using System.Runtime.Serialization;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控规则失控的执行策略
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QCOutOfControlStatusAction
    {
        [EnumMember]
        [NativeDataTransConvertOutOfControlAction(DataTransNativeMethods.OutOfControlAction.OutOfControlAction_None)]
        None = 0,           // 没有规则或不判断
        [EnumMember]
        [NativeDataTransConvertOutOfControlAction(DataTransNativeMethods.OutOfControlAction.OutOfControlAction_Normal)]
        Normal = 1,         // 正常
        [EnumMember]
        [NativeDataTransConvertOutOfControlAction(DataTransNativeMethods.OutOfControlAction.OutOfControlAction_Warning)]
        Warning = 2,        // 警告状态下继续操作
        [EnumMember]
        [NativeDataTransConvertOutOfControlAction(DataTransNativeMethods.OutOfControlAction.OutOfControlAction_Stop)]
        Stop = 3,           // 失控状态下停止操作
    }
}
