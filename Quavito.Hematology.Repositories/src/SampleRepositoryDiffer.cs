/*
 * Compares two snapshots of sample data table by table and records the differences in a
 * SampleModifiedInfo. The table named ParamObject is handled here: old and new rows are grouped
 * into two-level dictionaries, first by test key and then by parameter key, and each parameter
 * group is passed to the base DiffGroupedItems. All other tables go through the base Diff
 * unchanged. When the base class reports a substitution in the sample's test table with old rows
 * present, the override also queues the old test ID for deletion.
 */
using System.Collections.Generic;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
    public class SampleRepositoryDiffer : RepositoryDifferBase<SampleModifiedInfo>
    {
        #region Definition

        /// <summary>
        /// Only a table with exactly this name takes the two-level parameter path, since Equals
        /// here is an ordinal, case-sensitive match; every other table uses the base comparison.
        /// </summary>
        private readonly string paramTable = "ParamObject";

        #endregion
        #region Interface

        public override void Diff(DataSetSnapshot oldSet, DataSetSnapshot newSet, string tableName, SampleModifiedInfo difference, params string[] keyColumnNames)
        {
            // tableName must not be null, because Equals is called on it. The parameter branch
            // returns early, so the base comparison never runs on that table as well.
            if (tableName.Equals(paramTable))
            {
                DiffParam(oldSet, newSet, tableName, difference, keyColumnNames);
                return;
            }

            base.Diff(oldSet, newSet, tableName, difference, keyColumnNames);
        }

        protected override void AddSubstitutionDifference(SampleModifiedInfo difference, IDataTableSnapshotSchema oldTable, IDataTableSnapshotSchema newTable, DiffGroupItem key, List<DiffGroupItem> oldItems, List<DiffGroupItem> newItems)
        {
            // The base bookkeeping runs first; this override only adds to what it records.
            base.AddSubstitutionDifference(difference, oldTable, newTable, key, oldItems, newItems);

            string tableName = oldTable.TableName;
            var keyFields = key.KeyColumns;
            var row = key.Row;
            int countOldItems = oldItems.Count;
            bool oldItemsExist = countOldItems > 0;

            // The test ID is recorded for deletion only for the sample's test table and only when
            // the old side had rows for this key. It is read from the key row's first key column
            // and cast to string, so that column must hold string values.
            if (tableName == difference.TestTable)
            {
                if (oldItemsExist)
                {
                    var oldTestId = (string)row[keyFields[0]];
                    difference.DeleteTestID.Add(oldTestId);
                }
            }
        }

        #endregion
        #region Implement

        private void DiffParam(DataSetSnapshot oldSet, DataSetSnapshot newSet, string tableName, SampleModifiedInfo difference, params string[] keyColumnNames)
        {
            // Both snapshots must contain the table; the indexer results are passed on without a
            // check.
            var oldTable = oldSet[tableName];
            var newTable = newSet[tableName];
            DiffParam(oldTable, newTable, difference, keyColumnNames);
        }

        private void DiffParam(DataTableSnapshot oldTable, DataTableSnapshot newTable, SampleModifiedInfo difference, params string[] keyColumnNames)
        {
            var oldRows = oldTable.Rows;
            var newRows = newTable.Rows;
            var oldRaw = oldRows.RowsInternal;
            var newRaw = newRows.RowsInternal;

            // Old rows are tagged isNew false and new rows true, so each DiffGroupItem keeps track
            // of which side it came from.
            var oldTestDic = GetTestDic(oldRaw, false, keyColumnNames);
            var newTestDic = GetTestDic(newRaw, true, keyColumnNames);

            // Create a comparer for two DataTableSnapshot values.
            var valueComparer = CreateDataTableSnapshotValueComparer();
            // The item comparer is built over keyColumnNames, and both comparers are shared by
            // every test and parameter group below.
            var diffItemValueComparer = CreateDiffItemValueComparer(valueComparer, keyColumnNames);

            // The union of test keys means a test present on only one side is still visited. For
            // example, old tests {T1} and new tests {T1, T2} give {T1, T2}, and T2 is compared
            // against a null old group.
            var totalTestKeys = new HashSet<object>();
            foreach (var key in oldTestDic.Keys)
            {
                totalTestKeys.Add(key);
            }

            foreach (var key in newTestDic.Keys)
            {
                totalTestKeys.Add(key);
            }

            foreach (var testkey in totalTestKeys)
            {
                CompareDiffParam(oldTestDic, newTestDic, testkey, oldTable, newTable, difference, valueComparer, diffItemValueComparer, keyColumnNames);
            }
        }

        private void CompareDiffParam(Dictionary<object, Dictionary<object, List<DiffGroupItem>>> oldTestDic, Dictionary<object, Dictionary<object, List<DiffGroupItem>>> newTestDic, object testkey, IDataTableSnapshotSchema oldTable, IDataTableSnapshotSchema newTable, SampleModifiedInfo difference, IEqualityComparer<object> valueComparer, IEqualityComparer<DiffGroupItem> diffItemValueComparer, params string[] keyColumnNames)
        {
            bool oldContainsIt = oldTestDic.ContainsKey(testkey);
            bool newContainsIt = newTestDic.ContainsKey(testkey);
            // A test missing on one side is passed on as null rather than as an empty dictionary,
            // and DiffParamGroupedItems handles that null.
            var oldValue = oldContainsIt ? oldTestDic[testkey] : null;
            var newValue = newContainsIt ? newTestDic[testkey] : null;
            DiffParamGroupedItems(oldValue, newValue, oldTable, newTable, difference, valueComparer, diffItemValueComparer, keyColumnNames);
        }

        private void DiffParamGroupedItems(Dictionary<object, List<DiffGroupItem>> oldParamDic, Dictionary<object, List<DiffGroupItem>> newParamDic, IDataTableSnapshotSchema oldTable, IDataTableSnapshotSchema newTable, SampleModifiedInfo difference, IEqualityComparer<object> valueComparer, IEqualityComparer<DiffGroupItem> diffItemValueComparer, params string[] keyColumnNames)
        {
            // Parameter keys from both sides are merged the same way as test keys, skipping a side
            // whose dictionary is null.
            var totalParamKeys = new HashSet<object>();
            bool oldParamCollectionIsNull = oldParamDic == null;
            bool newParamColleciotnIsNull = newParamDic == null;

            if (!oldParamCollectionIsNull)
            {
                foreach (var key in oldParamDic.Keys)
                {
                    totalParamKeys.Add(key);
                }
            }

            if (!newParamColleciotnIsNull)
            {
                foreach (var key in newParamDic.Keys)
                {
                    totalParamKeys.Add(key);
                }
            }

            // iterate through the total param keys
            foreach (var paramKey in totalParamKeys)
            {
                bool oldContainsIt = !oldParamCollectionIsNull && oldParamDic.ContainsKey(paramKey);
                bool newContainsIt = !newParamColleciotnIsNull && newParamDic.ContainsKey(paramKey);
                // A missing side becomes an empty list, so DiffGroupedItems always receives two
                // lists.
                List<DiffGroupItem> oldValues = oldContainsIt ? oldParamDic[paramKey] : new List<DiffGroupItem>();
                List<DiffGroupItem> newValues = newContainsIt ? newParamDic[paramKey] : new List<DiffGroupItem>();
                // The group key is taken from the old rows when there are any, else from the new
                // rows, so a parameter added only in the new snapshot uses its first new row. Both
                // lists cannot be empty at once, because GetTestDic never stores an empty list.
                if (oldValues.Count > 0)
                {
                    var key = oldValues[0];
                    DiffGroupedItems(difference, oldTable, newTable, key, oldValues, newValues, valueComparer, diffItemValueComparer);
                }
                else if (newValues.Count > 0)
                {
                    var key = newValues[0];
                    DiffGroupedItems(difference, oldTable, newTable, key, oldValues, newValues, valueComparer, diffItemValueComparer);
                }
            }
        }

        // 以第一个键列（检验项目）为key，第二个键列（参数指标）为子key，构建两级字典，
        // 字典中存放每一行参数数据Snapshot对应的DiffGroupItem列表。
        private Dictionary<object, Dictionary<object, List<DiffGroupItem>>> GetTestDic(List<DataRowSnapshot> rows, bool isNew, params string[] keyColumnNames)
        {
            var dic = new Dictionary<object, Dictionary<object, List<DiffGroupItem>>>();
            foreach (var row in rows)
            {
                // At least two key columns are required: index 0 is the test and index 1 the
                // parameter. Keys are grouped by default object equality, and rows sharing a pair
                // are kept together in row order rather than rejected. For example, rows (T1,P1),
                // (T1,P1), (T1,P2) give T1 with P1 holding 2 items and P2 holding 1.
                var testKey = row[keyColumnNames[0]];
                var paramKey = row[keyColumnNames[1]];
                if (dic.ContainsKey(testKey))
                {
                    if (dic[testKey].ContainsKey(paramKey))
                    {
                        dic[testKey][paramKey].Add(new DiffGroupItem(isNew, keyColumnNames, row));
                    }
                    else
                    {
                        var colPrr = new List<DiffGroupItem>();
                        colPrr.Add(new DiffGroupItem(isNew, keyColumnNames, row));
                        dic[testKey].Add(paramKey, colPrr);
                    }
                }
                else
                {
                    var dicPrr = new Dictionary<object, List<DiffGroupItem>>();
                    var item = new List<DiffGroupItem>();
                    item.Add(new DiffGroupItem(isNew, keyColumnNames, row));
                    dicPrr.Add(paramKey, item);
                    dic.Add(testKey, dicPrr);
                }
            }

            return dic;
        }
        #endregion
    }
}
