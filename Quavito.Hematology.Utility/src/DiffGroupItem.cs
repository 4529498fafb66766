namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Different group item.
    /// </summary>
    public class DiffGroupItem
    {
        /// <summary>
        /// All three fields are set once in the constructor and only exposed through getters.
        /// </summary>
        private bool isNewer;
        /// <summary>
        /// The caller's array is stored by reference. In Diff every item shares keyColumnNames, so
        /// changing that array afterwards changes every item's key.
        /// </summary>
        private string[] keyColumns;
        private DataRowSnapshot row;

        /// <summary>
        /// Initializes a new instance of the DiffGroupItem class.
        /// </summary>
        /// <param name="srcIsNewer">Whether the item comes from the newer table.</param>
        /// <param name="srcKeyColumns">Key columns.</param>
        /// <param name="srcRow">Row snapshot.</param>
        public DiffGroupItem(bool srcIsNewer, string[] srcKeyColumns, DataRowSnapshot srcRow)
        {
            // Diff splits each key group into old and new rows by this flag.
            this.isNewer = srcIsNewer;
            this.keyColumns = srcKeyColumns;
            this.row = srcRow;
        }

        /// <summary>
        /// Gets a value indicating whether this item is newer.
        /// </summary>
        public bool IsNewer
        {
            get { return this.isNewer; }
        }

        /// <summary>
        /// Gets key columns.
        /// </summary>
        public string[] KeyColumns
        {
            get { return this.keyColumns; }
        }

        /// <summary>
        /// Gets row.
        /// </summary>
        public DataRowSnapshot Row
        {
            get { return this.row; }
        }
    }
}
