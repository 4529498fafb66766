/*
 * Event data carrying one identifier string, fixed at construction and not settable from outside.
 * The constructor accepts null or empty without checking. ToString uses the invariant culture, so
 * its output does not vary with locale.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Globalization;

    public class UserEventArgs : EventArgs
    {
        #region Constructors
        public UserEventArgs(string identifier)
        {
            Identifier = identifier;
        }

        #endregion

        #region Properties
        public string Identifier { get; private set; }
        #endregion
        #region public method
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "UserEventArgs(Identifier = {0})",
                this.Identifier);
        }
        #endregion
    }
}
