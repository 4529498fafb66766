using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 第三方扫描框状态
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public enum ThirdPartyScanningFrameState
    {
        /// <summary>
        /// 空
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// 选中
        /// </summary>
        [EnumMember]
        Selected = 1
    }
}
