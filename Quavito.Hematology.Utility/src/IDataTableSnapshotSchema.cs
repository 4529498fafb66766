using System.Data;


namespace Quavito.Hematology.Utility
{
    public interface IDataTableSnapshotSchema
    {
        /// <summary>
        /// Name of <see cref="DataTable"/>.
        /// </summary>
        string TableName { get; }
        /// <summary>
        /// Columns come as a DataColumnCollectionSnapshot, not as the live DataColumnCollection.
        /// </summary>
        DataColumnCollectionSnapshot Columns { get; }
    }
}
