using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 通讯内容类类型
    /// </summary>
    [DataContract(Name = "CommunicationContentType", Namespace = "http://hemalab.example/")]
    public enum CommunicationContentType
    {
        /// <summary>
        /// 无
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// CV白细胞参考值
        /// </summary>
        [EnumMember]
        CvResult,

        /// <summary>
        /// 除cv白细胞参考值以外的其他所有结果
        /// </summary>
        [EnumMember]
        AllExceptCvResult,

        /// <summary>
        /// 所有结果
        /// </summary>
        [EnumMember]
        All,
    }
}
