/*
 * Describes a QC parameter's reference value and limit, each optional, together with a unit and a
 * status for each number, as a serializable value. HasRefLimit reports whether both numbers are
 * present, and the static Format turns an optional number into text using a unit's digit count.
 * Copying goes through the copy constructor. Equality tells a missing number apart from zero, and
 * the hash uses only the parameter name.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    [DataContract(Namespace = "http://qcdata.example/")]
    public class QCParamRefLimit : IEquatable<QCParamRefLimit>, ICloneable
    {
        private string paramName = string.Empty;
        /// <summary>
        /// Null means no value is set. HasRefLimit is true only when this field and the limit both
        /// hold a value.
        /// </summary>
        private double? refValue;
        private double? limit;
        private string unit = string.Empty;
        private QCParamRefLimitStatus refStatus;
        private QCParamRefLimitStatus limitStatus;

        public QCParamRefLimit()
        { }

        public QCParamRefLimit(string srcParamName, double? srcRefValue, double? srcLimit, string srcUnit,
            QCParamRefLimitStatus srcRefStatus, QCParamRefLimitStatus srcLimitStatus)
        {
            // The parameter name must be non-empty, but the unit only non-null, so an empty unit
            // string is accepted.
            if (string.IsNullOrEmpty(srcParamName))
            {
                throw new ArgumentNullException("srcParamName");
            }
            if (srcUnit == null)
            {
                throw new ArgumentNullException("srcUnit");
            }

            this.paramName = srcParamName;
            // A null argument stays null, and a present value is stored unchanged.
            this.refValue = srcRefValue == null ? (double?)null : srcRefValue.Value;
            this.limit = srcLimit == null ? (double?)null : srcLimit.Value;
            this.unit = srcUnit;
            this.refStatus = srcRefStatus;
            this.limitStatus = srcLimitStatus;
        }

        public QCParamRefLimit(QCParamRefLimit src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            this.paramName = src.paramName;
            this.refValue = src.refValue == null ? (double?)null : src.refValue.Value;
            this.limit = src.limit == null ? (double?)null : src.limit.Value;
            this.unit = src.unit;
            this.refStatus = src.refStatus;
            this.limitStatus = src.limitStatus;
        }

        public bool HasRefLimit
        {
            get
            {
                // For example, a reference of 5.0 with a null limit gives false, while both set,
                // even to 0, gives true.
                return this.refValue.HasValue && this.limit.HasValue;
            }
        }

        [DataMember]
        public string ParamName
        {
            get
            {
                return paramName;
            }
            set
            {
                paramName = value;
            }
        }

        [DataMember]
        public double? RefValue
        {
            get
            {
                return refValue;
            }
            set
            {
                refValue = value;
            }
        }

        [DataMember]
        public double? Limit
        {
            get
            {
                return limit;
            }
            set
            {
                limit = value;
            }
        }

        [DataMember]
        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
            }
        }

        [DataMember]
        public QCParamRefLimitStatus RefStatus
        {
            get
            {
                return refStatus;
            }
            set
            {
                refStatus = value;
            }
        }

        [DataMember]
        public QCParamRefLimitStatus LimitStatus
        {
            get
            {
                return limitStatus;
            }
            set
            {
                limitStatus = value;
            }
        }

        #region Operators

        /// <summary>
        /// Returns an empty string when val is null. With a unit, the format is fixed-point with
        /// unit.Digit decimals, so a Digit of 2 turns 3.14159 into "3.14". With a null unit, the
        /// empty format falls back to general formatting and prints the number in full. Both paths
        /// use the current culture's decimal separator.
        /// </summary>
        public static string Format(UnitConvertInfo unit, double? val)
        {
            if (!val.HasValue)
            {
                return String.Empty;
            }
            string format = unit == null ? String.Empty : String.Format("F{0}", unit.Digit);
            return val.Value.ToString(format);
        }

        public static bool operator ==(QCParamRefLimit obj1, QCParamRefLimit obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(QCParamRefLimit obj1, QCParamRefLimit obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        #endregion

        #region Implementation of ICloneable

        public object Clone()
        {
            return new QCParamRefLimit(this);
        }

        #endregion

        #region Implementation of IEquatable<QCParamRefLimit>

        public bool Equals(QCParamRefLimit other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            // Each optional number is checked by value and by HasValue, so null and 0 differ.
            // GetValueOrDefault gives 0 for both, but the HasValue test then fails. Two nulls pass
            // both tests.
            return this.paramName == other.paramName
                    && this.refValue.GetValueOrDefault() == other.refValue.GetValueOrDefault()
                    && this.refValue.HasValue == other.refValue.HasValue
                    && this.limit.GetValueOrDefault() == other.limit.GetValueOrDefault()
                    && this.limit.HasValue == other.limit.HasValue
                    && this.unit == other.unit
                    && this.refStatus == other.refStatus
                    && this.limitStatus == other.limitStatus;
        }

        #endregion

        #region Override Methods

        public override bool Equals(object obj)
        {
            return Equals(obj as QCParamRefLimit);
        }

        public override int GetHashCode()
        {
            // The hash uses only the parameter name, which Equals also compares, so equal limits
            // hash alike.
            return this.paramName.GetHashCode();
        }

        public override string ToString()
        {
            // String.Format writes null numbers as empty text, so an instance with neither number
            // set prints "refValue=, limit=".
            return String.Format(CultureInfo.CurrentCulture, "QCParamRefLimit(paramName={0}, refValue={1}, limit={2}, unit={3}, refStatus={4}, limitStatus={5})",
                this.paramName, this.refValue, this.limit, this.unit, this.refStatus, this.limitStatus);
        }

        #endregion
    }
}
