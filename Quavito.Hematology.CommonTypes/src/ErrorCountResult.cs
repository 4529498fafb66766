using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Error count result.
    /// </summary>
    public class ErrorCountResult : IEquatable<ErrorCountResult>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ErrorCountResult class.
        /// </summary>
        public ErrorCountResult()
        { }

        #endregion

        #region Public properties

        /// <summary>
        /// Analyse time
        /// </summary>
        private DateTime? analyseTime = null;

        /// <summary>
        /// Inner ID
        /// </summary>
        private string innerID = string.Empty;

        /// <summary>
        /// The analyze sample ID
        /// </summary>
        private string sampleID = string.Empty;

        /// <summary>
        /// Instrument serial number
        /// </summary>
        private string instrumentSerialNo = string.Empty;

        /// <summary>
        /// Gets or sets the analyse time.
        /// </summary>
        public DateTime? AnalyseTime
        {
            // Null until assigned. A null time still takes part in equality.
            get { return this.analyseTime; }
            set { this.analyseTime = value; }
        }

        /// <summary>
        /// Gets or sets the InnerI D.
        /// </summary>
        public string InnerID
        {
            get { return this.innerID; }
            set { this.innerID = value; }
        }

        /// <summary>
        /// Gets or sets the Sample ID.
        /// </summary>
        public string SampleID
        {
            get { return this.sampleID; }
            set { this.sampleID = value; }
        }

        /// <summary>
        /// Gets or sets instrument serial number.
        /// </summary>
        public string InstrumentSerialNo
        {
            get { return this.instrumentSerialNo; }
            set { this.instrumentSerialNo = value; }
        }

        #endregion

        #region IEquatable<ErrorCountResult> Members

        /// <summary>
        /// Determines whether the given ErrorCountResult equals the current ErrorCountResult instance.
        /// </summary>
        /// <param name="other">ErrorCountResult object to compare with the current instance</param>
        /// <returns>
        /// <c>true</c> if the specified ErrorCountResult is equal to the current ErrorCountResult; 
        /// otherwise, <c>false</c>
        /// </returns>
        public bool Equals(ErrorCountResult other)
        {
            // A null argument never equals an instance.
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // All four fields must match. Two null analyse times are equal, but a null time and a
            // set time are not. The IDs compare ordinally and case-sensitively, so "a1" and "A1"
            // differ.
            return this.AnalyseTime == other.AnalyseTime
                && this.InnerID == other.InnerID
                && this.InstrumentSerialNo == other.InstrumentSerialNo
                && this.SampleID == other.SampleID;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = (hash * 23) + this.analyseTime.GetHashCode();
                hash = (hash * 23) + (this.innerID != null ? this.innerID.GetHashCode() : 0);
                hash = (hash * 23) + (this.instrumentSerialNo != null ? this.instrumentSerialNo.GetHashCode() : 0);
                hash = (hash * 23) + (this.sampleID != null ? this.sampleID.GetHashCode() : 0);
                return hash;
            }
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>
        /// <c>true</c> if obj and this instance are the same type and represent the same value; 
        /// otherwise, <c>false</c>
        /// </returns>
        public override bool Equals(object obj)
        {
            // An object of any other type becomes null through the as cast and compares unequal.
            return this.Equals(obj as ErrorCountResult);
        }

        #endregion

        #region Static Operator

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The first object to compare</param>
        /// <param name="obj2">The second object to compare</param>
        /// <returns>
        ///     <c>true</c> if the two objects are equal;
        /// otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==(ErrorCountResult obj1, ErrorCountResult obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The first object to compare</param>
        /// <param name="obj2">The second object to compare</param>
        /// <returns>
        ///     <c>true</c> if the two objects are not equal;
        /// otherwise, <c>false</c>.
        /// </returns>
        public static bool operator !=(ErrorCountResult obj1, ErrorCountResult obj2)
        {
            // Kept as the exact negation of the same call that == uses.
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Uses the current culture, so the time prints in the local format. A null time prints
            // as an empty string.
            return string.Format(CultureInfo.CurrentCulture, "ErrorCountResult(sampleID={0}, innerID={1}, instrumentSerialNo={2}, analyseTime={3})", this.sampleID, this.innerID, this.instrumentSerialNo, this.analyseTime);
        }
    }
}
