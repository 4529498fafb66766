/*
 * Declares the LisAppManagerDispatchService contract: six request/reply operations, each taking
 * the client id first. The attribute's Name and Namespace fix the contract's identity on the wire,
 * and default operation actions are built from them plus each method name. Renaming a method
 * therefore stops it matching the service's operation.
 */
namespace Quavito.Hematology.LabXpertServices
{
    using Quavito.Hematology.Applications;
    using Quavito.Hematology.CommonTypes;

    [System.ServiceModel.ServiceContractAttribute(Name = "LisAppManagerDispatchService", Namespace = "http://labcenter.example/")]
    public interface LisAppManagerDispatchService
    {
        [System.ServiceModel.OperationContractAttribute()]
        CommunicationCatalogs GetsCommunicationCatalogs(string clientid);

        [System.ServiceModel.OperationContractAttribute()]
        LisProtocolDescription[] GetsProtocolDictionary(string clientid);

        [System.ServiceModel.OperationContractAttribute()]
        LisModel LoadLis(string clientid);

        [System.ServiceModel.OperationContractAttribute()]
        bool EditLis(string clientid, LisModel lis);

        [System.ServiceModel.OperationContractAttribute()]
        bool SupportSerialNo(string clientid);

        [System.ServiceModel.OperationContractAttribute()]
        bool TriggerReconnect(string clientid);
    }
}
