using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 一致性刷新状态
    /// </summary>
    [Flags]
    [DataContract(Name = "ConsistencyFreshState", Namespace = "http://hemalab.example/")]
    public enum ConsistencyFreshState
    {
        /// <summary>
        /// 假
        /// </summary>
        [EnumMember]
        False = 0,

        /// <summary>
        /// 真
        /// </summary>
        [EnumMember]
        True = 1,

        /// <summary>
        /// 需要刷新
        /// </summary>
        [EnumMember]
        NeedFresh = 2,

        /// <summary>
        /// 强制刷新
        /// </summary>
        [EnumMember]
        ForceFresh = 4,

        /// <summary>
        /// 强制全部刷新
        /// </summary>
        [EnumMember]
        ForceFreshAll = 8
    }
}
