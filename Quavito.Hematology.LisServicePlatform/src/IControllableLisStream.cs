/*
 * A disposable LIS stream whose owner can lock on its SyncObject, read and set its State, and flag
 * it for automatic disposal.
 */
using System;
namespace Quavito.Hematology.LisServicePlatform
{
    public interface IControllableLisStream : ILisStream, ILisDebugableObject, IDisposable
    {
        #region read-only properties
        object SyncObject { get; }

        bool IsAutoDispose { get; set; }
        #endregion read-only properties

        #region read/write properties
        LisStreamState State { get; set; }
        #endregion read/write properties
    }
}
