/*
 * Holds the print settings for a report: paper type, report parameter lists for blood, body fluid
 * and A1c, the blood and body-fluid print templates, research parameter and graphic settings, and
 * which result flags to print. The constructor that takes per-report dictionaries spreads them
 * into these fields through FillReportInfo. GetReportSetInfo rebuilds such a dictionary from the
 * fields, walking PrintReportTypeHelper.ValidPrintReportTypes and three private lookups. The list
 * and template properties copy on both read and write, so callers never share the stored
 * instances. ResearchPrintSetInfo and ParamFlagsSpecification instead hand out and keep the stored
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 打印信息
    /// </summary>
    [DataContract(Namespace = Constant.ContractNameSpace)]
    public class PrintDetails
    {
        /// <summary>
        /// 默认的打印纸类型
        /// </summary>
        public const PrintPaper defaultPaper = PrintPaper.A4;
        /// <summary>
        /// Report parameter lists, one per report type. The properties below replace null or empty
        /// input with a fresh empty list rather than storing it.
        /// </summary>
        private List<string> blReportParams = new List<string>();
        private List<string> bdReportParams = new List<string>();
        private List<string> a1cReportParams = new List<string>();
        /// <summary>
        /// The blood and body-fluid templates start from the helper defaults. Field initializers
        /// run before either constructor body, so both templates are set even when the second
        /// constructor gets no templates.
        /// </summary>
        private PrintTemplateParam bloodPrintTemplateParam = PrintReportTypeHelper.InitBloodPrintTemplateInfo();
        private PrintTemplateParam bodyPrintTemplateParam = PrintReportTypeHelper.InitBodyPrintTemplateInfo();
        /// <summary>
        /// The initializer gives a default. The constructors or ResearchPrintSetInfo replace it,
        /// and the private helpers below read it directly.
        /// </summary>
        private ResearchParamAndGraphicsPrintSetInfo researchSetInfo = new ResearchParamAndGraphicsPrintSetInfo();

        private PrintParamFlagsSpecification paramFlagsSpecification;
        /// <summary>
        /// 默认构造器
        /// </summary>
        public PrintDetails()
        {
            // Repeats the initializer values, so a default instance starts with empty lists, the
            // helper templates and empty research settings. Paper is not assigned here and keeps
            // its default value.
            this.blReportParams = new List<string>();
            this.bdReportParams = new List<string>();
            this.a1cReportParams = new List<string>();
            // The helper dictionary also holds an A1c entry, but the setter reads only the Blood
            // and Body keys, so that entry is dropped.
            this.BloodCellPrintTemplateParamInfo = PrintReportTypeHelper.InitBloodCellPrintTemplateInfo();
            this.researchSetInfo = new ResearchParamAndGraphicsPrintSetInfo();
            // Default flags print the high-low, edit and dubitable marks and hide the rest.
            this.paramFlagsSpecification = PrintParamFlagsSpecification.CreateDefaultSpecification();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public PrintDetails(
            Dictionary<PrintReportType, PrintReportSetInfo> reportSetInfo,
            Dictionary<PrintReportType, PrintTemplateParam> printTemplateParams,
            PrintParamFlagsSpecification srcParamFlagsSpecification, 
            PrintPaper paper = defaultPaper)
        {
            // Initializers have already run, so a null reportSetInfo or an empty
            // printTemplateParams leaves the empty lists and default templates in place.
            this.Paper = paper;
            this.FillReportInfo(reportSetInfo);
            this.BloodCellPrintTemplateParamInfo = printTemplateParams;
            // Kept by reference and not checked for null, so later changes to the caller's object
            // show up here.
            this.paramFlagsSpecification = srcParamFlagsSpecification;
        }
        /// <summary>
        /// 打印纸型
        /// </summary>
        [DataMember]
        public PrintPaper Paper { get; set; }
        /// <summary>
        /// 血细胞打印参数列表
        /// </summary>
        [DataMember]
        public List<string> BlReportParams
        {
            get
            {
                // Returns a copy, so adding to the returned list leaves the stored settings
                // unchanged. Assign the property to change them.
                return new List<string>(this.blReportParams);
            }
            set
            {
                // Null and empty input are treated alike, and non-empty input is copied. After
                // this setter runs, the field is non-null and owns its list. BdReportParams and
                // A1cReportParams follow the same rules.
                if ((value == null) || (value.Count == 0))
                {
                    this.blReportParams = new List<string>();
                }
                else
                {
                    this.blReportParams = new List<string>(value);
                }
            }
        }
        /// <summary>
        /// 体液打印参数列表
        /// </summary>
        [DataMember]
        public List<string> BdReportParams
        {
            get
            {
                return new List<string>(this.bdReportParams);
            }
            set
            {
                if ((value == null) || (value.Count == 0))
                {
                    this.bdReportParams = new List<string>();
                }
                else
                {
                    this.bdReportParams = new List<string>(value);
                }
            }
        }

        /// <summary>
        /// 打印报告信息,血细胞、体液
        /// </summary>
        public Dictionary<PrintReportType, PrintTemplateParam> BloodCellPrintTemplateParamInfo
        {
            get
            {
                // Built fresh on each read from the two typed properties, so both values are
                // copies and the dictionary never has an A1c key. It has no DataMember and is
                // serialized only through those two properties.
                return new Dictionary<PrintReportType, PrintTemplateParam>()
                {
                    {PrintReportType.Blood, this.BloodPrintTemplateParamInfo},
                    {PrintReportType.Body, this.BodyPrintTemplateParamInfo},
                };
            }
            set
            {
                // A null or empty dictionary leaves both templates as they are, and a missing key
                // keeps that one template. Example: a dictionary holding only Body replaces the
                // body template and keeps the blood one.
                if (value != null)
                {
                    if (value.Count == 0)
                    {
                        return;
                    }
                    if (value.ContainsKey(PrintReportType.Blood))
                    {
                        this.BloodPrintTemplateParamInfo = new PrintTemplateParam(value[PrintReportType.Blood]);
                    }
                    if (value.ContainsKey(PrintReportType.Body))
                    {
                        this.BodyPrintTemplateParamInfo = new PrintTemplateParam(value[PrintReportType.Body]);
                    }
                }
            }
        }

        /// <summary>
        /// 血细胞打印模板信息
        /// </summary>
        [DataMember]
        public PrintTemplateParam BloodPrintTemplateParamInfo
        {
            get
            {
                // The null branch covers a field left unset, for example when a data contract
                // serializer creates the object without running initializers. It returns a fresh
                // default without storing it. The body-fluid property below behaves the same way.
                return this.bloodPrintTemplateParam == null ? PrintReportTypeHelper.InitBloodPrintTemplateInfo() : new PrintTemplateParam(this.bloodPrintTemplateParam);
            }
            set
            {
                if (value != null)
                {
                    // Null resets the field to the helper default instead of storing null.
                    this.bloodPrintTemplateParam = new PrintTemplateParam(value);
                }
                else
                {
                    this.bloodPrintTemplateParam = PrintReportTypeHelper.InitBloodPrintTemplateInfo();
                }
            }
        }
        /// <summary>
        /// 体液打印模板信息
        /// </summary>
        [DataMember]
        public PrintTemplateParam BodyPrintTemplateParamInfo
        {
            get
            {
                return this.bodyPrintTemplateParam == null ? PrintReportTypeHelper.InitBodyPrintTemplateInfo() : new PrintTemplateParam(this.bodyPrintTemplateParam);
            }
            set
            {
                if (value != null)
                {
                    this.bodyPrintTemplateParam = new PrintTemplateParam(value);
                }
                else
                {
                    this.bodyPrintTemplateParam = PrintReportTypeHelper.InitBodyPrintTemplateInfo();
                }
            }
        }
        /// <summary>
        /// 科研项目参数及图形设置的信息
        /// </summary>
        [DataMember]
        public ResearchParamAndGraphicsPrintSetInfo ResearchPrintSetInfo
        {
            get
            {
                // Unlike the other properties, this returns the stored object itself, so changes
                // made through it alter these settings. Only the null fallback is a detached new
                // object.
                return this.researchSetInfo == null ? new ResearchParamAndGraphicsPrintSetInfo() : this.researchSetInfo;
            }
            set
            {
                if (value != null)
                {
                    this.researchSetInfo = value;
                }
                else
                {
                    this.researchSetInfo = new ResearchParamAndGraphicsPrintSetInfo();
                }
            }
        }

        /// <summary>
        /// A1C 参数列表
        /// </summary>
        [DataMember]
        public List<string> A1cReportParams
        {
            get
            {
                return new List<string>(this.a1cReportParams);
            }
            set
            {
                if ((value == null) || (value.Count == 0))
                {
                    this.a1cReportParams = new List<string>();
                }
                else
                {
                    this.a1cReportParams = new List<string>(value);
                }
            }
        }

        /// <summary>
        /// 用于打印时候的项目参数显示
        /// </summary>
        [DataMember]
        public PrintParamFlagsSpecification ParamFlagsSpecification
        {
            // A plain pass-through with no copy and no null replacement, so readers must allow for
            // null.
            get { return this.paramFlagsSpecification; }
            set { this.paramFlagsSpecification = value; }
        }

        /// <summary>
        /// 构建报告信息
        /// </summary>
        /// <returns></returns>
        public Dictionary<PrintReportType, PrintReportSetInfo> GetReportSetInfo()
        {
            // Adds one entry per valid report type, in helper order: Blood, Body, A1c. The lists
            // go through PrintReportSetInfo setters, which copy them, so the result shares no list
            // with this object.
            var ret = new Dictionary<PrintReportType, PrintReportSetInfo>();
            foreach (var reportType in PrintReportTypeHelper.ValidPrintReportTypes)
            {
                ret[reportType] = new PrintReportSetInfo();
                ret[reportType].ReportParams = this.GetReportParams(reportType);
                ret[reportType].ResearchParams = this.GetResearchParams(reportType);
                // Example: a stored switch of true yields true for Blood, true for Body and false
                // for A1c.
                ret[reportType].IsPrintResearchGraphic = this.IsPrintResearchGraphic(reportType);
            }
            return ret;
        }

        private void FillReportInfo(Dictionary<PrintReportType, PrintReportSetInfo> reportSetInfo)
        {
            // Null input leaves every field unchanged, including the research settings.
            if (reportSetInfo == null)
            {
                return;
            }

            var newResearchPrintSetInfo = new ResearchParamAndGraphicsPrintSetInfo();

            // A missing report type or a null entry gives an empty list. The lists come from
            // PrintReportSetInfo getters, which already return copies, so they are stored without
            // another copy.
            this.blReportParams = GetPrintParams(reportSetInfo, PrintReportType.Blood, ParamUseType.RePort);
            this.bdReportParams = GetPrintParams(reportSetInfo, PrintReportType.Body, ParamUseType.RePort);
            this.a1cReportParams = GetPrintParams(reportSetInfo, PrintReportType.A1c, ParamUseType.RePort);
            newResearchPrintSetInfo.BlResearchParams = GetPrintParams(reportSetInfo, PrintReportType.Blood, ParamUseType.Research);
            newResearchPrintSetInfo.BdResearchParams = GetPrintParams(reportSetInfo, PrintReportType.Body, ParamUseType.Research);
            newResearchPrintSetInfo.A1cParams = GetPrintParams(reportSetInfo, PrintReportType.A1c, ParamUseType.Research);
            // Only the Blood entry's graphic switch is read, and the Body and A1c switches are
            // ignored. A round trip through GetReportSetInfo therefore copies the Blood value onto
            // Body.
            newResearchPrintSetInfo.IsPrintResearchGraphic = GetResearchGraphicPrintSwitch(reportSetInfo);

            // Replaces the whole research object at once, so earlier research settings are
            // discarded rather than merged.
            this.ResearchPrintSetInfo = newResearchPrintSetInfo;
        }
        private static List<string> GetPrintParams(Dictionary<PrintReportType, PrintReportSetInfo> reportSetInfo, PrintReportType reportType, ParamUseType useType)
        {
            var ret = new List<string>();
            PrintReportSetInfo printReportSetInfo = null;
            // A missing key or a null entry yields the empty list instead of an exception. So does
            // any use type other than the two handled cases.
            if (reportSetInfo.TryGetValue(reportType, out printReportSetInfo) && printReportSetInfo != null)
            {
                switch (useType)
                {
                    case ParamUseType.RePort:
                        ret = printReportSetInfo.ReportParams == null ? new List<string>() : printReportSetInfo.ReportParams;
                        break;
                    case ParamUseType.Research:
                        ret = printReportSetInfo.ResearchParams == null ? new List<string>() : printReportSetInfo.ResearchParams;
                        break;
                    default:
                        break;
                }
            }

            return ret;
        }

        private static bool GetResearchGraphicPrintSwitch(Dictionary<PrintReportType, PrintReportSetInfo> reportSetInfo)
        {
            PrintReportSetInfo printReportSetInfo = null;

            return reportSetInfo.TryGetValue(PrintReportType.Blood, out printReportSetInfo) && printReportSetInfo != null && printReportSetInfo.IsPrintResearchGraphic;
        }
        private List<string> GetReportParams(PrintReportType reportType)
        {
            switch (reportType)
            {
                case PrintReportType.Blood: return this.blReportParams;
                case PrintReportType.Body: return this.bdReportParams;
                case PrintReportType.A1c: return this.a1cReportParams;
                // Any type outside Blood, Body and A1c throws, so ValidPrintReportTypes and these
                // three switches must list the same types.
                default: throw new ArgumentException("reportType");
            }
        }
        private List<string> GetResearchParams(PrintReportType reportType)
        {
            switch (reportType)
            {
                // Reads the field directly, so the null fallback of ResearchPrintSetInfo does not
                // apply here.
                case PrintReportType.Blood: return this.researchSetInfo.BlResearchParams;
                case PrintReportType.Body: return this.researchSetInfo.BdResearchParams;
                case PrintReportType.A1c: return this.researchSetInfo.A1cParams;
                default: throw new ArgumentException("reportType");
            }
        }
        private bool IsPrintResearchGraphic(PrintReportType reportType)
        {
            switch (reportType)
            {
                case PrintReportType.Blood:
                case PrintReportType.Body: return this.researchSetInfo.IsPrintResearchGraphic;
                case PrintReportType.A1c: return false;
                default: throw new ArgumentException("reportType");
            }
        }
    }
}
