/*
 * The query side of the sample management app. Each public method resolves a sample, a work-day
 * query or a set of instrument and report types. It then hands the work to a singleton service
 * (WorkDaySamplesQuerier, AnalyzeService, InstrumentService, LisActivateService, ReportService,
 * PatientQuerier) and reshapes the answer into models for the caller. Most methods wrap their work
 * in try/finally with a local success flag, so a trace entry is written on failure, or on every
 * call for some methods. RunLisQuery and ResetWbcObservationFramesSelection are the only methods
 * here that change a sample and save it through the repository. The private helpers build display
 * text, map test types to instrument serials, turn unaudit outcomes into report results and move a
 * sample's blood-routine audit to micro-check review.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Text;

using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications
{
    internal partial class SampleManageApp : SampleFilterAppBase, ISampleManageApp
    {
        /// <summary>
        /// 获取修改样本时的显示文本
        /// </summary>
        /// <param name="sampleID"></param>
        /// <param name="serialNumber"></param>
        /// <param name="modes"></param>
        /// <returns></returns>
        private string GetModifyShowStr(string sampleID, string serialNumber, List<string> modes, List<TubePosition> tubePosList)
        {
            // Any exception is logged first, so even rethrown ones are recorded. Exceptions that
            // ExceptionHelper treats as critical are rethrown, and the rest yield an empty string,
            // so callers see a non-critical failure only as "".
            try
            {
                string result = string.Empty;
                // Null or empty modes give an empty string even when sampleID is set, so nothing
                // is shown for that sample.
                if (modes == null || modes.Count <= 0)
                {
                    return string.Empty;
                }

                // Each mode is mapped to resource ids and then to localized text. Modes whose text
                // is null or empty are dropped, so the brackets can end up empty as "[]".
                string[] analyzeModes = modes.Select(m => ResManager.GetStrOrId(AnalyzeModeWords.GetIds(m))).Where(m => !string.IsNullOrEmpty(m)).ToArray();

                var posString = new StringBuilder();
                if (tubePosList != null)
                {
                    // Each position is prefixed with the localized comma resource, so the text
                    // reads sampleID, comma, pos1, comma, pos2.
                    foreach (var tubePos in tubePosList)
                    {
                        posString.Append(ResManager.GetString("IDS_COMMA") + tubePos.GetTubePosString());
                    }
                }
                /*两种格式，一种是带流水号的，另一种不带流水号*/
                if (string.IsNullOrEmpty(serialNumber))
                {
                    // Example: sampleID "12", no serial, one position P and modes A and B give
                    // "12", comma, P, then "    [A , B]".
                    result = sampleID + posString.ToString() + "    [" + string.Join(" , ", analyzeModes) + "]";
                }
                else
                {
                    // With serial "7", the same input gives "12(7)", comma, P, then "    [A,B]".
                    result = sampleID + "(" + serialNumber + ")" + posString.ToString() + "    [" + string.Join(",", analyzeModes) + "]";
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

        #region ISampleManageApp 成员
        /// <summary>
        /// Returns the LIS log for the stored sample's ID, item type and creation time, or null
        /// when id finds no sample. The adapter is disposed once the query returns.
        /// </summary>
        public string QuerySampleLisLog(string id)
        {
            ISample sample = ApplicationsHelper.QuerySample(id);
            if (sample != null)
            {
                using (LisLoggerAdapter adpter = new LisLoggerAdapter())
                {
                    SampleInfo sampleInfo = sample.SampleInfo;
                    return adpter.Query(sampleInfo.SampleID, sampleInfo.ItemType, sampleInfo.CreateTime);
                }
            }

            return null;
        }

        /// <summary>
        /// Lists the identifier, serial number and tube number of every sample on the same rack as
        /// id, plus one rack label. Returns null when the sample is missing or no same-rack samples
        /// are found.
        /// </summary>
        public RackFlowNos QueryRackFlowNos(string id)
        {
            ISample sample = ApplicationsHelper.QuerySample(id);
            if (sample != null)
            {
                IList<ISampleSummary> flowNos = WorkDaySamplesQuerier.Instance.FindSameRackSamples(sample);
                if (flowNos == null || flowNos.Count <= 0)
                {
                    return null;
                }

                RackFlowNos nos = new RackFlowNos();
                List<TubeFlowNoInfo> flows = new List<TubeFlowNoInfo>();
                string rackNo = string.Empty;
                TestSummary queryTest = null, flowNoTest = null;
                TubeFlowNoInfo flow;
                foreach (var f in flowNos)
                {
                    queryTest = f.LastestTest;
                    // flowNoTest is set only when id itself appears among the rack samples.
                    // Otherwise the rack and tube passed to GetRankIDString are both null.
                    if (f.Identifier.Equals(id))
                    {
                        flowNoTest = queryTest;
                    }
                    flow = new TubeFlowNoInfo();
                    flow.Identifier = f.Identifier;
                    flow.FlowNo = f.SerialNo;
                    // A summary with no latest test, or a test with no TubeID, gets an empty tube
                    // number.
                    int? tubeNo = queryTest != null ? queryTest.TubeID : null;
                    flow.TubeNo = !tubeNo.HasValue ? string.Empty : tubeNo.Value.ToString();
                    flows.Add(flow);
                }

                int? tube = flowNoTest != null ? flowNoTest.TubeID : null;
                int? rack = flowNoTest != null ? flowNoTest.RackID : null;
                // The rack label comes from the queried sample's own latest test, not from the
                // other samples on the rack.
                rackNo = TubePosition.GetRankIDString(rack, tube);
                nos.RackNo = rackNo;
                nos.FlowNoInfos = flows;
                return nos;
            }

            return null;
        }

        /// <summary>
        /// Returns null when the sample is missing or has no same-tube invalid samples.
        /// </summary>
        public List<AbnormalSampleModel> QuerySameTubeInvalidSamples(string id)
        {
            ISample sample = ApplicationsHelper.QuerySample(id);
            bool queryResult = false;
            if (sample != null)
            {
                IList<ISampleSummary> summaries = WorkDaySamplesQuerier.Instance.FindSameTubeInvalidSamples(sample);
                if (summaries == null || summaries.Count <= 0)
                {
                    return null;
                }

                List<AbnormalSampleModel> models = new List<AbnormalSampleModel>();
                AbnormalSampleModel item;
                // A summary that fails to convert is traced and skipped, so the list can be
                // shorter than the summaries, or even empty.
                foreach (var s in summaries)
                {
                    item = ApplicationsHelper.ToAnormalSampleModel(s, out queryResult);
                    if (item != null)
                    {
                        models.Add(item);
                    }
                    else
                    {
                        GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.QuerySameTubeSamples:ToAbnorrmalSampleModel failed, summary is {0}", s);
                    }
                }

                return models;
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the sample exists, its latest count analyzer has a rack cache and
        /// AnalyzeService reports a block. The finally block traces every call, including ones that
        /// end in an exception.
        /// </summary>
        public bool HasRackCacheBlock(string sampleID)
        {
            ISample sample = null;
            IAnalyzer analyzer = null;
            bool hasRackCache = false;
            bool hasRackBlock = false;
            try
            {
                sample = repository.Query(sampleID);
                if (sample == null)
                {
                    return false;
                }

                // The block check runs only when an analyzer with a rack cache exists. A missing
                // analyzer therefore gives false without calling AnalyzeService.
                analyzer = ApplicationsHelper.GetLastestCountAnalyzer(sample);
                hasRackCache = analyzer != null && analyzer.HasRackCache;
                if (!hasRackCache)
                {
                    return false;
                }

                hasRackBlock = AnalyzeService.Instance.HasRackCacheBlock(sample, analyzer);
                return hasRackBlock;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.HasRackCacheBlock:finish, sampleID is {0}, sample is {1}, analyzer is {2}, hasRackCache is {3}", sampleID, sample, analyzer, hasRackCache);
            }
        }

        /// <summary>
        /// Looks up only the blood sample within the work day computed from the current time, so
        /// samples from earlier work days return null.
        /// </summary>
        public List<TubePosition> QueryTubePositions(string sampleID)
        {
            bool queryResult = false;
            try
            {
                if (string.IsNullOrEmpty(sampleID))
                {
                    return null;
                }

                var workday = WorkDayHelper.ComputeWorkDay(DateTimeHelper.Now);
                var sample = repository.Query(workday, sampleID, ItemType.Blood);
                if (sample == null)
                {
                    return null;
                }

                // The flag is set before the service call. As a result, the trace covers an empty
                // id, a missing sample and exceptions from the lookup, but not the tube-info call.
                queryResult = true;
                // Takes the position of every analysed tube the service reports for the sample, in
                // the service's order.
                return AnalyzeService.Instance.GetAllAnalyseTubeInfo(sample).Select(a => a.Position).ToList();
            }
            finally
            {
                if (!queryResult)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.QueryTubePositions:fail, sampleID is {0}.", sampleID);
                }
            }
        }

        public List<GraphDataType> GetGraphDataTypes(List<InstrumentType> instrumentTypes, List<ReportType> reportTypes)
        {
            bool getResult = false;
            try
            {
                // A null list in either argument returns null and is traced. Empty lists are
                // passed through to the service.
                if (instrumentTypes == null || reportTypes == null)
                {
                    return null;
                }
                getResult = true;
                return InstrumentService.Instance.GetGraphDataTypes(instrumentTypes, reportTypes);
            }
            finally
            {
                if (!getResult)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.GetGraphDataTypes:fail, instrumentTypes is {0},reportTypes is{1}.", instrumentTypes, reportTypes == null ? string.Empty : string.Join(",", reportTypes));
                }
            }
        }

        /// <summary>
        /// 获取特定类别的图形数据
        /// </summary>
        /// <param name="instrumentTypes"></param>
        /// <param name="reportTypes"></param>
        /// <param name="graphClass"></param>
        /// <returns></returns>
        public GraphDataType[] GetSpecificClassGraphDataTypes(List<InstrumentType> instrumentTypes, List<ReportType> reportTypes, List<UserGraphClass> graphClass)
        {
            bool getResult = false;
            try
            {
                // This works like GetGraphDataTypes, with graphClass as one more required,
                // non-null filter passed to the service.
                if (instrumentTypes == null || reportTypes == null || graphClass == null)
                {
                    return null;
                }
                getResult = true;
                return InstrumentService.Instance.GetGraphDataTypes(instrumentTypes, reportTypes, graphClass);
            }
            finally
            {
                if (!getResult)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.GetSpecificClassGraphDataTypes:fail, instrumentTypes is {0},reportTypes is{1}, graphClass is {2}.",
                                                           instrumentTypes, reportTypes == null ? string.Empty : string.Join(",", reportTypes), graphClass == null ? string.Empty : string.Join(",", graphClass));
                }
            }
        }
        /// <summary>
        /// The guards run in this order: the sample exists, is not invalid, and was created in the
        /// current work day (otherwise NotExist). The version must match when one is given
        /// (otherwise OutOfDate). No effective report may be audited, and an active LIS must exist.
        /// Only then is the LIS queried, the response applied, reference groups matched and the
        /// sample saved.
        /// </summary>
        public OperateResult RunLisQuery(string id, string version)
        {
            bool result = false, analyzeOk = false;
            SampleInfo sampleInfo = null;
            OperateResult order = OperateResult.False;
            ILis lis = null;
            AnalyzerResponse response = null;
            try
            {
                ISample sample = repository.Query(id);
                if (sample == null)
                {
                    return OperateResult.NotExist;
                }

                if (sample.IsInvalid)
                {
                    return OperateResult.InvalidSample;
                }

                // A sample created outside the work day from ComputeWorkDay() gets NotExist, not a
                // separate code.
                if (!WorkDayHelper.ComputeWorkDay().Contains(sample.SampleInfo.CreateTime))
                {
                    return OperateResult.NotExist;                    
                }

                // An empty or null version skips the version check entirely.
                if (!string.IsNullOrEmpty(version) && !sample.CheckVersion(version))
                {
                    return OperateResult.OutOfDate;
                }

                if (sample.EffectiveReports.Any(r => SampleStateHelper.IsAudited(r.State)))
                {
                    return OperateResult.Audited;
                }

                lis = LisActivateService.Instance.ActiveLis;
                if (lis == null)
                {
                    return OperateResult.False;
                }

                sampleInfo = sample.SampleInfo;
                var latestAnalyzeInfo = sample.GetLatestAnalyzeInfo();
                // With no analyze info, the query uses an empty instrument serial and name and a
                // default TubePosition.
                var queryCondition = new AnalyzerQuery(sampleInfo.SampleID, null, sampleInfo.ItemType,
                    latestAnalyzeInfo==null?string.Empty:latestAnalyzeInfo.InstrumentSerialNo,
                    latestAnalyzeInfo==null?string.Empty:latestAnalyzeInfo.InstrumentName)
                {
                    TubePosition=latestAnalyzeInfo==null?new TubePosition():latestAnalyzeInfo.TubePosition
                };
                // The work day passed to the LIS is computed from the sample's creation time, not
                // from the current time.
                response = lis.Query(queryCondition, WorkDayHelper.ComputeWorkDay(sampleInfo.CreateTime), sampleInfo.CreateTime);
                analyzeOk = response != null && response.IsOk;
                if (!analyzeOk)
                {
                    return OperateResult.False;
                }

                // Any result other than True from UpdateLisInfo is returned as it is, and the
                // sample is not saved.
                order = sample.UpdateLisInfo(response, version);
                if (OperateResult.True != order)
                {
                    return order;
                }

                // Reference groups are matched after the LIS data is applied and before saving, so
                // the stored sample holds both.
                ReportService.Instance.MatchRefGroup(sample, InstrumentService.Instruments);
                result = ApplicationsHelper.UpdateSample(sample, OperateType.Default);
                // Returns order, which is True at this point, only if saving succeeds; otherwise
                // False.
                return result ? order : OperateResult.False;
            }
            finally
            {
                // Traces only when the sample was not saved, which covers every early return and
                // any exception.
                GenericLogger<TraceLogger>.RecordInfoIf(!result, "SampleManageApp.RunLisQuery:finished, id is {0}, sampleid id {1}, queryOk is {2}, updateLisInfo is {3}, response is {4}, lis is {5}.",
                                                                             id, (sampleInfo != null ? sampleInfo.SampleID : string.Empty), analyzeOk, order, response, lis);
            }
        }

        /// <summary>
        /// Maps a test type to the instrument serial that runs it. Unknown and any type not listed
        /// fall back to the blood routine serial.
        /// </summary>
        private InstrumentSerial GetInstrumentSerial(TestType testType)
        {
            switch (testType)
            {
                case TestType.BloodRoutine:
                case TestType.Unknown:
                    return InstrumentSerials.BloodRoutineSerial;
                case TestType.HbA1c:
                    return InstrumentSerials.A1cSerial;
                case TestType.Crp:
                    return InstrumentSerials.CRPSerial;
                case TestType.Smear:
                    return InstrumentSerials.SmearSerial;
                case TestType.SAA:
                    return InstrumentSerials.BC75CSSerial;
            }

            return InstrumentSerials.BloodRoutineSerial;
        }

        /// <summary>
        /// 获取计数性能验证支持参数
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <returns></returns>
        public List<List<string>> GetPerformanceVerifySupportParams(List<ReportType> reportTypes)
        {
            // The result always holds exactly one inner list: the distinct report parameters for
            // blood, CellSeriesType.None and the union of instrument types gathered below. A null
            // reportTypes throws at the loop.
            var supportParams = new List<List<string>>();
            List<InstrumentType> instruments = new List<InstrumentType>();
            InstrumentTypesConfig config = new InstrumentTypesConfig();
            foreach (var reportType in reportTypes)
            {
                foreach (var testType in reportType.GetTests())
                {
                    InstrumentSerial instrumentSerial = GetInstrumentSerial(testType);
                    // Keeps the configured instrument types that belong to the serial for this
                    // test.
                    List<InstrumentType> types = config.InstrumentTypes.Where(i => instrumentSerial.HasInstrument(i))
                                                                        .ToList();
                    // If none of the kept types is a blood routine instrument, every instrument of
                    // the serial named on the next line is added.
                    if (!types.Any(i => (InstrumentSerials.BloodRoutineSerial.HasInstrument(i))))
                    {
                        types.AddRange(InstrumentSerials.BC60RVetSerial.Instruments);
                    }
                    // Union keeps each instrument type only once across all the tests of all
                    // report types.
                    instruments = instruments.Union(types).ToList();
                }
            }
            List<string> allParams = new List<string>();
            var formTypes = new List<CellSeriesType>() { CellSeriesType.None }; 
            List<string> paramList = InstrumentService.Instance.GetParams(new List<ParamUseType>() { ParamUseType.RePort }, instruments, formTypes, ItemType.Blood);
            allParams.AddRange(paramList);
            paramList = InstrumentService.Instance.GetParams(new List<ParamUseType>() { ParamUseType.RePort }, instruments, formTypes, ItemType.Blood);
            allParams.AddRange(paramList);
            // Distinct drops any parameter name that appears more than once in allParams.
            supportParams.Add(allParams.Distinct().ToList());
            return supportParams;
        }

        /// <summary>
        /// 获取分项查询支持参数
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <returns></returns>
        public List<List<string>> GetAdvanceQuerySupportParams(List<ReportType> reportTypes)
        {
            return GetReportTypesSupportParams(reportTypes);
        }

        /// <summary>
        /// 获取仪器支持项目
        /// </summary>
        /// <param name="types">仪器型号列表</param>
        /// <returns></returns>
        public Dictionary<InstrumentType, List<ReportType>> GetInstrumentReportTypes(List<InstrumentType> types)
        {
            // Null or empty input gives a new empty dictionary, never null.
            if (types == null || types.Count == 0)
            {
                return (new Dictionary<InstrumentType, List<ReportType>>());
            }

            var dicInstruments = new Dictionary<InstrumentType, List<ReportType>>();
            foreach (var type in types)
            {
                // A type repeated in the input keeps its first entry, so GetReportTypes runs once
                // per distinct type.
                if (!dicInstruments.ContainsKey(type))
                {
                    dicInstruments.Add(type, type.GetReportTypes());
                }
            }

            return dicInstruments;
        }

        /// <summary>
        /// 重设白细胞观察：将观察图像框更新成指定的，如果观察图像框为null或empty，则清空原来的设置
        /// </summary>
        /// <param name="id"></param>
        /// <param name="frameIds"></param>
        /// <returns></returns>
        public OperateResult ResetWbcObservationFramesSelection(string id, List<string> frameIds)
        {
            ISample sample = null;
            OperateResult opResult = OperateResult.False;            
            bool updateResult = false;
            try
            {
                // A missing sample, third-party scanning test or WBC observation each return
                // NotExist, and nothing is changed.
                sample = ApplicationsHelper.QuerySample(id);
                if (sample == null)
                {
                    opResult = OperateResult.NotExist;
                    return opResult;                                      
                }

                IThirdPartyScanningTest test = sample.ThirdPartyScanningTest;
                if (test == null)
                {
                    opResult = OperateResult.NotExist;             
                    return opResult;   
                }

                IThirdPartyScanningWbcObservation observation = test.ThirdPartyScanningWbcObservation;
                if (observation == null)
                {
                    opResult = OperateResult.NotExist;
                    return opResult;                                      
                }

                List<IThirdPartyScanningFrame> newFrames = null;
                // A null or empty frameIds becomes an empty selection, which clears the frames
                // chosen before.
                if (frameIds == null || frameIds.Count <= 0)
                {
                    newFrames = new List<IThirdPartyScanningFrame>();
                }
                else
                {
                    // Frames from all categories are flattened, and a frame is kept when its
                    // Identifier is in frameIds. Ids that match no frame are ignored, so the new
                    // list can be shorter than frameIds.
                    IEnumerable<IThirdPartyScanningFrame> allFrames = observation.Categories.SelectMany(c => c.Frames).Cast<IThirdPartyScanningFrame>();
                    Func<IThirdPartyScanningFrame, bool> expr = f => frameIds.Contains(f.Identifier);
                    newFrames = allFrames.Where(expr).ToList();
                }

                // The sample is saved only when it accepts the new selection. The result is True
                // only if the repository update also succeeds.
                if (sample.ResetWbcObservationFramesSelection(newFrames))
                {
                    updateResult = repository.Update(sample, OperateType.Default);
                    opResult = updateResult ? OperateResult.True : OperateResult.False;
                }
                else
                {
                    opResult = OperateResult.False;                
                }

                return opResult;
            }
            finally
            {
                // Traced on every call, including the NotExist returns.
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.ResetWbcObservationFramesSelection:finished, id is {0}, updateRes is {1}, result is {2}.", id, updateResult, opResult);
            }
        }

        /// <summary>
        /// 通过病人ID查询病人信息
        /// </summary>
        /// <param name="patientID"></param>
        /// <returns></returns>
        public PatientInfo GetLatestPatientInfoByPatientID(string patientID)
        {
            // A null or empty patientID returns null without querying.
            if (string.IsNullOrEmpty(patientID))
            {
                return null;
            }

            var patientInfo = PatientQuerier.Instance.QueryLatestPatientInfoByPatientID(patientID);
            return patientInfo;
        }
        #endregion
      
        /// <summary>
        /// A null unauditRes marks every given report type False. A partial parameter unaudit marks
        /// them all True. Otherwise the per-report results carried in unauditRes are used.
        /// </summary>
        private static ReportOperateResult GetUnauditOperateResult(ReportsUnauditOperationResult unauditRes, params ReportType[] reportTypes)
        {
            if (unauditRes == null)
            {
                return ReportOperateResult.FillExceptionOperateResult(reportTypes, OperateResult.False);
            }

            if (unauditRes.UnauditPartialParameters)
            {
                return ReportOperateResult.FillExceptionOperateResult(reportTypes, OperateResult.True);
            }

            return new ReportOperateResult(unauditRes.ReportUnauditResults);
       }

        #region audit sample
        /// <summary>
        /// When the sample forces a micro check for the blood routine report, its audit method is
        /// moved to WaitMicroCheckAudit under the sample's current version. Nothing is logged when
        /// no micro check is forced. A failed shift or an exception is traced, because result stays
        /// false.
        /// </summary>
        private static void AutoShiftMicroCheck(ISample sample)
        {
            bool forceMicroCheck = false;
            string version = string.Empty;
            OperateResult shiftRes = OperateResult.False;       
            bool result = false;             
            try
            {
                ReportType reportType = ReportType.BloodRoutine;
                forceMicroCheck = sample.ForceMicroCheck(reportType);
                if (!forceMicroCheck)
                {
                    result = true;
                    return;
                }

                version = sample.Version;
                shiftRes = sample.ShiftAuditMethod(reportType, SampleState.WaitMicroCheckAudit, version);
                result = shiftRes == OperateResult.True;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!result, "SampleManageApp.AutoShiftMicroCheck:fail, sample is {0}, forceMicroCheck is {1}, version is {2}, shiftRes is {3}.", 
                                                          sample, forceMicroCheck, version, shiftRes);
            }
        }
        #endregion
    }
}
