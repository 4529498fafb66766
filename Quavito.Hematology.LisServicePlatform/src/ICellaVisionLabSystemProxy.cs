/*
 * Public contract for a lab-system proxy that is started with an argument object and later
 * stopped, exposes its stream state, and raises Query and Notify events; an internal notifier
 * interface carries the matching raise calls.
 */
using System;

namespace Quavito.Hematology.LisServicePlatform
{
    public interface ICellaVisionLabSystemProxy 
    {
        event EventHandler<CellaVisionLabSystemProxyRequestEventArgs> Query;
        event EventHandler<CellaVisionLabSystemProxyRequestEventArgs> Notify;

        LisStreamState LisState { get; }

        ILisLogger SetLogger(ILisLogger srcLogger);

        void Start(CellaVisionLabSystemServerStartArg arg);

        void Stop();
    }

    internal interface ICellaVisionLabSystemProxyNotifier
    {
        void NotifyQuery(CellaVisionLabSystemProxyRequestEventArgs e);

        void NotifyEvent(CellaVisionLabSystemProxyRequestEventArgs e);
    }
}
