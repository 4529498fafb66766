using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.DataBaseService
{
    /// <summary>
    /// Sqlite table info
    /// </summary>
    public class SqliteTableInfo : IEquatable<SqliteTableInfo>
    {
        #region attributes and interfaces
        /// <summary>
        /// Gets or sets columns
        /// </summary>
        public List<SqliteColumnInfo> Columns
        {
            // Columns starts as an empty list, but the setter accepts null.
            get
            {
                return columns;
            }
            set
            {
                columns = value;
            }
        }

        #endregion

        #region Equals

        /// <summary>
        /// Determines whether the specified object is equal to the current object
        /// </summary>
        /// <param name="obj1">object 1</param>
        /// <param name="obj2">object 2</param>
        /// <returns>True or false</returns>
        public static bool operator ==(SqliteTableInfo obj1, SqliteTableInfo obj2)
        {
            // The operators defer to ObjectHelper.Equals. Equals(object) passes any
            // non-SqliteTableInfo on as null, which returns false.
            return ObjectHelper.Equals<SqliteTableInfo>(obj1, obj2);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object
        /// </summary>
        /// <param name="obj1">object 1</param>
        /// <param name="obj2">object 2</param>
        /// <returns>True or false</returns>
        public static bool operator !=(SqliteTableInfo obj1, SqliteTableInfo obj2)
        {
            return !ObjectHelper.Equals<SqliteTableInfo>(obj1, obj2);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteTableInfo
        /// </summary>
        /// <param name="other">The SqliteTableInfo to compare with the current SqliteTableInfo</param>
        /// <returns>True or false</returns>
        public bool Equals(SqliteTableInfo other)
        {
            // Comparison of the column lists is delegated to
            // CollectionAdditory.UniqueCollectionEquals.
            return (!object.ReferenceEquals(other, null))
                && CollectionAdditory.UniqueCollectionEquals(columns, other.columns);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteTableInfo
        /// </summary>
        /// <param name="obj">The object to compare with the current SqliteTableInfo</param>
        /// <returns>True or false</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as SqliteTableInfo);
        }

        /// <summary>
        /// HashCode
        /// </summary>
        /// <returns> HashCode</returns>
        public override int GetHashCode()
        {
            // Only the column count feeds the hash, which stays consistent with Equals as long as
            // equal lists have equal counts. A null list hashes to 0.
            if (columns != null)
            {
                return columns.Count;
            }
            else
            {
                return 0;
            }
        }

        #endregion

        private List<SqliteColumnInfo> columns = new List<SqliteColumnInfo>();
    }
}
