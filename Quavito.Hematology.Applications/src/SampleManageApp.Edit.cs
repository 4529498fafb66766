/*
 * Implements the editing side of sample management: reading a sample's graph and model data,
 * opening a sample for management or editing, saving sample, patient, research and
 * critical-comment changes, checking audit readiness and marking a sample resolved. Almost every
 * method first loads the sample by id, through the repository or ApplicationsHelper, and answers
 * null, false or NotExist when it is missing. BeginEdit and EndEdit work as a pair around the
 * shared lockSamples collection: a fully successful BeginEdit adds the id, and EndEdit removes it
 * only when the sample's own EndEdit succeeds. The write methods return a failure value in exhibit
 * mode before touching anything. Sample and patient edits write a user log entry only when the
 * edit succeeded and a non-empty change record was produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.Logger;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Applications {
    internal partial class SampleManageApp : SampleFilterAppBase, ISampleManageApp {
        #region ISampleManageApp Members

        /// <summary>
        /// 获取样本直方图
        /// </summary>
        /// <param name="sampleID">样本id</param>
        /// <param name="testID">测试项目id</param>
        /// <returns>直方图Dto</returns>
        public AnalyzeGraphDto GetSampleGraph(string sampleID, string testID)
        {
            // Declared outside the try so the finally block can log how far the lookup got.
            ISample sample = null;
            ITest test = null;
            // isSuccess stays false on every early return and on any exception, so the finally
            // logs a missing sample, a missing test and a failed dto build alike.
            Boolean isSuccess = false;
            try {
                sample = ApplicationsHelper.QuerySample(sampleID);
                if (sample == null) {
                    return null;
                }

                // The null-conditional treats a sample with no Tests collection the same as one
                // without testID; if several tests share the identifier, the first one wins.
                test = sample.Tests?.FirstOrDefault(t => t.Identifier == testID);
                if (test == null) {
                    return null;
                }

                // The explicit cast throws InvalidCastException when AnalyseInfo holds a different
                // runtime type, and the finally then logs the failure.
                var dto = new AnalyzeGraphDto((AnalyseInfo)test.AnalyseInfo, test.GraphData);

                isSuccess = true;

                return dto;
            } finally {
                if (!isSuccess) {
                    GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.GetSampleGraph:fail, sampleID is {0}, testID is {1}, sample is {2}, " +
                                                          "test is {3}, isSuccess is {4}.", sampleID, testID, sample, test, isSuccess);
                }
            }
        }

        /// <summary>
        /// 获取当前样本管理
        /// </summary>
        /// <returns></returns>
        public SampleOperaterModel GetCurrentSampleOperater(SampleTabType sampleTabType)
        {
            // A tab with no current model yields null rather than an empty operate model.
            SampleModel sm = GetCurSampleModel(sampleTabType);
            if (sm != null)
            {
                // IsDirty is reset before the object is handed back, so every caller receives the
                // operate model with IsDirty false. This flag is separate from
                // SampleModelDto.IsDirty, which SetManageSample sets.
                sm.SampleModelDto.SampleOperateModel.IsDirty = false;
            }
            return sm != null ? sm.SampleModelDto.SampleOperateModel : null;
        }

        /// <summary>
        /// 获取样本model
        /// </summary>
        /// <param name="sampleId"></param>
        /// <param name="autoPrintReportType">指定哪个打印格式，不指定(None)表示所有都不打印,AllReport表示可以打印所有格式</param>
        /// <param name="autoPrintTestIds">指定打印哪些测试项目，不指定(null)表示所有都不打印,Empty表示可以打印所有测试项目</param>
        /// <returns></returns>
        public SampleModelDto GetSampleModelDtoWithoutHistoryResult(string sampleId, ReportType autoPrintReportType, List<string> autoPrintTestIds)
        {
            // A null or empty id returns null without querying the repository.
            if (string.IsNullOrEmpty(sampleId)) {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.GetSampleModelById:fail, sampleId is {0}.", sampleId);
                return null;
            }

            ISample sample = repository.Query(sampleId);
            if (sample == null) {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.GetSampleModelById:fail, sample is null, sampleId is {0}.", sampleId);
                return null;
            }

            // With no patient the history list stays null and is passed to the dto as null;
            // otherwise GetHistorySamples gets the BloodRoutine filter and the argument 1.
            IPatient patient = ApplicationsHelper.QueryPatient(sample);
            ReportType filter = ReportType.BloodRoutine;
            List<ISample> sampleHistories = patient == null ? null : patient.GetHistorySamples(sample, filter, 1);
            // Analyzers come from the AnalyzerActivateService singleton at call time, so the dto
            // sees whatever analyzers are active right now.
            List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;
            return new SampleModelDto(sample, sampleHistories, autoPrintReportType, autoPrintTestIds, analyzers);
        }

        /// <summary>
        /// 样本测试项目是否需要打印
        /// 1、自动只有模式
        /// 2、手工状态
        /// 3、启动即打印
        /// </summary>
        /// <param name="info">自动打印样本信息</param>
        /// <returns>是否需要打印的测试项目id</returns>
        public Boolean IsSampleTestNeedPrint(AutoPrintSampleInfo info)
        {
            // Each of the three guards logs and returns false, so a false result cannot tell a bad
            // request apart from a sample that needs no printing.
            if (null == info) {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.IsSampleTestNeedPrint:fail, info is null.");
                return false;
            }

            if (string.IsNullOrEmpty(info.SampleId)) {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.IsSampleTestNeedPrint:fail, SampleId is {0}.", info.SampleId);
                return false;
            }

            ISample sample = repository.Query(info.SampleId);
            if (sample == null) {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.IsSampleTestNeedPrint:fail, sample is null, sampleId is {0}.", info.SampleId);
                return false;
            }

            // The print decision itself is delegated to ReportService, with the loaded sample and
            // the caller's info.
            return ReportService.Instance.IsSampleTestNeedPrint(sample, info);
        }


        /// <summary>
        /// 设置管理的样本
        /// </summary>
        /// <param name="sampleTabType"></param>
        /// <param name="id">样本id</param>
        public void SetManageSample(SampleTabType sampleTabType, string id)
        {
            // Without a logged-in user the method returns before SwitchCurSampleModel, so the tab
            // keeps its previous model.
            IUser user = context.LoginUser;
            if (user == null) {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.SetManageSample:fail, user is {0}.", user);
                return;
            }

            // sm stays null when id is null or empty or the sample is not found, and
            // SwitchCurSampleModel is still called with that null.
            SampleModel sm = null;
            if (!string.IsNullOrEmpty(id)) {
                ISample sample = repository.Query(id);

                if (sample != null) {
                    IPatient patient = ApplicationsHelper.QueryPatient(sample);
                    ReportType filter = ReportType.BloodRoutine;
                    List<ISample> sampleHistories = patient == null ? null : patient.GetHistorySamples(sample, filter, 1);
                    // The read is registered under the current user's info before the model is
                    // built.
                    sample.BeginRead(user.UserInfo);// 在手动签收界面打开的样本也应该被认为是锁住的，以防删除之类的问题。

                    List<IAnalyzer> analyzers = AnalyzerActivateService.Instance.Analyzers;

                    sm = new SampleModel(sample, sampleHistories, analyzers);
                    // Marks the freshly built dto so consumers can detect that the managed sample
                    // was replaced.
                    sm.SampleModelDto.IsDirty = true;    // manually set new sample
                }
            }

            SwitchCurSampleModel(sampleTabType, sm);
        }

        /// <summary>
        /// 开始编辑
        /// </summary>
        /// <param name="sampleBeginEditCheckCondition"></param>
        /// <param name="id">样本id</param>
        /// <param name="version">版本号</param>
        /// <returns></returns>
        public SampleEditStatus BeginEdit(SampleBeginEditCheckCondition sampleBeginEditCheckCondition, string id, string version)
        {
            // Two failure results are prepared up front: a missing user and a null BeginEdit
            // result both map to False, while a missing sample maps to NotExist.
            IUser user = context.LoginUser;
            SampleEditStatus failUserNotExist = new SampleEditStatus {CanEditSample = OperateResult.False};
            SampleEditStatus failSampleNotExist = new SampleEditStatus {CanEditSample = OperateResult.NotExist};

            if (user == null) {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.BeginEdit:fail, user is {0}.", user);
                return failUserNotExist;
            }

            ISample sample = repository.Query(id);
            if (sample == null) {
                return failSampleNotExist;
            }

            // The version string and check condition are passed through, so the sample itself
            // decides whether the caller's version still permits editing.
            SampleBeginEditOperateResult res = sample.BeginEdit(version, sampleBeginEditCheckCondition, user.UserInfo);
            if (res == null) {
                return failUserNotExist;
            }

            // 计算SampleBeginEditCheckCondition中存在的报告
            IList<ReportType> reportTypes = sampleBeginEditCheckCondition?.ReportTypes;
            // Report results are filtered only when the condition lists at least one report type.
            // For example, with ReportTypes = [BloodRoutine], a result dictionary holding
            // BloodRoutine and another type shrinks to one entry. A requested type missing from
            // the results simply does not appear. A null condition or an empty list returns
            // res.ReportEditOpResults unchanged.
            SampleEditStatus sampleEditStatus = new SampleEditStatus {
                CanEditSample = res.CanEdit,
                PatientInfoEditOpResult = res.PatientInfoEditOpResult,
                SampleInfoEditOpResult = res.SampleInfoEditOpResult,
                ReportEditOpResults = reportTypes != null && reportTypes.Count != 0 ?
                    res.ReportEditOpResults.Where(r => reportTypes.Contains(r.Key)).ToDictionary(r => r.Key, r => r.Value) : res.ReportEditOpResults
            };

            // Only OperateResult.True records the id in lockSamples; any other outcome leaves it
            // untracked, so a later EndEdit reports removeLockSampleRes as false.
            OperateResult operateResult = sampleEditStatus.CanEditSample;
            if (operateResult == OperateResult.True) {
                this.lockSamples.Add(id);
            }

            return sampleEditStatus;
        }

        /// <summary>
        /// 结束编辑
        /// </summary>
        /// <param name="id">样本id</param>
        /// <returns>是否成功</returns>
        public Boolean EndEdit(string id)
        {
            // Unlike most methods here, an empty id throws instead of returning false.
            if (string.IsNullOrEmpty(id)) {
                throw new ArgumentNullException(nameof(id));
            }
            // The stage flags live outside the try so the failure log shows which step stopped the
            // call.
            ISample sample = null;
            Boolean endEditRes = false;
            Boolean removeLockSampleRes = false;
            Boolean updateRes = false;
            Boolean isSuccess = false;
            try {
                sample = ApplicationsHelper.QuerySample(id);
                if (sample == null) {
                    return false;
                }

                endEditRes = sample.EndEdit();
                // The lock entry is removed only when the sample accepts EndEdit; if it does not,
                // the id stays in lockSamples while prompts and the update still run.
                if (endEditRes) {
                    removeLockSampleRes = lockSamples.Remove(id);
                }

                // Lazy defers the patient query until RunPrompt actually reads Value, so a prompt
                // run that never needs the patient costs no lookup.
                Lazy<IPatient> patientLazy = new Lazy<IPatient>(() => ApplicationsHelper.QueryPatient(sample));
                // Rule options are built from the current parameter unit configuration, read fresh
                // on each call.
                var paramUintConfig = ConfigProvider.New<CurrentParamUnitConfig>();
                RunRuleOptions options = ApplicationsHelper.GetRunRuleOptions(paramUintConfig);
                // RunPrompt runs before UpdateSample, so anything it changes on the sample is
                // included in the saved state.
                RunPrompt(sample, patientLazy, options);

                // A failed update returns false even though EndEdit has already run and the lock
                // entry may already be gone.
                updateRes = ApplicationsHelper.UpdateSample(sample, OperateType.Default);
                if (!updateRes) {
                    return false;
                }

                isSuccess = true;
                return true;
            } finally {
                // RecordInfoIf writes only when isSuccess is false, which covers early returns and
                // exceptions.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "SampleManageApp.EndEdit:fail, " +
                                                                     "id is {0}, sample is {1}, endEditRes is {2}, removeLockSampleRes is {3}, updateRes is {4}, isSuccess is {5}.",
                                                                     id, sample, endEditRes, removeLockSampleRes, updateRes, isSuccess);
            }
        }

        /// <summary>
        /// 修改样本信息
        /// </summary>
        /// <param name="id">样本id</param>
        /// <param name="info">样本信息</param>
        /// <param name="remarks">备注</param>
        /// <returns>是否成功</returns>
        public Boolean EditSampleInfo(string id, SampleInfo info, Dictionary<ReportType, String> remarks)
        {
            // The exhibit-mode check comes before the argument checks, so null arguments do not
            // throw in that mode.
            if (ServerMode.Instance.IsExhibitMode) return false;

            if (info == null) {
                throw new ArgumentNullException("info");
            }

            if (remarks == null) {
                throw new ArgumentNullException("remarks");
            }

            // result stays false when the id matches no sample; an unknown id does not throw.
            var result = false;

            //根据用户的设置去更新样本信息
            var sample = ApplicationsHelper.QuerySample(id);

            var updateReportResults = new Dictionary<ReportType, Boolean>();
            var oldRemarks = new Dictionary<ReportType, String>();

            if (sample != null)
            {
                // The old sample info is captured before the edit so the change record can compare
                // old and new values.
                var oldSampleInfo = sample.SampleInfo;
                result = sample.EditSampleInfo(info);

                // Only remarks whose report exists on the sample are applied; other report types
                // are skipped and appear in neither oldRemarks nor updateReportResults.
                foreach (var remark in remarks)
                {
                    var reportType = remark.Key;
                    var report = sample.GetReport(reportType);

                    if (report != null)
                    {
                        var observationInfo = report.ObservationInfo;
                        // Add cannot hit a duplicate key because the keys come from the remarks
                        // dictionary, which are unique.
                        oldRemarks.Add(reportType, observationInfo.Remark);
                        // The new remark is written into the ObservationInfo read from the report,
                        // and that object is then passed to EditObservationInfo.
                        observationInfo.Remark = remark.Value;

                        var updateReportResult = sample.EditObservationInfo(reportType, observationInfo);
                        updateReportResults[reportType] = updateReportResult;
                    }
                }

                // With no matching reports the count is 0 and the check passes; with two reports
                // where one update returned false, it fails.
                var checkReportResult = updateReportResults.Count <= 0 ||
                                        updateReportResults.All(p => p.Value);

                // If the sample info edit succeeds but one remark update fails, result becomes
                // false and no user log is written, though the edits already applied stay in
                // place.
                result = result && checkReportResult;

                // The change record is always computed, but it is logged only when result is true
                // and the record is non-empty.
                var strChangeRecord = GetSampleInfoChangeRecord(oldSampleInfo, info, oldRemarks, remarks);

                //result为TRUE表示需要更新数据,否则表示不用做
                if (result && !string.IsNullOrEmpty(strChangeRecord))
                {
                    //Add user log
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(context), LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_LOG_TITLE_EDIT_SAMPLE_INFO"),
                        ResManager.GetStrOrId("IDS_TITLE_SAMPLEID") + ":" + oldSampleInfo.SampleID +  "," + strChangeRecord,
                        LogHelper.GetAccessLevel(context));
                }
            }

            // False here covers a missing sample, a rejected sample info edit and any failed
            // remark update.
            return result;
        }

        /// <summary>
        /// 修改病人信息
        /// </summary>
        /// <param name="id">样本id</param>
        /// <param name="info">病人信息</param>
        /// <returns>是否成功</returns>
        public Boolean EditPatientInfo(string id, PatientInfo info)
        {
            // As with sample info, exhibit mode returns false before the null check.
            if (ServerMode.Instance.IsExhibitMode) return false;

            if (info == null) {
                throw new ArgumentNullException(nameof(info));
            }

            var result = false;

            //根据用户的设置去更新样本信息
            var sample = ApplicationsHelper.QuerySample(id);

            if (sample != null)
            {
                // The old patient info is captured before the edit and compared with the new info
                // afterwards.
                var oldPatientInfo = sample.PatientInfo;
                result = sample.EditPatientInfo(info);
                
                // An edit that succeeds but changes nothing produces an empty record, so no user
                // log entry is written.
                var strChangeRecord = GetPatientInfoChangeRecord(oldPatientInfo, info);

                //result为TRUE表示需要更新数据,否则表示不用做
                if (result && !string.IsNullOrEmpty(strChangeRecord))
                {
                    //Add user log
                    UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(context), LogType.OtherLog,
                        ResManager.GetStrOrId("IDS_LOG_TITLE_EDIT_PATIENT_INFO"),
                        ResManager.GetStrOrId("IDS_TITLE_SAMPLEID") + ":" + sample.SampleInfo.SampleID + "," + strChangeRecord,
                        LogHelper.GetAccessLevel(context));
                }
            }

            return result;
        }

        /// <summary>
        /// 更新科研信息
        /// </summary>
        /// <param name="id">样本id</param>
        /// <param name="info">科研信息</param>
        /// <param name="version">样本版本号</param>
        /// <returns>更新结果</returns>
        public OperateResult EditResearchInfo(string id, ResearchInfo info, String version)
        {
            // Exhibit mode returns False before the null check on info.
            if (ServerMode.Instance.IsExhibitMode) return OperateResult.False;

            if (info == null) {
                throw new ArgumentNullException(nameof(info));
            }

            // An unknown id yields NotExist, not False.
            ISample sample = this.repository.Query(id);
            OperateResult result = OperateResult.False;
            if (sample == null) {
                result = OperateResult.NotExist;
            }
            else {
                // The sample checks the version. Only a True outcome is persisted, and a failed
                // repository update turns it into False; every other outcome is returned
                // unchanged.
                result = sample.EditResearchInfo(info, version);
                if (result == OperateResult.True) {
                    result = this.repository.Update(sample, OperateType.Default) ? OperateResult.True : OperateResult.False;
                }
            }

            return result;
        }

        /// <summary>
        /// 更新临床意义注释
        /// </summary>
        /// <param name="id">样本id</param>
        /// <param name="comment">临床意义注释</param>
        /// <param name="version">版本号</param>
        /// <returns>更新结果</returns>
        public OperateResult EditCriticalComment(string id, CriticalCommet comment, String version)
        {
            // Exhibit mode returns False before the null check on comment.
            if (ServerMode.Instance.IsExhibitMode) return OperateResult.False;

            if (comment == null)
            {
                throw new ArgumentNullException(nameof(comment));
            }

            // Same flow as EditResearchInfo: NotExist for an unknown id, and persistence only
            // after the sample returns True.
            var sample = this.repository.Query(id);
            var result = OperateResult.False;
            if (sample == null) {
                result = OperateResult.NotExist;
            }
            else {
                result = sample.EditCriticalComment(comment, version);
                if (result == OperateResult.True) {
                    result = this.repository.Update(sample, OperateType.Default) ? OperateResult.True : OperateResult.False;
                }
            }

            return result;
        }

        /// <summary>
        /// 判断样本是否满足提交条件 - 条件是满足提交所需的所有reportTypes的报告均准备好提交，并且不存在复查不通过提示
        /// </summary>
        /// <param name="id">样本id</param>
        /// <param name="reportTypes">reportTypes</param>
        /// <returns>满足提交条件为true</returns>
        public Boolean IsReadyForAudit(String id, ReportType[] reportTypes)
        {
            // The flags are declared outside the try so the finally log can report them.
            var allReportsReadyForAudit = false;
            var hasReviseFailPrompt = false;
            Boolean result = false;
            ISample sample = null;
            try {
                sample = repository.Query(id);
                // Requested types that the sample lacks are dropped, not counted as not ready. If
                // reportTypes is null or the sample is missing, the list is empty, All returns
                // true on an empty list, and readiness then depends only on HasReviseFailPrompt.
                List<IReport> reports = reportTypes?.Select(r => sample?.GetReport(r)).Where(r => r != null)?.ToList() ??
                                        new List<IReport>();

                allReportsReadyForAudit = reports.All(r => r.ReadyForAudit);

                // The revise-fail check runs by id regardless of the report outcome.
                hasReviseFailPrompt = HasReviseFailPrompt(id);

                result = allReportsReadyForAudit && !hasReviseFailPrompt;

                return result;
            } finally {
                // Logs whenever result is false, including when an exception escapes before result
                // is assigned.
                GenericLogger<TraceLogger>.RecordInfoIf(!result, "SampleManageApp.IsReadyForAudit: not ready for audit, " +
                                                                 "isreadyForAudit is {0}, hasReviseFailPrompt is {1}, sample is {2}.",
                                                                 allReportsReadyForAudit, hasReviseFailPrompt, sample);
            }
        }

        /// <summary>
        /// 解决样本
        /// </summary>
        /// <param name="id">样本id</param>
        /// <param name="version">版本</param>
        /// <returns>操作结果</returns>
        public OperateResult Resolve(string id, String version)
        {
            // Exhibit mode returns False before the id check, so an empty id does not throw in
            // that mode.
            if (ServerMode.Instance.IsExhibitMode) return OperateResult.False;

            if (String.IsNullOrEmpty(id)) {
                throw new ArgumentNullException("id");
            }
            OperateResult ret = OperateResult.False;
            ISample sample = null;
            Boolean tryNotify = false;
            Boolean updateRes = false;
            try {
                sample = ApplicationsHelper.QuerySample(id);
                if (sample == null) {
                    // Assigning ret inside the return makes the value logged by finally match the
                    // value returned on this path.
                    return ret = OperateResult.NotExist;
                }

                // The sample is marked Resolved in memory before the tube lookup and the update,
                // so a failed update returns False with the sample object already changed.
                sample.Resolve(ResolvedState.Resolved);

                // The instrument serial number of the latest analysis selects the analyzer, and
                // that analyzer is used to locate the sample's tube.
                AnalyseInfoBase analyseInfo = sample.GetLatestAnalyzeInfo();
                var analyser = AnalyzerActivateService.Instance.GetAnalyzerByInstrumentSerialNo(analyseInfo.InstrumentSerialNo);
                ITube tube = AnalyzeService.Instance.FindTube(analyser, sample);
                // The ResolveTube outcome is kept only for the log; it does not affect the
                // returned result.
                tryNotify = AnalyzeService.Instance.ResolveTube(sample, tube);

                // Only the persistence result decides between True and False once the sample is
                // found.
                updateRes = ApplicationsHelper.UpdateSample(sample, OperateType.Default);
                if (!updateRes) {
                    return ret = OperateResult.False;
                }

                return OperateResult.True;
            } finally {
                // Unlike the other methods, this log is written on every exit, success included.
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.Resolve:finished, id is {0}, version is {1}, ret is {2}," +
                                                      "sample is {3},tryNotify is {4}, updateRes is {5}.",
                                                      id, version, ret, sample, tryNotify, updateRes);
            }
        }
        #endregion
    }
}
