namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// XML namespace of the display-field contracts, the one the client proxies declare.
    /// </summary>
    internal static class SvcConstants
    {
        public const string WcfNamespace = "http://labxpert.example/";
    }
}
