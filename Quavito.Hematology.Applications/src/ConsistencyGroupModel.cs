/*
 * Data-contract transfer objects for consistency QC detail rows. A sample row holds its identifier
 * and a list of test results. Each test result carries the instrument serial, sample ID, analysis
 * time, tube position, graph bytes keyed by graph type, parameters, abnormal alerts and Q flags.
 * Both constructors set strings to empty and collections to new empty instances.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Repositories;
using Quavito.Hematology.Utility;
using Quavito.Hematology.UserLogService;

namespace Quavito.Hematology.Applications
{
    [DataContractAttribute(Namespace = "http://analyzer-service.example/")]
    public class ConsistencySampleDetailDto
    {
        /// <summary>
        /// These defaults apply only to objects built in code; DataContractSerializer creates
        /// instances without running constructors, so members missing from a payload arrive as
        /// null.
        /// </summary>
        public ConsistencySampleDetailDto()
        {
            SampleIdentifier = string.Empty;
            TestInfos = new List<ConsistencyDetailTestInfo>();
        }

        /// <summary>
        /// 获取、设置当前行样本的唯一标识
        /// </summary>
        [DataMemberAttribute()]
        public string SampleIdentifier { get; set; }

        /// <summary>
        /// 质控明细项内容
        /// </summary>
        [DataMemberAttribute()]
        public List<ConsistencyDetailTestInfo> TestInfos { get; set; }
    }

    /// <summary>
    /// 一致性质控实例的测试结果明细项内容传输对象
    /// </summary>
    [DataContractAttribute(Namespace = "http://analyzer-service.example/")]
    public class ConsistencyDetailTestInfo
    {
        public ConsistencyDetailTestInfo()
        {
            Identifier = string.Empty;
            InstrumentSerial = string.Empty;
            SampleID = string.Empty;
            IsSelect = false;
            // DateTime.MinValue stands in until a real analysis time is assigned.
            AnalysisTime = DateTime.MinValue;
            AnalyseModeText = string.Empty;
            TubePosition = new TubePosition();
            // The dictionary holds raw graph bytes per GraphDataType, and each type can hold at
            // most one entry.
            AllGraphics = new Dictionary<GraphDataType, byte[]>();
            GraphDataTypes = new List<GraphDataType>();
            Parameters = new List<ParamModel>();
            FlagAlarms = new List<AbnormalAlert>();
            QFlags = new List<QFlagValue>();
        }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string InstrumentSerial { get; set; }
        [DataMember]
        public string SampleID { get; set; }
        [DataMember]
        public bool IsSelect { get; set; }
        [DataMember]
        public DateTime AnalysisTime { get; set; }
        [DataMember]
        public string AnalyseModeText { get; set; }
        [DataMember]
        public TubePosition TubePosition { get; set; }
        [DataMember]
        public Dictionary<GraphDataType, byte[]> AllGraphics { get; set; }
        [DataMember]
        public List<GraphDataType> GraphDataTypes { get; set; }
        [DataMember]
        public List<ParamModel> Parameters { get; set; }
        [DataMember]
        public List<AbnormalAlert> FlagAlarms { get; set; }
        [DataMember]
        public List<QFlagValue> QFlags { get; set; }
    }
}
