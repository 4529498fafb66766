using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 提示标识
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    [Flags]
    public enum ParamFlag
    {
        /// <summary>
        /// 无
        /// </summary>
        [EnumMember]
        None = 0x000,

        /// <summary>
        /// 修改
        /// </summary>
        [EnumMember]
        Modify = 0x001,

        /// <summary>
        /// 可疑
        /// </summary>
        [EnumMember]
        [NativeCommportConvertParamFlag('R')]
        Dubitable = 0x002,

        /// <summary>
        /// 试剂过期
        /// </summary>
        [EnumMember]
        [NativeCommportConvertParamFlag('O')]
        ReagentOverdue=0x004,

        /// <summary>
        /// 修改平均值
        /// </summary>
        [EnumMember]
        ModifyAverage = 0x010,

        /// <summary>
        /// 修改回缠
        /// </summary>
        [EnumMember]
        ModifyWrap = 0x020,

        /// <summary>
        /// 修改时间
        /// </summary>
        [EnumMember]
        ModifyTime = 0x040,

        /// <summary>
        /// 修改日期
        /// </summary>
        [EnumMember]
        ModifyDate = 0x080,

        /// <summary>
        /// 参数已经进行了自动校正
        /// </summary>
        [EnumMember]
        [NativeCommportConvertParamFlag('&')]
        Corrected = 0x100,

        /// <summary>
        /// 超过当前参数版本的限制值
        /// </summary>
        [EnumMember]
        [NativeCommportConvertParamFlag('@')]
        OverLimit = 0x200,

        /// <summary>
        /// 温度报警标识
        /// </summary>
        [EnumMember]
        [NativeCommportConvertParamFlag('T')]
        TempAlarm = 0x400,

        /// <summary>
        /// 被修改过
        /// </summary>
        [EnumMember]
        Modified = 0x800,

        /// <summary>
        /// 已经校正
        /// </summary>
        [EnumMember]
        MicroCheckCorrectModify = 0x1000,

        /// <summary>
        /// 已经校正
        /// </summary>
        [EnumMember]
        MicroCheckCorrectAdd = 0x2000,

        /// <summary>
        /// 已经合并
        /// </summary>
        [EnumMember]
        MergeAdd = 0x4000,

        /// <summary>
        /// 是否隐藏1
        /// </summary>
        [EnumMember]
        HideFlag = unchecked((int)0x40000000)
    }
}
