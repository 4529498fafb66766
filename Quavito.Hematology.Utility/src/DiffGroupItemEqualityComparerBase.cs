using System;
using System.Collections.Generic;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Template for <see cref="DiffGroupItem"/> compare.
    /// </summary>
    public class DiffGroupItemEqualityComparerBase : IEqualityComparer<DiffGroupItem>
    {
        /// <summary>
        /// Data table snapshot value compare object.
        /// </summary>
        protected IEqualityComparer<object> valueComparer;

        /// <summary>
        /// Hash column.
        /// </summary>
        protected string hashColumnName = string.Empty;

        /// <summary>
        /// Initializes a new instance of the DiffGroupItemEqualityComparerBase class.
        /// </summary>
        /// <param name="srcValueComparer">
        /// The value compare operator.
        /// </param>
        /// <param name="srcHashColumnName">
        /// Unique column name.
        /// </param>
        public DiffGroupItemEqualityComparerBase(IEqualityComparer<object> srcValueComparer, string srcHashColumnName)
        {
            this.valueComparer = srcValueComparer;
            this.hashColumnName = srcHashColumnName;
        }

        /// <summary>
        /// Compare two objects.
        /// </summary>
        /// <param name="obj1">First object.</param>
        /// <param name="obj2">Second object.</param>
        /// <returns>
        /// Return true when two objects are equal, false otherwise.
        /// </returns>
        public virtual bool Equals(DiffGroupItem obj1, DiffGroupItem obj2)
        {
            // The base class cannot compare items; only subclasses that override Equals are
            // usable.
            throw new System.InvalidOperationException("Must implement by child class.");
        }

        /// <summary>
        /// Get hash value.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <returns>
        /// Hash value.
        /// </returns>
        public int GetHashCode(DiffGroupItem obj)
        {
            // The hash comes from the column name, not from the row's value. Every item hashed by
            // one comparer therefore gets the same code, and hash-based containers fall back to
            // Equals for each item.
            return this.hashColumnName.GetHashCode();
        }

        /// <summary>
        /// Boolen compare operator base on columns.
        /// </summary>
        /// <param name="columnNames">
        /// Columns.
        /// </param>
        /// <param name="row1">
        /// The first row.
        /// </param>
        /// <param name="row2">
        /// The second row.
        /// </param>
        /// <returns>
        /// Return true when two objects are equal, false otherwise.
        /// </returns>
        protected bool Equals(IEnumerable<string> columnNames, DataRowSnapshot row1, DataRowSnapshot row2)
        {
            // Values are compared with valueComparer column by column, and the method stops at the
            // first mismatch. An empty column list counts as equal.
            foreach (string columnName in columnNames)
            {
                object value1 = row1[columnName];
                object value2 = row2[columnName];
                if (!this.valueComparer.Equals(value1, value2))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
