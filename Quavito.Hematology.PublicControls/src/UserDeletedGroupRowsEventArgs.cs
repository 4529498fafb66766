/*
 * Event data listing the group rows a user deleted. The list passed in is stored and returned as
 * is through Rows, so a change made to it by either side is seen by the other. A null list is
 * rejected.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.PublicControls
{
    public class UserDeletedGroupRowsEventArgs : EventArgs
    {
        private List<GroupDataGridViewRow> rows;

        public UserDeletedGroupRowsEventArgs(List<GroupDataGridViewRow> srcRows)
        {
            if (srcRows == null)
            {
                throw new ArgumentNullException("srcRows");
            }

            this.rows = srcRows;
        }

        public IList<GroupDataGridViewRow> Rows
        {
            get
            {
                return rows;
            }
        }
    }
}
