using System;
using System.Data;
using System.Globalization;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Snapshot of a DataTable's name, columns and rows. Instances come only from the static
    /// factories, because the constructor is private.
    /// </summary>
    public class DataTableSnapshot : IDataTableSnapshotSchema
    {
        /// <summary>
        /// The columns.
        /// </summary>
        private DataColumnCollectionSnapshot columns;
        /// <summary>
        /// The rows.
        /// </summary>
        private DataRowCollectionSnapshot rows;
        /// <summary>
        /// The table name.
        /// </summary>
        private string tableName = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataTableSnapshot"/> class.
        /// </summary>
        private DataTableSnapshot()
        {
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>The name of the table.</value>
        public string TableName
        {
            get { return tableName; }
        }

        /// <summary>
        /// Gets the columns.
        /// </summary>
        /// <value>The columns.</value>
        public DataColumnCollectionSnapshot Columns
        {
            get { return columns; }
        }

        /// <summary>
        /// Gets the rows.
        /// </summary>
        /// <value>The rows.</value>
        public DataRowCollectionSnapshot Rows
        {
            get { return rows; }
        }

        /// <summary>
        /// Snapshot
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="columns">The columns.</param>
        /// <param name="table">The table.</param>
        /// <returns></returns>
        private static DataTableSnapshot ToSnapshot(string tableName, DataColumnCollectionSnapshot columns, DataTable table)
        {
            // The object initializer can set the private fields because it runs inside the class.
            // Rows are read from table using the columns passed in, not the table's own.
            return new DataTableSnapshot
            {
                tableName = tableName,
                columns = columns,
                rows = DataRowCollectionSnapshot.ToSnapshot(columns, table)
            };
        }

        /// <summary>
        /// Snapshots the specified schema.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <returns></returns>
        public static DataTableSnapshot ToEmptySnapshot(DataTableSnapshot schema)
        {
            if (schema == null)
            {
                throw new ArgumentNullException("schema");
            }
            // Shares the schema's column snapshot object rather than copying it. Only the row
            // collection is new.
            return new DataTableSnapshot()
            {
                tableName = schema.TableName,
                columns = schema.columns,
                rows = DataRowCollectionSnapshot.ToSnapshot(schema.columns)
            };
        }

        /// <summary>
        /// Snapshot
        /// </summary>
        /// <param name="table">The table.</param>
        /// <returns></returns>
        public static DataTableSnapshot ToSnapshot(DataTable table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            // Columns are captured first and passed down, so the rows are read against the same
            // column snapshot.
            DataColumnCollectionSnapshot columns = DataColumnCollectionSnapshot.ToSnapshot(table.Columns);
            return ToSnapshot(table.TableName, columns, table);
        }

        /// <summary>
        /// Snapshot
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <param name="table">The table.</param>
        /// <returns></returns>
        public static DataTableSnapshot ToSnapshot(DataTableSnapshot schema, DataTable table)
        {
            if (schema == null)
            {
                throw new ArgumentNullException("schema");
            }
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            // Takes the name from the schema, not from table.TableName, and reuses the schema's
            // column snapshot.
            return ToSnapshot(schema.tableName, schema.columns, table);
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "DataTableSnapshot(tableName={0})", tableName);
        }
    }
}
