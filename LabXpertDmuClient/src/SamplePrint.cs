/*
 * Fills a print template for one hematology sample. Given a sample and a report type, it pushes
 * localized labels, patient and test details, alarm flags, parameter result rows, microscopic
 * results, scatter and histogram images, a sample-ID barcode and laboratory header data into a
 * PrintFun, using keyed SetPrintData calls and table-row calls. LoadData drives the sequence, and
 * each step is virtual so derived reports can change it; every step reads the sample and
 * reportType fields set by the constructor. Graph images and the barcode are saved as temp files
 * with a timestamp prefix and registered through AddTmpPicFile before their paths go into the
 * template. The static PrintUsingSampleModelDto entry merges history results, builds the print
 * jobs through GetPrintTask, prints each one and may then mark the test as printed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.CommonComponents;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.ClientCommonTypes;
using LabXpertDmuClient.Print.PrintTemplate;

using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System.Drawing;
using PrintPlatform.PrintFun;
using PrintPlatform.DrawObjs;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Abstract base for the concrete report prints that GetPrintTask creates (BloodSamplePrint,
    /// BodySamplePrint, A1cReportPrint, CustomParamReportPrint). It supplies the shared loading
    /// steps that PrintBase calls through LoadData and GenerateTemplateNames.
    /// </summary>
    public abstract class SamplePrint : PrintBase
    {
        /// <summary>
        /// Age threshold used in LoadPatientInfo: an age at or below this value counts as not
        /// entered and prints as an empty field, so a stored age of 0 leaves the field blank.
        /// </summary>
        private const double Limit = 0.001;
        private const int RefLowLimitDefaultPos = 8;

        /// <summary>
        /// Chooses which test of the sample is printed: every step resolves that test with
        /// sample.GetReportCurrentTest(reportType). The constructor always overwrites this default.
        /// </summary>
        protected ReportType reportType = ReportType.BloodRoutine;
        /// <summary>
        /// Appended to the timestamp prefix from BuildDateTimeString to name the barcode image file
        /// in the print temp folder, so barcodes written at different moments get distinct names.
        /// </summary>
        private string barcodeImgSuffixFileName = "barcode.bmp";

        private Dictionary<int, string> dicSpecialAnimalsRBC = new Dictionary<int, string>
        {
            { 740, "IDS_AVIAN" },
            { 741, "IDS_FISH" },
            { 742, "IDS_REPTILE" },
            { 743, "IDS_AMPHIBIAN" }
        };
        /// <summary>
        /// Sample being printed. After the constructor it is non-null and has non-null SampleInfo
        /// and a current test for reportType; most load steps rely on this without checking again.
        /// </summary>
        protected SampleModelDto sample;

        /// <summary>
        /// Checks all preconditions up front so the load steps can dereference the sample freely:
        /// the sample and its SampleInfo must exist, the report type must be known, and the sample
        /// must have a test for that report type. Any failure throws before a field is assigned.
        /// </summary>
        public SamplePrint( SampleModelDto sample, ReportType reportType)
        {
            if (sample == null || sample.SampleInfo == null)
            {
                throw new ArgumentNullException("sample or SampleInfo test is null.");
            }

            if (reportType == ReportType.Unknown)
            {
                throw new ArgumentException("reportType is nuknown.");
            }

            // The test is resolved here only to validate it and to read its instrument type. Later
            // steps resolve it again through GetReportCurrentTest instead of keeping it.
            var testModel = sample.GetReportCurrentTest(reportType);
            if (testModel == null)
            {
                throw new ArgumentNullException("CurrentTest is null.");
            }
            this.sample = sample;
            this.reportType = reportType;
            // The instrument category comes from the test's instrument type through
            // AnalyzerHelper. GenerateTemplateNames later hands it to the template name creator,
            // so it decides which template files are looked up.
            InstrumentCategory = (InstrumentCategory)AnalyzerHelper.GetInstrumentCategoryFromInstrumentType(testModel.AnalyseInfo.InstrumentType);

        }

        /// <summary>
        /// Writes the static captions of the template: column headers, field labels and table
        /// category names, all localized through ResManager. Most field labels get the localized
        /// colon appended. LoadData runs this first, so later steps can replace some of these
        /// labels with ResetPrintData.
        /// </summary>
        public virtual void LoadReportLable(PrintFun printFun)
        {
            // Localized colon that is appended to most field labels below, so a caption ends up as
            // the label text followed by the colon.
            var splitStr = ResManager.GetStrOrId("IDS_COLON");

            printFun.SetPrintData("IDS_MODE", ResManager.GetStrOrId("IDS_TABLEREVIEW_MODE"));
            printFun.SetPrintData("IDS_PRINT_RESPONSIBLE_DECLARE", ResManager.GetStrOrId("IDS_PRINT_RESPONSIBLE_DECLARE"));
            printFun.SetPrintData("IDS_MACHINE_SERIAL", ResManager.GetStrOrId("IDS_SET_SERIAL_NO") + splitStr);
            printFun.SetPrintData("IDS_TUBEPOS", ResManager.GetStrOrId("IDS_WLT_TUBEPOS") + splitStr);
            printFun.SetPrintData("IDS_PRINT_TEST_ITEM", ResManager.GetStrOrId("IDS_TITLE_PARAMETER"));
            printFun.SetPrintData("IDS_RESULT", ResManager.GetStrOrId("IDS_TITLE_RESULT"));
            printFun.SetPrintData("IDS_UNIT", ResManager.GetStrOrId("IDS_GESETTING_PARAUNIT_UNIT"));
            printFun.SetPrintData("IDS_REFLIMIT", ResManager.GetStrOrId("IDS_MENU_SET_REFERRANGE"));
            if (printFun.IsDoubleColumn(PrintTemplatePath))
            {
                printFun.SetPrintData("IDS_PRINT_TEST_ITEM", ResManager.GetStrOrId("IDS_TITLE_PARAMETER"));
                printFun.SetPrintData("IDS_RESULT", ResManager.GetStrOrId("IDS_TITLE_RESULT"));
                printFun.SetPrintData("IDS_UNIT", ResManager.GetStrOrId("IDS_GESETTING_PARAUNIT_UNIT"));
                printFun.SetPrintData("IDS_REFLIMIT", ResManager.GetStrOrId("IDS_MENU_SET_REFERRANGE"));
            }

            // Header row for the parameter table. The same row goes to the table addressed by type
            // (ParamTable) and to the one addressed by id, so whichever form the template defines
            // gets its headers.
            var tableRowData = new TableRowData();
            tableRowData.AddCellData(new TableCellData("ParamItem", ResManager.GetStrOrId("IDS_TITLE_PARAMETER")));
            tableRowData.AddCellData(new TableCellData("ParamResult", ResManager.GetStrOrId("IDS_TITLE_RESULT")));
            tableRowData.AddCellData(new TableCellData("ParamRange", ResManager.GetStrOrId("IDS_MENU_SET_REFERRANGE")));
            tableRowData.AddCellData(new TableCellData("HistoryResult", ResManager.GetStrOrId("IDS_PRINT_HERAER_HISTORY")));
            tableRowData.AddCellData(new TableCellData("DiagnosticHint", ResManager.GetStrOrId("IDS_REPORT_EXPLAIN")));
            printFun.SetTableHeaderData(typeof(ParamTable), tableRowData);
            printFun.SetTableHeaderData("PRINTID_TABLE_BLOOD_COMMON_PARAM", 0, tableRowData);
            // Category captions for the common parameter table, in order WBC, RBC, PLT, RET.
            printFun.SetTableCategoryNames("PRINTID_TABLE_BLOOD_COMMON_PARAM", 0, new List<string>{
                ResManager.GetStrOrId("IDS_PRINT_PARAM_WBC"),
                ResManager.GetStrOrId("IDS_PRINT_PARAM_RBC"),
                ResManager.GetStrOrId("IDS_PRINT_PARAM_PLT"),
                ResManager.GetStrOrId("IDS_PRINT_PARAM_RET"),
            });

            printFun.SetPrintData("IDS_PRINT_TIME", ResManager.GetStrOrId("IDS_PRINT_TIME"));
            printFun.SetPrintData("IDS_NAME", ResManager.GetStrOrId("IDS_PRINT_PATIENT_NAME") + splitStr);
            printFun.SetPrintData("IDS_OWNER", ResManager.GetString("IDS_PRINT_OWNER_NAME") + splitStr);
            printFun.SetPrintData("IDS_GENDER", ResManager.GetStrOrId("IDS_TITLE_GENDER") + splitStr);
            printFun.SetPrintData("IDS_AGE", ResManager.GetStrOrId("IDS_TITLE_AGE") + splitStr);
            printFun.SetPrintData("IDS_SAMPLEID", ResManager.GetStrOrId("IDS_PRINT_SAMPLEID") + splitStr);
            printFun.SetPrintData("IDS_SECTIONOFFICE", ResManager.GetStrOrId("IDS_TITLE_DEPARTMENT") + splitStr);
            printFun.SetPrintData("IDS_BEDNO", ResManager.GetStrOrId("IDS_SAMPLE_INFO_BED_NO") + splitStr);
            printFun.SetPrintData("IDS_TESTDATETIME", ResManager.GetStrOrId("IDS_SAMPLE_TEST_TIME") + splitStr);
            printFun.SetPrintData("IDS_PROJECTTYPE", ResManager.GetString("IDS_SET_PROJECT_TYPE_FILTER") + splitStr);
            printFun.SetPrintData("IDS_DIAGNOSE", ResManager.GetStrOrId("IDS_TABLEREVIEW_DIAGNOSE"));
            printFun.SetPrintData("IDS_SENDER", ResManager.GetStrOrId("IDS_PRINT_DOCTOR_NAME") + splitStr);
            // Index 0 of IDS_TESTER is the operator label of the blood result. LoadPatientInfo may
            // replace it, and LoadMicroParamReasult_OnePage uses index 1 for the microscopy
            // verifier.
            printFun.SetPrintData(0, "IDS_TESTER", ResManager.GetStrOrId("IDS_SAMPLE_INFO_OPERATE_DOCTOR") + splitStr);
            printFun.SetPrintData("IDS_TABLEREVIEW_AUDITOR", ResManager.GetStrOrId("IDS_SAMPLE_INFO_VALIDATE_DOCTOR") + splitStr);
            printFun.SetPrintData("IDS_SAMPLETIME", ResManager.GetStrOrId("IDS_SAMPLE_INFO_DRAW_TIME") + splitStr);
            printFun.SetPrintData("IDS_SENDTIME", ResManager.GetStrOrId("IDS_SAMPLE_INFO_DILIVER_TIME") + splitStr);
            printFun.SetPrintData("IDS_PATIENTTYPE", ResManager.GetStrOrId("IDS_PRINT_ANIMAL_TYPE") + splitStr);
            printFun.SetPrintData("IDS_PATIENTNO", ResManager.GetStrOrId("IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO") + splitStr);
            printFun.SetPrintData("IDS_MEMO", ResManager.GetString("IDS_REMARK") + splitStr);
            printFun.SetPrintData("IDS_PATIENTINFO_PATIENTZONE", ResManager.GetString("IDS_SAMPLE_INFO_AREA") + splitStr);
            printFun.SetPrintData("IDS_CHARGE_TYPE", ResManager.GetStrOrId("IDS_SAMPLE_INFO_CHARGE_TYPE") + splitStr);
            printFun.SetPrintData("IDS_BIRTHDAY", ResManager.GetStrOrId("IDS_SAMPLE_INFO_BIRTHDAY") + splitStr);
            printFun.SetPrintData("IDS_SPECIALIST_TIP", ResManager.GetStrOrId("IDS_TITLE_SPECILIST_TIPS") + splitStr);
            printFun.SetPrintData("IDS_RULE_RECORD", ResManager.GetStrOrId("IDS_TITLE_RULE_HISTORY") + splitStr);
        }


        /// <summary>
        /// Fills patient, sample and test identification fields, then the specialist prompt and
        /// rule record. Missing patient info, report, observation or audit data leave the matching
        /// fields unset or empty instead of failing, but SampleInfo and the current test must
        /// exist.
        /// </summary>
        public virtual void LoadPatientInfo(PrintFun printFun)
        {
            var patientInfo = sample.PatientInfo;
            var sampleInfo = sample.SampleInfo;
            var reports = sample.Reports;
            // Looks up the report entry matching reportType. With no reports or no match, the
            // auditor and the remark both fall back to empty strings.
            var report = reports == null ? null : reports.FirstOrDefault(r => r.Type == reportType);
            var observationInfo = report == null ? null : report.ObservationInfo;
            var auditInfo = report == null ? null : report.AuditInfo;
            var remark = observationInfo == null ? string.Empty : observationInfo.Remark;

            // Localized comma used to join serial numbers and testers when several analyses took
            // part in one test.
            var splitStr = ResManager.GetStrOrId("IDS_COMMA");
            printFun.SetPrintData("PRINTID_SAMPLEINFO_SAMPLEPRINTID", sampleInfo.SampleID);
            // Patient fields are only written when patient info exists. Otherwise these print ids
            // receive no value from this method.
            if (patientInfo != null)
            {
                printFun.SetPrintData("PRINTID_PATIENTINFO_PATIENTNAME", patientInfo.PatientName);
                printFun.SetPrintData("PRINTID_PATIENTINFO_OWNER", patientInfo.OwnerName);
                printFun.SetPrintData("PRINTID_PATIENTINFO_GENDER", patientInfo.Gender);
                // Age is printed with the text of its AgeType appended. A null age, or one not
                // above Limit, yields an empty field instead of an age of zero.
                if (patientInfo.Age != null && (double)patientInfo.Age > Limit)
                {
                    printFun.SetPrintData("PRINTID_PATIENTINFO_AGE", patientInfo.Age + DataDictionary.GetAgeTypeStr((AgeType)patientInfo.AgeType));
                }
                else
                {
                    printFun.SetPrintData("PRINTID_PATIENTINFO_AGE", string.Empty);
                }
                printFun.SetPrintData("PRINTID_PATIENTINFO_MRN", patientInfo.PatientID);
                printFun.SetPrintData("PRINTID_PATIENTINFO_PATIENTTYPE", patientInfo.AnimalType);
                printFun.SetPrintData("PRINTID_PATIENTINFO_TREATDEPART", patientInfo.Department);
                printFun.SetPrintData("PRINTID_PATIENTINFO_BEDNUMBER", patientInfo.BedNo);
                printFun.SetPrintData("PRINTID_PATIENTINFO_DIAGNOSIS", patientInfo.Diagnosis);
                printFun.SetPrintData("PRINTID_PATIENTINFO_PATIENTZONE", patientInfo.PatientArea);
                // A null birthday prints empty. Otherwise the date is formatted with the current
                // culture's short date pattern.
                printFun.SetPrintData("PRINTID_PATIENTINFO_PATIENTDATEOFBIRTH",
                    patientInfo.Birthday == null ? string.Empty : patientInfo.Birthday.Value.ToShortDateString());
                printFun.SetPrintData("PRINTID_PATIENTINFO_CHARGETYPE", patientInfo.ChargeType);
            }

            printFun.SetPrintData("PRINTID_SAMPLEINFO_SENDER", sampleInfo.Submiter);
            string auditer = auditInfo == null ? string.Empty : auditInfo.Auditer;
            printFun.SetPrintData("PRINTID_SAMPLEINFO_REVIEWER", auditer);

            // The remark is resolved through UIHelper for this report type. Its line breaks are
            // then replaced with the localized comma so the remark fits on one print line.
            var strRemarkInfo = UIHelper.GetShowRemark(reportType, sample, remark, false);
            strRemarkInfo = strRemarkInfo.Replace(Environment.NewLine, ResManager.GetStrOrId("IDS_COMMA"));
            printFun.SetPrintData("PRINTID_PATIENTINFO_COMMENT", strRemarkInfo);

            printFun.SetPrintData("PRINTID_SAMPLEINFO_GATHERDATE", FormatShortDateTime(sampleInfo.SampleTime));
            printFun.SetPrintData("PRINTID_SAMPLEINFO_SENDDATE", FormatShortDateTime(sampleInfo.SubmissionTime));

            // Template parameters come from the body-fluid set when the current test ran in
            // body-fluid mode, and from the blood set otherwise, keyed by instrument type. This
            // uses sample.CurrentTest, not the report test.
            var printTempParam = sample.CurrentTest.AnalyseInfo.BloodMode == Quavito.Hematology.CommonTypes.BloodMode.BodyFluid ? PrintWorker.Instance.BodyPrintTemplateParamInfo(sample.CurrentTest.AnalyseInfo.InstrumentType) : PrintWorker.Instance.BloodPrintTemplateParamInfo(sample.CurrentTest.AnalyseInfo.InstrumentType);

            var analyzerDisplay = printTempParam.AnalyzerDisplay;
            // AnalyzerDisplay holds a resource id used as a setting.
            // IDS_PRINT_INSTRUMENT_DISPLAY_EMPTY hides both the caption and the value,
            // IDS_COMMON_NAME is replaced by the instrument name, and any other value is printed
            // as it stands. The empty check runs first and clears the value, so the second check
            // cannot then match.
            if ("IDS_PRINT_INSTRUMENT_DISPLAY_EMPTY" == analyzerDisplay)
            {
                analyzerDisplay = string.Empty;
                printFun.SetPrintData("IDS_PRINT_DETECT_INSTRUMRNT", "");
            }
            else
            {
                printFun.SetPrintData("IDS_PRINT_DETECT_INSTRUMRNT", Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_PRINT_DETECT_INSTRUMRNT"));
            }

            if ("IDS_COMMON_NAME" == analyzerDisplay)
            {
                analyzerDisplay = sample.CurrentTest.AnalyseInfo.InstrumentName;
            }

            printFun.SetPrintData("PRINTID_COMMON_PRINT_DETECT_INSTRUMRNT", analyzerDisplay);
            printFun.SetPrintData("PRINTID_COMMON_PRINT_TIME", FormatShortDateTime(DateTimeHelper.Now));

            // The rest of the identification fields depend on the report test and its analysis
            // info. Without them, the else branch blanks the mode, tester and test date.
            var Test = sample.GetReportCurrentTest(reportType);
            if (Test != null && Test.AnalyseInfo != null)
            {
                var blInfo = Test.AnalyseInfo;
                var crpInfo = Test.CrpAnalyseInfo;
                var saaInfo = Test.SaaAnalyseInfo;

                var workMode = GetWorkMode(Test);
                var bloodMode = GetBloodMode(Test);

                // An analysis counts only if it has an AnalyseTime, meaning it actually ran.
                // Example: blood and CRP ran and SAA did not, so analyseMode is the blood mode
                // text plus "+" plus the CRP mode text. mode then joins the work mode, blood mode
                // and analyse mode with "-", dropping empty parts.
                var blAnalyseMode = blInfo.AnalyseTime == null ? string.Empty : UIHelper.GetAnalyzeModeString(blInfo.AnalyseMode);
                var crpAnalyseMode = crpInfo.AnalyseTime == null ? string.Empty : UIHelper.GetAnalyzeModeString(crpInfo.AnalyseMode);
                var saaAnalyseMode = saaInfo.AnalyseTime == null ? string.Empty : UIHelper.GetAnalyzeModeString(saaInfo.AnalyseMode);

                var analyseModelist = new List<string> { blAnalyseMode, crpAnalyseMode, saaAnalyseMode }.Where(m => !string.IsNullOrEmpty(m)).ToList();
                var analyseMode = string.Join("+", analyseModelist);

                var items = new List<string> { workMode, bloodMode, analyseMode }.Where(m => !string.IsNullOrEmpty(m)).ToList();
                var mode = string.Join("-", items);

                printFun.SetPrintData("PRINTID_SAMPLEINFO_MODE", mode);

                // Serial numbers of the analyses that ran are de-duplicated before joining. If
                // blood and CRP ran on the same instrument, the serial appears once.
                var blSn = blInfo.AnalyseTime == null ? string.Empty : blInfo.InstrumentSerialNo;
                var crpSn = crpInfo.AnalyseTime == null ? string.Empty : crpInfo.InstrumentSerialNo;
                var saaSn = saaInfo.AnalyseTime == null ? string.Empty : saaInfo.InstrumentSerialNo;
                var imStrList = new List<string> { blSn, crpSn, saaSn };
                var strList = imStrList.Select(m => m).Where(m => !string.IsNullOrEmpty(m)).ToList();
                var strMachineSerial = string.Join(splitStr, strList.Distinct());
                printFun.SetPrintData("PRINTID_MACHINE_SERIAL", strMachineSerial);

                var blTestUser = blInfo.AnalyseTime == null ? string.Empty : blInfo.Tester;
                var crpTestUser = crpInfo.AnalyseTime == null ? string.Empty : crpInfo.Tester;
                var saaTestUser = saaInfo.AnalyseTime == null ? string.Empty : saaInfo.Tester;
                List<string> listTester = new List<string> { blTestUser, crpTestUser, saaTestUser };
                // Testers are collected the same way: empty ones are dropped, duplicates are
                // removed, and the rest are joined with the localized comma.
                var strTester = string.Join(splitStr, listTester.Where(t => !string.IsNullOrEmpty(t)).Distinct());
                // A false return means the template took no value under PRINTID_SAMPLEINFO_TESTER.
                // The tester names are then appended, after four spaces, to the IDS_TESTER label
                // itself, replacing the caption set by LoadReportLable.
                if (!printFun.SetPrintData(0, "PRINTID_SAMPLEINFO_TESTER", strTester))
                {
                    const string space = "    ";
                    printFun.ResetPrintData(0, "IDS_TESTER", Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_SAMPLE_INFO_OPERATE_DOCTOR") + Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_COLON") + space + strTester);
                }
                // The microscopy conclusion caption is printed only when the MicroCheckConclusion
                // flag is set. Otherwise that field gets no value here.
                if (Test.MicroCheckVerifyInfo.MicroCheckConclusion)
                {
                    printFun.SetPrintData(0, "PRINTID_SAMPLEINFO_CONCLUSION", Quavito.Hematology.Utility.ResManager.GetStrOrId("IDS_PRINT_MICRO_CHECK_CONCLUSION"));
                }

                // Each later assignment overwrites the earlier one, so the test date prefers
                // blood, then CRP, then SAA. Example: only CRP and SAA ran, so the CRP analysis
                // time is printed. If none ran, the field is empty.
                DateTime? time = null;
                if (saaInfo.AnalyseTime != null)
                {
                    time = saaInfo.AnalyseTime;
                }
                if (crpInfo.AnalyseTime != null)
                {
                    time = crpInfo.AnalyseTime;
                }
                if (blInfo.AnalyseTime != null)
                {
                    time = blInfo.AnalyseTime;
                }
                printFun.SetPrintData("PRINTID_SAMPLEINFO_TESTDATE", FormatShortDateTime(time, true));
                // Tube positions of all three analyses, without duplicates, joined with the
                // localized comma.
                printFun.SetPrintData("PRINTID_SAMPLEINFO_SAMPLEPOS", GetTobePosStr(blInfo, crpInfo, saaInfo));
            }
            else
            {
                printFun.SetPrintData("PRINTID_SAMPLEINFO_MODE", string.Empty);
                printFun.SetPrintData(0, "PRINTID_SAMPLEINFO_TESTER", string.Empty);
                printFun.SetPrintData("PRINTID_SAMPLEINFO_TESTDATE", string.Empty);
            }

            // Called last so a subclass that overrides LoadSpecialPromptAndRuleRecord still gets
            // it through LoadPatientInfo.
            LoadSpecialPromptAndRuleRecord(printFun);
        }

        /// <summary>
        /// Prints the specialist prompt for the sample and the formatted history of routing rules
        /// applied to it.
        /// </summary>
        protected virtual void LoadSpecialPromptAndRuleRecord(PrintFun printFun)
        {
            printFun.SetPrintData("PRINTID_SPECIALIST_TIP", UIHelper.GetSpecialistPrompt(sample));

            RouteDataModel model = null;
            // The route trace is only requested from the history service when the sample has an
            // identifier. Otherwise FormatRouteRuleHistory receives null.
            if (sample != null && !string.IsNullOrEmpty(sample.Identifier))
            {
                model = ClientServiceOP.Instance.HistoryAnalyzeService.SampleRouteTrace(sample.Identifier);
            }
            printFun.SetPrintData("PRINTID_RULE_RECORD", UIHelper.FormatRouteRuleHistory(model));
        }

        /// <summary>
        /// Adds one blank row to both forms of the parameter table and clears the matching
        /// single-value print ids. Table cells get null text while the scalar ids get empty
        /// strings. The hint and result cells take the text style of HighLowAlaram.None, so a blank
        /// row is styled like a result with no alarm.
        /// </summary>
        protected static void AddEmptyRow(PrintFun printFun)
        {
            var printData = new TableRowData();

            string space = null;

            printFun.SetPrintData("PRINTID_RESEARCH_MARK", string.Empty);
            printData.AddCellData(new TableCellData("ParamReseachMark", space));

            printFun.SetPrintData("PRINTID_COMMON_SEQ", string.Empty);
            printData.AddCellData(new TableCellData("ParamSeq", space));

            printFun.SetPrintData("PRINTID_REPORT_ITEM_ITEMCODE", string.Empty);
            printData.AddCellData(new TableCellData("ParamItem", space));

            printFun.SetPrintData("PRINTID_REPORT_ITEM_ITEMNAME", string.Empty);
            printData.AddCellData(new TableCellData("ParamItemName", space));

            var hintProp = GetPrintTextProperty(Quavito.Hematology.LabXpertServices.HighLowAlaram.None);
            printFun.SetExTextPrintData("PRINTID_REPORT_ITEM_HINT", string.Empty, hintProp);
            var hintData = new TableCellData("ParamHint", space);
            hintData.SetTextProperty(hintProp);
            printData.AddCellData(hintData);

            printFun.SetPrintData("PRINTID_REPORT_ITEM_UNIT", string.Empty);
            printData.AddCellData(new TableCellData("ParamUnit", space));


            printFun.SetExTextPrintData("PRINTID_REPORT_ITEM_RESULT", string.Empty, hintProp);
            var resultData = new TableCellData("ParamResult", space);
            resultData.SetTextProperty(hintProp);
            printData.AddCellData(resultData);


            printFun.SetPrintData("PRINTID_REPORT_REF_RANGE", string.Empty);
            printData.AddCellData(new TableCellData("ParamRange", space));

            printFun.SetPrintData("IDS_HISTORY", string.Empty);
            printData.AddCellData(new TableCellData("HistoryResult", space));


            printFun.AddTableRowData("PRINTID_TABLE_BLOOD_COMMON_PARAM", 0, printData);
            printFun.AddTableRowData(typeof(ParamTable), printData);

        }



        /// <summary>
        /// Writes one page of parameter rows and returns the sequence number for the next page, so
        /// numbering continues across pages. An empty or null chunk returns startPerPage unchanged
        /// and writes nothing, not even the research declaration.
        /// </summary>
        protected static int LoadParamResultPerPage(PrintFun printFun, InstrumentType instrument, IList<ParamModel> paramModels,
            int startPerPage, bool isPrintPartialAudit, int maxParasNumPerPage)
        {
            if (paramModels == null || paramModels.Count <= 0)
            {
                return startPerPage;
            }
            string strParam = string.Empty;
            var emptyParamValue = DictionaryServiceOP.ParamConstValues.EmptyParamValue;
            var hasResearchedParams = false;

            // The row count that decides on a leading blank row. It is one less for BC75R_VET than
            // the template's per-page maximum.
            int parammaxcount = maxParasNumPerPage;
            if (instrument == InstrumentType.BC75R_VET)
            {
                parammaxcount = maxParasNumPerPage - 1;
            }
            // A leading blank row is added when the chunk is shorter than parammaxcount. Example:
            // maximum 20, so 15 parameters get one blank row first, while 20 do not. For BC75R_VET
            // the threshold is 19, so a chunk of 19 gets no blank row.
            if (paramModels.Count < parammaxcount)
            {
                AddEmptyRow(printFun);
            }
            foreach (ParamModel model in paramModels)
            {
                // A model without a name becomes a blank spacer row. It uses no sequence number.
                if (model.Name == null)
                {
                    AddEmptyRow(printFun);
                    continue;
                }
                var hintRes = model.PrintHintResult;
                var printData = new TableRowData();

                // Custom parameters and parameters of the microscopic use type are flagged with
                // "*" in the research-mark column. They also switch on the research declaration
                // printed after the loop.
                var isCust = model.IsCustomParam();
                var isMicoPerformCheck = model.ParamUseType == ParamUseType.Micro;
                var researchSign = isMicoPerformCheck || isCust ? "*" : string.Empty;
                printFun.SetPrintData("PRINTID_RESEARCH_MARK", researchSign);
                printData.AddCellData(new TableCellData("ParamReseachMark", researchSign));
                if (isMicoPerformCheck || isCust)
                {
                    hasResearchedParams = true;
                }

                // Post-increment: the row shows the current number and the counter moves on.
                // Example: start 1 with three named parameters prints 1, 2, 3 and returns 4.
                var cellPosi = (startPerPage++).ToString(CultureInfo.InvariantCulture);
                printFun.SetPrintData("PRINTID_COMMON_SEQ", cellPosi);
                printData.AddCellData(new TableCellData("ParamSeq", cellPosi));

                // A custom parameter prints its raw name as the code and an empty description.
                // Other parameters are looked up in DataDictionary, the description depending on
                // the instrument.
                var code = isCust ? model.Name : DataDictionary.GetParamName(model.Name);
                printFun.SetPrintData("PRINTID_REPORT_ITEM_ITEMCODE", code);
                var itemCode = new TableCellData("ParamItem", code);
                printData.AddCellData(itemCode);

                var name = isCust ? string.Empty : DataDictionary.GetParamDescription(model.Name, instrument);
                printFun.SetPrintData("PRINTID_REPORT_ITEM_ITEMNAME", name);
                printData.AddCellData(new TableCellData("ParamItemName", name));

                // With partial audit on, the hint is prefixed with "V" when the Audited status bit
                // is set and with a space otherwise. Example: HintStr "H" becomes "VH" when
                // audited and " H" when not.
                if (isPrintPartialAudit)
                {
                    strParam = ((model.Status & ParamObjectStatus.Audited) == ParamObjectStatus.Audited ? "V" : " ") + hintRes.HintStr;
                }
                else
                {
                    strParam = hintRes.HintStr;
                }

                // The alarm level of the hint selects one text property, which is used for both
                // the hint cell and the result cell, so both share the same high/low styling.
                var resultProp = GetPrintTextProperty((HighLowAlaram)hintRes.Hlalarm);
                printFun.SetExTextPrintData("PRINTID_REPORT_ITEM_HINT", strParam, resultProp);
                var hintData = new TableCellData("ParamHint", strParam);
                hintData.SetTextProperty(resultProp);
                printData.AddCellData(hintData);

                printFun.SetPrintData("PRINTID_REPORT_ITEM_UNIT", model.Unit);
                printData.AddCellData(new TableCellData("ParamUnit", model.Unit));

                // Double results use the format from ParamResultHelper. Any other result type
                // prints through ToString.
                var strFormat = ParamResultHelper.GetResultFormat(model, 0);
                var strResult = model.Result is double
                    ? ((double)model.Result).ToString(strFormat)
                    : model.Result.ToString();

                printFun.SetExTextPrintData("PRINTID_REPORT_ITEM_RESULT", strResult, resultProp);
                var resultData = new TableCellData("ParamResult", strResult);
                resultData.SetTextProperty(resultProp);
                printData.AddCellData(resultData);

                const string hyphen = "-";

                // A limit equal to EmptyParamValue, as FmtCompare judges it with precision 5,
                // prints as empty. Otherwise it is formatted like the result.
                var strLow = Quavito.Hematology.Utility.FloatCompare.FmtCompare(model.Low, emptyParamValue, 5) != 0 ? ((double)model.Low).ToString(strFormat) : string.Empty;
                var strHigh = Quavito.Hematology.Utility.FloatCompare.FmtCompare(model.High, emptyParamValue, 5) != 0 ? ((double)model.High).ToString(strFormat) : string.Empty;

                // For each row, the unit chain is resolved: the current unit suit from the server
                // config, the unit it assigns to this parameter name, then the matching unit
                // definition from DataDictionary.UnitGroupbyParamNameInfo.
                var unitSuitInfo = ClientServiceOP.Instance.ServerConfigService.GetParamAllUnitSuits();

                var dictParamName2Unit = unitSuitInfo.AllUnitSuit[unitSuitInfo.CurUnitSuitType].ToList();
                var CurrentUnitLeft = dictParamName2Unit.Find(c => c.Key.Equals(model.Name)).Value;

                var theI = DataDictionary.UnitGroupbyParamNameInfo[model.Name].Find(u => u.Unit.Equals(CurrentUnitLeft));

                var strFormat0 = theI.UnitFormat;
                // Counts the decimal places of the unit format. Example: "0.00" has length 4 and
                // the dot at 1, so 4 - 1 - 1 = 2. Without a dot IndexOf returns -1 and the formula
                // would give the full length, so that case is set to 0.
                var strFormat0indexadd = strFormat0.Length - strFormat0.IndexOf('.') - 1;
                if (strFormat0.IndexOf('.') == -1)
                {
                    strFormat0indexadd = 0;
                }
                string strFormat00 = string.Format("-{0}", strFormat0indexadd);
                string strRange = strLow + hyphen + strResult + hyphen + strHigh + strFormat00;
                printFun.SetPrintData("PRINTID_REPORT_REF_RANGE", strRange);
                printData.AddCellData(new TableCellData("ParamRange", strRange));

                // History values get high/low styling only when they are doubles and the printing
                // high/low flag option is on. Otherwise they use an empty text property.
                resultProp = (model.PrintHistoryResult is double) && PrintWorker.Instance.FlagsPrintOptions.PrintingHighlowFlag
                            ? GetHistoryPrintTextProperty(model) : PrintPlatform.DrawObjs.TextProperty.Empty;

                // A double history value is formatted like the current result, null prints empty,
                // and any other object prints through ToString.
                var historyValueStr = (model.PrintHistoryResult is double)
                    ? ((double)model.PrintHistoryResult).ToString(strFormat)
                    : model.PrintHistoryResult == null
                        ? string.Empty : model.PrintHistoryResult.ToString();
                printFun.SetExTextPrintData("IDS_HISTORY", historyValueStr, resultProp);
                var historyData = new TableCellData("HistoryResult", historyValueStr);
                historyData.SetTextProperty(resultProp);
                printData.AddCellData(historyData);



                // Each row goes to both the id-addressed table and the type-addressed ParamTable,
                // so either template layout receives it.
                printFun.AddTableRowData("PRINTID_TABLE_BLOOD_COMMON_PARAM", 0, printData);

                printFun.AddTableRowData(typeof(ParamTable), printData);

            }

            // The research declaration is set from the rows of this call alone: it shows only if
            // this chunk had a custom or microscopic parameter.
            printFun.SetPrintData("PRINTID_RESEARCH_PARAM_DECLARE", hasResearchedParams ? ResManager.GetStrOrId("IDS_PRINT_SET_DECLARE_CONTENT") : "");

            return startPerPage;
        }

        /// <summary>
        /// 图形数据生成，兼容服务器数据库中已存储的旧图形格式和新数据格式
        /// </summary>
        /// <returns>图片文件全路径</returns>
        private Dictionary<GraphDataType, string>[] GetGraphicInfo(GraphDataType[] allGraphtypes, GraphDataType[] researchgraphtypes, bool needResearchScatter)
        {
            // Declared outside the try so the finally block can dispose both controls on every
            // exit path.
            ScatterGraphCtrl2D scatterCtrl = null;
            HistogramGraphCtrl2D histCtrl = null;

            // Result shape: slot 0 maps scatter types to image file paths and slot 1 maps
            // histogram types to image file paths. The array is returned on every non-critical
            // outcome, possibly with empty or partly filled dictionaries.
            var pictures = new[] { new Dictionary<GraphDataType, string>(), new Dictionary<GraphDataType, string>() };

            try
            {
                if (allGraphtypes == null)
                {
                    return pictures;
                }
                var graphTypeList = allGraphtypes.ToList();

                // With no graph types, no report test, or no stored graph and analysis info, the
                // empty dictionaries are returned and no files are written.
                var analyseTest = sample.GetReportCurrentTest(reportType);
                if (analyseTest == null)
                {
                    return pictures;
                }

                SampleTestIdentifier sampleTestIdent = new SampleTestIdentifier(sample.Identifier, analyseTest.Identifier);
                // Stored graph data is fetched through LoadHistoryGraphManager, keyed by the
                // sample and test identifiers.
                var analyzeGraphDto = LoadHistoryGraphManager.Instance.GetSampleGraph(sampleTestIdent);
                var graph = analyzeGraphDto == null ? null : analyzeGraphDto.Graph;
                var analyseInfo = analyzeGraphDto == null ? null : analyzeGraphDto.AnalyzeInfo;
                if (graph == null || analyseInfo == null)
                {
                    return pictures;
                }

                var path = PrintHelper.PrintTempPath;
                // One timestamp prefix per call. Images from the same call differ only by their
                // graph file names, and calls at different moments do not overwrite each other's
                // files.
                var strTime = BuildDateTimeString(DateTimeHelper.Now);


                // Monochrome print styling: white background with black axes, text and titles, in
                // print mode.
                scatterCtrl = new ScatterGraphCtrl2D
                {
                    IscolorfulPrint = false,
                    CoordBackColor = Color.White,
                    CoordAxisColor = Color.Black,
                    CoordTextColor = Color.Black,
                    CoordTitleColor = Color.Black,
                    Isprint = true
                };


                var paraSeqver = GraphExtension.GetsParaSeqVer(analyseInfo);
                var mCells = GraphExtension.GetsGrayCells(graph);

                scatterCtrl.FilterCells = new List<CellType> { CellType.Notype, CellType.Notype, CellType.WnbGhost, CellType.Notype };

                histCtrl = new HistogramGraphCtrl2D { Size = new Size(150, 105), IscolorfulPrint = false, CoordBackColor = Color.White, CoordAxisColor = Color.Black, CoordTextColor = Color.Black, CoordTitleColor = Color.Black, Isprint = true };



                var alldefinition = SamplePrintGraphDefinition.Instance;
                // Only scatter types that the definition lists and the test reports are drawn, in
                // the definition's order.
                foreach (var scatterType in alldefinition.Scattergrams)
                {
                    if (!graphTypeList.Contains(scatterType))
                    {
                        continue;
                    }

                    // A research scattergram is skipped only when needResearchScatter is false.
                    // The callers here pass true.
                    if (null != researchgraphtypes && researchgraphtypes.Contains(scatterType) && !needResearchScatter)
                    {
                        continue;
                    }

                    var type = alldefinition.GetdataName(scatterType);
                    var tmpfileName = alldefinition.GetgraphfileName(scatterType);
                    // Definitions without a data name or file name are logged and skipped, so no
                    // image or dictionary entry is produced for them.
                    if (type == DataName.None || tmpfileName == string.Empty)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("SamplePrint:GetGraphicInfo: dataName:{0} tmpfileName:{1}", type, tmpfileName);
                        continue;
                    }

                    var scattergram = GraphExtension.GetsScattergram(graph, scatterType);
                    if (scattergram == null)
                        continue;

                    var tmpfile = Path.Combine(path, strTime + tmpfileName);
                    // Scattergrams stored as bitmaps are decoded and recoloured by GetPrintBitmap.
                    // Others are rendered from point data with the BC5000_VET style for that
                    // instrument and the common style otherwise.
                    if (scattergram.IsBmp)
                    {
                        var bitmap = GetPrintBitmap(GraphExtension.GetScatterDataBuf(scattergram), scattergram.DataBuf.Count());
                        bitmap.Save(tmpfile);
                    }
                    else
                    {
                        scatterCtrl.Render(type,
                                    GraphExtension.GetCoordinateInfo(scattergram),
                                    GraphExtension.GetScatterDataBuf(scattergram),
                                    mCells,
                                    paraSeqver,
                                    GraphExtension.GetScatterExtraData(scattergram),
                                    scattergram.InstrumentType == InstrumentType.BC5000_VET ? GraphStyle.BC5000Vet_Style : GraphStyle.CommonStyle);
                        // A failed render save skips the graph: the file is neither registered nor
                        // added to the result.
                        if (!scatterCtrl.Save(tmpfile))
                            continue;
                    }
                    // Each file is registered with AddTmpPicFile before its path is recorded in
                    // the result.
                    AddTmpPicFile(tmpfile);
                    pictures[0].Add(scatterType, tmpfile);
                }

                foreach (var histType in alldefinition.Histograms)
                {
                    if (!graphTypeList.Contains(histType))
                    {
                        continue;
                    }

                    var type = alldefinition.GethistType(histType);
                    var tmpfileName = alldefinition.GetgraphfileName(histType);

                    // A type with no histogram data in the graph is skipped before its definition
                    // is checked.
                    var histogram = GraphExtension.GetsHistogram(graph, histType);
                    if (histogram == null)
                    {
                        continue;
                    }

                    if (type == HistType.None || tmpfileName == string.Empty)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("SamplePrint:GetGraphicInfo:  histType:{0} tmpfileName:{1}", type, tmpfileName);
                        continue;
                    }


                    var tmpfile = Path.Combine(path, strTime + tmpfileName);
                    if (histogram.IsBmp)
                    {
                        var bitmap = GetPrintBitmap(histogram.GetData(), histogram.HistLen);
                        bitmap.Save(tmpfile);
                    }
                    else
                    {
                        var hinfo = histogram == null ? null
                            : new HistogramData(histogram.Total,
                                                    histogram.HistLen,
                                                    histogram.UnitaryHeight,
                                                    histogram.Left,
                                                    histogram.Right,
                                                    histogram.GetData(),
                                                    histogram.MaxXCoord);
                        histCtrl.Render(type, hinfo);
                        // The histogram is saved at 150 by 150, although the control is created at
                        // 150 by 105. A failed save skips the graph, as with scattergrams.
                        if (!histCtrl.SavePrintHistBmp(tmpfile, new Size(150, 150)))
                            continue;
                    }
                    AddTmpPicFile(tmpfile);
                    pictures[1].Add(histType, tmpfile);
                }
                return pictures;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return pictures;
            }
            finally
            {
                // Both controls are disposed whether the method returned early, finished or threw.
                if (scatterCtrl != null)
                {
                    scatterCtrl.Dispose();
                }
                if (histCtrl != null)
                {
                    histCtrl.Dispose();
                }
            }
        }

        /// <summary>
        /// Compares only the RGB channels and ignores alpha, so a transparent white still equals
        /// Color.White.
        /// </summary>
        private static bool CompareColor(Color ca, Color cb)
        {
            return ca.R == cb.R && ca.G == cb.G && ca.B == cb.B;
        }

        /// <summary>
        /// Matches pixels with no red or green and some blue, the colour treated here as ghost
        /// cells, which GetPrintBitmap blanks out.
        /// </summary>
        private static bool IsGhostCell(Color colorIn)
        {
            return colorIn.R == 0 && colorIn.G == 0 && colorIn.B > 0;
        }

        /// <summary>
        /// Decodes a stored image from the first len bytes and returns a 24-bit RGB copy ready for
        /// a white print background.
        /// </summary>
        private static Bitmap GetPrintBitmap(byte[] data, int len)
        {
            var bitmap = new Bitmap(new MemoryStream(data, 0, len));
            var bitmapNew = bitmap.Clone(new Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // The top-left pixel is taken as the background colour. If it is not white, the image
            // is treated as having a dark background and black and white are swapped.
            var backgroundIsWhite = CompareColor(bitmap.GetPixel(0, 0), Color.White);

            for (int i = 0; i < bitmapNew.Width; i++)
            {
                for (int j = 0; j < bitmapNew.Height; j++)
                {

                    // && binds tighter than ||, so ghost-blue pixels turn white on any background.
                    // On a dark background, black turns white and white turns black. Example:
                    // (0,0,255) becomes white, while other colours such as red stay unchanged.
                    if (!backgroundIsWhite && CompareColor(bitmapNew.GetPixel(i, j), Color.Black) || IsGhostCell(bitmapNew.GetPixel(i, j)))
                    {
                        bitmapNew.SetPixel(i, j, Color.White);
                    }
                    else if (!backgroundIsWhite && CompareColor(bitmapNew.GetPixel(i, j), Color.White))
                    {
                        bitmapNew.SetPixel(i, j, Color.Black);
                    }
                }
            }
            return bitmapNew;
        }

        /// <summary>
        /// Prints the alarm caption and up to twelve alarm texts. When explanation info exists, the
        /// alarms are ordered by the report explanation list first. Nothing is written when the
        /// test or its FlagAlarms is missing.
        /// </summary>
        public virtual void LoadFlagAlarms(PrintFun printFun)
        {
            var test = sample.GetReportCurrentTest(reportType);
            if (test != null && test.FlagAlarms != null)
            {
                printFun.SetPrintData("PRINTID_FLAG_WBC_LABLE", ResManager.GetStrOrId("IDS_PRINT_MESSAGE") + ResManager.GetStrOrId("IDS_COLON"));
                var alarms = ParamResultHelper.GetAlertString(test.FlagAlarms);
                // Explanation info is looked up by the instrument type's enum name. When it is
                // null, the alarms keep the order returned by GetAlertString.
                var reportExplainInfo = ClientServiceOP.Instance.ReportExplainManagementService.GetReportExplainInfo(sample.CurrentTest.AnalyseInfo.InstrumentType.ToString());
                if (reportExplainInfo != null)
                {
                    var lstReportExplainInfoNode = new List<ReportExplainInfoNode>(reportExplainInfo.LstReportExplain);

                    //按照诊断提示的顺序进行排序
                    List<string> arlarmsnew = new List<string>();
                    // Each print-enabled explanation node takes at most one matching alarm, in
                    // node order. Alarms no node claims are appended afterwards in their original
                    // order. Removing the alarm is followed straight by break, so the list is not
                    // enumerated again after it changed.
                    foreach (var node in lstReportExplainInfoNode)
                    {
                        foreach (var alarm in alarms)
                        {
                            if (alarm == ResManager.GetStrOrId(node.Alarm) && node.IsPrint)
                            {
                                arlarmsnew.Add(alarm);
                                alarms.Remove(alarm);
                                break;
                            }
                        }
                    }
                    arlarmsnew.AddRange(alarms);
                    alarms = arlarmsnew;

                }

                // Slots PRINTID_FLAG_WBC1 to PRINTID_FLAG_WBC12. Example: three alarms fill slots
                // 1 to 3 and blank slots 4 to 12. Alarms beyond the twelfth are not printed.
                const int maxCount = 12;
                for (int i = 0; i < maxCount; i++)
                {
                    var index = i + 1;
                    var temp = string.Concat("PRINTID_FLAG_WBC", index);
                    // With no alarms, the first slot shows the no-alarm tip at index 0 for zh-CN
                    // and en-US. For other cultures index 0 is blanked and the tip goes to index
                    // 1.
                    if (i == 0 && alarms.Count == 0)
                    {
                        if (ResManager.CurCultureInfo.Name == "zh-CN" ||
                            ResManager.CurCultureInfo.Name == "en-US")
                        {
                            printFun.SetPrintData(0, temp, ResManager.GetStrOrId("IDS_PRINT_NO_ALARM_TIP"));
                        }
                        else
                        {
                            printFun.SetPrintData(0, temp, string.Empty);
                            printFun.SetPrintData(1, temp, ResManager.GetStrOrId("IDS_PRINT_NO_ALARM_TIP"));
                        }
                        continue;
                    }

                    string str = string.Empty;
                    if (i < alarms.Count)
                    {
                        //得到当前提示字符串（去掉问号）
                        char[] cs = alarms[i].ToArray();

                        // A trailing ASCII "?" or full-width "？" is overwritten with '\0' in the
                        // character array, so the string keeps its length.
                        if (alarms[i][alarms[i].Length - 1] == '?' || alarms[i][alarms[i].Length - 1] == '？')
                            cs[alarms[i].Length - 1] = '\0';

                        str = new string(cs);
                    }

                    printFun.SetPrintData(0, temp, i < alarms.Count ? str : string.Empty);
                }
            }
        }

        /// <summary>
        /// Prints the laboratory's three header rows and logo, the fixed advertising text and
        /// manufacturer logo, and two footer background images. Missing laboratory settings print
        /// empty rows and an empty logo name.
        /// </summary>
        public virtual void LoadHospitalInfo(PrintFun printFun)
        {
            var params0 = ClientServiceOP.Instance.ServerConfigService.GetLaboratoryName();

            printFun.SetPrintData(0, "PRINTID_HOSPITAL_ROW", params0 == null ? string.Empty : params0.FirstRowText);
            printFun.SetPrintData(1, "PRINTID_HOSPITAL_ROW", params0 == null ? string.Empty : params0.SecondRowText);
            printFun.SetPrintData(2, "PRINTID_HOSPITAL_ROW", params0 == null ? string.Empty : params0.ThirdRowText);
            printFun.SetPrintData(0, "PRINTID_SOFTWARE_ADVERTISIONG", ResManager.GetStrOrId("IDS_PRINT_MANUFACTURER_ADVERTISING_1"));
            printFun.SetPrintData(0, "PRINTID_GRAPH_HOSPITAL_LOGO", GenerateLogoPath(params0 == null ? string.Empty : params0.LogoFileName));
            printFun.SetPrintData(0, "PRINTID_SOFTWARE_LOGO", GenerateManufacturerGraphPath());

            // The first footer image depends on the instrument: BC60R_VET, BC75R_VET and
            // BC5000_VET have their own files, and every other type uses foot_1.jpg. The second
            // footer is always foot_2.jpg.
            var imageName = "foot_1.jpg";
            switch (sample.CurrentTest.AnalyseInfo.InstrumentType)
            {
                case InstrumentType.BC60R_VET:
                    imageName = "foot_1_60R.jpg";
                    break;
                case InstrumentType.BC75R_VET:
                    imageName = "foot_1_75R.jpg";
                    break;
                case InstrumentType.BC5000_VET:
                    imageName = "foot_1_5000.jpg";
                    break;
            }
            printFun.SetPrintData(0, "PRINTID_GRAPH_BACKGROUND", GenerateBackgroundGraphPath(imageName));
            printFun.SetPrintData(1, "PRINTID_GRAPH_BACKGROUND", GenerateBackgroundGraphPath("foot_2.jpg"));
        }

        /// <summary>
        /// Writes the sample ID as a Code 128 barcode image into the print temp folder and hands
        /// its path to the template. If writing fails, the barcode field gets no value here.
        /// </summary>
        public virtual void LoadSampleIdBarcode(PrintFun printFun)
        {
            string sampleID = sample.SampleInfo.SampleID;
            string strTime = BuildDateTimeString(DateTimeHelper.Now);
            string barcodeImgFile = Path.Combine(PrintHelper.PrintTempPath, strTime + this.barcodeImgSuffixFileName);

            bool bcodeFileIsAvalibal = false;

            try
            {
                var barcode = new ZXing.BarcodeWriter();
                barcode.Format = ZXing.BarcodeFormat.CODE_128;
                {
                    // Barcode height and width come from the server's current barcode print
                    // settings. The margin is fixed at 10, and PureBarcode false lets ZXing draw
                    // the encoded text under the bars.
                    var para = ClientServiceOP.Instance.ServerConfigService.CurBarcodePrintParameter;
                    int height = para.Height;
                    int width = para.Width;
                    barcode.Options = new ZXing.Common.EncodingOptions()
                    {
                        Height = height,
                        Width = width,
                        Margin = 10,
                        PureBarcode = false,
                    };
                }
                var bitmap = barcode.Write(sampleID);
                if (bitmap != null)
                {
                    bitmap.Save(barcodeImgFile, System.Drawing.Imaging.ImageFormat.Bmp);
                    // The bitmap is disposed right after saving. Only the file path is used from
                    // here on.
                    bitmap.Dispose();
                    bcodeFileIsAvalibal = true;
                }
            }
            catch (Exception e)
            {
                if (ExceptionHelper.IsCritialException(e))
                    throw;
            }

            if (bcodeFileIsAvalibal)
            {
                AddTmpPicFile(barcodeImgFile);
                printFun.SetPrintData("PRINTID_SAMPLEINFO_SAMPLEBARCODE", barcodeImgFile);
            }
        }

        /// <summary>
        /// Builds the list of parameters to print, in the order PrintWorker defines for this
        /// instrument, report type and item type. Report parameters come first, then research or
        /// microscopic ones. An empty list is returned on a null test, on a missing order
        /// definition, or on a non-critical exception.
        /// </summary>
        protected static List<ParamModel> GerPrintParamModels(
            TestModel testModel, ReportType reportType, ItemType itemType)
        {
            try
            {
                if (testModel == null)
                {
                    return new List<ParamModel>();
                }
                var paramModels = new List<ParamModel>();
                List<string> reportParams = null;
                List<string> researchedParams = null;

                if (!PrintWorker.Instance.TryGetOrderParams(testModel.AnalyseInfo.InstrumentType, reportType, itemType, out reportParams, out researchedParams))
                {
                    // 有些打印模板中并未定义打印格式， 导致查不到打印项导致此提示
                    GenericLogger<Quavito.Hematology.Logger.TraceLogger>.RecordInfo(
                        "SamplePrint.FillPrintParamModels: TryGetOrderParams faild, reportType is {0}, itemtype is {1}.",
                        reportType, itemType);
                    return paramModels;
                }

                // FillParamModel runs twice on the same list: first the report parameters with the
                // RePort use type, then the research ones with the Micro use type.
                // LoadParamResultPerPage uses that use type to mark research rows.
                FillParamModel(testModel.Parameters, paramModels, reportParams, ParamUseType.RePort, testModel.AnalyseInfo.InstrumentType, itemType, testModel.AnalyseModeText);
                FillParamModel(testModel.Parameters, paramModels, researchedParams, ParamUseType.Micro, testModel.AnalyseInfo.InstrumentType, itemType, testModel.AnalyseModeText);

                return paramModels;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                return new List<ParamModel>();
            }
        }

        private static object syncObj = new object();

        /// <summary>
        /// Static entry point for printing one sample: copies the first history result into the
        /// test when the template has a history column, builds the print jobs, prints each, and
        /// then records the print state when the content type needs it. A null sample or a missing
        /// report test returns without printing.
        /// </summary>
        public static void PrintUsingSampleModelDto(SampleModelDto dto, ReportType reportType, PrintContentType printReportType)
        {
            if (dto == null) return;

            var test = dto.GetReportCurrentTest(reportType);
            if (test == null)
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "SamplePrint.PrintUsingSampleModelDto: currTest is null. sample is {0}, reportType is {1}",
                    dto.Identifier, reportType);
                return;
            }
            // Template parameters are chosen by body-fluid versus blood mode, as in
            // LoadPatientInfo, but from the report test's analysis info.
            var printTempParam = test.AnalyseInfo.BloodMode == Quavito.Hematology.CommonTypes.BloodMode.BodyFluid ? PrintWorker.Instance.BodyPrintTemplateParamInfo(test.AnalyseInfo.InstrumentType) : PrintWorker.Instance.BloodPrintTemplateParamInfo(test.AnalyseInfo.InstrumentType);

            // Only the first entry of HistoryResults is used, and only when the template declares
            // a history column.
            if (printTempParam.HasHistoryResult && dto.HistoryResults != null && dto.HistoryResults.Length > 0)
            {
                WriteHistoryResultIntoTest(test.Parameters, dto.HistoryResults[0].TestParameters);
            }

            var tasks = GetPrintTask(dto, reportType, printReportType);
            if (tasks == null || tasks.Count <= 0)
            {
                return;
            }
            // Jobs are printed one after another in the order GetPrintTask built them.
            tasks.ForEach(p => PrintHelper.Print(p, false));

            if (PrintContentTypeHelper.IsNeedUpadateTestState(printReportType))
            {
                // The print state is stored on the server for every test id of the current test,
                // after all jobs were sent.
                ClientServiceOP.Instance.SampleManagerService.SetTestPrintState(dto.Identifier, test.GetCurrentTestIds());
            }
        }

        /// <summary>
        /// Copies each history result into PrintHistoryResult of the current parameter with the
        /// same name. Parameters without a match keep their previous value. A count mismatch is
        /// only logged, not rejected.
        /// </summary>
        private static bool WriteHistoryResultIntoTest(ParamModel[] curResults, List<ParamModel> historyResults)
        {
            if (curResults.Length != historyResults.Count)
            {
                GenericLogger<TraceLogger>.RecordInfo("History result's param count is not equal, result count:{0}, history count:{1}", curResults.Length, historyResults.Count);
            }

            for (int i = 0; i < curResults.Length; ++i)
            {
                var hisParam = historyResults.FirstOrDefault(h => h.Name == curResults[i].Name);
                if (hisParam != null)
                {
                    curResults[i].PrintHistoryResult = hisParam.Result;
                }
            }
            return true;
        }

        private static string AdjustRefRangeString(string range)
        {
            var separatorPos = range.IndexOf(" - ");
            if (separatorPos < RefLowLimitDefaultPos)
            {
                range = new string(' ', RefLowLimitDefaultPos - separatorPos) + range;
            }
            return range;
        }

        /// <summary>
        /// Builds a file-name prefix: year in four digits, then month, day, hour, minute and second
        /// in two digits each, then milliseconds in three digits, all separated by hyphens and
        /// ending with a hyphen so a file name can follow directly.
        /// </summary>
        protected static string BuildDateTimeString(DateTime time)
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendFormat("{0:D4}-{1:D2}-{2:D2}-{3:D2}-{4:D2}-{5:D2}-{6:D3}", time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second, time.Millisecond);
            sb.Append("-");

            return sb.ToString();
        }

        /// <summary>
        /// Null prints empty. With the default true, the culture's short date is followed by a
        /// fixed 24-hour "HH:mm" time. With false, the culture's short time pattern is used
        /// instead, so the date part always follows the current culture.
        /// </summary>
        private static string FormatShortDateTime(DateTime? dateTime, bool bIgnoreCulture = true)
        {
            return dateTime == null ? string.Empty :
                bIgnoreCulture ? dateTime.Value.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern
                + " HH:mm")
                : dateTime.Value.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern
                + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern);
        }


        /// <summary>
        /// Collects the tube positions of the blood, CRP and SAA analyses, skipping null infos,
        /// empty strings and duplicates. The result is joined with the localized comma, or empty
        /// when there is none.
        /// </summary>
        private static string GetTobePosStr(AnalyseInfo blInfo, CrpAnalyseInfo crpInfo, AnalyseInfo saaInfo)
        {
            List<string> tobePosStrs = new List<string>();

            if (blInfo != null)
            {
                string blTobePos = UIHelper.GetTubePosString(blInfo);
                if (!string.IsNullOrEmpty(blTobePos)) { tobePosStrs.Add(blTobePos); }
            }
            if (crpInfo != null)
            {
                string crpTobePos = UIHelper.GetTubePosString(crpInfo);
                if (!string.IsNullOrEmpty(crpTobePos) && !tobePosStrs.Contains(crpTobePos)) { tobePosStrs.Add(crpTobePos); }
            }
            if (saaInfo != null)
            {
                string saaTobePos = UIHelper.GetTubePosString(saaInfo);
                if (!string.IsNullOrEmpty(saaTobePos) && !tobePosStrs.Contains(saaTobePos)) { tobePosStrs.Add(saaTobePos); }
            }

            if (tobePosStrs.Count <= 0)
            {
                return string.Empty;
            }

            return string.Join(ResManager.GetStrOrId("IDS_COMMA"), tobePosStrs.ToArray());
        }

        /// <summary>
        /// Fills the whole template. It returns false without writing anything when the sample, its
        /// SampleInfo or its report test is missing. Labels load before patient info because
        /// LoadPatientInfo may replace the IDS_TESTER caption that LoadReportLable sets, and the
        /// result steps rely on those labels already being in place.
        /// </summary>
        protected override bool LoadData(PrintFun printFun)
        {
            if (sample == null || sample.SampleInfo == null || sample.GetReportCurrentTest(reportType) == null)
            {
                return false;
            }

            LoadReportLable(printFun);
            LoadPatientInfo(printFun);
            LoadFlagAlarms(printFun);
            bool isNewGraphicVersion = false;
            if (isNewGraphicVersion)
            {
                LoadParamReasultAndGraphic(printFun);
            }
            else
            {
                LoadParamReasultAndGraphic_OnePage(printFun);
            }


            // The barcode and laboratory header are written after the results. Both write to their
            // own print ids, so they do not depend on the earlier steps.
            LoadSampleIdBarcode(printFun);
            LoadHospitalInfo(printFun);
            return true;
        }

        /// <summary>
        /// Finds how many parameter rows fit on a page: first the id-addressed table, then the
        /// ParamTable type, then the count of item-code objects, and finally item-name objects. It
        /// returns 0 or less when the template has none of them.
        /// </summary>
        private int GetParamMaxCountPerPage(PrintFun printFun)
        {
            var maxParasNumPerPage = printFun.GetTablePageItemMaxCount("PRINTID_TABLE_BLOOD_COMMON_PARAM", 0);
            if (maxParasNumPerPage <= 0)
            {
                maxParasNumPerPage = printFun.GetTablePageItemMaxCount(typeof(ParamTable));
            }
            if (maxParasNumPerPage <= 0)
            {
                maxParasNumPerPage = printFun.GetSpecialObjectCountInTpl("PRINTID_REPORT_ITEM_ITEMCODE");
                if (maxParasNumPerPage <= 0)
                {
                    maxParasNumPerPage = printFun.GetSpecialObjectCountInTpl("PRINTID_REPORT_ITEM_ITEMNAME");
                }
            }

            return maxParasNumPerPage;
        }

        /// <summary>
        /// Paged variant: splits parameters by the rows per page and images by the image slots per
        /// page, then fills page after page until both run out, and finally loads the microscopic
        /// results. A page limit of 0 or less means that kind of content is not laid out at all.
        /// </summary>
        public virtual void LoadParamReasultAndGraphic(PrintFun printFun)
        {
            var maxGraphsNumPerPage = printFun.GetSpecialObjectCountInTpl("PRINTID_COMMON_IMAGE");
            var maxParasNumPerPage = GetParamMaxCountPerPage(printFun);

            List<ParamModel> printParams = new List<ParamModel>();

            var test = sample.GetReportCurrentTest(reportType);
            InstrumentType instrument = InstrumentType.None;
            if (test != null && test.Parameters != null)
            {
                printParams = GerPrintParamModels(test, reportType, sample.SampleInfo.ItemType);
                if (test.AnalyseInfo != null)
                {
                    instrument = test.AnalyseInfo.InstrumentType;
                }
            }

            GraphDataType[] allGraphTypes = null;
            GraphDataType[] researchGraphTypes = null;
            if (test != null && test.GraphDataTypes != null)
            {
                allGraphTypes = test.GraphDataTypes;
                researchGraphTypes = test.ResearchGraphDataTypes;
            }

            // Graph images are generated eagerly, and the scatter and histogram paths are then
            // flattened into one list, scatters first.
            var pictures = GetGraphicInfo(allGraphTypes, researchGraphTypes, true);

            // 从图形的字典中取出字典，获取到图片path，然后取出所有图片Path
            var printImages = pictures.SelectMany(t => t.Select(v => v.Value)).ToList();

            var sampleState = sample.SampleState;
            // Partial-audit marks are only printed when the display config supports them and the
            // sample has left the Initial, UnCompleted and None states.
            var isPrintPartialAudit = DisplayConfigHelper.Instance.IsSupportPartialAudit
                && sampleState != SampleState.Initial
                && sampleState != SampleState.UnCompleted
                && sampleState != SampleState.UnCompleted
                && sampleState != SampleState.UnCompleted
                && sampleState != SampleState.None
                && sampleState != SampleState.UnCompleted;

            // Example: 45 parameters with 20 rows per page give chunks of 20, 20 and 5.
            var paramPerPage = maxParasNumPerPage > 0 ? CollectionAdditory.Split(printParams, maxParasNumPerPage) :
                (new List<IList<ParamModel>>());
            var graphPerPage = maxGraphsNumPerPage > 0 ? CollectionAdditory.Split(printImages, maxGraphsNumPerPage) :
                (new List<IList<string>>());

            // The page count follows whichever list needs more pages. A page beyond one list's end
            // simply gets none of that content.
            var maxPage = Math.Max(paramPerPage.Count, graphPerPage.Count);
            var countPerPage = 1;
            for (int page = 0; page < maxPage; page++)
            {
                if (page < paramPerPage.Count)
                {
                    // The returned number feeds the next page, so in the 45-parameter example the
                    // pages are numbered 1 to 20, 21 to 40 and 41 to 45.
                    countPerPage = LoadParamResultPerPage(printFun, instrument, paramPerPage[page], countPerPage, isPrintPartialAudit, maxParasNumPerPage);
                }

                if (page < graphPerPage.Count)
                {
                    LoadGraphicInfo(printFun, graphPerPage[page]);
                }
            }

            LoadMicroParamReasult_OnePage(printFun);
        }

        /// <summary>
        /// Single-page layout: report parameters, microscopic results, graphs, scatter colour
        /// legends and the report explanation, each step returning early if the template has no
        /// room for its content.
        /// </summary>
        protected virtual void LoadParamReasultAndGraphic_OnePage(PrintFun printFun)
        {
            LoadReportParamReasult_OnePage(printFun);
            LoadMicroParamReasult_OnePage(printFun);
            LoadScatterAndHistogramGraph_OnePage(printFun);
            LoadScatterColorLump(printFun);
            LoadReportExplain_OnePage(printFun);
        }

        /// <summary>
        /// Prints only the first chunk of parameters that fits one page. Parameters beyond the
        /// per-page maximum are not printed by this step, and it returns early when the template
        /// has no parameter rows.
        /// </summary>
        protected virtual void LoadReportParamReasult_OnePage(PrintFun printFun)
        {
            var maxParasNumPerPage = GetParamMaxCountPerPage(printFun);
            if (maxParasNumPerPage <= 0)
            {
                return;
            }

            List<ParamModel> printParams = new List<ParamModel>();
            var test = sample.GetReportCurrentTest(reportType);
            InstrumentType instrument = InstrumentType.None;
            if (test != null && test.Parameters != null)
            {
                printParams = GerPrintParamModels(test, reportType, sample.SampleInfo.ItemType);
                if (test.AnalyseInfo != null)
                {
                    instrument = test.AnalyseInfo.InstrumentType;
                }
            }

            SampleState sampleState = sample.SampleState;
            bool isPrintPartialAudit = DisplayConfigHelper.Instance.IsSupportPartialAudit
                && sampleState != SampleState.Initial
                && sampleState != SampleState.UnCompleted
                && sampleState != SampleState.UnCompleted
                && sampleState != SampleState.UnCompleted
                && sampleState != SampleState.None
                && sampleState != SampleState.UnCompleted;

            var paramPerPage = maxParasNumPerPage > 0 ? CollectionAdditory.Split(printParams, maxParasNumPerPage) :
                (new List<IList<ParamModel>>());

            // Fixed at one page, so numbering always starts at 1 and only the first chunk is used.
            const int maxPage = 1;
            var startPerPage = 1;

            for (int page = 0; page < maxPage; page++)
            {
                if (page < paramPerPage.Count)
                {
                    startPerPage = LoadParamResultPerPage(printFun, instrument, paramPerPage[page], startPerPage, isPrintPartialAudit, maxParasNumPerPage);
                }

            }
        }

        /// <summary>
        /// Fills the microscopic result table from sample.MicroCheckResult with sequence,
        /// abbreviation, localized name, result and a "%" unit. It then sets the verifier label and
        /// value at index 1. It returns early when the template has no such table or the sample has
        /// no microscopic results.
        /// </summary>
        protected virtual void LoadMicroParamReasult_OnePage(PrintFun printFun)
        {
            var maxParasNumPerPage = printFun.GetTablePageItemMaxCount("PRINTID_TABLE_BLOOD_MICROSCOPIC_PARAM", 0);
            if (maxParasNumPerPage <= 0)
            {
                return;
            }

            var microCheckItemNumber = GetMicroCheckResultNumber();
            if (microCheckItemNumber <= 0)
            {
                return;
            }

            var space = "    ";
            printFun.SetPrintData("IDS_MICROSCOPIC_HEADER", ResManager.GetStrOrId("IDS_RULE_TEMPLATE_MICRO_RESULT") + space +
                               ResManager.GetStrOrId("IDS_PRINT_MICROSCOPIC_SLOGAN"));

            int rowIndex = 1;
            List<TableRowData> tableList = new List<TableRowData>();
            foreach (var an in sample.MicroCheckResult)
            {
                TableRowData printData = new TableRowData();
                var cellPosi = (rowIndex++).ToString(CultureInfo.InvariantCulture);
                printData.AddCellData(new TableCellData("ParamSeq", cellPosi));

                // The abbreviation and the name resource id are looked up by result name. Unknown
                // names fall back to the raw name, so a missing mapping still prints something.
                var item = DictionaryServiceOP.MicroAbbreviations.ContainsKey(an.Name) ? DictionaryServiceOP.MicroAbbreviations[an.Name] : an.Name;
                var itemCode = new TableCellData("ParamItem", item);
                printData.AddCellData(itemCode);

                var itemName = ResManager.GetStrOrId(DictionaryServiceOP.MicroCheckIdsMap.ContainsKey(an.Name) ? DictionaryServiceOP.MicroCheckIdsMap[an.Name] : an.Name);
                printData.AddCellData(new TableCellData("ParamItemName", itemName));

                if (an.Result != null)
                {
                    var result = an.Result;

                    // Double results print with one decimal in the current culture. Other types
                    // print through ToString, and a null result adds no result cell.
                    var tmpValueStr = result is double ? ((double)result).ToString("F1", CultureInfo.CurrentCulture) : result.ToString();

                    var resultData = new TableCellData("ParamResult", tmpValueStr);
                    printData.AddCellData(resultData);
                }

                printData.AddCellData(new TableCellData("ParamUnit", "%"));
                tableList.Add(printData);
            }

            TableRowData emptyData = new TableRowData();
            string emptyText = null;
            // One row is reserved for the hint line. Example: 10 rows per page and 5 results give
            // a blank first row and 6 rows in all. 12 results are cut to 10, while 9 or 10 results
            // print unchanged.
            if (tableList.Count < maxParasNumPerPage - 1) //去掉一行提示行
            {
                emptyData.AddCellData(new TableCellData("ParamHint", emptyText));
                emptyData.AddCellData(new TableCellData("ParamItem", emptyText));
                emptyData.AddCellData(new TableCellData("ParamItemName", emptyText));
                emptyData.AddCellData(new TableCellData("ParamRange", emptyText));
                emptyData.AddCellData(new TableCellData("ParamReseachMark", emptyText));
                emptyData.AddCellData(new TableCellData("ParamResult", emptyText));
                emptyData.AddCellData(new TableCellData("ParamSeq", emptyText));
                emptyData.AddCellData(new TableCellData("ParamUnit", emptyText));

                tableList.Insert(0, emptyData);
            }
            else if (tableList.Count > maxParasNumPerPage)
            {
                tableList.RemoveRange(maxParasNumPerPage, tableList.Count - maxParasNumPerPage);
            }

            foreach (var tableRow in tableList)
            {
                printFun.AddTableRowData("PRINTID_TABLE_BLOOD_MICROSCOPIC_PARAM", 0, tableRow);
            }
            var splitStr = ResManager.GetStrOrId("IDS_COLON");
            printFun.SetPrintData(1, "IDS_TESTER", ResManager.GetStrOrId("IDS_MICROCHECK_VERIFIER") + splitStr);

            string strTester = string.Empty;
            var crt = sample.GetReportCurrentTest(reportType);
            if (crt != null)
            {
                strTester = crt.MicroCheckVerifyInfo == null ? string.Empty : crt.MicroCheckVerifyInfo.MicroCheckVerifier;
            }
            // As with the blood tester, when the template takes no value under index 1 of
            // PRINTID_SAMPLEINFO_TESTER, the verifier name is appended after four spaces to the
            // index-1 label.
            if (!printFun.SetPrintData(1, "PRINTID_SAMPLEINFO_TESTER", strTester))
            {
                printFun.ResetPrintData(1, "IDS_TESTER", ResManager.GetStrOrId("IDS_MICROCHECK_VERIFIER") + splitStr + space + strTester);
            }
        }

        /// <summary>
        /// Prints graph titles and axis captions, then places each scatter and histogram image in
        /// its type-specific slot. Images with no slot fall back to the shared scatter or histogram
        /// slots, and those still unplaced go to the common image slots.
        /// </summary>
        protected virtual void LoadScatterAndHistogramGraph_OnePage(PrintFun printFun)
        {
            // The template is searched by regular expression on its print ids. Without any scatter
            // or histogram id the whole step is skipped, including image generation.
            if (!printFun.IsMatchPrintId("^PRINTID_GRAPH_SCATTER_") &&
                !printFun.IsMatchPrintId("^PRINTID_GRAPH_HISTOGRAM_"))
            {
                return;
            }

            //标题部分
            printFun.SetPrintData("PRINTID_GRAPH_SCATTER_TITLE_Ret", ResManager.GetStrOrId("IDS_SCATTER_RET"));
            printFun.SetPrintData("PRINTID_GRAPH_SCATTER_TITLE_RetExt", ResManager.GetStrOrId("IDS_SCATTER_RET_EX"));
            printFun.SetPrintData("PRINTID_GRAPH_SCATTER_TITLE_Plt", ResManager.GetStrOrId("IDS_SCATTER_PLT"));
            printFun.SetPrintData("PRINTID_GRAPH_SCATTER_TITLE_Wbc", ResManager.GetStrOrId("IDS_SCATTER_WBC"));
            printFun.SetPrintData("PRINTID_GRAPH_SCATTER_TITLE_Wnb", ResManager.GetStrOrId("IDS_SCATTER_WNB"));

            printFun.SetPrintData("PRINTID_GRAPH_HISTOGRAM_TITLE_Wbc", ResManager.GetStrOrId("IDS_HISTOGRAM_WBC"));
            printFun.SetPrintData("PRINTID_GRAPH_HISTOGRAM_TITLE_Rbc", ResManager.GetStrOrId("IDS_HISTOGRAM_RBC"));
            printFun.SetPrintData("PRINTID_GRAPH_HISTOGRAM_TITLE_Plt", ResManager.GetStrOrId("IDS_HISTOGRAM_PLT"));

            //两个坐标轴单位
            printFun.SetPrintData(0, "PRINTID_GRAPH_AXIS_SIZE", ResManager.GetStrOrId("IDS_SCAN_SIZE"));
            printFun.SetPrintData(1, "PRINTID_GRAPH_AXIS_SIZE", ResManager.GetStrOrId("IDS_SCAN_SIZE"));
            printFun.SetPrintData(2, "PRINTID_GRAPH_AXIS_SIZE", ResManager.GetStrOrId("IDS_SCAN_SIZE"));
            printFun.SetPrintData(3, "PRINTID_GRAPH_AXIS_SIZE", ResManager.GetStrOrId("IDS_SCAN_SIZE"));
            printFun.SetPrintData("PRINTID_GRAPH_AXIS_SS", ResManager.GetStrOrId("IDS_AXIS_SS"));
            printFun.SetPrintData(0, "PRINTID_GRAPH_AXIS_FL", ResManager.GetStrOrId("IDS_AXIS_FL"));
            printFun.SetPrintData(1, "PRINTID_GRAPH_AXIS_FL", ResManager.GetStrOrId("IDS_AXIS_FL"));
            printFun.SetPrintData(2, "PRINTID_GRAPH_AXIS_FL", ResManager.GetStrOrId("IDS_AXIS_FL"));
            printFun.SetPrintData(3, "PRINTID_GRAPH_AXIS_FL", ResManager.GetStrOrId("IDS_AXIS_FL"));
            printFun.SetPrintData(4, "PRINTID_GRAPH_AXIS_FL", ResManager.GetStrOrId("IDS_AXIS_FL"));
            // Indexes 10 to 12 receive fixed axis texts instead of localized ones.
            printFun.SetPrintData(10, "PRINTID_GRAPH_AXIS_SIZE", "LAS");
            printFun.SetPrintData(11, "PRINTID_GRAPH_AXIS_SIZE", "LAS");
            printFun.SetPrintData(12, "PRINTID_GRAPH_AXIS_SIZE", "MAS");

            var test = sample.GetReportCurrentTest(reportType);
            GraphDataType[] allGraphTypes = null;
            GraphDataType[] researchGraphTypes = null;
            if (test != null && test.GraphDataTypes != null)
            {
                allGraphTypes = test.GraphDataTypes;
                researchGraphTypes = test.ResearchGraphDataTypes;
            }

            var pictures = GetGraphicInfo(allGraphTypes, researchGraphTypes, true);
            List<string> specialReportPics = new List<string>();
            int index = 0; //子分类
            if (pictures != null && pictures.Count() > index)
            {
                foreach (var pic in pictures[index]) //在字典中进行遍历
                {
                    // A slot name is built from the graph type's enum name, for example
                    // PRINTID_GRAPH_SCATTER_ plus that name. A false return means no such slot,
                    // and the image is kept for the fallbacks.
                    string tempPrintID = string.Format("PRINTID_GRAPH_SCATTER_{0}", pic.Key.ToString());
                    if (!printFun.SetPrintData(0, tempPrintID, pic.Value))
                    {
                        specialReportPics.Add(pic.Value);
                    }
                }
            }

            {
                List<string> normalReportPics = new List<string>();
                index = 1;
                if (pictures != null && pictures.Count() > index) //子分类从1开始
                {
                    foreach (var pic in pictures[index])
                    {
                        string tempPrintID = string.Format("PRINTID_GRAPH_HISTOGRAM_{0}", pic.Key.ToString());
                        if (!printFun.SetPrintData(0, tempPrintID, pic.Value))
                        {
                            normalReportPics.Add(pic.Value);
                        }
                    }
                }


                {
                    //没有匹配的图片作为一个共用项目去填充图片
                    List<string> commonFilledPics = new List<string>();
                    int count2 = 0;
                    foreach (var pic in specialReportPics)
                    {
                        // Fallback images fill the shared slots by increasing index starting at 0.
                        // An image whose index has no slot moves on to the common image list.
                        if (!printFun.SetPrintData(count2++, "PRINTID_GRAPH_SCATTER_COMMON", pic))
                        {
                            commonFilledPics.Add(pic);
                        }
                    }
                    count2 = 0;
                    foreach (var pic in normalReportPics)
                    {
                        if (!printFun.SetPrintData(count2++, "PRINTID_GRAPH_HISTOGRAM_COMMON", pic))
                        {
                            commonFilledPics.Add(pic);
                        }
                    }


                    {
                        // At most as many leftover images as the template has PRINTID_COMMON_IMAGE
                        // objects are placed, scatters first. The rest are not printed.
                        int maxGraphsNumPerPage = printFun.GetSpecialObjectCountInTpl("PRINTID_COMMON_IMAGE");
                        for (int i = 0; i < maxGraphsNumPerPage && i < commonFilledPics.Count; i++)
                        {
                            printFun.SetPrintData("PRINTID_COMMON_IMAGE", commonFilledPics[i]);

                        }
                    }

                }
            }

        }

        /// <summary>
        /// Writes the legend texts of the scatter colour groups, each group numbered from index 1.
        /// For BC75R_VET the fifth Diff legend, which holds the BASO text, is hidden through its
        /// IsPrint property.
        /// </summary>
        protected virtual void LoadScatterColorLump(PrintFun printFun)
        {
            int indexPrompt = 1;
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_Diff", ResManager.GetStrOrId("IDS_PARAM_FULLNAME_LYM"));
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_Diff", ResManager.GetStrOrId("IDS_PARAM_FULLNAME_MONO"));
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_Diff", ResManager.GetStrOrId("IDS_PARAM_FULLNAME_NEUPHILIA"));
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_Diff", ResManager.GetStrOrId("IDS_PARAM_FULLNAME_EOS"));
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_Diff", ResManager.GetStrOrId("IDS_PARAM_FULLNAME_BASO"));

            var test = sample.GetReportCurrentTest(reportType);
            InstrumentType instrument = InstrumentType.None;
            if (test != null && test.AnalyseInfo != null)
            {
                instrument = test.AnalyseInfo.InstrumentType;
            }

            if (instrument == InstrumentType.BC75R_VET)
            {
                printFun.SetPrintPropertyValue(5, "PRINTID_GRAPH_SCATTER_Diff", "IsPrint", false);
            }

            indexPrompt = 1;
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_Wnb", ResManager.GetStrOrId("IDS_PARAM_FULLNAME_LYM"));
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_Wnb", ResManager.GetStrOrId("IDS_PARAM_FULLNAME_BASO"));
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_Wnb", ResManager.GetStrOrId("IDS_PARAM_FULLNAME_LEUKOCYTES"));
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_Wnb", ResManager.GetStrOrId("IDS_SET_RBC_MORPHOLOGY_NRBC"));

            indexPrompt = 1;
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_RetExt", ResManager.GetStrOrId("IDS_PRINT_CELL_RBC"));
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_RetExt", ResManager.GetStrOrId("IDS_PRINT_CELL_LFR"));
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_RetExt", ResManager.GetStrOrId("IDS_PRINT_CELL_MFR"));
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_RetExt", ResManager.GetStrOrId("IDS_PRINT_CELL_HFR"));
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_RetExt", ResManager.GetStrOrId("IDS_PRINT_CELL_MPF"));
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_RetExt", ResManager.GetStrOrId("IDS_PRINT_CELL_IPF"));

            indexPrompt = 1;
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_PltO", ResManager.GetStrOrId("IDS_PRINT_CELL_RBC"));
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_PltO", ResManager.GetStrOrId("IDS_PRINT_CELL_MPF"));
            printFun.SetPrintData(indexPrompt++, "PRINTID_GRAPH_SCATTER_PltO", ResManager.GetStrOrId("IDS_PRINT_CELL_IPF"));
        }

        /// <summary>
        /// Builds the report explanation table: one row per alarm that matches a print-enabled
        /// explanation node, holding the alarm's print text and its clinical significance. Rows
        /// follow the node order and are cut to the table's row limit. It returns early when the
        /// template has no such table or no explanation info exists.
        /// </summary>
        protected virtual void LoadReportExplain_OnePage(PrintFun printFun)
        {
            var maxCount = printFun.GetTablePageItemMaxCount("PRINTID_TABLE_REPORT_EXPLAIN", 0);
            if (maxCount <= 0)
            {
                return;
            }

            printFun.SetPrintData("IDS_PRINT_REPORT_EXPLAIN_DECLARE", ResManager.GetStrOrId("IDS_PRINT_REPORT_UNSCRAMBLE_REMARK"));

            var reportExplainInfo = ClientServiceOP.Instance.ReportExplainManagementService.GetReportExplainInfo(sample.CurrentTest.AnalyseInfo.InstrumentType.ToString());
            if (reportExplainInfo == null)
            {
                return;
            }

            var lstReportExplainInfoNode = new List<ReportExplainInfoNode>(reportExplainInfo.LstReportExplain);

            TableRowData printData = new TableRowData();
            printData.AddCellData(new TableCellData("DiagnosticHint", ResManager.GetStrOrId("IDS_REPORT_EXPLAIN")));
            printFun.SetTableHeaderData("PRINTID_TABLE_REPORT_EXPLAIN", 0, printData);
            List<TableRowData> ldata = new List<TableRowData>();
            var mTest = sample.GetReportCurrentTest(reportType);
            var alarms = ParamResultHelper.GetAlertString(mTest.FlagAlarms);

            bool bneedadduncleanline = false;
            {
                foreach (var tmnode in lstReportExplainInfoNode)
                {
                    if (tmnode.Alarm == string.Empty && ldata.Count > 0)
                    {
                        bneedadduncleanline = true;
                    }
                    // Within a node the alarm loop has no break, so an alarm string that occurs
                    // twice yields two rows for that node.
                    foreach (var alarm in alarms)
                    {
                        if (alarm == ResManager.GetStrOrId(tmnode.Alarm) && tmnode.IsPrint)
                        {
                            if (bneedadduncleanline) { bneedadduncleanline = false; }
                            printData = new TableRowData();
                            printData.AddCellData(new TableCellData("DiagnosticHint", ResManager.GetStrOrId(tmnode.AlarmPrint)));

                            var printReportExplain = tmnode.ReportExplainOther;
                            // The clinical text depends on the animal type index: 720 selects the
                            // dog text, 721 the cat text, and any other value or a missing patient
                            // (-1) keeps the general text.
                            switch (sample.PatientInfo == null ? -1 : sample.PatientInfo.AnimalTypeIndex)
                            {
                                case 720:
                                    printReportExplain = tmnode.ReportExplainDog;
                                    break; //犬
                                case 721:
                                    printReportExplain = tmnode.ReportExplainCat;
                                    break; //猫
                                default:
                                    break; //其他
                            }

                            printData.AddCellData(new TableCellData("ClinicalSignificance", ResManager.GetStrOrId(printReportExplain)));
                            ldata.Add(printData);
                        }
                    }
                }
            }

            // Rows beyond maxCount are dropped, keeping the first ones in node order.
            if (ldata.Count > maxCount)
            {
                ldata.RemoveRange(maxCount, ldata.Count - maxCount);
            }

            foreach (var rowData in ldata)
            {
                printFun.AddTableRowData("PRINTID_TABLE_REPORT_EXPLAIN", 0, rowData);
            }

        }

        /// <summary>
        /// Hands each image path of one page to the common image print id, in list order. A null or
        /// empty list writes nothing.
        /// </summary>
        private static void LoadGraphicInfo(PrintFun printFun, IList<string> printImages)
        {
            if (printImages == null || printImages.Count <= 0)
            {
                return;
            }

            foreach (var img in printImages)
            {
                printFun.SetPrintData("PRINTID_COMMON_IMAGE", img);
            }
        }

        /// <summary>
        /// Builds the report jobs for a sample. Blood routine gives a blood report and, when custom
        /// results exist and the content type allows them, a custom parameter report. Body fluid
        /// gives a body fluid report when the content type allows it. HbA1c always gives an A1c
        /// report. Other cases log and return an empty list; null is returned only for a null
        /// sample.
        /// </summary>
        private static List<SamplePrint> GetPrintTask(SampleModelDto sample, ReportType reporttype, PrintContentType printReportType)
        {
            if (sample == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("SamplePrint.GetPrintTask: sample is null");
                return null;
            }

            var prints = new List<SamplePrint>();

            if (reporttype == ReportType.BloodRoutine)
            {
                if (sample.SampleInfo.ItemType == ItemType.Blood)
                {
                    if (PrintContentTypeHelper.IsSupportBloodPrint(printReportType))
                    {
                        prints.Add(new BloodSamplePrint(sample, reporttype));
                    }
                    if (PrintContentTypeHelper.IsSupportCustomParamPrint(printReportType) &&
                        sample.CustomParamResult != null && sample.CustomParamResult.Length > 0)
                    {
                        prints.Add(new CustomParamReportPrint(sample));
                    }
                }
                else if (sample.SampleInfo.ItemType == ItemType.BodyFluid
                         && PrintContentTypeHelper.IsSupportBodyPrint(printReportType))
                {
                    prints.Add(new BodySamplePrint(sample, reporttype));
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("SamplePrint.GetPrintTask: failed, itemtype unkown.");
                }
            }
            else if (reporttype == ReportType.HbA1c)
            {
                prints.Add(new A1cReportPrint(sample, reporttype));
            }

            else
            {
                GenericLogger<TraceLogger>.RecordInfo("SamplePrint.GetPrintTask: failed, sample is {0}， reportType is {1}.", sample.Identifier, reporttype);
            }
            return prints;
        }

        /// <summary>
        /// Work mode text comes from the first analysis that ran, checked in the order blood, CRP,
        /// SAA. It is empty for a null test or when none ran.
        /// </summary>
        private string GetWorkMode(TestModel testModel)
        {
            if (testModel == null)
            {
                return string.Empty;
            }

            var blInfo = testModel.AnalyseInfo;
            var crpInfo = testModel.CrpAnalyseInfo;
            var saaInfo = testModel.SaaAnalyseInfo;

            if (blInfo != null && blInfo.AnalyseTime != null)
            {
                return UIHelper.GetSampleModeString(blInfo.SampleMode);
            }

            if (crpInfo != null && crpInfo.AnalyseTime != null)
            {
                return UIHelper.GetSampleModeString(crpInfo.SampleMode);
            }

            if (saaInfo != null && saaInfo.AnalyseTime != null)
            {
                return UIHelper.GetSampleModeString(saaInfo.SampleMode);
            }

            return string.Empty;
        }

        /// <summary>
        /// Same priority as GetWorkMode, but returns the blood mode text of the first analysis that
        /// ran.
        /// </summary>
        private string GetBloodMode(TestModel testModel)
        {
            if (testModel == null)
            {
                return string.Empty;
            }

            var blInfo = testModel.AnalyseInfo;
            var crpInfo = testModel.CrpAnalyseInfo;
            var saaInfo = testModel.SaaAnalyseInfo;

            if (blInfo != null && blInfo.AnalyseTime != null)
            {
                return UIHelper.GetBloodModeString((BloodMode)blInfo.BloodMode);
            }

            if (crpInfo != null && crpInfo.AnalyseTime != null)
            {
                return UIHelper.GetBloodModeString((BloodMode)crpInfo.BloodMode);
            }

            if (saaInfo != null && saaInfo.AnalyseTime != null)
            {
                return UIHelper.GetBloodModeString((BloodMode)saaInfo.BloodMode);
            }

            return string.Empty;
        }

        /// <summary>
        /// Collects the sample's features (instrument category and type, microscopy, graph counts,
        /// item and report type, parameter categories, printable alarms, analyse mode) and lets
        /// SamplePrintTemplateNameCreator turn them into candidate template file names.
        /// </summary>
        protected override string[] GenerateTemplateNames()
        {
            int scNumber, hgNumber;
            GetGraphNumber(out scNumber, out hgNumber);

            var templateCreator = new SamplePrintTemplateNameCreator();
            templateCreator.PrintPath = GenerateTemplatePath(string.Empty);
            templateCreator.InstrumentCategory = InstrumentCategory;
            templateCreator.HasMicro = hasMicroCheck();
            templateCreator.ScatterNumber = scNumber;
            templateCreator.HistogramNumber = hgNumber;
            templateCreator.ItemType = sample.SampleInfo.ItemType;
            templateCreator.ReportType = reportType;
            templateCreator.ParamContain = GetParamCategoryContain(sample.CurrentTest.Parameters, sample.SampleInfo.ItemType, sample.CurrentTest.AnalyseInfo.InstrumentType);
            var test = sample.GetReportCurrentTest(reportType);
            if (test != null && test.AnalyseInfo != null)
            {
                templateCreator.HasAlarm = false;
                // HasAlarm becomes true as soon as one alarm matches a print-enabled explanation
                // node, the same match rule LoadReportExplain_OnePage uses to add rows.
                if (test.FlagAlarms.Length > 0)
                {
                    var reportExplainInfo = ClientServiceOP.Instance.ReportExplainManagementService.GetReportExplainInfo(sample.CurrentTest.AnalyseInfo.InstrumentType.ToString());

                    if (reportExplainInfo != null)
                    {
                        var lstReportExplainInfoNode = new List<ReportExplainInfoNode>(reportExplainInfo.LstReportExplain);
                        var alarms = ParamResultHelper.GetAlertString(test.FlagAlarms);
                        foreach (var alarm in alarms)
                        {
                            var node = lstReportExplainInfoNode.Find(p => (ResManager.GetStrOrId(p.Alarm) == alarm && p.IsPrint));
                            if (node != null)
                            {
                                templateCreator.HasAlarm = true;
                                break;
                            }
                        }
                    }
                }
                templateCreator.InstrumentType = test.AnalyseInfo.InstrumentType;
                templateCreator.AnalyzeMode = test.AnalyseInfo.AnalyseMode;
            }

            return templateCreator.GetTemplateNames();
        }

        /// <summary>
        /// Counts the scatter and histogram types that the definition lists, the test reports and
        /// that have a data name or histogram type, returning the sum and each count through the
        /// out parameters. Scattergram and histogram data and file names are not loaded here, so
        /// the count can exceed the images GetGraphicInfo actually produces. Exceptions are logged
        /// and the counts reached so far are returned.
        /// </summary>
        protected int GetGraphNumber(out int scatterNumber, out int histogramNumber)
        {
            scatterNumber = 0;
            histogramNumber = 0;

            var test = sample.GetReportCurrentTest(reportType);

            if (test == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("^^^^^^^^^^^^^^^SamplePrint^^^^^^^^^^^^^^:GetGraphNumber: null test");
                return scatterNumber + histogramNumber;
            }
            GraphDataType[] allGraphTypes = null;
            GraphDataType[] researchGraphTypes = null;
            if (test != null && test.GraphDataTypes != null)
            {
                allGraphTypes = test.GraphDataTypes;
                researchGraphTypes = test.ResearchGraphDataTypes;
            }

            // Set to true to mirror the callers of GetGraphicInfo, so research scattergrams are
            // counted too.
            var needResearchScatter = true;
            try
            {
                if (allGraphTypes == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo("^^^^^^^^^^^^^^^SamplePrint^^^^^^^^^^^^^^:GetGraphNumber: null GraphDataTypes");
                    return scatterNumber + histogramNumber;
                }
                var allGraphTypeList = allGraphTypes.ToList();

                SampleTestIdentifier sampleTestIdent = new SampleTestIdentifier(sample.Identifier, test.Identifier);
                var analyzeGraphDto = LoadHistoryGraphManager.Instance.GetSampleGraph(sampleTestIdent);
                var graphicInfo = analyzeGraphDto == null ? null : analyzeGraphDto.Graph;   
                var analyseInfo = analyzeGraphDto == null ? null : analyzeGraphDto.AnalyzeInfo;
                if (graphicInfo == null || analyseInfo == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo("^^^^^^^^^^^^^^^SamplePrint^^^^^^^^^^^^^^:GetGraphNumber: null graphicInfo or analyseInfo");
                    return scatterNumber + histogramNumber;
                }

                var alldefinition = SamplePrintGraphDefinition.Instance;
                foreach (var scatterType in alldefinition.Scattergrams)
                {
                    if (!allGraphTypeList.Contains(scatterType))
                    {
                        continue;
                    }

                    if (null != researchGraphTypes && researchGraphTypes.Contains(scatterType) && !needResearchScatter)
                    {
                        continue;
                    }

                    var type = alldefinition.GetdataName(scatterType);
                    if (type == DataName.None)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("SamplePrint:GetGraphicInfo: dataName:{0}", type);
                        continue;
                    }

                    ++scatterNumber;
                }

                foreach (var histType in alldefinition.Histograms)
                {
                    if (!allGraphTypeList.Contains(histType))
                    {
                        continue;
                    }

                    var type = alldefinition.GethistType(histType);

                    if (type == HistType.None)
                    {
                        GenericLogger<TraceLogger>.RecordInfo("SamplePrint:GetGraphicInfo:  histType:{0}", type);
                        continue;
                    }

                    ++histogramNumber;
                }

                GenericLogger<TraceLogger>.RecordInfo("^^^^^^^^^^^^^^^SamplePrint^^^^^^^^^^^^^^:GetGraphNumber: scatterNum:{0}, histNum:{1}", scatterNumber, histogramNumber);
                return scatterNumber + histogramNumber;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                GenericLogger<ExceptionLogger>.RecordInfo("GetGraphNumber scatterNumber:{0},histogramNumber:{1}", scatterNumber, histogramNumber);
                return scatterNumber + histogramNumber;
            }
        }

        /// <summary>
        /// True when the sample has at least one microscopic check result. GenerateTemplateNames
        /// uses it to ask for a template with a microscopy section.
        /// </summary>
        protected bool hasMicroCheck()
        {

            return GetMicroCheckResultNumber() > 0;
        }

        /// <summary>
        /// Counts by enumerating MicroCheckResult, so it works for any enumerable. An empty
        /// sequence gives 0.
        /// </summary>
        protected int GetMicroCheckResultNumber()
        {
            int ret = 0;
            foreach (var an in sample.MicroCheckResult)
            {
                ret++;
            }
            return ret;
        }

        /// <summary>
        /// Tells PrintFun to remove the printer's hard margin before printing. A null PrintFun is
        /// ignored.
        /// </summary>
        protected override void InitRemovePrintHardMargin(PrintFun printFun)
        {
            if (null != printFun)
            {
                printFun.SetRemovePrintHardMargin(true);
            }
        }
    }
}
