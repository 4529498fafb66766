/*
 * Cancelable event data for a row drag that is about to drop. It carries the row being dragged,
 * the row it is placed against, and whether it goes before that row. A handler can veto the move
 * by setting the inherited Cancel. Both rows are required, and all three values are read-only
 * after construction.
 */
using System;
using System.ComponentModel;

namespace Quavito.Hematology.PublicControls
{
    public class DataGridViewRowDragDropingEventArgs : CancelEventArgs
    {
        private GroupDataGridViewRow dragingRow;
        private GroupDataGridViewRow relativeRow;
        private bool before;

        public DataGridViewRowDragDropingEventArgs(
            GroupDataGridViewRow srcDragingRow,
            GroupDataGridViewRow srcRelativeRow,
            bool srcBefore)
        {
            // Each row is checked for null on its own; passing the same row for both is not
            // rejected.
            if (srcDragingRow == null)
            {
                throw new ArgumentNullException("srcDragingRow");
            }

            if (srcRelativeRow == null)
            {
                throw new ArgumentNullException("srcRelativeRow");
            }

            dragingRow = srcDragingRow;
            relativeRow = srcRelativeRow;
            before = srcBefore;
        }

        public GroupDataGridViewRow DragingRow
        {
            get
            {
                return dragingRow;
            }
        }

        public GroupDataGridViewRow RelativeRow
        {
            get
            {
                return relativeRow;
            }
        }

        public bool Before
        {
            get
            {
                return before;
            }
        }
    }
}
