/*
 * Audits hematology sample results and carries out the steps that follow an audit. PartialAudit
 * checks its input and the user's audit right, then loads the sample and its history. It flags the
 * requested parameters of one test, plus the report parameters for that test's instrument type, as
 * audited, along with every parameter of the tests returned by GetCurrentTest. It then hands these
 * to an overload of PartialAudit, writes a user log entry, runs CommAfterAudit and saves the
 * sample and then its history. The private helpers are steps of a report-level audit:
 * PreAuditCheckValid checks the user and sample, selects the reports of the requested types and
 * snapshots their states before the audit. The PostAudit helpers read a dictionary of audit
 * results keyed by report type, and PostAuditComm may overwrite entries that later steps read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Utility;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.CommonTypes;
using System.ServiceModel;


namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// 样本管理应用.
    /// </summary>
    internal partial class SampleManageApp : SampleFilterAppBase, ISampleManageApp
    {
        /// <summary>
        /// 执行部分参数审核.
        /// </summary>
        /// <param name="id">样本ID.</param>
        /// <param name="version">版本号.</param>
        /// <param name="testid">TestID.</param>
        /// <param name="parameters">需审核的参数列表.</param>
        /// <returns>审核结果,详见<see cref="Quavito.Hematology.CommonTypes.OperateResult"/>.</returns>
        public OperateResult PartialAudit(string id, string version, string testid, List<string> parameters)
        {
            // ret is reassigned before each return inside the try block so that the trace written
            // in the finally block reports the real outcome.
            OperateResult ret = OperateResult.False;
            IUser loginUser = null;
            bool isAuthorized = false;
            ISample sample = null;
            ISampleHistory history = null;
            // In exhibit mode the audit is refused before any input check or trace log.
            if (ServerMode.Instance.IsExhibitMode)
            {
                return OperateResult.False;
            }
            //参数合法性验证(输入参数验证)
            if (string.IsNullOrEmpty(id))
            {
                // The input checks return before the try block, so the finally trace is not
                // written for these rejections.
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.ParamAudit:finished, id is Empty");
                return OperateResult.False;
            }
            if (string.IsNullOrEmpty(testid))
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.ParamAudit:finished, testid is Empty");
                return OperateResult.False;
            }
            // A null or empty list is rejected, but the individual names in the list are not
            // checked.
            if (parameters == null || parameters.Count <= 0)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.ParamAudit:finished, parameters is Empty");
                return OperateResult.False;
            }
            try
            {
                //验证用户登录信息是否存在,是否有审核验证权限
                loginUser = context.LoginUser;
                // Short-circuit evaluation treats a missing login user as unauthorized, so
                // Validate is only called on a non-null user.
                isAuthorized = loginUser != null && loginUser.Validate(AuthCode.ManualAudit);
                if (!isAuthorized)
                {
                    // Assigning inside the return keeps ret equal to the returned value for the
                    // finally trace.
                    return ret = OperateResult.NoAuthority;
                }

                //从repository中根据ID查询需要审核的样本
                sample = ApplicationsHelper.QuerySample(id);
                history = ApplicationsHelper.QuerySampleHistory(sample);

                //数据合法性验证
                if (sample == null || history == null)
                {
                    // Both the sample and its history must be found, otherwise the result is
                    // NotExist.
                    return ret = OperateResult.NotExist;
                }
                if (sample.IsInvalid)
                {
                    return ret = OperateResult.InvalidSample;
                }
                Dictionary<string, Parameters> auditedParamCollection = new Dictionary<string, Parameters>();
                // The test is matched by its Identifier using Equals, and the first match is
                // taken.
                ITest test = sample.Tests.FirstOrDefault(p => p.Identifier.Equals(testid));
                if (null == test)
                {
                    ret = OperateResult.NotExist;
                    return ret;
                }
                List<string> analysoModeCollection = new List<string>();
                List<ParamUseType> paramUseTypes = new List<ParamUseType>() { ParamUseType.RePort };
                // When the test has no analysis info, InstrumentType.None is used. Otherwise the
                // value is cast to the concrete AnalyseInfo type to read its instrument type.
                List<InstrumentType> insTypes = new List<InstrumentType>() { null == test.AnalyseInfo ? InstrumentType.None : ((AnalyseInfo)test.AnalyseInfo).InstrumentType };
                List<CellSeriesType> cstTypes = new List<CellSeriesType>() { CellSeriesType.None };
                // Each filter list holds one value, so the service is asked for the report-use
                // parameters of this one instrument type.
                List<string> cellParams = InstrumentService.Instance.GetParams(paramUseTypes, insTypes, cstTypes, ItemType.None);
                // Union merges the two lists and drops duplicates. For example, requested
                // {"A","B"} and cell params {"B","C"} give {"A","B","C"}. When the service returns
                // null, only the requested names are flagged.
                List<string> auditedParams = null == cellParams ? parameters : parameters.Union(cellParams).ToList();
                Parameters paraValue = test.Parameters;
                if (paraValue.Count > 0&& null != test)
                {
                    paraValue.ForEach(p =>
                    {
                        // OR-ing in the Audited flag keeps every other status flag. Parameters
                        // whose name is not in the list keep their status unchanged.
                        p.Status = auditedParams.Contains(p.Name) ? p.Status | ParamObjectStatus.Audited : p.Status;
                    });
                    // Dictionary.Add throws when a key is already present, so each test collected
                    // here must have a distinct Identifier. No catch block handles that exception
                    // in this method.
                    auditedParamCollection.Add(test.Identifier, paraValue);
                    // The list of analysis modes is filled in the same order as the tests, with an
                    // empty string when a test has no analysis info.
                    analysoModeCollection.Add(null != test.AnalyseInfo ? test.AnalyseInfo.AnalyseMode : string.Empty);
                }

                ITest diff = sample.GetCurrentTest(TestType.Unknown);
                if (diff != null)
                {
                    Parameters diffParameters = diff.Parameters;
                    // Unlike the chosen test, every parameter of this test is flagged, not only
                    // the requested ones.
                    diffParameters.ForEach(p => p.Status = p.Status | ParamObjectStatus.Audited);
                    auditedParamCollection.Add(diff.Identifier, diffParameters);
                    analysoModeCollection.Add(null != diff.AnalyseInfo ? diff.AnalyseInfo.AnalyseMode : string.Empty);
                }

                ITest pdt = sample.GetCurrentTest(TestType.Unknown);
                if (pdt != null)
                {
                    Parameters pdtParameters = pdt.Parameters;
                    pdtParameters.ForEach(p => p.Status = p.Status | ParamObjectStatus.Audited);
                    auditedParamCollection.Add(pdt.Identifier, pdtParameters);
                    analysoModeCollection.Add(null != pdt.AnalyseInfo ? pdt.AnalyseInfo.AnalyseMode : string.Empty);
                }

                DateTime now = DateTimeHelper.Now;
                // The report passed in is the one for BloodRoutinReportType, and the same
                // timestamp applies to all tests. Any result other than True returns at once, so
                // the flag changes made above are neither logged nor saved by this method.
                ret = this.PartialAudit(history, sample.GetReport(this.BloodRoutinReportType), version, analysoModeCollection, now, auditedParamCollection);

                if (OperateResult.True != ret)
                {
                    return ret;
                }

                List<string> paramNames = new List<string>();
                foreach (var param in parameters)
                {
                    // Only the user-requested names are logged, not the added cell parameters. A
                    // known id is shown as its resource text, and any other name is shown as it
                    // is.
                    paramNames.Add(ParaNameWords.ParamIdsMap.ContainsKey(param) ? ResManager.GetStrOrId(ParaNameWords.ParamIdsMap[param]) : param);
                }

                string info = string.Format("{0}: {1}, {2}: {3}", ResManager.GetStrOrId("IDS_TITLE_SAMPLEID"), sample.SampleID, ResManager.GetStrOrId("IDS_TITLE_PARAMETER"), string.Join(",", paramNames));
                UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(this.context), LogType.OtherLog, ResManager.GetStrOrId("IDS_CMD_VALIDATION_PARTIELLE"), info, LogHelper.GetAccessLevel(this.context));
                // A failed CommAfterAudit only sets ret to False, and the sample and history are
                // still saved afterwards.
                ret = this.CommAfterAudit(sample, CommonTypes.ReportType.BloodRoutine, sample.Version, history)
                ? OperateResult.True : OperateResult.False;

                // The sample is saved before the history. If saving the sample fails, the history
                // is not saved, and either failure returns False in place of the comm result.
                if (!ApplicationsHelper.UpdateSample(sample))
                {
                    return OperateResult.False;
                }
                if (!ApplicationsHelper.UpdateSampleHistory(history))
                {
                    return OperateResult.False;
                }
                return ret;
            }
            finally
            {
                // The finally block also runs when an exception leaves the try block, so the trace
                // is written before the exception propagates.
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.PartialAudit:finished, id is {0}, version is {1}, ret is {2}, loginUser is {3}, isAuthorized is {4}, sample is {5}.",
                    id, version, ret, loginUser, isAuthorized, sample);
            }
        }

        /// <summary>
        /// Only a batch audit can be blocked here. It is blocked when any matched report is not
        /// ReadyForAudit or HasReviseFailPrompt reports a prompt. All returns true on an empty
        /// list, so with no matched reports only the revise-fail prompt can block.
        /// </summary>
        private bool PromptAuditFailedUnfinished(string id, bool isBatchAudit, List<IReport> reports)
        {
            if (!isBatchAudit)
            {
                return false;
            }

            bool isReadyForAudit = reports.All((r) => r.ReadyForAudit);

            bool hasReviseFailPrompt = this.HasReviseFailPrompt(id);

            if (!isReadyForAudit || hasReviseFailPrompt)
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "SampleManageApp.PromptAuditFailedUnfinished: fail, id is {0}, isReadyForAudit is {1}, hasReviseFailRes is {2}.",
                    id, isReadyForAudit, hasReviseFailPrompt);

                return true;
            }

            return false;
        }

        /// <summary>
        /// All out values are assigned first so that every exit leaves them defined. Each failure
        /// fills reportOperateResult with one error code for all requested report types and returns
        /// false. On an exception the out values keep whatever they held at that point.
        /// </summary>
        private bool PreAuditCheckValid(string id, IList<ReportType> reportTypes, bool isBathcAudit,
            out List<IReport> matchedReports, out ISampleHistory history, out Dictionary<ReportType, SampleState> reportStatePreAudit,
            out ReportOperateResult reportOperateResult)
        {
            bool sucess = false;
            IUser loginUser = null;
            ISample sample = null;
            bool isAuthorized = false;
            history = null;
            matchedReports = null;
            reportStatePreAudit = null;
            reportOperateResult = new ReportOperateResult();

            try
            {
                loginUser = context.LoginUser;
                isAuthorized = loginUser != null && loginUser.Validate(AuthCode.ManualAudit);
                if (!isAuthorized)
                {
                    reportOperateResult = ReportOperateResult.FillExceptionOperateResult(reportTypes, OperateResult.NoAuthority);
                    return false;
                }

                sample = ApplicationsHelper.QuerySample(id);
                // Unlike PartialAudit, the history is obtained through PrepareSampleHistory.
                history = ApplicationsHelper.PrepareSampleHistory(sample);

                if (sample == null || history == null)
                {
                    reportOperateResult = ReportOperateResult.FillExceptionOperateResult(reportTypes, OperateResult.NotExist);
                    return false;
                }

                if (sample.IsInvalid)
                {
                    reportOperateResult = ReportOperateResult.FillExceptionOperateResult(reportTypes, OperateResult.InvalidSample);
                    return false;
                }

                var effectiveReports = sample.EffectiveReports;
                if (effectiveReports == null)
                {
                    reportOperateResult = ReportOperateResult.FillExceptionOperateResult(reportTypes, OperateResult.NotExist);
                    return false;
                }

                // Reports of types that were not requested are ignored. An empty match is not
                // treated as an error by itself.
                matchedReports = effectiveReports
                    .Where((r) => { return reportTypes.Contains(r.Type); }).ToList();

                if (this.PromptAuditFailedUnfinished(id, isBathcAudit, matchedReports))
                {
                    reportOperateResult = ReportOperateResult.FillExceptionOperateResult(
                        reportTypes, OperateResult.AuditFailedUnfinished);
                    return false;
                }

                // ToDictionary throws when two matched reports share a Type. The snapshot is read
                // later by PostAuditRecordLog to choose the kind of log.
                reportStatePreAudit = matchedReports.ToDictionary((r) => r.Type, (r) => r.State);

                // The sucess flag is set only on this path, so the finally trace is written for
                // failures alone.
                sucess = true;
                return true;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                // Critical exceptions are logged and rethrown. All others are logged and reported
                // as a false result.
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                return false;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!sucess,
                    "SampleManageApp.PreAuditCheckValid: fail, id is {0}, isAuthorized is {1}, sample is {2}, reportOperateResult is{3}, loginUser is {4}.",
                    id, isAuthorized, sample, reportOperateResult, loginUser);
            }
        }

        /// <summary>
        /// Only UnCompletedAudited maps to ForceAudit, and every other state maps to ManualAudit.
        /// </summary>
        private SampleDoneAction MicroAuditedDoneAction(SampleState reportStateAfterAudit)
        {
            SampleDoneAction doneAction = SampleDoneAction.ManualAudit;
            if (reportStateAfterAudit == SampleState.UnCompletedAudited)
            {
                doneAction = SampleDoneAction.ForceAudit;
            }
            else if (reportStateAfterAudit == SampleState.ManualAudited || reportStateAfterAudit == SampleState.ManualAudited)
            {
                doneAction = SampleDoneAction.ManualAudit;
            }
            else
            {
                doneAction = SampleDoneAction.ManualAudit;
            }

            return doneAction;
        }

        private void PostAuditRecordManualAuditLog(IReport report, Dictionary<ReportType, OperateResult> auditResultCollection)
        {
            // Nothing is logged for a report type that has no entry or whose entry is not an audit
            // success.
            if (!auditResultCollection.ContainsKey(report.Type) || !auditResultCollection[report.Type].IsAuditSuccess())
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "SampleManageApp.PostAuditRecordManualAuditLog: fail, report is {0}, auditResultCollection is {1}, report.Type is {2}.",
                    report, string.Join("+", auditResultCollection.ToArray()), report.Type);

                return;
            }

            #region 写日志

            SampleState stateAfterAudit = report.State;
            // The description depends on the state after the audit: UnCompletedAudited uses one
            // resource id and every other state another. The details are formatted from the owning
            // sample's ID, analyze time and item type.
            string descrition = SampleState.UnCompletedAudited == stateAfterAudit ? ResManager.GetStrOrId("IDS_VALIDATE_SAMPLE_IN_ADVANCE") : ResManager.GetStrOrId("IDS_SAMPLE_FLOW_MANUAL_VALIDATE");
            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(this.context), UserLogService.LogType.OtherLog, descrition, String.Format(ResManager.GetStrOrId("IDS_TABVIEW_MANULAUDIT_SAMPLE_LOG"), report.Owner.SampleInfo.SampleID, report.Owner.SampleAnalyzeTime, LogHelper.GetItemTypeString(report.Owner.SampleInfo.ItemType)), LogHelper.GetAccessLevel(this.context));

            #endregion
        }

        private void PostAuditComm(
            IReport report, ISampleHistory history, SampleState reportStateBeforeAudit,
            Dictionary<ReportType, OperateResult> auditResultCollection)
        {
            bool forceAudited = false;
            bool commResult = false;
            bool success = false;
            if (!auditResultCollection.ContainsKey(report.Type) || !auditResultCollection[report.Type].IsAuditSuccess())
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "SampleManageApp.PostAuditComm: fail, report is {0}, auditResultCollection is {1}, report.Type is {2}.",
                    report, string.Join("+", auditResultCollection.ToArray()), report.Type);

                return;
            }

            try
            {
                // Reports that were UnCompletedAudited or WaitManualAudit before the audit skip
                // communication and keep their audit result. For all others the entry is
                // overwritten with True or False from CommAfterAudit, so a successful audit can
                // become False for the steps that read the dictionary afterwards.
                forceAudited = SampleState.UnCompletedAudited == reportStateBeforeAudit || SampleState.WaitManualAudit == reportStateBeforeAudit;
                if (!forceAudited)
                {
                    commResult = this.CommAfterAudit(report.Owner, report.Type, report.Owner.Version, history);
                    auditResultCollection[report.Type] = commResult ? OperateResult.True : OperateResult.False;
                }
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
                // A non-critical exception leaves the dictionary entry unchanged.
                return;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!success,
                    "SampleManageApp.PostAuditComm: fail, report is {0}, reportStateBeforeAudit is {1}, forceAudited is {2}, commResult is {3}.",
                    report, reportStateBeforeAudit, forceAudited, commResult);
            }
        }

        private void PostAuditResolveTube(ISample sample, Dictionary<ReportType, OperateResult> auditResultCollection)
        {
            // All returns true for an empty dictionary, so the tube is resolved only when at least
            // one report type's audit succeeded.
            if (auditResultCollection.Values.All((r) => { return !r.IsAuditSuccess(); }))
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "SampleManageApp.PostAuditResolveTube: fail, sample is {0}, auditResultCollection is {1}.",
                    sample, string.Join("+", auditResultCollection.ToArray()));
                return;
            }

            bool success = false;
            bool tryNotify = false;
            try
            {
                // The serial number in the latest analysis info selects the analyzer, and the tube
                // is looked up on that analyzer. The ResolveTube result is kept only for the
                // trace.
                AnalyseInfoBase si = sample.GetLatestAnalyzeInfo();
                IAnalyzer analyzer = AnalyzerActivateService.Instance.GetAnalyzerByInstrumentSerialNo(si.InstrumentSerialNo);
                ITube tube = AnalyzeService.Instance.FindTube(analyzer, sample);
                tryNotify = AnalyzeService.Instance.ResolveTube(sample, tube);
                success = true;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!success,
                    "SampleManageApp.PostAuditResolveTube: fail, sample is {0}, tryNotify is {1}.",
                    sample, tryNotify);
            }
        }

        private PostAuditUpdateType PostAuditUpdate(ISample sample, ISampleHistory history,
            Dictionary<ReportType, OperateResult> auditResultCollection)
        {
            // NoNeedUpdate separates the case where no audit succeeded from Fail, which means a
            // write failed or threw.
            if (auditResultCollection.Values.All((r) => { return !r.IsAuditSuccess(); }))
            {
                GenericLogger<TraceLogger>.RecordInfo(
                    "SampleManageApp.PostAuditUpdate: fail, sample is {0}, history is {1}, auditResultCollection is {2}.",
                    sample, history, string.Join("+", auditResultCollection.ToArray()));

                return PostAuditUpdateType.NoNeedUpdate;
            }

            bool success = false;
            bool updateRes = false;
            bool updateHistoryRes = false;

            try
            {
                // Both updates run even if the sample update fails, and the results are combined
                // afterwards.
                updateRes = ApplicationsHelper.UpdateSample(sample);
                updateHistoryRes = ApplicationsHelper.UpdateSampleHistory(history);

                if (!updateRes || !updateHistoryRes)
                {
                    success = false;
                    return PostAuditUpdateType.Fail;
                }

                success = true;
                return PostAuditUpdateType.Ok;
            }
            catch (Exception e)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }

                return PostAuditUpdateType.Fail;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!success,
                    "SampleManageApp.PostAuditUpdate: fail, sample is {0}, history is {1}, updateRes is {2}, updateHistoryRes is {3}.",
                    sample, history, updateRes, updateHistoryRes);
            }
        }

        private void PostAuditRecordLog(IReport report, Dictionary<ReportType, SampleState> reportStatePreAudit,
            Dictionary<ReportType, OperateResult> auditResultCollection)
        {
            // A report type with no pre-audit snapshot gets no log entry.
            if (!reportStatePreAudit.ContainsKey(report.Type))
            {
                return;
            }

            SampleState preState = reportStatePreAudit[report.Type];
            // A report that was WaitManualAudit before the audit gets the micro-audit log, and
            // every other report gets the manual-audit log, which checks the audit result again.
            if (SampleState.WaitManualAudit == preState)
            {
                this.PostAuditRecordMicroAuditLog(report, auditResultCollection);
            }
            else
            {
                this.PostAuditRecordManualAuditLog(report, auditResultCollection);
            }
        }
    }
}
