/*
 * Immutable pair of a delta check's difference (SD) and percentage change (CV), each of which is
 * null when no comparison was possible. Equality compares both nullable values. The hash uses SD
 * alone, which stays consistent with equality because equal objects share SD.
 */
using System;
using System.Globalization;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    public class DeltaCheckValue : IEquatable<DeltaCheckValue>
    {
        #region Private Integrant

        /// <summary>
        /// Null when the current or history result was missing or not a double.
        /// </summary>
        private double? sd = null;

        /// <summary>
        /// Null also when the history value was zero, even if SD is set.
        /// </summary>
        private double? cv = null;

        #endregion

        #region Public Ctor

        public DeltaCheckValue(double? srcSD, double? srcCV)
        {
            sd = srcSD;
            cv = srcCV;
        }

        #endregion

        #region Public Properties

        public double? SD
        {
            get
            {
                return sd;
            }
        }

        public double? CV
        {
            get
            {
                return cv;
            }
        }

        #endregion

        #region Equal methods

        public static bool operator ==(DeltaCheckValue obj1, DeltaCheckValue obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(DeltaCheckValue obj1, DeltaCheckValue obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(DeltaCheckValue other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Lifted nullable comparison: two nulls are equal and null against a number is
            // unequal, so all (null, null) values compare equal.
            return sd == other.sd
                && cv == other.cv;
        }

        #endregion

        #region Public methods

        public override bool Equals(object obj)
        {
            return Equals(obj as DeltaCheckValue);
        }

        public override int GetHashCode()
        {
            return sd == null ? 0 : sd.GetHashCode();
        }

        public override string ToString()
        {
            // Uses the current culture, so the decimal separator in the output follows the
            // machine's settings.
            return string.Format(CultureInfo.CurrentCulture, "DeltaCheckValue(sd={0}, cv={1})", sd, cv);
        }

        #endregion
    }
}
