/*
 * Keyed object cache contract: add, fetch with a BuildObjectHandler, and remove, by key.
 */
namespace Quavito.Hematology.DataBaseService
{
    public interface IRepsCache
    {
        int AddObject(object key, object data);
        object GetObject(object key, BuildObjectHandler handler);
        int RemoveObject(object key);
    }
}
