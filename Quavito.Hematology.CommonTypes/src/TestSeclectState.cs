using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 检验选择状态
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public enum TestSeclectState
    {
        /// <summary>
        /// 无选择
        /// </summary>
        [EnumMember]
        NoSelect = 0,

        /// <summary>
        /// 系统选择
        /// </summary>
        [EnumMember]
        SystemSelected,

        /// <summary>
        /// 人工选择
        /// </summary>
        [EnumMember]
        ManualSelected
    }
}
