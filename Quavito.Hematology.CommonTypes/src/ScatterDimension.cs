namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// To define the scatter dimension with type and dimension value.
    /// </summary>
    [DataContract(Namespace = "http://hemo-data.example/")]
    public class ScatterDimension : IEquatable<ScatterDimension>, ICloneable
    {
        /// <summary>
        /// Define the value for this dimension.
        /// </summary>
        private int value;

        /// <summary>
        /// Define the type of dimension.
        /// </summary>
        private DimensionType type = DimensionType.Invalid;

        /// <summary>
        /// Initializes a new instance of the ScatterDimension class.
        /// </summary>
        /// <param name="srcType">The type of dimension.</param>
        /// <param name="srcValue">The value to initialize the value to.</param>
        public ScatterDimension(DimensionType srcType, int srcValue)
        {
            // Neither argument is checked. An Invalid or undefined type is stored as given and is
            // later reported by IsCorrupted.
            this.type = srcType;
            this.value = srcValue;
        }

        /// <summary>
        /// Initializes a new instance of the ScatterDimension class.
        /// </summary>
        /// <param name="src">The object from it create this new one.</param>
        public ScatterDimension(ScatterDimension src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // Both fields are values, so the copy is independent of its source.
            this.type = src.type;
            this.value = src.value;
        }

        /// <summary>
        /// Gets or sets the Type property.
        /// </summary>
        [DataMember]
        public DimensionType Type
        { 
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// Gets or sets the Value property.
        /// </summary>
        [DataMember]
        public int Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Overloads operator ==.
        /// </summary>
        /// <param name="obj1">First object.</param>
        /// <param name="obj2">Second object.</param>
        /// <returns>If the two objects are completely same return true, else false.</returns>
        public static bool operator == (ScatterDimension obj1, ScatterDimension obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Overloads operator !=.
        /// </summary>
        /// <param name="obj1">First object.</param>
        /// <param name="obj2">Second object.</param>
        /// <returns>If the two objects are not completely same return true, else false.</returns>
        public static bool operator != (ScatterDimension obj1, ScatterDimension obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Checking if the field is corruption.
        /// </summary>
        /// <returns>If the data is corrupted return true, else return false.</returns>
        public bool IsCorrupted()
        {
            // Only the type is checked. Any Value, including a negative one, passes.
            return !this.type.IsValid();
        }

        /// <summary>
        /// Create a memory copy of this object.
        /// </summary>
        /// <returns>A memory copy of this object.</returns>
        public object Clone()
        {
            // Clone goes through the copy constructor, so the result shares nothing with this
            // object.
            return new ScatterDimension(this);
        }

        /// <summary>
        /// Determine whether this object is equal to the parameter.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>Return true if equal else false.</returns>
        public bool Equals(ScatterDimension other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Dimensions are equal only when both Value and Type match, so Fsc 256 and Ssc 256
            // differ.
            return this.Value == other.Value && this.Type == other.Type;
        }

        /// <summary>
        /// Determine whether this object is equal to the parameter.
        /// </summary>
        /// <param name="obj">Another object.</param>
        /// <returns>Return true if equal else false.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ScatterDimension);
        }

        /// <summary>
        /// Gets hash code of this dimension.
        /// </summary>
        /// <returns>Hash code of this dimension.</returns>
        public override int GetHashCode()
        {
            // Equal dimensions share a Value, so hashing Value alone agrees with Equals. Changing
            // Value while the object sits in a hashed collection changes its hash there.
            return this.value.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "ScatterDimension(Value={0}, Type={1})", this.Value, this.Type);
        }
    }
}
