/*
 * Keeps a table of OneInstrumentMapConfig entries keyed by analyzer ID and converts it to and from
 * a ConfigStoreDictionary under the single field "AnalyzerMaps". The constructor asks ConfigKeeper
 * to fill the instance from the user-set configuration. ToConfigObject rebuilds the table from a
 * store, and ToStoreObject flattens it back. The indexer hands out clones and the update method
 * stores clones, so callers never get a reference to a stored entry through either of them.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    // 支持多仪器映射
    public class InstrumentMapConfig : BaseConfigData
    {
        /// <summary>
        /// Maps an analyzer ID to its mapping. Entries enter only as clones from
        /// UpdateInstrumentMapConfig or as freshly parsed objects from ToConfigObject.
        /// </summary>
        private Dictionary<string, OneInstrumentMapConfig> allConfigs = new Dictionary<string, OneInstrumentMapConfig>();
        private static string[] fieldmap = { "AnalyzerMaps" };

        public InstrumentMapConfig() : base("InstrumentMapConfig")
        {
            // A false result aborts construction with InvalidOperationException, so callers never
            // receive an instance whose load failed.
            if (!ConfigKeeper.GetConfigData(ConfigType.UserSetConfig, this))
            {
                throw new InvalidOperationException();
            }
        }

        public OneInstrumentMapConfig this[string analyzerID]
        {
            get 
            {
                if (allConfigs.ContainsKey(analyzerID))
                {
                    // A clone is returned, so the caller's edits change nothing until they are
                    // passed back through UpdateInstrumentMapConfig.
                    return (OneInstrumentMapConfig)allConfigs[analyzerID].Clone();
                }
                // An unknown ID yields a blank config rather than null, and that blank config is
                // not added to the table. A null ID throws from ContainsKey.
                return new OneInstrumentMapConfig();
            }
        }

        public List<string> AllAnalyzers
        {
            get
            {
                List<string> analyzerIds = new List<string>();
                if (allConfigs != null && allConfigs.Keys != null)
                {
                    analyzerIds.AddRange(allConfigs.Keys);
                }
                return analyzerIds;
            }
        }

        public bool UpdateInstrumentMapConfig(string analyzerID, OneInstrumentMapConfig config)
        {
            if (string.IsNullOrEmpty(analyzerID))
            {
                throw new ArgumentNullException("analyzerID");
            }

            if (null == config)
            {
                throw new ArgumentNullException("config");
            }

            // Adds or replaces the entry. The stored copy is independent of the caller's object.
            allConfigs[analyzerID] = (OneInstrumentMapConfig)config.Clone();
            return true;
        }

        public bool DeleteInstrumentMapConfig(string analyzerID)
        {
            // Deleting an absent ID is not an error, and both paths return true.
            if (!allConfigs.ContainsKey(analyzerID))
            {
                return true;
            }

            allConfigs.Remove(analyzerID);
            return true; 
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            // The table is cleared first, so a reload replaces the previous entries rather than
            // merging with them.
            allConfigs.Clear();

            IDictionary<string, IConfigData> oneConfig = new Dictionary<string, IConfigData>();
            // The enum value must stay a valid index into the one-element fieldmap. Each parsed
            // value must be a OneInstrumentMapConfig for the cast below to succeed.
            bool result = ParseDictinoray(fieldmap[(int)ConstDefine.InstrumentMaps.AnalyzerMaps],
                typeof(OneInstrumentMapConfig), oneConfig, storeObject);

            if (oneConfig != null)
            {
                foreach (var config in oneConfig)
                {
                    allConfigs.Add(config.Key, (OneInstrumentMapConfig)config.Value);
                }
            }
            
            return result;
        }

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary instrumentMappConfig = new ConfigStoreDictionary();

            IDictionary<string, IConfigData> analyzerConfigs = new Dictionary<string, IConfigData>();

            if (allConfigs != null)
            {
                foreach (var onePair in allConfigs)
                {
                    analyzerConfigs.Add(onePair.Key, onePair.Value as IConfigData);
                }
            }

            // A blank OneInstrumentMapConfig is passed to AddDictinoray together with the entries.
            AddDictinoray(fieldmap[(int)ConstDefine.InstrumentMaps.AnalyzerMaps],
                new OneInstrumentMapConfig(), analyzerConfigs, instrumentMappConfig);

            return instrumentMappConfig;
        }
    }
}
