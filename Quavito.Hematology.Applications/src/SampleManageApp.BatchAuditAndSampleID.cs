/*
 * Operations on stored samples: recalculating reference limits and critical flags, editing
 * morphology results, switching the audit method, auditing in batches, micro-correcting
 * parameters, revising untested items and changing sample IDs. Most methods load the sample
 * through the repository or ApplicationsHelper, hand the domain work to the sample or a service,
 * then write the sample back with repository.Update. Batch auditing shares the batchAuditDict
 * field: BeginBatchAudit seeds it, PollBatchAudit audits one id and stores its result, and
 * EndBatchAudit returns the dictionary. Several methods do nothing in exhibit mode, and many log
 * from a finally block so that exceptions and early returns are recorded too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.DiskManagement;
using Quavito.Hematology.ServiceObservation;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.Applications
{
    internal partial class SampleManageApp : SampleFilterAppBase, ISampleManageApp
    {
        /// <summary>
        /// 更新患者参考值
        /// </summary>
        /// <param name="sampleID"></param>
        /// <param name="reportTypes"></param>
        /// <returns></returns>
        public bool UpdateTestsParamRefLimits(string sampleID, List<ReportType> reportTypes)
        {
            // sample and isSuccess are declared outside the try so the finally log can report
            // them; sample stays null if the query found nothing or threw.
            ISample sample = null;
            bool isSuccess = false, isUpdateSampleSuccess = false;
            try
            {
                sample = ApplicationsHelper.QuerySample(sampleID);
                if (sample == null)
                {
                    return false;
                }

                // The reference-group match comes first; if it fails, the method returns false
                // without touching any test or saving the sample.
                isSuccess = ReportService.Instance.MatchRefGroup(sample, InstrumentService.Instruments);
                if (!isSuccess)
                {
                    return false;
                }

                IPatient patient = ApplicationsHelper.QueryPatient(sample);

                // Only effective reports whose type is in reportTypes are used; an empty list
                // yields no tests, but the sample is still written back. A null list throws when
                // ToList enumerates the query.
                IEnumerable<IReport> updateReports = sample.EffectiveReports.Where(r => reportTypes.Contains(r.Type));
                List<ITest> updateTests = updateReports.SelectMany(r => r.CurrentTests).ToList();
                CurrentParamUnitConfig currentParamUnitConfig = ConfigProvider.New<CurrentParamUnitConfig>();
                // Run-rule options come from the current parameter-unit configuration, which is
                // read again on every call.
                RunRuleOptions options = ApplicationsHelper.GetRunRuleOptions(currentParamUnitConfig);
                ApplicationsHelper.CalculateAndResetCriticalFlag(sample, updateTests, patient, options);

                // Flags recalculated on the in-memory sample are persisted only by this update.
                isUpdateSampleSuccess = repository.Update(sample, OperateType.Default);
                if (!isUpdateSampleSuccess)
                {
                    return false;
                }
                isSuccess = true;
                return true;
            }
            finally
            {
                // Covers a missing sample, a failed reference-group match and an exception thrown
                // before the match succeeded.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.UpdateTestsParamRefLimits:fail, sampleID is {0}, sample is {1}, isSuccess is {2}.", sampleID, sample, isSuccess);
                }
            }
        }
        

        /// <summary>
        /// 编辑形态学参数
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public bool EditMorphologyParameters(string sampleID, List<ParamModel> parameters)
        {
            // In exhibit mode nothing is queried or logged; the call just returns false.
            if (ServerMode.Instance.IsExhibitMode)
            {
                return false;
            }

            // isSuccess mirrors result for the finally block. An exception from Query leaves it
            // false, so the failure branch runs.
            bool isSuccess = false;
            bool result = false;
            ISample sample = null;
            try
            {
                sample = repository.Query(sampleID);
                if (sample != null)
                {
                    // Parameters.Create wraps the incoming models before the sample applies them,
                    // and the sample's return value alone decides success; no repository.Update
                    // follows in this method.
                    result = sample.EditMorphologyParameters(Parameters.Create(parameters));
                    isSuccess = result;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.EditMorphologyParameters:fail, id is {0}, isSuccess is {1}.", sampleID, isSuccess);
                }
                else
                {
                    // On success the user log lists each edited parameter as name, colon text and
                    // result, followed by comma text, using localized separators.
                    string strColon = ResManager.GetString("IDS_COLON");
                    string strComma = ResManager.GetString("IDS_COMMA");
                    StringBuilder sb = new StringBuilder();
                    foreach (ParamModel pm in parameters)
                    {
                        sb.Append(pm.Name + strColon + pm.Result + strComma);
                    }
                    // Trims the trailing separator: parameters A=1 and B=2 with ":" and "," give
                    // "A:1,B:2," and then "A:1,B:2". Only one character is removed, so the text is
                    // exact when the comma resource is one character long.
                    if (sb.Length > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                    }
                    // sample is non-null here because isSuccess can only become true after a
                    // successful query.
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(context), LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_LOG_EDIT"),
                        string.Format(ResManager.GetStrOrId("IDS_TABVIEW_MORPHMODIFY_SAMPLE_LOG"),
                             sample.SampleInfo.SampleID, sample.SampleAnalyzeTime, LogHelper.GetItemTypeString(sample.SampleInfo.ItemType), sb), LogHelper.GetAccessLevel(context));
                }
            }
            return result;
        }

        /// <summary>
        /// 已审核切换到分析仪手工审核
        /// </summary>
        /// <param name="sampleId"></param>
        public OperateResult ShiftAuditMethod(string sampleId, SampleState targetState, string version)
        {
            // Exhibit mode returns False before the login user is checked.
            if (ServerMode.Instance.IsExhibitMode)
            {
                return OperateResult.False;
            }

            // A logged-in user is required because its signature is written into the sample
            // history on success.
            IUser modifyUser = context.LoginUser;
            if (modifyUser == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.ShiftAuditMethod:fail, user is {0}.", modifyUser);
                return OperateResult.False;
            }

            // ret starts as False, so an exception anywhere in the try leaves a non-True value and
            // the finally block logs a failure instead of writing history.
            OperateResult ret = OperateResult.False;
            ISample sampleForRead = null;
            bool tryNotify = false;
            bool resolved = false;
            try
            {
                sampleForRead = repository.Query(sampleId);

                if (sampleForRead == null)
                {
                    return ret = OperateResult.NotExist;
                }

                if (sampleForRead.IsInvalid)
                {
                    return ret = OperateResult.InvalidSample;
                }

                // 分析仪手工审核随着审血进行，与测试项目无关，所以传给引擎的报告类型是固定的CBC
                const ReportType reportType = ReportType.BloodRoutine;

                // The sample decides whether the target state is allowed; any non-True result is
                // returned unchanged and nothing is saved.
                ret = sampleForRead.ShiftAuditMethod(reportType, targetState, version);
                if (OperateResult.True != ret)
                {
                    return ret;
                }

                // The latest analyze info supplies the instrument serial number, which selects the
                // analyzer used to find and resolve this sample's tube.
                AnalyseInfoBase analyzeInfoGetAsResolveTubeBasicArgs = sampleForRead.GetLatestAnalyzeInfo();
                IAnalyzer analyzerGetAsResolveTubeBasicArgs = AnalyzerActivateService.Instance.GetAnalyzerByInstrumentSerialNo(analyzeInfoGetAsResolveTubeBasicArgs.InstrumentSerialNo);
                ITube tube = AnalyzeService.Instance.FindTube(analyzerGetAsResolveTubeBasicArgs, sampleForRead);

                // The ResolveTube result is kept only for the failure log; the sample is saved
                // whether or not it returned true.
                tryNotify = AnalyzeService.Instance.ResolveTube(sampleForRead, tube);

                // Only a successful save turns ret into True, and that is what lets the finally
                // block write the history and the user log.
                if (!repository.Update(sampleForRead, OperateType.Default))
                {
                    return ret = OperateResult.False;
                }
                else
                {
                    return ret = OperateResult.True;
                }
            }
            finally
            {
                if (OperateResult.True != ret)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.ShiftAuditMethod:fail, id is {0}, ret is {1}, resolved is {2}, tryNotify is {3}.", sampleId, ret, resolved, tryNotify);
                }
                else // 记录日志
                {
                    // MicroCheckAudited is the one target state mapped to the
                    // microscopic-validation text and action; any other target state is recorded
                    // as a manual audit.
                    string auditTypeString = targetState == SampleState.MicroCheckAudited
                        ? ResManager.GetStrOrId("IDS_CMD_MICROSCOPIC_VALIDATION")
                        : ResManager.GetStrOrId("IDS_SAMPLE_FLOW_MANUAL_VALIDATE");

                    SampleDoneAction action = targetState == SampleState.MicroCheckAudited
                        ? SampleDoneAction.MicroCheckAudit
                        : SampleDoneAction.ManualAudit;

                    // The history entry uses the blood-routine report's analyze modes, or an empty
                    // string when the sample has no such report.
                    IReport report = sampleForRead.GetReport(BloodRoutinReportType);
                    string mode = report == null ? string.Empty : ApplicationsHelper.GetReportAnalyzeModes(report.CurrentTests);
                    this.RecordSampleHistory(BloodRoutinReportType, sampleForRead, action, modifyUser.UserInfo.Signature, DateTimeHelper.Now, mode);

                    UserLogger.RecordEvent(
                        string.Empty,
                        LogHelper.GetOperatorStr(context),
                        LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_TABVIEW_SHIFTAUDITTITLE_SAMPLE_LOG"),
                        string.Format(ResManager.GetStrOrId("IDS_TABVIEW_SHIFTAUDITMETHOD_SAMPLE_LOG"),
                                            sampleForRead.SampleInfo.SampleID, sampleForRead.SampleAnalyzeTime, LogHelper.GetItemTypeString(sampleForRead.SampleInfo.ItemType)) + auditTypeString, LogHelper.GetAccessLevel(context));
                }
            }
        }


        /// <summary>
        /// 开始批量审核，将多个审核结果记录到集合中
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public bool BeginBatchAudit(List<string> ids)
        {
            if (ServerMode.Instance.IsExhibitMode)
            {
                return false;
            }
            // Each call replaces the dictionary and drops results from any earlier batch. A
            // duplicate id makes Add throw, and a null ids throws on ids.Count.
            this.batchAuditDict = new Dictionary<string, ReportOperateResult>(ids.Count);
            foreach (var id in ids)
            {
                this.batchAuditDict.Add(id, new ReportOperateResult());
            }
            return true;
        }

        /// <summary>
        /// 返回审核的结果集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, ReportOperateResult> EndBatchAudit()
        {
            // Returns the same dictionary that PollBatchAudit fills, or null if BeginBatchAudit
            // never ran; ids that were never polled still hold a default ReportOperateResult.
            return this.batchAuditDict;
        }

        /// <summary>
        /// 查看指定样本的审核结果
        /// </summary>
        /// <param name="id"></param>
        /// <param name="reportTypes"></param>
        /// <returns></returns>
        public ReportOperateResult PollBatchAudit(string id, string version, List<ReportType> reportTypes)
        {
            // Exhibit mode returns a result filled with False for every requested report type,
            // before any argument is checked.
            if (ServerMode.Instance.IsExhibitMode)
            {
                return ReportOperateResult.FillExceptionOperateResult(reportTypes, OperateResult.False);
            }

            if (reportTypes == null)
            {
                throw new ArgumentNullException("reportTypes");
            }

            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            // Polling an id that BeginBatchAudit did not register throws, so the batch must be
            // started with this id first.
            if (this.batchAuditDict == null || !this.batchAuditDict.ContainsKey(id))
            {
                throw new InvalidOperationException("PollBatchAudit");
            }

            bool isAuditSuccess = false;
            ISampleHistory sampleHistory = null;
            ReportOperateResult rvs = new ReportOperateResult();
            List<IReport> reportsPreAudit = new List<IReport>();
            Dictionary<ReportType, SampleState> reportStatePreAudit = new Dictionary<ReportType, SampleState>();
            Dictionary<ReportType, OperateResult> rsDic = new Dictionary<ReportType, OperateResult>();
            try
            {
                // If the pre-audit check fails, its result is stored for the id and returned
                // without auditing.
                if (!PreAuditCheckValid(id, reportTypes, true, out reportsPreAudit, out sampleHistory, out reportStatePreAudit, out rvs))
                {
                    this.batchAuditDict[id] = rvs;
                    isAuditSuccess = false;
                    return rvs;
                }

                //更新样本
                Dictionary<SystemAutoRemarkType, string> autoCommentDic = GetAutoCommentDic();
                // The audit runs as a manual audit with the caller's version and the automatic
                // comments; its per-report results are passed on to PostAudit.
                rsDic = Audit(reportsPreAudit, sampleHistory, UserAuditMethod.Manual, version, autoCommentDic);

                // The callback passes the states captured before auditing to PostAuditRecordLog,
                // so the log entries can use them.
                rvs = PostAudit(reportsPreAudit, sampleHistory, (report, operateResults) =>
                {
                    // 记录日志
                    PostAuditRecordLog(report, reportStatePreAudit, operateResults);
                }, reportStatePreAudit, rsDic);

                batchAuditDict[id] = rvs;
                // The poll counts as successful when at least one report result passes
                // IsAuditSuccess; with one report succeeding and another failing, nothing is
                // logged.
                if (null != rvs && rvs.ReportOpResults.Any(r => AuditOperateResultHelper.IsAuditSuccess(r.Value)))
                {
                    isAuditSuccess = true;
                }
                else
                {
                    isAuditSuccess = false;
                }
                return rvs;
            }
            finally
            {
                // RecordInfoIf logs only when no report succeeded, which includes a failed
                // pre-audit check and an exception.
                GenericLogger<TraceLogger>.RecordInfoIf(!isAuditSuccess, "SampleManageApp.PollBatchAudit:fail, id is {0}, version is {1}, loginUser is {2}, ret is {3}.",
                    id, version, context.LoginUser, rvs);
            }
        }

        /// <summary>
        /// 微计算参数
        /// </summary>
        /// <param name="id"></param>
        /// <param name="testParams"></param>
        /// <param name="microParams"></param>
        /// <param name="series"></param>
        /// <param name="testIds"></param>
        public List<ParamModel> MicroCorrectParams(string id, List<ParamModel> testParams, List<ParamModel> microParams, MicroCorrectSeries series, List<string> testIds)
        {
            bool isOk = false;
            try
            {
                // A missing sample falls through to the final return of null.
                ISample sample = this.repository.Query(id);
                if (sample != null)
                {
                    // 列表中结果数据的分隔符及对应的显示字符
                    var sampleFormat = ApplicationsHelper.GetSampleFormattingSpecification();
                    PrintParamFlagsSpecification pPFlags = ApplicationsHelper.GetPrintParamFlagsSpecification();
                    // The high and low marker characters are read once from the formatting spec
                    // and reused for every parameter's hint strings.
                    char paramHighChar = sampleFormat.ParamHighChar;
                    char paramLowChar = sampleFormat.ParamLowChar;

                    var updatedParams = Parameters.Create(testParams);
                    //微计算只能针对检测项目
                    List<ITest> tests = sample.GetTestByTestIds(testIds);
                    // Original values come only from the tests named in testIds, since
                    // micro-correction applies to test items alone.
                    var originalParams = ApplicationsHelper.GetParametersByTest(tests);

                    // The service changes updatedParams, built from testParams; the returned list
                    // is built from it and not from the incoming models.
                    ParamCalService.MicroCorrectParams(originalParams, updatedParams, Parameters.Create(microParams), series);
                    return updatedParams.Select((p) =>
                    {
                        // Each returned model carries three hint strings: on-screen, print (which
                        // also uses the print flag spec) and reference.
                        ParamModel paramModel = new ParamModel(p);
                        paramModel.HintResult = HintResult.CalHintResult(paramHighChar, paramLowChar, p);
                        paramModel.PrintHintResult = HintResult.CalPrintHintResult(paramHighChar, paramLowChar, pPFlags, p);
                        paramModel.RefHintResult = HintResult.CalRefHintResult(paramHighChar, paramLowChar, p);

                        return paramModel;
                    }).ToList();
                }
            }
            finally
            {
                if (!isOk)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.MicroCorrectParams:fail, id is {0}, isSuccess is {1}.", id, isOk);
                }
            }
            return null;
        }

        /// <summary>
        /// 尝试修改未检项目
        /// </summary>
        /// <param name="id"></param>
        /// <param name="testItem"></param>
        /// <returns></returns>
        public ReviseTestItemsResult TryReviseTestItems(string id, TestItems testItem, string version)
        {
            if (ServerMode.Instance.IsExhibitMode)
            {
                return ReviseTestItemsResult.Unknown;
            }

            ISample sample = null;
            IAnalyzer analyzer = null;
            bool supportManualReexam = false;
            bool updateRes = false;
            OperateType optType = OperateType.Default;
            ReviseTestItemsResult reviseRet = ReviseTestItemsResult.Unknown;
            try
            {
                sample = repository.Query(id);

                if (sample == null)
                {
                    return ReviseTestItemsResult.NotExist;
                }

                // The analyzer of the latest count run is used both for revising and for the
                // handling that follows it.
                analyzer = ApplicationsHelper.GetLastestCountAnalyzer(sample);

                // The remaining test items are parsed into mode groups before revising, which
                // gives HandleSampleAfterReviseTestItems the state from before the change.
                AnalyzeModeGroup[] oldModeGroup = AnalyzeModeWords.GetGroups(sample.RemainTestItemsInfo.RemainTestItemsString);

                // The history record is prepared before the revise and written only after a
                // successful revise and save.
                ISampleHistory sampleHistory = ApplicationsHelper.PrepareSampleHistory(sample);

                reviseRet = AnalyzeService.Instance.ManualReviseTestItems(sample, analyzer, testItem, true, context.GetsCurrentLoginUserInfo(), sampleHistory);

                bool isManualReexamApply;
                // On a failed revise the sample is neither saved nor given a history update, and
                // reviseRet is returned as it is.
                if (ReviseTestItemsResultHelper.IsSuccess(reviseRet))
                {
                    isManualReexamApply = false;
                    HandleSampleAfterReviseTestItems(analyzer, sample, oldModeGroup, out isManualReexamApply);
                    if (isManualReexamApply)
                    {
                        optType = OperateType.Default;
                    }
                    updateRes = repository.Update(sample, optType);
                    ApplicationsHelper.UpdateSampleHistory(sampleHistory);
                }

                return reviseRet;
            }
            finally
            {
                // Logged on every exit, whether the revise succeeded or not.
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.TryReviseTestItems:finished, id is {0}, testItem is {1}, version is {2}, sample is {3}, analyzer is {4}, supportManualReexam is {5}, updateRes is {6}, optType is {7}, reviseRet is {8}.",
                    id, testItem, version, sample, analyzer, supportManualReexam, updateRes, optType, reviseRet);
            }
        }

        /// <summary>
        /// 修改样本ID
        /// </summary>
        /// <param name="id"></param>
        /// <param name="infos"></param>
        /// <param name="newSampleID"></param>
        /// <returns></returns>
        public ModifySampleIDResult ModifySampleID(string id, ModifySampleIDInfo[] infos, string newSampleID)
        {
            if (ServerMode.Instance.IsExhibitMode)
            {
                return ModifySampleIDResult.Fail;
            }

            ISample sample = null;
            ModifySampleIDResult modifyRes = ModifySampleIDResult.Fail;
            try
            {
                sample = ApplicationsHelper.QuerySample(id);

                if (sample == null)
                {
                    return ModifySampleIDResult.NotExist;
                }

                // Each info gets the same sample and only those tests that have an analyze time
                // and whose identifier is in that info's TestIDs. If TestIDs is {T1, T2} and T2
                // was never analyzed, only T1 is included.
                SampleIDModifyInfo[] sampleIDModifyInfos = infos.Select(i => new SampleIDModifyInfo()
                {
                    Sample = sample,
                    AllTests = sample.Tests.Where(t => t.AnalyzeTime != null
                                                            && i.TestIDs.Contains(t.Identifier))
                                                   .ToList(),
                }).ToArray();

                ISample sampleNew = null;
                // The new sample from the internal call is not used here; only the result code is
                // returned.
                modifyRes = ModifySampleIDInternal(newSampleID, out sampleNew, sampleIDModifyInfos);
                return modifyRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.ModifySampleID:finished, id is {0}, infos is {1}, newSampleID is {2}, sample is {3}, modifyRes is {4}.",
                    id, string.Join("+", infos.AsEnumerable()), newSampleID, sample, modifyRes);
            }
        }


        /// <summary>
        /// 是否是非法条码号
        /// </summary>
        /// <param name="sampleID"></param>
        /// <returns></returns>
        public bool IsInvalidSampleID(string sampleID)
        {
            // The check ignores case.
            return SampleDataHelper.IsSampleInvalidIgnoreCase(sampleID);
        }

        /// <summary>
        /// 修改非法条码样本
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="newSampleID"></param>
        /// <returns></returns>
        public SampleDispatchDto ModifyInvalidSampleID(string[] ids, string newSampleID)
        {
            SampleDispatchDto rs = new SampleDispatchDto();
            if (ServerMode.Instance.IsExhibitMode)
            {
                rs.ShowTips = false;
                return rs;
            }
            // Empty arrays instead of null let the string.Join calls in the finally log work even
            // when a query throws.
            ISample[] samples = new ISample[0];
            SampleIDModifyInfo[] infos = new SampleIDModifyInfo[0];
            ModifySampleIDResult modifyRes = ModifySampleIDResult.Fail;
            try
            {
                // Each id is queried on its own; a missing id gives a null entry, which is
                // rejected below.
                samples = ids.Select(id => ApplicationsHelper.QuerySample(id)).ToArray();
                List<SampleIDModifyInfo> smif = new List<SampleIDModifyInfo>();
                foreach (var sample in samples)
                {
                    var info = GetInvalidSampleIDModifyInfo(sample);
                    if (info != null && info.Count > 0)
                    {
                        smif.AddRange(info);
                    }
                }
                infos = smif.ToArray();
                // Any missing sample or null info stops the call before any ID is changed and
                // returns a result with tips hidden.
                if (samples.Any(s => s == null) || infos.Any(i => i == null))
                {
                    rs.ShowTips = false;
                    return rs;
                }

                ISample newSample = null;
                modifyRes = ModifySampleIDInternal(newSampleID, out newSample, infos);
                // modifyRes is a flag combination, so the Success bit is tested by masking; a
                // result that combines Success with other flags still counts as modified.
                rs.ModifyRes = (ModifySampleIDResult.Success == (modifyRes & ModifySampleIDResult.Success));

                var lastAnalyzer = ApplicationsHelper.GetLastestCountAnalyzer(newSample);
                // Tips are filled only when the new sample still has remaining test items, the
                // change succeeded and a latest count analyzer exists.
                if (null != newSample && !newSample.RemainTestItemsInfo.IsRemainTestItemsEmpty
                    && rs.ModifyRes && lastAnalyzer != null)
                {
                    // The positions of all analyse tubes of the new sample go into the display
                    // string together with its ID, serial number and remaining items.
                    List<TubePosition> tubePositions = AnalyzeService.Instance.GetAllAnalyseTubeInfo(newSample).Select(a => a.Position)
                    .ToList();
                    rs.ShowStr = GetModifyShowStr(newSample.SampleID, newSample.SampleInfo.SerialNumber, newSample.RemainTestItemsInfo.RemainTestItems, tubePositions);

                    if (!string.IsNullOrEmpty(rs.ShowStr))
                    {
                        rs.ShowTips = true;
                    }

                    // SupportReexam follows whether the latest count analyzer is an auto system.
                    rs.SupportReexam = lastAnalyzer.IsAutoSystem;
                    rs.SampleIdentifier = newSample.SampleIdentifier;
                }
                return rs;

            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.ModifySampleID:finished, ids is {0}, newSampleID is {1}, invalidSamples is {2}, infos is {3}, modifyRes is {4}.",
                    string.Join("+", ids), newSampleID, string.Join<ISample>("+", samples.AsEnumerable())
                    , string.Join<SampleIDModifyInfo>("+", infos.AsEnumerable()), modifyRes);
            }
        }

        /// <summary>
        /// Reports whether a TestError prompt is stored for the id; returns false when the prompt
        /// repository cannot be obtained or no such prompt exists.
        /// </summary>
        private bool HasReviseFailPrompt(string id)
        {
            IPromptRepository promptRepository = null;
            IPrompt prompt = null;
            bool isSuccess = false;
            try
            {
                // The repository is looked up by the IPrompt type and cast to the prompt
                // repository interface.
                promptRepository = (IPromptRepository)RepositoryFactory.GetRepository(typeof(IPrompt));
                if (promptRepository == null)
                {
                    return false;
                }
                isSuccess = true;
                prompt = promptRepository.Query(id, PromptType.TestError);
                if (prompt == null)
                {
                    return false;
                }
                return true;
            }
            finally
            {
                // isSuccess is set before the query runs, so this log covers a missing repository
                // or an exception while getting it.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.HasReviseFailPrompt:fail, id is {0}, resp is {1}, prompt is {2}, isSuccess is {3}.",
                         id, promptRepository, prompt, isSuccess);
                }
            }
        }
    }
}
