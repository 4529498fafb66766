/*
 * Service contract for report explanation data: reading and updating a ReportExplainInfo and
 * listing the supported instrument types, each operation taking a client id first.
 */
namespace Quavito.Hematology.LabXpertServices
{
    using Quavito.Hematology.Applications;

    [System.ServiceModel.ServiceContractAttribute(Name = "ReportExplainAppDispatcher", Namespace = "http://hemalab.example/")]
    public interface ReportExplainAppDispatcher
    {
        [System.ServiceModel.OperationContractAttribute()]
        ReportExplainInfo GetReportExplainInfo(string clientid, string instrumentType);

        /// <summary>
        /// instrumentType comes last here, after the info, unlike its position in
        /// GetReportExplainInfo.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool UpdateReportExplainInfo(string clientid, ReportExplainInfo reportExplainInfo, string instrumentType);

        [System.ServiceModel.OperationContractAttribute()]
        CommonTypes.InstrumentType[] GetSupportInstrumentType(string clientid);
    }
}
