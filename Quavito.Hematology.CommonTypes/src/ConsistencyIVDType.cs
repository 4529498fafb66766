using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 一致性项目类型
    /// </summary>
    [Flags]
    [DataContract(Name = "ConsistencyIVDType", Namespace = "http://hemalab.example/")]
    public enum ConsistencyIVDType
    {
        /// <summary>
        /// 无
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// 血常规
        /// </summary>
        [EnumMember]
        BloodRoutine = 1,

        /// <summary>
        /// CRP
        /// </summary>
        [EnumMember]
        CRP = 2
    }
}
