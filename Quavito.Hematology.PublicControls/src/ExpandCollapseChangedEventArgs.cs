/*
 * Event data that carries a row index and whether that row is now expanded; both values are set
 * once in the constructor and are read-only afterwards.
 */
using System;

namespace Quavito.Hematology.PublicControls
{
    public class ExpandCollapseChangedEventArgs : EventArgs
    {
        public ExpandCollapseChangedEventArgs(int row, bool isexpanded)
        {
            this.rowIndex=row;
            this.expanded=isexpanded;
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
