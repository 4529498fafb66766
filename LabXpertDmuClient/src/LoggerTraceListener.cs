using System.Diagnostics;
using Quavito.Hematology.Logger;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Passes trace output of the public controls on to the trace log.
    /// </summary>
    public class LoggerTraceListener : TraceListener
    {
        public override void Write(string message)
        {
            GenericLogger<TraceLogger>.RecordInfo(message);
        }

        public override void WriteLine(string message)
        {
            GenericLogger<TraceLogger>.RecordInfo(message);
        }
    }
}
