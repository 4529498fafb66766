/*
 * Event data for a row drag that has already dropped, naming the moved row, the row it was placed
 * against, and whether it landed before that row. Unlike DataGridViewRowDragDropingEventArgs, it
 * has no Cancel flag. The constructor rejects null rows, and all three values are read-only
 * afterwards.
 */
using System;

namespace Quavito.Hematology.PublicControls
{
    public class DataGridViewRowDragDroppedEventArgs : EventArgs
    {
        private GroupDataGridViewRow draggedRow;
        private GroupDataGridViewRow relativeRow;
        private bool before;

        public DataGridViewRowDragDroppedEventArgs(
            GroupDataGridViewRow srcDraggedRow,
            GroupDataGridViewRow srcRelativeRow,
            bool srcBefore)
        {
            if (srcDraggedRow == null)
            {
                throw new ArgumentNullException("srcDraggedRow");
            }

            if (srcRelativeRow == null)
            {
                throw new ArgumentNullException("srcRelativeRow");
            }

            draggedRow = srcDraggedRow;
            relativeRow = srcRelativeRow;
            before = srcBefore;
        }

        public GroupDataGridViewRow DraggedRow
        {
            get
            {
                return draggedRow;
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
