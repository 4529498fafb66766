namespace Quavito.Hematology.Utility
{
    using System;

    /// <summary>
    /// The compute variable element which used for compute test item.
    /// </summary>
    public class ComputeVariableElement : IComputeElement, IEquatable<IComputeElement>, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComputeVariableElement" /> class.
        /// </summary>
        protected ComputeVariableElement()
        {
        }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsEmpty
        {
            // Decode rejects any element whose IsEmpty is true. A derived variable must report
            // false once its StoreValue is set, or every stored "1@" token fails to decode.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is variable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is variable; otherwise, <c>false</c>.
        /// </value>
        public bool IsVariable
        {
            get
            {
                // Always true here, so ComputedExpression treats this type and its subclasses as
                // operands. CanAdd ignores their text, and Encode writes them with the "1" tag and
                // their raw StoreValue, not hex.
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the store value.
        /// </summary>
        /// <value>The store value.</value>
        public virtual string StoreValue
        {
            get
            {
                return string.Empty;
            }
            // The base setter discards the value; Decode assigns the stored text through this
            // setter on a clone of the templet.
            set
            {
            }
        }

        /// <summary>
        /// Gets the calc value.
        /// </summary>
        /// <value>The calc value.</value>
        public virtual object CalcValue
        {
            get
            {
                return string.Empty;
            }
        }

        #region == IEquatable<IComputeElement> ==

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The OBJ1.</param>
        /// <param name="obj2">The OBJ2.</param>
        /// <returns>The result of the operator</returns>
        public static bool operator ==(ComputeVariableElement obj1, ComputeVariableElement obj2)
        {
            if (object.ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (object.ReferenceEquals(obj1, null))
            {
                return false;
            }

            // A null obj2 reaches Equals, which returns false, so a non-null element never equals
            // null.
            return obj1.Equals(obj2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The OBJ1.</param>
        /// <param name="obj2">The OBJ2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(ComputeVariableElement obj1, ComputeVariableElement obj2)
        {
            return !(obj1 == obj2);
        }

        /// <summary>
        /// Determines whether the specified <see cref="IComputeElement" />, is equal to this instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns><c>true</c> if the specified <see cref="ComputeVariableElement" />
        /// is equal to this instance; otherwise, <c>false</c>.</returns>
        public virtual bool Equals(IComputeElement other)
        {
            ComputeVariableElement otherElement = other as ComputeVariableElement;
            // Two elements are equal when their CalcValue texts match, whatever their concrete
            // types; a null CalcValue on either side throws NullReferenceException.
            if (object.ReferenceEquals(otherElement, null))
            {
                return false;
            }

            // Complete all relational operations on strings not ComputeVariableElement.
            return otherElement.CalcValue.ToString() == this.CalcValue.ToString();
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            ComputeVariableElement otherElement = obj as ComputeVariableElement;
            if (object.ReferenceEquals(otherElement, null))
            {
                return false;
            }

            // Complete all relational operations on strings not ComputeVariableElement.
            return otherElement.CalcValue.ToString() == this.CalcValue.ToString();
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
        #region == ICloneable ==

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public virtual object Clone()
        {
            // Decode clones the templet through this method. A subclass that does not override it
            // yields a plain base element, which reports IsEmpty and is rejected.
            ComputeVariableElement retItem = new ComputeVariableElement();
            return retItem;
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
            // ComputedExpression.ToString prints each variable through this, so a variable shows
            // as its CalcValue text.
            return CalcValue.ToString();
        }
    }
}
