/*
 * Implements audit, unaudit, recover and use-reference-result operations on stored samples. Public
 * entry points first reject exhibit mode and empty ids, then load the sample and apply the change
 * through the sample's own methods. After that they persist the sample and record sample history
 * or user log entries. CommonSingleAudit validates and audits through helpers, then hands the
 * per-report results to PostAudit, which logs and post-processes each report, resolves the tube
 * and saves the sample. UseRefResult makes its parameter changes between BeginEdit and EndEdit.
 * Every method writes trace output in a finally block: CommonSingleAudit always, the others only
 * when they did not succeed.
 */
namespace Quavito.Hematology.Applications
{
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.CoreDomains;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.UserLogService;
    using Quavito.Hematology.Utility;
    using Quavito.Hematology.ConfigService;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal partial class SampleManageApp : SampleFilterAppBase, ISampleManageApp
    {
        /// <summary>
        /// Runs after reports have been audited. It calls recordLogFunc for every report, then
        /// PostAuditComm with each report's pre-audit state, then resolves the tube and persists
        /// the owning sample. Success returns a result built from auditResultCollection. A failed
        /// update marks every report type False. A non-critical exception returns null, and a
        /// critical one is rethrown.
        /// </summary>
        private ReportOperateResult PostAudit(List<IReport> reports,
            ISampleHistory history, Action<IReport, Dictionary<ReportType, OperateResult>> recordLogFunc,
            Dictionary<ReportType, SampleState> reportStatePreAudit,
            Dictionary<ReportType, OperateResult> auditResultCollection)
        {
            // Only drives the failure trace in finally, and is set just before the success return,
            // so the early return for an empty report list is traced as a failure too.
            bool ret = false;
            ISample sample = null;
            ReportOperateResult ror = new ReportOperateResult();
            try
            {
                // All log callbacks run before any per-report post-processing starts.
                reports.ForEach(r => recordLogFunc(r, auditResultCollection));

                // Report types absent from the pre-audit map are passed SampleState.None instead
                // of causing a missing-key exception.
                reports.ForEach(r => PostAuditComm(r, history,
                    reportStatePreAudit.ContainsKey(r.Type) ? reportStatePreAudit[r.Type] : SampleState.None, auditResultCollection));

                // The sample comes from the first report's Owner only. An empty list yields null
                // and ends with the default-constructed result.
                sample = reports.Count == 0 ? null : reports[0].Owner;
                if (sample == null)
                {
                    return ror;
                }

                PostAuditResolveTube(sample, auditResultCollection);

                // A Fail here replaces the collected results: every report type in the list
                // becomes OperateResult.False, even types whose audit returned True.
                if (PostAuditUpdateType.Fail == PostAuditUpdate(sample, history, auditResultCollection))
                {
                    ror = ReportOperateResult.FillExceptionOperateResult(
                        reports.Select(r => r.Type).ToList(), OperateResult.False);
                    return ror;
                }

                ret = true;
                return new ReportOperateResult(auditResultCollection);
            }
            catch (Exception exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                // ExceptionHelper decides which exceptions are critical. Those propagate after
                // logging, while the rest make this method return null, which CommonSingleAudit
                // passes straight to its caller.
                if (ExceptionHelper.IsCritialException(exception))
                {
                    throw;
                }
                return null;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !ret, "SampleManageApp.PostAudit: fail, sample is {0}, history is {1}.", sample, history);
            }
        }

        /// <summary>
        /// A null reportTypes throws before the exhibit-mode check because that branch builds its
        /// result from reportTypes. The id is checked afterwards, so in exhibit mode an empty id
        /// still yields all-False results instead of an exception.
        /// </summary>
        public ReportOperateResult CommonSingleAudit(string id, string version, ReportType[] reportTypes)
        {
            if (reportTypes == null)
            {
                throw new ArgumentNullException("reportTypes");
            }

            if (ServerMode.Instance.IsExhibitMode)
            {
                return ReportOperateResult.FillExceptionOperateResult(reportTypes, OperateResult.False);
            }

            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            ReportOperateResult ret = new ReportOperateResult();
            ISampleHistory sampleHistory = null;
            List<IReport> matchedReports = new List<IReport>();
            Dictionary<ReportType, SampleState> reportStatePreAudit = new Dictionary<ReportType, SampleState>();
            Dictionary<ReportType, OperateResult> auditResultCollection = new Dictionary<ReportType, OperateResult>();
            try
            {
                // When the check fails, ret already holds the result it produced and is returned
                // as is. Otherwise the matched reports, history and pre-audit states assigned here
                // feed both Audit and PostAudit.
                if (!this.PreAuditCheckValid(id, reportTypes, false, out matchedReports, out sampleHistory, out reportStatePreAudit, out ret))
                {
                    return ret;
                }

                // Gathers the automatic remark texts that Audit receives along with the manual
                // audit method and the caller's version.
                Dictionary<SystemAutoRemarkType, string> commentDic = this.GetAutoCommentDic();

                auditResultCollection = Audit(matchedReports, sampleHistory,
                    Quavito.Hematology.CommonTypes.UserAuditMethod.Manual, version, commentDic);

                // The lambda captures reportStatePreAudit so PostAuditRecordLog sees each report's
                // state from before the audit. Assigning ret lets the finally log show the
                // outcome, including null.
                return ret = PostAudit(matchedReports, sampleHistory,
                           (report, operateResults) => PostAuditRecordLog(report, reportStatePreAudit, operateResults),
                           reportStatePreAudit, auditResultCollection);
            }
            finally
            {
                // Runs on every exit, including the failed-check return and exceptions. The state
                // map and report list are joined with "+", or logged as an empty string when null.
                GenericLogger<TraceLogger>.RecordInfo(
                    "SampleManageApp.CommonSingleAudit:finished, id is {0}, version is {1}, ret is {2}, history is {3}, reportStatePreAudit is {4}, matchedReports is {5}.",
                    id, version, ret, sampleHistory,
                    reportStatePreAudit != null ? string.Join<KeyValuePair<ReportType, SampleState>>("+", reportStatePreAudit.ToArray()) : string.Empty,
                    matchedReports != null ? string.Join<IReport>("+", matchedReports) : string.Empty);
            }
        }

        /// <summary>
        /// Requires a logged-in user holding AuthCode.Unaudit. The sample's own Unaudit result is
        /// turned into per-type results. Tube resolution, persistence and history only happen when
        /// at least one type succeeded.
        /// </summary>
        public ReportOperateResult Unaudit(string id, string version, ReportType[] reportTypes)
        {
            if (ServerMode.Instance.IsExhibitMode)
            {
                return ReportOperateResult.FillExceptionOperateResult(reportTypes, OperateResult.False);
            }

            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            IUser loginUser = null;
            bool isAuthorized = false;
            ISample sample = null;
            ReportsUnauditOperationResult unauditRes = null;
            bool updateRes = false;
            bool tryNotify = false;
            bool ret = false;
            try
            {
                loginUser = context.LoginUser;
                // A missing login user counts as unauthorized, so every requested type gets
                // NoAuthority.
                isAuthorized = loginUser != null && loginUser.Validate(AuthCode.Unaudit);
                if (!isAuthorized)
                {
                    return ReportOperateResult.FillExceptionOperateResult(reportTypes, OperateResult.NoAuthority);
                }

                sample = repository.Query(id);
                if (sample == null)
                {
                    return ReportOperateResult.FillExceptionOperateResult(reportTypes, OperateResult.NotExist);
                }

                unauditRes = sample.Unaudit(version, reportTypes);

                ReportOperateResult unauditOpRes = GetUnauditOperateResult(unauditRes, reportTypes);

                // All is also true for an empty result map, so no entries returns here without
                // touching the tube or repository.
                if (unauditOpRes.ReportOpResults.All(r => OperateResult.True != r.Value))
                {
                    return unauditOpRes;
                }

                // The analyzer is found by the serial number in the latest analysis info, and the
                // tube it holds for this sample is resolved. tryNotify is only kept for the
                // failure trace.
                AnalyseInfoBase ai = sample.GetLatestAnalyzeInfo();
                IAnalyzer analyzer = AnalyzerActivateService.Instance.GetAnalyzerByInstrumentSerialNo(ai.InstrumentSerialNo);
                ITube tube = AnalyzeService.Instance.FindTube(analyzer, sample);
                tryNotify = AnalyzeService.Instance.ResolveTube(sample, tube);
                updateRes = repository.Update(sample, OperateType.Default);

                // A failed save turns the answer into False for every requested type, discarding
                // the per-type results.
                if (!updateRes)
                {
                    return ReportOperateResult.FillExceptionOperateResult(reportTypes, OperateResult.False);
                }

                // Only successfully unaudited types get a history record. For example, if two
                // types are requested and only one returns True, one record is written.
                var changedReportTypes = unauditOpRes.ReportOpResults.Where(r => r.Value == OperateResult.True).Select(r => r.Key).ToList();

                foreach (var reportType in changedReportTypes)
                {
                    IReport report = sample.GetReport(reportType);
                    // A report type with no report still gets a history record, using an empty
                    // analyze-mode string.
                    string reportModel = report == null
                        ? string.Empty : ApplicationsHelper.GetReportAnalyzeModes(report.CurrentTests);
                    RecordSampleHistory(
                        reportType, sample, SampleDoneAction.UnAudit, loginUser.UserInfo.Signature, DateTimeHelper.Now, reportModel);
                }

                ret = true;
                return unauditOpRes;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !ret, "SampleManageApp.Unaudit:fail, id is {0}, loginUser is {1}, isAuthorized is {2}, sample, unauditRes, updateRes, tryNotify.",
                    id, loginUser, isAuthorized, sample, unauditRes, updateRes, tryNotify);

                // The user log is written only on success, when sample has been loaded and is
                // non-null.
                if (ret)
                {
                    UserLogger.RecordEvent(
                        string.Empty, LogHelper.GetOperatorStr(context), LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_CMD_CANCEL_VALIDATION"),
                        string.Format(ResManager.GetStrOrId("IDS_TABVIEW_COAUDIT_SAMPLE_LOG_SINGLE"),
                            sample.SampleInfo.SampleID, sample.SampleAnalyzeTime, LogHelper.GetItemTypeString(sample.SampleInfo.ItemType)),
                        LogHelper.GetAccessLevel(context));
                }
            }
        }

        /// <summary>
        /// Collects the identifiers of parameter-bearing tests across all effective reports and
        /// passes them to the sample's Recover with the version. Only after a True result does it
        /// recalculate custom parameters, critical flags and prompts, then persist.
        /// </summary>
        public OperateResult Recover(string id, string version)
        {
            if (ServerMode.Instance.IsExhibitMode)
            {
                return OperateResult.False;
            }

            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            ISample sample = null;
            bool updateRes = false;
            OperateResult ret = OperateResult.False;
            try
            {
                sample = this.repository.Query(id);
                if (sample == null)
                {
                    // Each return assigns ret so the finally block can choose between the failure
                    // trace and the user log.
                    return ret = OperateResult.NotExist;
                }

                List<string> testIds = new List<string>();
                foreach (var tests in sample.EffectiveReports.Select(t => t.CurrentTests))
                {
                    tests.Where(t => TestTypeHelper.HasParam(t.Type)).ToList().ForEach(t => testIds.Add(t.Identifier));
                }

                ret = sample.Recover(version, testIds);
                if (OperateResult.True != ret)
                {
                    return ret;
                }

                this.CalculateCustomParams(sample);

                // Lazy defers the patient query. The critical-flag step forces it only for
                // non-background samples, and RunPrompt receives the Lazy itself.
                Lazy<IPatient> patient = new Lazy<IPatient>(() => ApplicationsHelper.QueryPatient(sample));

                CurrentParamUnitConfig unitConfig = ConfigProvider.New<CurrentParamUnitConfig>();
                RunRuleOptions rraOption = ApplicationsHelper.GetRunRuleOptions(unitConfig);

                if (!sample.IsBackground)
                {
                    // Holds only recovered tests with at least one parameter. When none qualify,
                    // the flag step receives an empty list.
                    List<ITest> testList = new List<ITest>();
                    List<ITest> tests = sample.Tests;
                    if (tests.Exists(t => testIds.Contains(t.Identifier) && t.Parameters != null && t.Parameters.Count > 0))
                    {
                        testList.AddRange(tests.Where(t => testIds.Contains(t.Identifier) && t.Parameters != null && t.Parameters.Count > 0));
                    }

                    ApplicationsHelper.CalculateAndResetCriticalFlag(sample, testList, patient.Value, rraOption);
                }

                this.RunPrompt(sample, patient, rraOption);

                // A save failure reports False even though the in-memory sample was already
                // recovered.
                updateRes = ApplicationsHelper.UpdateSample(sample, OperateType.Default);
                if (!updateRes)
                {
                    return ret = OperateResult.False;
                }

                return ret = OperateResult.True;
            }
            finally
            {
                if (OperateResult.True != ret)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "SampleManageApp.Recover:fail, id is {0}, sample is {1}, updateRes is {2}, ret is {3}.", id, sample, updateRes, ret);
                }
                else
                {
                    UserLogger.RecordEvent(
                        string.Empty, LogHelper.GetOperatorStr(context), LogType.ModifyParam, ResManager.GetStrOrId("IDS_LOG_EDIT"),
                        string.Format(ResManager.GetStrOrId("IDS_TABVIEW_RECOVER_SAMPLE_LOG"),
                            sample.SampleInfo.SampleID, sample.SampleAnalyzeTime, LogHelper.GetItemTypeString(sample.SampleInfo.ItemType)),
                        LogHelper.GetAccessLevel(context));
                }
            }
        }

        /// <summary>
        /// Replaces eligible parameter results of the given tests with their reference results and
        /// saves them through EditTestParameters, between BeginEdit and EndEdit. The outcome is
        /// True only when EndEdit succeeds.
        /// </summary>
        public OperateResult UseRefResult(string id, string version, List<string> testIds)
        {
            if (ServerMode.Instance.IsExhibitMode)
            {
                return OperateResult.False;
            }

            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            ISample sample = null;
            OperateResult ret = OperateResult.False;
            OperateResult beginEditRes = OperateResult.False;
            EditedParamResult editParamRes = null;
            bool endEditRes = false;
            try
            {
                sample = repository.Query(id);
                if (sample == null)
                {
                    return OperateResult.NotExist;
                }

                List<ITest> tests = sample.GetTestByTestIds(testIds);
                // Distinct collapses tests that share a report type. For example, three tests
                // mapping to two report types produce two entries for BeginEdit.
                List<ReportType> reportTypes = tests.Select(t => ReportTypeHelper.GetReport(t.Type)).Distinct().ToList();
                SampleBeginEditCheckCondition beginEditCheckCondition = new SampleBeginEditCheckCondition() { ReportTypes = reportTypes };
                SampleEditStatus beginEditCheckResult = this.BeginEdit(beginEditCheckCondition, id, version);
                // Only report types that BeginEdit granted are used to look up current parameters.
                // If none are granted, the call ends with False.
                List<ReportType> canEditReportTypes = beginEditCheckResult.ReportEditOpResults.Where(r => OperateResult.True == r.Value).Select(r => r.Key).ToList();
                if (canEditReportTypes.Count <= 0)
                {
                    return OperateResult.False;
                }

                beginEditRes = OperateResult.True;
                Parameters parameterObject = sample.GetCurrentParameters(canEditReportTypes, UnitContext.Instance.CurrentParamUnit);
                // Counts reference results among the current parameters of the granted report
                // types. When there are none, nothing is changed.
                if (parameterObject.Count(p => p.RefResult != null) <= 0)
                {
                    return OperateResult.False;
                }

                SampleFormattingSpecification formatSpecification = ApplicationsHelper.GetSampleFormattingSpecification();
                PrintParamFlagsSpecification flagsSpecification = ApplicationsHelper.GetPrintParamFlagsSpecification();
                CurrentParamUnitConfig unitConfig = ConfigProvider.New<CurrentParamUnitConfig>();
                IPatient pt = ApplicationsHelper.QueryPatient(sample);
                List<ParamModel> paramModelList = ApplicationsHelper.CalculateParamModels(tests, unitConfig, pt, formatSpecification, flagsSpecification);
                List<string> paramsNoCanEdit = NoCanEditParamCollection.Instance.NoCanEditParams;

                ITest wbcTest = tests.FirstOrDefault(t => t.Type == TestType.BloodRoutine);
                // When there is no blood-routine test, or it has no analysis info, a fixed
                // instrument type selects the report parameter list. Two extra names are then
                // appended to it.
                List<string> allReportParam = GetAllReportParam((wbcTest == null || null == wbcTest.AnalyseInfo) ? InstrumentType.BC6800Plus : wbcTest.AnalyseInfo.InstrumentType);
                allReportParam.Add("Crp");
                allReportParam.Add("DefaultCrp");
                foreach (ParamModel param in paramModelList)
                {
                    if (paramsNoCanEdit.Contains(param.Name))
                    {
                        continue;
                    }

                    // A parameter is changed only if it is a report parameter or carries a high or
                    // low hint alarm. All others keep their result.
                    if (!(allReportParam.Contains(param.Name) || (param.HintResult.Hlalarm == HighLowAlaram.Low || param.HintResult.Hlalarm == HighLowAlaram.High)))
                    {
                        continue;
                    }

                    if (param.RefResult != null)
                    {
                        // 1. 备份原始结果
                        object orgResult = param.Result;
                        // 2. 将原始结果替换为参考结果
                        param.Result = param.RefResult;
                        // Change detection compares values together with the parameter's name and
                        // unit.
                        if (IsChangedParamResult(param.Name, param.Unit, orgResult, param.Result))
                        {
                            param.Status &= ~ParamObjectStatus.None;
                        }
                        // 4.如果使用的是原始结果则还原原来的结果标志
                        if (!IsChangedParamResult(param.Name, param.Unit, param.OrgResult, param.Result))
                        {
                            param.Flag = param.OrgFlag;
                        }
                        else if (!ParaNameWordsProvider.Instance.AbnormalParams.Contains(param.Name))
                        {
                            // For parameters outside AbnormalParams, this keeps only the flag bits
                            // selected by NeedKeepFlag and adds Modified, since & binds before |.
                            // Parameters in AbnormalParams keep their current flag.
                            param.Flag = param.Flag & ParamCalService.NeedKeepFlag() | ParamFlag.Modified;
                        }
                    }
                }

                // The whole model list is sent with the requested test ids, and skipped parameters
                // go unchanged. editParamRes appears only in the failure trace.
                editParamRes = EditTestParameters(id, paramModelList, testIds);
                endEditRes = EndEdit(id);

                ret = endEditRes ? OperateResult.True : OperateResult.False;
                return ret;
            }
            finally
            {
                if (OperateResult.True != ret)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "SampleManageApp.UseRefResult:fail, id is {0}, sample is {1}, beginEditRes is {2}, editRes = {3}, endEditRes = {4} ret is {5}.",
                        id, sample, beginEditRes, editParamRes, endEditRes, ret);
                }
            }
        }
    }
}
