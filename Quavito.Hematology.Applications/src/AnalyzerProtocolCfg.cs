/*
 * Holds the lists of analyzers and protocols kept in the user configuration file and maps them to
 * and from a ConfigStoreDictionary. Each constructor hands the new object to
 * ConfigKeeper.GetConfigData with ConfigFileType before doing anything else. ToStoreObject writes
 * the Analyzer and Protocol lists as two array nodes, and ToConfigObject rebuilds both lists from
 * such nodes using the element types' own conversion methods. Clone goes through the copy
 * constructor, and equality compares the two lists through
 * CollectionAdditory.UniqueCollectionEquals.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications
{
    public sealed class AnalyzerProtocolCfg : IConfigDataWithFile, IConfigData, ICloneable, IEquatable<AnalyzerProtocolCfg>
    {
        #region Constant Member
        // configure template file name
        public const string ConfigTemplateName = @"AnalyzerProtocolCfg";
        // configure file name
        public const string ConfigFileName = @"AnalyzerProtocolCfg.xml";
        // configure file type
        public const ConfigType ConfigFileType = ConfigType.UserSetWithFileConfig;
        #endregion

        #region Member
        /// <summary>
        /// Dictionary keys for the two array nodes: index 0 for the analyzers, index 1 for the
        /// protocols.
        /// </summary>
        static string[] fieldmap = new string[] {
                                                 "Analyzer",
                                                 "Protocol",
                                                 };
        /// <summary>
        /// These public fields and the Analyzer and Protocol properties refer to the same lists;
        /// the default-configuration getter fills the fields directly.
        /// </summary>
        public List<AnalyzerCfgInfo> analyzer = new List<AnalyzerCfgInfo>();
        public List<ProtocolCfgInfo> protocol = new List<ProtocolCfgInfo>();
        #endregion

        #region Constructor
        public AnalyzerProtocolCfg()
        {
            // Every constructor fills this object from stored configuration, including the copy
            // constructor before it copies the source lists.
            ConfigKeeper.GetConfigData(ConfigFileType, this);
        }

        public AnalyzerProtocolCfg(AnalyzerProtocolCfg src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }
            // Takes new lists holding the elements of src, so later changes to the lists of one
            // object are not seen by the other.
            ConfigKeeper.GetConfigData(ConfigFileType, this);
            // The element objects themselves are shared: setting Name on an AnalyzerCfgInfo taken
            // from the copy also changes the one held by src.
            Analyzer = new List<AnalyzerCfgInfo>(src.Analyzer);
            Protocol = new List<ProtocolCfgInfo>(src.Protocol);
        }
        #endregion

        #region Properties
        public string TemplateName
        {
            get
            {
                return ConfigTemplateName;
            }
        }
        public string FileName
        {
            get
            {
                return ConfigFileName;
            }
        }
        /// <summary>
        /// The setter stores the given list itself, so a later ToConfigObject clears and refills
        /// that caller's list.
        /// </summary>
        public List<AnalyzerCfgInfo> Analyzer
        {
            get
            {
                return analyzer;
            }
            set
            {
                analyzer = value;
            }
        }
        /// <summary>
        /// protocol consists of protocol name and protocol version
        /// e.g. LIS 1.0
        /// </summary>
        public List<ProtocolCfgInfo> Protocol
        {
            get
            {
                return protocol;
            }
            set
            {
                protocol = value;
            }
        }

        public static AnalyzerProtocolCfg DefaultAnalyzerProtocolCfg
        {
            get
            {
                // New lists replace those the constructor has already filled from storage, so
                // the two default analyzers and protocols are substituted for whatever was loaded.
                AnalyzerProtocolCfg cfg = new AnalyzerProtocolCfg
                {
                    analyzer = new List<AnalyzerCfgInfo> {
                                   new AnalyzerCfgInfo("BC-60R Vet", "vetXpert","vetXpert"),
                                   new AnalyzerCfgInfo("BC-75R Vet", "vetXpert","vetXpert"),
                               },
                    protocol = new List<ProtocolCfgInfo> {
                                new ProtocolCfgInfo("LIS", "1.0", 5100),
                                new ProtocolCfgInfo("vetXpert", "1.0", 10800),
                               },
                };

                return cfg;
            }
        }
        #endregion
        #region operator
        /// <summary>
        /// Object.Equals returns true for the same reference or for two nulls, false when only one
        /// side is null, and otherwise calls the Equals override below.
        /// </summary>
        public static bool operator ==(AnalyzerProtocolCfg obj1, AnalyzerProtocolCfg obj2)
        {
            return Object.Equals(obj1, obj2);
        }
        public static bool operator !=(AnalyzerProtocolCfg obj1, AnalyzerProtocolCfg obj2)
        {
            return !Object.Equals(obj1, obj2);
        }
        #endregion
        #region public function
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary retVal = new ConfigStoreDictionary();

            retVal.Add(fieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The describe node is built from an empty AnalyzerCfgInfo, so it carries the
            // element's keys with empty values; the array node then gets one embedded dictionary
            // per analyzer, in list order.
            retVal[fieldmap[0]].ArrayDescribeNode = new ConfigNode(new AnalyzerCfgInfo().ToStoreObject());
            foreach (AnalyzerCfgInfo apInfo in Analyzer)
            {
                retVal[fieldmap[0]].ArrayNode.Add(new ConfigNode(apInfo.ToStoreObject()));
            }

            // Protocols use the same layout, with a describe node taken from an empty
            // ProtocolCfgInfo whose port is 0.
            retVal.Add(fieldmap[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            retVal[fieldmap[1]].ArrayDescribeNode = new ConfigNode(new ProtocolCfgInfo().ToStoreObject());
            foreach (ProtocolCfgInfo pcInfo in Protocol)
            {
                retVal[fieldmap[1]].ArrayNode.Add(new ConfigNode(pcInfo.ToStoreObject()));
            }

            return retVal;
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Each list is cleared before it is refilled, so stored entries replace the current
            // ones rather than being added to them. AnalyzerCfgInfo.ToConfigObject and
            // ProtocolCfgInfo.ToConfigObject either return true or throw, so the early false
            // returns are not reached with these element types. An exception part way through
            // leaves the list being rebuilt holding only the entries read so far.
            Analyzer.Clear();
            foreach (ConfigNode oneNode in storeObject[fieldmap[0]].ArrayNode)
            {
                AnalyzerCfgInfo apInfo = new AnalyzerCfgInfo();
                if (!apInfo.ToConfigObject(oneNode.EmbedNode))
                {
                    return false;
                }
                Analyzer.Add(apInfo);
            }

            // Analyzer has already been rebuilt at this point, so a failure among the protocols
            // leaves the new analyzers alongside a partly rebuilt Protocol list.
            Protocol.Clear();
            foreach (ConfigNode oneNode in storeObject[fieldmap[1]].ArrayNode)
            {
                ProtocolCfgInfo pcInfo = new ProtocolCfgInfo();
                if (!pcInfo.ToConfigObject(oneNode.EmbedNode))
                {
                    return false;
                }
                Protocol.Add(pcInfo);
            }

            return true;
        }
        #endregion

        #region ICloneable Member
        public object Clone()
        {
            // The clone also loads from ConfigKeeper inside the copy constructor, before it takes
            // copies of this object's lists.
            return new AnalyzerProtocolCfg(this);
        }
        #endregion

        #region IEquatable Member
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            return this.Equals(obj as AnalyzerProtocolCfg);
        }

        public bool Equals(AnalyzerProtocolCfg other)
        {
            if (System.Object.ReferenceEquals(other, null))
            {
                return false;
            }

            return CollectionAdditory.UniqueCollectionEquals(Analyzer, other.Analyzer)
                && CollectionAdditory.UniqueCollectionEquals(Protocol, other.Protocol);
        }

        static bool Equals(AutoBackupCfgEx obj1, AutoBackupCfgEx obj2)
        {
            if (Object.ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            if (Object.ReferenceEquals(obj1, null) || Object.ReferenceEquals(obj2, null))
            {
                return false;
            }

            return obj1.Equals(obj2);
        }
        #endregion
    }
}
