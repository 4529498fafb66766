using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Quavito.Hematology.DataBaseService
{
    /// <summary>
    /// Sqlite helper
    /// </summary>
    public class SqliteHelper
    {
        /// <summary>
        /// Initializes a new instance of the SqliteHelper 
        /// </summary>
        private SqliteHelper()
        {
        }

        #region attribute and interface

        /// <summary>
        /// Gets instance
        /// </summary>
        public static SqliteHelper Instance
        {
            get
            {
                // Created once by the static field initializer; the class keeps no other state and
                // each method works only on locals, so the one instance serves all callers.
                return instance;
            }
        }

        #endregion

        #region create & delete db
        /// <summary>
        /// 查询Table名称
        /// </summary>
        /// <param name="connection">数据库链接</param>
        /// <exception cref="DataException"> Exception to Query information</exception>
        /// <returns>表名称列表</returns>
        public List<string> QueryTableNames(string connection)
        {
            DBOperation cmdOp = new DBOperation(connection);
            // Only rows whose type is table are listed, so other kinds of schema objects stored in
            // sqlite_master, such as indexes, are left out.
            string strSql = "SELECT [name] FROM [sqlite_master] WHERE [type] == \"table\"";
            DataTable dt = cmdOp.Query(strSql, null, new DbParameter[0]);
            if (dt == null)
            {
                // Null means the query produced no table; a database without tables gives an empty
                // list instead.
                return null;
            }
            List<string> results = new List<string>();
            DataRowCollection rows = dt.Rows;
            foreach (DataRow row in rows)
            {
                results.Add(row["name"].ToString());
            }
            return results;
        }

        /// <summary>
        /// 查询Table的信息
        /// </summary>
        /// <param name="connection">数据库链接</param>
        /// <param name="tableName">表名称</param>
        /// <exception cref="DataException"> Exception to Query information</exception>
        /// <returns>表信息</returns>
        public SqliteTableInfo QueryTableInfo(string connection, string tableName)
        {
            DBOperation cmdOp = new DBOperation(connection);
            // The table name is placed into the statement text, quoted by QuoteIdentifier, rather
            // than passed as a parameter.
            string strSql = string.Format(CultureInfo.CurrentCulture, "PRAGMA table_info({0})", QuoteIdentifier(tableName));
            DataTable dt = cmdOp.Query(strSql, null, new DbParameter[0]);
            if (dt == null)
            {
                return null;
            }
            List<SqliteColumnInfo> columnsInfo = new List<SqliteColumnInfo>();
            DataRowCollection rows = dt.Rows;
            // cid, notnull and pk are converted to int. A column with no default has a NULL
            // dflt_value, which ToString turns into an empty string, so DefaultValue never holds
            // null here.
            foreach (DataRow row in rows)
            {
                //PRAGMA table_info ( table-name );
                //cid:column id
                //name:列名称
                //type:类型
                //notnull:是否为空
                //dflt_value: 默认值
                //pk:是否是主键
                SqliteColumnInfo infoColumn = new SqliteColumnInfo
                {
                    Index = Convert.ToInt32(row["cid"]),
                    Name = row["name"].ToString(),
                    Type = row["type"].ToString(),
                    NotNull = Convert.ToInt32(row["notnull"]),
                    DefaultValue = row["dflt_value"].ToString(),
                    Pk = Convert.ToInt32(row["pk"])
                };

                columnsInfo.Add(infoColumn);
            }

            return new SqliteTableInfo
            {
                Columns = columnsInfo
            };
        }

        /// <summary>
        /// 查询Table的Index信息
        /// </summary>
        /// <param name="connection">数据库链接</param>
        /// <param name="tableName">表名称</param>
        /// <exception cref="DataException"> Exception to Query information</exception>
        /// <returns>表信息</returns>
        public List<SqliteIndexEntry> QueryIndice(string connection, string tableName)
        {
            DBOperation cmdOp = new DBOperation(connection);
            string strSql = string.Format(CultureInfo.CurrentCulture, "PRAGMA index_list({0})", QuoteIdentifier(tableName));
            DataTable dt = cmdOp.Query(strSql, null, new DbParameter[0]);
            if (dt == null)
            {
                return null;
            }
            List<SqliteIndexEntry> results = new List<SqliteIndexEntry>();
            DataRowCollection rows = dt.Rows;
            foreach (DataRow row in rows)
            {
                //PRAGMA index_list ( table-name );
                //name: indexName
                //unique:true:1, false:0
                SqliteIndexEntry indexEntry = new SqliteIndexEntry
                {
                    Name = row["name"].ToString(),
                    Unique = Convert.ToInt32(row["unique"])
                };
                results.Add(indexEntry);
            }

            return results;
        }

        /// <summary>
        /// Query Index info
        /// </summary>
        /// <param name="connection">DbConnection</param>
        /// <param name="indexName">索引名称</param>
        /// <exception cref="DataException"> Exception to operate db</exception>
        /// <returns>SqliteIndexInfo</returns>
        public SqliteIndexInfo QueryIndexInfo(string connection, string indexName)
        {
            DBOperation cmdOp = new DBOperation(connection);
            string strSql = string.Format(CultureInfo.CurrentCulture, "PRAGMA index_info({0})", QuoteIdentifier(indexName));
            DataTable dt = cmdOp.Query(strSql, null, new DbParameter[0]);
            if (dt == null)
            {
                return null;
            }
            SqliteIndexInfo indexInfo = new SqliteIndexInfo();
            DataRowCollection rows = dt.Rows;
            // Rows are added in the order returned. seqno gives each column's position within the
            // index key, and cid is the column's index in the table, the same number as
            // SqliteColumnInfo.Index.
            foreach (DataRow row in rows)
            {
                //PRAGMA index_info ( index-name );
                //seqno
                //cid
                //name
                SqliteIndexColumnInfo info = new SqliteIndexColumnInfo
                {
                    SequenceNo = Convert.ToInt32(row["seqno"]),
                    ColumnIndex = Convert.ToInt32(row["cid"]),
                    Name = row["name"].ToString()
                };
                indexInfo.Columns.Add(info);
            }

            return indexInfo;
        }

        /// <summary>
        /// 将名称作为标识符加上引号
        /// </summary>
        /// <param name="name">表或索引名称</param>
        /// <returns>加引号的标识符</returns>
        private static string QuoteIdentifier(string name)
        {
            // Wraps the name in double quotes and doubles any embedded quote, so my"tab becomes
            // "my""tab" and stays one identifier; null becomes an empty quoted name.
            return "\"" + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        #endregion

        #region only attribute
        /// <summary>
        /// Initialized with the type, before Instance is first read.
        /// </summary>
        private static SqliteHelper instance = new SqliteHelper();
        #endregion

    }
}
