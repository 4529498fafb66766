/*
 * Declares seven ordered priority levels, Min at zero through Max at six.
 */
namespace Quavito.Hematology.Utility
{
    public enum ComputePriorityLevel
    {
        Min = 0,
        P1,
        P2,
        P3,
        P4,
        P5,
        Max
    }
}
