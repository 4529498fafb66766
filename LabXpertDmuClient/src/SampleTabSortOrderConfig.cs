/*
 * Keeps, for each view kind and each sample tab, the column the tab is sorted by and whether the
 * sort is ascending, stored in the file SampleTabSortOrderConfig.xml. The detailed view and the
 * list view each have their own list. The constructor fills both lists with one default item per
 * tab type except None, then asks ConfigKeeper to load stored data into this object.
 * UpdateSortOrder and GetSortOrder are static. Each reads a config through
 * ConfigProvider.ReadConfig and picks the list for the view with GetSortOrders. UpdateSortOrder
 * then replaces the tab's item and saves with UpdateConfig, while GetSortOrder returns the tab's
 * item or a default. SampleTabSortOrderItem is the stored element and converts itself to and from
 * nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{ 
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 保存每个样本类型的排序信息
    /// </summary>
    public class SampleTabSortOrderConfig : BaseConfigDataWithFile
    {
        #region 字段

        /// <summary>
        /// 排序信息字段名称
        /// </summary>
        private static string[] fieldmaps = 
        { 
            "DetailSortOrders",
            "CustomSheetSortOrders"
        };

        /// <summary>
        /// 详细信息排序
        /// </summary>
        private List<SampleTabSortOrderItem> detailSortOrders = new List<SampleTabSortOrderItem>();

        /// <summary>
        /// 用户列表排序
        /// </summary>
        private List<SampleTabSortOrderItem> customSheetSortOrders = new List<SampleTabSortOrderItem>();

        /// <summary>
        /// 模板名称对应本类
        /// </summary>
        private const string TemplateNameValue = "SampleTabSortOrderConfig";
        #endregion 字段
         
        #region 构造方法

        /// <summary>
        /// Defaults are set first, so every tab type except None has an item in both lists before
        /// loading. The load's bool result is not checked. ToConfigObject replaces both lists only
        /// when both parse, so a failed parse keeps these defaults.
        /// </summary>
        public SampleTabSortOrderConfig()
            : base("SampleTabSortOrderConfig", "SampleTabSortOrderConfig.xml")
        {
            detailSortOrders = this.CreateDefaultSortOrderConfig();
            customSheetSortOrders = this.CreateDefaultSortOrderConfig();

            ConfigKeeper.GetConfigData(ConfigFileType, this);
        }
        #endregion 构造方法

        #region 属性

        /// <summary>
        /// 详细排序信息
        /// </summary>
        public List<SampleTabSortOrderItem> DetailSortOrders
        {
            get { return detailSortOrders; }
            set { detailSortOrders = value; }
        }

        /// <summary>
        /// 用户列表排序信息
        /// </summary>
        public List<SampleTabSortOrderItem> CustomSheetSortOrders
        {
            get { return customSheetSortOrders; }
            set { customSheetSortOrders = value; }
        }
        #endregion 属性
        
        #region 公共方法

        /// <summary>
        /// 更新排序信息
        /// </summary>
        /// <param name="view">视图类型：详细或用户</param>
        /// <param name="tab">哪一个Tab页</param>
        /// <param name="column">列名</param>
        /// <param name="isAsending">是否升序</param>
        /// <returns>操作成功或失败</returns>
        public static bool UpdateSortOrder(SampleViewType view, SampleTabType tab, string column, bool isAsending)
        {
            // These locals are declared outside the try so the finally block can log how far the
            // update got.
            SampleTabSortOrderConfig cfg = null;
            bool foundSortOrders = false;
            bool updateRes = false;
            bool success = false;
            try
            {
                cfg = ConfigProvider.ReadConfig<SampleTabSortOrderConfig>();
                if (cfg == null)
                {
                    return false;
                }

                // Gets the config's own list, so the edits below act on cfg directly. A view other
                // than DetailedView or ListView gives null, and the method returns false.
                List<SampleTabSortOrderItem> sortOrders = cfg.GetSortOrders(view);
                foundSortOrders = sortOrders != null;
                if (!foundSortOrders)
                {
                    return false;
                }
                
                // Removes every item for the tab, duplicates included, then appends one new item,
                // so the updated tab moves to the end of the list. Example: ListView, Today,
                // "Time", false drops Today's item from customSheetSortOrders and adds Today
                // sorted by Time, descending. A null column is stored as an empty string.
                sortOrders.RemoveAll(i => i.SampleTabType == tab);
                SampleTabSortOrderItem sortOrder = new SampleTabSortOrderItem(tab, column == null ? string.Empty : column, isAsending);
                sortOrders.Add(sortOrder);

                // Saves the changed config, and the save's result becomes the method's result.
                updateRes = cfg.UpdateConfig(false);

                success = updateRes;
                return success;
            }
            finally
            {
                // Runs on every exit, including an exception, which leaves success false. It logs
                // only when success is false, recording the inputs and the state reached.
                GenericLogger<TraceLogger>.RecordInfoIf(!success, "SampleTabSortOrderConfig.UpdateSortOrder:fail, view is {0}, tab is {1}, column is {2}, isAsending is {3}, " +
                    "cfg is {4}, foundSortOrders is {5}, updateRes is {6}.", view, tab, column, isAsending, cfg, foundSortOrders, updateRes);
            }
        }
        
        /// <summary>
        /// 根据视图类型及哪一个Tab页返回排序信息对象
        /// </summary>
        /// <param name="view">视图类型：详细或用户</param>
        /// <param name="tab">哪一个Tab页</param>
        /// <returns>排序信息对象</returns>
        public static SampleTabSortOrderItem GetSortOrder(SampleViewType view, SampleTabType tab)
        {
            // Never returns null. A missing config, a view with no list, or a tab with no item all
            // fall back to GenerateDefault(tab). If a tab has several items, the first one wins.
            SampleTabSortOrderConfig cfg = ConfigProvider.ReadConfig<SampleTabSortOrderConfig>();
            List<SampleTabSortOrderItem> items = cfg == null ? null : cfg.GetSortOrders(view);
            SampleTabSortOrderItem item = items == null ? null : 
                items.FirstOrDefault(i => i.SampleTabType == tab);

            if (item == null)
            {
                return SampleTabSortOrderItem.GenerateDefault(tab);
            }

            return item;
        }
        #endregion 公共方法

        #region BaseConfigDataWithFile 成员

        /// <summary>
        /// 将类的实例序列化为ConfigStoreDictionary类的一个对象，用于保存
        /// </summary>
        /// <returns>类序列化为ConfigStoreDictionary类的一个对象</returns>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary result = new ConfigStoreDictionary();
            // Each list is converted whole with CfgConverter.ToNode under its fieldmaps key, in
            // this fixed order.
            result.Add(fieldmaps[0], CfgConverter.ToNode(detailSortOrders));
            result.Add(fieldmaps[1], CfgConverter.ToNode(customSheetSortOrders));

            return result;
        }

        /// <summary>
        /// 从ConfigStoreDictionary类中还原序列化的对象
        /// </summary>
        /// <param name="storeObject">与样本表显示对应的字典类型</param>
        /// <returns>操作是否成功</returns>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Both lists are parsed into new lists first and assigned only when both succeed. A
            // false result therefore leaves the current lists unchanged.
            List<SampleTabSortOrderItem> parsedDetailSortOrders = new List<SampleTabSortOrderItem>();
            if (!CfgConverter.ToCollection(parsedDetailSortOrders, storeObject[fieldmaps[0]]))
            {
                return false;
            }

            List<SampleTabSortOrderItem> parsedCustomSheetSortOrders = new List<SampleTabSortOrderItem>();
            if (!CfgConverter.ToCollection(parsedCustomSheetSortOrders, storeObject[fieldmaps[1]]))
            {
                return false;
            }

            detailSortOrders = parsedDetailSortOrders;
            customSheetSortOrders = parsedCustomSheetSortOrders;
            return true;
        }
        #endregion BaseConfigDataWithFile 成员

        #region 私有方法

        /// <summary>
        /// 取得相应的排序信息
        /// </summary>
        /// <param name="view">视图类型：详细或用户</param>
        /// <returns>排序信息列表</returns>
        private List<SampleTabSortOrderItem> GetSortOrders(SampleViewType view)
        {
            // Hands out the live list field, not a copy, so callers can edit the stored sort
            // orders in place.
            switch (view)
            {
                case SampleViewType.DetailedView:
                    return detailSortOrders;
                case SampleViewType.ListView:
                    return customSheetSortOrders;
                default:
                    return null;
            }
        }

        /// <summary>
        /// 创建默认的排序配置
        /// </summary>
        /// <returns>默认的排序配置</returns>
        private List<SampleTabSortOrderItem> CreateDefaultSortOrderConfig()
        {
            List<SampleTabSortOrderItem> sampleTabSortOrderItems = new List<SampleTabSortOrderItem>();

            // 其中SampleTabType中除了None，其他全部有相应的SampleTabSortOrderItem
            var sampleTabTypes = Enum.GetValues(typeof(SampleTabType)).Cast<SampleTabType>().Except(
                new SampleTabType[] { SampleTabType.None }).ToList();

            // Builds one default item per remaining tab type, in the order Enum.GetValues returns.
            // Except also drops any repeated enum values.
            return sampleTabTypes.Select(t => SampleTabSortOrderItem.GenerateDefault(t)).ToList();
        }
        #endregion 私有方法
    }

    /// <summary>
    /// SampleTabSortOrder内部实体
    /// </summary>
    public class SampleTabSortOrderItem : IConfigData
    {
        /// <summary>
        /// 字段项名称
        /// </summary>
        private static string[] fieldmap = 
        { 
            "SampleTabType", 
            "CurrentSortColumn", 
            "IsAscending"
        };

        /// <summary>
        /// 标识符
        /// </summary>
        private readonly string templateName = "SampleTabSortOrderItem";

        /// <summary>
        /// 样本类型
        /// </summary>
        private SampleTabType sampleTabType;

        /// <summary>
        /// 当前排序的列
        /// </summary>
        private string currentSortColumn = "Time";

        /// <summary>
        /// 排序方式
        /// </summary>
        private bool isAscending = true;

        #region 构造方法

        /// <summary>
        /// Leaves the Time column, ascending order, and the enum's zero value as the tab type until
        /// properties or ToConfigObject set them.
        /// </summary>
        public SampleTabSortOrderItem()
        {
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="srcSampleTabType">样本类型</param>
        /// <param name="srcSortColumn">排序列</param>
        /// <param name="srcIsAsending">升序与否标识符</param>
        public SampleTabSortOrderItem(SampleTabType srcSampleTabType, string srcSortColumn, bool srcIsAsending)
        {
            this.sampleTabType = srcSampleTabType;
            this.currentSortColumn = srcSortColumn;
            this.isAscending = srcIsAsending;
        }
        #endregion 构造方法

        #region 属性

        /// <summary>
        /// 获取示例类的名称
        /// </summary>
        public string TemplateName
        {
            get
            {
                return this.templateName;
            }
        }

        /// <summary>
        /// 样本类型
        /// </summary>
        public SampleTabType SampleTabType
        {
            get { return sampleTabType; }
            set { sampleTabType = value; }
        }

        /// <summary>
        /// 当前排序的列
        /// </summary>
        public string CurrentSortColumn
        {
            get { return currentSortColumn; }
            set { currentSortColumn = value; }
        }

        /// <summary>
        /// 排序方式
        /// </summary>
        public bool IsAscending
        {
            get { return isAscending; }
            set { isAscending = value; }
        }
        #endregion 属性

        #region 公共方法

        /// <summary>
        /// 默认的SampleTabSortOrderItem
        /// </summary>
        /// <param name="tab">标签页类型</param>
        /// <returns>默认的SampleTabSortOrderItem实体对象</returns>
        public static SampleTabSortOrderItem GenerateDefault(SampleTabType tab)
        {
            // The fallback used for any tab without a stored order: sort by the Time column,
            // ascending.
            return new SampleTabSortOrderItem(tab, "Time", true);
        }
        #endregion 公共方法

        #region IConfigData 成员

        /// <summary>
        /// 将类的实例序列化为ConfigStoreDictionary类的一个对象，用于保存
        /// </summary>
        /// <returns>类序列化为ConfigStoreDictionary类的一个对象</returns>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary cfgDictionary = new ConfigStoreDictionary();
            // Tab type and flag are stored as ToString text, for example Today and True, which
            // ToConfigObject parses back.
            cfgDictionary[fieldmap[0]] = new ConfigNode(this.sampleTabType.ToString());
            cfgDictionary[fieldmap[1]] = new ConfigNode(this.currentSortColumn);
            cfgDictionary[fieldmap[2]] = new ConfigNode(this.isAscending.ToString());
            return cfgDictionary;
        }

        /// <summary>
        /// 从ConfigStoreDictionary实例转化为类
        /// </summary>
        /// <param name="storeObject">与样本表显示对应的字典类型</param>
        /// <returns>转换结果</returns>
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (storeObject == null)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Parses straight into the field. On failure, Enum.TryParse sets the field to the
            // enum's zero value before false is returned. Numeric text is also accepted.
            if (!Enum.TryParse<SampleTabType>(storeObject[fieldmap[0]].ValueNode, out sampleTabType))
            {
                return false;
            }

            // The column text is taken as stored, with no check.
            this.currentSortColumn = storeObject[fieldmap[1]].ValueNode;

            // If the flag does not convert, false is returned after the tab type and column have
            // already been overwritten.
            if (!CfgConverter.TryTo(storeObject[fieldmap[2]].ValueNode, out this.isAscending))
            {
                return false;
            }

            return true;
        }
        #endregion IConfigData 成员

        #region object 成员

        public override int GetHashCode()
        {
            // Hashes only the column name. Equals is not overridden, so equality stays by
            // reference.
            return this.currentSortColumn.GetHashCode();
        }

        public override string ToString()
        {
            // Formats with the current culture, showing the tab type, column and sort direction.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "SampleTabSortOrderItem(sampleTabType={0}, currentSortColumn={1}, isAscending={2})",
                this.sampleTabType.ToString(), this.currentSortColumn, this.isAscending.ToString());
        }
        #endregion object 成员
    }
}
