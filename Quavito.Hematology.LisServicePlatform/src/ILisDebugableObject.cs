/*
 * Gives an object a settable logger for its LIS tracing.
 */
namespace Quavito.Hematology.LisServicePlatform
{
    public interface ILisDebugableObject
    {
        #region properties
        ILisLogger Logger { get; set; }
        #endregion properties
    }
}
