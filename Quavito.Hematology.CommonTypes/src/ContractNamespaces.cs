namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Data contract namespace of the common types, the one the service contracts use.
    /// </summary>
    public static class Namespaces
    {
        public const string DEFAULT = "http://quavito.labxpert.com/";

        public const string Default = DEFAULT;
    }

    public static class BaseConstants
    {
        public const string DATA_CONTRACT_NAMESPACE = Namespaces.DEFAULT;
    }

    public static class Constant
    {
        public const string ContractNameSpace = Namespaces.DEFAULT;
    }

    public static class ContractNamespace
    {
        public const string CommonContractNamespce = Namespaces.DEFAULT;
    }

    public static class LiCommArgsWcf
    {
        public const string WcfServiceNamespace = Namespaces.DEFAULT;
    }
}
