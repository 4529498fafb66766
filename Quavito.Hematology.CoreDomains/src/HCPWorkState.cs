/*
 * Internal work state: UnKnown is explicitly zero, Idle one, Busy two.
 */
namespace Quavito.Hematology.CoreDomains
{
    internal enum HCPWorkState
    {
        UnKnown = 0,
        Idle,
        Busy
    }
}
