/*
 * Context for iOS clients, passing a fixed keep-alive timeout of 960000 to the base.
 */
namespace Quavito.Hematology.Applications
{
    class IosClientServiceProviderContext : ClientServiceProviderContextBase
    {
        public IosClientServiceProviderContext(string srcClientId)
            : base(srcClientId, 960000)
        {
        }
    }
}
