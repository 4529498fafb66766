using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 提示信息类型
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum PromptType
    {
        /// <summary>
        /// 未知
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 不完整样本
        /// </summary>
        [EnumMember]
        [PromptTypeAttribute(PromptAutoElimatingTime.DeleteSample | PromptAutoElimatingTime.LoadTube, PromptInfoRequireMask.Qos, PromptInfoRequireMask.Msg)]
        UnComplete,

        /// <summary>
        /// 复查项目
        /// </summary>
        [EnumMember]
        [PromptTypeAttribute(PromptAutoElimatingTime.DeleteSample | PromptAutoElimatingTime.LoadTube, PromptInfoRequireMask.Qos)]
        Reexam,

        /// <summary>
        /// 校正失败
        /// </summary>
        [EnumMember]
        [PromptTypeAttribute(PromptAutoElimatingTime.DeleteSample, PromptInfoRequireMask.Qos)]
        ReviseFail,

        /// <summary>
        /// 检测错误
        /// </summary>
        [EnumMember]
        [PromptTypeAttribute(PromptAutoElimatingTime.DeleteSample, PromptInfoRequireMask.Msg)]
        TestError,

        /// <summary>
        /// Lis查询失败
        /// </summary>
        [EnumMember]
        [PromptTypeAttribute(PromptAutoElimatingTime.None,PromptInfoRequireMask.None)]
        LisQueryFail,

        /// <summary>
        /// 试管架未按正确顺序放入
        /// </summary>
        [EnumMember]
        [PromptTypeAttribute(PromptAutoElimatingTime.None, PromptInfoRequireMask.None)]
        RackAbnormalUnmount
    }
}
