using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 通讯图形数据类型
    /// </summary>
    [DataContract(Name = "CommunicationGraphData", Namespace = "http://hemalab.example/")]
    public enum CommunicationGraphData
    {
        /// <summary>
        /// 不传输图形
        /// </summary>
        [EnumMember]
        [CommunicationGraphDataAttribute("IDS_GESETTING_COMMNICATION_GRAPHIC_FORBIDDEN", false, false, false, false)]
        None = 0,

        /// <summary>
        /// 显示用位图
        /// </summary>
        [EnumMember]
        [CommunicationGraphDataAttribute("IDS_GESETTING_COMMNICATION_GRAPHIC_BITMAP", false, true, false, false)]
        DisplayBmp = 1,

        /// <summary>
        /// 打印用位图
        /// </summary>
        [CommunicationGraphDataAttribute("IDS_GESETTING_COMMNICATION_GRAPHIC_BITMAP", false, true, true, false)]
        [EnumMember]
        PrintBmp = 2,

        /// <summary>
        /// 数字图形
        /// </summary>
        [CommunicationGraphDataAttribute("IDS_GESETTING_COMMNICATION_GRAPHIC_DIGITAL", true, false, false, false)]
        [EnumMember]
        Binary = 3,

        /// <summary>
        /// 显示用PNG
        /// </summary>
        [CommunicationGraphDataAttribute("IDS_GESETTING_COMMNICATION_GRAPHIC_PNG", false, true, false, true)]
        [EnumMember]
        DisplayPng = 4,

        /// <summary>
        /// 打印用PNG
        /// </summary>
        [CommunicationGraphDataAttribute("IDS_GESETTING_COMMNICATION_GRAPHIC_PNG", false, true, true, true)]
        [EnumMember]
        PrintPng = 5
    }
}
