/*
 * Callback that produces an object for a key; IRepsCache.GetObject accepts one.
 */
namespace Quavito.Hematology.DataBaseService
{
    public delegate object BuildObjectHandler(object key);
}
