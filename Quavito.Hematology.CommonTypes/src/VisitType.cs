using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// All spans both First and Return visits; values run 0 to 2 by order.
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    /// <summary>
    /// 就诊类型
    /// </summary>
    public enum VisitType
    {
        /// <summary>
        /// 首次就诊
        /// </summary>
        [EnumMember]
        First = 0,
        /// <summary>
        /// 就诊
        /// </summary>
        [EnumMember]
        Return,
        /// <summary>
        /// 全部
        /// </summary>
        [EnumMember]
        All
    }
}
