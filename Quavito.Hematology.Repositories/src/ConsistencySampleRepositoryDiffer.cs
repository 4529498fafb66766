/*
 * Compares old and new dataset snapshots for consistency samples and collects the row changes into
 * a ConsistencySampleModifiedInfo. Diff sends the parameter table down its own path: rows are
 * grouped first by their first key column and then by their second, and each group goes to the
 * inherited DiffGroupedItems. Every other table is handled by the base differ.
 * AddSubstitutionDifference extends the base result by recording the test id of each test-table
 * row that had an old value. The difference object carries the test table name, which that check
 * compares against.
 */
using System.Collections.Generic;
using Quavito.Hematology.Utility;
namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// Holds the ModifiedInfo entries that a differ collects; it adds no members of its own.
    /// </summary>
    public class DiffBase : List<ModifiedInfo>
    { }

    /// <summary>
    /// Adds the test table name and a list of deleted test ids to the inherited ModifiedInfo
    /// entries; the name is fixed at construction.
    /// </summary>
    public class ConsistencySampleModifiedInfo : DiffBase
    {
        public ConsistencySampleModifiedInfo(string testTableName)
        {
            this.testTable = testTableName;
        }
        public string TestTable
        {
            get
            {
                return this.testTable;
            }
        }
        /// <summary>
        /// Filled by AddSubstitutionDifference, one entry per substituted test-table key that had
        /// old rows; duplicates are not filtered out.
        /// </summary>
        List<string> deleteTestID = new List<string>();
        public List<string> DeleteTestID
        {
            get
            {
                return this.deleteTestID;
            }
        }
        string testTable = string.Empty;
    }

    public class ConsistencySampleRepositoryDiffer : RepositoryDifferBase<ConsistencySampleModifiedInfo>
    {
        /// <summary>
        /// The only table that Diff routes to DiffParam; the match uses string.Equals, which is
        /// ordinal and case-sensitive.
        /// </summary>
        private readonly string paramTable = "ConsistencyParamObject";

        /// <summary>
        /// tableName must not be null, since Equals is called on it directly.
        /// </summary>
        public override void Diff(DataSetSnapshot oldSet, DataSetSnapshot newSet, string tableName, ConsistencySampleModifiedInfo difference, params string[] keyColumnNames)
        {
            if (tableName.Equals(this.paramTable))
            {
                DiffParam(oldSet, newSet, tableName, difference, keyColumnNames);
                return;
            }
            base.Diff(oldSet, newSet, tableName, difference, keyColumnNames);
        }

        protected override void AddSubstitutionDifference(ConsistencySampleModifiedInfo difference, IDataTableSnapshotSchema oldTable, IDataTableSnapshotSchema newTable, DiffGroupItem key, List<DiffGroupItem> oldItems, List<DiffGroupItem> newItems)
        {
            // The base call comes first, so the generic modification record is added whether or
            // not the test-specific part below applies.
            base.AddSubstitutionDifference(difference, oldTable, newTable, key, oldItems, newItems);
            string oldTableName = oldTable.TableName;
            string[] keyColumns = key.KeyColumns;
            DataRowSnapshot keyRow = key.Row;
            int count = oldItems.Count;
            // With no old rows the substitution is a pure insert, so no test id is recorded for
            // deletion.
            var hasOldValue = count > 0;
            //specific part begin
            if (oldTableName == difference.TestTable)
            {
                if (hasOldValue)
                {
                    // The first key column must hold a string value, because it is cast directly
                    // to string.
                    string testId = (string)keyRow[keyColumns[0]];
                    difference.DeleteTestID.Add(testId);
                }
            }
            //specific part end
        }

        private void DiffParam(DataSetSnapshot oldSet, DataSetSnapshot newSet, string tableName, ConsistencySampleModifiedInfo difference, params string[] keyColumnNames)
        {
            // Both snapshots are indexed by the same table name, so each set must contain that
            // table.
            DataTableSnapshot oldTable = oldSet[tableName];
            DataTableSnapshot newTable = newSet[tableName];
            DiffParam(oldTable, newTable, difference, keyColumnNames);
        }

        /// <summary>
        /// Builds old and new nested dictionaries, then visits the union of their first-level keys,
        /// so a test present on only one side is still compared. Both comparers are created once
        /// and shared by every group.
        /// </summary>
        private void DiffParam(DataTableSnapshot oldTable, DataTableSnapshot newTable, ConsistencySampleModifiedInfo difference, params string[] keyColumnNames)
        {
            DataRowCollectionSnapshot oldRows = oldTable.Rows;
            DataRowCollectionSnapshot newRows = newTable.Rows;

            List<DataRowSnapshot> oldRowList = oldRows.RowsInternal;
            List<DataRowSnapshot> newRowList = newRows.RowsInternal;
            var oldTestDic = GetTestDic(oldRowList, false, keyColumnNames);
            var newTestDic = GetTestDic(newRowList, true, keyColumnNames);
            var valueComparer = CreateDataTableSnapshotValueComparer();
            var diffItemValueComparer = CreateDiffItemValueComparer(valueComparer, keyColumnNames);
            // A HashSet makes the union, so a test key found on both sides is compared only once.
            HashSet<object> testKeyList = new HashSet<object>();
            foreach (var key in oldTestDic.Keys)
            {
                testKeyList.Add(key);
            }
            foreach (var key in newTestDic.Keys)
            {
                testKeyList.Add(key);
            }
            foreach (var testkey in testKeyList)
            {
                CompareDiffParam(oldTestDic, newTestDic, testkey, oldTable, newTable, difference,
                    valueComparer, diffItemValueComparer, keyColumnNames);
            }
        }

        private void CompareDiffParam(Dictionary<object, Dictionary<object, List<DiffGroupItem>>> oldTestDic, 
            Dictionary<object, Dictionary<object, List<DiffGroupItem>>> newTestDic, object testkey, 
            IDataTableSnapshotSchema oldTable, IDataTableSnapshotSchema newTable, 
            ConsistencySampleModifiedInfo difference, IEqualityComparer<object> valueComparer, 
            IEqualityComparer<DiffGroupItem> diffItemValueComparer, params string[] keyColumnNames)
        {
            var containsOld = oldTestDic.ContainsKey(testkey);
            var containsNew = newTestDic.ContainsKey(testkey);
            // A side that lacks the test key is passed as null; DiffParamGroupedItems treats null
            // as having no parameters.
            var oldParamDic = containsOld ? oldTestDic[testkey] : null;
            var newParamDic = containsNew ? newTestDic[testkey] : null;
            DiffParamGroupedItems(oldParamDic, newParamDic, oldTable, newTable, difference, 
                valueComparer, diffItemValueComparer, keyColumnNames);
        }

        private void DiffParamGroupedItems(Dictionary<object, List<DiffGroupItem>> oldParamDic, 
            Dictionary<object, List<DiffGroupItem>> newParamDic, IDataTableSnapshotSchema oldTable, 
            IDataTableSnapshotSchema newTable, ConsistencySampleModifiedInfo difference, 
            IEqualityComparer<object> valueComparer, IEqualityComparer<DiffGroupItem> diffItemValueComparer, 
            params string[] keyColumnNames)
        {
            // Example: old test T1 has parameter keys {A,B} and new has {B,C}. The union is A,B,C:
            // A is compared with an empty new list, C with an empty old list, and B with both
            // lists.
            HashSet<object> paramKeyList = new HashSet<object>();
            bool oldIsNull = oldParamDic == null;
            bool newIsNull = newParamDic == null;
            if (!oldIsNull)
            {
                foreach (var key in oldParamDic.Keys)
                {
                    paramKeyList.Add(key);
                }
            }
            if (!newIsNull)
            {
                foreach (var key in newParamDic.Keys)
                {
                    paramKeyList.Add(key);
                }
            }
            foreach (var paramKey in paramKeyList)
            {
                var containsOld = !oldIsNull && oldParamDic.ContainsKey(paramKey);
                var containsNew = !newIsNull && newParamDic.ContainsKey(paramKey);
                var oldItems = containsOld ? oldParamDic[paramKey] : new List<DiffGroupItem>();
                var newItems = containsNew ? newParamDic[paramKey] : new List<DiffGroupItem>();
                // The first item of a group serves as its key, preferring the old side. Lists from
                // GetTestDic always hold at least one row, so the else branch covers keys that
                // exist only on the new side.
                if (oldItems.Count > 0)
                {
                    DiffGroupItem currentKey = oldItems[0];
                    DiffGroupedItems(difference, oldTable, newTable, currentKey, oldItems, newItems, valueComparer, diffItemValueComparer);
                }
                else if (newItems.Count > 0)
                {
                    DiffGroupItem currentKey = newItems[0];
                    DiffGroupedItems(difference, oldTable, newTable, currentKey, oldItems, newItems, valueComparer, diffItemValueComparer);
                }
            }
        }

        /// <summary>
        /// Needs at least two key columns: it groups by keyColumnNames[0] and then by
        /// keyColumnNames[1]. Rows that share both values go into one list in source order, and
        /// each item is stamped with isNew.
        /// </summary>
        private Dictionary<object, Dictionary<object, List<DiffGroupItem>>> GetTestDic(List<DataRowSnapshot> rows, bool isNew, params string[] keyColumnNames)
        {
            Dictionary<object, Dictionary<object, List<DiffGroupItem>>> dic = new Dictionary<object, Dictionary<object, List<DiffGroupItem>>>();
            foreach (var row in rows)
            {
                // Keys are the boxed column values and are compared with the dictionary's default
                // equality, so equal strings or equal numbers of the same type fall into the same
                // group.
                var pKey = row[keyColumnNames[0]];
                var subKey = row[keyColumnNames[1]];
                if (dic.ContainsKey(pKey))
                {
                    if (dic[pKey].ContainsKey(subKey))
                    {
                        dic[pKey][subKey].Add(new DiffGroupItem(isNew, keyColumnNames, row));
                    }
                    else
                    {
                        var subItems = new List<DiffGroupItem>();
                        subItems.Add(new DiffGroupItem(isNew, keyColumnNames, row));
                        dic[pKey].Add(subKey, subItems);
                    }
                }
                else
                {
                    var subDic = new Dictionary<object, List<DiffGroupItem>>();
                    var subItems = new List<DiffGroupItem>();
                    subItems.Add(new DiffGroupItem(isNew, keyColumnNames, row));
                    subDic.Add(subKey, subItems);
                    dic.Add(pKey, subDic);
                }
            }
            return dic;
        }
    }
}
