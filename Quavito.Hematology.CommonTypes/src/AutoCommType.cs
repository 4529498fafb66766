using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 自动通讯类型
    /// </summary>
    [DataContract(Name = "AutoCommType", Namespace = "http://hemalab.example/")]
    public enum AutoCommType
    {
        /// <summary>
        /// 关闭自动通讯
        /// </summary>
        [EnumMember]
        AutoCommClosed = 0,

        /// <summary>
        /// 不审核即通讯
        /// </summary>
        [EnumMember]
        AutoCommWithoutAudit = 1,

        /// <summary>
        /// 审核后通讯
        /// </summary>
        [EnumMember]
        AutoCommAfterAudit = 2
    }
}
