/*
 * Declares the factory that builds an ILis from communication settings.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface ILisFactory
    {
        ILis Create(CommunicationInfo info);
    }
}
