/*
 * Synchronization mode choices: Normal, Full and Off.
 */
namespace Quavito.Hematology.DataBaseService
{
    public enum SynchronizationModes
    {
        Normal,
        Full,
        Off
    }
}
