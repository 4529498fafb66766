/*
 * Carries a sample that must not be null to event handlers, together with an IsRelateValid flag.
 * Because the flag is the only writable member, handlers can set it.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public class CheckValidationEventArgs : EventArgs
    {
        private ISample sample;
        private bool isRelateValid;
        public bool IsRelateValid
        {
            get
            {
                return isRelateValid;
            }

            set
            {
                isRelateValid = value;
            }
        }

        public ISample Sample
        {
            get
            {
                return sample;
            }
        }

        internal CheckValidationEventArgs(ISample srcSample)
        {
            if (srcSample == null)
            {
                throw new ArgumentNullException("srcSample");
            }

            sample = srcSample;
            // The flag starts false, so it reads true only after a handler sets it.
            isRelateValid = false;
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture,
                 "CheckValidationEventArgs(sample={0})", sample);
        }

    }
}
