using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 用户服务的返回结果枚举
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public enum UserReturnType
    {
        /// <summary>
        /// Unknown is the zero default, so an unset result is never read as Succeed.
        /// </summary>
        [EnumMember]
        Unknown,

        [EnumMember]
        /// <summary>
        /// 用户已存在
        /// </summary>
        Exist,

        [EnumMember]
        /// <summary>
        /// 用户不存在
        /// </summary>
        NotExist,

        [EnumMember]
        /// <summary>
        /// 用户已在线
        /// </summary>
        OnLine,

        /// <summary>
        /// Succeed is not zero. Test for it explicitly rather than relying on the default.
        /// </summary>
        [EnumMember]
        /// <summary>
        /// 操作成功
        /// </summary>
        Succeed,

        [EnumMember]
        /// <summary>
        /// 内部用户密码错误
        /// </summary>
        InternalPassword,

        [EnumMember]
        /// <summary>
        /// 必须保留一个管理员以上权限的用户
        /// </summary>
        OneAdminAbove,

        [EnumMember]
        /// <summary>
        /// 许可无效，如license过期，仪器类型不匹配
        /// </summary>
        LicenceInvalid
    }
}
