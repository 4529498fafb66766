/*
 * The QC state of each channel, with NoControl (0) meaning off and Control (1) meaning on.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 通道质控状态 - 开启  - 关闭
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QCChannelState
    {
        [EnumMember]
        NoControl = 0,
        [EnumMember]
        Control = 1
    }
}
