using System;
using System.Collections.Generic;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Compare items base on diff group item key.
    /// </summary>
    public class DiffGroupItemKeyEqualityComparer : DiffGroupItemEqualityComparerBase
    {
        /// <summary>
        /// Initializes a new instance of the DiffGroupItemKeyEqualityComparer class.
        /// </summary>
        /// <param name="srcValueComparer">
        /// Value compare operator.
        /// </param>
        /// <param name="srcHashColumnName">
        /// Unique column name.
        /// </param>
        public DiffGroupItemKeyEqualityComparer(IEqualityComparer<object> srcValueComparer, string srcHashColumnName)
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
            // Only obj1's KeyColumns are used, so both items are expected to carry the same key
            // columns. Rows with equal key values match whatever their other columns hold.
            DataRowSnapshot row1 = obj1.Row;
            DataRowSnapshot row2 = obj2.Row;
            return this.Equals(obj1.KeyColumns, row1, row2);
        }
    }
}
