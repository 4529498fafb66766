/*
 * Describes one implemented protocol by name, version and port, and converts it to and from a
 * ConfigStoreDictionary keyed by fieldmap. The port is stored as decimal text and parsed back when
 * read, while name and version travel as strings. AnalyzerProtocolCfg stores a list of these as
 * one array node. Equality compares all three values, and the operators pass both operands to
 * ObjectHelper.Equals.
 */
using System;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 已实现协议配置
    /// </summary>
    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class ProtocolCfgInfo : IEquatable<ProtocolCfgInfo>
    {
        #region Constant Member
        /// <summary>
        /// Key indexes 0, 1 and 2 must stay in the same order in ToStoreObject and ToConfigObject.
        /// </summary>
        static string[] fieldmap = new string[] {
                                                 "Name",                 //defaultValue = ""
                                                 "Version",              //defaultValue = ""
                                                 "Port",
                                                 };
        #endregion

        #region Member
        private string name = string.Empty;
        private string version = string.Empty;
        /// <summary>
        /// Defaults to 0, so an instance made with the parameterless constructor stores "0" as its
        /// port.
        /// </summary>
        private Int32  port;
        #endregion

        public ProtocolCfgInfo()
        {
        }

        public ProtocolCfgInfo(string name, string version, Int32 port)
        {
            this.name = name;
            this.version = version;
            this.port = port;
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
        [DataMember]
        public string Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }
        [DataMember]
        public Int32 Port
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
            }
        }
        #endregion
        #region operator
        public static bool operator ==(ProtocolCfgInfo obj1, ProtocolCfgInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }
        public static bool operator !=(ProtocolCfgInfo obj1, ProtocolCfgInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        #endregion
        #region public function
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary retVal = new ConfigStoreDictionary();

            retVal.Add(fieldmap[0], new ConfigNode(name));
            retVal.Add(fieldmap[1], new ConfigNode(version));
            // Written as decimal text, for example 5100 as "5100", which ToConfigObject turns back
            // into an Int32.
            retVal.Add(fieldmap[2], new ConfigNode(port.ToString()));
            
            return retVal;
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            name = storeObject[fieldmap[0]].ValueNode.ToString();
            version = storeObject[fieldmap[1]].ValueNode.ToString();
            // Convert.ToInt32 throws FormatException for non-numeric text and OverflowException
            // outside the Int32 range, so a bad stored port stops the read after name and version
            // have already been overwritten; otherwise the method returns true.
            port = Convert.ToInt32(storeObject[fieldmap[2]].ValueNode.ToString());

            return true;
        }
        #endregion
        #region IEquatable Member
        public bool Equals(ProtocolCfgInfo other)
        {
            if (System.Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Names and versions compare ordinally and case-sensitively, so entries that differ
            // only by case, or only by port, are not equal.
            return name == other.name && version == other.version && port == other.port;
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as ProtocolCfgInfo);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
