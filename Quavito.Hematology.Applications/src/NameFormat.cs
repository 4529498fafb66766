using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 姓名格式
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public enum NameFormat
    {
        /// <summary>
        /// 编辑时动态切换
        /// </summary>
        [EnumMember]
        Default,

        /// <summary>
        /// 姓在前名在后
        /// </summary>
        [EnumMember]
        FamilyNameFirst,

        /// <summary>
        /// 名在前姓在后
        /// </summary>
        [EnumMember]
        FamilyNameLast,
    }
}
