/*
 * Holds shared minimum dates for samples and birthdays, both the same Unspecified-kind value.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;

    public class SampleDateWords
    {
        public static readonly DateTime MinSampleDate = new DateTime(1800, 1, 1);

        public static readonly DateTime MinBirthdayDate = new DateTime(1800, 1, 1);
    }
}
