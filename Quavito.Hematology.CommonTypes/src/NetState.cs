using System.Runtime.Serialization;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// LIS连接状态相关
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum NetState
    {
        /// <summary>
        /// 未知
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 在线
        /// </summary>
        [EnumMember]
        [NativeCommportConvertNetState(CommportGenericNativeDefine.NetState.NET_CONNECT)]
        OnLine,

        /// <summary>
        /// 离线
        /// </summary>
        [EnumMember]
        [NativeCommportConvertNetState(CommportGenericNativeDefine.NetState.NET_DISCONNECT)]
        OffLine,
        /// <summary>
        /// 不匹配
        /// </summary>
        [EnumMember]
        [NativeCommportConvertNetState(CommportGenericNativeDefine.NetState.NET_DISMATCH)]
        DisMatch,
    }
}
