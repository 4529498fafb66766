using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 通道类型
    /// </summary>
    [DataContract(Name = "AnalyzerChannelType", Namespace = "http://hemalab.example/")]
    public enum AnalyzerChannelType
    {
        /// <summary>
        /// 端口通道
        /// </summary>
        [RecordIVDInfoAttibute(rbcPltWbcRelatedScatterIpuFpm: true, rbcPltWbcRelatedHistogram: true,
            diffRelatedIpuScatterIpu: true, diffRelatedFpm: false, diffRelatedRawData1: true, diffRelatedRawData2: true, smear: false, smearWbcImage: false)]
        [ShowInFlowLineManagementAttibute(true)]
        [EnumMember()]
        CommportChannel = 0,

        /// <summary>
        /// Lis通道
        /// </summary>
        [RecordIVDInfoAttibute(rbcPltWbcRelatedScatterIpuFpm: true, rbcPltWbcRelatedHistogram: false,
            diffRelatedIpuScatterIpu: true, diffRelatedFpm: true, diffRelatedRawData1: true, diffRelatedRawData2: true, smear: false, smearWbcImage: false)]
        [ShowInFlowLineManagementAttibute(true)]
        [EnumMember]
        LisChannel = 1,

        /// <summary>
        /// 血球仪仪器通道
        /// </summary>
        [RecordIVDInfoAttibute(rbcPltWbcRelatedScatterIpuFpm: true, rbcPltWbcRelatedHistogram: false,
            diffRelatedIpuScatterIpu: false, diffRelatedFpm: false, diffRelatedRawData1: true, diffRelatedRawData2: true, smear: true, smearWbcImage: true)]
        [ShowInFlowLineManagementAttibute(false)]
        [EnumMember]
        HemaChannel = 2,

        /// <summary>
        /// 细胞形态板块--推片仪仪器通道
        /// </summary>
        [RecordIVDInfoAttibute(rbcPltWbcRelatedScatterIpuFpm: true, rbcPltWbcRelatedHistogram: false,
            diffRelatedIpuScatterIpu: false, diffRelatedFpm: true, diffRelatedRawData1: true, diffRelatedRawData2: true, smear: false, smearWbcImage: false)]
        [ShowInFlowLineManagementAttibute(false)]
        [EnumMember]
        CellaVisionChannel = 3,
    }
}
