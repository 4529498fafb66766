/*
 * Maps each sample tab to a detailed or list view. The map is loaded through ConfigKeeper on
 * construction, and construction throws InvalidOperationException if that load reports failure.
 * Eight tabs start as DetailedView, and the indexer returns DetailedView for any tab missing from
 * the map. Saving writes one node per map entry, keyed by the tab name. Loading reads back only
 * the eight tabs in supportSwitchViewTypeTabs.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.ClientCommonTypes;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 样本表界面列表/详细视图的配置类
    /// </summary>
    public class SampleViewTypeConfig : BaseConfigData
    {
        #region 字段

        /// <summary>
        /// 字段名
        /// </summary>
        private static readonly string[] fieldsmap = 
        {      
            "ViewTypeCollection"           
        };

        /// <summary>
        /// 样本界面视图详细类型集合
        /// </summary>
        private Dictionary<SampleTabType, SampleViewType> viewTypeCollection = new Dictionary<SampleTabType, SampleViewType>()
        {
            { SampleTabType.Custom1, SampleViewType.DetailedView},
            { SampleTabType.Custom2, SampleViewType.DetailedView},
            { SampleTabType.Custom3, SampleViewType.DetailedView},
            { SampleTabType.Custom4, SampleViewType.DetailedView},
            { SampleTabType.QC, SampleViewType.DetailedView},
            { SampleTabType.Worklist, SampleViewType.DetailedView},
            { SampleTabType.Today, SampleViewType.DetailedView},
            { SampleTabType.RackCache, SampleViewType.DetailedView}
        };

        /// <summary>
        ///  详细/列表视图支持
        /// </summary>
        private List<SampleTabType> supportSwitchViewTypeTabs = new List<SampleTabType>
                { 
                    SampleTabType.Custom1,
                    SampleTabType.Custom2,
                    SampleTabType.Custom3,
                    SampleTabType.Custom4,
                    SampleTabType.QC,
                    SampleTabType.Worklist,
                    SampleTabType.Today,
                    SampleTabType.RackCache
                 };
        #endregion 字段

        #region 构造方法

        public SampleViewTypeConfig()
            : base("SampleViewTypeConfig")
        {
            if (!ConfigKeeper.GetConfigData(ConfigFileType, this))
            {
                throw new InvalidOperationException();
            }
        }
        #endregion 构造方法

        #region 属性

        /// <summary>
        /// 样本界面视图详细类型集合
        /// </summary>
        public Dictionary<SampleTabType, SampleViewType> ViewTypeCollection
        {
            get { return this.viewTypeCollection; }
            // The setter replaces the whole map. Later loads write into the new map, and tabs
            // missing from it read as DetailedView through the indexer.
            set { this.viewTypeCollection = value; }
        }
        #endregion 属性

        /// <summary>
        /// 索引函数，根据提供的样本类型返回相应样本表票的详细程度
        /// </summary>
        /// <param name="tabType">样本类型</param>
        /// <returns>表的中样本信息的详细程度</returns>
        public SampleViewType this[SampleTabType tabType]
        {
            get
            {
                if (viewTypeCollection.ContainsKey(tabType))
                {
                    return viewTypeCollection[tabType];
                }
                else
                {
                    return SampleViewType.DetailedView;
                }
            }
        }

        #region BaseConfigData 成员

        /// <summary>
        /// 将类的实例序列化为ConfigStoreDictionary类的一个对象，用于保存
        /// </summary>
        /// <returns>类序列化为ConfigStoreDictionary类的一个对象</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary cfgStoreDictionary = new ConfigStoreDictionary();
            // Every map entry is written, including tabs outside supportSwitchViewTypeTabs if the
            // map was replaced. The key is the tab's enum name and the value is the view's name,
            // for example Today stored with DetailedView.
            foreach (KeyValuePair<SampleTabType, SampleViewType> sampleViewTypekeyPair in this.viewTypeCollection)
            {
                cfgStoreDictionary.Add(sampleViewTypekeyPair.Key.ToString(), new ConfigNode(sampleViewTypekeyPair.Value.ToString()));
            }

            return cfgStoreDictionary;
        }

        /// <summary>
        /// 从ConfigStoreDictionary实例转化为类
        /// </summary>
        /// <param name="storeObject">样本表显示配置内部类</param>
        /// <returns>转换结果</returns> 
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Only the listed tabs are read, so stored keys for other tabs are ignored. Each
            // listed tab's entry is overwritten in the existing map rather than in a new one.
            foreach (SampleTabType sampleTab in supportSwitchViewTypeTabs)
            {
                if (sampleTab == SampleTabType.None)

                {
                    continue;
                }
                // The view name goes through CfgConverter.ToEnum with DetailedView passed as the
                // fallback. The method returns true whatever the stored text holds.
                this.viewTypeCollection[sampleTab] = CfgConverter.ToEnum<SampleViewType>(storeObject[sampleTab.ToString()].ValueNode, SampleViewType.DetailedView);
            }
            return true;
        }
        #endregion BaseConfigData 成员
    }
}
