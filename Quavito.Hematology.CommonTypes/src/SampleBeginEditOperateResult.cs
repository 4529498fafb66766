/*
 * Gathers the results of asking whether a sample may be edited. There is one result for the sample
 * itself, one each for sample info and patient info, and one per report type. CanEdit folds all of
 * them into a single OperateResult. DetermineInfoEditResultFromReportOpResult reduces a report
 * dictionary to its first result that is not True.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Globalization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = BaseConstants.DATA_CONTRACT_NAMESPACE)]
    public class SampleBeginEditOperateResult :IEquatable<SampleBeginEditOperateResult>
    {
        [DataMember]
        public OperateResult SampleEditOpResult
        {
            get { return sampleEditOpResult; }
            set { sampleEditOpResult = value; }
        }
        /// <summary>
        /// All three single results start as False, so an instance left untouched reports that
        /// nothing may be edited.
        /// </summary>
        private OperateResult sampleEditOpResult = OperateResult.False;

        [DataMember]
        public OperateResult SampleInfoEditOpResult
        {
            get { return sampleInfoEditOpResult; }
            set { sampleInfoEditOpResult = value; }
        }
        private OperateResult sampleInfoEditOpResult = OperateResult.False;
        
        [DataMember]
        public OperateResult PatientInfoEditOpResult
        {
            get { return patientInfoEditOpResult; }
            set { patientInfoEditOpResult = value; }
        }
        private OperateResult patientInfoEditOpResult = OperateResult.False;
        
        [DataMember]
        public Dictionary<ReportType, OperateResult> ReportEditOpResults
        {
            get { return reportEditOpResults; }
            set { reportEditOpResults = value; }
        }
        private Dictionary<ReportType, OperateResult> reportEditOpResults = new Dictionary<ReportType, OperateResult>();
        
        /// <summary>
        /// The sample result gates everything: any value other than True is returned as is.
        /// Otherwise editing is allowed if at least one of sample info, patient info or the reports
        /// is True. If none is True, the first non-True value met is returned.
        /// </summary>
        public OperateResult CanEdit
        {
            get 
            {
                if (sampleEditOpResult != OperateResult.True)
                {
                    return sampleEditOpResult;
                }

                // Once reportCanNotEditReason leaves True it is never overwritten. It therefore
                // keeps the first non-True result, in the order sample info, patient info, then
                // reports in dictionary enumeration order.
                OperateResult reportCanNotEditReason = OperateResult.True;
                bool canOneReportEdit = false;

                bool canSampleInfoEdit = (sampleInfoEditOpResult == OperateResult.True);
                canOneReportEdit = canOneReportEdit || canSampleInfoEdit  ;
                reportCanNotEditReason = reportCanNotEditReason == OperateResult.True ? sampleInfoEditOpResult : reportCanNotEditReason;

                bool canPatientInfoEdit = (patientInfoEditOpResult == OperateResult.True);
                canOneReportEdit = canOneReportEdit || canPatientInfoEdit;
                reportCanNotEditReason = reportCanNotEditReason == OperateResult.True ? patientInfoEditOpResult : reportCanNotEditReason;
                // Example: with sample True, sample info False, patient info True and no reports,
                // canOneReportEdit becomes true and True is returned. If patient info is also
                // False, the result is False, taken from sample info.
                foreach (var pair in reportEditOpResults)
                {
                    bool canEdit = (pair.Value == OperateResult.True);
                    canOneReportEdit = canOneReportEdit || canEdit;
                    reportCanNotEditReason = reportCanNotEditReason == OperateResult.True ? pair.Value : reportCanNotEditReason;
                }

                if (!canOneReportEdit)
                {
                    return reportCanNotEditReason;
                }
                return OperateResult.True;
            }
        }

        #region Operator
        public static bool operator ==(SampleBeginEditOperateResult obj1, SampleBeginEditOperateResult obj2)
        {
            return ObjectHelper.Equals<SampleBeginEditOperateResult>(obj1, obj2);
        }

        public static bool operator !=(SampleBeginEditOperateResult obj1, SampleBeginEditOperateResult obj2)
        {
            return !ObjectHelper.Equals<SampleBeginEditOperateResult>(obj1, obj2);
        }
        #endregion

        /// <summary>
        /// Returns the first entry that is not True, in enumeration order. It returns True when
        /// every entry is True or the dictionary is empty.
        /// </summary>
        public static OperateResult DetermineInfoEditResultFromReportOpResult(Dictionary<ReportType, OperateResult> reportOpResults)
        {
            foreach (var pair in reportOpResults)
            {
                if (pair.Value != OperateResult.True)
                {
                    return pair.Value;
                }
            }
            return OperateResult.True;
        }

        public bool Equals(SampleBeginEditOperateResult other)
        {
            return !object.ReferenceEquals(other, null)
                && sampleEditOpResult == other.sampleEditOpResult
                && sampleInfoEditOpResult == other.sampleInfoEditOpResult
                && patientInfoEditOpResult == other.patientInfoEditOpResult
                && CollectionAdditory.DictionaryEquals(reportEditOpResults, other.reportEditOpResults);
        }

        #region Ignore
        public override bool Equals(object obj)
        {
            return this.Equals(obj as SampleBeginEditOperateResult);
        }

        /// <summary>
        /// Hashes only sampleInfoEditOpResult, which Equals also compares, so equal instances hash
        /// alike.
        /// </summary>
        public override int GetHashCode()
        {
            return sampleInfoEditOpResult.GetHashCode();
        }

        public override string ToString()
        {
            // Report pairs are joined with '+', each one printed in KeyValuePair's [key, value]
            // form.
            return string.Format(CultureInfo.CurrentCulture, "(sample={0}, sampleInfo={1}, patientInfo={2}, reports={3})", sampleEditOpResult, sampleInfoEditOpResult, patientInfoEditOpResult, string.Join("+", reportEditOpResults));
        }
        #endregion
    }
}
