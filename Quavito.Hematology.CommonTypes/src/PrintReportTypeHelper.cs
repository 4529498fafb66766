/*
 * Lists the report types that print settings cover and builds the default print templates for
 * them. PrintDetails uses these as initial values and as the iteration order when it assembles
 * per-report settings.
 */
using System.Collections.Generic;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 打印报告类型辅助类
    /// </summary>
    public class PrintReportTypeHelper
    {
        /// <summary>
        /// The order is Blood, Body, A1c. The property hands out this same array, not a copy.
        /// </summary>
        private static readonly PrintReportType[] validPrintReportTypes = new PrintReportType[] { PrintReportType.Blood, PrintReportType.Body, PrintReportType.A1c };
        
        /// <summary>
        /// 有效的打印报告类型
        /// </summary>
        public static PrintReportType[] ValidPrintReportTypes
        {
            get { return validPrintReportTypes; }
        }


        /// <summary>
        /// 初始化打印信息
        /// </summary>
        /// <returns></returns>
        public static Dictionary<PrintReportType, PrintTemplateParam> InitBloodCellPrintTemplateInfo()
        {
            // Each call builds new template objects. Blood and Body get titled defaults, and A1c,
            // reaching the default case, gets a bare PrintTemplateParam.
            var ret = new Dictionary<PrintReportType, PrintTemplateParam>();
            foreach (var reportType in ValidPrintReportTypes)
            {
                switch (reportType)
                {
                    case PrintReportType.Blood:
                        ret.Add(reportType, InitBloodPrintTemplateInfo());
                        break;
                    case PrintReportType.Body:
                        ret.Add(reportType, InitBodyPrintTemplateInfo());
                        break;
                    default:
                        ret.Add(reportType, new PrintTemplateParam());
                        break;
                }
            }
            return ret;
        }
        /// <summary>
        /// 初始化血细胞打印模板信息
        /// </summary>
        /// <returns></returns>
        public static PrintTemplateParam InitBloodPrintTemplateInfo()
        {
            // Only the title is set, looked up through ResManager.GetStrOrId with its resource id.
            // Other members keep the PrintTemplateParam defaults.
            return new PrintTemplateParam()
            {
                PrintTitle = ResManager.GetStrOrId("IDS_GESETTING_PRINT_PRINTTITLE_BLOOD"),
            };
        }
        /// <summary>
        /// 初始化体液打印模板信息
        /// </summary>
        /// <returns></returns>
        public static PrintTemplateParam InitBodyPrintTemplateInfo()
        {
            
            // Unlike the blood template, this one also sets TotalPages to 1.
            return new PrintTemplateParam()
            {
                PrintTitle = ResManager.GetStrOrId("IDS_GESETTING_PRINT_PRINTTITLE_BODYFLUID"),
                TotalPages = 1,
            };
        }
    }
}
