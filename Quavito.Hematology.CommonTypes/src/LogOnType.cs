using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 登入方式
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum LogOnType
    {
        /// <summary>
        /// 用户
        /// </summary>
        [EnumMember]
        User,

        /// <summary>
        /// 自动登入
        /// </summary>
        [EnumMember]
        SysAuto
    }
}
