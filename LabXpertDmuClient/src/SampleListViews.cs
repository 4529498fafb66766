/*
 * Keeps one SampleListViewConfig per report target in a dictionary and persists the whole map as
 * one config entry through BaseConfigData. Callers fetch a target's config with
 * PrepareSampleListViewConfig, which builds defaults from SampleViewConfigHelper on the first
 * request. They replace a config with UpdateSampleListViewConfig. Both methods call the base
 * UpdateConfig(false) after changing the map. ToStoreObject writes the map as an array of
 * Key/Value records, and ToConfigObject rebuilds it from that array using the same keyName and
 * valueName constants.
 */
namespace LabXpertDmuClient
{
    using System;
    using System.Collections.Generic;
    using Quavito.Hematology.ConfigService;

    /// <summary>
    /// 报告：样本列表，样本详细列表
    /// </summary>
    public class SampleListViews : BaseConfigData, ICloneable
    {
        /// <summary>
        /// Lookups, overwrites and duplicate detection all depend on how ReportListViewConfigTarget
        /// compares as a dictionary key.
        /// </summary>
        private Dictionary<ReportListViewConfigTarget, SampleListViewConfig> sampleListViews = new Dictionary<ReportListViewConfigTarget, SampleListViewConfig>();

        ///<summary>
        ///构造函数
        ///</summary>
        public SampleListViews()
            : base("SampleListViews")
        {
        }

        ///<summary>  
        ///拷贝构造函数  
        ///</summary> 
        public SampleListViews(SampleListViews src) :
            base("SampleListViews")
        {
            if (null == src) {
                throw new ArgumentNullException("src");
            }
            // Keys and values are both cloned, so the new map does not hold src's key or config
            // instances. A null value is kept as null rather than cloned.
            foreach (KeyValuePair<ReportListViewConfigTarget, SampleListViewConfig> link in src.sampleListViews) {
                sampleListViews.Add((ReportListViewConfigTarget)link.Key.Clone(),
                    (null == link.Value) ? null : (SampleListViewConfig)link.Value.Clone());
            }
        }

        ///<summary>  
        ///准备config，如果配置不存咋则加入默认列表
        ///</summary> 
        public SampleListViewConfig PrepareSampleListViewConfig(ReportListViewConfigTarget reportTarget)
        {
            if (null == reportTarget) {
                throw new ArgumentNullException("reportTarget");
            }

            // A default is built and UpdateConfig(false) is called only on the first request for a
            // target. Later calls return the stored entry without calling UpdateConfig.
            if (!this.sampleListViews.ContainsKey(reportTarget)) {
                this.sampleListViews[reportTarget] = CreateDefaultListViewConfig(reportTarget);
                this.UpdateConfig(false);
            }

            // Returns the stored instance itself, so any change the caller makes to it alters this
            // map directly. UpdateSampleListViewConfig, by contrast, stores a clone.
            return this.sampleListViews[reportTarget];
        }

        ///<summary>  
        ///更新config并保存
        ///</summary> 
        public bool UpdateSampleListViewConfig(ReportListViewConfigTarget reportTypesTarget, SampleListViewConfig config)
        {
            if (null == reportTypesTarget) {
                throw new ArgumentNullException("reportTypesTarget");
            }
            if (config == null) {
                throw new ArgumentNullException("config");
            }

            // Stores a clone, so the caller's instance is not itself kept in the map. Any existing
            // entry for the target is overwritten.
            this.sampleListViews[reportTypesTarget] = (SampleListViewConfig)config.Clone();

            // The result is whatever the base UpdateConfig reports.
            return this.UpdateConfig(false);
        }


        ///<summary>  
        ///初始化默认配置
        ///</summary>  
        private SampleListViewConfig CreateDefaultListViewConfig(ReportListViewConfigTarget reportTarget)
        {
            // HasManulModified is not set here and stays false.
            return new SampleListViewConfig
                {
                    ListPlateTabCollection =
                        SampleViewConfigHelper.Instance.GetDefaultListPlateTabCollection(reportTarget),
                    DetailPlateTabCollection =
                        SampleViewConfigHelper.Instance.GetDefaultDetailPlateTabCollection(reportTarget)
                };
        }

        #region 初始化xml的结构

        /// <summary>
        /// The one key that names the array node in both ToStoreObject and ToConfigObject.
        /// </summary>
        private static readonly string[] fieldmap = { "SampleListViews" };

        #endregion

        ///<summary>  
        ///返回描叙存储目录
        ///</summary>  
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject.Add(fieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The describe node holds one Key/Value record built from default-constructed objects,
            // so it is written even when the map is empty.
            storeObject[fieldmap[0]].ArrayDescribeNode = new ConfigNode(ToStoreKeyValueObject(new ReportListViewConfigTarget(), new SampleListViewConfig()));
            foreach (KeyValuePair<ReportListViewConfigTarget, SampleListViewConfig> link in sampleListViews)
            {
                // Each entry becomes one array element: an embedded dictionary with a Key node and
                // a Value node.
                storeObject[fieldmap[0]].ArrayNode.Add(new ConfigNode(ToStoreKeyValueObject(link.Key, link.Value)));
            }
            return storeObject;
        }

        ///<summary>  
        ///检查描叙存储目录是否正确，并且返回值
        ///</summary>  
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            // The map is cleared before reading, so earlier entries never survive a load. If an
            // element fails to parse, false is returned and the map holds only the elements read
            // before it.
            sampleListViews.Clear();

            foreach (ConfigNode node in storeObject[fieldmap[0]].ArrayNode)
            {
                // An element whose key equals an earlier one replaces it, because
                // ToConfigKeyValueObject assigns through the indexer.
                if (!ToConfigKeyValueObject(node.EmbedNode, sampleListViews))
                {
                    return false;
                }
            }
            return true;
        }


        ///<summary>  
        ///克隆
        ///</summary>  
        public object Clone()
        {
            return new SampleListViews(this);
        }

        #region 私有函数

        /// <summary>
        /// Parses one Key/Value record. It returns false and adds nothing when an argument is null
        /// or when either the key or the config fails to parse.
        /// </summary>
        private static bool ToConfigKeyValueObject(ConfigStoreDictionary storeObject, Dictionary<ReportListViewConfigTarget, SampleListViewConfig> sampleListViewConfigDict)
        {
            if (null == storeObject || null == sampleListViewConfigDict) {
                return false;
            }
            ReportListViewConfigTarget reportTarget = new ReportListViewConfigTarget();
            if (!reportTarget.ToConfigObject(storeObject[keyName].EmbedNode)) {
                return false;
            }

            SampleListViewConfig sampleListViewConfig = new SampleListViewConfig();
            if (!sampleListViewConfig.ToConfigObject(storeObject[valueName].EmbedNode)) {
                return false;
            }

            sampleListViewConfigDict[reportTarget] = sampleListViewConfig;
            return true;
        }

        /// <summary>
        /// The inverse of ToConfigKeyValueObject: it nests the stored forms of the key and the
        /// config under keyName and valueName.
        /// </summary>
        private static ConfigStoreDictionary ToStoreKeyValueObject(ReportListViewConfigTarget key, SampleListViewConfig value)
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();

            storeObject.Add(keyName, new ConfigNode(key.ToStoreObject()));
            storeObject.Add(valueName, new ConfigNode(value.ToStoreObject()));
            return storeObject;
        }

        #endregion

        #region 常变量
        /// <summary>
        /// Used by both the write and read helpers. Changing either name stops records stored under
        /// the old name from matching on load.
        /// </summary>
        private const string keyName = "Key";
        private const string valueName = "Value";

        #endregion
    }
}
