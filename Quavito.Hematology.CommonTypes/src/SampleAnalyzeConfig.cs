/*
 * A config object, registered under the template name SampleAnalyzeConfig, that persists one
 * SampleAnalyzeSpecification as an embedded node keyed by fieldmap[0]. ToStoreObject writes that
 * node, and ToConfigObject reads it back into a fresh specification. Equality, hashing and
 * ToString all follow the specification.
 */
using System;

using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;


namespace Quavito.Hematology.CommonTypes
{
    public class SampleAnalyzeConfig : BaseConfigData, IEquatable<SampleAnalyzeConfig>
    {
		#region Constants

        private const String ConfigTemplateName = "SampleAnalyzeConfig";

        #endregion

        #region Fields
        
        private SampleAnalyzeSpecification specification = new SampleAnalyzeSpecification();

        #endregion

        #region Ctors
        public SampleAnalyzeConfig() : base(ConfigTemplateName)
        {
        }
        #endregion

        #region Properties
        public SampleAnalyzeSpecification Specification
        {
            get { return specification; }
            set { specification = value; }
        }
        #endregion

        #region Operator
        public static bool operator ==(SampleAnalyzeConfig obj1, SampleAnalyzeConfig obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(SampleAnalyzeConfig obj1, SampleAnalyzeConfig obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion

        #region IConfigPersistence Members

        /// <summary>
        /// Parses into a new specification and replaces the field only on success, so a failed read
        /// returns false and keeps the current specification.
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }
            var spec = new SampleAnalyzeSpecification();
            if (!spec.ToConfigObject(storeObject[fieldmap[0]].EmbedNode))
                return false;

            specification = spec;
            return true;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary dict = new ConfigStoreDictionary();
            dict.Add(fieldmap[0], new ConfigNode(specification.ToStoreObject()));

            return dict;
        }

        #endregion

        #region IEquatable<SampleAnalyzeConfig> Members

        /// <summary>
        /// A null other is unequal; otherwise the two specifications are compared with ==.
        /// </summary>
        public bool Equals(SampleAnalyzeConfig other)
        {
            return !ReferenceEquals(other, null) &&
                   specification == other.specification;
        }

        #endregion

        #region Object Override

        /// <summary>
        /// Any object that is not a SampleAnalyzeConfig becomes null through the as cast and so
        /// compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as SampleAnalyzeConfig);
        }

        /// <summary>
        /// Hashes only the specification, in line with Equals; a null specification hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (specification != null)
            {
                return specification.GetHashCode();
            }
            return 0;
        }

        public override string ToString()
        {
            if (specification != null)
            {
                return specification.ToString();
            }
            return String.Format(@"SampleAnalyzeConfig()");
        }
        #endregion

        /// <summary>
        /// Store keys by index; only index 0, the specification entry, is used.
        /// </summary>
        private static String[] fieldmap = new String[]{"Specification", };
    }
}
