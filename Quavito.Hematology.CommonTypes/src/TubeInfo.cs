namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Represents tube information, associated with a tube position on the rack.
    /// </summary>
    public class TubeInfo : IEquatable<TubeInfo>, ICloneable
    {
        /// <summary>
        /// Empty defaults let a default instance be hashed and compared without null checks.
        /// </summary>
        private string sampleID = string.Empty;

        private TubePosition position = new TubePosition();

        public TubeInfo()
        {
        }

        /// <summary>
        /// An empty sample ID is rejected just like a null one. The position is stored by
        /// reference, so the caller and this instance share it.
        /// </summary>
        public TubeInfo(string srcSampleID, TubePosition srcPosition)
        {
            if (string.IsNullOrEmpty(srcSampleID))
            {
                throw new ArgumentNullException("srcSampleID");
            }

            if (srcPosition == null)
            {
                throw new ArgumentNullException("srcPosition");
            }

            this.sampleID = srcSampleID;
            this.position = srcPosition;
        }

        /// <summary>
        /// The position is cloned, so the copy can be moved without moving the source. A null
        /// position on the source throws.
        /// </summary>
        public TubeInfo(TubeInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.sampleID = src.sampleID;
            this.position = (TubePosition)src.position.Clone();
        }

        /// <summary>
        /// Gets or sets the sample ID.
        /// </summary>
        /// <value>The sample ID.</value>
        public string SampleID
        {
            get
            {
                return this.sampleID;
            }

            set
            {
                this.sampleID = value;
            }
        }

        /// <summary>
        /// Gets or sets the tube position.
        /// </summary>
        /// <value>The tube position.</value>
        public TubePosition Position
        {
            get
            {
                return this.position;
            }

            set
            {
                this.position = value;
            }
        }

        /// <summary>
        /// Checks whether two instances of <see cref="TubeInfo"/> are equal.
        /// </summary>
        /// <param name="obj1">The first instance to be checked for equality.</param>
        /// <param name="obj2">The second instance to be checked for equality.</param>
        /// <returns><b>True</b> if the two objects have the same contents; otherwise returns <b>false</b>.</returns>
        public static bool operator ==(TubeInfo obj1, TubeInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Checks whether two instances of <see cref="TubeInfo"/> are different.
        /// </summary>
        /// <param name="obj1">The first instance to be checked for difference.</param>
        /// <param name="obj2">The second instance to be checked for difference.</param>
        /// <returns><b>True</b> if the two objects have different contents; otherwise returns <b>false</b>.</returns>
        public static bool operator !=(TubeInfo obj1, TubeInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Creates a new <see cref="TubeInfo"/> instance that is a copy of the specified instance.
        /// </summary>
        /// <returns>A new instance of <see cref="TubeInfo"/> that is the copy of this instance.</returns>
        public object Clone()
        {
            return new TubeInfo(this);
        }

        /// <summary>
        /// Checks whether contents of the specified instance are equal to the contents of this instance.
        /// </summary>
        /// <param name="other">The instance to be checked for equality.</param>
        /// <returns>
        /// <b>True</b> if the contents(property values) of the specified instance are the equal to the contents(property values) of this instance;
        /// otherwise returns <b>false</b>.
        /// </returns>
        public bool Equals(TubeInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // TubePosition's == operator decides how positions compare.
            return this.sampleID == other.sampleID
                && this.position == other.position;
        }

        /// <summary>
        /// Checks whether the specified instance is of the same type with this instance and their contents are equal.
        /// </summary>
        /// <param name="obj">The object to be checked for equality.</param>
        /// <returns>
        /// <b>True</b> if the specified instance is of the same type with this instance
        /// and their contents are equivalent, otherwise returns <b>false</b>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as TubeInfo);
        }

        /// <summary>
        /// Returns the hash code of this instance.
        /// </summary>
        /// <returns>The hash code of this instance.</returns>
        public override int GetHashCode()
        {
            // Only the sample ID is hashed. Equal instances share it, and a null ID set through
            // the property throws here.
            return this.sampleID.GetHashCode();
        }

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>The string representation of this instance.</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "TubeInfo(sampleID={0}, position={1})",
                this.sampleID,
                position);
        }
    }
}
