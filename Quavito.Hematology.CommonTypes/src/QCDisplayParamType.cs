/*
 * Lists the categories for displaying QC parameters. Each named category carries a resource-string
 * key for its display text and the instrument QC channels that it supports. A1c alone maps to
 * three channels: A1cS, A1cE and A1cV.
 */
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 质控参数显示类型(无作用追溯到Native接口以及质控参数设置或查询的接口)
    /// </summary>
    [DataContract(Namespace = "http://hematology.example/")]
    public enum QCDisplayParamType
    {
        /// <summary>
        /// Unknown has the channel attribute with an empty argument list and no display-key
        /// attribute, unlike the other members.
        /// </summary>
        [QCParamDisplaySetSupportQCChannel()]
        [EnumMember]
        Unknown,
        /// <summary>
        /// 血液参数
        /// </summary>
        [EnumMember]
        [QCParamDisplaySetTypeDisplayIDS("IDS_ITEMTYPE_BLOOD")]
        [QCParamDisplaySetSupportQCChannel(InstrumentQCChannelType.BloodRoutine)]
        Blood,

        /// <summary>
        /// 体液参数
        /// </summary>
        [EnumMember]
        [QCParamDisplaySetTypeDisplayIDS("IDS_ITEMTYPE_BODYFLUID")]
        [QCParamDisplaySetSupportQCChannel(InstrumentQCChannelType.BodyFluid)]
        Body,

        /// <summary>
        /// A1c糖化,(A1c,假一批号的新光源S通道Res2,新光源V通道Res1)
        /// </summary>
        [EnumMember]
        [QCParamDisplaySetTypeDisplayIDS("IDS_STATE_HBA1C")]
        [QCParamDisplaySetSupportQCChannel(InstrumentQCChannelType.A1cS,InstrumentQCChannelType.A1cE,InstrumentQCChannelType.A1cV)]
        A1c
    }
}
