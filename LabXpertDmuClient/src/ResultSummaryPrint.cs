/*
 * Prints a summary table of blood-cell sample results. For each sample ID it fetches the sample
 * data, writes patient details and formatted parameter results into table cells of a template
 * chosen by paper size, marks the printed tests on the view model and raises ProgressChanged.
 * LoadData drives the sequence, and SetSamplesInfoToPrintFun must run first. That call fills
 * totalRows and the set of sample creation dates, which LoadReportLable then turns into the page
 * count and the header's date range. Each sample fills a block of rows laid out by
 * SetOneSampleInfoToPrintFun, whose ref row index carries the next free row from one sample to the
 * next.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Quavito.Hematology.ConfigService;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

using PrintPlatform.DrawObjs;
using PrintPlatform.PrintFun;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class ResultSummaryPrint : PrintBase
    {
        /// <summary>
        /// Ages at or below this value count as undefined and are left out of the table.
        /// </summary>
        private const double MIN_DEFINED_AGE = 0.001;

        private List<string> ids;
        private List<string> invalidIds;

        private int totalRows;

        public event EventHandler ProgressChanged;

        /// <summary>
        /// change event handler is the same as progress
        /// </summary>
        private EventHandler ProgressReciever
        {
            get
            {
                return ProgressChanged;
            }
        }

        const uint textPropertyFlag = 0x4;

        /// <summary>
        /// Holds the date part of each printed sample's creation time. The sorted set merges
        /// samples from the same day and keeps Min and Max ready for the header's date range.
        /// </summary>
        private SortedSet<DateTime> samplesCreateTime = new SortedSet<DateTime>();
        private ISampleCollectionViewModel model;
        private List<ReportType> reportTypes;

        public ResultSummaryPrint(List<string> ids, List<string> invalidIds, ISampleCollectionViewModel srcModel, List<ReportType> reportTypes)
        {
            this.ids = ids;
            this.invalidIds = invalidIds;
            this.model = srcModel;
            this.reportTypes = reportTypes;

            // The template names and path are fixed here from the paper size in effect at
            // construction.
            InstrumentCategory = InstrumentCategory.BloodCell;
            PrintTemplateNames = GenerateTemplateNames();
            if (PrintTemplateNames != null && PrintTemplateNames.Count() > 0)
            {
                PrintTemplatePath = GenerateTemplatePath(PrintTemplateNames[0]);
            }
        }

        public virtual void LoadReportLable(PrintFun printFun)
        {
            printFun.SetPrintData("PRINTID_COMMON_TITLE", ResManager.GetStrOrId("IDS_SUMMARY_TABLE"));
            printFun.SetPrintData("IDS_STAT_CONDITON", ResManager.GetStrOrId("IDS_STATISTIC_CONDITION"));
            // GetAllSamplesCreateTime reads the set that SetSamplesInfoToPrintFun fills, so
            // calling this method first yields an empty range.
            printFun.SetPrintData("PRINTID_TABLE_STATISCONDITION", GetAllSamplesCreateTime());

            printFun.SetPrintData("IDS_PRINT_TIME", ResManager.GetStrOrId("IDS_PRINT_TIME"));
            printFun.SetPrintData("PRINTID_COMMON_PRINT_TIME", DateTimeHelper.Now.ToString(CultureInfo.CurrentCulture.DateTimeFormat));

             // no research project here
            printFun.SetPrintData("PRINTID_RESEARCH_PARAM_DECLARE", string.Empty);

            // calculate page number
            int rowsPerPage = printFun.GetTableRowsInTpl(PrintTemplatePath) + 1;
            // Ceiling division of totalRows by the rows per page, which is the template's row
            // count plus one. With 95 rows and 40 rows per page, (95 + 39) / 40 = 3 pages. The
            // same count goes to both page fields.
            string strTotalPage = ((totalRows + rowsPerPage - 1) / rowsPerPage).ToString();
            printFun.SetPrintData("PRINTID_COMMON_PAGE_AUXI", strTotalPage);
            printFun.SetPrintData("PRINTID_COMMON_TOTALPAGE", strTotalPage);
        }
        /// <summary>
        /// Read config from file, set print data to PrintFun
        /// </summary>
        /// <param name="printFun"></param>
        public virtual void SetSamplesInfoToPrintFun(PrintFun printFun)
        {
            int printRow = 0;

            Quavito.Hematology.ClientCommonTypes.EnvironmentConfig environmentConfig = ConfigProvider.ReadConfig<Quavito.Hematology.ClientCommonTypes.EnvironmentConfig>();
            // A longer separator line is used for every language other than Chinese.
            string rowSepStr = "------------------------------------------------------------------------------------------------------------------------------------------------";
            if (environmentConfig.CurrLanguage != MRLanguageType.Chinese)
            {
                rowSepStr = "---------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------------";
            }

            // This is the exclusive upper bound for parameter columns. Parameters fill columns 2
            // to 8, so a row holds up to seven of them with a span of 1.
            const int NewItemRowCount = 9;
            foreach (string id in ids)
            {
                // Each sample is fetched with the blood-routine report type. A missing sample is
                // logged and skipped without raising progress.
                SampleModelDto sampleModelDto = ClientServiceOP.Instance.SampleManagerService.GetSampleModelDtoWithoutHistoryResult(id, ReportType.BloodRoutine, null);
                if (sampleModelDto == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ResultSummaryPrint.LoadPatientInfo, sampleModelDto is null, id is {0}. ", id);
                    continue;
                }

                if (!sampleModelDto.IsInvalid)
                {
                    List<TestModel> printTests = sampleModelDto.GetCurrentPrintTests(reportTypes).ToList();
                    // Samples with nothing to print for the chosen report types are skipped before
                    // layout. They raise no progress and are not counted as invalid.
                    if (printTests.Count <= 0)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("ResultSummaryPrint.SetSamplesInfoToPrintFun: not need print sample, id is {0}. ", id);
                        continue;
                    }

                    // before setting one sample's info, set the start index, end index is determined inside the func SetOneSampleInfoToPrintFun
                    SetOneSampleInfoToPrintFun(sampleModelDto, printFun, NewItemRowCount, rowSepStr, ref printRow);

                    // After the sample's cells are written, each printed test is marked on the
                    // view model using the IDs from its GetCurrentTestIds.
                    printTests.ForEach(p => 
                        {
                            model.SetTestPrintState(sampleModelDto.Identifier, p.GetCurrentTestIds());
                        });

                    if (sampleModelDto.SampleInfo != null)
                    {
                        samplesCreateTime.Add(sampleModelDto.SampleInfo.CreateTime.Date);
                    }
                }
                else
                {
                    // invalidIds is the caller's own list, so the caller sees these additions.
                    // LoadData compares its count with ids.
                    invalidIds.Add(id);
                    GenericLogger<TraceLogger>.RecordInfo("ResultSummaryPrint.SetSamplesInfoToPrintFun, sampleModelDto is invalid, id is {0}. ", id);
                }

                // Raised once for each sample that was printed or found invalid, and not for the
                // samples skipped above.
                DelegateHelper.RaiseEvent(this.ProgressReciever, this);   // signal ui here
            }

            // printRow holds the next free row, which equals the number of rows used, and one more
            // is added before paging.
            totalRows = printRow + 1;
        }

        protected override string[] GenerateTemplateNames()
        {
            string scale = "A4";
            // The template file name is the configured blood report paper size followed by
            // "_ResultSummary_Local.xml", and exactly one name is returned.
            scale = PrintWorker.Instance.BloodReportPaper.ToString();
            string templateName = scale + "_ResultSummary_Local.xml";
            return new string[] { templateName };
        }

        /// <summary>
        /// Collects tube position strings from each test's blood, CRP and smear analysis info and
        /// drops the empty ones. It then removes duplicates and joins the rest with the localized
        /// comma, or returns an empty string when there are none.
        /// </summary>
        private static string GetTobePosStr(List<TestModel> models)
        {
            List<string> tobePos = new List<string>();
            foreach (TestModel model in models)
            {
                AnalyseInfo analyseInfo = model.AnalyseInfo;
                CrpAnalyseInfo crpAnalyseInfo = model.CrpAnalyseInfo;
                SmearAnalyseInfo smearAnalysInfo = model.SmearAnalyseInfo;

                string hemoPos = UIHelper.GetTubePosString(analyseInfo);
                if (!string.IsNullOrEmpty(hemoPos))
                {
                    tobePos.Add(hemoPos);
                }

                string crpPos = UIHelper.GetTubePosString(crpAnalyseInfo);
                if (!string.IsNullOrEmpty(crpPos))
                {
                    tobePos.Add(crpPos);
                }

                string smearPos = UIHelper.GetTubePosString(smearAnalysInfo);
                if (!string.IsNullOrEmpty(smearPos))
                {
                    tobePos.Add(smearPos);
                }
            }

            if (tobePos.Count <= 0)
            {
                return string.Empty;
            }
            else
            {
                return string.Join(ResManager.GetStrOrId("IDS_COMMA"), tobePos.Distinct().ToArray());
            }
        }

        private List<ParamModel> GetPrintParamModels(List<TestModel> testModels, ItemType itemType)
        {
            if (testModels == null || testModels.Count <= 0)
            {
                return new List<ParamModel>();
            }

            try
            {
                List<ParamModel> returnList = new List<ParamModel>();
                foreach (TestModel model in testModels)
                {
                    // different test, different display format
                    ReportType reportType = model.ModelReportType;
                    List<string> keyParams = null;
                    List<string> stdParams = null;

                    // The ordered key parameters depend on the test's instrument type, its report
                    // type and the sample's item type. Tests with no matching order contribute
                    // nothing.
                    bool findParams = PrintWorker.Instance.TryGetOrderParams(
                        model.AnalyseInfo.InstrumentType,
                        reportType,
                        itemType,
                        out keyParams,
                        out stdParams);
                    if (findParams)
                    {
                        // returnList is passed in on every iteration, so each test's call adds to
                        // the one list that is returned.
                        FillParamModel(
                            model.Parameters,
                            returnList,
                            keyParams,
                            ParamUseType.RePort,
                            model.AnalyseInfo.InstrumentType,
                            itemType,
                            "CDR");
                    }
                }

                return returnList;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Critical exceptions propagate. Any other exception is logged and replaced by an
                // empty list, which discards the parameters already gathered from earlier tests.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                else
                {
                    return new List<ParamModel>();
                }
            }
        }

        /// <summary>
        /// fill to row major, return false when fill faild: invalid parameters
        /// </summary>
        /// <param name="sampleModelDto"></param>
        /// <param name="printFun"></param>
        /// <param name="colParaNumsInTpl"></param>
        /// <param name="strRowSep"></param>
        /// <param name="rowBaseIndex">in, out parameters: to be set at end</param>
        /// <returns></returns>
        private bool SetOneSampleInfoToPrintFun(
            SampleModelDto sampleModelDto,
            PrintFun printFun,
            int colParaNumsInTpl,
            string strRowSep,
            ref int rowBaseIndex)
        {
            // Invalid arguments return false before anything is written and leave rowBaseIndex
            // unchanged, so the next sample starts on the same row.
            if (sampleModelDto == null
                || printFun == null
                || rowBaseIndex < 0
                || colParaNumsInTpl <= 0)
            {
                return false;
            }
            char strFlagHigh = sampleModelDto.ParamFlagHighChar;
            char strFlagLow = sampleModelDto.ParamFlagLowChar;

            // Columns 0 and 1 of the block's first three rows hold patient and sample details.
            // Parameter results start at column 2 on the block's first row and wrap at
            // colParaNumsInTpl.
            int rowIndex = rowBaseIndex; // start argument!
            int colIndex = 2;

            int colIndexStart = colIndex;
            int colIndexEnd = colParaNumsInTpl;
            int colSpan = 1;

            PatientInfo tmpPInfo = sampleModelDto.PatientInfo;
            SampleInfo tmpSInfo = sampleModelDto.SampleInfo;

            // patient & sample info
            if (tmpPInfo != null)
            {
                Quavito.Hematology.ClientCommonTypes.EnvironmentConfig environmentConfig = ConfigProvider.ReadConfig<Quavito.Hematology.ClientCommonTypes.EnvironmentConfig>();

                printFun.SetPrintTableData(rowBaseIndex, 0, tmpPInfo.PatientID);
                printFun.SetPrintTableData(rowBaseIndex, 1, tmpPInfo.AnimalType);
                printFun.SetPrintTableData(rowBaseIndex + 1, 0, tmpSInfo == null ? string.Empty : tmpSInfo.SampleID);
                if (tmpPInfo.Age != null)
                {
                    // Age is printed with its localized unit only when it is above
                    // MIN_DEFINED_AGE. A null or tiny age leaves the cell unwritten.
                    if (tmpPInfo.Age > MIN_DEFINED_AGE)
                    {
                        printFun.SetPrintTableData(rowBaseIndex + 1, 1, tmpPInfo.Age + DataDictionary.GetAgeTypeStr((AgeType)tmpPInfo.AgeType));
                    }
                }

                printFun.SetPrintTableData(rowBaseIndex + 2, 0, tmpPInfo.PatientName);
                printFun.SetPrintTableData(rowBaseIndex + 2, 1, tmpPInfo.Gender);
            }
            else
            {
                printFun.SetPrintTableData(rowBaseIndex, 0, string.Empty);
                printFun.SetPrintTableData(rowBaseIndex, 1, string.Empty);
                printFun.SetPrintTableData(rowBaseIndex + 1, 1, string.Empty);
                printFun.SetPrintTableData(rowBaseIndex + 2, 0, string.Empty);
                printFun.SetPrintTableData(rowBaseIndex + 2, 1, string.Empty);
            }

            List<TestModel> testModels = sampleModelDto.GetCurrentPrintTests(reportTypes).ToList();

            if (tmpSInfo != null)
            {
                printFun.SetPrintTableData(rowBaseIndex + 1, 0, tmpSInfo.SampleID);
                // Samples with item type None use a column span of 2 and fill every other column:
                // 2, 4, 6 and 8, then wrap because 10 is past the bound of 9.
                colSpan = (tmpSInfo.ItemType == ItemType.None ? 2 : 1);
            }
            else
            {
                printFun.SetPrintTableData(rowBaseIndex + 1, 1, string.Empty);
            }

            // Returning here leaves rowBaseIndex unchanged, even though the patient cells above
            // are already written.
            if (testModels.Count <= 0)
            {
                return false;
            }

            List<ParamModel> allPrintParams = GetPrintParamModels(testModels, tmpSInfo == null ? ItemType.None : tmpSInfo.ItemType);

            foreach (ParamModel tmpParam in allPrintParams)
            {
                if (tmpParam.Result != null)
                {
                    HintResult hintResult = tmpParam.PrintHintResult;
                    string resultFormat = ParamResultHelper.GetResultFormat(tmpParam.Name, tmpParam.Unit, 0);
                    // Double results use the parameter's format string from ParamResultHelper, and
                    // other result types print through ToString. The hint text is appended with
                    // its spaces removed.
                    string resultStr = tmpParam.Result is double ? ((double)tmpParam.Result).ToString(resultFormat) : tmpParam.Result.ToString();
                    string resultString = resultStr + hintResult.HintStr.Replace(" ", string.Empty);

                    // Parameters listed in the A1c description dictionary print their name and
                    // their result in two consecutive cells, so they use two layout slots instead
                    // of one.
                    bool overLength = IsParamResultDisplayOverLength(tmpParam.Name);

                    if (overLength)
                    {
                        // print param name
                        PrintParamAndResult(printFun, rowIndex, colIndex, DataDictionary.GetParamNameExtension(tmpParam.Name), string.Empty, (HighLowAlaram)hintResult.Hlalarm);

                        rowIndex = GetNextRowIndex(rowIndex, colIndex, colSpan, colIndexStart, colIndexEnd, out colIndex);

                        // print result
                        PrintParamAndResult(printFun, rowIndex, colIndex, string.Empty, resultString, (HighLowAlaram)hintResult.Hlalarm);
                    }
                    else
                    {
                        PrintParamAndResult(printFun,
                                    rowIndex,
                                    colIndex,
                                    DataDictionary.GetParamNameExtension(tmpParam.Name),
                                    resultString,
                                    (HighLowAlaram)hintResult.Hlalarm);
                    }

                    rowIndex = GetNextRowIndex(rowIndex, colIndex, colSpan, colIndexStart, colIndexEnd, out colIndex);
                }
            }

            // If the last parameter ended a row, colIndex has already wrapped and rowIndex is a
            // fresh row. Otherwise the partly filled row is closed by moving down one.
            rowIndex = (colIndex == colIndexStart) ? rowIndex : rowIndex + 1;

            // seperate item by line
            rowIndex = Math.Max(rowIndex, rowBaseIndex + 5);
            // The separator sits at least five rows below the block start, so the three info rows
            // always fit, and the next block starts right after it. Example: a block at row 0 with
            // 10 parameters and span 1 fills row 0 with seven and row 1 with three, leaving
            // colIndex at 5. rowIndex becomes 2, is raised to 5, the separator goes on row 5 and
            // rowBaseIndex becomes 6.
            printFun.SetPrintTableData(rowIndex, 0, strRowSep, 0);

            rowBaseIndex = rowIndex + 1;
            return true;
        }

        private void PrintParamAndResult(
            PrintFun printFun,
            int rowIndexPara,
            int colIndexPara,
            string paramName,
            string resultStr,
            HighLowAlaram alarm)
        {
            // Results with no high/low alarm print as plain text, and alarmed ones get the text
            // property from GetPrintTextProperty. Trim drops the joining space when the name or
            // the result is empty, as in the two-cell layout.
            if (HighLowAlaram.None == alarm)
            {
                printFun.SetPrintTableData(rowIndexPara, colIndexPara, string.Format("{0} {1}", paramName, resultStr).Trim());
            }
            else
            {
                TextProperty textProperty = GetPrintTextProperty(alarm);
                printFun.SetExTextPrintTableData(rowIndexPara, colIndexPara, string.Format("{0} {1}", paramName, resultStr).Trim(), textProperty);
            }
        }

        /// <summary>
        /// Advances one slot. The column moves by colSpan, and once it reaches or passes the last
        /// column bound it wraps to startColIndex and the row index goes up by one; otherwise the
        /// row stays the same. For example, column 8 with span 1 and bound 9 gives column 2 on the
        /// next row.
        /// </summary>
        private static int GetNextRowIndex(int rowIndexPara, int colIndexPara, int colSpan, int startColIndex, int lastColIndexPara, out int nextColIndex)
        {
            nextColIndex = colIndexPara + colSpan;
            if (nextColIndex >= lastColIndexPara)
            {
                nextColIndex = startColIndex;
                return rowIndexPara + 1;
            }

            return rowIndexPara;
        }

        private string GetAllSamplesCreateTime()
        {
            // The set holds distinct dates, so its count is the number of distinct days. A single
            // day prints alone, and more than one prints as earliest "---" latest.
            int day = samplesCreateTime.Count;

            if (day <= 0)
            {
                return string.Empty;
            }
            else if (day == 1)
            {
                DateTime date = samplesCreateTime.First();
                return date.ToShortDateString();
            }
            else
            {
                DateTime min = samplesCreateTime.Min;
                return min.ToShortDateString() + "---" + samplesCreateTime.Max.ToShortDateString();
            }
        }

        protected override bool LoadData(PrintFun printFun)
        {
            SetSamplesInfoToPrintFun(printFun);

            // The header is loaded only when ids outnumber the entries of invalidIds. If
            // invalidIds started empty and every sample was found invalid above, this returns
            // false.
            if (ids.Count > invalidIds.Count)
            {
                LoadReportLable(printFun);
                return true;
            }

            return false;
        }


        private static bool IsParamResultDisplayOverLength(string paramName)
        {
            // A null dictionary counts as not over-length.
            if (DataDictionary.A1cParamDescriptionDict != null
                && DataDictionary.A1cParamDescriptionDict.ContainsKey(paramName))
            {
                return true;
            }

            return false;
        }
    }
}
