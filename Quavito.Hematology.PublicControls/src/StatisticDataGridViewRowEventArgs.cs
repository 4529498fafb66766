using System;
using System.Windows.Forms;
using System.Globalization;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Provides data for the <see cref="E:UserDeletedStatisticRow"/> event.
    /// </summary>
    public class StatisticDataGridViewRowEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor and never null.
        /// </summary>
        private StatisticDataGridViewRow row;

        /// <summary>
        /// Initializes a new instance of the <see cref="StatisticDataGridViewRowEventArgs "/> class.
        /// </summary>
        /// <param name="srcRow">The <see cref="StatisticDataGridViewRow"/> instance being removed.</param>
        public StatisticDataGridViewRowEventArgs(StatisticDataGridViewRow srcRow)
        {
            // A null row is rejected, so Row is never null for handlers.
            if (srcRow == null)
            {
                throw new ArgumentNullException("srcRow");
            }
            this.row = srcRow;
        }

        /// <summary>
        /// Gets the <see cref="StatisticDataGridViewRow"/> instance being removed.
        /// </summary>
        public StatisticDataGridViewRow Row
        {
            get
            {
                return this.row;
            }
        }

        /// <summary>
        /// Returns a description of the <see cref="StatisticDataGridViewRowEventArgs"/>.
        /// </summary>
        /// <returns>The description <see cref="String"/>.</returns>
        public override string ToString()
        {
            // Formatted with the current culture.
            return string.Format(CultureInfo.CurrentCulture, "StatisticDataGridViewRowEventArgs(row={0})", new object[] { this.row });
        }
    }

}
