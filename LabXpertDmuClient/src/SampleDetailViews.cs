/*
 * Keeps one display config per report-target key and persists them through the config base class
 * as an array of key/value nodes under a single field. PrepareSampleDetailViewConfig returns the
 * stored config for a target, first inserting and saving a new default one if the target is
 * absent. UpdateSampleDetailViewConfig stores a clone of the given config and saves. ToStoreObject
 * writes each pair as a nested dictionary with Key and Value nodes, and ToConfigObject rebuilds
 * the dictionary from such nodes, stopping at the first pair that fails. The copy constructor and
 * Clone copy the map by cloning each key and value.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;


namespace LabXpertDmuClient
{
    public class SampleDetailViews : BaseConfigData, ICloneable
    {
        private const string keyName = "Key";
        private const string valueName = "Value";

        private static readonly string[] fieldmap =
        {
            "SampleDetailViews"
        };

        
        /// <summary>
        /// Lookups use ReportListViewConfigTarget's Equals and GetHashCode. A target newly built
        /// from the same report types finds an existing entry only if these treat the two as equal.
        /// </summary>
        private Dictionary<ReportListViewConfigTarget, SampleDetailViewDisplayConfig> sampleDetailViews =
            new Dictionary<ReportListViewConfigTarget, SampleDetailViewDisplayConfig>();

        #region 构造函数与拷贝构造函数
        public SampleDetailViews()
            : base("SampleDetailViews")
        {
        }

        public SampleDetailViews(SampleDetailViews src)
            : base("SampleDetailViews")
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            foreach (KeyValuePair<ReportListViewConfigTarget, SampleDetailViewDisplayConfig> kv in src.sampleDetailViews)
            {
                // Each key is cloned, and each non-null value is cloned; null values stay null.
                sampleDetailViews.Add((ReportListViewConfigTarget)kv.Key.Clone(),
                                      null != kv.Value ? (SampleDetailViewDisplayConfig)kv.Value.Clone() : null);
            }
        }
        #endregion

        public SampleDetailViewDisplayConfig PrepareSampleDetailViewConfig(ReportListViewConfigTarget reportTarget)
        {
            if (null == reportTarget) { throw new ArgumentNullException("reportTarget"); }
            if (!sampleDetailViews.ContainsKey(reportTarget))
            {
                sampleDetailViews[reportTarget] = new SampleDetailViewDisplayConfig();
                // The default entry is saved at once. The returned object is the instance held in
                // the map, so a caller who changes it must call UpdateConfig to persist those
                // changes.
                UpdateConfig(false);
            }

            return sampleDetailViews[reportTarget];
        }

        public bool UpdateSampleDetailViewConfig(ReportListViewConfigTarget reportTypesTarget,
                                                 SampleDetailViewDisplayConfig config)
        {
            if (null == reportTypesTarget) { throw new ArgumentNullException("reportTypesTarget"); }
            if (config == null) { throw new ArgumentNullException("config"); }


            // Stores a clone, so later edits to the caller's object do not change the stored
            // entry.
            sampleDetailViews[reportTypesTarget] = (SampleDetailViewDisplayConfig)config.Clone();

            return UpdateConfig(false);
        }

        

        #region IConfigObjectConverter<ConfigStoreDictionary> 成员

        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary configStoreDictionary = new ConfigStoreDictionary();
            configStoreDictionary.Add(fieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));

            // The describe node is built from a default key and value, so the array's element
            // shape is written even when the map is empty.
            configStoreDictionary[fieldmap[0]].ArrayDescribeNode =
                new ConfigNode(ToStoreKeyValueObject(new ReportListViewConfigTarget(),
                                                     new SampleDetailViewDisplayConfig()));

            foreach (KeyValuePair<ReportListViewConfigTarget, SampleDetailViewDisplayConfig> kv in sampleDetailViews)
            {
                configStoreDictionary[fieldmap[0]].ArrayNode.Add(new ConfigNode(
                                                                     ToStoreKeyValueObject(kv.Key, kv.Value)));
            }

            return configStoreDictionary;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            // Clearing first means that if an element fails, only the pairs read before it remain
            // loaded.
            sampleDetailViews.Clear();

            foreach (var element in storeObject[fieldmap[0]].ArrayNode)
            {
                if (!ToConfigKeyValueObject(element.EmbedNode, sampleDetailViews))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region ICloneable 成员

        public object Clone()
        {
            return new SampleDetailViews(this);
        }

        #endregion

        private static bool ToConfigKeyValueObject(ConfigStoreDictionary storeObject,
                                                   Dictionary<ReportListViewConfigTarget, SampleDetailViewDisplayConfig> sampleDetalViewConfigDict)
        {
            if (null == storeObject || sampleDetalViewConfigDict == null)
            {
                return false;
            }

            ReportListViewConfigTarget key = new ReportListViewConfigTarget();
            if (!key.ToConfigObject(storeObject[keyName].EmbedNode))
            {
                return false;
            }

            SampleDetailViewDisplayConfig value = new SampleDetailViewDisplayConfig();
            if (!value.ToConfigObject(storeObject[valueName].EmbedNode))
            {
                return false;
            }

            // Indexer assignment lets a duplicate key in the store overwrite the earlier value
            // instead of throwing.
            sampleDetalViewConfigDict[key] = value;
            return true;
        }

        private static ConfigStoreDictionary ToStoreKeyValueObject(ReportListViewConfigTarget key,
                                                                   SampleDetailViewDisplayConfig value)
        {
            ConfigStoreDictionary configStoreDictionary = new ConfigStoreDictionary();
            configStoreDictionary.Add(keyName, new ConfigNode(key.ToStoreObject()));
            configStoreDictionary.Add(valueName, new ConfigNode(value.ToStoreObject()));

            return configStoreDictionary;
        }
    }
}
