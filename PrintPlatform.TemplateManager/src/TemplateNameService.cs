using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrintPlatform.DrawObjs;
using System.Globalization;
using System.Resources;
using PrintPlatform.Common;

namespace PrintPlatform.TemplateManager
{
    /// <summary>
    /// 模板名称生成服务
    /// </summary>
    public class TemplateNameService
    {
        /// <summary>
        /// Initialize the template path (file name, template name) mapping dictionary.
        /// </summary>
        /// <param name="pathToNames">template path (file name, template name) mapping dictionary.</param>
        public static void InitTemplatePathName(Dictionary<string,string> pathToNames)
        {
            // Only the first non-null dictionary is kept, and later calls are ignored. The
            // caller's dictionary itself is stored, so later changes to it are seen here.
            if (null == pathToNames)
                return;
            if (null != tampPathToNameMap)
                return;
            tampPathToNameMap = pathToNames;
        }

        /// <summary>
        /// Try to retrieve the template name from the mapping dictionary.
        /// </summary>
        /// <param name="path">The template path.</param>
        public static string TryGetTemplateName(string path)
        {
            if (string.IsNullOrEmpty(path))
                return string.Empty;

            string name = path;
            // On a miss, TryGetValue sets name to null, so the path itself is returned instead.
            if (null == tampPathToNameMap
                || !tampPathToNameMap.TryGetValue(path, out name))
                return path;

            return name;
        }

        /// <summary>
        /// Get the template name
        /// </summary>
        /// <param name="templateCategory">The template type.</param>
        /// <param name="file">The template path.</param>
        /// <param name="culture">The language.</param>
        public static string GetTemplateName(TemplateRprtType templateCategory, string file, CultureInfo culture)
        {
            // Report and BodyFluidReport names come from paper, direction and file-name markers.
            // The result comparison graphic uses two fixed entries. Every other type adds its
            // entry from printTypeIdMap.
            TplHeadInfo headInfo = TemplateReader.ReadTemplateInfo(file);
            switch (templateCategory)
            {
                case TemplateRprtType.Report:
                case TemplateRprtType.BodyFluidReport:
                    {
                        return CreateReportTplName(file, headInfo, culture);
                    }
                case TemplateRprtType.ResultCompareGraphic:
                    {
                        return CreateResultCompGraphic(headInfo, culture);
                    }
                default:
                    {
                        return CreateTemplateName(templateCategory, headInfo, culture);
                    }
            }
        }

        /// <summary>
        /// Get the template report type from its configuration name.
        /// </summary>
        /// <param name="className">Template configuration name</param>
        public static TemplateRprtType GetTemplateRprtRprtType(string className)
        {
            if (string.IsNullOrEmpty(className))
                return TemplateRprtType.Other;

            // TryGetValue overwrites this initial value. Keys are case-sensitive and must match
            // exactly, including the space in "Performance Report". Unknown names give Other.
            TemplateRprtType rprtType = TemplateRprtType.Report;
            if(namePrintTypeMap.TryGetValue(className, out rprtType))
            {
                return rprtType;
            }
            return TemplateRprtType.Other;
        }
        
        /// <summary>
        /// Create the template name
        /// </summary>
        /// <param name="rprtType">The template type.</param>
        /// <param name="headInfo">The template head information.</param>
        /// <param name="culture">The language.</param>
        private static string CreateTemplateName(TemplateRprtType rprtType, TplHeadInfo headInfo, CultureInfo culture)
        {
            List<string> strIDs = GetCommonStrIDs(headInfo);
            // The item must be obtained by the language resource of the template name
            string printRprt = string.Empty;
            // Types mapped to an empty string, or not mapped at all (such as ScreenPrint), get
            // only the paper and direction parts. Example: A4, vertical, WorkSheet resolves
            // IDS_SET_A4, IDS_PAPER_DIRECTION_V and IDS_WORKSHEET, which are then joined with '-'.
            if (printTypeIdMap.TryGetValue(rprtType, out printRprt)
                && !string.IsNullOrEmpty(printRprt))
            {
                strIDs.Add(printRprt);
            }

            return GetFormatTplName(strIDs, headInfo.TemplateName, culture);
        }
        /// <summary>
        /// Create the template name - result compare graphic
        /// </summary>
        /// <param name="headInfo">The template head information.</param>
        /// <param name="culture">The language.</param>
        private static string CreateResultCompGraphic(TplHeadInfo headInfo, CultureInfo culture)
        {
            if (null == headInfo)
                return string.Empty;
            List<string> strIDs = GetCommonStrIDs(headInfo);
            // The item must be obtained by the language resource of the template name
            strIDs.Add("IDS_MENU_RESULT_COMP");
            strIDs.Add("IDS_RESULTCOMPARE_TREND");
            return GetFormatTplName(strIDs, headInfo.TemplateName, culture);
        }
        /// <summary>
        /// Create Report Template name
        /// </summary>
        /// <param name="fileName">Template file name </param>
        /// <param name="headInfo">The template head information</param>
        /// <param name="culture">The language.</param>
        private static string CreateReportTplName(string fileName, TplHeadInfo headInfo,CultureInfo culture)
        {
            if(string.IsNullOrEmpty(fileName)||headInfo == null)
                return string.Empty;
            List<string> strIds = new List<string>();
            // Print Paper size/ people/ both.
            List<string> commonStrIDs = GetCommonStrIDs(headInfo);
            if (commonStrIDs.Count > 0)
                strIds.AddRange(commonStrIDs);

            // Other print columns.
            List<string> tempStrIDs = ParseTemplateFileName(fileName);
            if (tempStrIDs.Count > 0)
                strIds.AddRange(tempStrIDs);

            return GetFormatTplName(strIds, headInfo.TemplateName, culture);
        }


        /// <summary>
        /// Obtain the common template name composition elements, including paper size and direction combination.
        /// </summary>
        private static List<string> GetCommonStrIDs(TplHeadInfo headInfo)
        {
            // Order is paper size, then direction. Either part is left out when it has no entry,
            // e.g. a paper type missing from paperIdMap or a direction other than horizontal or
            // vertical.
            List<string> strIds = new List<string>();

            // Print Paper size/ people/ both.
            string tempStrID = GetPaperTypeStrID(headInfo.PaperType);
            if (!string.IsNullOrEmpty(tempStrID))
            {
                strIds.Add(tempStrID);
            }

            // Horizontal/ Vertical direct.
            tempStrID = GetPrintDirectStrID(headInfo.Direction);
            if (!string.IsNullOrEmpty(tempStrID))
            {
                strIds.Add(tempStrID);
            }

            return strIds;
        }

        /// <summary>
        /// Get the paper type entry language
        /// </summary>
        private static string GetPaperTypeStrID(PaperType paper)
        {
            string name = string.Empty;
            if (paperIdMap.TryGetValue(paper, out name))
                return name;
            return string.Empty;
        }

        /// <summary>
        /// Get the printing direction entry language
        /// </summary>
        private static string GetPrintDirectStrID(Direction direct)
        {
            if (Direction.Horizontal == direct)
                return "IDS_PAPER_DIRECTION_H"; 
            if (Direction.Vertical == direct)
                return "IDS_PAPER_DIRECTION_V";
            return string.Empty;
        }
        /// <summary>
        ///  Parse content from the template file name ,and obtain the multi-language ID.
        /// </summary>
        /// <param name="fileName">Template file name</param>
        private static List<string> ParseTemplateFileName(string fileName)
        {
            List<string> strIDs = new List<string>();
            // Markers are matched case-sensitively anywhere in the string passed in, so a marker
            // inside a directory name also counts. Exactly one of the with/without graph entries
            // is always added, so report names always have at least that part.
            if (fileName.Contains("AllPara"))
            {
                strIDs.Add("IDS_PRINT_ALLPARA");
            }

            if (fileName.Contains("NoGraph"))
                strIDs.Add("IDS_PRINT_WITHOUT_GRAPH");
            else
                strIDs.Add("IDS_PRINT_WITH_GRAPH");

            if (fileName.Contains("DualColumn"))
            {
                strIDs.Add("IDS_PRINT_DOUBLE_COL");
            }

            if (fileName.Contains("LocalEng"))
            {
                strIDs.Add("IDS_PRINT_CH_EN_PARA");
            }
            return strIDs;
        }

        /// <summary>
        /// Combine multilanguage ID into the language content.
        /// </summary>
        /// <param name="strIDArray">The multilanguage ID array</param>
        /// <param name="defTplName">The default template name</param>
        /// <param name="culture">The language.</param>
        private static string GetFormatTplName(List<string> strIDArray,string defTplName, CultureInfo culture)
        {
            // With no parts, the name falls back to the template's own name from its header.
            if (null == strIDArray || strIDArray.Count <= 0)
                return defTplName;
            
            StringBuilder sb = new StringBuilder(32);
            foreach (string strID in strIDArray)
            {
                // Each part is prefixed with '-', and the first character is removed afterwards.
                // For example, parts "A4" and "Vertical" give "-A4-Vertical", which becomes
                // "A4-Vertical".
                sb.Append("-" + PrintPlatform.Common.ResourceManager.GetString(strID, culture));
            }

            sb.Remove(0, 1);
            return sb.ToString();
        }

        private static Dictionary<PaperType, string> InitPaperTypeIdMap()
        {
            return new Dictionary<PaperType,string>
            {
                 {PaperType.A3,"IDS_SET_A3"},
                 {PaperType.A4,"IDS_SET_A4"},
                 {PaperType.A5,"IDS_SET_A5"},
                 {PaperType.B5,"IDS_SET_B5"},
                 {PaperType.B6, "IDS_SET_B6"},
                 {PaperType.LETTER,"IDS_SET_LETTER"},
                 {PaperType.Continuous, "IDS_GESETTING_PRINT_CONTINUOUSPAPER"}
            };
        }

        /// <summary>
        /// An empty string means the type adds no name part of its own.
        /// </summary>
        private static Dictionary<TemplateRprtType, string> InitPrintRprtTypeIdMap()
        {
            return new Dictionary<TemplateRprtType,string>
            {
                 {TemplateRprtType.MicroList, "IDS_PRINT_MICRO_LIST"},
                 {TemplateRprtType.WorkSheet, "IDS_WORKSHEET"},
                 {TemplateRprtType.LJqcGraph, "IDS_QC_QRAPH"},
                 {TemplateRprtType.LJqcList, "IDS_QC_TAB_LIST"},
                 {TemplateRprtType.QCSingleParam, "IDS_QC_SINGLEPARAMGRAPHIC"},
                 {TemplateRprtType.QCMonthly, "IDS_QC_MONTHGRAPHIC"},
                 {TemplateRprtType.ResultCompareGraphic, "IDS_MENU_RESULT_COMP"},
                 {TemplateRprtType.ResultCollect, "IDS_RESULT_COLLECT"},
                 {TemplateRprtType.ResultList, "IDS_RESULT_LIST"},
                 {TemplateRprtType.ComplexStat, "IDS_STAT_SYNTHESIS"},
                 {TemplateRprtType.MasculineStat, "IDS_STAT_POSITIVE_PERCENT"},
                 {TemplateRprtType.WorkloadStat, "IDS_STAT_WORKLOAD"},
                 {TemplateRprtType.MicroCheck, "IDS_TABLEREVIEW_MICROCHECK"},
                 {TemplateRprtType.BodyFluidMicroCheck, ""}, 
                 {TemplateRprtType.PerformanceReport, ""},
                 {TemplateRprtType.Calibration,""},
                 {TemplateRprtType.YearStatReport,"IDS_YEAR_STAT_REPORT"},
                 {TemplateRprtType.MonthStatReport,"IDS_MONTH_STAT_REPORT"},
                 {TemplateRprtType.Other,""}
            };
        }

        /// <summary>
        /// Keys are the category names used in configuration; lookup through
        /// GetTemplateRprtRprtType is case-sensitive.
        /// </summary>
        private static Dictionary<string, TemplateRprtType> InitConfigNameToPrintRprtTypeMap()
        {
            return new Dictionary<string, TemplateRprtType>
            {
                 {"Report", TemplateRprtType.Report },
                 {"BodyFluidReport", TemplateRprtType.BodyFluidReport },
                 {"MicroList", TemplateRprtType.MicroList},
                 {"WorkSheet",TemplateRprtType.WorkSheet},
                 {"LJQcGraph",TemplateRprtType.LJqcGraph},
                 {"LJQcList",TemplateRprtType.LJqcList},
                 {"QcSingleParam",TemplateRprtType.QCSingleParam},
                 {"QcMonthly",TemplateRprtType.QCMonthly},
                 {"ResultCompareGraphic",TemplateRprtType.ResultCompareGraphic},
                 {"ResultCollect",TemplateRprtType.ResultCollect},
                 {"ResultList",TemplateRprtType.ResultList},
                 {"ComplexStat",TemplateRprtType.ComplexStat},
                 {"MasculineStat",TemplateRprtType.MasculineStat},
                 {"WorkloadStat",TemplateRprtType.WorkloadStat},
                 {"MicroCheck",TemplateRprtType.MicroCheck},
                 {"BodyFluidMicroCheck",TemplateRprtType.BodyFluidMicroCheck},
                 {"Performance Report", TemplateRprtType.PerformanceReport},
                 {"Calibration", TemplateRprtType.Calibration},
                 {"YearStatReport",TemplateRprtType.YearStatReport},
                 {"MonthStatReport",TemplateRprtType.MonthStatReport},
                 {"ScreenPrint",TemplateRprtType.ScreenPrint},
                 {"ValidSampleStat",TemplateRprtType.ValidSampleStat},
                 {"Other",TemplateRprtType.Other},
                 {"QC", TemplateRprtType.QC}
            };
        }

        /// <summary>
        /// The template type and its corresponding entry language.
        /// </summary>
        private static Dictionary<TemplateRprtType, string> printTypeIdMap = InitPrintRprtTypeIdMap();
        
        /// <summary>
        /// The template paper type (size) and its corresponding language entry
        /// </summary>
        private static Dictionary<PaperType, string> paperIdMap = InitPaperTypeIdMap();

        /// <summary>
        /// The template configuration name and its corresponding report type
        /// </summary>
       private static Dictionary<string, TemplateRprtType> namePrintTypeMap = InitConfigNameToPrintRprtTypeMap();

        /// <summary>
        /// Template path and template name corresponding dictionary.
        /// </summary>
        private static Dictionary<string, string> tampPathToNameMap = null;
    }
}
