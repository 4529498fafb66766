using System;
using System.Collections.Generic;
using Quavito.Hematology.Utility;
using Quavito.Hematology.LabXpertServices;
using System.Globalization;
namespace LabXpertDmuClient
{
    /// <summary>
    /// Holds a lower and an upper patient age, each an optional value with its own unit; equality
    /// needs matching presence, value and unit on both ends.
    /// </summary>
    public class RuleControlPatientAgeBounds
    {
        private double? lowerValue;
        private AgeType lowerUnit;
        private double? upperValue;
        private AgeType upperUnit;

        public RuleControlPatientAgeBounds(double? srcLowerValue, AgeType srcLowerUnit, double? srcUpperValue, AgeType srcUpperUnit)
        {
            lowerValue = srcLowerValue;
            lowerUnit = srcLowerUnit;
            upperValue = srcUpperValue;
            upperUnit = srcUpperUnit;
        }

        public static bool operator == (RuleControlPatientAgeBounds obj1, RuleControlPatientAgeBounds obj2)
        {
            return ObjectHelper.Equals<RuleControlPatientAgeBounds>(obj1, obj2);
        }

        public static bool operator != (RuleControlPatientAgeBounds obj1, RuleControlPatientAgeBounds obj2)
        {
            return !ObjectHelper.Equals<RuleControlPatientAgeBounds>(obj1, obj2);
        }

        /// <summary>
        /// Create and validate the patient age bounds
        /// </summary>
        /// <param name="lowerText">lower age text</param>
        /// <param name="lowerUnit">lower age unit</param>
        /// <param name="upperText">upper age text</param>
        /// <param name="upperUnit">upper age unit</param>
        /// <param name="ageError">validate error</param>
        /// <returns></returns>
        public static RuleControlPatientAgeBounds CreateAndNormalize(
            string lowerText, AgeType lowerUnit, string upperText, AgeType upperUnit,out AgeError ageError)
        {
            ageError = AgeError.None;
            double? lowerAge = null;
            double? upperAge = null;

            // Both texts are parsed before returning so ageError can carry the lower and the upper
            // flags together; null or empty text is accepted and yields no value.
            ageError |= ToAgeValue(lowerText, out lowerAge) ? AgeError.None : AgeError.LowerValueError;
            ageError |= ToAgeValue(upperText, out upperAge) ? AgeError.None : AgeError.UpperValueError;
            if (ageError != AgeError.None)
            {
                return null;
            }

            // A unit chosen without a value is reset to AgeType.None, so an empty bound never
            // fails the pair check below.
            lowerUnit = ( !lowerAge.HasValue ) ? AgeType.None : lowerUnit;
            upperUnit = ( !upperAge.HasValue ) ? AgeType.None : upperUnit;

            // After that reset, a bound needs a unit exactly when it has a value; e.g. text "5"
            // with AgeType.None sets LowerUnitError.
            ageError |= IsAgeAndUnitValid(lowerAge, lowerUnit) ? AgeError.None : AgeError.LowerUnitError;
            ageError |= IsAgeAndUnitValid(upperAge, upperUnit) ? AgeError.None : AgeError.UpperUnitError;
            if (ageError != AgeError.None)
            {
                return null;
            }

            RuleControlPatientAgeBounds patientAgeBounds = new RuleControlPatientAgeBounds(lowerAge, lowerUnit, upperAge, upperUnit);

            return patientAgeBounds;
        }

        /// <summary>
        /// To validate the age(value,unit)
        /// </summary>
        /// <returns></returns>
        public AgeError IsValid()
        {
            AgeError ageError = AgeError.None;
            if (!IsAgeValid(lowerValue))
            {
                ageError |= AgeError.LowerValueError;
            }
            if (!IsAgeValid(upperValue))
            {
                ageError |= AgeError.UpperValueError;
            }
            if (lowerValue.HasValue && upperValue.HasValue)
            {
                CompareResultType compareResult = RuleInputHelper.Compare(lowerValue.Value, lowerUnit, upperValue.Value, upperUnit);
                //When lower bound > upper bound, report an error
                if (compareResult == CompareResultType.Bigger)
                {
                    ageError |= AgeError.UpperUnitError;
                }
            }
            return ageError;
        }

        #region Override Methods
        /// <summary>
        /// Compare with other age bounds
        /// </summary>
        /// <returns></returns>
        public bool Equals(RuleControlPatientAgeBounds other)
        {
            if (!object.ReferenceEquals(other, null))
            {
                // Value and HasValue are compared together so a missing value and an explicit 0
                // are not treated as equal.
                if( lowerValue.GetValueOrDefault() == other.lowerValue.GetValueOrDefault() && lowerValue.HasValue == other.lowerValue.HasValue
                    && lowerUnit == other.lowerUnit
                    && upperValue.GetValueOrDefault() == other.upperValue.GetValueOrDefault() && upperValue.HasValue == other.upperValue.HasValue
                    && upperUnit == other.upperUnit )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Override Method
        /// </summary>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as RuleControlPatientAgeBounds);
        }

        /// <summary>
        /// Override Method
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Only the lower unit is hashed; equal bounds always share it, so the hash stays
            // consistent with Equals.
            return (int)lowerUnit;
        }

        /// <summary>
        /// Override Method
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A missing value prints as nothing, leaving only its unit.
            return string.Format(CultureInfo.CurrentCulture,
                "{0}{1}-{2}{3}", lowerValue, lowerUnit, upperValue, upperUnit);
        }

        #endregion

        #region Helper Methods
        private static bool ToAgeValue(string text,out double? convertedValue)
        {
            double doubleValue = 0; 
            // Parsing uses the current culture; whitespace or non-numeric text fails, while null
            // or empty text is valid with no value.
            bool isConverted = double.TryParse(text, out doubleValue);
            bool isTextValid = string.IsNullOrEmpty(text) || isConverted;
            
            convertedValue = isConverted ? doubleValue : (double?)null;
            return isTextValid;
        }

        /// <summary>
        /// To check the age and unit pair is valid or not
        /// </summary>
        /// <param name="age"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        private static bool IsAgeAndUnitValid(double? age, AgeType unit)
        {
            bool ageAndUnitValid = (!age.HasValue && unit == AgeType.None) //age and unit is empty
                || (age.HasValue && (unit != AgeType.None));//age and unit is not empty
            
            return ageAndUnitValid;
        }

        /// <summary>
        /// To check age is valid or not - [Greater than or equal to 0] [Less than or equal to 999]
        /// </summary>
        /// <param name="age"></param>
        /// <returns></returns>
        private bool IsAgeValid(double? age)
        {
            // No value and exactly 0 are both accepted.
            if (age == null||0 == age)
            {
                return true;
            }
            const double VALIDATIONVALUE = 0.001;
            // Other values pass only if above 0.001 and at most 999; e.g. 0.0005 and -1 fail, 999
            // passes.
            if (!(Math.Abs((double)age - 0) <= VALIDATIONVALUE) && !((double)age < 0) && !((double)age > 999))
            {
                return true;
            }
            return false;
        }

        #endregion

    }
}
