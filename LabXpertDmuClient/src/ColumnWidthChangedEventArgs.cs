/*
 * Carries a column's new width and name as event data, both fixed at construction and read-only
 * afterward.
 */
using System;

namespace LabXpertDmuClient
{
    public class ColumnWidthChangedEventArgs: EventArgs
    {
        private int width;
        private string colName;

        /// <summary>
        /// Stores both values unchecked, so a null name or negative width passes through unchanged.
        /// </summary>
        public ColumnWidthChangedEventArgs(int srcWidth, string srcColName)
        {
            this.width = srcWidth;
            this.colName = srcColName;
        }

        public int Width { get { return this.width; } }
        public string ColName { get { return this.colName; } }
    }
}
