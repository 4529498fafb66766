/*
 * Holds one sample's earlier results as a serializable data contract and makes copies of it. The
 * copy constructor builds new lists and passes each ParamModel through its own Clone, but copies
 * strings, the date and the Remark dictionary as they are. Clone simply calls that constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// One sample's earlier results, carried between services.
    /// </summary>
    [DataContract(Namespace = "http://analyzer-data.example/")]
    public class HistoryInfo : ICloneable
    {
        /// <summary>
        /// Lists, dictionary and strings start non-null so callers can enumerate them directly.
        /// CustomParamResult starts null.
        /// </summary>
        public HistoryInfo()
        {
            this.AnalyzeDate = DateTime.MinValue;
            this.InstrumentTypes = new List<InstrumentType>();
            this.TestParameters = new List<ParamModel>();
            this.CustomParameters = new List<ParamModel>();
            this.MicroCheckParameters = new List<ParamModel>();
            this.MorphologyCheckResult = new List<ParamModel>();
            this.SampleIdentifier = string.Empty;
            this.BloodRoutineTestIdentifier = string.Empty;
            this.Remark = new Dictionary<ReportType, string>();
            this.Diagnosis = string.Empty;
        }

        /// <summary>
        /// 克隆方法
        /// </summary>
        public HistoryInfo(HistoryInfo src)
        {
            if (src == null)
            { throw new ArgumentNullException("src"); }

            this.AnalyzeDate = src.AnalyzeDate;
            // The copy gets a new list holding the same elements, so adding to or removing from
            // either list leaves the other unchanged.
            this.InstrumentTypes = src.InstrumentTypes.Select(t => t).ToList();
            // Each of these four source lists must be non-null, since Select throws on a null
            // source. Only CustomParamResult below is tested for null first.
            this.TestParameters = src.TestParameters.Select(p => (ParamModel)p.Clone()).ToList();
            this.CustomParameters = src.CustomParameters.Select(p => (ParamModel)p.Clone()).ToList();
            this.MicroCheckParameters = src.MicroCheckParameters.Select(p => (ParamModel)p.Clone()).ToList();
            this.MorphologyCheckResult = src.MorphologyCheckResult.Select(p => (ParamModel)p.Clone()).ToList();
            // A null CustomParamResult stays null in the copy rather than becoming an empty list.
            this.CustomParamResult = src.CustomParamResult == null ? null : src.CustomParamResult.Select(p => (ParamModel)p.Clone()).ToList();
            this.SampleIdentifier = src.SampleIdentifier;
            this.BloodRoutineTestIdentifier = src.BloodRoutineTestIdentifier;
            // The dictionary is shared by reference, so a remark added through the copy also
            // appears in the source.
            this.Remark = src.Remark;
            this.Diagnosis = src.Diagnosis;
        }

        [DataMember]
        public string SampleIdentifier { get; set; }

        [DataMember]
        public string BloodRoutineTestIdentifier { get; set; }

        [DataMember]
        public DateTime AnalyzeDate { get; set; }

        [DataMember]
        public List<InstrumentType> InstrumentTypes { get; set; }

        [DataMember]
        public List<ParamModel> TestParameters { get; set; }

        [DataMember]
        public List<ParamModel> CustomParameters { get; set; }

        [DataMember]
        public List<ParamModel> MicroCheckParameters { get; set; }

        [DataMember]
        public List<ParamModel> MorphologyCheckResult { get; set; }

        [DataMember]
        public List<ParamModel> CustomParamResult { get; set; }

        [DataMember]
        public Dictionary<ReportType, string> Remark { get; set; }

        [DataMember]
        public string Diagnosis { get; set; }

        public object Clone()
        {
            // The result shares the Remark dictionary with this instance, as the copy constructor
            // leaves it shared.
            HistoryInfo result = new HistoryInfo(this);
            return result;
        }
    }
}
