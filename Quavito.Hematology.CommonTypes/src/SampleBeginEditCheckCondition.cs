/*
 * Carries what a begin-edit check is to look at: the report types involved, and whether the
 * sample's patient info limits must be checked.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = BaseConstants.DATA_CONTRACT_NAMESPACE)]
    public class SampleBeginEditCheckCondition
    {
        [DataMember]
        public List<ReportType> ReportTypes
        {
            get { return reportTypes; }
            set { reportTypes = value; }
        }
        /// <summary>
        /// Starts as an empty list, but the setter also accepts null.
        /// </summary>
        private List<ReportType> reportTypes = new List<ReportType>();

        private bool needCheckSamplePatientInfoLimit;
        [DataMember]
        public bool NeedCheckSamplePatientInfoLimit
        {
            get { return needCheckSamplePatientInfoLimit; }
            set { needCheckSamplePatientInfoLimit = value; }
        }

        public override string ToString()
        {
            // Null report types print as an empty string; otherwise they are joined with commas,
            // for example BloodRoutine,HbA1c.
            string reportTypesStr = (reportTypes != null) ? string.Join(",", reportTypes) : string.Empty;
            return string.Format(CultureInfo.CurrentCulture, "SampleBeginEditCheckCondition(reportTypes={0}, needCheckSamplePatientInfoLimit={1})", reportTypesStr, needCheckSamplePatientInfoLimit);
        }
    }
}
