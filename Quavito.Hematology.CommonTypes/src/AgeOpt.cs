/*
 * Converts a birthday and an analysis time into a numeric age and a unit by calling
 * PatientAgeCalculator, which returns the age as text plus its own unit enum. The text is parsed
 * into a double, with the special "<1" result turned into one day, and the unit is then mapped to
 * this library's AgeType. A second method maps AgeType back to the calculator's unit for callers
 * that need the reverse direction.
 */
using System;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    public class AgeOpt
    {
        /// <summary>
        /// 当按天计算年龄的时候, 假设年龄小于1天, 则赋一天年龄并且把年龄单位传出去的时候就作为<1
        /// </summary>
        const string LessThanDayStr = "<1";

        /// <summary>
        /// 根据生日来计算年龄
        /// </summary>
        /// <param name="birthday"></param>
        /// <param name="analyze"></param>
        /// <param name="age"></param>
        /// <param name="type"></param>
        public static void CalculateAge(DateTime? birthday, DateTime analyze, out double? age, out AgeType type)
        {
            // Defaults returned when birthday is null: no age, unit Year.
            age = null;
            type = AgeType.Year;

            if (birthday == null)
            {
                return;
            }

            PatientAgeCalculator.AgeType patientAgeCalculatorType = 0;
            string tempAge = string.Empty;

            // The calculator reports the age as text, which is why it must be parsed below.
            PatientAgeCalculator.CalculateAge((DateTime)birthday, analyze, out tempAge, out patientAgeCalculatorType);

            double tempAgeDouble = 0.0;
            // The text is parsed with the current culture.
            if (double.TryParse(tempAge, out tempAgeDouble))
            {
                age = tempAgeDouble;
            }
            else
            {
                // "<1" cannot be parsed as a number, so it becomes an age of 1 day; any other
                // non-numeric text leaves the age null.
                if (tempAge == LessThanDayStr)
                {
                   age = 1;
                   type = AgeType.Day;
                }
                else
                {
                    age = null;
                }
            }

            // The unit from the calculator always overwrites the type chosen above, including the
            // Day set for "<1". Only Day, Month and Year map across; Week, Hour and any other
            // calculator unit become AgeType.None here, even though the reverse mapping below
            // supports Week and Hour.
            switch (patientAgeCalculatorType)
            {
                case Quavito.Hematology.Utility.PatientAgeCalculator.AgeType.Day:
                    type = AgeType.Day;
                    break;
                case Quavito.Hematology.Utility.PatientAgeCalculator.AgeType.Month:
                    type = AgeType.Month;
                    break;
                case Quavito.Hematology.Utility.PatientAgeCalculator.AgeType.Year:
                    type = AgeType.Year;
                    break;
                default:
                    type = AgeType.None;
                    break;
            }
        }

        /// <summary>
        /// 把AgeType转换成PatientAgeCalculator.AgeType
        /// </summary>
        /// <param name="type"></param>
        public static PatientAgeCalculator.AgeType GetPatientAgeCalculatorAgeType(AgeType type)
        {
            // Starts at the zero value of the enum; every case below replaces it.
            PatientAgeCalculator.AgeType patientAgeCalculatorAgeType = 0;

            switch (type)
            {
                case AgeType.Year:
                    patientAgeCalculatorAgeType = PatientAgeCalculator.AgeType.Year;
                    break;
                case AgeType.Month:
                    patientAgeCalculatorAgeType = PatientAgeCalculator.AgeType.Month;
                    break;
                case AgeType.Week:
                    patientAgeCalculatorAgeType = PatientAgeCalculator.AgeType.Week;
                    break;
                case AgeType.Day:
                    patientAgeCalculatorAgeType = PatientAgeCalculator.AgeType.Day;
                    break;
                case AgeType.Hour:
                    patientAgeCalculatorAgeType = PatientAgeCalculator.AgeType.Hour;
                    break;
                default:
                    // None and any unmapped value become None rather than a real unit.
                    patientAgeCalculatorAgeType = PatientAgeCalculator.AgeType.None;
                    break;
            }

            return patientAgeCalculatorAgeType;
        }
    }
}
