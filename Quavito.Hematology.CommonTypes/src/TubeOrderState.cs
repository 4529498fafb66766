using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 试管队列状态
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public enum TubeOrderState
    {
        /// <summary>
        /// 未分析
        /// </summary>
        [EnumMember]
        Start = 0,
        /// <summary>
        /// 正在分析
        /// </summary>
        [EnumMember]
        Running,
        /// <summary>
        /// 分析完成
        /// </summary>
        [EnumMember]
        Finished,
        /// <summary>
        /// 分析出错
        /// </summary>
        [EnumMember]
        Error,
        /// <summary>
        /// Implicitly numbered 4; adding a member before it would change that value.
        /// </summary>
        [EnumMember]
        ISSUED
    }
}
