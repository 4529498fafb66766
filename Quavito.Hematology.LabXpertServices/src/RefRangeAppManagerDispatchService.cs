/*
 * Declares the WCF service contract for reference range management. It covers reading the
 * reference groups, returning one group for a given patient, saving groups and logging a user's
 * change record, plus reading and writing a separate set of A1c groups. Every operation takes a
 * client id as its first argument.
 */
namespace Quavito.Hematology.LabXpertServices
{
    using Quavito.Hematology.CommonTypes;

    /// <summary>
    /// Name and Namespace fix the contract's identity on the wire, so client and service must
    /// declare the same values.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Name = "RefRangeAppManagerDispatchService", Namespace = "http://hemalab.example/")]
    public interface RefRangeAppManagerDispatchService
    {
        [System.ServiceModel.OperationContractAttribute()]
        RefGroupInfo[] GetRefGroupInfos(string clientid);

        [System.ServiceModel.OperationContractAttribute()]
        RefGroupInfo GetCurrentRefGroup(string clientid, PatientInfo patientInfo);

        [System.ServiceModel.OperationContractAttribute()]
        bool SetRefRangeInfo(string clientid, RefGroupInfo[] refGroups);

        [System.ServiceModel.OperationContractAttribute()]
        bool RecordUserModifyInfo(string clientid, string modifyRecord);

        [System.ServiceModel.OperationContractAttribute()]
        RefGroupInfo[] GetA1cRefGroups(string clientid);

        [System.ServiceModel.OperationContractAttribute()]
        bool SetA1cRefGroups(string clientid, RefGroupInfo[] refGroups);
    }
}
