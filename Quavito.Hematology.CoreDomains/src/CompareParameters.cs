/*
 * Mutable holder that pairs a language type with a person-name format. The constructor sets both,
 * and each property reads or replaces its own private field without checks, so callers can change
 * either value after creation.
 */
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    public class CompareParameters
    {
        public CompareParameters(MRLanguageType srcCurrentLanguage, PersonNameFormat srcNameFormat)
        {
            this.currentLanguage = srcCurrentLanguage;
            this.nameFormat = srcNameFormat;
        }

        public MRLanguageType CurrentLanguage
        {
            get { return this.currentLanguage; }
            set { this.currentLanguage = value; }
        }

        public PersonNameFormat NameFormat
        {
            get { return this.nameFormat; }
            set { this.nameFormat = value; }
        }

        private MRLanguageType currentLanguage;
        private PersonNameFormat nameFormat;
    }
}
