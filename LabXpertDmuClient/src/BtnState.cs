/*
 * The two states a start or pause button can show.
 */
namespace LabXpertDmuClient
{
    public enum BtnState
    {
        Start,
        Pause
    }
}
