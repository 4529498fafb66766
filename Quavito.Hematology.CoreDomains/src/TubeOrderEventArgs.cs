namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Globalization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Pairs a tube order with its rack order. Both are plain settable properties and either may be
    /// null.
    /// </summary>
    public class OrderResult
    {
        public ITubeOrder TubeOrder { get; set; }

        public CommonTypes.RackOrder RackOrder { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "OrderResult(TubeOrder={0}, RackOrder={1})", this.TubeOrder, RackOrder);
        }
    }

    /// <summary>
    /// The args for TubeOrder events.
    /// </summary>
    public class TubeOrderEventArgs : EventArgs, IEquatable<TubeOrderEventArgs>
    {
        #region member fields :
        /// <summary>
        /// The src tube order.
        /// </summary>
        private ITubeOrder tubeOrder;
        #endregion

        #region constructor :

        /// <summary>
        /// Initializes a new instance of the <see cref="TubeOrderEventArgs"/> class.
        /// </summary>
        internal TubeOrderEventArgs(ITubeOrder srcTubeOrder)
        {
            // An order is required, so instances built here always hash through the order, never
            // the zero branch.
            if (srcTubeOrder == null)
            {
                throw new ArgumentNullException("srcTubeOrder");
            }
            this.tubeOrder = srcTubeOrder;
        }
        #endregion

        #region properties :
        /// <summary>
        /// Gets the tubeOrder.
        /// </summary>
        public ITubeOrder TubeOrder
        {
            get
            {
                return this.tubeOrder;
            }
        }

        #endregion

        #region operator :
        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(TubeOrderEventArgs obj1, TubeOrderEventArgs obj2)
        {
            // Both operators go through ObjectHelper.Equals on the same arguments, so == and !=
            // always give opposite answers.
            return ObjectHelper
                .Equals<TubeOrderEventArgs>(obj1, obj2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(TubeOrderEventArgs obj1, TubeOrderEventArgs obj2)
        {

            return !ObjectHelper
                .Equals<TubeOrderEventArgs>(obj1, obj2);
        }
        #endregion
        #region methods :

        /// <summary>
        /// Determines whether the specified <see cref="TubeOrderEventArgs"/> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="TubeOrderEventArgs"/> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="TubeOrderEventArgs"/> is equal to this instance; otherwise, <c>false</c>.</returns>
        public bool Equals(TubeOrderEventArgs other)
        {
            // Equality is by identity of the wrapped order. Two args over equal but distinct order
            // objects are not equal.
            return !ReferenceEquals(other, null)
                   && ReferenceEquals(tubeOrder, other.tubeOrder);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as TubeOrderEventArgs);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            if (tubeOrder != null)
            {
                // Matches Equals: args wrapping the same order reference return the same hash.
                return tubeOrder.GetHashCode();
            }

            return 0;
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Prints only the order, with no class-name wrapper.
            return string.Format(CultureInfo.CurrentCulture, "{0}", tubeOrder);
        }
        #endregion

    }
}
