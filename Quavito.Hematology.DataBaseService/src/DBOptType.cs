/*
 * Access modes passed to DBOptService.BeginOperating when a database is opened.
 */
namespace Quavito.Hematology.DataBaseService
{
    public enum DBOptType
    {
        None,
        OnlyRead,
        OnlyWrite,
        ReadAndWirte
    }
}
