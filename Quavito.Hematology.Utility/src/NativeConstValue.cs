namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Win32 access, share and console buffer constants.
    /// </summary>
    public static class NativeConstValue
    {
        public const uint GenericRead = 0x80000000;

        public const uint GenericWrite = 0x40000000;

        public const uint FileShareRead = 0x00000001;

        public const uint FileShareWrite = 0x00000002;

        /// <summary>
        /// CONSOLE_TEXTMODE_BUFFER
        /// </summary>
        public const uint ConsoleTextmodeBuffer = 1;
    }
}
