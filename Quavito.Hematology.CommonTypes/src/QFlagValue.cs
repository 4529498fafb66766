/*
 * Holds one flag reading as an alert kind plus a limit and a value, and is serializable,
 * comparable by value and cloneable. Equals requires all three properties to match, while
 * GetHashCode uses Alert alone. Equal instances therefore always hash alike, but readings that
 * differ only in Limit or Value share a hash code. Clone builds a new instance with the same three
 * values.
 */
using System;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.Serialization;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = Namespaces.DEFAULT)]
    public class QFlagValue : IEquatable<QFlagValue>, ICloneable
    {
        public QFlagValue()
        {
        }

        public QFlagValue(AbnormalAlert alert, int limit, int value)
        {
            this.Alert = alert;
            this.Limit = limit;
            this.Value = value;
        }

        [DataMember]
        public AbnormalAlert Alert { get; set; }

        [DataMember]
        public int Limit { get; set; }

        [DataMember]
        public int Value { get; set; }

        public static bool operator ==(QFlagValue obj1, QFlagValue obj2)
        {
            return ObjectHelper.Equals<QFlagValue>(obj1, obj2);
        }

        public static bool operator !=(QFlagValue obj1, QFlagValue obj2)
        {
            return !ObjectHelper.Equals<QFlagValue>(obj1, obj2);
        }

        /// <summary>
        /// A null argument gives false. Two readings with the same alert, limit 10 and value 12 are
        /// equal, but neither equals a reading with that alert, limit 10 and value 13.
        /// </summary>
        public bool Equals(QFlagValue other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return this.Alert == other.Alert
                && this.Limit == other.Limit
                && this.Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as QFlagValue);
        }

        public override int GetHashCode()
        {
            return this.Alert.GetHashCode();
        }

        public override string ToString()
        {
            // The output lists Value before Limit, which is the reverse of the constructor's
            // argument order.
            return string.Format(
                CultureInfo.CurrentCulture,
                "QFlagValue(Alert={0}, Value={1}, Limit={2})",
                this.Alert,
                this.Value,
                this.Limit);
        }

        #region ICloneable 成员

        public object Clone()
        {
            return new QFlagValue()
            {
                Alert = this.Alert,
                Value = this.Value,
                Limit = this.Limit
            };
        }

        #endregion
    }
}
