/*
 * Holds who audited a report and when, as a data-contract type with value equality. Equals
 * compares the auditer string and the nullable time, the hash code uses only the time, and Clone
 * goes through the copy constructor.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
	[DataContract(Namespace = "http://lab.example/")]
	public class ReportAuditInfo : ICloneable, IEquatable<ReportAuditInfo>
	{
		private string auditer = string.Empty;

		private DateTime? auditTime = null;

		[DataMember]
		public string Auditer
		{
			get
			{
				return this.auditer;
			}
			set
			{
				this.auditer = value;
			}
		}

		[DataMember]
		public DateTime? AuditTime
		{
			get
			{
				return this.auditTime;
			}
            set
            {
                this.auditTime = value;
            }
		}

		public ReportAuditInfo()
		{
        }

		public ReportAuditInfo(ReportAuditInfo src)
		{
			if (src == null)
			{
				throw new ArgumentNullException("src");
			}
			// A string and a nullable DateTime are both immutable, so the copy shares nothing
			// mutable with src.
			this.auditer = src.auditer;
			this.auditTime = src.auditTime;
		}

		public override string ToString()
		{
			// Formats with the current culture, so the time text changes with the machine's
			// regional settings.
			return string.Format(CultureInfo.CurrentCulture, "ReportAuditInfo(auditer={0}, auditTime={1})", new object[]
			{
				this.auditer,
				this.auditTime
			});
		}

		public static bool operator ==(ReportAuditInfo obj1, ReportAuditInfo obj2)
		{
			return ObjectHelper.Equals<ReportAuditInfo>(obj1, obj2);
		}

		public static bool operator !=(ReportAuditInfo obj1, ReportAuditInfo obj2)
		{
			return !ObjectHelper.Equals<ReportAuditInfo>(obj1, obj2);
		}

		public object Clone()
		{
			return new ReportAuditInfo(this);
		}

        public bool Equals(ReportAuditInfo other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Uses ordinal string equality and lifted nullable comparison: null equals null, but
            // null and a value differ.
            return this.auditer == other.auditer && this.auditTime == other.auditTime;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ReportAuditInfo);
        }

	    /// <summary>
	    /// Uses only the time; equal objects still hash alike because Equals also requires equal
	    /// times, and a null time hashes to 0.
	    /// </summary>
	    public override int GetHashCode()
	    {
            if (this.auditTime.HasValue)
                return this.auditTime.GetHashCode();
	        return 0;
	    }
	}
}
