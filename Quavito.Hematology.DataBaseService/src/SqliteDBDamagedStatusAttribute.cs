using System;
using System.Linq;
using System.Globalization;
using System.Data.SQLite;

namespace Quavito.Hematology.DataBaseService
{
    /// <summary>
    /// Sqlite 数据库损坏状态对应的错误码
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class SqliteDBDamagedStatusAttribute : Attribute
    {
        /// <summary>
        /// Attached to fields to list the SQLite error codes that belong to each field. With no
        /// arguments the list is empty.
        /// </summary>
        private SQLiteErrorCode[] errors = new SQLiteErrorCode[0];

        /// <summary>
        /// Initializes a new instance of the SqliteDBDamagedStatusAttribute 
        /// </summary>
        /// <param name="srcErrors">the errors of sqlite</param>
        internal SqliteDBDamagedStatusAttribute(params SQLiteErrorCode[] srcErrors)
        {
            errors = srcErrors;
        }

        #region Properties

        /// <summary>
        /// 获取 Sqlite Errors
        /// </summary>
        /// <value>user definite errors</value>
        public SQLiteErrorCode[] Errors
        {
            // The array itself is returned, so changes made through it affect the attribute.
            get { return errors; }
        }

        /// <summary>
        /// To String
        /// </summary>
        /// <returns> return info</returns> 
        public override string ToString()
        {
            // Codes print by enum name, for example "Busy+Locked".
            return string.Format(CultureInfo.CurrentCulture,
                "SqliteDBDamagedStatusAttribute(errors={0})",
                string.Join("+", errors));
        }
        #endregion
    }
}
