using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 仪器状态
    /// </summary>
    [DataContract(Name = "AnalyzerState", Namespace = "http://hemalab.example/")]
    public enum AnalyzerState
    {
        /// <summary>
        /// None = 0 is the default value, so an unset state is neither Idle nor Running.
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// 空闲
        /// </summary>
        [EnumMember]
        Idle = 1,

        /// <summary>
        /// 运行中
        /// </summary>
        [EnumMember]
        Running=2
    }
}
