namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Represents rack order data
    /// </summary>
    [DataContract(Namespace = "http://labxpert.example/")]
    public class RackOrder : ICloneable, IEquatable<RackOrder>
    {
        public RackOrder()
        {
        }

        /// <summary>
        /// All properties are enums, integers, booleans or strings, so copying them one by one
        /// gives a fully separate copy.
        /// </summary>
        public RackOrder(RackOrder src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            this.RackType = src.RackType;
            this.StartRange = src.StartRange;
            this.EndRange = src.EndRange;
            this.AnalyseItems = src.AnalyseItems;
            this.Code = src.Code;
            this.IsReexamRack = src.IsReexamRack;
        }

        [DataMember]
        public RackType RackType
        {
            get;
            set;
        }

        [DataMember]
        public int StartRange
        {
            get;
            set;
        }

        [DataMember]
        public int EndRange
        {
            get;
            set;
        }

        [DataMember]
        public string AnalyseItems
        {
            get;
            set;
        }

        [DataMember]
        public bool IsReexamRack
        {
            get;
            set;
        }

        /// <summary>
        /// Not a DataMember, so it is not sent in service calls, yet Equals still compares it.
        /// </summary>
        public string Code
        {
            get;
            set;
        }

        /// <summary>
        /// Factory racks are always special. Manual racks are special only when they are re-exam
        /// racks. Other rack types never are.
        /// </summary>
        public bool IsSpecial
        {
            get { return RackType == RackType.Factory || (RackType == RackType.Manual && IsReexamRack); }
        }

        /// <summary>
        /// Checks whether two instances of <see cref="RackOrder"/> are equal.
        /// </summary>
        /// <param name="obj1">The first instance to be checked for equality.</param>
        /// <param name="obj2">The second instance to be checked for equality.</param>
        /// <returns><b>True</b> if the two objects have the same contents; otherwise returns <b>false</b>.</returns>
        public static bool operator ==(RackOrder obj1, RackOrder obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Checks whether two instances of <see cref="RackOrder"/> are different.
        /// </summary>
        /// <param name="obj1">The first instance to be checked for difference.</param>
        /// <param name="obj2">The second instance to be checked for difference.</param>
        /// <returns><b>True</b> if the two objects have different contents; otherwise returns <b>false</b>.</returns>
        public static bool operator !=(RackOrder obj1, RackOrder obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Creates a new <see cref="RackOrder"/> instance that is a copy of the specified instance.
        /// </summary>
        /// <returns>A new instance of <see cref="RackOrder"/> that is the copy of this instance.</returns>
        public object Clone()
        {
            return new RackOrder(this);
        }

        /// <summary>
        /// Checks whether contents of the specified instance are equal to the contents of this instance.
        /// </summary>
        /// <param name="other">The instance to be checked for equality.</param>
        /// <returns>
        /// <b>True</b> if the contents(property values) of the specified instance are the equal to the contents(property values) of this instance;
        /// otherwise returns <b>false</b>.
        /// </returns>
        public bool Equals(RackOrder other)
        {
            // ReferenceEquals is used because == is overloaded and would route back into this
            // comparison.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return this.RackType == other.RackType
                && this.StartRange == other.StartRange
                && this.EndRange == other.EndRange
                && this.AnalyseItems == other.AnalyseItems
                && this.Code == other.Code
                && this.IsReexamRack == other.IsReexamRack;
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
            return this.Equals(obj as RackOrder);
        }

        /// <summary>
        /// Returns the hash code of this instance.
        /// </summary>
        /// <returns>The hash code of this instance.</returns>
        public override int GetHashCode()
        {
            // Equal orders always share a rack type, so the hash stays consistent with Equals. All
            // orders of the same type share one hash value.
            return (int)this.RackType;
        }

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>The string representation of this instance.</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "RackOrder(RackType={0}, StartRange={1}, EndRange={2}, AnalyseItems={3}, Code={4}, IsReexamRack={5})",
                this.RackType, this.StartRange, this.EndRange, this.AnalyseItems, this.Code, this.IsReexamRack);
        }
    }
}
