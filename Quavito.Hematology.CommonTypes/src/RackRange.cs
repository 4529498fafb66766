namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Define the area of the rack of the sample barcoder matched with.
    /// </summary>
    [DataContract(Namespace = "http://hemo-data.example/")]
    public class RackRange : ICloneable, IEquatable<RackRange>
    {
        /// <summary>
        /// The start position of the range.
        /// </summary>
        private int? startRange = null;

        /// <summary>
        /// The end position of the range.
        /// </summary>
        private int? endRange = null;

        /// <summary>
        /// Initializes a new instance of the RackRange class.
        /// </summary>
        public RackRange()
        {
        }

        /// <summary>
        /// Initializes a new instance of the RackRange class.
        /// </summary>
        /// <param name="src">The object from it create this new one.</param>
        public RackRange(RackRange src)
        {
            // The copy takes both bounds by value, so later edits to either range do not affect
            // the other.
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            this.startRange = src.startRange;
            this.endRange = src.endRange;
        }

        /// <summary>
        /// Gets or sets Start position of the range.
        /// </summary>
        [DataMember]
        public int? StartRange
        { 
            get { return this.startRange; }
            set { this.startRange = value; }
        }

        /// <summary>
        /// Gets or sets End position of the range.
        /// </summary>
        [DataMember]
        public int? EndRange
        {
            get { return this.endRange; }
            set { this.endRange = value; }
        }

        /// <summary>
        /// Overloads operator ==.
        /// </summary>
        /// <param name="obj1">First object.</param>
        /// <param name="obj2">Second object.</param>
        /// <returns>If the two objects are completely same return true, else false.</returns>
        public static bool operator == (RackRange obj1, RackRange obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Overloads operator !=.
        /// </summary>
        /// <param name="obj1">First object.</param>
        /// <param name="obj2">Second object.</param>
        /// <returns>If the two objects are not completely same return true, else false.</returns>
        public static bool operator != (RackRange obj1, RackRange obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// To check the rackId is in the range.
        /// </summary>
        /// <param name="srcRackId">The rack id to check.</param>
        /// <returns>Return true if the rackId is in the range.</returns>
        public bool IsInRangRack(int? srcRackId)
        {
            // A missing rack id is never in range, even when both bounds are null.
            if (!srcRackId.HasValue)
            {
                return false;
            }

            // A null bound leaves that side open, and a set bound is inclusive. With StartRange
            // null and EndRange 10, rack 10 is in range and rack 11 is not.
            if (!this.StartRange.HasValue && this.EndRange.HasValue)
            {
                return srcRackId <= this.EndRange && srcRackId.HasValue && EndRange.HasValue;
            }
            else if (!this.StartRange.HasValue && !this.EndRange.HasValue)
            {
                // With neither bound set, every rack id matches.
                return true;
            }
            else if (this.StartRange.HasValue && this.EndRange.HasValue)
            {
                // Both bounds are inclusive, so StartRange 3 and EndRange 5 accept 3, 4 and 5. A
                // start above the end matches nothing.
                return srcRackId >= this.StartRange && srcRackId.HasValue && StartRange.HasValue
                    && srcRackId <= this.EndRange && srcRackId.HasValue && EndRange.HasValue;
            }
            else if (this.StartRange.HasValue && !this.EndRange.HasValue)
            {
                return srcRackId >= this.StartRange && srcRackId.HasValue && StartRange.HasValue;
            }

            return true;
        }

        /// <summary>
        /// Create a memory copy of this object.
        /// </summary>
        /// <returns>A memory copy of this object.</returns>
        public object Clone()
        {
            return new RackRange(this);
        }

        /// <summary>
        /// Determine whether this object is equal to the parameter.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>Return true if equal else false.</returns>
        public bool Equals(RackRange other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Two ranges are equal when both bounds match, with a null bound equal only to a null
            // bound.
            return (this.StartRange == other.StartRange) && (this.EndRange == other.EndRange);
        }

        /// <summary>
        /// Determine whether this object is equal to the parameter.
        /// </summary>
        /// <param name="obj">Another object.</param>
        /// <returns>Return true if equal else false.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as RackRange);
        }

        /// <summary>
        /// Gets hash code for this object.
        /// </summary>
        /// <returns>Hash code for this object.</returns>
        public override int GetHashCode()
        {
            // Equal ranges share their StartRange, so hashing it alone keeps equal ranges on the
            // same hash whenever it is set.
            if (this.StartRange != null)
            {
                return this.StartRange.GetHashCode();
            }

            return this.EndRange.GetHashCode();
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "RackRange(StartRange={0}, EndRange={1})", this.StartRange, this.EndRange);
        }
    }
}
