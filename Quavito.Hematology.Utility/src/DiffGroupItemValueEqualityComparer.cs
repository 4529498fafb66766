using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Compare items base on diff group item value.
    /// </summary>
    public class DiffGroupItemValueEqualityComparer : DiffGroupItemEqualityComparerBase
    {
        /// <summary>
        /// Initializes a new instance of the DiffGroupItemValueEqualityComparer class.
        /// </summary>
        /// <param name="srcValueComparer">
        /// Value compare operator.
        /// </param>
        /// <param name="srcHashColumnName">
        /// Unique column name.
        /// </param>
        public DiffGroupItemValueEqualityComparer(IEqualityComparer<object> srcValueComparer, string srcHashColumnName)
            : base(srcValueComparer, srcHashColumnName)
        {
        }

        /// <summary>
        /// Boolen compare operator.
        /// </summary>
        /// <param name="obj1">
        /// DiffGroupItem object.
        /// </param>
        /// <param name="obj2">
        /// DiffGroupItem object.
        /// </param>
        /// <returns>
        /// Return true when two objects are equal, false otherwise.
        /// </returns>
        public override bool Equals(DiffGroupItem obj1, DiffGroupItem obj2)
        {
            DataRowSnapshot row1 = obj1.Row;
            DataRowSnapshot row2 = obj2.Row;
            // The column list comes from row1 only. Columns that exist only in row2 are ignored,
            // so the result can depend on argument order when the schemas differ.
            IEnumerable<string> columnNames = row1.Columns.Select(c => c.ColumnName);
            return this.Equals(columnNames, row1, row2);
        }
    }
}
