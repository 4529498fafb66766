using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 规则运行上下文配置。
    /// </summary>
    public class RuleTargetInfo
    {
        /// <summary>
        /// With the parameterless constructor this keeps the enum's default value.
        /// NoReportOrientTarget is exactly that.
        /// </summary>
        ReportType reportType;

        /// <summary>
        /// 构造规则目标。
        /// </summary>
        public RuleTargetInfo()
        {
        }
        
        /// <summary>
        /// 构造 <see cref="RuleTargetInfo"/> 。
        /// </summary>
        /// <param name="srcReportType">报告类型, 如 CBC or CBC+DIFF 等 </param>
        public RuleTargetInfo(ReportType srcReportType)
        {
            reportType = srcReportType;
        }

        /// <summary>
        /// 构造无报告的导向结构。
        /// </summary>
        public static RuleTargetInfo NoReportOrientTarget { get { return new RuleTargetInfo(); } }

        /// <summary>
        /// 构造报告的导向结构。
        /// </summary>
        public static RuleTargetInfo ReportOrientTarget(ReportType reportType) { return new RuleTargetInfo(reportType); }

        /// <summary>
        /// Gets or Sets 报告模式。
        /// </summary>
        public ReportType ReportType { get { return reportType; } set { reportType = value; } }




        /// <inheritdoc />
        public override string ToString()
        {
            // Only the report type's enum name appears. RoutingContext.ToString embeds this text.
            return reportType.ToString();
        }
    }
}
