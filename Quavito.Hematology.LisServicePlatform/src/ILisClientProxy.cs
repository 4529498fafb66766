/*
 * Client-side LIS proxy contract: StartActiveWork begins work, and PostResult and PostQuery submit
 * items. Progress, completed work, arriving orders and connection-state changes come back as
 * events. ConnectionStateChanged is redeclared with new, which hides an inherited event of the
 * same name.
 */
using System.ComponentModel;

namespace Quavito.Hematology.LisServicePlatform
{
    public interface ILisClientProxy : ILisProxy, ILisDebugableObject, System.IDisposable
    {
        #region events
        event System.EventHandler<LisWorkFinishEventArgs> WorkFinished;

        event System.EventHandler<ProgressChangedEventArgs> ProgressChanged;

        event System.EventHandler<OrderArrivedEventArgs> OrderArrived;

        new event System.EventHandler<LisProxyConnectionStateChangedEventArgs> ConnectionStateChanged;
        #endregion read-only properties

        #region read-only properties
        int TaskCount { get; }
        #endregion read-only properties

        #region read/write properties
        LisEnvironment Environment { get; set; }
        #endregion read/write properties

        #region public methods
        bool StartActiveWork();

        bool PostResult(object result);

        bool PostQuery(object query);
        #endregion public methods
    }
}
