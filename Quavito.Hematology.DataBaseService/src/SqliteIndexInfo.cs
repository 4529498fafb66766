using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.DataBaseService
{
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Sqlite- index info
    /// </summary>
    public class SqliteIndexInfo : IEquatable<SqliteIndexInfo>
    {

        #region attributes and interfaces

        /// <summary>
        /// Gets or sets columns
        /// </summary>
        public List<SqliteIndexColumnInfo> Columns
        {
            // Columns starts as an empty list, so QueryIndexInfo can add rows without assigning
            // the property first.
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

        #region interfaces
        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteIndexInfo
        /// </summary>
        /// <param name="obj1">object 1</param>
        /// <param name="obj2">object 2</param>
        /// <returns>True or false</returns>
        public static bool operator ==(SqliteIndexInfo obj1, SqliteIndexInfo obj2)
        {
            return ObjectHelper.Equals<SqliteIndexInfo>(obj1, obj2);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteIndexInfo
        /// </summary>
        /// <param name="obj1">object 1</param>
        /// <param name="obj2">object 2</param>
        /// <returns>True or false</returns>
        public static bool operator !=(SqliteIndexInfo obj1, SqliteIndexInfo obj2)
        {
            return !ObjectHelper.Equals<SqliteIndexInfo>(obj1, obj2);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteIndexInfo
        /// </summary> 
        /// <param name="other">The SqliteIndexInfo to compare with the current object</param>
        /// <returns>True or false</returns>
        public bool Equals(SqliteIndexInfo other)
        {
            // Comparison of the column lists is delegated to
            // CollectionAdditory.UniqueCollectionEquals.
            return (!object.ReferenceEquals(other, null))
                && CollectionAdditory.UniqueCollectionEquals(columns, other.columns);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteIndexInfo
        /// </summary>
        /// <param name="obj">The object to compare with the current SqliteIndexInfo</param>
        /// <returns>True or false</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as SqliteIndexInfo);
        }

        /// <summary>
        /// HashCode
        /// </summary>
        /// <returns> HashCode</returns>
        public override int GetHashCode()
        {
            // Columns must not be null when hashed; unlike SqliteTableInfo, there is no null
            // branch here. The count is consistent with Equals as long as equal lists have equal
            // counts.
            return columns.Count;
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>Info</returns>
        public override string ToString()
        {
            return string.Join("+", from c in columns
                                    select c.Name);
        }

        #endregion

        #region attributes

        private List<SqliteIndexColumnInfo> columns = new List<SqliteIndexColumnInfo>();

        #endregion
    }
}
