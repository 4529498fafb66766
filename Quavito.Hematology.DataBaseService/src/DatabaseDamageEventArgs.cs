using System;
using System.Globalization;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.DataBaseService
{
    /// <summary>
    /// Arguments of DatabaseDamageException
    /// </summary>
    public class DatabaseDamageEventArgs : EventArgs, IEquatable<DatabaseDamageEventArgs>
    {
        /// <summary>
        /// All three values are set once in the constructor and have no setters.
        /// </summary>
        private DBDamagedStatus status; //异常信息
        private object error; //异常发生时，用户定义的异常错误码
        private string dataBasePath = string.Empty; //异常的数据库的Path

        /// <summary>
        /// Initializes a new instance of the DatabaseDamageEventArgs class
        /// </summary>
        /// <param name="path">Full Path of database's file</param>
        /// <param name="srcStatus">The status of database which has been damaged </param>
        /// <param name="srcError">The definite error which user made for exceptional situtation</param>
        public DatabaseDamageEventArgs(string path, DBDamagedStatus srcStatus, object srcError)
        {
            // The path is stored as given, so a null path replaces the empty default.
            dataBasePath = path;
            status = srcStatus;
            error = srcError;
        }

        #region Properties

        /// <summary>
        /// Gets full path of database's file
        /// </summary>
        public string DataBasePath
        {
            get { return dataBasePath; }
        }
        
        /// <summary>
        /// Gets status which has damaged
        /// </summary>
        public DBDamagedStatus Status
        {
            get { return status; }
        }

        /// <summary>
        /// Gets user definite error
        /// </summary>
        public object Error
        {
            get { return error; }
        }

        #endregion

        #region interfaces
        /// <summary>
        /// == operator
        /// </summary>
        /// <param name="obj1">object 1</param>
        /// <param name="obj2">object 2</param>
        /// <returns>True or false</returns>
        public static bool operator ==(DatabaseDamageEventArgs obj1, DatabaseDamageEventArgs obj2)
        {
            return ObjectHelper.Equals<DatabaseDamageEventArgs>(obj1, obj2);
        }

        /// <summary>
        /// != operator
        /// </summary>
        /// <param name="obj1">object 1</param>
        /// <param name="obj2">object 2</param>
        /// <returns>True or false</returns>
        public static bool operator !=(DatabaseDamageEventArgs obj1, DatabaseDamageEventArgs obj2)
        {
            return !ObjectHelper.Equals<DatabaseDamageEventArgs>(obj1, obj2);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current DatabaseDamageEventArgs
        /// </summary> 
        /// <param name="other">The DatabaseDamageEventArgs to compare with the current DatabaseDamageEventArgs</param>
        /// <returns>True or false</returns>
        public bool Equals(DatabaseDamageEventArgs other)
        {
            // The path is compared ordinally. error goes through object.Equals, so boxed codes
            // compare by value and two null errors count as equal.
            return (!object.ReferenceEquals(other, null))
                 && (dataBasePath == other.dataBasePath)
                 && (status == other.status)
                 && object.Equals(error, other.error);
        }
        
        /// <summary>
        /// Determines whether the specified object is equal to the current DatabaseDamageEventArgs
        /// </summary>
        /// <param name="obj">The object to compare with the current DatabaseDamageEventArgs</param>
        /// <returns>True or false</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as DatabaseDamageEventArgs);
        }
        
        /// <summary>
        /// HashCode
        /// </summary>
        /// <returns>HashCode</returns>
        public override int GetHashCode()
        {
            // Only the path is hashed, which is consistent with Equals. The path must not be null
            // when the object is hashed.
            return dataBasePath.GetHashCode();
        }
        
        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>Info</returns>
        public override string ToString()
        {
            // Formatted with the current culture; a null error prints as empty.
            return string.Format(CultureInfo.CurrentCulture,
                    "DatabaseDamageEventArgs(dataBasePath={0}, status={1}, error={2})",
                    dataBasePath, status, error);
        }
        #endregion
    }
}
