using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 库类型
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum LibType
    {
        /// <summary>
        /// 数据传输库
        /// </summary>
        [EnumMember]
        DataTrans,

        /// <summary>
        /// 质控库
        /// </summary>
        [EnumMember]
        Control,

        /// <summary>
        /// 复检库
        /// </summary>
        [EnumMember]
        Reexam
    }
}
