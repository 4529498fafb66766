namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Globalization;

    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Describes the result of a tube matching attempt.
    /// </summary>
    public class CommonMatchSampleResultEntry : IEquatable<CommonMatchSampleResultEntry>
    {
        /// <summary>
        /// Backing field for the <see cref="MatchResult"/> property.
        /// </summary>
        private MatchResult matchResult;
       
        private Test matchedTestInternal;
        internal Test MatchedTestInternal
        {
            get { return this.matchedTestInternal; }
            set { this.matchedTestInternal = value; }
        }
        /// <summary>
        /// Gets or sets the result of the tube matching. E.g. if a match
        /// has been found, if the match is ambigous, etc.
        /// </summary>
        public MatchResult MatchResult
        {
            get
            {
                return this.matchResult;
            }
            internal set
            {
                this.matchResult = value;               
            }
        }

        /// <summary>
        /// Read-only public view of the matched test; only code in this assembly can set it,
        /// through MatchedTestInternal.
        /// </summary>
        public ITest MatchedTest
        {
            get { return this.matchedTestInternal; }
        }
        /// <summary>
        /// Equal operator.
        /// </summary>
        /// <param name="obj1">First object</param>
        /// <param name="obj2">Second object</param>
        /// <returns>True or false</returns>
        public static bool operator ==(CommonMatchSampleResultEntry obj1, CommonMatchSampleResultEntry obj2)
        {
            // Both operators delegate to ObjectHelper.Equals rather than calling Equals directly.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Not Equal operator.
        /// </summary>
        /// <param name="obj1">First object</param>
        /// <param name="obj2">Second object</param>
        /// <returns>True or false</returns>
        public static bool operator !=(CommonMatchSampleResultEntry obj1, CommonMatchSampleResultEntry obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Returns a hash code for the current instance.
        /// </summary>
        /// <returns>A hash code for the current instance.</returns>
        public override int GetHashCode()
        {
            // Uses only MatchResult, which stays consistent with Equals because equal entries
            // always share MatchResult. Entries that differ only by test collide in hash-based
            // collections.
            return this.MatchResult.GetHashCode();
        }


        #region Public Methods
        /// <summary>
        /// Determines whether another object is equal to this instance.
        /// </summary>
        /// <param name="other">
        /// The object to compare with the current object.
        /// </param>
        /// <returns>
        /// true if the specified object object is equal to this instance; otherwise, false.
        /// </returns>
        public bool Equals(CommonMatchSampleResultEntry other)
        {
            // ReferenceEquals is used so the null check does not go through this type's overloaded
            // == operator.
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // The matched test is compared with Test's own == operator, not through ITest.
            return this.matchResult == other.matchResult && this.matchedTestInternal == other.matchedTestInternal;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with the current object.
        /// </param>
        /// <returns>
        /// true if the specified object object is equal to this instance; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // An object of another type becomes null through "as" and therefore compares unequal.
            return this.Equals(obj as CommonMatchSampleResultEntry);
        }
        #endregion

        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "({0}, {1})",
                this.matchResult,
                this.matchedTestInternal );
        }
    }
}
