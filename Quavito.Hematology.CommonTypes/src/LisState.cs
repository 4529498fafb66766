using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Lis状态
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum LisState
    {
        /// <summary>
        /// 未启用
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 闲置
        /// </summary>
        [EnumMember]
        Idle,

        /// <summary>
        /// 工作
        /// </summary>
        [EnumMember]
        Running
    }
}
