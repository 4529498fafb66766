/*
 * Exposes IReportExplainApp to remote clients as a WCF contract, with clientid added as the first
 * argument. Get and Update identify the instrument type by a string, while
 * GetSupportInstrumentType returns InstrumentType values, so the two forms differ across calls.
 */
using System.ServiceModel;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    [ServiceContract(Name = "ReportExplainAppDispatcher", Namespace = "http://hemalab.example/")]
    public interface IReportExplainAppDispatcher
    {
        /// <summary>
        ///获取报告单说明信息
        /// </summary>
        [OperationContract]
        ReportExplainInfo GetReportExplainInfo(string clientid, string instrumentType);
        /// <summary>
        /// 更新报告单说明信息
        /// </summary>
        /// <param name="reportExplainInfo">报告单说明信息</param>
        [OperationContract]
        bool UpdateReportExplainInfo(string clientid, ReportExplainInfo reportExplainInfo, string instrumentType);
        /// <summary>
        /// 获取支持报告单说明的仪器型号
        /// </summary>
        [OperationContract]
        InstrumentType[] GetSupportInstrumentType(string clientid);
    }
}
