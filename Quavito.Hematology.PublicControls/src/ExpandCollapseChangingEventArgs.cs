using System.ComponentModel;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Raised before a group row expands or collapses; Expanded is the state it is about to take.
    /// Setting Cancel keeps the current state.
    /// </summary>
    public class ExpandCollapseChangingEventArgs : CancelEventArgs
    {
        public ExpandCollapseChangingEventArgs(int row, bool isexpanded)
        {
            this.rowIndex = row;
            this.expanded = isexpanded;
        }

        private int rowIndex;
        private bool expanded;

        public int RowIndex
        {
            get { return this.rowIndex; }
        }

        public bool Expanded
        {
            get { return this.expanded; }
        }
    }
}
