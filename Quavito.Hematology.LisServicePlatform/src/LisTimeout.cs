namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// Timeouts and waits of the LIS protocol handshakes, in milliseconds.
    /// </summary>
    public static class LisTimeout
    {
        public const int OneSecond = 1000;
        public const int TenSeconds = 10000;
        public const int FifteenSeconds = 15000;
        public const int ThirtySeconds = 30000;
    }
}
