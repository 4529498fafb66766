namespace LabXpertDmuClient
{
    /// <summary>
    /// Window messages other programs send to the client.
    /// </summary>
    internal static class InstrumentStatusHandler
    {
        /// <summary>
        /// WM_COPYDATA: the sender hands over a block of data (a COPYDATASTRUCT).
        /// </summary>
        public const int WM_COPYDATA = 0x004A;
    }
}
