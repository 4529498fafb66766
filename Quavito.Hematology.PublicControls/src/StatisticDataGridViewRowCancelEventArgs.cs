using System;
using System.Windows.Forms;
using System.Globalization;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Provides data for the <see cref="E:UserDeletingStatisticRow"/> event.
    /// </summary>
    public class StatisticDataGridViewRowCancelEventArgs : StatisticDataGridViewRowEventArgs
    {
        /// <summary>
        /// Handlers set this to true to keep the row. The delete key handling reads it after all
        /// handlers have run.
        /// </summary>
        private bool cancel;

        /// <summary>
        /// Initializes a new instance of the <see cref="StatisticDataGridViewRowCancelEventArgs "/> class.
        /// </summary>
        /// <param name="srcRow">The <see cref="StatisticDataGridViewRow"/> instance being removed.</param>
        /// <param name="srcCancel">If the event should be cancelled.</param>
        public StatisticDataGridViewRowCancelEventArgs(StatisticDataGridViewRow srcRow, bool srcCancel)
            : base(srcRow)
        {
            // The delete key handling always passes false here, so a row is removed unless a
            // handler cancels.
            this.cancel = srcCancel;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the event should be cancelled.
        /// </summary>
        public bool Cancel
        {
            get
            {
                return this.cancel;
            }
            set
            {
                this.cancel = value;
            }
        }

        /// <summary>
        /// Returns a description of the <see cref="StatisticDataGridViewRowCancelEventArgs"/>.
        /// </summary>
        /// <returns>The description <see cref="String"/>.</returns>
        public override string ToString()
        {
            // Wraps the base description and adds the cancel flag.
            return string.Format(CultureInfo.CurrentCulture, "StatisticDataGridViewRowCancelEventArgs({0}, cancel={1})", new object[] { base.ToString(), this.cancel });
        }
    }

}
