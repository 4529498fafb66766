using System;
using System.Globalization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// OrderInvalidSampleOperationResult
    /// </summary>
    public class OrderInvalidSampleOperationResult : IEquatable<OrderInvalidSampleOperationResult>
    {
        #region Properties
        /// <summary>
        /// Gets the sample.
        /// </summary>
        /// <value>The sample.</value>
        public ISample Sample
        {
            get { return sample; }
            // Only code in this assembly can set the sample; to other callers the result is
            // read-only.
            internal set { sample = value; }
        }

        private ISample sample;

        #endregion

        #region Operators

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The first OrderInvalidSampleOperationResult obj.</param>
        /// <param name="obj2">The second OrderInvalidSampleOperationResult obj.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(OrderInvalidSampleOperationResult obj1, OrderInvalidSampleOperationResult obj2)
        {
            return ObjectHelper.Equals<OrderInvalidSampleOperationResult>(obj1, obj2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The first OrderInvalidSampleOperationResult obj.</param>
        /// <param name="obj2">The second OrderInvalidSampleOperationResult obj.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(OrderInvalidSampleOperationResult obj1, OrderInvalidSampleOperationResult obj2)
        {
            // This negates the same helper call, so == and != never disagree.
            return ObjectHelper.Equals<OrderInvalidSampleOperationResult>(obj1, obj2) == false;
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Determines whether the specified <see cref="OrderInvalidSampleOperationResult" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="OrderInvalidSampleOperationResult" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="OrderInvalidSampleOperationResult" /> is equal to this instance;
        /// otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(OrderInvalidSampleOperationResult other)
        {
            // ISample is an interface, so == here compares references: two results are equal only
            // when they hold the same sample object, or both hold none.
            return (ReferenceEquals(objA: other, objB: null) == false) &&
                   (sample == other.sample);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // A null argument or an object of another type becomes null through as, and Equals
            // then reports not equal.
            return (this.Equals(other: obj as OrderInvalidSampleOperationResult));
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash only tells whether a sample is set. Equal results share one sample
            // reference, so they always hash alike; every result with a sample gets 1 and every
            // one without gets 0.
            if (sample != null)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Only the sample is printed, and a null sample gives an empty string.
            return string.Format(CultureInfo.CurrentCulture,
                                 format: "{0}",
                                 arg0: sample);
        }

        #endregion
    }
}
