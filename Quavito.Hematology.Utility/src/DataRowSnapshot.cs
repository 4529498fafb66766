/*
 * Copies the values of a DataRow into a list ordered like a column snapshot, turning DBNull and
 * SQL null values into plain null. The values can then be read by ordinal or by column name
 * through the indexers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;

namespace Quavito.Hematology.Utility
{
    public class DataRowSnapshot
    {
        #region columns
        private DataColumnCollectionSnapshot columns;
        internal DataColumnCollectionSnapshot Columns
        {
            get
            {
                return this.columns;
            }
        }
        #endregion

        #region rowValues
        private List<object> rowValues;
        #endregion

        /// <summary>
        /// Internal and empty: only ToSnapshot fills the columns and rowValues fields. An instance
        /// left unfilled makes both indexers throw InvalidOperationException.
        /// </summary>
        internal DataRowSnapshot()
        {
        }

        #region Public Mothed

        public object this[int index]
        {
            get
            {
                if (rowValues == null)
                {
                    throw new InvalidOperationException("Row values cann't be null, could be misusing.");
                }

                return this.rowValues[index];
            }
        }

        /// <summary>
        /// Looks the column up in the snapshot and reads the value at its Ordinal. An unknown name,
        /// or missing columns, gives ArgumentException.
        /// </summary>
        public object this[string columnName]
        {
            get
            {
                if (rowValues == null)
                {
                    throw new InvalidOperationException("Row values cann't be null, could be misusing.");
                }

                DataColumnSnapshot column = (columns == null) ? null : columns[columnName];
                if (column == null)
                {
                    throw new ArgumentException("Find column fail, could be error inpout.");
                }

                int index = column.Ordinal;
                return this.rowValues[index];
            }
        }

        /// <summary>
        /// Value i is read from the row by the name of column i, so the row must contain every
        /// snapshot column. The name indexer later reads position Ordinal, which relies on each
        /// column's Ordinal equalling its position i.
        /// </summary>
        internal static DataRowSnapshot ToSnapshot(DataColumnCollectionSnapshot columns, DataRow row)
        {
            if (columns == null)
            {
                throw new ArgumentNullException("columns");
            }

            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            DataRowSnapshot snapshot = new DataRowSnapshot();
            snapshot.columns = columns;

            int count = columns.Count;
            snapshot.rowValues = new List<object>(count);
            for (int i = 0; i < count; i++)
            {
                DataColumnSnapshot column = columns[i];
                object originValue = row[column.ColumnName];
                bool isNull = IsOriginValueNull(originValue);
                object actualValue = isNull ? null : originValue;
                snapshot.rowValues.Add(actualValue);
            }

            return snapshot;
        }
        #endregion

        #region privete Method

        /// <summary>
        /// True for DBNull.Value and for INullable values whose IsNull is set, such as
        /// SqlInt32.Null. A plain null reference gives false but is stored as null anyway.
        /// </summary>
        private static bool IsOriginValueNull(object originValue)
        {
            if (originValue == DBNull.Value)
            {
                return true;
            }

            INullable nullableValue = originValue as INullable;
            if ((nullableValue != null) && nullableValue.IsNull)
            {
                return true;
            }

            return false;
        }


        #endregion
    }
}
