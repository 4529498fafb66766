using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 参数对象状态
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    [Flags]
    public enum ParamObjectStatus
    {
        /// <summary>
        /// 无特殊状态
        /// </summary>
        [EnumMember]
        None = 0x00,

        /// <summary>
        /// 需要复查
        /// </summary>
        [EnumMember]
        ReView = 0x01,

        /// <summary>
        /// 危急
        /// </summary>
        [EnumMember]
        IsDanger = 0x02,

        /// <summary>
        /// 已经审核通过
        /// </summary>
        [EnumMember]
        Audited = 0x04
    }
}
