/*
 * Outcome of an age check: valid, invalid, or below zero.
 */
namespace LabXpertDmuClient
{
    public enum AgeValidResult
    {
        Valid,
        Invalid,
        LessThanZero
    }
}
