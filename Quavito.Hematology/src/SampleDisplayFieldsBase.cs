using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavito.Hematology
{
    /// <summary>
    /// 样本的基础信息(复杂度低的基础信息)
    /// </summary>
    [DataContract(Namespace =Quavito.Hematology.Utility.Constants.DataContractNamespace)]
    public class SampleDisplayFieldsBase
    {
        /// <summary>
        /// 样本ID
        /// </summary>
        [DataMember]
        public string SampleID { get; set; }

        /// <summary>
        /// 是否是危急样本
        /// </summary>
        [DataMember]
        public bool IsDanger { get; set; }

        /// <summary>
        /// 急诊信息
        /// </summary>
        [DataMember]
        public string EmergencyState { get; set; }

        /// <summary>
        /// 质控直传判定标志位
        /// </summary>
        [DataMember]
        public Boolean IsDirectTransmitQC{get; set;}

        /// <summary>
        /// 各个报告类型的样本状态
        /// </summary>
        [DataMember]
        public Dictionary<Quavito.Hematology.CommonTypes.ReportType, Quavito.Hematology.CommonTypes.SampleState> ReportStates { get; set; }

        /// <summary>
        /// 各个报告类型的审核样本状态
        /// </summary>
        [DataMember]
        public Dictionary<Quavito.Hematology.CommonTypes.ReportType, Quavito.Hematology.CommonTypes.SampleState> ReportAuditState { get; set; }

        /// <summary>
        /// 各个报告类型的传输状态
        /// </summary>
        [DataMember]
        public Dictionary<Quavito.Hematology.CommonTypes.ReportType, Quavito.Hematology.CommonTypes.TransmitState> ReportTransmitState { get; set; }

        /// <summary>
        /// 各个报告类型的打印状态
        /// </summary>
        [DataMember]
        public Dictionary<Quavito.Hematology.CommonTypes.ReportType, Quavito.Hematology.CommonTypes.SamplePrintState> ReportPrintState { get; set; }

        /// <summary>
        /// 各个报告类型是否满足超时的状态
        /// </summary>
        [DataMember]
        public Dictionary<Quavito.Hematology.CommonTypes.ReportType, Quavito.Hematology.CommonTypes.TATState> ReportTatState { get; set; }

        /// <summary>
        /// 报告类型集合
        /// </summary>
        [DataMember]
        public List<Quavito.Hematology.CommonTypes.ReportType> ReportTypes { get; set; }

        /// <summary>
        /// 样本异常标志
        /// </summary>
        [DataMember]
        public string SampleAlertFlag { get; set; }
    }
}
