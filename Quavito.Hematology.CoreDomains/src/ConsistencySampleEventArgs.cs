namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    /// <summary>
    /// Provides properties for sample change events.
    /// </summary>
    public class ConsistencySampleEventArgs : EventArgs
    {
        #region FIELD

        /// <summary>
        /// the consistency sample
        /// </summary>
        private IConsistencySample sample;

        #endregion
        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the ConsistencySampleEventArgs class.
        /// </summary>
        /// <param name="srcSample">The sample.</param>
        public ConsistencySampleEventArgs(IConsistencySample srcSample)
        {
            // The sample is required because Identifier reads it without a null check.
            if (srcSample == null)
            {
                throw new ArgumentNullException("srcSample");
            }

            this.sample = srcSample;
        }

        #endregion
        #region PROPERTY

        /// <summary>
        /// Gets the Sample.
        /// </summary>
        public IConsistencySample Sample
        {
            get
            {
                return this.sample;
            }
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        [SuppressMessage("Performance", "CA1807", Justification = "Use in SampleChanged event")]
        public string Identifier
        {
            get
            {
                // The sample's current identifier is read on each call; it is not captured at
                // construction.
                return this.sample.Identifier;
            }
        }

        #endregion

        #region METHOD

        /// <summary>
        /// Returns a String that represents the current Object.
        /// </summary>
        /// <returns>A String that represents the current Object.</returns>
        public override string ToString()
        {
            // The invariant culture keeps this text the same under every locale.
            return string.Format(
                CultureInfo.InvariantCulture,
                "ConsistencySampleEventArgs(Identifier = {0}",
                this.Identifier);
        }
        #endregion
    }
}
