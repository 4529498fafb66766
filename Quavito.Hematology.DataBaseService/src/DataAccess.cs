/*
 * Holds process-wide database settings and builds provider-neutral ADO.NET objects. InitProvider
 * must run first: it stores the DbProviderFactory that CreateConn and CreateParameter dereference,
 * so calling them earlier throws a NullReferenceException. CreateConnStr builds a SQLite-style
 * connection string, and CreateParameter turns dates into fixed-format text using DbDateTimeFmt.
 * All state is static and shared by every caller.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Quavito.Hematology.DataBaseService
{
    /// <summary>
    /// 数据库存取接口
    /// </summary>
    public static class DataAccess
    {
        #region members and interfaces
        /// <summary>
        /// 数据库链接
        /// </summary>
        public static string ConnStr { get; set; }

        /// <summary>
        /// SQLite数据库路径
        /// </summary>
        public static string DatPath { get; set; } 

        /// <summary>
        /// Null until InitProvider runs, and replaced on each later call, so connections and
        /// parameters created afterwards come from the newest provider.
        /// </summary>
        private static DbProviderFactory factory;

        /// <summary>
        /// dataTime格式
        /// </summary>
        public static string DbDateTimeFmt = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// 数据库访问工厂
        /// </summary>
        internal static DbProviderFactory Factory
        {
            get
            {
                return factory;
            }
        }

        /// <summary>
        /// 初始化工厂
        /// </summary>
        /// <param name="providerName">provider的不变名称, 例如System.Data.SQLite, System.Data.SqlClient</param>
        /// <returns> true or false</returns>
        public static bool InitProvider(string providerName)
        {
            factory = DbProviderFactories.GetFactory(providerName);
            if (factory != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// create connect string
        /// </summary>
        /// <param name="dbfile"> db file path</param>
        /// <param name="orgstr">password</param>
        /// <param name="pooling"> pooling</param>
        /// <param name="mode"> SynchronizationModes</param>
        /// <returns>connectStr connect string</returns>
        public static string CreateConnStr(string dbfile, string orgstr, bool pooling = true, SynchronizationModes mode = SynchronizationModes.Normal)
        {
            // The stored password text passes through StringCryph.DecryptW, and the result is
            // written into the connection string without escaping.
            string pwd = StringCryph.DecryptW(orgstr);
            // Any mode outside the three listed cases keeps this value; the listed modes map to
            // Normal, Full and Off.
            string modeString = "FULL";
            switch (mode)
            {
                case SynchronizationModes.Normal:
                    modeString = "Normal";
                    break;
                case SynchronizationModes.Full:
                    modeString = "Full";
                    break;
                case SynchronizationModes.Off:
                    modeString = "Off";
                    break;
                default:
                    break;
            }

            // Example: dbfile run.db, pooling false and mode Off give Data
            // Source="run.db";Password=<result of DecryptW>; FailIfMissing = True;Pooling = False;
            // Synchronous = Off. FailIfMissing = True makes opening fail when the file does not
            // exist instead of creating it.
            string connectStr = string.Format(CultureInfo.CurrentCulture,
                "Data Source=\"{0}\";Password={1}; FailIfMissing = True;Pooling = {2}; Synchronous = {3}",
                dbfile,
                pwd,
                pooling ? "True" : "False",
                modeString);
            return connectStr;
        }

        /// <summary>
        /// creates a new connection.
        /// </summary>
        /// <param name="constr">conn string</param>
        /// <returns>DbConnection</returns>
        public static  DbConnection CreateConn(string constr)
        {
            // Requires InitProvider to have run; the connection comes back unopened, and the
            // caller owns it and must dispose it.
            DbConnection conn = factory.CreateConnection();
            conn.ConnectionString = constr;
            return conn;
        }

        /// <summary>
        /// 创建一个SqlParameter
        /// </summary>
        /// <param name="name">项名称</param>
        /// <param name="type">数据库存储类型</param>
        /// <param name="data">值</param>
        /// <returns>创建一个新的参数</returns>
        public static DbParameter CreateParameter(string name, DbType type, object data)
        {
            DbParameter result = factory.CreateParameter();
            result.DbType = type;
            result.ParameterName = name;
            // Date and DateTime values are sent as text in DbDateTimeFmt with the invariant
            // culture, so they always carry milliseconds and never depend on the current culture.
            // The data must then be a DateTime or the cast throws InvalidCastException; other date
            // types pass through unchanged.
            if ((type == DbType.Date) || (type == DbType.DateTime))
            {
                if (data != null && data != DBNull.Value)
                {
                    DateTime date = ((DateTime)data);
                    result.Value = date.ToString(DbDateTimeFmt, DateTimeFormatInfo.InvariantInfo);
                }
                else
                {
                    result.Value = DBNull.Value;
                }
            }
            else
            {
                // Null becomes DBNull.Value so the provider sends SQL NULL; other values are
                // passed on unconverted.
                result.Value = data == null ? DBNull.Value : data;
            }

            return result;
        }

        /// <summary>
        /// Attempts to release all system resources
        /// </summary>
        /// <param name="data">System resource</param>
        public static void TryDispose(IDisposable data)
        {
            // Null is ignored, so callers can pass objects that were never created.
            if (data != null)
            {
                data.Dispose();
            }
        }

        #endregion
    }
}
