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
        [RecordIVDInfoAttibute(srcIsRecordName: true, srcIsRecordSerialNo: true,
            srcIsRecordIP: true, srcIsRecordPort: false, srcIsRecordInstrumentType: true, srcIsRecordProtocolType: true, srcIsRecordReceiveDir: false, srcIsRecordSendDir: false)]
        [ShowInFlowLineManagementAttibute(true)]
        [EnumMember()]
        CommportChannel = 0,

        /// <summary>
        /// Lis通道
        /// </summary>
        [RecordIVDInfoAttibute(srcIsRecordName: true, srcIsRecordSerialNo: false,
            srcIsRecordIP: true, srcIsRecordPort: true, srcIsRecordInstrumentType: true, srcIsRecordProtocolType: true, srcIsRecordReceiveDir: false, srcIsRecordSendDir: false)]
        [ShowInFlowLineManagementAttibute(true)]
        [EnumMember]
        LisChannel = 1,

        /// <summary>
        /// 血球仪仪器通道
        /// </summary>
        [RecordIVDInfoAttibute(srcIsRecordName: true, srcIsRecordSerialNo: false,
            srcIsRecordIP: false, srcIsRecordPort: false, srcIsRecordInstrumentType: true, srcIsRecordProtocolType: true, srcIsRecordReceiveDir: true, srcIsRecordSendDir: true)]
        [ShowInFlowLineManagementAttibute(false)]
        [EnumMember]
        HemaChannel = 2,

        /// <summary>
        /// 细胞形态板块--推片仪仪器通道
        /// </summary>
        [RecordIVDInfoAttibute(srcIsRecordName: true, srcIsRecordSerialNo: false,
            srcIsRecordIP: false, srcIsRecordPort: true, srcIsRecordInstrumentType: true, srcIsRecordProtocolType: true, srcIsRecordReceiveDir: false, srcIsRecordSendDir: false)]
        [ShowInFlowLineManagementAttibute(false)]
        [EnumMember]
        CellaVisionChannel = 3,
    }
}
