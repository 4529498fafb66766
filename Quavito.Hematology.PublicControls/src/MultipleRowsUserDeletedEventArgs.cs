using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// This class stores the contexts of the multiple-row deletion event.
    /// </summary>
    public class MultipleRowsUserDeletedEventArgs : EventArgs
    {
        /// <summary>
        /// init.
        /// </summary>
        /// <param name="srcRows">source rows.</param>
        public MultipleRowsUserDeletedEventArgs(List<DataGridViewRow> srcRows)
        {
            // Rows is never null. The list is kept as passed, not copied, so later changes by the
            // caller show through.
            if (srcRows == null)
            {
                throw new ArgumentNullException("srcRows");
            }
            
            this.rows = srcRows;
        }

        /// <summary>
        /// The rows to be deleted.
        /// </summary>
        public IList<DataGridViewRow> Rows
        {
            get
            {
                return this.rows;
            }
        }

        private List<DataGridViewRow> rows;
    }
}
