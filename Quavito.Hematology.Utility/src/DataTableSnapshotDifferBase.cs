using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// The template class for compare DataTableSnapshot.
    /// </summary>
    /// <typeparam name="TDifference">Custom type for save different.</typeparam>
    public class DataTableSnapshotDifferBase<TDifference>
        where TDifference : class
    {
        /// <summary>
        /// Diff DataTableSnapshot object.
        /// </summary>
        /// <param name="oldSet">
        /// The old DataSetSnapshot.
        /// </param>
        /// <param name="newSet">
        /// The new DataSetSnapshot.
        /// </param>
        /// <param name="tableName">
        /// The name of compare table.
        /// </param>
        /// <param name="difference">
        /// The difference object.
        /// </param>
        /// <param name="keyColumnNames">
        /// Key columns.
        /// </param>
        public virtual void Diff(
            DataSetSnapshot oldSet, DataSetSnapshot newSet, string tableName, TDifference difference, params string[] keyColumnNames)
        {
            // This overload only looks the table up by name in each set; all row comparison
            // happens in the table overload.
            if (null == oldSet)
            {
                throw new ArgumentNullException("oldSet");
            }

            if (null == newSet)
            {
                throw new ArgumentNullException("newSet");
            }

            // An empty name is rejected together with null, both as ArgumentNullException.
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException("tableName");
            }

            // If either lookup yields null, the table overload below throws ArgumentNullException
            // for oldTable or newTable.
            DataTableSnapshot tableSnapshotOld = oldSet[tableName];
            DataTableSnapshot tableSnapshotNew = newSet[tableName];

            this.Diff(tableSnapshotOld, tableSnapshotNew, difference, keyColumnNames);
        }

        /// <summary>
        /// Diff DataTableSnapshot object.
        /// </summary>
        /// <param name="oldTable">
        /// The old DataTableSnapshot.
        /// </param>
        /// <param name="newTable">
        /// The new DataTableSnapshot.
        /// </param>
        /// <param name="difference">
        /// The difference object.
        /// </param>
        /// <param name="keyColumnNames">
        /// Key columns.
        /// </param>
        public void Diff(
            DataTableSnapshot oldTable, DataTableSnapshot newTable, TDifference difference, params string[] keyColumnNames)
        {
            if (null == oldTable)
            {
                throw new ArgumentNullException("oldTable");
            }

            if (null == newTable)
            {
                throw new ArgumentNullException("newTable");
            }

            if (null == difference)
            {
                throw new ArgumentNullException("difference");
            }

            // This check must run before the comparer factories, which read keyColumnNames[0] and
            // would fail with an index error on an empty array.
            if (keyColumnNames.Length <= 0)
            {
                throw new ArgumentException("Must provider key columns.");
            }

            // 第一步：创建key和值的对照组.
            DataRowCollectionSnapshot oldRows = oldTable.Rows;
            DataRowCollectionSnapshot newRows = newTable.Rows;
            // The internal row lists are read directly. Their row order decides which old and new
            // rows are paired inside a key group.
            List<DataRowSnapshot> oldRowSnapShotList = oldRows.RowsInternal;
            List<DataRowSnapshot> newRowSnapShotList = newRows.RowsInternal;

            ////  第二步：按照key进行group by
            IEnumerable<DiffGroupItem> oldItems = oldRowSnapShotList.Select(
                r => new DiffGroupItem(false, keyColumnNames, r));
            // Select is deferred, so DiffGroupItem objects are only created when GroupBy
            // enumerates allItems below.
            IEnumerable<DiffGroupItem> newItems = newRowSnapShotList.Select(
                r => new DiffGroupItem(true, keyColumnNames, r));
            // Old items come before new ones. GroupBy keeps source order inside a group and orders
            // groups by first appearance. So each group lists its old rows, in table order, before
            // its new rows. The group key is an old row whenever the key exists in the old table.
            IEnumerable<DiffGroupItem> allItems = oldItems.Concat(newItems);

            // 这两个操作符可以保证value比较运算符和key的比较运算符的执行是相同的，不用自行判断空字符串，null, DBNULL等问题.
            IEqualityComparer<object> valueComparer = this.CreateDataTableSnapshotValueComparer();
            // Key equality uses every column in keyColumnNames, but only keyColumnNames[0] is
            // passed as the hash column. That comparer's GetHashCode returns the hash of the
            // column name, so all items share one hash and grouping is decided by Equals alone.
            IEqualityComparer<DiffGroupItem> lhsComparer = this.CreateDiffItemKeyComparer(valueComparer, keyColumnNames);
            // For groups with several rows, rows are compared on every column of the first row,
            // not only on the key columns.
            IEqualityComparer<DiffGroupItem> rowValueComparer = this.CreateDiffItemValueComparer(valueComparer, keyColumnNames);
            // ToArray runs the grouping once, before any difference method is called.
            var groupedItems = allItems.GroupBy(i => i, lhsComparer).ToArray();

            // 第三步，依次比较分组情况：
            //// ADD: key只能在list B里出现，可能有重复（在实际应用中必不为0）
            //// DELETE: key只能在list A里出现，可能有重复（在实际应用中必不为0）
            //// UPDATE: key在两个list中出现
            //// ---- A, B个数相同：A for （个数相同时，默认也按照顺序进行相同的key的A B的比较），完成UPDATE.
            //// ---- A中多余的--- DELETE
            //// ---- B中多余的--- ADD
            foreach (var keyGroup in groupedItems)
            {
                // The key is the first item of the group, and its row stands for the key in the
                // difference methods.
                DiffGroupItem key = keyGroup.Key;
                // These are deferred filters over the group, and DiffGroupedItems enumerates them
                // more than once.
                var oldItemsForKey = keyGroup.Where(i => !i.IsNewer);
                var newItemsForKey = keyGroup.Where(i => i.IsNewer);

                // Every group holds at least one item, so at least one of the two sequences is
                // non-empty.
                this.DiffGroupedItems(
                    difference, oldTable, newTable, key, oldItemsForKey, newItemsForKey, valueComparer, rowValueComparer);
            }
        }

        /// <summary>
        /// Create DataTableSnapshotValueComparer object.
        /// </summary>
        /// <returns>
        /// DataTableSnapshotValueComparer object.
        /// </returns>
        protected virtual IEqualityComparer<object> CreateDataTableSnapshotValueComparer()
        {
            return new DataTableSnapshotValueComparer();
        }

        /// <summary>
        /// Create DiffGroupItem key compare object.
        /// </summary>
        /// <param name="valueComparer">
        /// DataTableSnapshotValueComparer object.
        /// </param>
        /// <param name="keyColumnNames">
        /// Table key columns.
        /// </param>
        /// <returns>
        /// DiffGroupItem key compare object.
        /// </returns>
        protected virtual IEqualityComparer<DiffGroupItem> CreateDiffItemKeyComparer(
            IEqualityComparer<object> valueComparer, string[] keyColumnNames)
        {
            return new DiffGroupItemKeyEqualityComparer(valueComparer, keyColumnNames[0]);
        }

        /// <summary>
        /// Create DiffGroupItem value compare object.
        /// </summary>
        /// <param name="valueComparer">
        /// DataTableSnapshotValueComparer object.
        /// </param>
        /// <param name="keyColumnNames">
        /// Table key columns.
        /// </param>
        /// <returns>
        /// DiffGroupItem value compare object.
        /// </returns>
        protected virtual IEqualityComparer<DiffGroupItem> CreateDiffItemValueComparer(
            IEqualityComparer<object> valueComparer, string[] keyColumnNames)
        {
            return new DiffGroupItemValueEqualityComparer(valueComparer, keyColumnNames[0]);
        }

        /// <summary>
        /// Diff key group items.
        /// </summary>
        /// <param name="difference">
        /// The difference object.
        /// </param>
        /// <param name="oldTable">
        /// The old DataTableSnapshot.
        /// </param>
        /// <param name="newTable">
        /// The new DataTableSnapshot.
        /// </param>
        /// <param name="key">
        /// The key of group item array.
        /// </param>
        /// <param name="oldItems">
        /// Old group items array.
        /// </param>
        /// <param name="newItems">
        /// New group items array.
        /// </param>
        /// <param name="valueComparer">
        /// The value compare object.
        /// </param>
        /// <param name="rowValueComparer">
        /// The row value compare object.
        /// </param>
        protected virtual void DiffGroupedItems(
            TDifference difference,
            IDataTableSnapshotSchema oldTable,
            IDataTableSnapshotSchema newTable,
            DiffGroupItem key,
            IEnumerable<DiffGroupItem> oldItems,
            IEnumerable<DiffGroupItem> newItems,
            IEqualityComparer<object> valueComparer,
            IEqualityComparer<DiffGroupItem> rowValueComparer)
        {
            int oldItemCount = oldItems.Count();
            int newItemCount = newItems.Count();

            // 顺序比较每一组.
            if (newItemCount == 1 && oldItemCount == 1)
            {
                // This stays null when no column differs, which CheckAndAddUpdateDifference treats
                // as no update.
                Dictionary<string, object> updateDifference = null;
                DiffGroupItem oldRow = oldItems.ElementAt(0);
                DiffGroupItem newRow = newItems.ElementAt(0);
                DataRowSnapshot rowOld = oldRow.Row;
                DataRowSnapshot rowNew = newRow.Row;
                // Columns come from the old row only, so a column present only in the new row is
                // never compared.
                foreach (DataColumnSnapshot column in rowOld.Columns)
                {
                    string columnName = column.ColumnName;
                    object valueOld = rowOld[columnName];
                    object valueNew = rowNew[columnName];
                    bool isEqual = valueComparer.Equals(valueOld, valueNew);
                    if (!isEqual)
                    {
                        updateDifference = updateDifference ?? new Dictionary<string, object>();
                        // The new value is recorded under its column name. Example: old {Id=7,
                        // Wbc=5.1} and new {Id=7, Wbc=5.4} give {Wbc: 5.4}.
                        updateDifference.Add(columnName, valueNew);
                    }
                }

                // 更新差值检查以及添加.
                this.CheckAndAddUpdateDifference(difference, oldTable, newTable, key, updateDifference);
            }
            else
            {
                // 都有不同记录时，对记录进行全方位比较.
                bool newEqualsOld = oldItems.SequenceEqual(newItems, rowValueComparer);
                // SequenceEqual is order-sensitive and returns false when the counts differ. A key
                // only in the old table, only in the new table, with extra rows on one side, or
                // with the same rows in another order all arrive here as a substitution. Example:
                // old [A, B] and new [B, A] under one key are reported, while old [A, B] and new
                // [A, B] are not.
                if (!newEqualsOld)
                {
                    // old序列不等于new序列.
                    this.AddSubstitutionDifference(difference, oldTable, newTable, key, oldItems.ToList(), newItems.ToList());
                }
            }
        }

        /// <summary>
        /// Diff two tables grouped by a single key column.
        /// </summary>
        /// <param name="oldTable">
        /// The old DataTableSnapshot.
        /// </param>
        /// <param name="newTable">
        /// The new DataTableSnapshot.
        /// </param>
        /// <param name="difference">
        /// The difference object.
        /// </param>
        /// <param name="keyColumn">
        /// Uniqued key column.
        /// </param>
        protected void DiffWithSingleKeyDictionary(
            DataTableSnapshot oldTable, DataTableSnapshot newTable, TDifference difference, string keyColumn)
        {
            // 第一步：创建key和值的对照组.
            DataRowCollectionSnapshot oldRows = oldTable.Rows;
            // Unlike Diff, this groups by the raw key value with default object equality, not with
            // the value comparer. For example, a boxed int 1 and a boxed long 1 form two separate
            // keys.
            DataRowCollectionSnapshot newRows = newTable.Rows;
            List<DataRowSnapshot> oldRowSnapShotList = oldRows.RowsInternal;
            List<DataRowSnapshot> newRowSnapShotList = newRows.RowsInternal;

            // 生产分组集合
            //// old
            ////// key：1，2，3，4
            Dictionary<object, List<DiffGroupItem>> oldDictionary = this.GetSingleKeyDictionary(oldRowSnapShotList, false, keyColumn);

            //// new
            ////// key：1，3，3，5
            Dictionary<object, List<DiffGroupItem>> newDictionary = this.GetSingleKeyDictionary(newRowSnapShotList, true, keyColumn);

            // 第二步：合并Key，形成Key的集合
            //// <1，2，3，4，5>
            HashSet<object> totalKeyDictionary = new HashSet<object>();
            // This builds the union of both key sets. HashSet enumeration order is not defined, so
            // difference calls are not guaranteed to follow table order.
            foreach (var item in oldDictionary.Keys)
            {
                totalKeyDictionary.Add(item);
            }

            foreach (var item in newDictionary.Keys)
            {
                totalKeyDictionary.Add(item);
            }

            // 第三步，依次比较分组情况：
            //// 对Key集合遍历
            ////// ADD: key只能在list B里出现，可能有重复（在实际应用中必不为0）
            ////// DELETE: key只能在list A里出现，可能有重复（在实际应用中必不为0）
            ////// UPDATE: key在两个list中出现
            //////// 先按照顺序开始比较A和B中对应的记录，多余的记录按照ADD和DELETE来处理，可能会出现SWAP
            IEqualityComparer<object> valueComparer = this.CreateDataTableSnapshotValueComparer();
            // Only keyColumn is given to the row comparer. SequenceEqual does not use its hash
            // column, and equality still covers every column.
            IEqualityComparer<DiffGroupItem> rowComparer = this.CreateDiffItemValueComparer(valueComparer, new[] { keyColumn });
            // Example with old keys 1,2,3,4 and new keys 1,3,3,5. Key 1 has one row on each side
            // and takes the column update path. Keys 2 and 4 have only old rows, key 5 has only
            // new rows, and key 3 has one old and two new rows, so all four are handled as
            // substitutions.
            foreach (var key in totalKeyDictionary)
            {
                // A key missing on one side yields an empty list rather than null, so
                // DiffGroupedItems always receives two sequences.
                List<DiffGroupItem> oldItems = oldDictionary.ContainsKey(key) ? oldDictionary[key] : new List<DiffGroupItem>();
                List<DiffGroupItem> newItems = newDictionary.ContainsKey(key) ? newDictionary[key] : new List<DiffGroupItem>();
                DiffGroupItem oldItem = oldItems.Count > 0 ? oldItems[0] : null;
                DiffGroupItem newItem = newItems.Count > 0 ? newItems[0] : null;
                // The old row stands for the key when present, as in Diff.
                DiffGroupItem keyItem = oldItem != null ? oldItem : newItem;
                if (keyItem != null)
                {
                    // Use value as compare column.
                    this.DiffGroupedItems(difference, oldTable, newTable, keyItem, oldItems, newItems, valueComparer, rowComparer);
                }
            }
        }

        /// <summary>
        /// Add update difference to difference.
        /// </summary>
        /// <param name="difference">
        /// The difference object.
        /// </param>
        /// <param name="oldTable">
        /// The old DataTableSnapshot.
        /// </param>
        /// <param name="newTable">
        /// The new DataTableSnapshot.
        /// </param>
        /// <param name="key">
        /// The unique key.
        /// </param>
        /// <param name="updateDifference">
        /// Update Difference.
        /// </param>
        protected virtual void AddUpdateDifference(
            TDifference difference,
            IDataTableSnapshotSchema oldTable,
            IDataTableSnapshotSchema newTable,
            DiffGroupItem key,
            Dictionary<string, object> updateDifference)
        {
            // add update.
        }

        /// <summary>
        /// Add substitution difference to difference.
        /// </summary>
        /// <param name="difference">
        /// The difference object.
        /// </param>
        /// <param name="oldTable">
        /// The old DataTableSnapshot.
        /// </param>
        /// <param name="newTable">
        /// The new DataTableSnapshot.
        /// </param>
        /// <param name="key">
        /// The unique key.
        /// </param>
        /// <param name="oldItems">
        /// Old group items.
        /// </param>
        /// <param name="newItems">
        /// New group items.
        /// </param>
        protected virtual void AddSubstitutionDifference(
            TDifference difference,
            IDataTableSnapshotSchema oldTable,
            IDataTableSnapshotSchema newTable,
            DiffGroupItem key,
            List<DiffGroupItem> oldItems,
            List<DiffGroupItem> newItems)
        {
            // add substitution
        }

        /// <summary>
        /// Rows keep table order within each list, which fixes the pairing used by SequenceEqual. A
        /// null key value makes the dictionary throw ArgumentNullException.
        /// </summary>
        private Dictionary<object, List<DiffGroupItem>> GetSingleKeyDictionary(
            List<DataRowSnapshot> rows, bool isNew, string keyColumn)
        {
            Dictionary<object, List<DiffGroupItem>> dictionary = new Dictionary<object, List<DiffGroupItem>>();
            // This one array is shared by every item built here.
            string[] keyColumns = new[] { keyColumn };
            foreach (DataRowSnapshot r in rows)
            {
                object key = r[keyColumn];
                if (!dictionary.ContainsKey(key))
                {
                    dictionary.Add(key, new List<DiffGroupItem>());
                }

                dictionary[key].Add(new DiffGroupItem(isNew, keyColumns, r));
            }

            return dictionary;
        }

        /// <summary>
        /// A null or empty result from the column comparison is filtered out here, so
        /// AddUpdateDifference only sees at least one changed column.
        /// </summary>
        private void CheckAndAddUpdateDifference(
            TDifference difference,
            IDataTableSnapshotSchema oldTable,
            IDataTableSnapshotSchema newTable,
            DiffGroupItem key,
            Dictionary<string, object> updateDifference)
        {
            if (updateDifference != null && updateDifference.Count > 0)
            {
                this.AddUpdateDifference(difference, oldTable, newTable, key, updateDifference);
            }
        }
    }
}
