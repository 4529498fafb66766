/*
 * Records the outcome of undoing an audit across several reports: a flag for whether only some
 * parameters were unaudited, and one operation result per report type. Equality compares the flag
 * and the dictionary contents, not references. The == and != operators route through
 * ObjectHelper.Equals rather than calling Equals directly.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Utility;
    
    public class ReportsUnauditOperationResult : IEquatable<ReportsUnauditOperationResult>
    {
        /// <summary>
        /// Starts empty. The public setter can replace it wholesale, so a dictionary another caller
        /// still holds may no longer be the one this object compares and prints.
        /// </summary>
        private Dictionary<ReportType, OperateResult> reportUnauditResults = new Dictionary<ReportType, OperateResult>();

        #region Public Properties

        public bool UnauditPartialParameters { get; set; }

        public Dictionary<ReportType, OperateResult> ReportUnauditResults
        {
            get { return this.reportUnauditResults; }
            set { this.reportUnauditResults = value; }
        }

        #endregion

        /// <summary>
        /// Equal operator.
        /// </summary>
        /// <param name="obj1">First object</param>
        /// <param name="obj2">Second object</param>
        /// <returns>True or false</returns>
        public static bool operator ==(ReportsUnauditOperationResult obj1, ReportsUnauditOperationResult obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Not Equal operator.
        /// </summary>
        /// <param name="obj1">First object</param>
        /// <param name="obj2">Second object</param>
        /// <returns>True or false</returns>
        public static bool operator !=(ReportsUnauditOperationResult obj1, ReportsUnauditOperationResult obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region Public methods

        /// <summary>
        /// Equal when the partial flag matches and CollectionAdditory.DictionaryEquals accepts both
        /// dictionaries. A null argument gives false.
        /// </summary>
        public bool Equals(ReportsUnauditOperationResult other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return
                this.UnauditPartialParameters == other.UnauditPartialParameters
                && CollectionAdditory.DictionaryEquals(this.ReportUnauditResults, other.ReportUnauditResults);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ReportsUnauditOperationResult);
        }

        /// <summary>
        /// Uses only the flag, so at most two distinct hash codes occur. Equal instances still hash
        /// alike, because their flags must match.
        /// </summary>
        public override int GetHashCode()
        {
            return this.UnauditPartialParameters.GetHashCode(); ;
        }
        #endregion

        /// <summary>
        /// Each dictionary pair prints in KeyValuePair form, "[key, value]". The pairs are joined
        /// with "+" in the dictionary's enumeration order, after the flag.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "({0}, {1})",
                this.UnauditPartialParameters,
                string.Join("+", this.ReportUnauditResults));
        }
    }
}
