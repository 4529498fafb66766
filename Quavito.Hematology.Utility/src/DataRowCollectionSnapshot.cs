/*
 * Holds the rows of a table snapshot as a list of DataRowSnapshot objects that all share one
 * column snapshot. Instances come from the internal ToSnapshot factories. One gives an empty row
 * list; the other walks a DataTable and converts each DataRow in order. The rows can then be read
 * by index, enumerated, or reached directly through RowsInternal.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

namespace Quavito.Hematology.Utility
{
    public class DataRowCollectionSnapshot : IEnumerable<DataRowSnapshot>
    {
        /// <summary>
        /// Kept by reference and handed to every row that ToSnapshot builds, so all rows of one
        /// collection describe the same columns.
        /// </summary>
        private DataColumnCollectionSnapshot columns;
        private List<DataRowSnapshot> rows;

        internal DataRowCollectionSnapshot()
        {
        }

        internal DataColumnCollectionSnapshot Columns
        {
            get { return columns; }
        }

        /// <summary>
        /// Returns the live list, so adding or removing through it changes this snapshot itself.
        /// </summary>
        public List<DataRowSnapshot> RowsInternal
        {
            get { return rows; }
        }

        public int RowCount
        {
            // rows is null only for an instance made with the bare constructor; the count is then
            // 0 instead of an exception.
            get { return (rows == null) ? 0 : rows.Count; }
        }

        public DataRowSnapshot this[int index]
        {
            get
            {
                // Unlike RowCount, indexing an instance without a row list throws; an out-of-range
                // index throws from List itself.
                if (rows == null)
                {
                    throw new InvalidOperationException("Rows cann't be null, could be misusing.");
                }
                return rows[index];
            }
        }

        internal static DataRowCollectionSnapshot ToSnapshot(DataColumnCollectionSnapshot columns)
        {
            if (columns == null)
            {
                throw new ArgumentNullException("columns");
            }
            DataRowCollectionSnapshot res = new DataRowCollectionSnapshot()
            {
                columns = columns,
                rows = new List<DataRowSnapshot>()
            };
            return res;
        }

        internal static DataRowCollectionSnapshot ToSnapshot(DataColumnCollectionSnapshot columns, DataTable table)
        {
            if (columns == null)
            {
                throw new ArgumentNullException("columns");
            }
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            DataRowCollectionSnapshot result = new DataRowCollectionSnapshot();
            result.columns = columns;
            DataRowCollection rows = table.Rows;
            int rowCount = rows.Count;
            // Capacity is preset to the row count, so a table with 500 rows fills the list without
            // any regrowth; row order matches the DataTable's order.
            result.rows = new List<DataRowSnapshot>(rowCount);
            for (int i = 0; i < rowCount; i++)
            {
                result.rows.Add(DataRowSnapshot.ToSnapshot(columns, rows[i]));
            }
            return result;
        }

        #region IEnumerable<DataRowSnapshot> 成员

        IEnumerator IEnumerable.GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        IEnumerator<DataRowSnapshot> IEnumerable<DataRowSnapshot>.GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        #endregion

    }
}
