using System;
using System.Globalization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// OrderSampleOperationResult
    /// </summary>
    public class OrderSampleOperationResult : IEquatable<OrderSampleOperationResult>
    {
        #region Properties

        /// <summary>
        /// Gets the sample.
        /// </summary>
        public ISample Sample
        {
            get { return sample; }
            // Sample and History can be set only within this assembly.
            internal set { sample = value; }
        }

        /// <summary>
        /// Gets the history.
        /// </summary>
        /// <value>The history.</value>
        public ISampleHistory History
        {
            get { return history; }
            internal set { history = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public OrderSampleOperationType Type
        {
            get { return type; }
            // Type and SkipAnalyze are publicly writable and take part in Equals but not in
            // GetHashCode, so changing them alters equality without moving the hash.
            set { type = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [skip analyze].
        /// </summary>
        /// <value><c>true</c> if [skip analyze]; otherwise, <c>false</c>.</value>
        public bool SkipAnalyze
        {
            get { return skipAnalyze; }
            set { skipAnalyze = value; }
        }

        private ISample sample;
        private ISampleHistory history;
        private OrderSampleOperationType type;
        private bool skipAnalyze;

        #endregion

        #region Operators

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The first OrderSampleOperationResult obj.</param>
        /// <param name="obj2">The second OrderSampleOperationResult obj.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(OrderSampleOperationResult obj1, OrderSampleOperationResult obj2)
        {
            return ObjectHelper.Equals<OrderSampleOperationResult>(obj1, obj2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The first OrderSampleOperationResult obj.</param>
        /// <param name="obj2">The second OrderSampleOperationResult obj.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(OrderSampleOperationResult obj1, OrderSampleOperationResult obj2)
        {
            // This negates the same helper call, keeping == and != consistent.
            return ObjectHelper.Equals<OrderSampleOperationResult>(obj1, obj2) == false;
        }

        #endregion

        #region Public Functions

        #region Equals function
        /// <summary>
        /// Determines whether the specified <see cref="OrderSampleOperationResult" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="OrderSampleOperationResult" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="OrderSampleOperationResult" /> is equal to this instance;
        /// otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(OrderSampleOperationResult other)
        {
            // Sample and history must be the very same objects, not merely equal ones, while type
            // and skipAnalyze are compared by value. A null other is never equal.
            return (ReferenceEquals(objA: other, objB: null) == false) &&
                   ReferenceEquals(objA: this.sample, objB: other.sample) &&
                   ReferenceEquals(objA: this.history, objB: other.history) &&
                   (this.type == other.type) &&
                   (this.skipAnalyze == other.skipAnalyze);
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
            // Null or another type turns into null through as and compares unequal.
            return (this.Equals(other: obj as OrderSampleOperationResult));
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from the sample alone. Equal results share the same sample reference,
            // so they hash alike even though history, type and skipAnalyze are ignored here.
            ISample objA = sample;
            if (ReferenceEquals(objA: objA, objB: null) == false)
            {
                return objA.GetHashCode();
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // This uses the current culture, and a null sample or history prints as empty.
            return string.Format(CultureInfo.CurrentCulture,
                                     "OrderSampleOperationResult(sample={0}, history={1}, type={2}),skipAnalyze={3}",
                                 sample, history, type, skipAnalyze);
        }

        #endregion
    }
}
