using System;
using System.Globalization;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.DataBaseService
{
    /// <summary>
    /// Sqlite table column info
    /// </summary>
    public class SqliteColumnInfo : IEquatable<SqliteColumnInfo>
    {
        #region attributes and interfaces

        /// <summary>
        /// Gets or sets index
        /// </summary>
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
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
        
        /// <summary>
        /// Gets or sets type
        /// </summary>
        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
        
        /// <summary>
        /// Gets or sets notNull
        /// </summary>
        public int NotNull
        {
            get
            {
                return notNull;
            }
            set
            {
                notNull = value;
            }
        }

        /// <summary>
        /// Gets or sets defaultValue
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                defaultValue = value;
            }
        }
        
        /// <summary>
        /// 获取或者设置是否是主键
        /// </summary>
        public int Pk
        {
            // Raw pk value: 0 outside the primary key, otherwise the column's 1-based position in
            // the key.
            get
            {
                return pk;
            }

            set
            {
                pk = value;
            }
        }

        #endregion

        #region equals
        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteColumnInfo
        /// </summary>
        /// <param name="obj1">object 1</param>
        /// <param name="obj2">object 2</param>
        /// <returns>True or false</returns>
        public static bool operator ==(SqliteColumnInfo obj1, SqliteColumnInfo obj2)
        {
            return ObjectHelper.Equals<SqliteColumnInfo>(obj1, obj2);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteColumnInfo
        /// </summary>
        /// <param name="obj1">object 1</param>
        /// <param name="obj2">object 2</param>
        /// <returns>True or false</returns>
        public static bool operator !=(SqliteColumnInfo obj1, SqliteColumnInfo obj2)
        {
            return !ObjectHelper.Equals<SqliteColumnInfo>(obj1, obj2);
        }
        
        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteColumnInfo
        /// </summary> 
        /// <param name="other">The SqliteColumnInfo to compare with the current SqliteColumnInfo</param>
        /// <returns>True or false</returns>
        public bool Equals(SqliteColumnInfo other)
        {
            // All six fields must match. String comparison is ordinal and case-sensitive, so "ID"
            // and "id" differ here even though SQLite treats them as the same column name.
            return (!object.ReferenceEquals(other, null)) 
                && (index == other.index)
                && (name == other.name)
                && (type == other.type)
                && (notNull == other.notNull)
                && (defaultValue == other.defaultValue)
                && (pk == other.pk);
        }
        
        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteColumnInfo
        /// </summary>
        /// <param name="obj">The object to compare with the current SqliteColumnInfo</param>
        /// <returns>True or false</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as SqliteColumnInfo);
        }
        
        /// <summary>
        /// HashCode
        /// </summary>
        /// <returns> HashCode</returns>
        public override int GetHashCode()
        {
            // Only the name is hashed, which is consistent with Equals because equal columns have
            // equal names. A null name hashes to 0.
            if (name != null)
            {
                return name.GetHashCode();
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>Info</returns>
        public override string ToString()
        {
            // Formatted with the current culture.
            return string.Format(CultureInfo.CurrentCulture,
                "SqliteColumnInfo(index={0}, name={1}, type={2}, notNull={3}, defaultValue={4}, pk={5})",
                index, name, type, notNull, defaultValue, pk);
        }

        #endregion

        #region attributes
        private int index;
        private string name = string.Empty;
        private string type = string.Empty;
        private int notNull;
        private string defaultValue = string.Empty;
        private int pk;
        #endregion
    }
}
