using System;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// PCClientServiceProviderContext
    /// <param name="srcClientID">source of this client id </param>
    /// </summary>
    internal class PCClientServiceProviderContext : ClientServiceProviderContextBase
    {
        /// <summary>
        /// The 60000 passed to the base is the same for every PC client, so changing it changes
        /// every PC client context.
        /// </summary>
        public PCClientServiceProviderContext(String srcClientID)
            :base(srcClientID, 60000)
        {
        }
    }
}
