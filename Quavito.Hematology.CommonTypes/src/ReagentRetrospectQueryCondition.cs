/*
 * Carries a lot number and an array of reagent types as a serializable query condition that is
 * cloneable and comparable by value. The copy constructor and Clone copy the lot number and the
 * array reference. Equals matches the lot number and the array contents in order, and GetHashCode
 * uses the lot number alone, which stays consistent with that Equals.
 */
using System;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.Serialization;

using Quavito.Hematology.Utility;
using Quavito.Hematology.Libcommport;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = Namespaces.DEFAULT)]
    public class ReagentRetrospectQueryCondition :
        ICloneable,
        IEquatable<ReagentRetrospectQueryCondition>
    {
        string lotNo = string.Empty;
        /// <summary>
        /// Starts as an empty array, not null, though the property also stores null as given.
        /// </summary>
        ReagentType[] regType = new ReagentType[] {};

        public ReagentRetrospectQueryCondition()
        {

        }

        public ReagentRetrospectQueryCondition(ReagentRetrospectQueryCondition src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            this.lotNo = src.lotNo;
            // Only the reference is copied, so a clone shares this array, and changing an element
            // through one instance's RegType changes it in the other. To keep them apart, assign a
            // new array.
            this.regType = src.regType;

        }


        [DataMember]
        public string LotNo
        {
            get
            {
                return this.lotNo;
            }
            set
            {
                this.lotNo = value;
            }
        }

        [DataMember]
        public ReagentType[] RegType 
        {
            get
            {
                // Returns the stored array itself, not a copy, so callers can edit its elements in
                // place.
                return regType;
            }
            set 
            {
                regType = value;
            }
        }

        public static bool operator ==(ReagentRetrospectQueryCondition obj1, ReagentRetrospectQueryCondition obj2)
        {
            return ObjectHelper.Equals<ReagentRetrospectQueryCondition>(obj1, obj2);
        }

        public static bool operator !=(ReagentRetrospectQueryCondition obj1, ReagentRetrospectQueryCondition obj2)
        {
            return !ObjectHelper.Equals<ReagentRetrospectQueryCondition>(obj1, obj2);
        }

        #region ICloneable 成员

        public object Clone()
        {
            return new ReagentRetrospectQueryCondition(this);
        }

        #endregion

        #region IEquatable<ReagentRetrospectQueryCondition> 成员

        public bool Equals(ReagentRetrospectQueryCondition other)
        {
            // The type arrays are compared element by element, so separate arrays holding the
            // same types in the same order are equal.
            return !object.ReferenceEquals(other, null) &&
                this.lotNo == other.lotNo
                && CollectionAdditory.OrderEqualsIncludingNull(this.regType, other.regType);
        }

        #endregion

        #region Object

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ReagentRetrospectQueryCondition);
        }

        public override int GetHashCode()
        {
            // Keep LotNo non-null, because this calls a method on it directly. Conditions with the
            // same lot number but different types share a hash, and Equals then tells them apart.
            return this.lotNo.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "QCRetrospectQueryCondition(reagentType={0}, lotNo={1})",
                this.regType, this.lotNo);
        }

        #endregion Object


    }
}
