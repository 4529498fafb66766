/*
 * Carries a sample and its manual check status to event handlers, rejecting null for either.
 */
using System;
using System.Globalization;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public class SampleNeedManualCheckEventArgs : EventArgs
    {
        private ISample sample;
        private ManualCheckStatus status;

        internal SampleNeedManualCheckEventArgs(ISample srcSample, ManualCheckStatus srcStatus)
        {
            if (srcSample == null)
            {
                throw new ArgumentNullException("srcSample");
            }

            if (srcStatus == null)
            {
                throw new ArgumentNullException("srcStatus");
            }

            this.sample = srcSample;
            // Stores a clone made through ManualCheckStatus's copy constructor, so later changes
            // to the caller's status or to its error list do not alter what handlers see. The
            // alerts inside are still shared. The as cast cannot yield null, because Clone always
            // returns a ManualCheckStatus.
            this.status = srcStatus.Clone() as ManualCheckStatus;
        }

        public ISample Sample
        {
            get
            {
                return this.sample;
            }
        }

        public ManualCheckStatus Status
        {
            get
            {
                return this.status;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "SampleNeedManualCheckEventArgs(sample={0}, status={1})", this.sample, this.status);
        }
    }
}
