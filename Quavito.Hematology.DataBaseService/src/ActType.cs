/*
 * Kinds of write action that a queued image batch entry can carry.
 */
namespace Quavito.Hematology.DataBaseService
{
    public enum ActType
    {
        Update,
        Delete,
        Insert
    }
}
