using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 分析项目类型
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    [Flags]
    public enum ItemType
    {
        /// <summary>
        /// 未知类型
        /// </summary>
        [EnumMember]
        [NativeCommportConvertItemType(CommportGenericNativeDefine.SampleItemType.SAMPLE_ITEM_TYPE_NONE)]
        None = 0,

        /// <summary>
        /// 血液
        /// </summary>
        [EnumMember]
        [NativeCommportConvertItemType(CommportGenericNativeDefine.SampleItemType.SAMPLE_ITEM_TYPE_BLOOD)]
        [SupportManualReviseItem(true)]
        Blood = 1,

        /// <summary>
        /// 体液
        /// </summary>
        [EnumMember]
        [NativeCommportConvertItemType(CommportGenericNativeDefine.SampleItemType.SAMPLE_ITEM_TYPE_BODYFLUID)]
        [SupportManualReviseItem(false)]
        BodyFluid = 2
    }
}
