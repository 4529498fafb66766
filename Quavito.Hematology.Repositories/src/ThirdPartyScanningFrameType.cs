/*
 * Internal enum marking third-party scanning frames as Base or CellCategory, with zero reserved
 * for None.
 */
namespace Quavito.Hematology.Repositories
{
    internal enum ThirdPartyScanningFrameType
    {
        None=0,
        Base=1,
        CellCategory=2,
    }
}
