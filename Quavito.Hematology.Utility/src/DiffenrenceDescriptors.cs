/*
 * Describes differences between table snapshots as items keyed by a DiffGroupItem. An update item
 * carries a string-keyed dictionary of differing values. A substitution item carries the old and
 * new DiffGroupItem lists it swaps. Both derive from the base class, which only stores the key.
 * SimpleDataTableSnapshotDifferences gathers items of either kind in one list typed by the base,
 * so readers must test the runtime type to reach the extra data.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 数据表差异描述基类
    /// </summary>
    public class SimpleDataTableSnapshotDifferenceItemBase
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcKey">数据标识</param>
        public SimpleDataTableSnapshotDifferenceItemBase(DiffGroupItem srcKey)
        {
            // Stored as given with no null check; the key cannot be changed after construction.
            key = srcKey;
        }
        #endregion

        #region 公共属性
        /// <summary>
        /// 获取该差异项对应的组合键
        /// </summary>
        public DiffGroupItem Key
        {
            get { return key; }
        }
        #endregion

        #region 成员变量
        /// <summary>
        /// 该差异项对应的组合键
        /// </summary>
        private DiffGroupItem key;
        #endregion
    }

    /// <summary>
    /// 数据表刷新差异描述
    /// </summary>
    public class SimpleDataTableSnapshotUpdateDifferenceItem : SimpleDataTableSnapshotDifferenceItemBase
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcKey">数据标识</param>
        public SimpleDataTableSnapshotUpdateDifferenceItem(DiffGroupItem srcKey, Dictionary<string, object> srcDifferentValues)
            : base(srcKey)
        {
            // The dictionary is kept by reference, not copied, so later changes by the caller show
            // through DifferentValues.
            differentValues = srcDifferentValues;
        }
        #endregion

        #region 公共属性

        public Dictionary<string, object> DifferentValues
        {
            get { return differentValues; }
        }
        #endregion

        #region 成员变量
        Dictionary<string, object> differentValues;
        #endregion
    }

    /// <summary>
    /// 数据表替换差异描述
    /// </summary>
    public class SimpleDataTableSnapshotSubstitutionDifferenceItem : SimpleDataTableSnapshotDifferenceItemBase
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcKey">数据标识</param>
        public SimpleDataTableSnapshotSubstitutionDifferenceItem(DiffGroupItem srcKey, List<DiffGroupItem> srcOldItems, List<DiffGroupItem> srcNewItems)
            : base(srcKey)
        {
            // Both lists are kept by reference and may be null; nothing here ties their lengths or
            // contents together.
            oldItems = srcOldItems;
            newItems = srcNewItems;
        }
        #endregion

        #region 公共属性
        public List<DiffGroupItem> OldItems
        {
            get { return oldItems; }
        }

        public List<DiffGroupItem> NewItems
        {
            get { return newItems; }
        }
        #endregion

        #region 成员变量
        List<DiffGroupItem> oldItems;
        List<DiffGroupItem> newItems;
        #endregion 
    }

    /// <summary>
    /// 数据表更改集
    /// </summary>
    public class SimpleDataTableSnapshotDifferences
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SimpleDataTableSnapshotDifferences()
        {

        }
        #endregion
        #region 内部接口
        /// <summary>
        /// 差异项列表
        /// </summary>
        public List<SimpleDataTableSnapshotDifferenceItemBase> Items
        {
            get { return items; }
        }
        #endregion

        #region 成员变量
        /// <summary>
        /// Created with the instance and never replaced, so Items is never null; callers add items
        /// to it directly.
        /// </summary>
        private List<SimpleDataTableSnapshotDifferenceItemBase> items = new List<SimpleDataTableSnapshotDifferenceItemBase>();
        #endregion
    }
}
