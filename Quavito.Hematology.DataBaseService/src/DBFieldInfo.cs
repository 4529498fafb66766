/*
 * Describes one column by table, column name and DbType, and renders it as unquoted "Table.Column"
 * text, optionally prefixed with DISTINCT for select lists.
 */
using System.Data;

namespace Quavito.Hematology.DataBaseService
{
    public class DBFieldInfo
    {
        public string Table { get; set; }
        public string Column { get; set; }
        public DbType DataType { get; set; }

        public string FullField
        {
            get { return Table + "." + Column; }
        }

        public string DistinctFullField
        {
            get { return " DISTINCT " + Table + "." + Column; }
        }
    }
}
