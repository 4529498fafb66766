namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Pairs an analyzer identifier with its list of IVD filter strings, stored through a data
    /// contract.
    /// </summary>
    [DataContract(Namespace = "http://hemo-data.example/")]
    public class FilterMachine : ICloneable, IEquatable<FilterMachine>
    {
        private string analyzerIdentifier;

        private List<string> filterIVD;

        /// <summary>
        /// Initializes a new instance of the FilterMachine class.
        /// </summary>
        public FilterMachine()
        {
        }

        /// <summary>
        /// Initializes a new instance of the FilterMachine class
        /// </summary>
        /// <param name="src">The object from it create this new one.</param>
        public FilterMachine(FilterMachine src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            this.analyzerIdentifier = src.analyzerIdentifier;
             // Copies the list so that adding or removing filters on the copy leaves the source
             // list untouched. A null list stays null.
             this.filterIVD = src.filterIVD == null ? null : src.filterIVD.Select(f => f).ToList();
        }

        [DataMember]
        public string AnalyzerIdentifier
        {
            get { return this.analyzerIdentifier; }
            set { this.analyzerIdentifier = value; }
        }

        [DataMember]
        public List<string> FilterIVD
        {
            // Returns the stored list itself, so callers that change it change this object's
            // filters.
            get { return this.filterIVD; }
            set { this.filterIVD = value; }
        }

        /// <summary>
        /// Overloads operator ==.
        /// </summary>
        /// <param name="obj1">First object.</param>
        /// <param name="obj2">Second object.</param>
        /// <returns>If the two objects are completely same return true, else false.</returns>
        public static bool operator == (FilterMachine obj1, FilterMachine obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Overloads operator !=.
        /// </summary>
        /// <param name="obj1">First object.</param>
        /// <param name="obj2">Second object.</param>
        /// <returns>If the two objects are not completely same return true, else false.</returns>
        public static bool operator != (FilterMachine obj1, FilterMachine obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Create a memory copy of this object.
        /// </summary>
        /// <returns>A memory copy of this object.</returns>
        public object Clone()
        {
            // Clone goes through the copy constructor, so the clone gets its own filter list.
            return new FilterMachine(this);
        }

        /// <summary>
        /// Determine whether this object is equal to the parameter.
        /// </summary>
        /// <param name="other">Another object.</param>
        /// <returns>Return true if equal else false.</returns>
        public bool Equals(FilterMachine other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // The analyzer identifiers and the filter lists are compared.
            return string.Equals(this.AnalyzerIdentifier, other.AnalyzerIdentifier)
                && CollectionAdditory.UniqueCollectionEqualsIncludingNull(this.FilterIVD, other.FilterIVD);
        }

        /// <summary>
        /// Determine whether this object is equal to the parameter.
        /// </summary>
        /// <param name="obj">Another object.</param>
        /// <returns>Return true if equal else false.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as FilterMachine);
        }

        /// <summary>
        /// Gets hash code of this object.
        /// </summary>
        /// <returns>Hash code of this object.</returns>
        public override int GetHashCode()
        {
            if (this.AnalyzerIdentifier != null)
            {
                return this.AnalyzerIdentifier.GetHashCode();
            }

            return 0;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // The list prints as its type name, not as its entries.
            return string.Format(CultureInfo.CurrentCulture, "FilterMachine(AnalyzerIdentifier={0}, FilterIVD={1})", this.analyzerIdentifier, this.filterIVD);
        }
    }
}
