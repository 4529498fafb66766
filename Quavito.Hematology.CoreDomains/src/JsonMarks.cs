namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Characters that mark strings and objects in JSON text.
    /// </summary>
    internal static class JsonMarks
    {
        public const char StringTirgger = '"';

        public const char EscapeChar = '\\';

        public const char ObjectStart = '{';

        public const char ObjectEnd = '}';
    }
}
