/*
 * A serializable value object holding one free-text remark, with copy-constructor cloning and
 * value equality based only on that remark.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    #region REPORT_OBSERVATION_INFO CLASS

    [DataContract(Namespace = "http://quavito.labxpert.com/")]
    public class ReportObservationInfo : ICloneable, IEquatable<ReportObservationInfo>
    {
        /// <summary>
        /// Starts as an empty string but can be set to null through Remark; Equals, GetHashCode and
        /// ToString all handle null.
        /// </summary>
        private string remark = string.Empty;

        #region CONSTRUCT / CLONE / OVERLOAD

        public ReportObservationInfo()
        {
        }

        /// <summary>
        /// Throws on a null source; Clone builds its copy through this constructor.
        /// </summary>
        public ReportObservationInfo(ReportObservationInfo src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            this.remark = src.remark;
        }

        #endregion

        #region PUBLIC PROPERTY

        [DataMember]
        public string Remark
        {
            get { return this.remark; }
            set { this.remark = value; }
        }

        #endregion

        /// <summary>
        /// Both operators delegate to ObjectHelper.Equals rather than calling this type's Equals
        /// directly.
        /// </summary>
        public static bool operator ==(ReportObservationInfo obj1, ReportObservationInfo obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ReportObservationInfo obj1, ReportObservationInfo obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #region PUBLIC METHODS

        public object Clone()
        {
            return new ReportObservationInfo(this);
        }

        public bool Equals(ReportObservationInfo other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Uses ordinal string equality: two null remarks are equal, but a null remark and an
            // empty one are not.
            if (this.remark == other.remark)
            {
                return true;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ReportObservationInfo);
        }

        /// <summary>
        /// Derived from the remark alone, matching Equals; a null remark hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.remark != null)
            {
                return this.remark.GetHashCode();
            }

            return 0;
        }

        public override string ToString()
        {
            // Gives an empty string for a null remark, so the result is never null.
            if (this.remark != null)
            {
                return this.remark;
            }

            return string.Empty;
        }

        #endregion
    }

    #endregion
}
