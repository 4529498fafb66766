/*
 * Holds one analyzer's configuration entry (a name, a support string and a default protocol) and
 * converts it to and from a ConfigStoreDictionary keyed by the names in fieldmap. ToStoreObject
 * writes the three values as ConfigNode values, and ToConfigObject reads them back using the same
 * keys, so the two methods must change together. Equality compares the three strings, and the ==
 * and != operators pass both operands to ObjectHelper.Equals.
 */
using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 支持协议配置，支持的协议
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class AnalyzerCfgInfo : IEquatable<AnalyzerCfgInfo>
    {
        #region Constant Member
        /// <summary>
        /// Keys for the stored dictionary, read by index: 0 holds the name, 1 the support string
        /// and 2 the default protocol, in both ToStoreObject and ToConfigObject. Renaming a key
        /// changes both what is written and what is looked up when reading back.
        /// </summary>
        static string[] fieldmap = new string[] {
                                                 "Name",                 //defaultValue = ""
                                                 "Support",              //defaultValue = ""
                                                 "DefaultProtocol"       //defaultValue = ""
                                                 };
        #endregion

        #region Member
        /// <summary>
        /// All three fields start empty, so an instance made with the parameterless constructor
        /// stores three empty strings; AnalyzerProtocolCfg uses such an instance to describe its
        /// array elements.
        /// </summary>
        private string name = string.Empty;
        private string support = string.Empty;
        private string defaultProtocol = string.Empty;
        #endregion

        public AnalyzerCfgInfo()
        {
        }

        /// <summary>
        /// Copies the arguments as given; a null argument is kept as null, not replaced with an
        /// empty string.
        /// </summary>
        public AnalyzerCfgInfo(string name, string support, string protocol)
        {
            this.name = name;
            this.support = support;
            this.defaultProtocol = protocol;
        }

        #region Properties
        [DataMember]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// protocols analyzer supports
        /// e.g. LIS|Aspect-hm|vetxpert
        /// </summary>
        [DataMember]
        public string Support
        {
            get
            {
                return support;
            }
            set
            {
                support = value;
            }
        }
        [DataMember]
        public string DefaultProtocol
        {
            get
            {
                return defaultProtocol;
            }
            set
            {
                defaultProtocol = value;
            }
        }
        #endregion
        #region operator
        public static bool operator ==(AnalyzerCfgInfo obj1, AnalyzerCfgInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }
        public static bool operator !=(AnalyzerCfgInfo obj1, AnalyzerCfgInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion
        #region public function
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary retVal = new ConfigStoreDictionary();

            retVal.Add(fieldmap[0], new ConfigNode(name));
            retVal.Add(fieldmap[1], new ConfigNode(support));
            retVal.Add(fieldmap[2], new ConfigNode(defaultProtocol));

            return retVal;
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Each value is read through ValueNode.ToString(), so whatever the node holds comes
            // back as text; the method returns true unless an exception is thrown first.
            name = storeObject[fieldmap[0]].ValueNode.ToString();
            support = storeObject[fieldmap[1]].ValueNode.ToString();
            defaultProtocol = storeObject[fieldmap[2]].ValueNode.ToString();

            return true;
        }
        #endregion
        #region IEquatable Member
        public bool Equals(AnalyzerCfgInfo other)
        {
            if (System.Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // String == compares ordinally and case-sensitively, so "vetXpert" and "vetxpert"
            // differ; two nulls in the same field count as equal.
            return name == other.name 
                && support == other.support
                && defaultProtocol == other.defaultProtocol;
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as AnalyzerCfgInfo);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
