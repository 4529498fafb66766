/*
 * Where a checked bar is placed: at the top or the bottom.
 */
namespace LabXpertDmuClient
{
    public enum CheckedBarPositon
    {
        Top,
        Bottom
    }
}
