using System;

namespace Quavito.Hematology.DataBaseService
{
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Sqlite Index column info
    /// </summary>
    public class SqliteIndexColumnInfo : IEquatable<SqliteIndexColumnInfo>
    {
        #region attributes and interfaces

        /// <summary>
        /// Gets or sets sequenceNo
        /// </summary>
        public int SequenceNo
        {
            get
            {
                return sequenceNo;
            }
            set
            {
                sequenceNo = value;
            }
        }

        /// <summary>
        /// Gets or sets columnIndex
        /// </summary>
        public int ColumnIndex
        {
            // Position of the column in its table, matching SqliteColumnInfo.Index.
            get
            {
                return columnIndex;
            }
            set
            {
                columnIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets name
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        #endregion

        #region interfaces
        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteIndexColumnInfo
        /// </summary>
        /// <param name="obj1">object 1</param>
        /// <param name="obj2">object 2</param>
        /// <returns>True or false</returns>
        public static bool operator ==(SqliteIndexColumnInfo obj1, SqliteIndexColumnInfo obj2)
        {
            return ObjectHelper.Equals<SqliteIndexColumnInfo>(obj1, obj2);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteIndexColumnInfo
        /// </summary>
        /// <param name="obj1">object 1</param>
        /// <param name="obj2">object 2</param>
        /// <returns>True or false</returns>
        public static bool operator !=(SqliteIndexColumnInfo obj1, SqliteIndexColumnInfo obj2)
        {
            return !ObjectHelper.Equals<SqliteIndexColumnInfo>(obj1, obj2);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteIndexColumnInfo
        /// </summary> 
        /// <param name="other">The SqliteIndexColumnInfo to compare with the current SqliteIndexColumnInfo</param>
        /// <returns>True or false</returns>
        public bool Equals(SqliteIndexColumnInfo other)
        {
            // All three fields must match, so the same column at a different rank counts as
            // different.
            return (!object.ReferenceEquals(other, null))
                 && (sequenceNo == other.sequenceNo)
                 && (columnIndex == other.columnIndex)
                 && (name == other.name);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteIndexColumnInfo
        /// </summary>
        /// <param name="obj">The object to compare with the current SqliteIndexColumnInfo</param>
        /// <returns>True or false</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as SqliteIndexColumnInfo);
        }

        /// <summary>
        /// HashCode
        /// </summary>
        /// <returns> HashCode</returns>
        public override int GetHashCode()
        {
            // Name must not be null when hashed. Using the name alone is consistent with Equals.
            return name.GetHashCode();
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>Name</returns>
        public override string ToString()
        {
            // Returns null when Name is null.
            return name;
        }

        #endregion

        #region attribute

        private int sequenceNo;
        private int columnIndex;
        private string name = string.Empty;
        
        #endregion
    }
}
