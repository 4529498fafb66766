/*
 * Contract for a proxy that starts ping, query, result and test-message exchanges with a host
 * given by IP and port. Each exchange is started by a Begin method and reported through a matching
 * Finished event. A worker, a logger and a text encoding are supplied through setters, and a
 * profiler is exposed for observing traffic.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    public interface ICellaVisionDmProxy
    {
        event EventHandler<CellaVisionDmProxyOperationEventArgs> PingFinished;
        event EventHandler<CellaVisionDmProxyOperationEventArgs> QueryFinished;
        event EventHandler<CellaVisionDmProxyOperationEventArgs> SendResultFinished;
        event EventHandler<CellaVisionDmProxyOperationEventArgs> SendTestMessageFinished;

        ICellaVisionDmProxyProfiler Profiler { get; }
        void SetWorker(ShortConnectionTcpWorker srcWorker);
        void SetLogAdapter(ILisLogger srcLogger);

        Encoding GetEncoding();

        void SetEncoding(Encoding srcEncoding);

        void BeginPing(string ip, int port);
        void BeginQuery(string ip, int port, object query);
        void BeginSendResult(string ip, int port, object result);
        void BeginSendTestMessage(string ip, int port, List<string> records, bool waitAck);
    }
}
