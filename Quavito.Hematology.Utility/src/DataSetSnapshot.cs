/*
 * Keeps a list of DataTableSnapshot objects, each with a unique, non-empty name, standing for a
 * DataSet. Snapshots are built in three ways: from every table of a DataSet, from a schema
 * snapshot filled with the matching tables of a DataSet, or as an empty copy of a schema. All
 * three go through Add, which enforces the naming rules and keeps insertion order.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Quavito.Hematology.Utility
{
    public class DataSetSnapshot
    {
        /// <summary>
        /// Internal access to the live list; adding through it bypasses the null, name and
        /// duplicate checks in Add.
        /// </summary>
        internal List<DataTableSnapshot> Tables
        {
            get { return tables; }
        }

        public DataTableSnapshot this[string tableName]
        {
            get
            {
                foreach (DataTableSnapshot table in tables)
                {
                    // Plain string equality, so the match is ordinal and case-sensitive; the scan
                    // is linear and yields null when nothing matches, which Add relies on for its
                    // duplicate test.
                    if (tableName == table.TableName)
                    {
                        return table;
                    }
                }
                return null;
            }
        }

        public static DataSetSnapshot ToSnapshot(DataSet dataSet)
        {
            if (dataSet == null)
            {
                throw new ArgumentNullException("dataSet");
            }

            DataSetSnapshot snapshot = new DataSetSnapshot();
            DataTableCollection Tables = dataSet.Tables;
            // Tables are taken in the DataSet's collection order; two tables with the same
            // TableName, which a DataSet allows under different namespaces, make Add throw.
            foreach (DataTable table in Tables)
            {
                snapshot.Add(DataTableSnapshot.ToSnapshot(table));
            }
            return snapshot;
        }

        public static DataSetSnapshot ToSnapshot(DataSetSnapshot schema, DataSet dataSet)
        {
            if (schema == null)
            {
                throw new ArgumentNullException("schema");
            }
            if (dataSet == null)
            {
                throw new ArgumentNullException("dataSet");
            }
            DataTableCollection tables = dataSet.Tables;
            DataSetSnapshot result = new DataSetSnapshot();
            string tableName;
            // Order and membership come from the schema, not the DataSet: extra tables in the
            // DataSet are ignored, and the DataTableCollection indexer gives null for a schema
            // name the DataSet lacks, which is passed on unchanged.
            foreach (DataTableSnapshot tableSchema in schema.tables)
            {
                tableName = tableSchema.TableName;
                DataTable table = tables[tableName];
                result.Add(DataTableSnapshot.ToSnapshot(tableSchema, table));
            }

            return result;
        }

        public static DataSetSnapshot ToEmptySnapshot(DataSetSnapshot schema)
        {
            if (schema == null)
            {
                throw new ArgumentNullException("schema");
            }
            DataSetSnapshot result = new DataSetSnapshot();
            foreach (DataTableSnapshot table in schema.tables)
            {
                result.Add(DataTableSnapshot.ToEmptySnapshot(table));
            }
            return result;
        }

        public void Add(DataTableSnapshot table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            string tableName = table.TableName;
            if (String.IsNullOrEmpty(tableName))
            {
                throw new ArgumentException("Table must got a name.");
            }
            // Reuses the indexer, so each Add scans all tables already held.
            DataTableSnapshot otherTable = this[tableName];
            if (otherTable != null)
            {
                throw new InvalidOperationException("Duplicate table name.");
            }

            tables.Add(table);
        }

        private List<DataTableSnapshot> tables = new List<DataTableSnapshot>();
    }

}
