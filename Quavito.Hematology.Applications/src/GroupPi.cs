/*
 * Data-contract types for group precision (PI) statistics. A GroupPiStatModel covers one
 * instrument serial, QC level and group, and holds one HcpParamPiModel per parameter name. Each
 * HcpParamPiModel lists PiStatModel rows, one per batch and lot where that parameter had a PI.
 * CreateGroupPiStatModel in GroupQualityManageApp fills them from the resolved service result.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://labservice.example/")]
    public class GroupPiStatModel
    {
        [DataMember]
        public string Serial { get; set; }
        /// <summary>
        /// Filled with a new GUID string each time CreateGroupPiStatModel builds a model.
        /// PollGroupPiStat compares a caller's earlier value with it to tell whether a newer model
        /// has been built.
        /// </summary>
        [DataMember]
        public string Vresion { get; set; }
        [DataMember]
        public QCMaterialLevel Level { get; set; }
        [DataMember]
        public string GroupId { get; set; }
        [DataMember]
        public List<HcpParamPiModel> Params { get; set; }
    }

    [DataContract(Namespace = "http://labservice.example/")]
    public class HcpParamPiModel
    {
        [DataMember]
        public string ParamName { get; set; }
        [DataMember]
        public List<PiStatModel> SdiStats { get; set; }
    }

    [DataContract(Namespace = "http://labservice.example/")]
    public class PiStatModel
    {
        [DataMember]
        public string LotBatch { get; set; }
        [DataMember]
        public string LotNo { get; set; }
        [DataMember]
        public DateTime Expiry { get; set; }
        /// <summary>
        /// Parsed from text with the invariant culture, so "0.85" becomes 0.85 whatever the
        /// machine's locale.
        /// </summary>
        [DataMember]
        public double PI { get; set; }
        [DataMember]
        public string InnerSD { get; set; }
        [DataMember]
        public string GroupSD { get; set; }
        [DataMember]
        public string Count { get; set; }
        [DataMember]
        public string Prompt { get; set; }
    }
}
