/*
 * Declares a service that initializes with an IHCP and a data directory and exposes ActiveHCP.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IHCPActivateService
    {
        IHCP ActiveHCP { get; }

        bool Initialize(IHCP hcp, string dataDir);

        bool Uninitialize();
    }
}
