/*
 * Internal query modes: general, similar and advanced similar, numbered from zero.
 */
namespace Quavito.Hematology.Repositories
{
    internal enum QueryType
    {
        General = 0,
        Similar = 1,
        AdvanceSimilar = 2,
    }
}
