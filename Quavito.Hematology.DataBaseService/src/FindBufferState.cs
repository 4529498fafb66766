/*
 * Lookup states: None, Find, or NoExist when absent.
 */
namespace Quavito.Hematology.DataBaseService
{
    public enum FindBufferState
    {
        None,
        Find,
        NoExist
    }
}
