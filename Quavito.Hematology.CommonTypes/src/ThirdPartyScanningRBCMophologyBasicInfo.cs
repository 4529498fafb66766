/*
 * A serializable value object holding one red-cell morphology count from a third-party scan, with
 * copy-constructor cloning and with equality and hashing based only on that count.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    #region THIRD PARTY SCANNING RBC MORPHOLOGY BASIC INFO CLASS

    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class ThirdPartyScanningRBCMophologyBasicInfo : ICloneable, IEquatable<ThirdPartyScanningRBCMophologyBasicInfo>
    {
        /// <summary>
        /// Defaults to 0 for a new instance.
        /// </summary>
        private int count;

        #region CONSTRUCT / CLONE / OVERLOAD

        public ThirdPartyScanningRBCMophologyBasicInfo()
        {
        }

        /// <summary>
        /// Throws on a null source; Clone builds its copy through this constructor.
        /// </summary>
        public ThirdPartyScanningRBCMophologyBasicInfo(ThirdPartyScanningRBCMophologyBasicInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.count = src.count;
        }

        #endregion

        #region PUBLIC PROPERTY

        [DataMember]
        public int Count
        {
            get { return this.count; }
            set { this.count = value; }
        }

        #endregion

        /// <summary>
        /// Both operators delegate to ObjectHelper.Equals rather than calling this type's Equals
        /// directly.
        /// </summary>
        public static bool operator ==(ThirdPartyScanningRBCMophologyBasicInfo obj1, ThirdPartyScanningRBCMophologyBasicInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ThirdPartyScanningRBCMophologyBasicInfo obj1, ThirdPartyScanningRBCMophologyBasicInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region PUBLIC METHODS

        public object Clone()
        {
            return new ThirdPartyScanningRBCMophologyBasicInfo(this);
        }

        public bool Equals(ThirdPartyScanningRBCMophologyBasicInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Two instances are equal exactly when their counts match.
            if (this.count == other.count)
            {
                return true;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ThirdPartyScanningRBCMophologyBasicInfo);
        }

        /// <summary>
        /// The count itself serves as the hash, so equal objects always hash equal.
        /// </summary>
        public override int GetHashCode()
        {
            return this.count;
        }

        public override string ToString()
        {
            // Formatted with the current culture, e.g.
            // "HemaScanningRBCMophologyBasicInfo(count=3)".
            return string.Format(CultureInfo.CurrentCulture, "HemaScanningRBCMophologyBasicInfo(count={0})", this.count);
        }

        #endregion

    }

    #endregion

}
