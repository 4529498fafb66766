/*
 * Decides whether two cell values from table snapshots are equal, for use by the diff code as a
 * plain IEqualityComparer<object>. The same reference counts as equal, a null against a non-null
 * never does, and values of different runtime types never do, so an int 1 and a long 1 compare
 * unequal. Values of the listed scalar, framework and SqlTypes types use their own Equals, byte
 * and char arrays compare element by element, and any other type throws. GetHashCode matches this
 * by hashing array contents rather than array references.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Numerics;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Compare value.
    /// </summary>
    public class DataTableSnapshotValueComparer : IEqualityComparer<object>
    {
        /// <summary>
        /// IsEqual Operator.
        /// </summary>
        /// <param name="value1">
        /// Value1
        /// </param>
        /// <param name="value2">
        /// Value2
        /// </param>
        /// <returns>
        /// Is equal or not.
        /// </returns>
        public static bool IsEqualBasic(object value1, object value2)
        {
            // Quick Check Match.
            if (ReferenceEquals(value1, value2))
            {
                // This also covers both values being null, or both being the same DBNull instance.
                return true;
            }

            if (ReferenceEquals(value1, null) || ReferenceEquals(value2, null))
            {
                return false;
            }

            Type type = value1.GetType();
            if (type != value2.GetType())
            {
                return false;
            }

            // The type check above already proved both values are DBNull, so this returns true.
            if (value1 is DBNull)
            {
                return value1.Equals(value2);
            }

            if (value1 is string ||
                value1 is int ||
                value1 is DateTime ||
                value1 is double ||
                value1 is bool ||
                value1 is byte ||
                value1 is Guid ||
                value1 is char ||
                value1 is sbyte ||
                value1 is short ||
                value1 is ushort ||
                value1 is uint ||
                value1 is long ||
                value1 is ulong ||
                value1 is float ||
                value1 is decimal ||
                value1 is TimeSpan ||
                value1 is Type ||
                value1 is DateTimeOffset ||
                value1 is BigInteger ||
                value1 is SqlBoolean ||
                value1 is SqlByte ||
                value1 is SqlDateTime ||
                value1 is SqlDouble ||
                value1 is SqlGuid ||
                value1 is SqlInt16 ||
                value1 is SqlInt32 ||
                value1 is SqlInt64 ||
                value1 is SqlMoney ||
                value1 is SqlSingle ||
                value1 is SqlString)
            {
                return value1.Equals(value2);
            }

            // Because the runtime types already match, these casts cannot fail.
            if (value1 is byte[])
            {
                return ((byte[])value1).SequenceEqual((byte[])value2);
            }

            if (value1 is char[])
            {
                return ((char[])value1).SequenceEqual((char[])value2);
            }

            // Any other type, for example a custom class or an int[], throws instead of comparing
            // unequal, so a diff over such a column stops here.
            throw new InvalidOperationException("Not supported type.");
        }

        bool IEqualityComparer<object>.Equals(object obj1, object obj2)
        {
            return IsEqualBasic(obj1, obj2);
        }

        /// <summary>
        /// Get Hash Code.
        /// </summary>
        /// <param name="obj">
        /// The operator object.
        /// </param>
        /// <returns>
        /// Hash code.
        /// </returns>
        public int GetHashCode(object obj)
        {
            if (!ReferenceEquals(obj, null))
            {
                byte[] bytes = obj as byte[];
                if (bytes != null)
                {
                    // Arrays with equal contents get equal hashes, as the SequenceEqual checks
                    // require: {1, 2} gives 17*31+1 = 528, then 528*31+2 = 16370; unchecked lets
                    // long arrays wrap instead of throwing.
                    return bytes.Aggregate(17, (h, b) => unchecked(h * 31 + b));
                }

                char[] chars = obj as char[];
                if (chars != null)
                {
                    return chars.Aggregate(17, (h, c) => unchecked(h * 31 + c));
                }

                return obj.GetHashCode();
            }

            // Null hashes to 0.
            return 0;
        }
    }
}
