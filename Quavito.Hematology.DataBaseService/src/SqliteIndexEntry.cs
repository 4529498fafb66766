using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.DataBaseService
{
    /// <summary>
    /// Sqlite table index
    /// </summary>
    public class SqliteIndexEntry : IEquatable<SqliteIndexEntry>
    {

        #region attributes and interfaces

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
        /// Gets or sets unique
        /// </summary>
        public int Unique
        {
            get
            {
                return unique;
            }
            set
            {
                unique = value;
            }
        }

        #endregion

        #region interfaces

        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteIndexEntry
        /// </summary>
        /// <param name="obj1">object 1</param>
        /// <param name="obj2">object 2</param>
        /// <returns>True or false</returns>
        public static bool operator ==(SqliteIndexEntry obj1, SqliteIndexEntry obj2)
        {
            return ObjectHelper.Equals<SqliteIndexEntry>(obj1, obj2);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteIndexEntry
        /// </summary>
        /// <param name="obj1">object 1</param>
        /// <param name="obj2">object 2</param>
        /// <returns>True or false</returns>
        public static bool operator !=(SqliteIndexEntry obj1, SqliteIndexEntry obj2)
        {
            return !ObjectHelper.Equals<SqliteIndexEntry>(obj1, obj2);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteIndexEntry
        /// </summary>
        /// <param name="other">The SqliteIndexEntry to compare with the current SqliteIndexEntry</param>
        /// <returns>True or false</returns>
        public bool Equals(SqliteIndexEntry other)
        {
            // The name is compared ordinally and case-sensitively, together with the unique flag.
            return (!object.ReferenceEquals(other, null))
                && (name == other.name)
                && (unique == other.unique);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current SqliteIndexEntry
        /// </summary>
        /// <param name="obj">The object to compare with the current SqliteIndexEntry</param>
        /// <returns>True or false</returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as SqliteIndexEntry);
        }

        /// <summary>
        /// HashCode
        /// </summary>
        /// <returns> HashCode</returns>
        public override int GetHashCode()
        {
            // Name must not be null when the entry is hashed, for example as a dictionary key.
            // Hashing the name alone is consistent with Equals.
            return name.GetHashCode();
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns> ToString</returns> 
        public override string ToString()
        {
            // Returns null if Name was set to null.
            return name;
        }

        #endregion

        #region attributes
        private string name = string.Empty;
        private int unique;
        #endregion
    }
}
