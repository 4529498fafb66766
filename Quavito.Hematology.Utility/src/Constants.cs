namespace Quavito.Hematology.Utility
{
    /// <summary>
    /// Constants shared by the parts.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Namespace of the data contracts, the one the service contracts use.
        /// </summary>
        public const string DataContractNamespace = "http://quavito.labxpert.com/";

        /// <summary>
        /// Win32 ERROR_SUCCESS.
        /// </summary>
        public const uint ERROR_SUCCESS = 0;
    }
}
