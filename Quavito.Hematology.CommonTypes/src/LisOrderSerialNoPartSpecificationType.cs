using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Lis 工作列表顺序号规范类型
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum LisOrderSerialNoPartSpecificationType
    {
        /// <summary>
        /// 不需要规范化
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// 规范化为Rack-Tube模式
        /// </summary>
        [EnumMember]
        RackTubeSum
    }
}
