/*
 * WCF contract with a single operation that reports the server's version as a plain string.
 */
using System.ServiceModel;

namespace Quavito.Hematology.Applications
{
    [ServiceContract(Name = "VersionService", Namespace = "http://quavito.labxpert.com/")]
    public interface IVersionService
    {
        [OperationContract]
        string GetsServerVersion();
    }
}
