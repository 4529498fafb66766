/*
 * Values start at 1, so the default 0 matches no member.
 */
namespace Quavito.Hematology.ServiceObservation
{
    public enum ServiceState
    {
        None = 1,
        Starting,
        DataMaintaining,
        Initializing,
        Running,
    }
}
