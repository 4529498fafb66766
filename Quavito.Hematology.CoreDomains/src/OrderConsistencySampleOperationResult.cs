using System;
using System.Globalization;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// OrderConsistencySampleOperationResult
    /// </summary>
    public class OrderConsistencySampleOperationResult : IEquatable<OrderConsistencySampleOperationResult>
    {
        #region Properties

        /// <summary>
        /// Gets the consistency sample.
        /// </summary>
        /// <value>The ISample.</value>
        public IConsistencySample ConsistencySample
        {
            get { return consistencySample; }
            // The consistency sample can be set only within this assembly.
            internal set { consistencySample = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The OrderSampleOperationType.</value>
        public OrderSampleOperationType Type
        {
            get { return type; }
            // Type, SkipAnalyze and AnalyzeMode are public and take part in Equals but not in
            // GetHashCode, so changing them leaves the hash unchanged.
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

        /// <summary>
        /// Gets or sets the analyze mode.
        /// </summary>
        /// <value>The analyze mode.</value>
        public string AnalyzeMode
        {
            get { return analyzeMode; }
            set { analyzeMode = value; }
        }

        private IConsistencySample consistencySample;
        private OrderSampleOperationType type;
        private bool skipAnalyze;
        /// <summary>
        /// It starts empty so a fresh result never has a null mode, though the public setter still
        /// accepts null.
        /// </summary>
        private string analyzeMode = string.Empty;

        #endregion

        #region Public Functions

        #region Equals function
        /// <summary>
        /// Determines whether the specified <see cref="OrderConsistencySampleOperationResult" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="OrderConsistencySampleOperationResult" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="OrderConsistencySampleOperationResult" /> is equal to this instance;
        /// otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(OrderConsistencySampleOperationResult other)
        {
            // This class declares no == operator, so == between two results compares references;
            // call Equals for field comparison. The consistency sample must be the same object,
            // and analyzeMode uses string ==, an ordinal case-sensitive match, so null and empty
            // differ.
            return (ReferenceEquals(objA: other, objB: null) == false) &&
                   ReferenceEquals(objA: this.consistencySample, objB: other.consistencySample) &&
                   (this.type == other.type) &&
                   (this.skipAnalyze == other.skipAnalyze) &&
                   (this.analyzeMode == other.analyzeMode);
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
            // The as cast maps null or a foreign type to null, which compares unequal.
            return (this.Equals(other: obj as OrderConsistencySampleOperationResult));
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes only from the consistency sample, which equal results share by
            // reference, so they always hash alike.
            IConsistencySample objA = consistencySample;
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
            // This uses current-culture formatting, and a null sample or mode prints as empty.
            return string.Format(CultureInfo.CurrentCulture,
                                     "OrderConsistencySampleOperationResult(sample={0}, type={1}, skipAnalyze={2}, analyzeMode is {3})",
                                 consistencySample, type, skipAnalyze, analyzeMode);
        }

        #endregion
    }
}
