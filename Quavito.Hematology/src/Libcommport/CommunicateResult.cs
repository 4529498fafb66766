namespace Quavito.Hematology.Libcommport
{
    /// <summary>
    /// Outcome of waiting on a socket: nothing happened yet, data or a connection is ready, the
    /// wait timed out, or the socket failed.
    /// </summary>
    public enum CommunicateResult
    {
        NonException,
        Readable,
        TimeOut,
        ConnectionError
    }
}
