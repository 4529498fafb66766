/*
 * Read-only wrapper around a DataTable of log rows that treats a null table as an empty result.
 * The indexers return null instead of throwing for rows past the end or unknown columns. The two
 * filter methods build new containers from matching rows; they return this same instance when no
 * filter applies and a null-table container when nothing matches.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;

namespace Quavito.Hematology.UserLogService
{
    public class LogContainer
    {
        DataTable dt;
        public LogContainer(DataTable dt)
        {
            this.dt = dt;
        }
        public int Count
        {
            get
            {
                if (dt == null)
                {
                    return 0;
                }
                else
                {
                    return dt.Rows.Count;
                }
            }
        }
        public DataRow this[int index]
        {
            get
            {
                if (dt != null && dt.Rows.Count > index)
                {
                    return dt.Rows[index];
                }
                return null;
            }
        }
        public object this[int index, string columnName]
        {
            get
            {
                if (dt != null && dt.Rows.Count > index && dt.Columns.Contains(columnName))
                {
                    return dt.Rows[index][columnName];
                }
                return null;
            }
        }

        public LogContainer FilterContainerByType(string columnName, LogType type)
        {
            LogContainer newcontainer = null;
            // LogType.None means no filter, so the original container is returned rather than a
            // copy.
            if (type == LogType.None ||dt==null ||Count==0)
            {
                newcontainer = this;
            }
            else
            {
                // The enum is compared by its underlying number, e.g. FaultLog as 3; Field<Int32>
                // throws if a row holds DBNull in this column.
                var query =from r in dt.AsEnumerable()
                       where r.Field<Int32>(columnName)==(int)type
                       select r;
                // CopyToDataTable throws on an empty sequence, so an empty result becomes a
                // null-table container instead.
                if (query.Count()>0)
                {
                    var table = query.CopyToDataTable();
                    newcontainer = new LogContainer(table);
                }
                else
                {
                    newcontainer = new LogContainer(null);
                }
            }
            return newcontainer;
        }
        public LogContainer FilterContainerBySource(string columnName, string source, bool isEqual)
        {
            LogContainer newcontainer = null;
            // A null or empty source disables filtering and returns this container.
            if (string.IsNullOrEmpty(source) || dt==null ||Count==0)
            {
                newcontainer = this;
            }
            else
            {
                IEnumerable<DataRow> query;
                // isEqual chooses between keeping rows whose source equals the argument and
                // keeping all others; a DBNull source reads as null, so that row lands in the
                // not-equal set.
                if (isEqual)
                {
                    query = from r in dt.AsEnumerable()
                       where r.Field<String>(columnName) == source
                       select r;
                }
                else
                {
                    query = from r in dt.AsEnumerable()
                        where r.Field<String>(columnName) != source
                        select r;
                }
                if (query.Count() > 0)
                {
                    var table = query.CopyToDataTable();
                    newcontainer = new LogContainer(table);
                }
                else
                {
                    newcontainer = new LogContainer(null);
                }
            }
            return newcontainer;
        }
    }
}
