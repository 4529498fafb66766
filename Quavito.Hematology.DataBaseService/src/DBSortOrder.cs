/*
 * Sort direction choices: no ordering, ascending, or descending.
 */
namespace Quavito.Hematology.DataBaseService
{
    public enum DBSortOrder
    {
        None,
        Asc,
        Des
    }
}
