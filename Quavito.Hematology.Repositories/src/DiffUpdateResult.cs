/*
 * Outcome codes for a diff update: none, success or failure.
 */
namespace Quavito.Hematology.Repositories
{
    public enum DiffUpdateResult
    {
        None = 0,
        Success = 1,
        Fail = 2,
    }
}
