/*
 * Overrides the two hooks of DataTableSnapshotDifferBase so that each update and each substitution
 * it is given becomes a new item in difference.Items. The old and new table schemas are not used.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// 一般表差异比较器
    /// </summary>
    public class SimpleDataTableSnapshotDiffer : DataTableSnapshotDifferBase<SimpleDataTableSnapshotDifferences>
    {
        protected override void AddUpdateDifference(SimpleDataTableSnapshotDifferences difference, IDataTableSnapshotSchema oldTable, IDataTableSnapshotSchema newTable, DiffGroupItem key, Dictionary<string, object> updateDifference)
        {
            // The item receives the key and the changed values as passed, and items accumulate in
            // call order.
            difference.Items.Add(new SimpleDataTableSnapshotUpdateDifferenceItem(key, updateDifference));
        }

        protected override void AddSubstitutionDifference(SimpleDataTableSnapshotDifferences difference, IDataTableSnapshotSchema oldTable, IDataTableSnapshotSchema newTable, DiffGroupItem key, List<DiffGroupItem> oldItems, List<DiffGroupItem> newItems)
        {
            difference.Items.Add(new SimpleDataTableSnapshotSubstitutionDifferenceItem(key, oldItems, newItems));
        }
    }
}
