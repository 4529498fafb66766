/*
 * Records, per report type, the outcome of an operation, and works out which report types count as
 * audit successes. Each OperateResult value's success flag comes from a
 * ReportAuditOperateResultAttribute on its enum field. AuditOperateResultHelper reads those
 * attributes once into a static map, and OperateSuccessReportTypes filters the dictionary through
 * that map on every read. Equality compares the dictionaries through
 * CollectionAdditory.DictionaryEquals, and FillExceptionOperateResult gives one outcome to a whole
 * list of report types.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using Quavito.Hematology.Utility;
using System.Data;

namespace Quavito.Hematology.CommonTypes
{
    [global::System.Runtime.Serialization.DataContract(Namespace = "http://lab.example/")]
    public class ReportOperateResult : IEquatable<ReportOperateResult>
    {
        private Dictionary<ReportType, OperateResult> reportOperateResults = new Dictionary<ReportType, OperateResult>();
        public ReportOperateResult()
        {
        }
        /// <summary>
        /// Keeps the caller's dictionary instance rather than a copy, so later changes the caller
        /// makes to it show through ReportOpResults and through equality.
        /// </summary>
        public ReportOperateResult(Dictionary<ReportType, OperateResult> srcReportOperateResults)
        {
            this.reportOperateResults = srcReportOperateResults;
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public Dictionary<ReportType, OperateResult> ReportOpResults
        {
            get { return this.reportOperateResults; }
            set { this.reportOperateResults = value; }
        }

        [global::System.Runtime.Serialization.DataMember]
        public List<ReportType> OperateSuccessReportTypes
        {
            get
            {
                // Recomputed on each read; an OperateResult with no attribute entry counts as not
                // successful, so its report type is left out.
                return (from r in this.reportOperateResults where r.Value.IsAuditSuccess() select r.Key).ToList();
            }
            // The setter discards its value, so a deserialized list is ignored and the property
            // always follows ReportOpResults.
            set { }
        }

        public static bool operator ==(ReportOperateResult obj1, ReportOperateResult obj2)
        {
            return ObjectHelper.Equals<ReportOperateResult>(obj1, obj2);
        }

        public static bool operator !=(ReportOperateResult obj1, ReportOperateResult obj2)
        {
            return !ObjectHelper.Equals<ReportOperateResult>(obj1, obj2);
        }

        public static ReportOperateResult FillExceptionOperateResult(IList<ReportType> reportTypes, OperateResult exceptionOperateResult)
        {
            if (reportTypes == null)
            {
                throw new ArgumentNullException("reportTypes");
            }

            // ToDictionary throws ArgumentException on a repeated report type; every key shares
            // the same exceptionOperateResult value.
            return new ReportOperateResult(reportTypes.ToDictionary(r => r, r => exceptionOperateResult));
        }

        #region IEquatable<ReportOperateResult> 成员

        public bool Equals(ReportOperateResult other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return CollectionAdditory.DictionaryEquals(this.reportOperateResults, other.reportOperateResults);
        }

        #endregion

        #region override methods
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ReportOperateResult);
        }

        public override int GetHashCode()
        {
            // Hashes only the entry count, so results of equal size collide; for example, any two
            // single-entry results share a hash.
            return this.reportOperateResults.Count.GetHashCode();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<ReportType, OperateResult> reportOpResult in reportOperateResults)
            {
                // Each entry is followed by four spaces, so two entries give
                // "ReportAuditResult((ReportType= A, OperateResult= B)    (ReportType= C,
                // OperateResult= D)    )".
                sb.Append(string.Format(CultureInfo.CurrentCulture, "(ReportType= {0}, OperateResult= {1})", reportOpResult.Key.ToString(), reportOpResult.Value.ToString()));
                sb.Append("    ");
            }
            return string.Format(CultureInfo.CurrentCulture, "ReportAuditResult({0})", sb.ToString());
        }
        #endregion
    }

    /// <summary>
    /// Marks an OperateResult enum field with whether that outcome counts as an audit success; the
    /// flag defaults to false.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class ReportAuditOperateResultAttribute : Attribute
    {
        private bool isAuditSuccess = false;
        public bool IsAuditSuccess
        {
            get
            {
                return this.isAuditSuccess;
            }
            set
            {
                this.isAuditSuccess = value;
            }
        }          
    }

    public static class AuditOperateResultHelper
    {
        /// <summary>
        /// Built once, when the helper class is first used, and keyed by OperateResult value.
        /// </summary>
        private static Dictionary<OperateResult, ReportAuditOperateResultAttribute> attributes = ReflectionHelper.ReadStaticAttributes<OperateResult, ReportAuditOperateResultAttribute>(typeof(OperateResult));

        public static bool IsAuditSuccess(this OperateResult operateResult)
        {
            // Values that lack the attribute are not in the map, so they report false instead of
            // throwing.
            return attributes.ContainsKey(operateResult) && attributes[operateResult].IsAuditSuccess;
        }
    }
}
