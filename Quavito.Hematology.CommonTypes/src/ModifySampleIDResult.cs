using System;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 修改样本标识号的结果
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    [Flags]
    public enum ModifySampleIDResult
    {
        /// <summary>
        /// 错误：样本号格式错误
        /// </summary>
        [EnumMember]
        SampleIDInvalid = 0x01,

        /// <summary>
        /// 错误：目标样本号已经存在
        /// </summary>
        [EnumMember]
        NotExist = 0x02,

        /// <summary>
        /// 错误：目标样本号已经审核
        /// </summary>
        [EnumMember]
        DestAudit = 0x04,

        /// <summary>
        /// 错误：目标样本正在修改
        /// </summary>
        [EnumMember]
        DestEditing = 0x08,

        /// <summary>
        /// 修改成功
        /// </summary>
        [EnumMember]
        Success = 0x10,

        /// <summary>
        /// 修改失败
        /// </summary>
        [EnumMember]
        Fail = 0x20,

        /// <summary>
        /// 原始样本号记录已经删除
        /// </summary>
        [EnumMember]
        Delete = 0x40
    }
}
