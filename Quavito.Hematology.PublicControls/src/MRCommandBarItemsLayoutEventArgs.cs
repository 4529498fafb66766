using System;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Carries why the command bar lays out its items.
    /// </summary>
    public class MRCommandBarItemsLayoutEventArgs : EventArgs
    {
        private MRCommandBarItemLayoutReason reason;

        public MRCommandBarItemsLayoutEventArgs(MRCommandBarItemLayoutReason reason)
        {
            this.reason = reason;
        }

        public MRCommandBarItemLayoutReason Reason
        {
            get { return this.reason; }
        }
    }
}
