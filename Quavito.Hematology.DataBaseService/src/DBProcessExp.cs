/*
 * Classifies a database exception as tolerated or not. The public Process picks a SQLite or SQL
 * Server overload by the exception's runtime type. That overload logs the tolerated cases through
 * GenericLogger<ExceptionLogger>.RecordInfo and returns true, and returns false for the rest
 * without logging. A DbException from any other provider is neither logged nor rejected and yields
 * true.
 */
using System.Data.Common;
using Quavito.Hematology.Logger;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace Quavito.Hematology.DataBaseService
{
    /// <summary>
    /// dataBase process
    /// </summary>
    internal static class DBProcessExp
    {
        /// <summary>
        /// Sqlite异常处理
        /// </summary>
        /// <param name="exp">DbException</param>
        /// <returns>返回处理结果</returns>
        public static bool Process(DbException exp)
        {
            // Stays true when exp is neither a SQLiteException nor a SqlException, and also for a
            // null exp, since both casts then give null.
            bool result = true;
            SQLiteException sqliteExp = exp as SQLiteException;
            if (sqliteExp != null)
            {
                result = Process(sqliteExp);
            }
            else
            {
                SqlException sqlExp = exp as SqlException;
                if (sqlExp != null)
                {
                    result = Process(sqlExp);
                }
            }

            return result;
        }

        /// <summary>
        /// Process
        /// </summary>
        /// <param name="exp">exception</param>
        /// <returns> process end</returns>
        private static bool Process(SQLiteException exp)
        {
            bool result = true;
            // Only the Busy and Locked result codes count as tolerated; every other SQLite code
            // returns false and is not logged here.
            if (exp.ResultCode == SQLiteErrorCode.Busy || exp.ResultCode == SQLiteErrorCode.Locked)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Process
        /// </summary>
        /// <param name="sqlExp">exception</param>
        /// <returns>process end</returns>
        private static bool Process(SqlException sqlExp)
        {
            bool result = true;
            // Numbers 1205 and -2 are logged and return true; any other SQL Server error number
            // returns false.
            if (sqlExp.Number == 1205)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(sqlExp);
            }
            else if (sqlExp.Number == -2) // DB connection timeout exception
            {
                GenericLogger<ExceptionLogger>.RecordInfo(sqlExp);
            }
            else
            {
                result = false;
            }

            return result;
        }
    }
}
