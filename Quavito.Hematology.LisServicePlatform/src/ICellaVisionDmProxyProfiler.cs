/*
 * Extends IStreamProfiler with hooks that a proxy calls when it gets a raw message, enters a
 * transaction or starts waiting for a query response, plus configuration from a dictionary.
 */
using System;
using System.Collections;

namespace Quavito.Hematology.LisServicePlatform
{
    public interface ICellaVisionDmProxyProfiler : IStreamProfiler
    {
        event EventHandler RawMessageWritten;
        string LastRawMessageWrittenInfo { get; }
        void Config(IDictionary config);
        void NotifyGotMessage(ICellaVisionDmProxy proxy, byte[] rawMessage);
        void NotifyEnterTransaction(ICellaVisionDmProxy proxy);
        void NotifyBeginWaitQueryResponse(ICellaVisionDmProxy proxy);
    }
}
