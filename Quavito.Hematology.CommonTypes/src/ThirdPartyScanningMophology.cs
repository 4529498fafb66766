namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Represents a 3rd party slide scanning abnormal morphology on CBC.
    /// </summary>
    [DataContract(Namespace = "http://labservice.example/", Name = "ThirdPartyScanningMophology")]
    public class ThirdPartyScanningMophology : ICloneable, IEquatable<ThirdPartyScanningMophology>
    {
        /// <summary>
        /// The precision of the percentage.
        /// </summary>
        public const int PercentagePrecision = 1;

        /// <summary>
        /// The unit of the percentage.
        /// </summary>
        public const string PercentageUnit = "%";

        /// <summary>
        /// Stores the mophology type.
        /// </summary>
        private string type = string.Empty;

        /// <summary>
        /// Stores the grade of the abnormal morphology.
        /// </summary>
        private int count;

        /// <summary>
        /// Stores the percentage of the abnormal morphology.
        /// </summary>
        private double? percentage;

        /// <summary>
        /// Stores the flag of the abnormal morphology.
        /// </summary>
        private string flag = string.Empty;

        /// <summary>
        /// Stores the absolute value of the abnormal morphology.
        /// </summary>
        private object absoluteValue;

        /// <summary>
        /// Stores the absolute unit of the value.
        /// </summary>
        private string absoluteUnit = string.Empty;

        /// <summary>
        /// Initializes a new instance of the ThirdPartyScanningMophology class.
        /// </summary>
        public ThirdPartyScanningMophology()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ThirdPartyScanningMophology class.
        /// </summary>
        /// <param name="src">
        /// The source object to copy from.
        /// </param>
        public ThirdPartyScanningMophology(ThirdPartyScanningMophology src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // All six fields are copied, so the new instance compares equal to src under Equals
            // and has the same hash code.
            this.type = src.type;
            this.count = src.count;
            this.percentage = src.percentage;
            this.flag = src.flag;
            // Only the reference is copied. If the absolute value is a mutable reference type, the
            // copy and the source share it.
            this.absoluteValue = src.absoluteValue;
            this.absoluteUnit = src.absoluteUnit;
        }

        /// <summary>
        /// Gets or sets the mophology type.
        /// </summary>
        [DataMember]
        public string Type
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
            }
        }

        /// <summary>
        /// Gets or sets the count of the abnormal morphology.
        /// </summary>
        [DataMember]
        public int Count
        {
            get
            {
                return this.count;
            }

            set
            {
                this.count = value;
            }
        }

        /// <summary>
        /// Gets or sets the percentage of the abnormal morphology.
        /// </summary>
        [DataMember]
        public double? Percentage
        {
            get
            {
                return this.percentage;
            }

            set
            {
                this.percentage = value;
            }
        }

        /// <summary>
        /// Gets or sets the flag of the abnormal morphology.
        /// </summary>
        [DataMember]
        public string Flag
        {
            get
            {
                return this.flag;
            }

            set
            {
                this.flag = value;
            }
        }

        /// <summary>
        /// Gets or sets the absolute value of the abnormal morphology.
        /// </summary>
        [DataMember]
        public object AbsoluteValue
        {
            get
            {
                return this.absoluteValue;
            }

            set
            {
                this.absoluteValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the absolute unit.
        /// </summary>
        [DataMember]
        public string AbsoluteUnit
        {
            get
            {
                return this.absoluteUnit;
            }

            set
            {
                this.absoluteUnit = value;
            }
        }

        /// <summary>
        /// Indicates whether the values of two objects are equal.
        /// </summary>
        /// <param name="obj1">
        /// The first object to be compared.
        /// </param>
        /// <param name="obj2">
        /// The second object to be compared.
        /// </param>
        /// <returns>
        /// true if the values of obj1 and obj2 are equal; false, otherwise.
        /// </returns>
        public static bool operator ==(ThirdPartyScanningMophology obj1, ThirdPartyScanningMophology obj2)
        {
            // Null operands are handled by ObjectHelper.Equals. Writing obj1 == obj2 here would
            // call this operator again.
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Indicates whether the values of two objects are not equal.
        /// </summary>
        /// <param name="obj1">
        /// The first object to be compared.
        /// </param>
        /// <param name="obj2">
        /// The second object to be compared.
        /// </param>
        /// <returns>
        /// true if the values of obj1 and obj2 are not equal; false, otherwise.
        /// </returns>
        public static bool operator !=(ThirdPartyScanningMophology obj1, ThirdPartyScanningMophology obj2)
        {
            // This is the exact negation of ==, so the two operators always agree.
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>
        /// The cloned instance.
        /// </returns>
        public object Clone()
        {
            // The copy is made through the copy constructor and shares the absolute value in the
            // same way.
            return new ThirdPartyScanningMophology(this);
        }

        #region IEquatable<ScanningMophology> Members

        /// <summary>
        /// Determines whether this instance equals to another.
        /// </summary>
        /// <param name="other">
        /// The object to compare to.
        /// </param>
        /// <returns>
        /// true if the current object is equal to the other parameter; otherwise, false.
        /// </returns>
        public bool Equals(ThirdPartyScanningMophology other)
        {
            // ReferenceEquals is used because == on this type is overloaded. Two null percentages
            // count as equal; a null and a value do not. object.Equals compares the absolute
            // values by their own Equals and treats two nulls as equal, so a boxed int 5 and a
            // boxed double 5.0 are not equal.
            return !ReferenceEquals(other, null)
                && this.type == other.type
                && this.count == other.count
                && this.percentage == other.percentage
                && this.flag == other.flag
                && object.Equals(this.absoluteValue, other.absoluteValue)
                && this.absoluteUnit == other.absoluteUnit;
        }

        #endregion

        /// <summary>
        /// Determines whether this instance equals to a certain object.
        /// </summary>
        /// <param name="obj">
        /// The object to compare to.
        /// </param>
        /// <returns>
        /// true if the current object is equal to the other parameter; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // A null, or an object that is not a ThirdPartyScanningMophology, becomes null through
            // "as" and so compares unequal.
            return this.Equals(obj as ThirdPartyScanningMophology);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>
        /// The hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashing only the type stays consistent with Equals, since equal instances always
            // have the same type. Instances that differ in other fields share a hash code.
            return this.type.GetHashCode();
        }

        /// <summary>
        /// Gets the string representation of the scanning mophology.
        /// </summary>
        /// <returns>
        /// The string representation.
        /// </returns>
        public override string ToString()
        {
            // Formats with the current culture, so the percentage may print with a comma as
            // decimal separator. A null percentage or absolute value prints as empty text.
            return string.Format(
                CultureInfo.CurrentCulture,
                "HemaScanningMophology(type={0}, count={1}, percentage={2}, flag={3}, absoluteValue={4}, absoluteUnit={5}.)",
                this.type,
                this.count,
                this.percentage,
                this.flag,
                this.absoluteValue,
                this.absoluteUnit);
        }
    }
}
