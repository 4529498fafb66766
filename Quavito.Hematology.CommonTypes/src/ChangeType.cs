using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{

    /// <summary>
    /// 变化的种类
    /// </summary>
    [DataContract(Name = "ChangeType", Namespace = "http://hemalab.example/")]
    public enum ChangeType
    {
        /// <summary>
        /// 增加
        /// </summary>
        [EnumMember]
        Increase,

        /// <summary>
        /// 减少
        /// </summary>
        [EnumMember]
        Decrease,

        /// <summary>
        /// 増加或減小
        /// </summary>
        [EnumMember]
        IncreaseOrDecrease,
    }
}
