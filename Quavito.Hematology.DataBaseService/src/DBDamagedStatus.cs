/*
 * Damage levels of a database file; each damaged level is tagged with a SQLite error code.
 */
using System.Data.SQLite;

namespace Quavito.Hematology.DataBaseService
{
    public enum DBDamagedStatus
    {
        None,
        [SqliteDBDamagedStatus(new SQLiteErrorCode[] { SQLiteErrorCode.NotADb })]
        CouldBeCorrupted,
        [SqliteDBDamagedStatus(new SQLiteErrorCode[] { SQLiteErrorCode.Corrupt })]
        Corrupted
    }
}
