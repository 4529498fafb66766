/*
 * Declares read-only data for an IVD owned by an IAnalyzer: protocol type, IP and port, channel,
 * name, serial number, IVD and instrument types, and receive and send directories.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IIVD
    {
        IAnalyzer Owner { get; }

        string ProtocolType { get; }

        string IP { get; }

        int Port { get; }

        AnalyzerChannelType Channel { get; }

        string Name { get; }

        string SerialNo { get; }

        IVDType IVDType{get;}

        InstrumentType InstrumentType { get; }

        string ReceiveDir { get; }

        string SendDir { get; }
    }
}
