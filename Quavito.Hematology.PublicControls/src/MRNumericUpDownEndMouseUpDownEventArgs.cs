/*
 * Event data for EndMouseUpDown that holds why a press on the up/down buttons ended; the reason is
 * set once and then read-only.
 */
using System;
using System.Globalization;

namespace Quavito.Hematology.PublicControls
{
    public class MRNumericUpDownEndMouseUpDownEventArgs : EventArgs
    {
        private MRNumericUpDownEndMouseUpDownReason reason;

        public MRNumericUpDownEndMouseUpDownEventArgs(MRNumericUpDownEndMouseUpDownReason srcReason)
        {
            this.reason = srcReason;
        }

        public MRNumericUpDownEndMouseUpDownReason Reason
        {
            get { return reason; }
        }

        /// <summary>
        /// Returns fixed English text with the reason's enum name, for diagnostics.
        /// </summary>
        public override string ToString()
        {
            // 违反本地化原则 
            return string.Format(CultureInfo.CurrentCulture, "MRNumericUpDownEndMouseUpDownEventArgs(reason={0})", this.reason);
        }
    }
}
