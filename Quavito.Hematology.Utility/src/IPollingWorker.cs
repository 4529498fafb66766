/*
 * Declares a named worker with start, stop and a running flag, plus Enter and Exit events.
 */
using System;


namespace Quavito.Hematology.Utility
{
    public interface IPollingWorker<TStartArg>
    {
        event EventHandler<PollingWorkerEnterEventArgs<TStartArg>> Enter;
        event EventHandler Exit;
        void Start(TStartArg arg);
        void Stop();

        string Name { get; }
        bool IsRunning { get; }
    }
}
