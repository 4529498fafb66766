/*
 * Declares storage for IHCP objects: query all as an array, add or delete requests, and update.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IHCPRepository
    {
        IHCP[] QueryAll();

        bool AddRequest(IHCP hcp, HCPRequestBase request);

        bool DeleteRequest(IHCP hcp, HCPRequestBase request);

        bool Update(IHCP hcp);
    }
}
