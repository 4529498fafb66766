using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Analyzer summary
    /// </summary>
    [DataContract(Namespace = "http://analyzer-service.example/")]
    public class AnalyzerSummary : IEquatable<AnalyzerSummary>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DataMember]
        public string Identifier { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember]
        public string Name { get; set; }

        #endregion

        #region Operator Overload

        /// <summary>
        /// Implements the operator == for two AnalyzerSummary objects.
        /// </summary>
        /// <param name="obj1">The first AnalyzerSummary object.</param>
        /// <param name="obj2">The second AnalyzerSummary object.</param>
        /// <returns>The result of operator ==.</returns>
        public static bool operator ==(AnalyzerSummary obj1, AnalyzerSummary obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Implements the operator != for two AnalyzerSummary objects.
        /// </summary>
        /// <param name="obj1">The first AnalyzerSummary object.</param>
        /// <param name="obj2">The second AnalyzerSummary object.</param>
        /// <returns>The result of operator !=.</returns>
        public static bool operator !=(AnalyzerSummary obj1, AnalyzerSummary obj2)
        {
            // Defined as the exact negation of the same call that == uses.
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion

        #region IEquatable<T> Members

        /// <summary>
        /// Determines whether the specified AnalyzerSummary is equal to the current AnalyzerSummary.
        /// </summary>
        /// <param name="other">AnalyzerSummary to compare with the current instance.</param>
        /// <returns>
        ///     <c>true</c>, if the specified AnalyzerSummary is equal to the current
        /// AnalyzerSummary; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(AnalyzerSummary other)
        {
            // A null argument is never equal, even to an instance whose fields are all null.
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Equality means the same Identifier and the same Name, compared as ordinal,
            // case-sensitive strings. Two null values match.
            return this.Identifier == other.Identifier && this.Name == other.Name;
        }

        #endregion

        #region Override Method

        /// <summary>
        /// Determines whether the specified Object is equals to the current Object.
        /// </summary>
        /// <param name="obj">The Object to compare with the current Object.</param>
        /// <returns>
        ///     <c>true</c>, if the specified Object is equals to the current Object;
        /// otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // An object of any other type becomes null through the as cast and so compares
            // unequal.
            return this.Equals(obj as AnalyzerSummary);
        }

        /// <summary>
        /// Returns the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                return ((this.Identifier == null ? 0 : this.Identifier.GetHashCode()) * 397)
                    ^ (this.Name == null ? 0 : this.Name.GetHashCode());
            }
        }

        #endregion
    }
}
