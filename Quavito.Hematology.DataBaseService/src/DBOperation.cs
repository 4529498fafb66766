/*
 * Runs SQL through ADO.NET commands from DataAccess against the connection string given at
 * construction, either on a fresh connection opened and closed per call or on the connection of a
 * caller's transaction. Query reads into a DataTable and retries failed reads; Update, Insert and
 * Delete assemble their statement text from a column-to-parameter dictionary plus a raw condition,
 * while ExecuteCommand runs caller-supplied text. Each method attaches the caller's DbParameter
 * objects to its command and clears them again before disposing it, and when a transaction is
 * passed the caller stays responsible for committing it and for its connection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using System.Diagnostics;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.DataBaseService
{
    public class DBOperation
    {
        /// <summary>
        /// Used whenever a method is called without a transaction; with one, the transaction's
        /// connection is used instead.
        /// </summary>
        private string constr;
        /// <summary>
        /// Command timeout in seconds; Query adds 10 to it for each retry.
        /// </summary>
        private int timeOut = 30;

        public DBOperation(string str)
        {
            constr = str;
        }

        /// <summary>
        /// Escapes text so that '_' and '%' match literally in a LIKE pattern whose escape
        /// character is '/'. The slash is doubled first, so the slashes added before '_' and '%'
        /// are not doubled again: "a/b_c%" becomes "a//b/_c/%". Null or empty input returns an
        /// empty string.
        /// </summary>
        public static string ConvertSqlString(string org)
        {
            if (string.IsNullOrEmpty(org))
            {
                return string.Empty;
            }
            org = org.Replace("/", "//");
            org = org.Replace("_", "/_");
            org = org.Replace("%", "/%");
            return org;
        }

        /// <summary>
        /// Runs a reading statement and copies its rows into a new DataTable. Parameters are added
        /// once and stay on the command across retries. Only DbException is retried, and only while
        /// DBProcessExp.Process accepts it; any other exception, or a failure on the last attempt,
        /// propagates to the caller.
        /// </summary>
        public DataTable Query(string selectstr, DbTransaction trans, params DbParameter[] values)
        {
            const int WarningThreshold = 1000; //ms
            DataTable table = null;
            DbCommand cmd = DataAccess.Factory.CreateCommand();
            cmd.CommandText = selectstr;

            if ((values != null) && (values.Length > 0))
            {
                cmd.Parameters.AddRange(values);
            }
            // Up to three attempts; with the 30 second base the command timeouts are 30, 40 and 50
            // seconds.
            const int TimeOutUpLimit = 3;
            for (int i = 0; i < TimeOutUpLimit; i++)
            {
                try
                {
                    if (trans == null)
                    {
                        // Each attempt opens its own connection, which the using block disposes
                        // even when the read throws.
                        using (DbConnection conn = DataAccess.CreateConn(constr))
                        {
                            conn.Open();
                            cmd.Connection = conn;
                            cmd.CommandTimeout = timeOut + i * 10;
                            Stopwatch watch = new Stopwatch();
                            watch.Start();
                            DbDataReader reader = cmd.ExecuteReader();
                            // The stopwatch keeps running, so this first check covers
                            // ExecuteReader alone and the second covers ExecuteReader plus
                            // loading; either logs an info record through the exception logger
                            // when over one second.
                            if (watch.ElapsedMilliseconds > WarningThreshold)
                            {
                                GenericLogger<ExceptionLogger>.RecordInfo(new DataException(cmd.CommandText + "\r\nExecuteReader:" + watch.ElapsedMilliseconds.ToString()));
                            }
                            table = LoadDataSource(reader);
                            if (watch.ElapsedMilliseconds > WarningThreshold)
                            {
                                GenericLogger<ExceptionLogger>.RecordInfo(new DataException(cmd.CommandText + "\r\nLoadDataSource:" + watch.ElapsedMilliseconds.ToString()));
                            }
                            reader.Close();
                        }
                    }
                    else
                    {
                        // With a transaction the command borrows its connection, which must
                        // already be open; it is neither opened nor closed here.
                        cmd.Connection = trans.Connection;
                        cmd.Transaction = trans;
                        cmd.CommandTimeout = timeOut + i * 10;
                        Stopwatch watch = new Stopwatch();
                        watch.Start();
                        DbDataReader reader = cmd.ExecuteReader();
                        if (watch.ElapsedMilliseconds > WarningThreshold)
                        {
                            GenericLogger<ExceptionLogger>.RecordInfo(new DataException(cmd.CommandText + "\r\nExecuteReader:" + watch.ElapsedMilliseconds.ToString()));
                        }
                        table = LoadDataSource(reader);
                        if (watch.ElapsedMilliseconds > WarningThreshold)
                        {
                            GenericLogger<ExceptionLogger>.RecordInfo(new DataException(cmd.CommandText + "\r\nLoadDataSource:" + watch.ElapsedMilliseconds.ToString()));
                        }
                        reader.Close();
                    }
                }
                catch (DbException e)
                {
                    //完成升级前重启机器的检测
                    if (!DBProcessExp.Process(e) || i == TimeOutUpLimit - 1)
                    {
                        //Log完成后抛出异常给外部调用，终止升级
                        throw;
                    }
                    else
                    {
                        // The next attempt reuses the same command and parameters with a timeout
                        // 10 seconds longer.
                        continue;
                    }
                }
                // Reached only after a successful read, ending the retry loop.
                break;
            }
            // Detaches the caller's parameter objects from this command before it is disposed.
            cmd.Parameters.Clear();
            cmd.Dispose();
            return table;
        }

        /// <summary>
        /// Sets the columns named by the dictionary keys to their parameters' values in rows
        /// matching condition and returns the row count reported by ExecuteNonQuery; values
        /// supplies the parameters referenced inside condition.
        /// </summary>
        public int Update(Dictionary<string, DbParameter> list, string condition
            , string tableName, DbTransaction trans, params DbParameter[] values)
        {
            int count = -1;
            DbCommand cmd = BuildUpDateString(list, condition, tableName, trans, values);
            cmd.CommandTimeout = timeOut;
            // BuildUpDateString already created the command on the transaction's connection and
            // enlisted it, so it can run directly.
            if (trans != null)
            {
                count = cmd.ExecuteNonQuery();
            }
            else
            {
                DbConnection conn = null;
                try
                {
                    // Without a transaction the statement runs on its own connection, which is
                    // closed in finally even when execution throws.
                    conn = DataAccess.CreateConn(constr);
                    cmd.Connection = conn;
                    conn.Open();
                    count = cmd.ExecuteNonQuery();
                }
                finally
                {
                    if (conn != null)
                    {
                        conn.Close();
                    }
                }
            }
            cmd.Parameters.Clear();
            cmd.Dispose();
            return count;
        }

        /// <summary>
        /// Deletes rows matching condition from tableName and returns the affected row count; an
        /// empty condition adds no WHERE clause, so every row of the table is deleted.
        /// </summary>
        public int Delete(string condition, string tableName, DbTransaction trans, params DbParameter[] values)
        {
            int count = -1;
            DbCommand cmd = BuildDeleteString(condition, tableName, values, trans);
            cmd.CommandTimeout = timeOut;
            if (trans != null)
            {
                count = cmd.ExecuteNonQuery();
            }
            else
            {
                DbConnection conn = null;
                try
                {
                    conn = DataAccess.CreateConn(constr);
                    cmd.Connection = conn;
                    conn.Open();
                    count = cmd.ExecuteNonQuery();
                }
                finally
                {
                    if (conn != null)
                    {
                        conn.Close();
                    }
                }
            }
            cmd.Parameters.Clear();
            cmd.Dispose();
            return count;
        }

        /// <summary>
        /// Inserts one row whose columns are the dictionary keys and whose values are the matching
        /// parameters, returning the affected row count.
        /// </summary>
        public int Insert(Dictionary<string, DbParameter> list, string tableName, DbTransaction trans)
        {
            int count = -1;
            DbCommand cmd = BuildInserString(list, tableName, trans);
            cmd.CommandTimeout = timeOut;
            if (trans != null)
            {
                count = cmd.ExecuteNonQuery();
            }
            else
            {
                DbConnection conn = null;
                try
                {
                    conn = DataAccess.CreateConn(constr);
                    cmd.Connection = conn;
                    conn.Open();
                    count = cmd.ExecuteNonQuery();
                }
                finally
                {
                    if (conn != null)
                    {
                        conn.Close();
                    }
                }               
            }

            cmd.Parameters.Clear();
            cmd.Dispose();
            return count;
        }

        /// <summary>
        /// Runs text or another command type without reading results and returns ExecuteNonQuery's
        /// count. values may be a null array, as when callers pass null for the params argument,
        /// and is then skipped.
        /// </summary>
        public int ExecuteCommand(string strtext,
            CommandType commandType,
            DbTransaction trans,
            params DbParameter[] values)
        {
            DbCommand cmd = DataAccess.Factory.CreateCommand();
            cmd.CommandText = strtext;
            cmd.CommandType = commandType;
            cmd.CommandTimeout = timeOut;

            if (values != null)
            {
                foreach (DbParameter p in values)
                {
                    cmd.Parameters.Add(p);
                }
            }

            int n = 0;
            // The transaction's connection is used as it is and must already be open.
            if (trans != null)
            {
                cmd.CommandType = commandType;
                cmd.Transaction = trans;
                cmd.Connection = trans.Connection;
                n = cmd.ExecuteNonQuery();
            }
            else
            {
                DbConnection conn = null;
                try
                {
                    conn = DataAccess.CreateConn(constr);
                    cmd.Connection = conn;
                    cmd.CommandType = commandType;
                    conn.Open();
                    n = cmd.ExecuteNonQuery();
                }
                finally
                {
                    if (conn != null)
                    {
                        conn.Close();
                    }
                }       
            }
            cmd.Parameters.Clear();
            cmd.Dispose();
            return n;
        }

        #region Build String From Dictionary

        private static DbCommand BuildUpDateString(Dictionary<string, DbParameter> list, string condition
            , string tableName, DbTransaction trans, DbParameter[] values)
        {
            DbCommand cmd = null;
            // Created from the transaction's own connection, the command is already bound to it;
            // the provider factory instead makes an unbound command that the caller attaches to a
            // connection.
            if (trans != null)
            {
                cmd = trans.Connection.CreateCommand();
            }
            else
            {
                cmd = DataAccess.Factory.CreateCommand();
            }

            cmd.CommandType = CommandType.Text;
            StringBuilder strbdr = new StringBuilder();
            strbdr.Append("UPDATE ");
            strbdr.Append(tableName);
            strbdr.Append(" SET ");
            foreach (KeyValuePair<string, DbParameter> item in list)
            {
                strbdr.Append(item.Key);
                strbdr.Append(" = ");
                strbdr.Append(item.Value.ParameterName);
                strbdr.Append(" ,");

                cmd.Parameters.Add(item.Value);
            }
            // Drops the trailing comma left by the last " ," pair.
            strbdr.Remove(strbdr.Length - 1, 1);
            if (!string.IsNullOrEmpty(condition))
            {
                strbdr.Append(" WHERE ");
                strbdr.Append(condition);
            }
            // The condition's own parameters are appended after the SET parameters.
            if (values != null)
            {
                foreach (DbParameter dbpara in values)
                {
                    cmd.Parameters.Add(dbpara);
                }
            }
            cmd.CommandText = strbdr.ToString();
            cmd.Transaction = trans;
            return cmd;
        }

        private static DbCommand BuildInserString(Dictionary<string, DbParameter> list, string tableName, DbTransaction trans)
        {
            DbCommand cmd = null;
            if (trans != null)
            {
                cmd = trans.Connection.CreateCommand();
            }
            else
            {
                cmd = DataAccess.Factory.CreateCommand();
            }
            cmd.CommandType = CommandType.Text;
            StringBuilder strbdr = new StringBuilder();
            strbdr.Append("INSERT INTO ");
            strbdr.Append(tableName);
            strbdr.Append("( ");
            foreach (KeyValuePair<string, DbParameter> item in list)
            {
                strbdr.Append(item.Key);
                strbdr.Append(" ,");

                // Parameters are added only in the first pass, so each appears once on the
                // command.
                cmd.Parameters.Add(item.Value);
            }
            strbdr.Remove(strbdr.Length - 1, 1);
            strbdr.Append(")");
            strbdr.Append(" VALUES (");
            foreach (KeyValuePair<string, DbParameter> item in list)
            {
                strbdr.Append(item.Value.ParameterName);
                strbdr.Append(" ,");
            }
            strbdr.Remove(strbdr.Length - 1, 1);
            strbdr.Append(")");

            cmd.CommandText = strbdr.ToString();
            cmd.Transaction = trans;

            return cmd;
        }

        /// <summary>
        /// Builds "DELETE FROM table" with an optional raw WHERE condition and attaches the
        /// condition's parameters.
        /// </summary>
        private static DbCommand BuildDeleteString(string condition, string tableName, DbParameter[] values, DbTransaction trans)
        {
            StringBuilder strbdr = new StringBuilder();
            DbCommand cmd = null;
            if (trans != null)
            {
                cmd = trans.Connection.CreateCommand();
            }
            else
            {
                cmd = DataAccess.Factory.CreateCommand();
            }
            cmd.CommandType = CommandType.Text;
            strbdr.Append("DELETE FROM ");
            strbdr.Append(tableName);
            if (!string.IsNullOrEmpty(condition))
            {
                strbdr.Append(" WHERE ");
                strbdr.Append(condition);
            }
            if (values != null)
            {
                foreach (DbParameter dbpara in values)
                {
                    cmd.Parameters.Add(dbpara);
                }
            }
            cmd.CommandText = strbdr.ToString();
            cmd.Transaction = trans;
            return cmd;
        }

        #endregion

        #region DataSource Load

        /// <summary>
        /// Copies every row of an open reader into a new DataTable whose columns take the reader's
        /// names and field types; a result with a repeated column name, such as two Id columns from
        /// a join, makes Columns.Add throw. The reader is read to its end but not closed here.
        /// </summary>
        private static DataTable LoadDataSource(DbDataReader reader)
        {
            DataTable dt = new DataTable();

            DataTable tmpDt = null;

            try
            {
                // Makes later string comparisons on this table, such as Select filters,
                // distinguish letter case.
                dt.CaseSensitive = true;
                dt.Locale = System.Globalization.CultureInfo.CurrentCulture;
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    DataColumn dc = new DataColumn(reader.GetName(i), reader.GetFieldType(i));
                    dt.Columns.Add(dc);
                }

                // BeginLoadData suspends notifications, index maintenance and constraint checks
                // until EndLoadData turns them back on.
                dt.BeginLoadData();
                while (reader.Read())
                {
                    // A fresh array per row; LoadDataRow with acceptChanges true leaves each row
                    // Unchanged rather than Added.
                    object[] dataRow = new object[reader.FieldCount];
                    reader.GetValues(dataRow);
                    dt.LoadDataRow(dataRow, true);
                }
                dt.EndLoadData();

                // Moving the table to tmpDt and nulling dt keeps finally from disposing the
                // result; if anything before this throws, the half-filled table is disposed
                // instead.
                tmpDt = dt;
                dt = null;
            }
            finally
            {
                if (dt != null)
                {
                    dt.Dispose();
                }
            }

            return tmpDt;
        }
        #endregion
    }
}
