/*
 * Base for repositories: keeps the connection string and data path and lazily builds one snapshot
 * schema per instance from the CreateSchema override. Static helpers join and split string lists,
 * merge DbParameter dictionaries, and move values between objects and DataRows through
 * OrmMapService. Instance helpers build row-less schema tables, add rows to a snapshot DataSet and
 * run a read-only query inside its own DBOptService operation. Slow operations are measured
 * against one shared millisecond threshold.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.OrmMaping;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Repositories
{
    /// <summary>
    /// 数据库操作通用类.<br/>
    /// <br/>
    /// 抽象工厂,实现了创建sqlserver/sqlite访问对象,以及一些常用的方法.<br/>
    /// </summary>
    public class BaseRepository
    {
        /// <summary>
        /// 定义一个长时间操作的阙值，主要用于Trace记录.
        /// </summary>
        protected const int LongOptTimeThreshold = 2000;

        /// <summary>
        /// Repostitory snapshot Schema.
        /// </summary>
        RepositorySnapshotShema schema = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="conStr"></param>
        /// <param name="dataPath"></param>
        public BaseRepository(string conStr, string dataPath)
        {

            // Both values are stored unchecked; ConStr is the connection string passed to each
            // DBOptService.BeginOperating call in these repositories.
            this.ConStr = conStr; 
            this.DataPath = dataPath;
        }

        /// <summary>
        /// DBOperator.GetConnection,DBOperator.GetConnection conStr.
        /// </summary>
        protected string ConStr { get; set; }

        /// <summary>
        /// 缓冲公共表访问类,DbProPoolService,
        /// </summary>
        protected IRepsCache BufferPool { get; set; }

        /// <summary>
        /// 数据库路径、DBOperator.GetConnection 参数dataPath.
        /// </summary>
        protected string DataPath
        {
            get;
            set;
        }

        #region Protected Region

        /// <summary>
        /// 合并字符串.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected static string MergeString(IList<string> data)
        {
		    // Joins the items with a separator between them and none at the end; a null or empty
		    // list gives an empty string. Example: ["a","b"] gives "a", the separator, then "b",
		    // and a single item comes back unchanged.
		    StringBuilder sb = new StringBuilder();
        
		    if (data != null)
		    {
			    // The separator is four (char)0x1 characters and must stay identical to the one in
			    // SplitString.
			    char[] spltChars = new char[] {(char)0x1, (char)0x1, (char)0x1, (char)0x1 };
			    string splChar = new string(spltChars);

			    for (int i = 0; i < data.Count; i++)
			    {
				    sb.Append(data[i]);

				    if (i != data.Count - 1)
				    {
					    sb.Append(splChar);
				    }
			    }
		    }

		    return sb.ToString();
	    }
	
        /// <summary>
        /// 字符串分解.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected static List<string> SplitString(string data)
        {
		    List<string> rets = new List<string>();
				
		    // Must equal MergeString's separator for the two to round-trip; data must not be null.
		    char[] spltChars = new char[] {(char)0x1, (char)0x1, (char)0x1, (char)0x1 };
		    string splChar = new string(spltChars);

		    // StringSplitOptions.None keeps empty pieces, so empty items survive a round trip, but
		    // an empty string splits into one empty item rather than an empty list.
		    rets.AddRange(data.Split(new string[] { splChar }, StringSplitOptions.None));

		    return rets;
	    }

        /// <summary>
        /// 分解DataTable中的数据行.
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        protected static List<DataRow> GetRows(DataTable table)
        {
            List<DataRow> rows = new List<DataRow>();

            // Copies the rows into a generic list for indexed or LINQ access; the rows are still
            // the table's own DataRow objects.
            foreach (DataRow row in table.Rows)
            {
                rows.Add(row);
            }

            return rows;
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// 合并参数列表
        /// </summary>
        /// <param name="dicRet">返回的参数列表</param>
        /// <param name="dic">新加入的.</param>
        /// <remarks>不考虑key相同或干要添加的参数为空的情况，此时会抛异常.</remarks>
        /// <returns></returns>
        protected static Dictionary<string, DbParameter> UniteDic(Dictionary<string, DbParameter> dicRet, Dictionary<string, DbParameter> dic)
        {
            if (dicRet == null)
            {
                throw new ArgumentNullException("dicRet");
            }

            if (dic == null)
            {
                throw new ArgumentNullException("dic");
            }

            foreach (KeyValuePair<string, DbParameter> kvp in dic)
            {
                // Dictionary.Add throws ArgumentException on a key already present, so parameters
                // from different sources must not share a name; dicRet is changed in place and
                // also returned.
                dicRet.Add(kvp.Key, kvp.Value);
            }

            return dicRet;
        }

        /// <summary>
        /// 得到要插入的参数信息.
        /// </summary>
        /// <param name="tableName">The table name.</param>
        /// <param name="objects">The objects.</param>
        /// <returns></returns>
        protected static Dictionary<string, DbParameter> GetUpdateParameters(string tableName, params object[] objects)
        {
            Dictionary<string, DbParameter> paramList = new Dictionary<string, DbParameter>();

            // Each object is mapped by its runtime type's full name plus tableName, and its
            // parameters are merged into one dictionary; two objects that map the same column name
            // make UniteDic throw.
            foreach (object obj in objects)
            {
                var type = obj.GetType();
                var mapInfo = OrmMapService.GetPropertyMapInfo(type.FullName, tableName);
                Dictionary<string, DbParameter> newParamList = OrmMapService.GetUpdateParams(type, mapInfo, obj);
                paramList = UniteDic(paramList, newParamList);
            }

            return paramList;
        }



        /// <summary>
        /// 转换查询得到的DataRow为需要的对象.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="row"></param>
        /// <param name="objects"></param>
        /// <returns></returns>
        protected static bool SetObjectValues(string tableName, DataRow row, params object[] objects)
        {
            Boolean succeedFlage = false;
            int setObjectValueFailCount = 0;
            try
            {
                // Every object is attempted even after one fails; the result is true only if all
                // succeed, which includes an empty objects array.
                foreach (object obj in objects)
                {
                    Type type = obj.GetType();

                    string className = type.FullName;
                    var propMap = OrmMapService.GetPropertyMapInfo(type.FullName, tableName);
                    bool isValueSeted = OrmMapService.SetObjectValues(type, className, obj, row);
                    setObjectValueFailCount += isValueSeted ? 0 : 1;
                }

                succeedFlage = setObjectValueFailCount <= 0;
                return succeedFlage;
            }
            finally
            {
                // The finally block traces whenever the result is not true, which also covers an
                // exception thrown inside the loop.
                GenericLogger<TraceLogger>.RecordInfoIf(!succeedFlage == true,
                    "BaseRepository.SetObjectValues:fail, tableName is {0}, objects is {1}, setObjectValueFailCount is {2}.", 
                    tableName, string.Join("+", objects), setObjectValueFailCount);
            }
        }
        

        #endregion

        #region Virtual Methods
        /// <summary>
        /// Gets the schema.
        /// </summary>
        /// <returns></returns>
        protected RepositorySnapshotShema PrepareSchema(DBOptHandle handle)
        {
            // The lock makes the first build happen once even if several threads call at the same
            // time; later calls return the cached schema and ignore handle.
            lock (this)
            {
                if (this.schema == null)
                {
                    // The schema comes from the CreateSchema override, whose base version returns
                    // null.
                    this.schema = RepositorySnapshotShema.CreateSnapshotSchema(CreateSchema(handle));
                }

                return this.schema;
            }
        }
        /// <summary>
        /// Creates the schema.
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        protected virtual DataSet CreateSchema(DBOptHandle handle)
        {
            return null;
        }

        /// <summary>
        /// Creates the schema.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <param name="tables">The tables.</param>
        /// <returns></returns>
        protected DataSet CreateSchema(DBOptHandle handle, Dictionary<string, IList<string>> tables)
        {
            DataSet snapshot = new DataSet();

            // Each key is a table name and each value lists its primary-key column names; an empty
            // list leaves that table without a primary key.
            foreach (var kv in tables)
            {
                string tableName = kv.Key;
                IList<string> pkCols = kv.Value;

                var sql = new QuerySentence("*", tableName);
                // No row satisfies this condition, so Find returns only the column layout, which
                // is all the schema needs.
                sql.Where = new StringBuilder("0 == 1");

                DataTable table = DBOptService.Find(handle, sql);

                // Naming the table after the key lets InsertRow and snapshot code find it through
                // snapshot.Tables[tableName].
                table.TableName = tableName;

                if (pkCols.Count > 0)
                {
                    // Each listed name must be a column of the fetched table.
                    table.PrimaryKey = pkCols.Select((pk) => { return table.Columns[pk]; }).ToArray();
                }

                snapshot.Tables.Add(table);
            }

            return snapshot;
        }

        /// <summary>
        /// 新增DbRow.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="properties"></param>
        /// <param name="snapshot"></param>
        protected void InsertRow(string tableName, Dictionary<string, DbParameter> properties, DataSet snapshot)
        {
            // tableName must name a table in the snapshot and each key in properties must be one
            // of its columns; the row takes each parameter's Value.
            DataTable table = snapshot.Tables[tableName];

            DataRow newRow = table.NewRow();
            foreach (var prop in properties)
            {
                string key = prop.Key;
                newRow[key] = prop.Value.Value;
            }

            table.Rows.Add(newRow);
        }
        #endregion

        /// <summary>
        /// 查询方法.
        /// </summary>
        /// <param name="stce"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        protected DataTable Query(QuerySentence stce, DbParameter[] parameters)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            DBOptHandle dbo = null;

            try
            {
                // Opens and finishes its own read-only operation, independent of any handle the
                // caller may hold.
                dbo = DBOptService.BeginOperating(DBOptType.OnlyRead, this.ConStr);
                DataTable dt = DBOptService.Find(dbo, stce, parameters);
                DBOptService.FinishOperated(dbo);

                return dt;
            }
            catch (Exception ex)
            {
                GenericLogger<TraceLogger>.RecordInfo(ex);
                DBOptService.ProcessException(dbo);

                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                // Non-critical failures return null, so callers must handle null as well as an
                // empty table.
                return null;
            }
            finally
            {
                sw.Stop();
                // Slow queries are logged with the full query text so the statement can be
                // identified afterwards.
                bool isLongOpt = sw.ElapsedMilliseconds >= LongOptTimeThreshold;
                if (isLongOpt)
                {
                    // 记录耗时过长的操作
                    GenericLogger<TraceLogger>.RecordInfo(
                        "BaseRepository.Query:take much time, sw = {0}, stce = {1}, parameters = {2}.",
                        sw.ElapsedMilliseconds, stce.FullQueryString, parameters);
                }
            }
        }
    }
}
