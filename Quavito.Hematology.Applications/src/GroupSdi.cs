/*
 * Data-contract types for group SDI (accuracy) statistics. A GroupSdiStatModel covers one
 * instrument serial, lot and group, and holds one HcpParamModel per parameter name, each with its
 * SdiStatModel rows. CreateGroupSdiStatModel fills them, sorts each parameter's rows by
 * AnalyzeTime, and keeps the rows from the 61 days before the date of the latest run.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    [DataContract(Namespace = "http://labservice.example/")]
    public class GroupSdiStatModel
    {
        [DataMember]
        public string Serial { get; set; }
        [DataMember]
        public string LotNo { get; set; }
        /// <summary>
        /// Holds the lot revision from the resolved SDI statistics.
        /// </summary>
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string GroupId { get; set; }
        [DataMember]
        public List<HcpParamModel> Params { get; set; }
    }

    [DataContract(Namespace = "http://labservice.example/")]
    public class HcpParamModel
    {
        /// <summary>
        /// Taken from the first record seen for this parameter.
        /// </summary>
        [DataMember]
        public string Unit { get; set; }
        [DataMember]
        public string ParamName { get; set; }
        [DataMember]
        public List<SdiStatModel> SdiStats { get; set; }
    }

    [DataContract(Namespace = "http://labservice.example/")]
    public class SdiStatModel
    {
        [DataMember]
        public DateTime AnalyzeTime { get; set; }
        [DataMember]
        public string Result { get; set; }
        [DataMember]
        public string GroupMean { get; set; }
        [DataMember]
        public string GroupSD { get; set; }
        /// <summary>
        /// Parsed from the record's text with the invariant culture; the other figures stay text
        /// exactly as received.
        /// </summary>
        [DataMember]
        public double SDI { get; set; }
        [DataMember]
        public string Count { get; set; }
        [DataMember]
        public string Prompt { get; set; }
    }
}
