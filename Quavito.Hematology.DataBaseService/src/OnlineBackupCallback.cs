/*
 * Callback signature taking source and destination connections, their names and page counts, and
 * returning a bool.
 */
using System.Data.Common;

namespace Quavito.Hematology.DataBaseService
{
    public delegate bool OnlineBackupCallback(DbConnection source, string sourceName, DbConnection destination, string destinationName, int pages, int remainingPages, int totalPages, bool retry);
}
