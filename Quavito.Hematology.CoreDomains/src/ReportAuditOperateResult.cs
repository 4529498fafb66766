/*
 * Carries the outcome of a report audit: whether the operation succeeded and the sample state
 * after it, with value equality over both. Both properties can be set only from inside this
 * assembly, so outside code can read them but not change them.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Globalization;

    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Utility;

    public class ReportAuditOperateResult : IEquatable<ReportAuditOperateResult>
    {
        /// <summary>
        /// Starts as OperateResult.False, so an instance whose result was never set reads as a
        /// failed operation.
        /// </summary>
        private OperateResult opresult = OperateResult.False;
        private SampleState stateAfterAudit;

        public OperateResult OpResult
        {
            get { return this.opresult; }
            internal set { this.opresult = value; }
        }

        public SampleState StateAfterAudit
        {
            get { return this.stateAfterAudit; }

            internal set { this.stateAfterAudit = value; }
        }

        public static bool operator ==(ReportAuditOperateResult obj1, ReportAuditOperateResult obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ReportAuditOperateResult obj1, ReportAuditOperateResult obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Two instances are equal only when both the operation result and the post-audit state
        /// match. A null argument gives false.
        /// </summary>
        public bool Equals(ReportAuditOperateResult other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return
                this.opresult == other.opresult
                && this.stateAfterAudit == other.stateAfterAudit;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ReportAuditOperateResult);
        }

        /// <summary>
        /// Hashes only the operation result. This agrees with Equals because equal instances share
        /// that value, but instances that differ only in state get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)this.opresult;
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "({0}, {1})",
                this.opresult,
                this.stateAfterAudit);
        }
    }
}
