/*
 * Carries one report type's printed parameter names, research parameter names and research-graphic
 * switch. PrintDetails reads this unit in FillReportInfo and builds it in GetReportSetInfo. Both
 * lists are copied on every get and set.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{    
    /// <summary>
    /// 报告打印的设置信息
    /// </summary>
    public class PrintReportSetInfo
    {
        private List<string> reportParams = new List<string>();
        private List<string> researchParams = new List<string>();
        /// <summary>
        /// Stays false when the parameterless constructor is used.
        /// </summary>
        private bool isPrintResearchGraphic;

        /// <summary>
        /// 默认构造器
        /// </summary>
        public PrintReportSetInfo()
        {}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <returns></returns>
        public PrintReportSetInfo(
            List<string> srcReportParams,
            List<string> srcResearchParams,
            bool srcIsPrintResearchGraphic)
        {
            // Unlike the setters, this keeps non-null lists by reference, so later edits to the
            // caller's list change what the getters copy out.
            this.reportParams = (srcReportParams == null) ? new List<string>() : srcReportParams;
            this.researchParams = (srcResearchParams == null) ? new List<string>() : srcResearchParams;
            this.isPrintResearchGraphic = srcIsPrintResearchGraphic;
        }

        /// <summary>
        /// 报告参数
        /// </summary>
        public List<string> ReportParams
        {
            get
            {
                // Returns a copy, so changing it leaves this object untouched.
                return new List<string>(this.reportParams);
            }
            set
            {
                // Null and empty both become a fresh empty list, and other input is copied, so
                // this object owns its list. ResearchParams follows the same rules.
                if ((value == null) || (value.Count == 0))
                {
                    this.reportParams = new List<string>();
                }
                else
                {
                    this.reportParams = new List<string>(value);
                }
            }
        }

        /// <summary>
        /// 科研参数
        /// </summary>
        public List<string> ResearchParams
        {
            get
            {
                return new List<string>(this.researchParams);
            }
            set
            {
                if ((value == null) || (value.Count == 0))
                {
                    this.researchParams = new List<string>();
                }
                else
                {
                    this.researchParams = new List<string>(value);
                }
            }
        }

        /// <summary>
        /// 是否打印科研图形
        /// </summary>
        public bool IsPrintResearchGraphic
        {
            get { return this.isPrintResearchGraphic; }
            set { this.isPrintResearchGraphic = value; }
        }
    }

}
