namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Win32 BOOL values.
    /// </summary>
    public static class EngineConstValue
    {
        public const uint False = 0;

        public const uint True = 1;
    }
}
