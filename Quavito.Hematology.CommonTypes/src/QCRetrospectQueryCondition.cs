/*
 * Carries a lot number as a serializable query condition, with a copy constructor, cloning and
 * value equality all built on that one field. Clone goes through the copy constructor. Equals,
 * GetHashCode and ToString all read the same backing field, so two conditions with the same lot
 * number match both in comparisons and in hashed collections. The == and != operators pass both
 * operands to ObjectHelper.Equals and do not compare fields themselves.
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
    public class QCRetrospectQueryCondition :
        ICloneable,
        IEquatable<QCRetrospectQueryCondition>
    {
        /// <summary>
        /// Starts as an empty string so a new instance can be hashed and printed at once. Keep it
        /// non-null, since GetHashCode calls a method on it directly.
        /// </summary>
        string lotNo = string.Empty;

        public QCRetrospectQueryCondition()
        {

        }

        public QCRetrospectQueryCondition(QCRetrospectQueryCondition src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            // Strings are immutable, so sharing the reference gives the copy its own value.
            this.lotNo = src.lotNo;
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

        public static bool operator ==(QCRetrospectQueryCondition obj1, QCRetrospectQueryCondition obj2)
        {
            return ObjectHelper.Equals<QCRetrospectQueryCondition>(obj1, obj2);
        }

        public static bool operator !=(QCRetrospectQueryCondition obj1, QCRetrospectQueryCondition obj2)
        {
            return !ObjectHelper.Equals<QCRetrospectQueryCondition>(obj1, obj2);
        }

        #region ICloneable 成员

        public object Clone()
        {
            return new QCRetrospectQueryCondition(this);
        }

        #endregion

        #region IEquatable<QCRetrospectQueryCondition> 成员

        public bool Equals(QCRetrospectQueryCondition other)
        {
            return !object.ReferenceEquals(other, null) &&
                this.lotNo == other.lotNo;
        }

        #endregion

        #region Object

        public override bool Equals(object obj)
        {
            return this.Equals(obj as QCRetrospectQueryCondition);
        }

        public override int GetHashCode()
        {
            return this.lotNo.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "QCRetrospectQueryCondition(lotNo={0})",
                this.lotNo);
        }

        #endregion Object


    }
}
