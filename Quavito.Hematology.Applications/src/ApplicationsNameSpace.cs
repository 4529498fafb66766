namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// XML namespace of the data contracts that the client services exchange.
    /// </summary>
    internal static class ApplicationsNameSpace
    {
        public const string ClientServiceBasicNameSpace = "http://quavito.labxpert.com/";
    }
}
