/*
 * Internal state enum: None is explicitly zero, Idle one, Running two.
 */
namespace Quavito.Hematology.CoreDomains
{
    internal enum HCPState
    {
        None = 0,
        Idle,
        Running
    }
}
