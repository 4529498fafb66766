namespace Quavito.Hematology.Logger
{
    /// <summary>
    /// TraceLogger, inherits from GenericLogger: the program's running trace.
    /// </summary>
    public sealed class TraceLogger : GenericLogger<TraceLogger>
    {
        private TraceLogger()
        {
        }
    }

    /// <summary>
    /// ExceptionLogger, inherits from GenericLogger: the exceptions the program caught.
    /// </summary>
    public sealed class ExceptionLogger : GenericLogger<ExceptionLogger>
    {
        private ExceptionLogger()
        {
        }
    }
}
