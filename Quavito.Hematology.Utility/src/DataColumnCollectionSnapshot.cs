namespace Quavito.Hematology.Utility
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// Data columns snapshot for DataTable's DataColumnCollection instance.
    /// Can be use to avoid multi-time invokation on columns[] accessor property.
    /// for attempt to avoid *O(n)* complexity for every time invoke on indexer
    /// </summary>
    public class DataColumnCollectionSnapshot : IEnumerable<DataColumnSnapshot>
    {
        /// <summary>
        /// Instances come from ToSnapshot. A snapshot is a copy and does not follow later changes
        /// to the table's columns.
        /// </summary>
        internal DataColumnCollectionSnapshot()
        {
        }

        /// <summary>
        /// Create from real collection instance DataColumnCollection
        /// </summary>
        /// <param name="columns"></param>
        /// <returns></returns>
        internal static DataColumnCollectionSnapshot ToSnapshot(DataColumnCollection columns)
        {
            if(null == columns)
            {
                throw new ArgumentNullException("columns");
            }

            DataColumnCollectionSnapshot snapshot = new DataColumnCollectionSnapshot();
            // Columns are taken in collection order, and each snapshot records its position i.
            int count = columns.Count;
            for (int i = 0; i < count; i++)
            {
                DataColumn rawColumn = columns[i];
                DataColumnSnapshot snapshotColumn = DataColumnSnapshot.ToSnapshot(rawColumn, i);
                snapshot.columns.Add(snapshotColumn);

                // The indexer assignment lets a later column with the same name replace an earlier
                // one instead of throwing.
                snapshot.columnsNameMap[snapshotColumn.ColumnName] = snapshotColumn;
            }
            return snapshot;
        }

        //<name, DataColumnSnapshot> Map  : For Operator[name]
        private Dictionary<string, DataColumnSnapshot> columnsNameMap = new Dictionary<string, DataColumnSnapshot>();

        private List<DataColumnSnapshot> columns = new List<DataColumnSnapshot>();

        #region Indexer

        /// <summary>
        /// Search column by its name
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public DataColumnSnapshot this[string columnName]
        {
            get
            {
                // An empty name throws as well as null.
                if (string.IsNullOrEmpty(columnName))
                {
                    throw new ArgumentNullException("columnName");
                }

                // The match is exact and case-sensitive under the default string comparer. An
                // unknown name gives null rather than an exception.
                if (!columnsNameMap.ContainsKey(columnName))
                {
                    return null;
                }

                return columnsNameMap[columnName];
            }
        }

        /// <summary>
        /// Access by column index 
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public DataColumnSnapshot this[int index]
        {
            get
            {
                // An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from the
                // list.
                return columns[index];
            }
        }

        #endregion

        /// <summary>
        /// columns count
        /// </summary>
        public int Count
        {
            get
            {
                return columns.Count;
            }
        }

        #region IEnumerable<DataColumnSnapshot> Members

        /// <summary>
        /// Enumeration follows column order.
        /// </summary>
        IEnumerator<DataColumnSnapshot> IEnumerable<DataColumnSnapshot>.GetEnumerator()
        {
            return (IEnumerator<DataColumnSnapshot>)columns.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator)columns.GetEnumerator();
        }

        #endregion
    }
}
