namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    /// <summary>
    /// Provides properties for consistency group change events.
    /// </summary>
    public class ConsistencyGroupEventArgs : EventArgs
    {
        #region FIELD

        /// <summary>
        /// The consistency group
        /// </summary>
        private IConsistencyGroup group;

        #endregion
        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the ConsistencyGroupEventArgs class.
        /// </summary>
        /// <param name="srcGroup">The group.</param>
        public ConsistencyGroupEventArgs(IConsistencyGroup srcGroup)
        {
            // The group is required because Identifier reads it without a null check.
            if (srcGroup == null)
            {
                throw new ArgumentNullException("srcGroup");
            }

            this.group = srcGroup;
        }

        #endregion
        #region PROPERTY

        /// <summary>
        /// Gets the ConsistencyGroup.
        /// </summary>
        public IConsistencyGroup Group
        {
            get
            {
                return this.group;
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
                // The group's current identifier is read on each call; it is not stored when the
                // event arguments are built.
                return this.group.Identifier;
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
                "ConsistencyGroupEventArgs(Identifier = {0}",
                this.Identifier);
        }
        #endregion
    }
}
