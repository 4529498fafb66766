/*
 * Holds the column settings for one sample list view: a collection of list-page tabs, a collection
 * of detail-page tabs and a flag for manual changes. ToStoreObject writes these three values into
 * a ConfigStoreDictionary under the keys in fieldmap, and ToConfigObject reads them back from the
 * same keys, so fieldmap and both methods must stay in step. Clone and the copy constructor build
 * a new instance whose collections come from their own Clone calls.
 */
namespace LabXpertDmuClient
{
    using System;
    using Quavito.Hematology.ConfigService;

    /// <summary>
    /// 报告：样本列表，样本详细列表 config--列信息
    /// </summary>
    public class SampleListViewConfig : IConfigData, ICloneable
    {
        /// <summary>
        /// Exposed only through TemplateName and not part of the stored data, so neither the copy
        /// constructor nor ToConfigObject sets it.
        /// </summary>
        private readonly string templateName = "SampleListViewConfig";
        /// <summary>
        /// 列表页签集合
        /// </summary>
        private ListViewListPlateTabCollection listPlateTabCollection =
            new ListViewListPlateTabCollection();
        /// <summary>
        /// 详细页签集合
        /// </summary>
        private ListViewDetailPlateTabCollection detailPlateTabCollection =
            new ListViewDetailPlateTabCollection();
        /// <summary>
        /// 手动修改了
        /// </summary>
        private bool hasManulModified;

        #region 初始化xml的结构

        /// <summary>
        /// Order matters: index 0 is the list tabs, 1 the detail tabs and 2 the flag. Renaming an
        /// entry changes the stored key, so data written under the old name no longer matches on
        /// load.
        /// </summary>
        private static readonly string[] fieldmap = { "ListPlateTabCollection", "DetailPlateTabCollection", "ManulModified" };

        #endregion


        #region 实现接口

        ///<summary>  
        ///构造函数
        ///</summary>  
        public SampleListViewConfig() { }

        ///<summary>  
        ///拷贝构造函数  
        ///</summary> 
        public SampleListViewConfig(SampleListViewConfig src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // Each collection is replaced by the result of its own Clone call, so the copy does
            // not hold the same collection references as src.
            this.listPlateTabCollection = (ListViewListPlateTabCollection)src.listPlateTabCollection.Clone();
            this.detailPlateTabCollection = (ListViewDetailPlateTabCollection)src.detailPlateTabCollection.Clone();
            this.hasManulModified = src.hasManulModified;
        }

        /// <summary>
        /// 列表页签集合
        /// </summary>
        public ListViewListPlateTabCollection ListPlateTabCollection
        {
            get
            {
                return this.listPlateTabCollection;
            }
            set
            {
                this.listPlateTabCollection = value;
            }
        }

        /// <summary>
        /// 详细页签集合
        /// </summary>
        public ListViewDetailPlateTabCollection DetailPlateTabCollection
        {
            get
            {
                return this.detailPlateTabCollection;
            }
            set
            {
                this.detailPlateTabCollection = value;
            }
        }

        /// <summary>
        /// 手动修改了
        /// </summary>
        public bool HasManulModified
        {
            get
            {
                return this.hasManulModified;
            }
            set
            {
                this.hasManulModified = value;
            }
        }

        public string TemplateName
        {
            get
            {
                return this.templateName;
            }
        }

        ///<summary>  
        ///克隆
        ///</summary>  
        public object Clone()
        {
            return new SampleListViewConfig(this);
        }

        ///<summary>  
        ///返回描叙存储目录
        ///</summary>  
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObject = new ConfigStoreDictionary();
            storeObject.Add(fieldmap[0], new ConfigNode(this.listPlateTabCollection.ToStoreObject()));
            storeObject.Add(fieldmap[1], new ConfigNode(this.detailPlateTabCollection.ToStoreObject()));
            // The flag is stored as text. bool.ToString yields "True" or "False", and
            // bool.TryParse in ToConfigObject reads either back regardless of letter case.
            storeObject.Add(fieldmap[2], new ConfigNode(this.hasManulModified.ToString()));
            return storeObject;
        }

        ///<summary>  
        ///检查描叙存储目录是否正确，并且返回值
        ///</summary>  
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Each part is parsed into a fresh object and assigned to its field only after that
            // parse succeeds. On a false return, parts parsed earlier in this call keep their new
            // values and later ones keep their old values.
            ListViewListPlateTabCollection listPlateTabCollection = new ListViewListPlateTabCollection();
            if (!listPlateTabCollection.ToConfigObject(storeObject[fieldmap[0]].EmbedNode))
            {
                return false;
            }
            this.listPlateTabCollection = listPlateTabCollection;

            ListViewDetailPlateTabCollection detailPlateTabCollection = new ListViewDetailPlateTabCollection();
            if (!detailPlateTabCollection.ToConfigObject(storeObject[fieldmap[1]].EmbedNode))
            {
                return false;
            }
            this.detailPlateTabCollection = detailPlateTabCollection;

            bool hasmanul = false;
            // Text other than true or false in any letter case, such as "1" or "yes", fails the
            // parse, and the whole load returns false.
            if (!bool.TryParse(storeObject[fieldmap[2]].ValueNode, out hasmanul))
            {
                return false;
            }
            this.hasManulModified = hasmanul;
            return true;
        }

        #endregion
    }
}
