using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 报告单说明配置
    /// </summary>
    public interface IReportExplainApp
    {
        /// <summary>
        /// 获取报告单说明信息
        /// </summary>
        ReportExplainInfo GetReportExplainInfo(string instrumentType);
        /// <summary>
        /// 更新报告单说明信息
        /// </summary>
        /// <param name="reportExplainInfo">报告单说明信息</param>
        bool UpdateReportExplainInfo(ReportExplainInfo reportExplainInfo, string instrumentType);
        /// <summary>
        /// 获取支持报告单说明的仪器型号
        /// </summary>
        InstrumentType[] GetSupportInstrumentType();
    }
}
