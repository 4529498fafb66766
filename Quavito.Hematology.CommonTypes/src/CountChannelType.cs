using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 计数通道类型
    /// </summary>
    [DataContract(Name = "CountChannelType", Namespace = "http://hemalab.example/")]
    public enum CountChannelType
    {
        /// <summary>
        /// 默认通道
        /// </summary>
        [EnumMember]
        [CountChannelTypeAttribute]
        Default = 0,

        /// <summary>
        /// CRP通道1
        /// </summary>
        [EnumMember]
        [CountChannelTypeAttribute(Ids = "IDS_OPT_GAIN_CAL_CHANNAL_1")]
        Crp1 = 1,

        /// <summary>
        /// CRP通道2
        /// </summary>
        [CountChannelTypeAttribute(Ids = "IDS_OPT_GAIN_CAL_CHANNAL_2")]
        [EnumMember]
        Crp2 = 2,

        /// <summary>
        /// CRP通道3
        /// </summary>
        [EnumMember]
        [CountChannelTypeAttribute(Ids = "IDS_OPT_GAIN_CAL_CHANNAL_3")]
        Crp3 = 3,

        /// <summary>
        /// CRP通道4
        /// </summary>
        [EnumMember]
        [CountChannelTypeAttribute(Ids = "IDS_OPT_GAIN_CAL_CHANNAL_4")]
        Crp4 = 4,

        /// <summary>
        /// SAA通道1
        /// </summary>
        [CountChannelTypeAttribute(Ids = "IDS_OPT_GAIN_CAL_CHANNAL_1")]
        [EnumMember]
        Saa1 = 5,

        /// <summary>
        /// SAA通道2
        /// </summary>
        [CountChannelTypeAttribute(Ids = "IDS_OPT_GAIN_CAL_CHANNAL_2")]
        [EnumMember]
        Saa2 = 6
    }
}
