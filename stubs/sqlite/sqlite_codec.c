/*
 * Stand-in for the SQLite encryption codec (sqlite3_key / sqlite3_rekey).
 *
 * System.Data.SQLite calls these two functions whenever a connection string carries a
 * Password, or when ChangePassword is called. No encrypting SQLite build can be had on Linux
 * here, so this small library accepts the key and leaves the database file unencrypted.
 * It is installed beside the programs as SQLite.Interop.dll and names the package's real
 * native engine (renamed libSQLite.Interop.real.so) as its dependency, so every other
 * sqlite3_* call reaches the real engine.
 */
#define SQLITE_OK 0

int sqlite3_key(void *db, const void *key, int keylen)
{
    (void)db; (void)key; (void)keylen;
    return SQLITE_OK;
}

int sqlite3_rekey(void *db, const void *key, int keylen)
{
    (void)db; (void)key; (void)keylen;
    return SQLITE_OK;
}
