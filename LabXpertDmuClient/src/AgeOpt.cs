/*
 * Turns a birthday and an analysis time into a numeric age and a unit. It hands both dates to
 * PatientAgeCalculator, parses the age string it returns, and maps that calculator's unit enum
 * onto this namespace's AgeType.
 */
using System;
using Quavito.Hematology.LabXpertServices;

namespace LabXpertDmuClient
{
    public class AgeOpt
    {
        private const string LessThanDayStr = "<1";

        public static void CalculateAge(DateTime? birthday, DateTime analyze, out double? age, out AgeType type)
        {
            // These defaults are what the caller gets when there is no birthday: a null age with
            // type Year.
            age = null;
            type = AgeType.Year;
            if (!birthday.HasValue)
            {
                return;
            }

            Quavito.Hematology.Utility.PatientAgeCalculator.AgeType srcAgeType = Quavito.Hematology.Utility.PatientAgeCalculator.AgeType.None;
            string ageString = String.Empty;
            Quavito.Hematology.Utility.PatientAgeCalculator.CalculateAge(birthday.Value, analyze, out ageString, out srcAgeType);
            double dt = 0;
            if (Double.TryParse(ageString, out dt))
            {
                age = dt;
            }
            else
            {
                // The calculator's "<1" string can't be parsed, so it is reported as 1 hour and
                // the method returns before the unit mapping runs.
                if (ageString == LessThanDayStr)
                {
                    age = 1;
                    type = AgeType.Hour;
                    return;
                }
                else
                {
                    // Any other string that fails to parse leaves age null, but type is still
                    // mapped below.
                    age = null;
                }
            }

            switch (srcAgeType)
            {
                case Quavito.Hematology.Utility.PatientAgeCalculator.AgeType.Hour:
                    type = AgeType.Hour;
                    break;
                case Quavito.Hematology.Utility.PatientAgeCalculator.AgeType.Day:
                    type = AgeType.Day;
                    break;
                case Quavito.Hematology.Utility.PatientAgeCalculator.AgeType.Year:
                    type = AgeType.Year;
                    break;
                // Any other unit, including None, maps to None.
                default:
                    type = AgeType.None;
                    break;
            }
        }
    }
}
