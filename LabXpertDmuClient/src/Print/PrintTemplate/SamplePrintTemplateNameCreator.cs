/*
 * Picks the print template files for one sample report by turning the report's properties into a
 * file-name pattern and searching the PrintPath directory for names that match it. A name is a set
 * of factors joined by underscores and ended with .xml, with one array slot per
 * PrintTemplateNameCombineFactor value, indexed by that enum's integer value. GetTemplateNames
 * fills the fixed slots from the settable properties and from print details fetched from the print
 * management service. It then settles analyze mode, instrument type, scatter count and histogram
 * count one after another, each time probing the directory with the slots not yet decided either
 * wildcarded or left out. The matches of the final pattern, plus an optional report explanation
 * template, form the result, and any failed step returns an empty array.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;

#endregion

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient.Print.PrintTemplate
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// The settable properties must be assigned before GetTemplateNames runs; PrintPath is both the
    /// directory that is searched and the prefix of the report explanation path.
    /// </summary>
    public class SamplePrintTemplateNameCreator : IPrintTemplateNameCreator
    {
        /// <summary>
        /// In Directory.EnumerateFiles patterns "?" stands for zero or one character and "*" for
        /// any run of characters; they fill slots that a search should not constrain.
        /// </summary>
        protected const string searchOneChar = "?";
        protected const string searchManyChar = "*";
        /// <summary>
        /// The fallback analyze-mode segment, tried after AnalyzeMode.
        /// </summary>
        protected const string CommonStr = "Common";
        /// <summary>
        /// Appended once, after all the factors have been joined.
        /// </summary>
        protected const string extendName = ".xml";
        protected const string section = "_"; //template name description spacing characters

        /// <summary>
        /// Segments for the Image slot, chosen by the HasImage flag in the print details.
        /// </summary>
        private static readonly Dictionary<bool, String> imageDict = new Dictionary<bool, String>
				{
					{true, "HasImage"},
					{false, "NoImage"}
				};

        /// <summary>
        /// Segments for the Micro slot, chosen by HasMicro.
        /// </summary>
        private static readonly Dictionary<bool, String> microDict = new Dictionary<bool, String>
          {
              {true, "HasMicro"},
              {false, "NoMicro"}
          };

        /// <summary>
        /// InstrumentType.None maps to the same "Common" fallback that MatchInstrumentType always
        /// tries last; any type without a key here is searched only under "Common".
        /// </summary>
        private static readonly Dictionary<InstrumentType, String> instrumentTypeDict = new Dictionary<InstrumentType, String>
          {
              {InstrumentType.None, "Common"},
              {InstrumentType.BC60R_VET, "60R"},
              {InstrumentType.BC75R_VET, "75R"},
              {InstrumentType.BC5000_VET,"5000"}
          };

        /// <summary>
        /// Only these two values are keys, so ParamContain must be one of them when
        /// GetTemplateNames runs; Common maps to null, which makes CombinePrintTemplateFileName
        /// drop the ParamCategory slot from the name.
        /// </summary>
        private static readonly Dictionary<enParamCategoryContain, String> paramContainDict = new Dictionary<enParamCategoryContain, String>
          {
              {enParamCategoryContain.ParamContain_Common, null},
              {enParamCategoryContain.ParamContain_RBC, "RBC"},
          };

        private InstrumentCategory instrumentCategory;
        /// <summary>
        /// Stays at the CDR analyze-mode word until a caller sets AnalyzeMode.
        /// </summary>
        private string analyzeMode = DictionaryServiceOP.AnalyzeModeWords.CDR;
        /// <summary>
        /// Assigned only by SyncPrintInfo, so PrintDetails is null until GetTemplateNames, or a
        /// subclass that calls SyncPrintInfo, has run.
        /// </summary>
        private PrintDetails printDetails;
        private ReportType reportType;
        private ItemType itemType;
        private bool hasMicro;
        private bool hasAlarm;
        private InstrumentType instrumentType;
        /// <summary>
        /// These are the preferred counts; MatchScatterNumber and MatchHistogramNumber search
        /// outward from them and may settle on other values.
        /// </summary>
        private int scatterNumber;
        private int histogramNumber;

        protected enParamCategoryContain paramContain;
        private string printPath = string.Empty;
        public string PrintPath
        {
            get { return printPath; }
            set { printPath = value; }
        }

        public InstrumentCategory InstrumentCategory
        {
            get { return instrumentCategory; }
            set { instrumentCategory = value; }
        }

        /// <summary>
        /// 从仪器服务端更新打印详细信息
        /// </summary>
        public PrintDetails PrintDetails
        {
            get { return this.printDetails; }
        }

        public ReportType ReportType
        {
            get { return reportType; }
            set { reportType = value; }
        }

        public ItemType ItemType
        {
            get { return itemType; }
            set { itemType = value; }
        }

        public bool HasMicro
        {
            get { return hasMicro; }
            set { hasMicro = value; }
        }

        public bool HasAlarm
        {
            get { return hasAlarm; }
            set { hasAlarm = value; }
        }

        public string AnalyzeMode
        {
            get { return analyzeMode; }
            set { analyzeMode = value; }
        }

        public InstrumentType InstrumentType
        {
            get { return instrumentType; }
            set { instrumentType = value; }
        }

        public int ScatterNumber
        {
            get { return scatterNumber; }
            set { scatterNumber = value; }
        }

        public int HistogramNumber
        {
            get { return histogramNumber; }
            set { histogramNumber = value; }
        }

        public static Dictionary<bool, string> ImageDict
        {
            get { return imageDict; }
        }

        public static Dictionary<bool, String> MicroDict
        {
            get { return microDict; }
        }

        public static string SearchOneChar
        {
            get { return searchOneChar; }
        }

        public static string SearchManyChar
        {
            get { return searchManyChar; }
        }

        public enParamCategoryContain ParamContain
        {
            get { return paramContain; }
            set { paramContain = value; }
        }

        /// <summary>
        /// The order of the match steps matters: each later step builds the earlier results into
        /// its search pattern, so an analyze mode is chosen only if some template with this
        /// category, paper, report type, item type and micro flag exists, and so on down to the
        /// histogram count.
        /// </summary>
        public virtual string[] GetTemplateNames()
        {
            // Refreshes printDetails for the current InstrumentType; both the item-type branches
            // and the report explanation check below read it.
            SyncPrintInfo();
            // The array has one slot per enum value, and any slot never assigned stays null and is
            // skipped when the name is built.
            int length = Enum.GetValues(typeof(PrintTemplateNameCombineFactor)).Length;
            string[] printFactors = new string[length];

            printFactors[(int)PrintTemplateNameCombineFactor.InstrumentCategory] = this.InstrumentCategory.ToString();
            switch (itemType)
            {
                case ItemType.Blood:
                    printFactors[(int)PrintTemplateNameCombineFactor.Paper] = this.printDetails.Paper.ToString();
                    printFactors[(int)PrintTemplateNameCombineFactor.Image] = imageDict[this.printDetails.BloodPrintTemplateParamInfo.HasImage];
                    printFactors[(int)PrintTemplateNameCombineFactor.TotalPages] = this.printDetails.BloodPrintTemplateParamInfo.TotalPages.ToString();
                    break;
                case ItemType.BodyFluid:
                    printFactors[(int)PrintTemplateNameCombineFactor.Paper] = this.printDetails.Paper.ToString();
                    printFactors[(int)PrintTemplateNameCombineFactor.Image] = imageDict[this.printDetails.BodyPrintTemplateParamInfo.HasImage];
                    printFactors[(int)PrintTemplateNameCombineFactor.TotalPages] = this.printDetails.BodyPrintTemplateParamInfo.TotalPages.ToString();
                    break;
                // Any other item type leaves Paper and TotalPages null, so they drop out of the
                // pattern.
                default:
                    break;
            }

            // Whatever the switch chose, the Image slot ends up as the single-character wildcard.
            printFactors[(int)PrintTemplateNameCombineFactor.Image] = searchOneChar;

            printFactors[(int)PrintTemplateNameCombineFactor.ReportType] = this.reportType.ToString();
            printFactors[(int)PrintTemplateNameCombineFactor.CheckItemType] = this.itemType.ToString();
            printFactors[(int)PrintTemplateNameCombineFactor.Micro] = microDict[this.HasMicro];

            // Analyze mode is resolved first, with InstrumentType wildcarded inside
            // MatchAnalyzeMode; an empty result means that not even the Common mode matched a
            // file.
            String matchedAnalyzeMode = MatchAnalyzeMode(printFactors);
            if (matchedAnalyzeMode == String.Empty)
            {
                GenericLogger<TraceLogger>.RecordInfo("SamplePrintTemplateNameCreator.GetTemplateNames (matchAnalyzeMode) fail, templateFactors={0}.", printFactors);
                return new string[] { };
            }
            printFactors[(int)PrintTemplateNameCombineFactor.AnalyzeMode] = matchedAnalyzeMode;

            // Instrument type is resolved next against the chosen mode, with ScatterNumber
            // wildcarded.
            String matchedInstrumentType = MatchInstrumentType(printFactors);
            if (matchedInstrumentType == String.Empty)
            {
                GenericLogger<TraceLogger>.RecordInfo("SamplePrintTemplateNameCreator.GetTemplateNames (MatchInstrumentType) fail, templateFactors={0}.", printFactors);

                return new string[] { };
            }
            printFactors[(int)PrintTemplateNameCombineFactor.InstrummentType] = matchedInstrumentType;
            // ParamCategory is set before the count searches so that they only find templates of
            // this parameter category; for Common the slot stays null.
            printFactors[(int)PrintTemplateNameCombineFactor.ParamCategory] = paramContainDict[this.ParamContain];
            if (this.ParamContain == enParamCategoryContain.ParamContain_RBC)
            {
                // RBC-only templates are searched with a TotalPages segment of 1, overriding the
                // page count taken from the print details.
                printFactors[(int)PrintTemplateNameCombineFactor.TotalPages] = "1";
            }
            // Both count matchers return -1 when no candidate count matches a file.
            int matchedScatterNumber = MatchScatterNumber(printFactors);
            if (matchedScatterNumber == -1)
            {
                GenericLogger<TraceLogger>.RecordInfo("SamplePrintTemplateNameCreator.GetTemplateNames (MatchScatterNumber) fail, templateFactors={0}.", printFactors);
                return new string[] { };
            }
            printFactors[(int)PrintTemplateNameCombineFactor.ScatterNumber] = matchedScatterNumber.ToString();

            // With ScatterNumber fixed, the histogram search probes the complete pattern, so
            // GetFileNames below uses the same pattern that has just matched.
            int matchedHistogramNumber = MatchHistogramNumber(printFactors);
            if (matchedHistogramNumber == -1)
            {
                GenericLogger<TraceLogger>.RecordInfo("SamplePrintTemplateNameCreator.GetTemplateNames (MatchHistogramNumber) fail, templateFactors={0}.", printFactors);
                return new string[] { };
            }
            printFactors[(int)PrintTemplateNameCombineFactor.HistogramNumber] = matchedHistogramNumber.ToString();

            //获取所有文件
            IEnumerable<String> fileNames = GetFileNames(printFactors);

            // The entries are paths prefixed with PrintPath, as Directory.EnumerateFiles returns
            // them.
            List<string> fileArray = new List<string>(fileNames.ToArray());
            // Any item type other than Blood, including types outside Blood and BodyFluid,
            // consults the body fluid template info.
            if (printFactors[(int)PrintTemplateNameCombineFactor.CheckItemType] == ItemType.Blood.ToString())
            {
                if (this.printDetails.BloodPrintTemplateParamInfo.HasReportExplain && this.HasAlarm)
                {
                    // The report explanation template is added only when the sample has alarms and
                    // the template info allows it; its path is PrintPath followed directly by a
                    // name that begins with a backslash.
                    fileArray.Add(this.printPath + this.GetReportExplainTemplateName(printFactors[(int)PrintTemplateNameCombineFactor.Paper]));
                }
            }
            else
            {
                if (this.printDetails.BodyPrintTemplateParamInfo.HasReportExplain && this.HasAlarm)
                {
                    fileArray.Add(this.printPath + this.GetReportExplainTemplateName(printFactors[(int)PrintTemplateNameCombineFactor.Paper]));
                }
            }

            return fileArray.ToArray();
        }

        #region Public Method

        /// <summary>
        /// 根据打印因素模板查找打印模板文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="templateFactors"></param>
        /// <returns></returns>
        public static IEnumerable<String> GetFileNamesByTemplateFactors(string path, String[] templateFactors)
        {
            // Null factors are dropped by CombinePrintTemplateFileName, and wildcard factors let
            // one pattern match several names.
            String pattern = CombinePrintTemplateFileName(templateFactors);
            IEnumerable<String> result = null;

            try
            {
                result = Directory.EnumerateFiles(path, pattern);
                if (result == null)
                {
                    return new List<String>();
                }
                return result;
            }
            catch (Exception ex)
            {
                // Errors raised by the call are logged together with the directory and pattern,
                // and the caller receives an empty list, just as when no file matches.
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                GenericLogger<ExceptionLogger>.RecordInfo("template path:{0},file name:{1}", path, pattern);
                return new List<String>();
            }
        }

        /// <summary>
        /// 获取打印扫描符'?'
        /// </summary>
        /// <returns></returns>
        public static string GetSearchOneChar()
        {
            return searchOneChar;
        }

        /// <summary>
        /// 获取打印多满足扫描符'*'
        /// </summary>
        /// <returns></returns>
        public static string GetSearchManyChar()
        {
            return searchManyChar;
        }

        /// <summary>
        /// 获取对应仪器的打印模板目录
        /// </summary>
        /// <param name="instrumentCategory"></param>
        /// <returns></returns>
        public static string GetPrintDir(InstrumentCategory instrumentCategory)
        {
            // ReadConfig is called on every call, and Path.Combine joins PrintTemplateDir, the
            // category's enum name and the current language from EnvironmentConfig.
            EnvironmentConfig config = ConfigProvider.ReadConfig<EnvironmentConfig>();
            string dir = Path.Combine(ApplicationEnvironment.PrintTemplateDir, instrumentCategory.ToString(), config.CurrLanguage.ToString());

            return dir;
        }

        /// <summary>
        /// 获取打印模板目录+名称
        /// </summary>
        /// <param name="instrumentCategory"></param>
        /// <param name="templateName"></param>
        /// <returns></returns>
        public static string GetPrintPathName(InstrumentCategory instrumentCategory, string templateName)
        {
            // If templateName is a rooted path, Path.Combine returns it unchanged instead of
            // placing it under the directory.
            string path = GetPrintDir(instrumentCategory);
            string pathName = Path.Combine(path, templateName);

            return pathName;
        }

        #endregion

        #region Protected Method

        /// <summary>
        /// 从仪器服务端，同步打印信息
        /// </summary>
        protected void SyncPrintInfo()
        {
            // Called at the start of GetTemplateNames so that every name search uses the service's
            // current print details for InstrumentType.
            this.printDetails = ClientServiceOP.Instance.PrintManagementService.GetPrintDetails(instrumentType);
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Every directory probe goes through here, so all matching searches look only in
        /// PrintPath.
        /// </summary>
        private IEnumerable<String> GetFileNames(String[] templateFactors)
        {
            return SamplePrintTemplateNameCreator.GetFileNamesByTemplateFactors(this.PrintPath, templateFactors);
        }

        private String GetReportExplainTemplateName(String paper)
        {
            // Only the paper size varies; the leading backslash lets the name be appended straight
            // to PrintPath.
            return "\\BloodCell_BloodRoutine_" + paper + "_ReportExplain.xml";
        }

        /// <summary>
        /// Tries AnalyzeMode first and then "Common", overwriting the AnalyzeMode slot of the
        /// working copy and probing the directory each time; it returns the first candidate with
        /// any match, or an empty string.
        /// </summary>
        private String MatchAnalyzeMode(String[] printFactors)
        {
            // Works on a copy so that the wildcard and trial values never leak into the caller's
            // factors.
            string[] printFactorsTmp = new string[printFactors.Length];
            printFactors.CopyTo(printFactorsTmp, 0);
            printFactorsTmp[(int)PrintTemplateNameCombineFactor.InstrummentType] = SamplePrintTemplateNameCreator.SearchManyChar;
            List<String> analyzeModes = new List<String> { AnalyzeMode, CommonStr };
            var index = analyzeModes.FindIndex(t =>
                                               {
                                                   printFactorsTmp[(int)PrintTemplateNameCombineFactor.AnalyzeMode] = t.ToString();
                                                   if (GetFileNames(printFactorsTmp).Count() > 0)
                                                   {
                                                       return true;
                                                   }
                                                   return false;
                                               });

            if (index != -1)
            {
                return analyzeModes[index];
            }

            return String.Empty;
        }



        /// <summary>
        /// The candidates are the instrument's own segment, when its type is a key in
        /// instrumentTypeDict, followed by "Common"; for InstrumentType.None both entries are
        /// "Common", so the same probe can run twice.
        /// </summary>
        private String MatchInstrumentType(String[] printFactors)
        {
            string[] printFactorsTmp = new string[printFactors.Length];
            printFactors.CopyTo(printFactorsTmp, 0);
            // The scatter count is not known yet, so it is wildcarded to accept any count;
            // HistogramNumber is still null and is left out.
            printFactorsTmp[(int)PrintTemplateNameCombineFactor.ScatterNumber] = searchManyChar;

            List<String> instrumentTypes = new List<String>();
            instrumentTypes.Add(instrumentTypeDict[InstrumentType.None]);

            if (instrumentTypeDict.ContainsKey(this.InstrumentType))
            {
                instrumentTypes.Insert(0, instrumentTypeDict[this.InstrumentType]);
            }

            int index = instrumentTypes.FindIndex(t =>
                                               {
                                                   printFactorsTmp[(int)PrintTemplateNameCombineFactor.InstrummentType] = t.ToString();
                                                   if (GetFileNames(printFactorsTmp).Count() > 0)
                                                   {
                                                       return true;
                                                   }
                                                   return false;
                                               });

            if (index != -1)
            {
                return instrumentTypes[index];
            }

            return String.Empty;
        }

        /// <summary>
        /// Candidates run upward from ScatterNumber by up to four and then downward to zero, and
        /// the first count with a matching file wins: for ScatterNumber 2 the order is 2, 3, 4, 5,
        /// 6, 1, 0, and for 0 it is 0 to 4.
        /// </summary>
        private int MatchScatterNumber(String[] printFactors)
        {
            string[] printFactorsTmp = new string[printFactors.Length];
            printFactors.CopyTo(printFactorsTmp, 0);
            // The histogram count is not fixed yet, so its slot accepts any single character.
            printFactorsTmp[(int)PrintTemplateNameCombineFactor.HistogramNumber] = searchOneChar;

            List<int> scatterNumbers = new List<int>();
            scatterNumbers.Add(this.ScatterNumber);
            for (int delta = 1; delta <= 4; delta++)
            {
                scatterNumbers.Add(this.ScatterNumber + delta);
            }
            for (int n = ScatterNumber - 1; n >= 0; n--)
            {
                scatterNumbers.Add(n);
            }

            int index = scatterNumbers.FindIndex(t =>
            {
                printFactorsTmp[(int)PrintTemplateNameCombineFactor.ScatterNumber] = t.ToString();
                if (GetFileNames(printFactorsTmp).Count() > 0)
                {
                    return true;
                }
                return false;
            });

            if (index != -1)
            {
                return scatterNumbers[index];
            }
            // index is -1 here, which is the failure value GetTemplateNames checks for.
            return index;
        }

        /// <summary>
        /// Uses the same candidate order as MatchScatterNumber but wildcards nothing, because every
        /// other slot is already settled and the pattern probed here is the final one.
        /// </summary>
        private int MatchHistogramNumber(String[] printFactors)
        {
            string[] printFactorsTmp = new string[printFactors.Length];
            printFactors.CopyTo(printFactorsTmp, 0);

            List<int> histogramNumbers = new List<int>();
            histogramNumbers.Add(this.HistogramNumber);
            for (int delta = 1; delta <= 4; delta++)
            {
                histogramNumbers.Add(this.HistogramNumber + delta);
            }
            for (int n = HistogramNumber - 1; n >= 0; n--)
            {
                histogramNumbers.Add(n);
            }

            int index = histogramNumbers.FindIndex(t =>
            {
                printFactorsTmp[(int)PrintTemplateNameCombineFactor.HistogramNumber] = t.ToString();
                if (GetFileNames(printFactorsTmp).Count() > 0)
                {
                    return true;
                }
                return false;
            });

            if (index != -1)
            {
                return histogramNumbers[index];
            }
            return index;
        }
        #endregion

        #region Public Static Methed
        /// <summary>
        /// Joins the factors with underscores, skipping null entries, and appends .xml, so {"A",
        /// null, "B"} becomes A_B.xml; a null or empty array yields an empty string with no
        /// extension.
        /// </summary>
        public static String CombinePrintTemplateFileName(String[] printFactors)
        {
            if (printFactors == null)
            {
                return String.Empty;
            }

            if (printFactors.Count() == 0)
            {
                return String.Empty;
            }

            // Aggregate seeds the result with the first element, so only the entries after it are
            // tested for null.
            string result = printFactors.Aggregate(
                (factor, next) => next == null ? factor : factor + section + next);

            result += extendName;

            return result;
        }

        #endregion
    }
}
