/*
 * Turns dry-run samples into tab-separated text: a first line of group titles, a line of column
 * titles, and one data line per sample with its history. Each of the three string builders writes
 * into a UTF-16 StreamWriter over a MemoryStream, flushes, rewinds and reads the text back as a
 * string. On failure it logs the exception and returns an empty string, unless the exception
 * counts as critical. The three builders must emit the same seven groups in the same order, with
 * the same field count per group, or the columns shift. The groups are sample info, report
 * parameters, patient info, flags, qflags, research parameters and forced micro-check rules. The
 * constructor fills the parameter name lists and display titles that all later calls read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CoreDomains;

namespace Quavito.Hematology.Applications
{
    /// <summary> 试运行样本数据写入csv文件类 </summary>
    public class DryRunSampleCsvFormater
    {
        #region 变量定义
        /// <summary>
        /// Both route bits at once; GetSampleConclusion and GetRouteResult test for this exact
        /// value before they test the single bits.
        /// </summary>
        const RouteResult RerunAndMicroAudit = RouteResult.Rerun | RouteResult.MicroAudit;
        /// <summary>
        /// Display titles for the report parameter columns, built one-to-one from
        /// reportParameterHeaders by InitParameterHeaderIds, so its Count always equals that list's
        /// Count.
        /// </summary>
        private List<string> reportParameterHeaderIds;
        /// <summary>
        /// Internal parameter names that WriteParameters matches against ParamObject.Name; their
        /// order is the report column order.
        /// </summary>
        private List<string> reportParameterHeaders;
        /// <summary>
        /// Display titles for the research columns, built one-to-one from researchParameterHeaders.
        /// </summary>
        private List<string> researchParameterHeaderIds;
        /// <summary>
        /// Internal research parameter names, matched by name in data rows; their order is the
        /// research column order.
        /// </summary>
        private List<string> researchParameterHeaders;
        /// <summary>
        /// Configured forced micro-check rules, one column per entry, titled by Name and matched by
        /// Name to history rule ids; the header and data writers skip the group when this is null.
        /// </summary>
        private List<RuleCtrModel> forceMicroCheckRuleModeList;
        /// <summary>
        /// Sampling strategy; SpecialistUsageHelper.GetTarget turns it into the report type whose
        /// parameters and tests fill a data row.
        /// </summary>
        private SpecialistUsage usage;

        /// <summary>
        /// Ten sample-info column titles; WriteSampleInfo must write exactly ten fields in this
        /// order.
        /// </summary>
        private static readonly List<string> SampleInfoHeaders = 
             new List<string>() { "IDS_TITLE_SAMPLEID", "IDS_LIST_LISNO", "IDS_TITLE_RULE_HISTORY", "IDS_EXPORT_RULE_RUN_RESULT", "IDS_EXPORT_SAMPLE_CONCLUSION", 
                  "IDS_BLOODMODE", "IDS_ANALYSIS_MODE", "IDS_EXPORT_ANALYSIS_DATE", "IDS_ANALYSE_TIME_INVALID_SAMPLE", "IDS_WLT_TUBEPOS"};

        /// <summary>
        /// Thirteen patient column titles, matched field for field by WritePatientInfo.
        /// </summary>
        private static readonly List<string> PatientInfoHeaders =
            new List<string>() { "IDS_SAMPLE_INFO_PATIENT_TYPE", "IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO", "IDS_PATIENTINFO_FIRST_NAME", 
                "IDS_PATIENTINFO_LAST_NAME", "IDS_TITLE_GENDER", "IDS_SAMPLE_INFO_BIRTHDAY", "IDS_TITLE_AGE", "IDS_GESETTING_PARAUNIT_UNIT",
                "IDS_SAMPLE_INFO_CHARGE_TYPE", "IDS_TITLE_DEPARTMENT", "IDS_SAMPLE_INFO_BED_NO", "IDS_RULE_EXPORT_DIAGNOSE", "IDS_SAMPLE_INFO_AREA" };

        /// <summary>
        /// Five flag column titles, matched by the five fields WriteWarningParameter writes: WBC,
        /// RBC, PLT, then CRP and SAA.
        /// </summary>
        private static readonly List<string> FlagInfoHeaders =
            new List<string>() { "IDS_PARAMETER_WBC", "IDS_PARAMETER_RBC", "IDS_PARAMETER_PLT", "IDS_SET_DEFAULT_NAME_CRP", "IDS_ANL_SAA" };

        /// <summary>
        /// Qflag alerts exported, one column each in this order; the header row and WriteQflagInfo
        /// both walk this list, so adding an entry adds a column to both.
        /// </summary>
        private static List<AbnormalAlert> QflagEnumValueList = 
                    new List<AbnormalAlert>() { AbnormalAlert.WbcScatterAbnormal, AbnormalAlert.RbcAgglutination, AbnormalAlert.HgbInterfere, 
                        AbnormalAlert.PltClump, AbnormalAlert.RbcLyseResist, AbnormalAlert.Reticulocytosis, AbnormalAlert.PltScatter,
                       AbnormalAlert.AtypicalLym, AbnormalAlert.ImmatureGran, AbnormalAlert.Microcytosis, AbnormalAlert.Blasts, AbnormalAlert.Fragments,
                       AbnormalAlert.PltMicro, AbnormalAlert.PltLarge, AbnormalAlert.PltHist };
        #endregion

        /// <summary> 试运行csv文件导出构造方法 </summary>
        /// <param name="forceCheckRuleCtrModelList">强制复检规则列表</param>
        /// <param name="usage">抽样策略</param>
        public DryRunSampleCsvFormater(List<RuleCtrModel> forceCheckRuleCtrModelList, SpecialistUsage usage)
        {
            // The rule list is stored by reference as given and may be null.
            this.forceMicroCheckRuleModeList = forceCheckRuleCtrModelList;
            this.usage = usage;
            // The two name lists must exist before InitParameterHeaderIds maps them to titles, so
            // these three calls must keep this order.
            this.InitReportParameterHeader();
            this.InitResearchParameterHeader();
            this.InitParameterHeaderIds();
        }

        /// <summary> 获取试运行样本文件第一行的头部信息 </summary>
        /// <returns>csv文件第一行的头部信息</returns>
        public string GetDryRunFirstLineHeaderInfo()
        {
            // Each group title is followed by filler fields, so it spans as many fields as the
            // group has columns in the title line below.
            try
            {
                string result = string.Empty;
                using (MemoryStream ms = new MemoryStream())
                {
                    // Encoding.Unicode is UTF-16; the reader below uses the same encoding to get
                    // the text back.
                    using (StreamWriter sw = new StreamWriter(ms, Encoding.Unicode))
                    {
                        this.WriteFirstHeaderLine(ResManager.GetString("IDS_SAMPLE_INFO"), SampleInfoHeaders.Count, sw);
                        this.WriteFirstHeaderLine(ResManager.GetString("IDS_SET_REPORT_PARAM"), this.reportParameterHeaderIds.Count, sw);
                        this.WriteFirstHeaderLine(ResManager.GetString("IDS_SAMPLE_INFO_PATIENT_INFO"), PatientInfoHeaders.Count, sw);
                        this.WriteFirstHeaderLine(ResManager.GetString("IDS_TITLE_FLAG"), DryRunSampleCsvFormater.FlagInfoHeaders.Count, sw);
                        this.WriteFirstHeaderLine(ResManager.GetString("IDS_QFLAG_TITLE"), QflagEnumValueList.Count, sw);
                        this.WriteFirstHeaderLine(ResManager.GetString("IDS_SET_RUO_PARAM"), this.researchParameterHeaderIds.Count, sw);
                        // Each count here must equal the number of fields
                        // GetDryRunFormatedSampleHeader writes for that group, or titles drift off
                        // their columns.
                        this.WriteFirstHeaderLine(ResManager.GetString("IDS_RULE_STAT_REEXAM_RULE"), this.forceMicroCheckRuleModeList.Count, sw);
                        // Flush pushes buffered characters into the MemoryStream, since the reader
                        // would otherwise see an incomplete stream; Seek then rewinds so reading
                        // starts at the first byte.
                        sw.Flush();
                        ms.Seek(0, SeekOrigin.Begin);
                        using (StreamReader sr = new StreamReader(ms, Encoding.Unicode))
                        {
                            result = sr.ReadToEnd();
                        }
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                // Critical exceptions are rethrown after logging; any other failure yields an
                // empty string instead of a partial line.
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                return string.Empty;
            }
        }

        /// <summary> 将头部信息写入第一行 </summary>
        /// <param name="headerName">头部名称</param>
        /// <param name="length">头部长度</param>
        /// <param name="sw">写入器</param>
        public void WriteFirstHeaderLine(string headerName, int length, StreamWriter sw)
        {
            // A group with no columns writes nothing, not even its title, so an empty group takes
            // no space in the line.
            if (length < 1)
            {
                return;
            }
            // Example: length 5 writes the title and then four fields each holding a tab
            // character, five fields in all.
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, ResManager.GetStrOrId(headerName), false);
            // The loop counts the parameter down to one, so exactly length minus one filler fields
            // follow the title.
            for (; length > 1; length--)
            {
                CsvFileWriter.WriteSingleFieldWithoutTrans(sw, "\t", false);
            }
        }

        /// <summary> 获取试运行样本文件表头字符串 </summary>
        /// <returns>表头字符串</returns>
        public string GetDryRunFormatedSampleHeader()
        {
            try
            {
                string result = string.Empty;
                using (MemoryStream ms = new MemoryStream())
                {
                    // Same write, flush, rewind and read pattern as the first-line builder.
                    using (StreamWriter sw = new StreamWriter(ms, Encoding.Unicode))
                    {
                        //写入样本信息栏表头
                        DryRunSampleCsvFormater.WriteHeadersById(sw, SampleInfoHeaders);

                        //写入报告参数表头
                        DryRunSampleCsvFormater.WriteHeadersById(sw, this.reportParameterHeaderIds);

                        //写入患者信息栏表头
                        DryRunSampleCsvFormater.WriteHeadersById(sw, PatientInfoHeaders);

                        //写入flag信息
                        DryRunSampleCsvFormater.WriteWarningParameterHeaders(sw, DryRunSampleCsvFormater.FlagInfoHeaders);

                        //写入qflag信息
                        List<string> qflagIds = DryRunSampleCsvFormater.QflagEnumValueList.Select(
                            (AbnormalAlert qflagAlert) =>
                            {
                                // Titles follow QflagEnumValueList order, which WriteQflagInfo
                                // also walks, so each title sits above its value.
                                return ResManager.GetStrOrId(AbnormalAlertHelper.GetIds(qflagAlert));
                            }).ToList();
                        DryRunSampleCsvFormater.WriteHeadersById(sw, qflagIds);

                        //写入研究参数表头
                        DryRunSampleCsvFormater.WriteHeadersById(sw, this.researchParameterHeaderIds);

                        //写入强制复检规则信息
                        this.WriteForceMicroCheckRuleHeaders(sw);

                        // Flush and rewind are needed here for the same reason as in the
                        // first-line builder.
                        sw.Flush();
                        ms.Seek(0, SeekOrigin.Begin);
                        using (StreamReader sr = new StreamReader(ms, Encoding.Unicode))
                        {
                            result = sr.ReadToEnd();
                        }
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                return string.Empty;
            }
        }

        /// <summary> 将样本信息转换成csv文件 </summary>
        /// <param name="sample">样本</param>
        /// <param name="dryHistory">样本历史</param>
        /// <returns>格式化样本</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "此为试运行格式化样本皆为横向数据填充，函数呈线性扩张")]
        public string GetDryRunFormatedSample(ISample sample, ISampleHistory dryHistory)
        {
            try
            {
                string result = string.Empty;
                using (MemoryStream ms = new MemoryStream())
                {
                    using (StreamWriter sw = new StreamWriter(ms, Encoding.Unicode))
                    {
                        // The report type picked from the usage filters both the parameters
                        // fetched here and the tests read in WriteSampleInfo.
                        ReportType reportType = SpecialistUsageHelper.GetTarget(usage);
                        // Parameters are fetched once, in the current parameter unit, and reused
                        // for the report and research columns; each column then looks up its own
                        // name in this list.
                        List<ParamObject> curParamters = sample.GetCurrentParameters(new List<ReportType>() { reportType }, UnitContext.Instance.CurrentParamUnit).ToList();

                        //写入样本信息栏
                        DryRunSampleCsvFormater.WriteSampleInfo(sw, sample, dryHistory, reportType);

                        //写入报告参数
                        DryRunSampleCsvFormater.WriteParameters(sw, curParamters, this.reportParameterHeaders);

                        //写入患者信息栏
                        DryRunSampleCsvFormater.WritePatientInfo(sw, sample.PatientInfo);

                        //写入flag信息
                        DryRunSampleCsvFormater.WriteWarningParameter(sw, sample);

                        //写入qflag信息
                        this.WriteQflagInfo(sw, sample);

                        //写入研究参数
                        DryRunSampleCsvFormater.WriteParameters(sw, curParamters, this.researchParameterHeaders);

                        //写入强制复检规则信息
                        this.WriteForceMicroCheckRuleInfo(sw, dryHistory);

                        // Flush before rewinding, or the reader misses buffered text.
                        sw.Flush();
                        ms.Seek(0, SeekOrigin.Begin);
                        using (StreamReader sr = new StreamReader(ms, Encoding.Unicode))
                        {
                            result = sr.ReadToEnd();
                        }
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                // An ArgumentNullException from WriteSampleInfo also lands here, so a missing
                // sample or history gives an empty row unless ExceptionHelper deems it critical.
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                return string.Empty;
            }
        }

        /// <summary> 获取所有项目信息 </summary>
        /// <returns></returns>
        public List<string> GetAllSupportParams()
        {
            // Returns a new list of internal names, report names first, then research names;
            // adding to or removing from it leaves the formatter's own lists unchanged.
            List<string> paramsInfos = new List<string>();
            paramsInfos.AddRange(this.reportParameterHeaders);
            paramsInfos.AddRange(this.researchParameterHeaders);
            return paramsInfos;
        }

        /// <summary> 加入表头 </summary>
        /// <param name="sw">写入器对象</param>
        /// <param name="headerIds">表头id列表</param>
        private static void WriteHeadersById(StreamWriter sw, List<string> headerIds)
        {
            // Each id is resolved to display text by ResManager.GetStrOrId and written as one
            // field, in list order.
            foreach (var header in headerIds)
            {
                CsvFileWriter.WriteSingleFieldWithoutTrans(sw, ResManager.GetStrOrId(header), false);
            }
        }

        /// <summary> 加入flag信息表头 </summary>
        /// <param name="sw">写入器对象</param>
        /// <param name="flagInfoHeaders">列表</param>
        private static void WriteWarningParameterHeaders(StreamWriter sw, List<string> flagInfoHeaders)
        {
            foreach (var header in flagInfoHeaders)
            {
                // Each flag column title is the flag title, a localized colon and the item title,
                // joined into one field.
                CsvFileWriter.WriteSingleFieldWithoutTrans(sw, ResManager.GetStrOrId("IDS_TITLE_FLAG") + ResManager.GetStrOrId("IDS_COLON_MULTI_LANGUAGE") + ResManager.GetStrOrId(header), false);
            }
        }

        /// <summary> 将样本信息栏内容写入Progrsser </summary>
        /// <param name="sw">写入器对象</param>
        /// <param name="sample">样本对象</param>
        private static void WriteSampleInfo(StreamWriter sw, ISample sample, ISampleHistory history, ReportType reportType)
        {
            // These checks throw inside the caller's try block, so they surface as a logged
            // failure and an empty row, not at the caller.
            if (sample == null)
            {
                throw new ArgumentNullException("sample");
            }
            if (history == null)
            {
                throw new ArgumentNullException("history");
            }

            SampleInfo sampleInfo = sample.SampleInfo;
            DateTime? analyzeTime = sample.SampleAnalyzeTime;

            CsvFileWriter.WriteSingleField(sw, sampleInfo.SampleID);
            CsvFileWriter.WriteSingleField(sw, sampleInfo.SerialNumber);
            // All rule history messages for the history's routes are joined with line breaks into
            // the single rule-history field.
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, string.Join(Environment.NewLine, RouteRuleHistoryHelper.GetHistoryRuleMessage(sample, history.Routes)), false);

            // Only tests of reports matching the chosen report type count; the query is lazy and
            // runs once for each of its two uses below.
            IEnumerable<ITest> testsList = sample.EffectiveReports.Where(
                (IReport r) => { return r.Type == reportType; }).SelectMany((IReport r) => { return r.CurrentTests; });

            HistoryRoute route;
            // The auto-audit route result feeds both the route-result column and the conclusion
            // column.
            RouteResult autoAuditResult = history.GetAutoAuditHistoryRoute(out route);
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, DryRunSampleCsvFormater.GetRouteResult(autoAuditResult), false);
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, DryRunSampleCsvFormater.GetSampleConclusion(autoAuditResult), false);

            // OfType drops null infos and any that are not AnalyseInfo; the first remaining one
            // with an analysis time gives the count mode, and none gives an empty field.
            AnalyseInfo sampleAnalyzeInfo = testsList.Select(
                    (ITest t) => { return t.AnalyseInfo; })
                .OfType<AnalyseInfo>()
                .Where((AnalyseInfo i) => { return i.AnalyseTime != null; })
                .FirstOrDefault();

            // Only tests whose type is a dry-run export analysis mode contribute to the
            // analysis-mode column, each needing a non-null info with a time.
            List<ITest> dryRunExportTests = testsList.Where((ITest t) => { return TestTypeHelper.IsDryRunExportAnalyzeMode(t.Type); }).ToList();
            List<AnalyseInfoBase> dryRunAnalyseInfo = dryRunExportTests.Select((ITest t) => { return t.AnalyseInfo; })
                .Where((AnalyseInfoBase i) => { return i != null && i.AnalyseTime != null; })
                .ToList();

            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, DryRunSampleCsvFormater.GetCountMode(sampleAnalyzeInfo), false);
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, DryRunSampleCsvFormater.GetAnalyzeMode(dryRunAnalyseInfo), false);
            // Date and time come from the sample-level analysis time, split into two columns with
            // the current culture's short formats; a missing time leaves both columns empty.
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, analyzeTime.HasValue ? analyzeTime.Value.ToShortDateString() : string.Empty, false);
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, analyzeTime.HasValue ? analyzeTime.Value.ToShortTimeString() : string.Empty, false);
            // Last of the ten sample-info fields: the latest automatic tube position as text.
            CsvFileWriter.WriteSingleField(sw, sample.GetLatestAutoTubePosition().GetTubePosString());
        }

        /// <summary> 计数模式 </summary>
        /// <param name="analyseInfo"></param>
        /// <returns></returns>
        private static string GetCountMode(AnalyseInfo analyseInfo)
        {
            // No qualifying info gives an empty field.
            if (analyseInfo == null)
            {
                return string.Empty;
            }
            // Result is the sample mode and the blood mode joined by a hyphen, each mapped to text
            // by EnumHelper.
            StringBuilder sb = new StringBuilder();
            sb.Append(EnumHelper.GetSampleModeString(analyseInfo.SampleMode));
            sb.Append("-");
            sb.Append(EnumHelper.GetBloodModeString(analyseInfo.BloodMode));
            return sb.ToString();
        }

        /// <summary> 获取分析类型 </summary>
        /// <param name="analyseInfos"></param>
        /// <returns></returns>
        private static string GetAnalyzeMode(List<AnalyseInfoBase> analyseInfos)
        {
            // A null or empty list gives an empty field.
            if (analyseInfos == null || !analyseInfos.Any())
            {
                return string.Empty;
            }
            List<string> modes = analyseInfos.Select(p => p.AnalyseMode).ToList();
            // Modes are put in AnalyzeModeWords order before mapping, so the text does not depend
            // on the order of the tests.
            List<string> sortedModes = AnalyzeModeWords.Sort(modes);

            List<string> modeStrs = new List<string>();
            // Each mode becomes its display text; with two modes the field reads as the two texts
            // joined by a comma and a space.
            sortedModes.ForEach(p => modeStrs.Add(ResManager.GetStrOrId(AnalyzeModeWords.GetIds(p))));
            return string.Join(", ", modeStrs);
        }

        /// <summary> 转化样本结论 </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private static string GetSampleConclusion(RouteResult result)
        {
            // Auto and Manual are compared exactly, so a combined value falls through to the flag
            // tests. Any value holding Rerun or MicroAudit is positive. Anything else gives an empty
            // field.
            if (result == RouteResult.AutoAudit || result == RouteResult.ManualAudit)
            {
                return ResManager.GetStrOrId("IDS_EXPORT_NEGATIVE");
            }
            else if (result == RerunAndMicroAudit || ((result & RouteResult.Rerun) == RouteResult.Rerun) || ((result & RouteResult.MicroAudit) == RouteResult.MicroAudit))
            {
                // Example: Rerun alone, MicroAudit alone, both together, or AutoAudit combined
                // with Rerun all pass a bit test here and read positive.
                return ResManager.GetStrOrId("IDS_EXPORT_POSITIVE");
            }
            else
            {
                // Reached for values holding neither bit that are also not exactly AutoAudit or
                // ManualAudit.
                return string.Empty;
            }
        }

        /// <summary> 获取审核结果 </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private static string GetRouteResult(RouteResult result)
        {
            // Exact matches come first, so a combined value never reads as auto or manual audit.
            if (result == RouteResult.AutoAudit)
            {
                return ResManager.GetStrOrId("IDS_SET_AUTO_AUDIT");
            }
            else if (result == RouteResult.ManualAudit)
            {
                return ResManager.GetStrOrId("IDS_SAMPLE_FLOW_MANUAL_VALIDATE");
            }
            else if (result == RerunAndMicroAudit)
            {
                // Both bits and nothing else give the two texts joined by a plus sign.
                return ResManager.GetStrOrId("IDS_SAMPLE_STATUS_REANALYSIS") + "+" + ResManager.GetStrOrId("IDS_STATE_SMEARING");
            }
            else if ((result & RouteResult.MicroAudit) == RouteResult.MicroAudit)
            {
                // MicroAudit is tested before Rerun, so a value holding both bits plus another bit
                // reads as smearing only, not as the joined text.
                return ResManager.GetStrOrId("IDS_STATE_SMEARING");
            }
            else if ((result & RouteResult.Rerun) == RouteResult.Rerun)
            {
                // Reached only when MicroAudit is absent, e.g. Rerun alone or Rerun with an audit
                // bit.
                return ResManager.GetStrOrId("IDS_SAMPLE_STATUS_REANALYSIS");
            }
            else
            {
                // No exact match and neither bit set gives an empty field.
                return string.Empty;
            }
        }

        /// <summary> 将相应参数信息栏写入Progrsser </summary>
        /// <param name="sw">写入器对象</param>
        /// <param name="curParamters">当前参数对象</param>
        /// <param name="parameters">参数</param>
        private static void WriteParameters(StreamWriter sw, IReadOnlyList<ParamObject> curParamters, IEnumerable<string> parameters)
        {
            // One field per name in the given list, in list order, so the row has as many fields
            // as the header list whatever the sample holds.
            foreach (var param in parameters)
            {
                // The first parameter with this exact name; a name the sample lacks gives null.
                var paramObj = curParamters.FirstOrDefault(p => p.Name == param);
                UnitConvertInfo unitInfo = null;
                if (paramObj != null)
                {
                    // Unit info is found by both parameter name and the parameter's unit; no match
                    // leaves it null.
                    unitInfo = UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(p => p.ParamName == paramObj.Name && p.Unit == paramObj.Unit);
                }
                // FormatParamValue gets null info and a null result for an absent parameter, and
                // its output fills the column either way.
                CsvFileWriter.WriteSingleFieldWithoutTrans(sw, ParamObject.FormatParamValue(unitInfo, (paramObj == null ? null : paramObj.Result)), false);
            }
        }

        /// <summary> 将患者信息栏内容写入Progrsser </summary>
        /// <param name="sw">写入器对象</param>
        /// <param name="patientInfo">患者信息</param>
        private static void WritePatientInfo(StreamWriter sw, PatientInfo patientInfo)
        {
            // Thirteen fields in PatientInfoHeaders order; patientInfo is read without a null
            // check, so the caller must supply one.
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, patientInfo.PatientType, false);
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, patientInfo.PatientID, false);
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, patientInfo.PatientName, false);
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, patientInfo.PatientLastName, false);
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, patientInfo.Gender, false);
            // Birthday uses DateTime.ToString in the current culture's default format, not the
            // short date used for the analysis date.
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, !patientInfo.Birthday.HasValue ? string.Empty : patientInfo.Birthday.Value.ToString(), false);
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, !patientInfo.Age.HasValue ? string.Empty : patientInfo.Age.Value.ToString(), false);
            // Age type is written as text right after the age value, under the unit column.
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, EnumHelper.GetAgeTypeStr(patientInfo.AgeType), false);
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, patientInfo.ChargeType, false);
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, patientInfo.Department, false);
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, patientInfo.BedNo, false);
            // Line breaks in the diagnosis are replaced with the control character U+0001 so the
            // field stays on one line; Diagnosis must not be null here.
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, patientInfo.Diagnosis.Replace(Environment.NewLine, "\x0001"), false);
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, patientInfo.PatientArea, false);
        }

        /// <summary> 将Flag栏内容写入Progrsser </summary>
        /// <param name="sw">写入器对象</param>
        /// <param name="sample">样本对象</param>
        private static void WriteWarningParameter(StreamWriter sw, ISample sample)
        {
            //WBC报警
            ITest wbcTest = sample.GetCurrentTest(TestType.BloodRoutine);
            AbnormalAlarm wbcAlarm = wbcTest == null ? new AbnormalAlarm() : wbcTest.FlagAlarms;
            // WBC, RBC and PLT alarms all come from the blood routine test through
            // InstrumentService, one cell series per column; the test is passed on even when it is
            // null.
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, AlterHelper.GetAlertString(InstrumentService.Instance.GetAlarms(wbcTest, CellSeriesType.WBC)), false);

            //RBC报警
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, AlterHelper.GetAlertString(InstrumentService.Instance.GetAlarms(wbcTest, CellSeriesType.RBC)), false);

            //PLT报警
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, AlterHelper.GetAlertString(InstrumentService.Instance.GetAlarms(wbcTest, CellSeriesType.PLT)), false);

            //CRP报警
            ITest crpTest = sample.GetCurrentTest(TestType.Crp);
            // CRP and SAA fall back to an empty AbnormalAlarm when the test is absent, so their
            // columns are still written.
            AbnormalAlarm crpAlarm = crpTest == null ? new AbnormalAlarm() : crpTest.FlagAlarms;
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, AlterHelper.GetAlertString(crpAlarm.GetAbnormalAlerts()), false);

            //SAA报警
            ITest saaTest = sample.GetCurrentTest(TestType.SAA);
            AbnormalAlarm saaAlarm = saaTest == null ? new AbnormalAlarm() : saaTest.FlagAlarms;
            // SAA is the fifth and last flag field, matching the five FlagInfoHeaders.
            CsvFileWriter.WriteSingleFieldWithoutTrans(sw, AlterHelper.GetAlertString(saaAlarm.GetAbnormalAlerts()), false);
        }

        /// <summary> 将复检表头信息写入输出流 </summary>
        /// <param name="sw">写入器对象</param>
        private void WriteForceMicroCheckRuleHeaders(StreamWriter sw)
        {
            // A null rule list writes no columns, as the data writer does, which keeps header and
            // rows aligned.
            if (this.forceMicroCheckRuleModeList == null)
            {
                return;
            }

            foreach (var rule in this.forceMicroCheckRuleModeList)
            {
                if (!string.IsNullOrEmpty(rule.Msg))
                {
                    // A rule with a message is titled as its name followed by the message in
                    // brackets, e.g. R1[text]; otherwise it is titled by name alone.
                    CsvFileWriter.WriteSingleFieldWithoutTrans(sw, string.Format("{0}[{1}]", rule.Name, rule.Msg), false);
                }
                else
                {
                    CsvFileWriter.WriteSingleFieldWithoutTrans(sw, string.Format("{0}", rule.Name), false);
                }
            }
        }

        /// <summary>  将规则及复检原因写入输出流 </summary>
        /// <param name="sw"></param>
        /// <param name="history"></param>
        private void WriteForceMicroCheckRuleInfo(StreamWriter sw, ISampleHistory history)
        {
            // A null list writes no columns, as the header writer does.
            if (this.forceMicroCheckRuleModeList == null)
            {
                return;
            }

            List<HistoryRule> forceMicroCheckHistoryRules = history.GetForceMicroCheckHistoryRules();
            // No history rules: one empty field per configured rule keeps the row aligned.
            if (forceMicroCheckHistoryRules == null)
            {
                for (int i = 0; i < this.forceMicroCheckRuleModeList.Count; i++)
                {
                    CsvFileWriter.WriteSingleFieldWithoutTrans(sw, string.Empty, false);
                }
                return;
            }

            string tmpValue = string.Empty;
            // Rule ids are kept in history order, so an index found in this list also indexes
            // forceMicroCheckHistoryRules.
            List<string> ruleIds = forceMicroCheckHistoryRules.Select(
                (HistoryRule forceMicroCheckHistoryRule) => { return forceMicroCheckHistoryRule.RuleId; }).ToList();
            foreach (var rule in this.forceMicroCheckRuleModeList)
            {
                // The configured rule's Name is matched against the history RuleId; with duplicate
                // ids only the first one counts.
                int ruleIndex = ruleIds.IndexOf(rule.Name);
                if (ruleIndex > -1)
                {
                    RunResult tmpResult = forceMicroCheckHistoryRules[ruleIndex].Result;
                    // Pass writes 0, Fail writes 1, and any other result writes an empty field.
                    // Example: configured rules A and B, with only B present and failed in
                    // history, give an empty field then 1.
                    switch (tmpResult)
                    {
                        case RunResult.Pass:
                            tmpValue = "0";
                            break;
                        case RunResult.Fail:
                            tmpValue = "1";
                            break;
                        default:
                            tmpValue = string.Empty;
                            break;
                    }

                    CsvFileWriter.WriteSingleFieldWithoutTrans(sw, tmpValue, false);
                }
                else
                {
                    // A configured rule absent from the history leaves its column empty.
                    CsvFileWriter.WriteSingleFieldWithoutTrans(sw, string.Empty, false);
                }
            }
        }

        /// <summary> 将qflag信息写入输出流中 </summary>
        /// <param name="sw"></param>
        /// <param name="sample"></param>
        private void WriteQflagInfo(StreamWriter sw, ISample sample)
        {
            // Qflags are read from the current blood routine test; without one, an empty
            // AbnormalAlarm stands in.
            ITest test = sample.GetCurrentTest(TestType.BloodRoutine);
            AbnormalAlarm sampleAlarms = test == null ? new AbnormalAlarm() : test.FlagAlarms;
            List<QFlagValue> qFlagValues = sampleAlarms.GetQflagsAlarms();

            // No qflag list gives one empty field per entry in QflagEnumValueList, keeping the row
            // aligned.
            if (qFlagValues == null)
            {
                for (int i = 0; i < QflagEnumValueList.Count; i++)
                {
                    CsvFileWriter.WriteSingleFieldWithoutTrans(sw, string.Empty, false);
                }
                return;
            }

            // Alerts are copied in the same order as qFlagValues, so IndexOf gives an index valid
            // in both lists.
            List<AbnormalAlert> qflagAlertsTmp = new List<AbnormalAlert>();
            foreach (QFlagValue qflag in qFlagValues)
            {
                qflagAlertsTmp.Add(qflag.Alert);
            }

            int qflagIndex = -1;
            // Walking QflagEnumValueList rather than the sample's qflags keeps the column order
            // fixed: a listed alert missing from the sample leaves an empty field, and unlisted
            // sample qflags are not written.
            for (int j = 0; j < QflagEnumValueList.Count; j++)
            {
                qflagIndex = qflagAlertsTmp.IndexOf(QflagEnumValueList[j]);
                // The value is written with its default ToString; if an alert appears twice, its
                // first entry is used.
                string tmpValue = qflagIndex > -1 ? qFlagValues[qflagIndex].Value.ToString() : string.Empty;
                CsvFileWriter.WriteSingleFieldWithoutTrans(sw, tmpValue, false);
            }
        }

        /// <summary> 获取报告参数表头 </summary>
        private void InitReportParameterHeader()
        {
            // This order is the report column order in both the title and data rows; names must
            // equal ParamObject.Name values to be found.
            this.reportParameterHeaders =
            new List<string>(){
                 "Wbc", "NeuCount", "LymCount", "MonCount", "EosCount", "BasCount", "ImgCount", "NeuPercent", "LymPercent", "MonPercent", "EosPercent", "BasPercent", "ImgPercent",
                 "Rbc", "Hgb", "Hct", "Mcv", "Mch", "Mchc", "RdwCV", "RdwSD",
                 "Plt", "Mpv", "Pdw", "Pct", "Plcc", "Plcr", "Ipf",
                 "RetCount", "RetPercent", "Irf", "Lfr", "Mfr", "Hfr", "Rhe",
                 "NrbcCount", "NrbcPercent", "Crp", "HSCrp", "ConCrp", "SAA", 
                "WbcBf", "RbcBf", "MnCount", "MnPercent", "PmnCount", "PmnPercent", "TncbfCount"};
        }

        /// <summary> 获取研究参数表头 </summary>
        private void InitResearchParameterHeader()
        {
            // Research columns follow the same rules as the report list; in each row they come
            // after the patient, flag and qflag groups.
            this.researchParameterHeaders =
            new List<string>(){
                "HfcCount", "HfcPercent", "RbcO", "PltO", "PltI",
                "WbcR", "WbcD", "WbcB", "WbcN", "WbcO", 
                "InRCount", "InRPercent", "PdwSD", "MicCount", "MicPercent", 
                "MacCount", "MacPercent", "Mrv", "TncD", "ImeCount", "ImePercent", 
                "H_NRPercent", "L_NRPercent", "Nlr", "Plr", "TncN", "Rpi", 
                "H_Ipf", "IpfCount", "FrcCount", "FrcPercent", "NeuX", "NeuY", "NeuZ",
                "LymX", "LymY", "LymZ", "MonX", "MonY", "MonZ" , "Srbc", "Lrbc", 
                "Smcv", "Lmcv", "Mchr", "Hdw", "Mpc", "Mpm", "HyperPercent", "HypoPercent",
                "TncB", "SAACRP", "EosbfCount", "EosbfPercent", 
                "NeuCountbf", "NeuPerbf", "HfbfCount", "HfbfPercent", "RbcbfR", "LybfCount",
                "LybfPercent", "MobfCount", "MobfPercent", };
        }

        /// <summary> 初始化参数header的Id </summary>
        private void InitParameterHeaderIds()
        {
            // Names with an entry in ParamIdsMap become their resolved title, and others are kept
            // as the raw name, so each list keeps its length and order.
            var paramNameDict = ParaNameWords.ParamIdsMap;
            this.reportParameterHeaderIds = this.reportParameterHeaders.Select(
                (string p) => { return paramNameDict.ContainsKey(p) ? ResManager.GetStrOrId(paramNameDict[p]) : p; }).ToList();
            this.researchParameterHeaderIds = this.researchParameterHeaders.Select(
                (string p) => { return paramNameDict.ContainsKey(p) ? ResManager.GetStrOrId(paramNameDict[p]) : p; }).ToList();
        }
    }
}
