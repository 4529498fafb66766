using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 收集状态枚举
    /// </summary>
    [Flags]
    [DataContract(Name = "CollectionState", Namespace = "http://hemalab.example/")]
    public enum CollectionState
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
        /// 需要收集
        /// </summary>
        [EnumMember]
        NeedFresh = 2,

        /// <summary>
        /// 强制收集
        /// </summary>
        [EnumMember]
        ForceFresh = 4,
    }
}
