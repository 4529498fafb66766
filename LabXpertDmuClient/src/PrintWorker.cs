/*
 * Keeps a process-wide cache of print settings for blood-cell instruments and answers
 * report-layout queries from it. A single lazily created instance holds PrintDetails keyed by
 * InstrumentType. For each paper size it also holds the blood and body-fluid template file names
 * found in the template folder. The parameterless SyncPrintInfo fills both from the server and
 * from disk; until it runs, lookups return empty lists, new default objects or A4.
 * UpdatePrintDetails sends changes to the server and then resyncs everything, while the
 * single-instrument SyncPrintInfo refreshes one cache entry only. Settings that are not per
 * instrument, such as paper and flag options, come from the first cached entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CustomControls;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using System.IO;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.ClientCommonTypes;
using LabXpertDmuClient.Print.PrintTemplate;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using PrintTemplateParam = Quavito.Hematology.CommonTypes.PrintTemplateParam;
    using ResearchParamAndGraphicsPrintSetInfo = Quavito.Hematology.CommonTypes.ResearchParamAndGraphicsPrintSetInfo;
    /// <summary>
    /// 打印组件：负责初始化打印设置，更新打印设置
    /// </summary>
    public class PrintWorker
    {
        #region Static Fields
        /// <summary>
        /// Created on the first read of Instance and kept in this static field from then on.
        /// </summary>
        private static PrintWorker instance;
        #endregion

        #region Fields
        /// <summary>
        /// Filled only by the SyncPrintInfo overloads. The full sync stores BloodCell instruments
        /// only.
        /// </summary>
        private Dictionary<InstrumentType, PrintDetails> printDetails = new Dictionary<InstrumentType, PrintDetails>();
        /// <summary>
        /// Per paper size, the bare template file names for blood samples; rebuilt on each full
        /// sync, as is the body-fluid map below.
        /// </summary>
        private readonly Dictionary<PrintPaper, string[]> dictPrintTemplatePaths = new Dictionary<PrintPaper, string[]>();
        private readonly Dictionary<PrintPaper, string[]> dictBodyFluidPrintTemplatePaths = new Dictionary<PrintPaper, string[]>();

        private System.Windows.Forms.Timer pollTimer;
        #endregion

        #region Constructor
        private PrintWorker()
        {
            // A Windows Forms timer raises Tick through the message loop of the thread that
            // created it. Here it calls OnRefreshTimerTick every 60000 ms from construction on.
            pollTimer = new System.Windows.Forms.Timer();
            pollTimer.Interval = 60000;
            pollTimer.Tick += new EventHandler(OnRefreshTimerTick);
            pollTimer.Start();
        }
        #endregion


        #region Properites
        /// <summary>
        /// 获得静态实例
        /// </summary>
        public static PrintWorker Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PrintWorker();
                }

                return instance;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// 血常规报告的所有参数，按打印模板的顺序排列
        /// </summary>
        public List<string> BlReportParamsOrder(InstrumentType instrumentType)
        {
            // ToList makes a new list on each call, so callers can change it without touching the
            // cache. An unknown instrument gives an empty list; the body-fluid and HbA1c getters
            // below work the same way.
            foreach (KeyValuePair<InstrumentType, PrintDetails> kv in printDetails)
            {
                if (kv.Key == instrumentType)
                {
                    return kv.Value.BlReportParams.ToList();
                }
            }

            return new List<string>();
        }

        /// <summary>
        /// 各个异常的血常规报告参数，按打印模板的顺序排列
        /// </summary>
        public List<string> AllBlReportParamsOrder
        {
            get
            {
                // The CRP-family and SAA names always come first, followed by each cached
                // instrument's blood parameters in dictionary order. Nothing removes duplicates,
                // so a name shared by two instruments appears twice.
                List<string> paramlist = new List<string>()
                                       {
                                           DictionaryServiceOP.ParamNameWords.Crp,
                                           DictionaryServiceOP.ParamNameWords.HSCrp,
                                           DictionaryServiceOP.ParamNameWords.ConCrp
                                       };

                List<string> paramlist2 = new List<string>()
                                              {
                                                  DictionaryServiceOP.ParamNameWords.Saa
                                              };
                
                paramlist.AddRange(paramlist2);

                foreach (PrintDetails detail in printDetails.Values)
                {
                    paramlist.AddRange(detail.BlReportParams.ToList());
                }

                return paramlist;
            }
        }

        /// <summary>
        /// 体液报告的参数，按打印模板的顺序排列
        /// </summary>
        public List<string> BdReportParamsOrder(InstrumentType instrumentType)
        {
            foreach (KeyValuePair<InstrumentType, PrintDetails> kv in printDetails)
            {
                if (kv.Key == instrumentType)
                {
                    return kv.Value.BdReportParams.ToList();
                }
            }

            return new List<string>();
        }

        public List<string> A1cReportParamsOrder(InstrumentType instrumentType)
        {
            foreach (KeyValuePair<InstrumentType, PrintDetails> kv in printDetails)
            {
                if (kv.Key == instrumentType)
                {
                    return kv.Value.A1cReportParams.ToList();
                }
            }

            
            return new List<string>();
        }
        public PrintPaper BloodReportPaper
        {
            get
            {
                // Uses the paper of whichever cached entry enumerates first. Before any sync, it
                // falls back to A4.
                if (printDetails != null && printDetails.Count > 0)
                {
                    return printDetails.Values.First().Paper;
                }

                return PrintPaper.A4;
            }
        }

        /// <summary>
        /// Get the blood report print template info
        /// </summary>
        public PrintTemplateParam BloodPrintTemplateParamInfo(InstrumentType instrumentType)
        {
            foreach (KeyValuePair<InstrumentType, PrintDetails> kv in printDetails)
            {
                if (kv.Key == instrumentType)
                {
                    // Callers get a new copy, never the cached reference.
                    return new PrintTemplateParam(kv.Value.BloodPrintTemplateParamInfo);
                }
            }

            // An unknown instrument gets a default-constructed parameter set rather than null.
            return new PrintTemplateParam();
        }

        /// <summary>
        /// Get the Body report print template info
        /// </summary>
        public PrintTemplateParam BodyPrintTemplateParamInfo(InstrumentType instrumentType)
        {
            foreach (KeyValuePair<InstrumentType, PrintDetails> kv in printDetails)
            {
                if (kv.Key == instrumentType)
                {
                    return new PrintTemplateParam(kv.Value.BodyPrintTemplateParamInfo);
                }
            }

            return new PrintTemplateParam();
        }

        /// <summary>
        /// 获取打印参数后的标识
        /// </summary>
        public PrintParamFlagsSpecification FlagsPrintOptions
        {
            get
            {
                // Falls back to the default specification when nothing is cached or when the first
                // entry has none.
                if (printDetails != null && 
                    printDetails.Count > 0 && 
                    printDetails.Values.First().ParamFlagsSpecification != null)
                {
                    return printDetails.Values.First().ParamFlagsSpecification;
                }

                return PrintParamFlagsSpecification.CreateDefaultSpecification();
            }
        }

        /// <summary>
        /// Judge whether the FlagsPrintOptions has been changed
        /// </summary>
        public bool IsPrintOptionsChanged(PrintParamFlagsSpecification newOptions)
        {
            // A null argument counts as no change.
            if (newOptions == null)
            {
                return false;
            }

            PrintParamFlagsSpecification oldOptions = FlagsPrintOptions;

            // Only these six printing flags are compared; any other member of the specification is
            // ignored.
            return oldOptions.PrintingCorrectFlag != newOptions.PrintingCorrectFlag
                   || oldOptions.PrintingDubitableFlag != newOptions.PrintingDubitableFlag
                   || oldOptions.PrintingEditFlag != newOptions.PrintingEditFlag
                   || oldOptions.PrintingHighlowFlag != newOptions.PrintingHighlowFlag
                   || oldOptions.PrintingOverlimitFlag != newOptions.PrintingOverlimitFlag
                   || oldOptions.PrintingTemperatureFlag != newOptions.PrintingTemperatureFlag;
        }

        /// <summary>
        /// Judge whether the param is a print param
        /// </summary>
        public bool IsPrintParam(string paramName, InstrumentType instrument)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return false;
            }

            // Checks both the blood and the body-fluid list of that instrument, building fresh
            // copies of both on each call.
            return BlReportParamsOrder(instrument).Contains(paramName) ||
                   BdReportParamsOrder(instrument).Contains(paramName);
        }

        /// <summary>
        /// Get the research print set info
        /// </summary>
        public ResearchParamAndGraphicsPrintSetInfo ResearchPrintSetInfo(InstrumentType instrumentType)
        {
            foreach (KeyValuePair<InstrumentType, PrintDetails> kv in printDetails)
            {
                if (kv.Key == instrumentType)
                {
                    // Unlike the template getters, this returns the cached object itself, so
                    // changes a caller makes to it alter the cache until the next sync.
                    return kv.Value.ResearchPrintSetInfo;
                }
            }

            return new ResearchParamAndGraphicsPrintSetInfo();
        }

        #region synchronize print info
        /// <summary>
        /// 遍历给定用户所有仪器的打印信息,并将打印信息保存在PrintWorker类中（PrintWorker类和打印相关所使用获取打印信息的接口如下：GetPrintConfigInfo，GetPrintDetails，UpdatePrintDetails）
        /// </summary>
        public void SyncPrintInfo()
        {
            // The cache is cleared before the server call, so it stays empty if GetInstrumentGroup
            // throws.
            printDetails.Clear();

            //从数据服务端获取当前用户所有仪器
            InstrumentClassInfo[] instrGroup = ClientServiceOP.Instance.ServerConfigService.GetInstrumentGroup();

            //依次添加键值对
            foreach (InstrumentClassInfo info in instrGroup)
            {
                if (info.InstrumentCategory == Quavito.Hematology.CommonTypes.InstrumentCategory.BloodCell)
                {
                    // Dictionary.Add throws if the group lists the same CurInstrument twice.
                    printDetails.Add(info.CurInstrument, ClientServiceOP.Instance.PrintManagementService.GetPrintDetails(info.CurInstrument));
                }
            }

            // Template names are rebuilt only after the instrument loop has finished.
            FillReportTemplateNames(dictPrintTemplatePaths, ItemType.Blood);
            FillReportTemplateNames(dictBodyFluidPrintTemplatePaths, ItemType.BodyFluid);
        }

        /// <summary>
        /// Lists, per paper, the file names of the blood routine report templates of one item type
        /// that the template folder holds.
        /// </summary>
        private static void FillReportTemplateNames(Dictionary<PrintPaper, string[]> paths, ItemType itemType)
        {
            paths.Clear();
            string dir = SamplePrintTemplateNameCreator.GetPrintDir(InstrumentCategory.BloodCell);
            foreach (PrintPaper paper in Enum.GetValues(typeof(PrintPaper)))
            {
                // The last factor is SamplePrintTemplateNameCreator.SearchManyChar, used as the
                // final part of the match pattern. Every PrintPaper value gets an entry, which may
                // be an empty array.
                string[] factors = { InstrumentCategory.BloodCell.ToString(), ReportType.BloodRoutine.ToString(), itemType.ToString(), paper.ToString(), SamplePrintTemplateNameCreator.SearchManyChar };
                paths[paper] = SamplePrintTemplateNameCreator.GetFileNamesByTemplateFactors(dir, factors).Select(Path.GetFileName).ToArray();
            }
        }

        /// <summary>
        /// 遍历同步某台仪器的打印信息,并将打印信息保存在PrintWorker类中（PrintWorker类和打印相关所使用获取打印信息的接口如下：GetPrintConfigInfo，GetPrintDetails，UpdatePrintDetails）
        /// </summary>
        public void SyncPrintInfo(InstrumentType instrumentType)
        {
            // Replaces or adds one entry without the BloodCell category check and without
            // rebuilding the template names.
            PrintDetails details = ClientServiceOP.Instance.PrintManagementService.GetPrintDetails(instrumentType);

            if (printDetails.Keys.Contains(instrumentType))
            {
                printDetails[instrumentType] = details;
            }
            else
            {
                printDetails.Add(instrumentType, details);
            }
        }
        #endregion

        /// <summary>
        /// Get the printing logo FileName
        /// </summary>
        public string GetPrintLogoFileName()
        {
            PrintLaboratoryParam laboratoryInfo = ClientServiceOP.Instance.ServerConfigService.GetLaboratoryName();
            // Logos are kept under PrintTemplateDir\Hospital\Custom and are fetched from the
            // server only when the local file is missing.
            string storePath = Path.Combine(ApplicationEnvironment.PrintTemplateDir, "Hospital", "Custom"); // 本地路径
            var logoFileName = laboratoryInfo.LogoFileName;

            string localLogoPath = Path.Combine(storePath, logoFileName);

            // Path.Combine returns the second part unchanged when it is rooted, and '..' segments
            // can climb out of the folder. The resolved path is therefore checked, and a name that
            // leads outside the folder gives an empty string.
            if (!IsPathInsideFolder(localLogoPath, storePath))
            {
                return string.Empty;
            }

            if (!File.Exists(localLogoPath)) // 在本地不存在时去服务端下载
            {
                Stream logoData = ClientServiceOP.Instance.FileTransferService.DownLoadLogoFile(logoFileName);
                if (logoData != null)
                {
                    FileIOHelper.SaveFromStream(localLogoPath, logoData);
                }
            }

            // If the download returned null, the path is still returned even though no file exists
            // there.
            return localLogoPath;
        }

        private static bool IsPathInsideFolder(string path, string folder)
        {
            // The trailing separator stops a sibling folder such as Custom2 from passing as inside
            // Custom. The comparison ignores case.
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Update the print detail values for the given instrumentType
        /// </summary>
        public bool UpdatePrintDetails(PrintDetails printDetails, InstrumentType instrumentType)
        {
            // The parameter hides the field of the same name. On success the whole cache and both
            // template lists are resynced, not just this instrument.
            bool result = ClientServiceOP.Instance.PrintManagementService.UpdatePrintDetails(printDetails, instrumentType);

            if (result)
            {
                SyncPrintInfo();
            }
            return result;
        }
        /// <summary>
        /// Get the report template names based on the given type
        /// </summary>
        public string GetReportTemplate(bool isBodyFluid)
        {
            // Gives the first name for the current paper, or an empty string when none are listed
            // or no sync has run yet.
            string[] templates = GetReportTemplateNames(isBodyFluid);
            if (templates == null || templates.Count() <= 0)
            {
                return string.Empty;
            }

            return templates[0];
        }
        public string[] GetReportTemplateNames(bool isBodyFluid)
        {
            Dictionary<bool, Dictionary<PrintPaper, string[]>> temp =
                    new Dictionary<bool, Dictionary<PrintPaper, string[]>>() { { true, dictBodyFluidPrintTemplatePaths }, { false, dictPrintTemplatePaths } };

            // The bool selects body-fluid or blood names; in both cases the paper comes from
            // BloodReportPaper.
            Dictionary<PrintPaper, string[]> paperDict = temp[isBodyFluid];

            if (paperDict.ContainsKey(BloodReportPaper))
            {
                // The cached array is returned directly, not a copy.
                return paperDict[BloodReportPaper];
            }
            return new string[] { };
        }

        /// <summary>
        /// Get Report Title
        /// </summary>
        public string GetReportTitle()
        {
            try
            {
                // reportName is never assigned, so the result is an empty string for English and a
                // single space for any other language.
                string reportName = string.Empty;

                var lang = ConfigProvider.ReadConfig<Quavito.Hematology.ClientCommonTypes.EnvironmentConfig>().CurrLanguage;
                if (lang == MRLanguageType.English)
                {
                    return reportName;
                }

                return reportName + " ";
            }
            catch (Exception ex)
            {
                // Exceptions that ExceptionHelper judges critical propagate. Others, such as a
                // failed config read, give an empty title.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }

                return string.Empty;
            }
        }
        /// <summary>
        /// 根据报告类型和项目类型分别获取报告参数和科研参数的顺序
        /// 之所以要分成两个函数，是为了做到只获取一个。我有额外的判断用的。
        /// </summary>
        /// <param name="instrumentType"></param>
        /// <param name="reportType"></param>
        /// <param name="itemType"></param>
        /// <param name="reportOrderParams"></param>
        /// <param name="researchOrderParams"></param>
        /// <returns></returns>
        public bool TryGetOrderParams(InstrumentType instrumentType, ReportType reportType, ItemType itemType, out List<string> reportOrderParams, out List<string> researchOrderParams)
        {
            // Both outputs start as empty lists, so a false return leaves them empty rather than
            // null.
            reportOrderParams = new List<string>();
            researchOrderParams = new List<string>();

            if (reportType == ReportType.BloodRoutine)
            {
                if (itemType == ItemType.Blood)
                {
                    reportOrderParams = BlReportParamsOrder(instrumentType);
                    researchOrderParams = ResearchPrintSetInfo(instrumentType).BlResearchParams.ToList();
                }
                else if (itemType == ItemType.BodyFluid)
                {
                    reportOrderParams = BdReportParamsOrder(instrumentType);
                    researchOrderParams = ResearchPrintSetInfo(instrumentType).BdResearchParams.ToList();
                }
                else
                {
                    return false;
                }
            }

            else if (reportType == ReportType.HbA1c)
            {
                // HbA1c ignores itemType.
                reportOrderParams = A1cReportParamsOrder(instrumentType);
                researchOrderParams = ResearchPrintSetInfo(instrumentType).A1cParams.ToList();
            }

            else
            {
                // Report types other than BloodRoutine and HbA1c return false.
                return false;
            }

            return true;
        }
        #endregion

        #region Event handler
        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
