using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控参数在线状态
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QCParamRefLimitStatus
    {
        /// <summary>
        /// 无
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        ///  修改
        /// </summary>
        [EnumMember]
        Modified = 1
    }
}
