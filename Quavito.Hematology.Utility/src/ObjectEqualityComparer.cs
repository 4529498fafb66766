using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Provides a basic implements for an object to compare itself to another object.
    /// </summary>
    public class ObjectEqualityComparer : IEqualityComparer<object>
    {
        /// <summary>
        /// A stateless shared instance; the private constructor prevents other copies.
        /// </summary>
        private static ObjectEqualityComparer instance = new ObjectEqualityComparer();

        private ObjectEqualityComparer()
        {
        }

        public static ObjectEqualityComparer Instance
        {
            get { return instance; }
        }

        #region IEqualityComparer<object> Members

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> for which a hash code is to be returned.</param>
        /// <returns>A hash code for the specified object, or 0 if <paramref name="obj"/> is null.</returns>
        public int GetHashCode(object obj)
        {
            // A null object hashes to 0, which agrees with Equals treating two nulls as equal.
            if (!object.ReferenceEquals(obj, null))
            {
                return obj.GetHashCode();
            }
            return 0;
        }

        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <param name="obj1">The first object of type <see cref="Object"/> to compare.</param>
        /// <param name="obj2">The second object of type <see cref="Object"/> to compare.</param>
        /// <returns>
        /// true if the specified objects are equal; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes", Justification = "As specified")]
        bool IEqualityComparer<object>.Equals(object obj1, object obj2)
        {
            // Equal when both are null or the same reference. False when exactly one is null;
            // otherwise the result of obj1's virtual Equals. This implementation is reachable only
            // through the interface.
            return object.Equals(obj1, obj2);
        }
        #endregion
    }
}
