using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 样本导入导出辅助类
    /// </summary>
    public class SampleIOHelper
    {
        #region 属性

        /// <summary>
        /// 换行符替代
        /// </summary>
        public static readonly string ReplaceStr = new string('\x1', 1);
        /// <summary>
        /// Field separator that CreateSampleFromStr splits an imported line on: a double quote
        /// followed by a tab. A lone quote left over as a field is turned into an empty value by
        /// GetValue.
        /// </summary>
        private const string Split = "\"\t";

        /// <summary>
        /// 进行多少个sampleId为步长，进行一批样本查询（主要用于导出过程）
        /// </summary>
        private const int ExportSampleIdsChunkSize = 100;

        /// <summary>
        /// 支持的报告类型
        /// </summary>
        private static List<ReportType> ReportTypes
        {
            get
            {
                // A new list is built on every read, so callers cannot change the shared set. Only
                // samples that have a blood-routine report get any row written (see
                // WriteSamplesValues).
                return new List<ReportType>()
                {
                    ReportType.BloodRoutine
                };
            }
        }

        /// <summary>
        /// 支持的检测类型
        /// </summary>
        private static List<TestType> SupportExportTestTypes
        {
            get
            {
                // Test types that may become rows; GetSupportExportTests also needs the test's
                // report type to be one of ReportTypes. Any other test type is dropped without
                // being written.
                return new List<TestType>()
                {
                    TestType.BloodRoutine,
                    TestType.Crp,
                    TestType.Smear,
                    TestType.SAA
                };
            }
        }

        #endregion

        #region public static method

        /// <summary>
        /// 写入Cvs文件头
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="customParams">自定义参数列表（soft版设备仅支持）</param>
        /// <returns>写入成功返回true，否则返回false</returns>
        public static bool WriteCvsHeader(StreamWriter writer, List<string> customParams)
        {
            // A null writer is the only case that returns false; every other input still gives a
            // complete header line.
            if (null == writer)
            {
                return false;
            }

            //写入固定的样本信息头、患者信息头

            string[] headers = SampleToCSVHeader.GetSolidHeaders();
            foreach (string header in headers)
            {
                // Fixed sample and patient columns come first; each id is passed through
                // ResManager, so the header text is localized, not a raw id.
                CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId(header), false);
            }

            //写入参数的缩写及单位
            Dictionary<string, string> map = ParaNameWords.ParamIdsMap;
            foreach (string paramId in SampleToCSVHeader.GetParamHeaders())
            {
                string singleParamStr = string.Empty;
                // A parameter id with an entry in ParaNameWords.ParamIdsMap gets the mapped
                // resource's text; otherwise the id itself is looked up. Either way there is one
                // header cell per parameter, in GetParamHeaders order, which WriteParamValue
                // follows for the values.
                if (map.ContainsKey(paramId))
                {
                    singleParamStr = ResManager.GetStrOrId(map[paramId]);
                }
                else
                {
                    singleParamStr = ResManager.GetStrOrId(paramId);
                }
                CsvFileWriter.WriteSingleField(writer, singleParamStr, false);
            }
            //写入微量的抬头
            headers = SampleToCSVHeader.GetMicroHeaders();
            foreach (string header in headers)
            {
                // Micro-check header cells, one per entry from GetMicroHeaders; the value side is
                // written by WriteMicroParamValue.
                CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId(header), false);
            }

            // These five flag columns follow the micro-check headers, in the same WBC, RBC, PLT,
            // CRP, SAA order used for alarm values.
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_TITLE_FLAG") + ResManager.GetStrOrId("IDS_COLON_MULTI_LANGUAGE") + ResManager.GetStrOrId("IDS_PARAMETER_WBC"), false);
            // Each flag title is joined from three localized parts: the flag caption, a colon
            // resource, and the cell-series or assay name.
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_TITLE_FLAG") + ResManager.GetStrOrId("IDS_COLON_MULTI_LANGUAGE") + ResManager.GetStrOrId("IDS_PARAMETER_RBC"), false);
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_TITLE_FLAG") + ResManager.GetStrOrId("IDS_COLON_MULTI_LANGUAGE") + ResManager.GetStrOrId("IDS_PARAMETER_PLT"), false);
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_TITLE_FLAG") + ResManager.GetStrOrId("IDS_COLON_MULTI_LANGUAGE") + ResManager.GetStrOrId("IDS_PARAMETER_CRP"), false);
            CsvFileWriter.WriteSingleField(writer, ResManager.GetStrOrId("IDS_TITLE_FLAG") + ResManager.GetStrOrId("IDS_COLON_MULTI_LANGUAGE") + ResManager.GetStrOrId("IDS_PARAMETER_SAA"), false);

            //导出自定义参数
            if (null != customParams)
            {
                // Each custom parameter name is written twice because WriteCustomParamValue writes
                // two cells per parameter: the formatted value and the exported form. With
                // customParams {"A","B"} the tail is A, A, B, B. Null adds no columns.
                foreach (string param in customParams)
                {
                    CsvFileWriter.WriteSingleField(writer, param, false);
                    CsvFileWriter.WriteSingleField(writer, param, false);
                }
            }

            // Ends the header row. Value rows from WriteSampleTestsValue end the same way, one
            // line per test.
            CsvFileWriter.WriteLineEnd(writer);

            return true;
        }

        /// <summary>
        /// 往Cvs文件写入样本的值
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="ids">样本ID数组，指定要写入的样本ID数组。</param>
        /// <param name="options">导出参数配置，字段含义：<see cref="SampleExportOptions"/></param>
        /// <param name="customParams">自定义参数列表（soft版设备仅支持）</param>
        /// <returns>写入成功返回true，否则返回false</returns>
        public static bool WriteCvsValue(System.Threading.CancellationTokenSource cancellation, StreamWriter writer,
            string[] ids, SampleExportOptions options, List<string> customParams)
        {
            // Null writer or null id array returns false at once. An empty id array writes nothing
            // and returns true.
            if (null == writer || ids == null)
            {
                return false;
            }

            if (null == options)
            {
                // Without options, both patient info and repeat (non-matched) tests are exported.
                options = new SampleExportOptions()
                {
                    IsExportPatientInfo = true,
                    IsExportRepeatTest = true
                };
            }

            // Ids are queried in steps of ExportSampleIdsChunkSize, so database work is bounded
            // per round; with 250 ids the loop runs three query rounds.
            var subSampleIdArrays = CollectionAdditory.SplitArray(ids, ExportSampleIdsChunkSize);
            foreach (var subSampleIdArray in subSampleIdArrays)
            {
                // Cancellation is checked once per chunk, before its query, with a zero wait. Rows
                // already written and flushed stay in the file, and the method returns false so
                // the caller can tell the export was stopped.
                bool isCancellation = (null != cancellation && ThreadHelper.CheckIsCancelled(cancellation, 0));
                if (isCancellation)
                {
                    Logger.TraceLogger.RecordInfo("Cancel export samples.");
                    return false;
                }

                var samples = ApplicationsHelper.QuerySamples(subSampleIdArray);

                // History for the whole chunk is loaded in one call and matched to each sample by
                // Identifier; a sample with no history gets null.
                var histories = ApplicationsHelper.QuerySampleHistory(subSampleIdArray);

                foreach (var sample in samples)
                {
                    if (sample == null)
                    {
                        // Null entries from the query are skipped so one bad record does not stop
                        // the chunk.
                        continue;
                    }

                    var history = histories.FirstOrDefault(h => h.Identifier == sample.Identifier);
                    WriteSamplesValues(writer, sample, history, options, customParams);

                    // Flushing after every sample keeps finished rows on disk if a later sample
                    // throws or the export is cancelled.
                    writer.Flush();
                }
            }

            return true;
        }

        /// <summary>
        /// 写入样本中所有满足条件的测试结果
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="sample"></param>
        /// <param name="history"></param>
        /// <param name="options"></param>
        /// <param name="customParams"></param>
        public static void WriteSamplesValues(StreamWriter writer, ISample sample, ISampleHistory history,
            SampleExportOptions options, List<string> customParams)
        {
            // Nothing is written for a null sample or a sample whose Tests is null. options must
            // be non-null here, because it is read without a check below; WriteCvsValue provides a
            // default.
            if (null == writer || null == sample || sample.Tests == null)
            {
                return;
            }

            // 找到样本下可以导出的报告和测试集合
            var reports = sample.EffectiveReports;
            // The sample's effective report types are intersected with ReportTypes; if no
            // blood-routine report is effective, the sample gives no rows.
            List<ReportType> exportReportTypes =
                reports.Select(r => r.Type).Intersect(ReportTypes).ToList();
            if (exportReportTypes.Count <= 0)
            {
                return;
            }

            var matchTests =
                GetSupportExportTests(sample, exportReportTypes);


            // Tests come in ascending AnalyzeTime order, so a sample's rows appear in the order
            // they were run.
            foreach (var test in matchTests)
            {
                // 补测项不用导出或者是非补测项
                if (options.IsExportRepeatTest || test.State == ResultType.Matched)
                {
                    WriteSampleTestsValue(writer, sample, history, test, options, customParams);
                }
            }
        }

        /// <summary>
        /// Chooses the tests that become rows: non-null, analyzed (AnalyzeTime set), whose report
        /// maps to one of exportReportTypes, and whose type is in SupportExportTestTypes. Results
        /// are sorted by AnalyzeTime. Null inputs give an empty list rather than an exception.
        /// </summary>
        private static List<ITest> GetSupportExportTests(ISample sample, List<ReportType> exportReportTypes)
        {
            if (sample == null || exportReportTypes == null)
            {
                return new List<ITest>();
            }

            return sample.Tests
                .Where(t => t != null && t.AnalyzeTime != null)
                .Where(t => exportReportTypes.Contains(t.Type.GetReport()))
                .Where(t => SupportExportTestTypes.Contains(t.Type))
                .OrderBy(t => t.AnalyzeTime)
                .ToList();
        }

        /// <summary>
        /// 写入测试结果
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="sample">样本对象</param>
        /// <param name="history"></param>
        /// <param name="test">测试对象</param>
        /// <param name="options">导出参数</param>
        /// <param name="customParams">自定义参数</param>
        public static void WriteSampleTestsValue(StreamWriter writer, ISample sample, ISampleHistory history, ITest test, SampleExportOptions options, List<string> customParams)
        {
            // Any null core argument writes nothing, not even a line end, so no blank row appears.
            if (null == writer || null == sample || null == test)
            {
                return;
            }

            if (null == options)
            {
                options = new SampleExportOptions()
                {
                    IsExportPatientInfo = true,
                    IsExportRepeatTest = true
                };
            }

            // Blocks are written in a fixed order. Blocks that do not apply are still padded with
            // WriteEmptyValue to their header width, so later cells keep their columns.
            try
            {
                WriteSampleInfo(writer, sample);

                WriteStateInfo(writer, test);

                // test.Report is read without a null check; a failure here goes to the catch
                // below.
                WriteAuditInfo(writer, test.Report.AuditInfo);

                WriteMicroCheckInfo(writer, test.MicroCheckVerifyInfo);

                //补测结果，补测项不导出患者信息
                if (options.IsExportPatientInfo && test.State == ResultType.Matched)
                {
                    // Patient info goes only on the matched row and only when enabled. Repeat rows
                    // and rows with patient export off get blank cells sized to
                    // GetPatientInfoHeaders.
                    WritePatientInfo(writer, sample);
                }
                else
                {
                    WriteEmptyValue(writer, SampleToCSVHeader.GetPatientInfoHeaders().Length);
                }

                //CBC+DIFF测试
                if (test.Type == TestType.BloodRoutine)
                {
                    // Only blood-routine tests fill the analysis block; CRP, SAA and smear rows
                    // leave those columns empty.
                    WriteAnalyzeInfo(writer, test);
                }
                else
                {
                    WriteEmptyValue(writer, SampleToCSVHeader.GetAnalyseInfoHeaders().Length);
                }

                WriteParamValue(writer, test.ParametersInCurrentUnit);

                // Micro-check results belong to the sample, not the test, so only the matched row
                // carries them; repeat rows are padded to the micro header width.
                if (test.State == ResultType.Matched)
                {
                    WriteMicroParamValue(writer, sample);
                }
                else
                {
                    WriteEmptyValue(writer, SampleToCSVHeader.GetMicroHeaders().Length);
                }

                // At most one of these three is non-null, since each helper returns the test only
                // when its type matches. A CRP test gives (null, test, null); a smear test gives
                // three nulls.
                var bloodRoutineTest = GetBloodRoutineTest(test);
                var crpTest = GetCrpTest(test);
                var saaTest = GetSaaTest(test);

                WriteAlertValue(writer, bloodRoutineTest, crpTest, saaTest);

                // Custom parameter cells are added only to the matched row, and only when a list
                // is supplied.
                if (null != customParams && (test.State == ResultType.Matched))
                {
                    WriteCustomParamValue(writer, customParams, sample.CustomParamResult);
                }

                CsvFileWriter.WriteLineEnd(writer);
            }
            catch (Exception ex)
            {
                // Every exception is logged. Critical ones are rethrown, which stops
                // WriteCvsValue. Other ones end the line here, so the partial row is closed and
                // the next test starts on a new line.
                Logger.ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                CsvFileWriter.WriteLineEnd(writer);
            }
        }

        /// <summary>
        /// 写入参数的值
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="parameters">参数集合</param>
        public static void WriteParamValue(StreamWriter writer, Parameters parameters)
        {
            // Writes one cell per id in GetParamHeaders, the same order as the header. A missing
            // parameter still takes its cell, formatted from a null result.
            if (null == writer)
            {
                return;
            }

            try
            {
                string[] headers = SampleToCSVHeader.GetParamHeaders();
                for (int i = 0; i < headers.Length; i++)
                {
                    // Parameters are matched by exact Name; if duplicates exist, the first one is
                    // used.
                    var param = parameters.FirstOrDefault(p => p.Name == headers[i]);
                    UnitConvertInfo unitConvertInfo = null;
                    if (param != null)
                    {
                        // Unit conversion info is chosen by parameter name and the parameter's
                        // current unit, so the value is formatted for the unit it is shown in. If
                        // no match is found, FormatParamValue receives null info.
                        unitConvertInfo =
                            UnitConvertInfoCollection.Instance.Infos.FirstOrDefault(
                                p => p.ParamName == param.Name && p.Unit == param.Unit);
                    }
                    CsvFileWriter.WriteSingleField(writer,
                        ParamObject.FormatParamValue(unitConvertInfo, param == null ? null : param.Result), false);
                }
            }
            catch (ArgumentNullException ex)
            {
                // An ArgumentNullException during the loop is logged and swallowed, and the
                // parameter cells not yet written are skipped for this row.
                Logger.ExceptionLogger.RecordInfo(ex);
            }
        }

        /// <summary>
        /// 写入A200i自定义参数的值
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="exportCustomParams">待导出的自定义参数列表</param>
        /// <param name="parameters">参数集合</param>
        public static void WriteCustomParamValue(StreamWriter writer, List<string> exportCustomParams, List<CustomParamObject> parameters)
        {
            // With no writer or no custom list nothing is written; this fits the header, which
            // also adds no custom columns for a null list.
            if (null == writer)
            {
                return;
            }
            if (null == exportCustomParams)
            {
                return;
            }

            foreach (string customParam in exportCustomParams)
            {
                // Results are matched by the export name from CustomParamExportHelper, not the
                // stored name, so they line up with the names written in the header.
                CustomParamObject param = parameters.FirstOrDefault(p => CustomParamExportHelper.GetExportParamName(p.ParamName) == customParam);
                // First cell is the formatted result; when no result matches, a null result and
                // precision -1 are passed.
                CsvFileWriter.WriteSingleField(writer, CustomParamObject.FormatParamValue(param == null ? null : param.Result, param == null ? -1 : param.Precision));
                // Second cell is CustomParamExportHelper's export form of the same parameter,
                // which may be null. Together with the line above this gives the two cells per
                // name in the header.
                CsvFileWriter.WriteSingleField(writer, CustomParamExportHelper.ExportParam(param), false);
            }
        }

        /// <summary>
        /// 写入微量检查的值
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="sample"></param>
        public static void WriteMicroParamValue(StreamWriter writer, ISample sample)
        {
            // Without a sample nothing is written, and this block gives no padding.
            if (null == writer || null == sample)
            {
                return;
            }

            try
            {
                string value;

                // Keys are walked in map order, skipping "Other"; CreateMicroParameters walks the
                // same keys the same way to read them back.
                foreach (string id in MicroCheckParaNameWords.ParamIdsMap.Keys)
                {
                    if (id == "Other")
                    {
                        continue;
                    }
                    value = string.Empty;
                    var param = sample.MicroCheckResult.FirstOrDefault(p => p.Name == id);
                    // A missing or blank result gives an empty cell, keeping the column.
                    if (param != null && param.Result != null && param.Result.ToString() != string.Empty)
                    {
                        // The stored result is re-parsed as a double and written with one decimal
                        // plus a percent sign; 12.34 becomes "12.3%". CreateMicroParameters strips
                        // the "%" to read it back.
                        value = double.Parse(param.Result.ToString()).ToString("F1") + "%";
                    }
                    CsvFileWriter.WriteSingleField(writer, value, false);
                }
            }
            catch (ArgumentNullException ex)
            {
                Logger.ExceptionLogger.RecordInfo(ex);
            }
        }

        /// <summary>
        /// 写入警报的值
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="rbTest"></param>
        /// <param name="crpTest"></param>
        /// <param name="saaTest"></param>
        public static void WriteAlertValue(StreamWriter writer, ITest rbTest, ITest crpTest, ITest saaTest)
        {
            // Always five cells in header order. Each test argument may be null; which one is set
            // depends on the row's test type.
            if (null == writer)
            {
                return;
            }

            try
            {
                // The order WBC, RBC, PLT, CRP, SAA must match the flag headers in WriteCvsHeader
                // and the read order in CreateRoutineBloodAlter, CreateCrpAlter and CreateSaaAlert.
                CsvFileWriter.WriteSingleField(writer, AlterHelper.GetAlertString(InstrumentService.Instance.GetAlarms(rbTest, CellSeriesType.WBC)), false);
                // Blood-routine alarms are split into three cells by cell series (WBC, RBC, PLT),
                // each turned into text by AlterHelper.GetAlertString.
                CsvFileWriter.WriteSingleField(writer, AlterHelper.GetAlertString(InstrumentService.Instance.GetAlarms(rbTest, CellSeriesType.RBC)), false);
                CsvFileWriter.WriteSingleField(writer, AlterHelper.GetAlertString(InstrumentService.Instance.GetAlarms(rbTest, CellSeriesType.PLT)), false);
                // CRP and SAA alarms are read with CellSeriesType.None, giving one cell each.
                CsvFileWriter.WriteSingleField(writer, AlterHelper.GetAlertString(InstrumentService.Instance.GetAlarms(crpTest, CellSeriesType.None)), false);
                CsvFileWriter.WriteSingleField(writer, AlterHelper.GetAlertString(InstrumentService.Instance.GetAlarms(saaTest, CellSeriesType.None)), false);
            }
            catch (ArgumentNullException ex)
            {
                // An ArgumentNullException is logged, and the remaining alarm cells for this row
                // are skipped.
                Logger.ExceptionLogger.RecordInfo(ex);
            }
        }

        #region Reader

        /// <summary>
        /// 构造一个样本
        /// </summary>
        /// <param name="str">数据流</param>
        public static ISample CreateSampleFromStr(string str)
        {
            // Rebuilds one sample from one exported line.
            ISample sample = null;
            // Empty entries are removed after splitting, so each builder's fixed index only
            // matches the header layout when every field yields a non-empty entry. Each builder
            // finds its offset independently, so the calls below can run in any order.
            var txts = str.Split(new string[] { Split }, StringSplitOptions.RemoveEmptyEntries);
            //样本信息 报告信息
            SampleInfo sampleInfo = new SampleInfo();
            ReportObservationInfo observationInfo = new ReportObservationInfo();
            FillSampleInfo(sampleInfo, observationInfo, txts);
            //病人信息
            PatientInfo patientInfo = CreatePatientInfo(txts);
            //血常规分析信息
            AnalyseInfo bloodRoutineAnalyseInfo = CreateAnalyseInfo(txts);
            //C反应蛋白分析信息
            CrpAnalyseInfo crpAnalyseInfo = CreateCrpAnalyseInfo(txts);
            //血清淀粉样蛋白A分析信息
            AnalyseInfo saaAnalyseInfo = CreateSaaAnalyseInfo(txts);
            //涂片分析信息
            SmearAnalyseInfo smstAnalyseInfo = CreateSmstAnalyseInfo(txts);
            //参数
            Parameters parameters = CreateParamters(txts);
            // Micro results are kept apart from the test parameters and passed to the factory on
            // their own.
            Parameters microParameters = CreateMicroParameters(txts);
            //警报
            AbnormalAlarm bloodRoutineAlert = CreateRoutineBloodAlter(txts);
            AbnormalAlarm crpAlert = CreateCrpAlter(txts);
            AbnormalAlarm saaAlert = CreateSaaAlert(txts);

            // The direct-transmit QC flag is worked out from the imported sample id, so
            // FillSampleInfo must run before this line.
            bool isDirectTransmitQCSample = ApplicationsHelper.IsDirectTransmitQCSample(sampleInfo.SampleID);

            // Parsed parameters are split by test type into blood-routine, CRP and SAA sets. The
            // other slots get empty Parameters, empty GraphData and an empty string list, so
            // imported samples carry no graph data.
            sample = SampleFactory.Instance.Create(sampleInfo, patientInfo, observationInfo, new Parameters(), microParameters, bloodRoutineAnalyseInfo, crpAnalyseInfo,
                saaAnalyseInfo, smstAnalyseInfo, new GraphData(), Parameters.GetParameters(parameters, TestType.BloodRoutine), bloodRoutineAlert, Parameters.GetParameters(parameters, TestType.Crp), crpAlert, Parameters.GetParameters(parameters, TestType.SAA), saaAlert, new List<string>(), isDirectTransmitQCSample);
            return sample;
        }

        /// <summary>
        /// 获取路由字符串
        /// </summary>
        /// <param name="history">样本历史记录</param>
        /// <returns>路由字符串</returns>
        private static string GetRouteResult(ISampleHistory history)
        {
            // No history gives an empty route text.
            if (null == history)
            {
                return string.Empty;
            }

            //取自动审核路由项
            HistoryRoute autoRoutePoint;
            // The auto-audit route result is checked as an exact value first, then as bit flags,
            // so later checks apply only when the first two did not match.
            var result = history.GetAutoAuditHistoryRoute(out autoRoutePoint);
            //自动审核
            if (result == RouteResult.AutoAudit)
            {
                return ResManager.GetStrOrId("IDS_SET_AUTO_AUDIT");
            }

            //手动审核
            if (result == RouteResult.ManualAudit)
            {
                return ResManager.GetStrOrId("IDS_SAMPLE_FLOW_MANUAL_VALIDATE");
            }

            //涂片
            if ((result & RouteResult.MicroAudit) == RouteResult.MicroAudit)
            {
                return ResManager.GetStrOrId("IDS_STATE_SMEARING");
            }

            //重做
            if ((result & RouteResult.Rerun) == RouteResult.Rerun)
            {
                return ResManager.GetStrOrId("IDS_SAMPLE_STATUS_REANALYSIS");
            }

            // Values that match none of the cases give an empty string rather than a default
            // label.
            return string.Empty;
        }

        /// <summary>
        /// 根据数据流生成<see cref="AnalyseInfo"/>
        /// </summary>
        /// <param name="array">数据流</param>
        /// <returns><see cref="AnalyseInfo"/></returns>
        public static AnalyseInfo CreateAnalyseInfo(string[] array)
        {
            // Blood-routine analysis block starts right after the sample and patient blocks.
            AnalyseInfo bloodRoutineAnalyseInfo = new AnalyseInfo();
            // Reads seven cells in order: tester, sample mode, blood mode, analysis mode, analysis
            // time, instrument type and serial number. Each ++vectorPos moves to the next cell.
            int vectorPos = SampleToCSVHeader.GetSampleInfoHeaders().Length + SampleToCSVHeader.GetPatientInfoHeaders().Length;
            bloodRoutineAnalyseInfo.Tester = GetValue(array[vectorPos]);
            bloodRoutineAnalyseInfo.SampleMode = EnumHelper.GetSampleModeFromStr(GetValue(array[++vectorPos]));
            bloodRoutineAnalyseInfo.BloodMode = EnumHelper.GetBloodModeFromStr(GetValue(array[++vectorPos]));
            bloodRoutineAnalyseInfo.AnalyseMode = AnalyzeModeWords.GetModeFromLocalizedString(GetValue(array[++vectorPos]));
            // The time is parsed only when the cell is non-empty, so a blank cell leaves
            // AnalyseTime unset.
            if (!string.IsNullOrEmpty(GetValue(array[++vectorPos])))
            {
                bloodRoutineAnalyseInfo.AnalyseTime = DateTimeHelper.Parse(GetValue(array[vectorPos]));
            }
            InstrumentType instrumentType;
            // If the instrument name cannot be parsed, TryParse leaves the enum's default value,
            // which is then stored.
            Enum.TryParse(GetValue(array[++vectorPos]), out instrumentType);
            bloodRoutineAnalyseInfo.InstrumentType = instrumentType;
            bloodRoutineAnalyseInfo.InstrumentSerialNo = GetValue(array[++vectorPos]);
            return bloodRoutineAnalyseInfo;
        }

        /// <summary>
        /// 根据数据流生成<see cref="AnalyseInfo"/>
        /// </summary>
        /// <param name="array">数据流</param>
        /// <returns><see cref="AnalyseInfo"/></returns>
        public static CrpAnalyseInfo CreateCrpAnalyseInfo(string[] array)
        {
            CrpAnalyseInfo crpAnalyseInfo = new CrpAnalyseInfo();
            // CRP block starts after the sample, patient and blood-routine analysis blocks.
            // AnalyseMode is fixed to "CRP" rather than read from a cell.
            int vectorPos = SampleToCSVHeader.GetSampleInfoHeaders().Length + SampleToCSVHeader.GetPatientInfoHeaders().Length + SampleToCSVHeader.GetAnalyseInfoHeaders().Length;
            crpAnalyseInfo.Tester = GetValue(array[vectorPos]);
            crpAnalyseInfo.AnalyseMode = "CRP";
            crpAnalyseInfo.SampleMode = EnumHelper.GetSampleModeFromStr(GetValue(array[++vectorPos]));
            crpAnalyseInfo.BloodMode = EnumHelper.GetBloodModeFromStr(GetValue(array[++vectorPos]));
            // Skips the analysis-mode cell (offset 3). Rack and tube are read at offsets 4 and 5,
            // time at 6, instrument at 7 and serial at 8.
            vectorPos++;
            int id;
            // Rack and tube are parsed from the raw cell without GetValue; a blank or lone-quote
            // cell fails TryParse and leaves the id unset.
            if (int.TryParse(array[++vectorPos], out id))
            {
                crpAnalyseInfo.RackID = id;
            }
            if (int.TryParse(array[++vectorPos], out id))
            {
                crpAnalyseInfo.TubeID = id;
            }

            if (!string.IsNullOrEmpty(GetValue(array[++vectorPos])))
            {
                crpAnalyseInfo.AnalyseTime = DateTimeHelper.Parse(GetValue(array[vectorPos]));
            }
            InstrumentType instrumentType;
            Enum.TryParse(GetValue(array[++vectorPos]), out instrumentType);
            crpAnalyseInfo.InstrumentType = instrumentType;
            crpAnalyseInfo.InstrumentSerialNo = GetValue(array[++vectorPos]);
            return crpAnalyseInfo;
        }

        /// <summary>
        /// 根据数据流生成<see cref="AnalyseInfo"/>
        /// </summary>
        /// <param name="array">数据流</param>
        /// <returns><see cref="AnalyseInfo"/></returns>
        public static AnalyseInfo CreateSaaAnalyseInfo(string[] array)
        {
            AnalyseInfo saaAnalyseInfo = new AnalyseInfo();
            // SAA block follows the CRP block. Unlike CRP, it reads its analysis mode from offset
            // 3 before rack (4) and tube (5).
            int vectorPos = SampleToCSVHeader.GetSampleInfoHeaders().Length + SampleToCSVHeader.GetPatientInfoHeaders().Length + SampleToCSVHeader.GetAnalyseInfoHeaders().Length + SampleToCSVHeader.GetCrpAnalyseInfoHeaders().Length;
            saaAnalyseInfo.Tester = GetValue(array[vectorPos]);
            saaAnalyseInfo.SampleMode = EnumHelper.GetSampleModeFromStr(GetValue(array[++vectorPos]));
            saaAnalyseInfo.BloodMode = EnumHelper.GetBloodModeFromStr(GetValue(array[++vectorPos]));
            saaAnalyseInfo.AnalyseMode = AnalyzeModeWords.GetModeFromLocalizedString(GetValue(array[++vectorPos]));
            int id;
            if (int.TryParse(array[++vectorPos], out id))
            {
                saaAnalyseInfo.RackID = id;
            }
            if (int.TryParse(array[++vectorPos], out id))
            {
                saaAnalyseInfo.TubeID = id;
            }
            // A time cell that fails to parse sets AnalyseTime to null instead of throwing; a
            // blank cell leaves it untouched.
            if (!string.IsNullOrEmpty(GetValue(array[++vectorPos])))
            {
                DateTime time = DateTimeHelper.Now;
                if (DateTimeHelper.TryParse(GetValue(array[vectorPos]), out time))
                {
                    saaAnalyseInfo.AnalyseTime = time;
                }
                else
                {
                    saaAnalyseInfo.AnalyseTime = null;
                }
            }
            InstrumentType instrumentType;
            // An instrument cell that fails to parse is replaced by a fixed default instrument
            // type rather than the enum default.
            bool parseResult = Enum.TryParse(GetValue(array[++vectorPos]), out instrumentType);
            saaAnalyseInfo.InstrumentType = parseResult ? instrumentType : InstrumentType.BC7500BCS;
            saaAnalyseInfo.InstrumentSerialNo = GetValue(array[++vectorPos]);
            return saaAnalyseInfo;
        }

        /// <summary>
        /// 根据数据流生成<see cref="AnalyseInfo"/>
        /// </summary>
        /// <param name="array">数据流</param>
        /// <returns><see cref="AnalyseInfo"/></returns>
        public static SmearAnalyseInfo CreateSmstAnalyseInfo(string[] array)
        {
            SmearAnalyseInfo smstAnalyseInfo = new SmearAnalyseInfo();
            // Smear block is last among the analysis blocks, after the SAA block. AnalyseMode is
            // fixed to "SMST".
            int vectorPos = SampleToCSVHeader.GetSampleInfoHeaders().Length + SampleToCSVHeader.GetPatientInfoHeaders().Length + SampleToCSVHeader.GetAnalyseInfoHeaders().Length + SampleToCSVHeader.GetCrpAnalyseInfoHeaders().Length + SampleToCSVHeader.GetSaaAnalyseInfoHeaders().Length;
            smstAnalyseInfo.Tester = GetValue(array[vectorPos]);
            smstAnalyseInfo.AnalyseMode = "SMST";
            // Offsets 1–3 (sample mode, blood mode, analysis mode) are skipped because smear
            // analysis uses none of them; rack is read at offset 4.
            vectorPos++;
            vectorPos++;
            vectorPos++;
            int id;
            if (int.TryParse(array[++vectorPos], out id))
            {
                smstAnalyseInfo.RackID = id;
            }
            if (int.TryParse(array[++vectorPos], out id))
            {
                smstAnalyseInfo.TubeID = id;
            }
            if (!string.IsNullOrEmpty(GetValue(array[++vectorPos])))
            {
                smstAnalyseInfo.AnalyseTime = DateTimeHelper.Parse(GetValue(array[vectorPos]));
            }
            InstrumentType instrumentType;
            Enum.TryParse(GetValue(array[++vectorPos]), out instrumentType);
            smstAnalyseInfo.InstrumentType = instrumentType;
            smstAnalyseInfo.InstrumentSerialNo = GetValue(array[++vectorPos]);
            return smstAnalyseInfo;
        }

        /// <summary>
        /// 根据数据流生成<see cref="PatientInfo"/>
        /// </summary>
        /// <param name="array">数据流</param>
        /// <returns><see cref="PatientInfo"/></returns>
        public static PatientInfo CreatePatientInfo(string[] array)
        {
            PatientInfo patientInfo = new PatientInfo();
            // Patient block starts right after the sample-info block. Its cells are read one after
            // another: type, id, name, last name, gender, birthday, age, age type, charge type,
            // department, bed, diagnosis and area.
            int vectorPos = SampleToCSVHeader.GetSampleInfoHeaders().Length;
            patientInfo.PatientType = GetValue(array[vectorPos]);
            patientInfo.PatientID = GetValue(array[++vectorPos]);
            patientInfo.PatientName = GetValue(array[++vectorPos]);
            patientInfo.PatientLastName = GetValue(array[++vectorPos]);
            patientInfo.Gender = GetValue(array[++vectorPos]);
            if (!string.IsNullOrEmpty(GetValue(array[++vectorPos])))
            {
                patientInfo.Birthday = DateTimeHelper.Parse(GetValue(array[vectorPos]));
            }
            // Age is parsed only when present, using double.Parse with the current culture; a
            // non-numeric cell throws to the caller.
            if (!string.IsNullOrEmpty(GetValue(array[++vectorPos])))
            {
                patientInfo.Age = double.Parse(GetValue(array[vectorPos]));
            }
            patientInfo.AgeType = EnumHelper.GetAgeType(GetValue(array[++vectorPos]));
            patientInfo.ChargeType = GetValue(array[++vectorPos]);
            patientInfo.Department = GetValue(array[++vectorPos]);
            patientInfo.BedNo = GetValue(array[++vectorPos]);
            // Restores line breaks that the writer swapped for ReplaceStr to keep the diagnosis in
            // one cell.
            patientInfo.Diagnosis = GetValue(array[++vectorPos]).Replace(ReplaceStr, Environment.NewLine);
            patientInfo.PatientArea = GetValue(array[++vectorPos]);
            return patientInfo;
        }

        /// <summary>
        /// 根据数据流生成<see cref="SampleInfo"/>
        /// </summary>
        /// <param name="sampleInfo">样本信息</param>
        /// <param name="observationInfo">报告附注</param>
        /// <param name="array">数据流</param>
        /// <returns><see cref="SampleInfo"/></returns>
        internal static SampleInfo FillSampleInfo(SampleInfo sampleInfo, ReportObservationInfo observationInfo, string[] array)
        {
            // Sample info is the first block, at index 0. The caller's objects are filled in
            // place; observationInfo gets the remark, and the same sampleInfo instance is
            // returned.
            int vectorPos = 0;
            sampleInfo.SampleID = GetValue(array[vectorPos]);
            // Creation time is parsed with no empty check, unlike the sampling and submission
            // times below, which stay unset when blank.
            sampleInfo.CreateTime = DateTimeHelper.Parse(GetValue(array[++vectorPos]));
            if (!string.IsNullOrEmpty(GetValue(array[++vectorPos])))
            {
                sampleInfo.SampleTime = DateTimeHelper.Parse(GetValue(array[vectorPos]));
            }
            if (!string.IsNullOrEmpty(GetValue(array[++vectorPos])))
            {
                sampleInfo.SubmissionTime = DateTimeHelper.Parse(GetValue(array[vectorPos]));
            }
            sampleInfo.Submiter = GetValue(array[++vectorPos]);
            sampleInfo.SpecimenType = GetValue(array[++vectorPos]);
            // The remark is stored on the report observation, not the sample, with ReplaceStr
            // turned back into line breaks.
            observationInfo.Remark = GetValue(array[++vectorPos]).Replace(ReplaceStr, Environment.NewLine);
            sampleInfo.RefGroup = GetValue(array[++vectorPos]);
            sampleInfo.ItemType = EnumHelper.GetItemTypeFromStr(GetValue(array[++vectorPos]));
            sampleInfo.SerialNumber = GetValue(array[++vectorPos]);
            return sampleInfo;
        }

        /// <summary>
        /// 根据数据流生成<see cref="Parameters"/>
        /// </summary>
        /// <param name="array">数据流</param>
        /// <returns><see cref="Parameters"/></returns>
        public static Parameters CreateParamters(string[] array)
        {
            Parameters parameters = new Parameters();
            string[] paramIds = SampleToCSVHeader.GetParamHeaders();
            // Parameters start right after the solid header columns and take two cells each:
            // result, then unit. The third id reads solid+4 and solid+5.
            int vectorPos = SampleToCSVHeader.GetSolidHeaders().Length;
            foreach (var id in paramIds)
            {
                string resultStr = GetValue(array[vectorPos]);
                string unit = GetValue(array[vectorPos + 1]);
                // ImportParam gets the id, no name, the unit and the raw result text; a null
                // return means the cells gave no usable parameter, and it is skipped.
                var param = ParamObject.ImportParam(id, null, unit, resultStr);
                if (param != null)
                {
                    parameters.Add(param);
                }
                // The step is two cells even when the parameter was skipped, so later ids keep
                // their positions.
                vectorPos += 2;
            }
            return parameters;
        }

        /// <summary>
        /// 根据数据流生成微量检测结果<see cref="Parameters"/>
        /// </summary>
        /// <param name="array">数据流</param>
        /// <returns><see cref="Parameters"/></returns>
        public static Parameters CreateMicroParameters(string[] array)
        {
            Parameters parameters = new Parameters();
            var ids = MicroCheckParaNameWords.ParamIdsMap.Keys;
            // Micro results start after the solid columns and two cells per parameter, one cell
            // per non-"Other" micro key.
            int vectorPos = SampleToCSVHeader.GetSolidHeaders().Length + SampleToCSVHeader.GetParamHeaders().Length * 2;
            foreach (var id in ids)
            {
                if (id == "Other")
                {
                    continue;
                }
                string resultStr = GetValue(array[vectorPos]);
                if (!string.IsNullOrEmpty(resultStr))
                {
                    var param = new ParamObject();
                    param.Name = id;
                    // Strips the percent sign added on export and parses with the current culture;
                    // "12.3%" becomes 12.3.
                    param.Result = double.Parse(resultStr.Replace("%", string.Empty));
                    if (param != null)
                    {
                        parameters.Add(param);
                    }
                }
                // Advances even for blank cells, so each key stays tied to its own column.
                vectorPos++;
            }
            return parameters;
        }

        /// <summary>
        /// 生成血常规警报
        /// </summary>
        /// <param name="array">数据流</param>
        /// <returns><see cref="AbnormalAlarm"/></returns>
        public static AbnormalAlarm CreateRoutineBloodAlter(string[] array)
        {
            AbnormalAlarm bloodRoutineAlert = new AbnormalAlarm();
            // Alarm cells start after the solid, parameter (two cells each) and micro columns. The
            // first three cells (WBC, RBC, PLT) are decoded and merged into one blood-routine
            // alarm set.
            int vectorPos = SampleToCSVHeader.GetSolidHeaders().Length + SampleToCSVHeader.GetParamHeaders().Length * 2 + SampleToCSVHeader.GetMicroHeaders().Length;
            byte[] wbcAlert = AlterHelper.GetAlertsFromStr(GetValue(array[vectorPos]));
            byte[] rbcAlert = AlterHelper.GetAlertsFromStr(GetValue(array[++vectorPos]));
            byte[] pltAlert = AlterHelper.GetAlertsFromStr(GetValue(array[++vectorPos]));
            // Joins the three arrays pairwise, WBC with RBC and then with PLT, before they are
            // stored.
            var bloodRoutineAlerts = AbnormalAlarm.Join(wbcAlert, rbcAlert);
            bloodRoutineAlerts = AbnormalAlarm.Join(bloodRoutineAlerts, pltAlert);
            bloodRoutineAlert.SetAlarms(bloodRoutineAlerts);
            return bloodRoutineAlert;
        }

        /// <summary>
        /// Crp警报生成
        /// </summary>
        /// <param name="array">数据流</param>
        /// <returns><see cref="AbnormalAlarm"/></returns>
        public static AbnormalAlarm CreateCrpAlter(string[] array)
        {
            AbnormalAlarm crpAlert = new AbnormalAlarm();
            int vectorPos = SampleToCSVHeader.GetSolidHeaders().Length + SampleToCSVHeader.GetParamHeaders().Length * 2 + SampleToCSVHeader.GetMicroHeaders().Length;
            // Two increments skip WBC and RBC, and the pre-increment in the read below skips PLT,
            // so the CRP cell is at offset 3 from the alarm base.
            vectorPos++;
            vectorPos++;
            byte[] crpAlert1 = AlterHelper.GetAlertsFromStr(GetValue(array[++vectorPos]));
            crpAlert.SetAlarms(crpAlert1);
            return crpAlert;
        }

        /// <summary>
        /// Saa警报生成
        /// </summary>
        /// <param name="array">数据流</param>
        /// <returns><see cref="AbnormalAlarm"/></returns>
        public static AbnormalAlarm CreateSaaAlert(string[] array)
        {
            AbnormalAlarm saaAlert = new AbnormalAlarm();
            int vectorPos = SampleToCSVHeader.GetSolidHeaders().Length + SampleToCSVHeader.GetParamHeaders().Length * 2 + SampleToCSVHeader.GetMicroHeaders().Length;
            // Four increments move from WBC to SAA, the fifth alarm cell at offset 4; the read
            // uses vectorPos without another increment.
            vectorPos++;
            vectorPos++;
            vectorPos++;
            vectorPos++;
            byte[] saaAlarms = AlterHelper.GetAlertsFromStr(GetValue(array[vectorPos]));
            saaAlert.SetAlarms(saaAlarms);
            return saaAlert;
        }
        #endregion

        #endregion

        #region private static method

        /// <summary>
        /// 写入多个空值
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="cout">数量</param>
        private static void WriteEmptyValue(StreamWriter writer, int cout)
        {
            if (null == writer)
            {
                return;
            }
            // Zero or negative counts write nothing; used to pad blocks that do not apply to a row
            // so columns stay aligned.
            if (cout <= 0)
            {
                return;
            }

            try
            {
                for (int i = 0; i < cout; i++)
                {
                    CsvFileWriter.WriteSingleField(writer, string.Empty, false);
                }
            }
            catch (ArgumentNullException ex)
            {
                Logger.ExceptionLogger.RecordInfo(ex);
            }
        }

        /// <summary>
        /// 写入分析信息（若无分析时间则全部为空）
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="test">测试对象</param>
        private static void WriteAnalyzeInfo(StreamWriter writer, ITest test)
        {
            if (null == writer)
            {
                return;
            }

            try
            {
                // A null test gives a fresh AnalyseInfo, whose unset time blanks every cell.
                // Otherwise test.AnalyseInfo is cast to AnalyseInfo, which throws for other
                // analysis-info types; WriteSampleTestsValue calls this only for blood-routine
                // tests.
                var analyseInfo = test == null ? new AnalyseInfo() : (AnalyseInfo)test.AnalyseInfo;
                // Analysis time is the gate for the whole block: with no time, all seven cells are
                // written empty, but the cell count stays the same.
                var isValidAnalyseTime = analyseInfo.AnalyseTime;

                //写入检测者

                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue ? string.Empty : analyseInfo.Tester, false);

                //写入样本模式
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue ? string.Empty : EnumHelper.GetSampleModeString(analyseInfo.SampleMode), false);

                //写入血样模式
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue ? string.Empty : EnumHelper.GetBloodModeString(analyseInfo.BloodMode), false);

                //写入分析模式（此处要用当前设备实际支持的分析模式判断，一个血样模式下有多种分析时，才导出，别的不导出）
                var instrument = InstrumentService.GetConfigTalbe(analyseInfo.InstrumentType);
                // The analysis mode is written only when the instrument's first blood-mode entry
                // supports more than one analysis mode. An entry with a single mode, or no entries
                // at all, gives an empty cell.
                if (instrument.BloodModeAnalyseModeEntries.Length > 0
                    && instrument.BloodModeAnalyseModeEntries[0].SupportAnalyseMode.Length > 1)
                {
                    CsvFileWriter.WriteSingleField(writer,
                        !isValidAnalyseTime.HasValue
                            ? string.Empty
                            : ResManager.GetStrOrId(AnalyzeModeWords.GetIds(analyseInfo.AnalyseMode))
                        , false);
                }
                else
                {
                    CsvFileWriter.WriteSingleField(writer, string.Empty, false);
                }

                //写入分析时间
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue
                        ? string.Empty
                        : analyseInfo.AnalyseTime.Value.ToString()
                    , false);

                //写设备型号
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue ? string.Empty : analyseInfo.InstrumentType.ToString(), false);
                //写设备序列号
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue ? string.Empty : analyseInfo.InstrumentSerialNo, false);
            }
            catch (ArgumentNullException ex)
            {
                Logger.ExceptionLogger.RecordInfo(ex);
            }
        }

        /// <summary>
        /// 写入病人信息
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="sample">样本对象</param>
        private static void WritePatientInfo(StreamWriter writer, ISample sample)
        {
            // Writes eight cells: name, id, animal type, owner name, gender, age, age type and
            // diagnosis. A null sample writes no cells.
            if (null == writer || null == sample)
            {
                return;
            }

            try
            {
                PatientInfo patientInfo = sample.PatientInfo;
                CsvFileWriter.WriteSingleField(writer, patientInfo.PatientName, false);
                CsvFileWriter.WriteSingleField(writer, patientInfo.PatientID, false);
                CsvFileWriter.WriteSingleField(writer, patientInfo.AnimalType, false);
                CsvFileWriter.WriteSingleField(writer, patientInfo.OwnerName, false);
                CsvFileWriter.WriteSingleField(writer, patientInfo.Gender, false);
                CsvFileWriter.WriteSingleField(writer,
                    !patientInfo.Age.HasValue ? string.Empty : patientInfo.Age.Value.ToString(), false);
                CsvFileWriter.WriteSingleField(writer, EnumHelper.GetAgeTypeStr(patientInfo.AgeType), false);
                // Line breaks in the diagnosis become ReplaceStr so a multi-line diagnosis does
                // not break the row.
                CsvFileWriter.WriteSingleField(writer,
                    patientInfo.Diagnosis.Replace(Environment.NewLine, ReplaceStr), false);
            }
            catch (ArgumentNullException ex)
            {
                Logger.ExceptionLogger.RecordInfo(ex);
            }
        }

        /// <summary>
        /// 写入样本基本信息
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="sample">样本对象</param>
        private static void WriteSampleInfo(StreamWriter writer, ISample sample)
        {
            if (null == writer || null == sample)
            {
                return;
            }

            try
            {
                // Writes six cells: sample id, reference group, sampling time, submission time,
                // submitter and the blood-routine report remark.
                SampleInfo sampleInfo = sample.SampleInfo;
                CsvFileWriter.WriteSingleField(writer, sampleInfo.SampleID, false);
                CsvFileWriter.WriteSingleField(writer, sampleInfo.RefGroup, false);
                CsvFileWriter.WriteSingleField(writer,
                    sampleInfo.SampleTime == null ? string.Empty : sampleInfo.SampleTime.Value.ToString(), false);
                CsvFileWriter.WriteSingleField(writer,
                    sampleInfo.SubmissionTime == null ? string.Empty : sampleInfo.SubmissionTime.Value.ToString(),
                    false);
                CsvFileWriter.WriteSingleField(writer, sampleInfo.Submiter, false);

                // The remark always comes from the blood-routine report, whatever the row's test
                // type; with no such report it is empty.
                string remarkInfo = GetRemarkInfo(sample, ReportType.BloodRoutine);
                CsvFileWriter.WriteSingleField(writer, remarkInfo.Replace(Environment.NewLine, ReplaceStr), false);
            }
            catch (ArgumentNullException ex)
            {
                Logger.ExceptionLogger.RecordInfo(ex);
            }
        }

        /// <summary>
        /// 写入状态信息
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="test">测试对象</param>
        private static void WriteStateInfo(StreamWriter writer, ITest test)
        {
            if (null == writer || null == test)
            {
                return;
            }

            try
            {
                //转发状态
                bool transformFlag = false;
                // The row counts as transmitted when its report is manually audited or reported,
                // or when the test's own transmit state is OK; any one of these is enough.
                if (SampleState.ManualAudited == test.Report.State ||
                    SampleState.Reported == test.Report.State ||
                    test.TransmitState == TransmitState.OK)
                {
                    transformFlag = true;
                }
                string transformFlagStr = ResManager.GetStrOrId(transformFlag ? "IDS_YES" : "IDS_NO");
                CsvFileWriter.WriteSingleField(writer, transformFlagStr, false);

                //写入打印状态
                string printStateStr = ResManager.GetStrOrId(test.PrintState == TestPrintState.HasPrinted ? "IDS_YES" : "IDS_NO");
                CsvFileWriter.WriteSingleField(writer, printStateStr, false);
            }
            catch (ArgumentNullException ex)
            {
                Logger.ExceptionLogger.RecordInfo(ex);
            }
        }

        /// <summary>
        /// 写入审核信息
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="auditInfo">审核信息</param>
        private static void WriteAuditInfo(StreamWriter writer, ReportAuditInfo auditInfo)
        {
            // A null audit info writes no cell at all; the block is not padded.
            if (null == writer || null == auditInfo)
            {
                return;
            }

            try
            {
                // Writes one cell: the auditor of the test's report.
                CsvFileWriter.WriteSingleField(writer, auditInfo.Auditer, false);
            }
            catch (ArgumentNullException ex)
            {
                Logger.ExceptionLogger.RecordInfo(ex);
            }
        }

        /// <summary>
        /// 写入微量检查校验信息
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="microCheckInfo">微量检查校验信息</param>
        private static void WriteMicroCheckInfo(StreamWriter writer, MicroCheckVerifyInfo microCheckInfo)
        {
            // A null verify info writes no cell; otherwise one cell with the micro-check verifier.
            if (null == writer || null == microCheckInfo)
            {
                return;
            }

            try
            {
                CsvFileWriter.WriteSingleField(writer, microCheckInfo.MicroCheckVerifier, false);
            }
            catch (ArgumentNullException ex)
            {
                Logger.ExceptionLogger.RecordInfo(ex);
            }
        }

        /// <summary>
        /// 获取样本的报告附注
        /// </summary>
        /// <returns>报告附注</returns>
        private static string GetRemarkInfo(ISample sample, ReportType reportType)
        {
            if (sample == null)
            {
                return string.Empty;
            }

            // Gets the report of the given type from the sample; with no such report the remark is
            // empty rather than null.
            var report = sample.GetReport(reportType);

            if (report != null)
            {
                return report.Remark;
            }

            return string.Empty;
        }

        /// <summary>
        /// 写入crp分析信息（若无分析时间则全为空）
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="test">测试对象</param>
        private static void WriteCrpAnalyseInfo(StreamWriter writer, ITest test)
        {
            if (null == writer)
            {
                return;
            }

            try
            {
                // Same gating as WriteAnalyzeInfo: without an analysis time every cell is empty.
                // The analysis-mode cell is always the localized CRP label, not a stored mode.
                var crpAnalyseInfo = test == null ? new CrpAnalyseInfo() : (CrpAnalyseInfo)test.AnalyseInfo;
                var isValidAnalyseTime = crpAnalyseInfo.AnalyseTime;
                // Rack and tube are written only when the time, the tube position and the id are
                // all present; each missing part gives an empty cell.
                var tubePosition = crpAnalyseInfo.TubePosition;

                //写入检测者
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue ? string.Empty : crpAnalyseInfo.Tester, false);

                //写入样本模式
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue ? string.Empty : EnumHelper.GetSampleModeString(crpAnalyseInfo.SampleMode), false);

                //写入血样模式
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue
                        ? string.Empty
                        : EnumHelper.GetBloodModeString(crpAnalyseInfo.BloodMode), false);

                //写入分析模式（CRP分析模式）
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue
                        ? string.Empty
                        : ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP")
                    , false);

                //写入试管托架位置号
                CsvFileWriter.WriteSingleField(writer,
                    isValidAnalyseTime.HasValue && tubePosition != null && tubePosition.RackID != null
                        ? tubePosition.RackID.ToString()
                        : string.Empty,
                    false);

                //写入托架位置号
                CsvFileWriter.WriteSingleField(writer,
                    isValidAnalyseTime.HasValue && tubePosition != null && tubePosition.TubeID != null
                        ? tubePosition.TubeID.ToString()
                        : string.Empty, false);

                //写入分析时间
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue
                        ? string.Empty
                        : crpAnalyseInfo.AnalyseTime.Value.ToString()
                    , false);


                //写设备型号
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue ? string.Empty : crpAnalyseInfo.InstrumentType.ToString(),
                    false);
                //写设备序列号
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue ? string.Empty : crpAnalyseInfo.InstrumentSerialNo, false);
            }
            catch (ArgumentNullException ex)
            {
                Logger.ExceptionLogger.RecordInfo(ex);
            }
        }

        /// <summary>
        /// 写入Smst分析信息（若无分析时间则全为空）
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="test">测试对象</param>
        private static void WriteSmstInfo(StreamWriter writer, ITest test)
        {
            if (null == writer)
            {
                return;
            }
            try
            {
                // Smear version of the analysis block. Sample and blood mode are written as their
                // None strings and the mode cell as the smearing label; all cells are empty when
                // there is no analysis time.
                var smstAnalyseInfo = test == null ? new SmearAnalyseInfo() : (SmearAnalyseInfo)test.AnalyseInfo;
                var isValidAnalyseTime = smstAnalyseInfo.AnalyseTime;
                var tubePosition = smstAnalyseInfo.TubePosition;

                //写入检测者
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue ? string.Empty : smstAnalyseInfo.Tester, false);

                //写入样本模式
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue ? string.Empty : EnumHelper.GetSampleModeString(SampleMode.None), false);

                //写入血样模式
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue
                        ? string.Empty
                        : EnumHelper.GetBloodModeString(BloodMode.None), false);

                //写入分析模式（涂片检测）
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue
                        ? string.Empty
                        : ResManager.GetStrOrId("IDS_STATE_SMEARING")
                    , false);

                //写入试管托架位置号
                CsvFileWriter.WriteSingleField(writer,
                    isValidAnalyseTime.HasValue && tubePosition != null && tubePosition.RackID != null
                        ? tubePosition.RackID.ToString()
                        : string.Empty,
                    false);

                //写入托架号
                CsvFileWriter.WriteSingleField(writer,
                    isValidAnalyseTime.HasValue && tubePosition != null && tubePosition.TubeID != null
                        ? tubePosition.TubeID.ToString()
                        : string.Empty, false);

                //写入分析时间
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue
                        ? string.Empty
                        : smstAnalyseInfo.AnalyseTime.Value.ToString()
                    , false);


                //写设备型号
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue ? string.Empty : smstAnalyseInfo.InstrumentType.ToString(),
                    false);
                //写设备序列号
                CsvFileWriter.WriteSingleField(writer,
                    !isValidAnalyseTime.HasValue ? string.Empty : smstAnalyseInfo.InstrumentSerialNo, false);
            }
            catch (ArgumentNullException ex)
            {
                Logger.ExceptionLogger.RecordInfo(ex);
            }
        }

        /// <summary>
        /// 写入样本的警报标志（RBC，WBC，PLT）
        /// </summary>
        /// <param name="writer">文件流对象</param>
        /// <param name="alerts">警报集合</param>
        private static void WriteSampleAlertFlags(StreamWriter writer, List<AbnormalAlert> alerts)
        {
            if (null == writer)
            {
                return;
            }

            try
            {
                // Reduces the alert list to one alert type and writes its display text in a single
                // cell.
                AbnormalAlertType type = SampleOperateService.Instance.GetAbnormalAlertsType(alerts);
                string typeStr = SampleOperateService.Instance.GetAbnormalAlertTypeStr(type);
                CsvFileWriter.WriteSingleField(writer, typeStr, false);
            }
            catch (ArgumentNullException ex)
            {
                Logger.ExceptionLogger.RecordInfo(ex);
            }
        }

        #region Reader

        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="value">原始值</param>
        /// <returns>格式化结果</returns>
        private static string GetValue(string value)
        {
            // A field that is only a double quote is read as empty; any other text, including
            // whitespace, is returned unchanged.
            if (value == "\"")
            {
                return string.Empty;
            }
            return value;
        }

        /// <summary>
        /// 获取血常规检测集合结果
        /// </summary>
        /// <param name="test">检测对象</param>
        /// <returns>血常规检测结果</returns>
        private static ITest GetBloodRoutineTest(ITest test)
        {
            // Returns the test only if it is blood routine, else null; WriteAlertValue relies on
            // this to give null for other types.
            if (test != null && test.Type == TestType.BloodRoutine)
            {
                return test;
            }
            return null;
        }

        /// <summary>
        /// 获取C反应蛋白检测集合结果
        /// </summary>
        /// <param name="test">检测对象</param>
        /// <returns>Crp检测结果</returns>
        private static ITest GetCrpTest(ITest test)
        {
            // Returns the test only for CRP, otherwise null.
            if (test != null && test.Type == TestType.Crp)
            {
                return test;
            }
            return null;
        }

        /// <summary>
        /// 获取血清淀粉样蛋白A检测集合结果
        /// </summary>
        /// <param name="test">检测对象</param>
        /// <returns>SAA检测结果</returns>
        private static ITest GetSaaTest(ITest test)
        {
            // Returns the test only for SAA, otherwise null.
            if (test != null && test.Type == TestType.SAA)
            {
                return test;
            }
            return null;
        }

        #endregion

        #endregion
    }
}
