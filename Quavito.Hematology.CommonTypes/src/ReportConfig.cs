/*
 * Wraps one ReportSpecification as a config object with the template name and file passed to the
 * base constructor. ToStoreObject writes the specification under the Specification key, and
 * ToConfigObject reads it back from that same key. ToConfigObject replaces the held specification
 * only when parsing succeeds. Equality, hashing and text output all defer to the specification.
 */
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using System;

namespace Quavito.Hematology.CommonTypes
{
	public class ReportConfig : BaseConfigDataWithFile, IEquatable<ReportConfig>
	{
		private const string ConfigTemplateName = "ReportConfig";

		private ReportSpecification specification = new ReportSpecification();

		/// <summary>
		/// Both ToConfigObject and ToStoreObject use this key, so changing it moves where both read
		/// and write, and data stored under the old key would no longer be found.
		/// </summary>
		private static string[] fieldmap = new string[]
		{
			"Specification"
		};

		public ReportSpecification Specification
		{
			get
			{
				return this.specification;
			}
			set
			{
				this.specification = value;
			}
		}

		public ReportConfig() : base("ReportConfig", "ReportConfig.xml")
		{
		}

		public static bool operator ==(ReportConfig obj1, ReportConfig obj2)
		{
			return ObjectHelper.Equals<ReportConfig>(obj1, obj2);
		}

		public static bool operator !=(ReportConfig obj1, ReportConfig obj2)
		{
			return !ObjectHelper.Equals<ReportConfig>(obj1, obj2);
		}

		public override bool ToConfigObject(ConfigStoreDictionary storeObject)
		{
			if (storeObject == null)
			{
				throw new ArgumentNullException("storeObject");
			}
			// Parses into a fresh instance, so a failed read returns false and leaves the current
			// specification in place.
			ReportSpecification reportSpecification = new ReportSpecification();
			bool result;
			if (!reportSpecification.ToConfigObject(storeObject[ReportConfig.fieldmap[0]].EmbedNode))
			{
				result = false;
			}
			else
			{
				this.specification = reportSpecification;
				result = true;
			}
			return result;
		}

		public override ConfigStoreDictionary ToStoreObject()
		{
			return new ConfigStoreDictionary
			{
				{ ReportConfig.fieldmap[0], new ConfigNode(this.specification.ToStoreObject()) }
			};
		}

        public bool Equals(ReportConfig other)
        {
            // Defers to the specification's == operator; a null other gives false.
            return !ReferenceEquals(other, null) && this.specification == other.specification;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ReportConfig);
        }

	    public override int GetHashCode()
	    {
            if (this.specification != null)
                return this.specification.GetHashCode();
            return 0;
	    }

	    public override string ToString()
		{
			return this.specification != null ? this.specification.ToString() : "ReportConfig()";
		}
	}
}
