/*
 * Internal enum sorting third-party scanning observations into Wbc, Rbc, Plt or Other, with zero
 * reserved for None.
 */
namespace Quavito.Hematology.Repositories
{
    internal enum ThirdPartyScanningObservationType
    {
        None=0,
        Wbc=1,
        Rbc=2,
        Plt=3,
        Other=4,
    }
}
