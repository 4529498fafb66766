/*
 * Handles a sample's order intake, custom parameter results, edits to sample, patient,
 * observation, critical-comment and research data, and the reader and edit/delete session state.
 * Each public method does its work under lock(this), so Order, the edit gates and the session
 * transitions never interleave on one sample. Edits of sample info, patient info and observation
 * info are allowed only when CanEdit accepts the current reports, tests, remaining items and
 * operate state. BeginEdit moves operateState from Idle to Editing, EndEdit returns it to Idle and
 * bumps the version, and BeginDelete moves it to Deleting. Most methods keep a success flag so the
 * finally block logs only failed or exceptional runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using System.Dynamic;
using System.Xml.Serialization;

namespace Quavito.Hematology.CoreDomains
{
    partial class Sample : ARWithSnapShot<String, DataSetSnapshot>, ISample
    {
        /// <summary>
        /// Takes one of two paths. If the sample is already taken on the machine, it merges the
        /// query state, refreshes LIS data only when no report is audited, and recomputes the
        /// remaining items from LIS modes not yet analyzed; it then returns RemedialOrdering.
        /// Otherwise it builds the order tests and adopts the LIS sample, patient, remark and mode
        /// data, then returns Ordering.
        /// </summary>
        public SampleOrderProcess Order(AnalyzerResponse order, SampleQueryState orderQueryState)
        {
            // These locals are declared outside the try so the finally block can write them to the
            // failure log, even when an exception stops the method part way.
            bool takenOnMachine = false;
            ErrorInfo takenOnMachineError = ErrorInfo.InvalidOperation;
            Report auditedReport = null;
            SampleState auditedReportState = SampleState.None;
            string lisModesNotStarted = string.Empty;
            RerunDevicePolicy oldRerunPolicy = RerunDevicePolicy.Invalid;
            bool oldSampleInvalidState = false;
            bool oldHasBloodRoutine = false;
            ResolvedState oldResolveState = ResolvedState.UnResolved;
            SampleQueryState oldQueryState = SampleQueryState.OK;
            OriginalAnalyseModeInfo originModeInfo = new OriginalAnalyseModeInfo();
            bool success = false;
            try
            {
                lock (this)
                {
                    // A null order is tolerated: every piece taken from it becomes null, and
                    // lisMode becomes the empty string.
                    AnalyseInfo analyseInfo = order == null ? null : order.AnalyzeInfo;
                    SampleInfo sampleInfoFromLis = order == null ? null : order.SampleInfo;
                    ReportObservationInfo observationInfoFromLis = order == null ? null : order.ObservationInfo;
                    PatientInfo patientInfoFromLis = order == null ? null : order.PatientInfo;
                    string lisMode = analyseInfo == null ? string.Empty : analyseInfo.AnalyseMode;
                    // A null order yields a fresh OriginalAnalyseModeInfo instead of null, so the
                    // later OriginModeInfo assignment never stores null from this line.
                    originModeInfo = order == null ? new OriginalAnalyseModeInfo() : order.OriginModeInfo;

                    //获取机器状态、最近的错误
                    takenOnMachine = AlreadyTakenOnMachine;
                    // The last error is read only so it can appear in the failure log.
                    takenOnMachineError = ErrorService.Instance.LastError;
                    if (takenOnMachine)
                    {
                        // Treated as false when the order is null, so a null order never changes
                        // the remaining test items.
                        bool orderOk = order != null && order.IsOk;
                        bool nonReportRefresh = false;
                        bool auditedReportAdded = false;

                        // Only the first report in an audited state is kept; break stops the scan
                        // there.
                        foreach (Report audited in reports)
                        {
                            SampleState state = audited.State;
                            if (SampleStateHelper.IsAudited(state))
                            {
                                auditedReport = audited;
                                auditedReportState = state;
                                auditedReportAdded = true;
                                break;
                            }
                        }

                        // The query state is merged on the remedial path too, before any LIS
                        // refresh.
                        queryState = SampleQueryStateHelper.Order(queryState, orderQueryState);
                        // When a report is already audited, the LIS data is not refreshed, so
                        // audited content is left as it stands.
                        if (!auditedReportAdded)
                        {
                            nonReportRefresh = SimpleCheckAndUpdateLisInfo(order);
                        }

                        if (orderOk) //只有当命令成功时，才认为设备把命令中的项目都测完了
                        {
                            string[] lisModes = AnalyzeModeWords.SplitMode(lisMode);

                            // Only tests with a non-empty ModeAnalyzed count as having analyzed
                            // something.
                            List<string> analyzedModes = tests.Select(t => t.ModeAnalyzed).Where(m => !String.IsNullOrEmpty(m)).ToList();
                            // A LIS mode counts as analyzed when it is a sub-mode of any analyzed
                            // mode.
                            Func<string, bool> isModeAnalyzed = lm => analyzedModes.Any(analyzedMode => AnalyzeModeWords.IsSubMode(lm, analyzedMode, true));

                            // For example, if lisMode splits into two modes and only the first is
                            // covered by an analyzed test mode, lisModesNotStarted is the second
                            // mode alone. If every mode is covered, it is the join of an empty
                            // array.
                            lisModesNotStarted = AnalyzeModeWords.JoinMode(lisModes.Where(lm => !isModeAnalyzed(lm)).ToArray());

                            // The modes not started are combined with the current remainTestItems.
                            // The result is passed, with the rerun policy, dilution and
                            // multi-quantity settings, to rebuild the remaining items.
                            string promptModes = AnalyzeModeWords.PromptModes(lisModesNotStarted, remainTestItems);
                            UpdateRemainTestItems(promptModes, devicePolicyRB, diluteRB, multiQuantityRB);
                        }

                        if (nonReportRefresh)
                        {
                            // The version is bumped only when SimpleCheckAndUpdateLisInfo reported
                            // a change, so callers holding the old version are not invalidated
                            // needlessly.
                            UpdateVersion();
                        }
                        // success is not set on this path, so the finally block writes its trace
                        // record for remedial orders as well.
                        return SampleOrderProcess.RemedialOrdering;
                    }

                    // First-order path: the tests for the LIS modes are created before
                    // HasBloodRoutine is read further down, so that read sees the new tests.
                    CreateAndAddOrderTests(this, analyseInfo, lisMode);

                    // The remaining items are replaced by the full LIS mode string, not merged
                    // with the previous value.
                    remainTestItems = lisMode;
                    //上一次的policy
                    oldRerunPolicy = DevicePolicyRB;
                    // When the order carries no modes, the device rerun policy keeps its previous
                    // value.
                    if (!string.IsNullOrEmpty(remainTestItems))
                    {
                        // The policy is SameDevice when a blood-routine mode remains; otherwise it
                        // is Invalid.
                        DevicePolicyRB = AnalyzeModeWords.HasMode(remainTestItems, AnalyzeModeGroup.BloodRoutine) ? RerunDevicePolicy.SameDevice : RerunDevicePolicy.Invalid;
                    }

                    if (sampleInfoFromLis != null)
                    {
                        SampleInfo origin = sampleInfo;
                        // Takes the LIS sample data but keeps the local SampleID, ItemType and
                        // CreateTime, and passes the emergency state through
                        // GetCorrectedEmergencyState.
                        SampleInfo sampleInfoSync = new SampleInfo(sampleInfoFromLis) { SampleID = origin.SampleID, ItemType = origin.ItemType, CreateTime = origin.CreateTime, EmergencyState = GetCorrectedEmergencyState(sampleInfoFromLis) };
                        // Assigned through the SampleInfo property rather than the field.
                        SampleInfo = sampleInfoSync;
                    }

                    // Called on every first order, including when the order carries no observation
                    // info.
                    SetReportsRemarkFromLis(lisMode, observationInfoFromLis);

                    if (patientInfoFromLis != null)
                    {
                        // The patient data is replaced only when the LIS supplies it; otherwise
                        // the existing patient stays.
                        PatientInfo = patientInfoFromLis;
                    }

                    oldSampleInvalidState = isInvalid;
                    oldHasBloodRoutine = HasBloodRoutine;
                    oldResolveState = resolvedState;
                    // The resolved state is None when the sample is invalid or has no blood
                    // routine; otherwise it is UnResolved and awaits resolution.
                    ResolvedState = oldSampleInvalidState || !oldHasBloodRoutine ? ResolvedState.None : ResolvedState.UnResolved;

                    // The pre-merge query state is kept only for the failure log.
                    oldQueryState = queryState;
                    queryState = SampleQueryStateHelper.Order(queryState, orderQueryState);

                    OriginModeInfo = originModeInfo;

                    // This is the only place Order sets success, so only a completed first order
                    // skips the log.
                    success = true;
                    return SampleOrderProcess.Ordering;
                }
            }
            finally
            {
                // Writes the log only when success is false, which covers exceptions, null orders
                // and the remedial path.
                GenericLogger<TraceLogger>.RecordInfoIf(!success,
                    "Sample.Order:fail, order is {0}, orderQueryState is {1}, takenOnMachine is {2}, takenOnMachineError is {3}, auditedReport is {4}, auditedReportState is {5}, lisModesNotStarted is {6}, oldRerunPolicy is {7}, isSampleInvalid is {8}, sampleHasBloodRoutine is {9}, oldResolveState is {10}, oldQueryState is {11}.",
                    order, orderQueryState, takenOnMachine, takenOnMachineError, auditedReport, auditedReportState, lisModesNotStarted, oldRerunPolicy, oldSampleInvalidState, oldHasBloodRoutine, oldResolveState, oldQueryState);
            }
        }

        /// <summary>
        /// Shares the lock with Order, which also rewrites queryState, so the two updates cannot
        /// overlap.
        /// </summary>
        public void NotifyRelisSuccess()
        {
            // 补图则只处理queryState，设备侧做了把QueryState清0操作后，软件相应更新清0
            lock (this)
            {
                queryState = SampleQueryStateHelper.RelisFinished(queryState, SampleQueryState.OK);
            }
        }

        /// <summary>
        /// A null list throws before the try, so that case is never logged. The list is stored only
        /// when a blood-routine report exists; otherwise the method returns false and logs the
        /// failure.
        /// </summary>
        public bool SetCustomParamResult(List<CustomParamObject> customParamObjects)
        {
            bool success = false;
            if (null == customParamObjects)
            {
                throw new ArgumentNullException("customParamObjects");
            }

            try
            {
                lock (this)
                {
                    Report cbcReport = reports.FirstOrDefault(r => r.Type == ReportType.BloodRoutine);
                    // The assignment inside the return keeps success in step with the returned
                    // value for the finally block.
                    if (cbcReport == null) return success = false;
                    // The caller's list is assigned through the CustomParamResult property.
                    CustomParamResult = customParamObjects;
                    return success = true;  
                }
            }
            finally
            {
                // Each object's string form is joined with "+" for the log line.
                GenericLogger<TraceLogger>.RecordInfoIf(!success, "Sample.SetCustomParamResult:fail, customParamObjects is {0}.",
                    string.Join("+", customParamObjects));
            }
        }

        /// <summary>
        /// A null or empty name throws before the try. The lookup is case-insensitive and returns
        /// the first match.
        /// </summary>
        public CustomParamObject GetCustomParam(string parameterName)
        {
           
            if (string.IsNullOrEmpty(parameterName))
            {
                throw new ArgumentNullException("parameterName");
            }
            bool success = false;
            try
            {
                lock (this)
                {
                    // Both sides are upper-cased with the invariant culture, so the match does not
                    // depend on the current culture.
                    CustomParamObject result = customParamResult.FirstOrDefault(p => p.ParamName.ToUpperInvariant() == parameterName.ToUpperInvariant());
                    if (null == result)
                    {
                        // No match returns null; success stays false, so the miss is logged.
                        return null;
                    }

                    success = true;
                    // Returns a clone rather than the stored object.
                    return result.Clone() as CustomParamObject;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!success, "Sample.GetCustomParam:fail, customParamObjects is {0}, paramName is {1}.",
                    string.Join("+", customParamResult), parameterName);
            }
        }

        /// <summary>
        /// A null argument throws. Otherwise the edit succeeds only if CanEdit accepts all reports,
        /// the tests, the remaining items and the current operate state; no version bump happens
        /// here.
        /// </summary>
        public bool EditSampleInfo(SampleInfo info)
        {
            if (null == info)
            {
                throw new ArgumentNullException("info");
            }
            Report limitEditReport = null;
            SampleState limitEditReportState = SampleState.None;

            SampleOperateState opstate = SampleOperateState.Idle;
            bool canEdit = false;
            bool success = false;
            try
            {
                lock (this)
                {
                    opstate = operateState;

                    // On refusal, the out values name the report and state that blocked the edit;
                    // they are kept for the failure log.
                    canEdit = CanEdit(reports, tests, remainTestItems, opstate, out limitEditReport, out limitEditReportState);
                    if (!canEdit)
                    {
                        return false;
                    }

                    SampleInfo originalSampleInfo = this.sampleInfo;
                    // A clone is stored, so later changes to the caller's object do not reach the
                    // sample.
                    this.sampleInfo = (SampleInfo)info.Clone();

                    // 原采样管防重复条码开关，在开关激活状态下，sampleId默认绑定采样管条码
                    // 原代码逻辑：就算编辑了，也根本没用，得到的还是采样管条码
                    this.sampleInfo.SampleID = originalSampleInfo.SampleID;
                    // CreateTime is restored from the original as well, so an edit can never move
                    // the creation time.
                    this.sampleInfo.CreateTime = originalSampleInfo.CreateTime;

                    success = true;
                    return true;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!success,
                    "Sample.EditSampleInfo:fail, info is {0}, limitEditReport is {1}, limitEditReportState is {2}, opstate is {3}, canEdit is {4}, isSuccess is {5}.",
                    info,  limitEditReport,  limitEditReportState,  opstate, canEdit,  success);
            }
        }

        /// <summary>
        /// A null argument returns false before the try, without a log entry. Unlike the other
        /// edits, only the report of the given type is passed to CanEdit.
        /// </summary>
        public bool EditObservationInfo(ReportType reportType, ReportObservationInfo info)
        {
            if (null == info)
            {
                return false;
            }
            Report limitEditReport = null;
             SampleOperateState opstate = SampleOperateState.Idle;
            bool canEdit = false;
            SampleState limitEditReportState = SampleState.None;

            bool success = false;
            try
            {
                lock (this)
                {
                    limitEditReport = GetReportInternal(reportType);
                    if (limitEditReport == null)
                    {
                        // A report type the sample lacks fails the edit; the null report appears
                        // in the log.
                        return false;
                    }

                    opstate = operateState;

                    Report reportStateNotSupportEdit;
                    // The report that CanEdit names as blocking is discarded; only the state goes
                    // to the log.
                    canEdit = CanEdit(new List<Report>() { limitEditReport }, tests, remainTestItems, opstate, out reportStateNotSupportEdit, out limitEditReportState);
                    if (!canEdit)
                    {
                        return false;
                    }

                    // Assigns the given object itself, without the cloning the sample and patient
                    // edits apply.
                    limitEditReport.ObservationInfo = info;

                    success = true;
                    return true;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!success,
                    "Sample.EditObservationInfo:fail, reportType is {0}, info is {1}, report is {2}, opstate is {3}, canEdit is {4}, limitEditReportState is {5}.",
                    reportType, info, limitEditReport, opstate, canEdit, limitEditReportState);
            }
        }

        /// <summary>
        /// No CanEdit gate, version check or version bump applies. The field's RefGroup is
        /// overwritten in place, and the method fails only by throwing, which the finally block
        /// logs.
        /// </summary>
        public bool EditSampleRefGroupName(string matchedRefGroupName)
        {
            bool success = false;
            try
            {
                lock (this)
                {
                    sampleInfo.RefGroup = matchedRefGroupName;
                    success = true;
                    return true;
                }
            }
            finally
            {
                if (!success)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Sample.EditSampleRefGroupName:fail, sampleinfo is {0},matchedRefGroupName is {1}, isSuccess is {2}.",
                                        sampleInfo, matchedRefGroupName, success);
                }
            }
        }

        /// <summary>
        /// Gated the same way as EditSampleInfo: null throws, and CanEdit must accept all reports
        /// and the current operate state. The clone goes straight to the field, with no version
        /// bump.
        /// </summary>
        public bool EditPatientInfo(PatientInfo info)
        {
            if (null == info)
            {
                throw new ArgumentNullException("info");
            }

            Report limitEditReport = null;
            SampleState limitEditReportState = SampleState.None;

            SampleOperateState opstate = SampleOperateState.Idle;
            bool canEdit = false;

            bool success = false;
            try
            {
                lock (this)
                {
                    opstate = operateState;

                    canEdit = CanEdit(reports, tests, remainTestItems, opstate, out limitEditReport, out limitEditReportState);
                    if (!canEdit)
                    {
                        return false;
                    }

                    this.patientInfo = (PatientInfo)info.Clone();

                    success = true;
                    return true;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!success,
                                        "Sample.EditPatientInfo:fail, info is {0}, limitEditingReport is {1}, limitEditingState is {2}, opstate is {3}, canEdit is {4}, isSuccess is {5}.",
                                            info, limitEditReport, limitEditReportState , opstate , canEdit , success);
            }
        }

        /// <summary>
        /// A null comment throws. A stale version returns OutOfDate before the lock is taken;
        /// otherwise a clone replaces the comment and the version is bumped.
        /// </summary>
        public OperateResult EditCriticalComment(CriticalCommet comment , string version)
        {
            if (null == comment)
            {
                throw new ArgumentNullException("comment");
            }

            if (!CheckVersion(version))
            {
                return OperateResult.OutOfDate;
            }

            bool success = false;
            try
            {
                lock (this)
                {
                    // 关键结果被看作样本信息xml中的一个子节点信息,
                    // 播报所包含的关键结果没有修改,只有添加功能,没有删除功能,
                    // 因此包含的关键结果也不会进行修改,
                    // 因此关键结果编辑不进行编辑前备份
                    criticalComment = (CriticalCommet)comment.Clone();

                    //更新版本号
                    UpdateVersion();

                    success = true;
                    return OperateResult.True;
                }
            }
            finally
            {
                if (!success)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Sample.EditCriticalComment:fail, comment is {0}, isSuccess is false.", comment);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as EditCriticalComment: null throws, a stale version gives
        /// OutOfDate, and a clone replaces the field and bumps the version.
        /// </summary>
        public OperateResult EditResearchInfo(ResearchInfo info,string version)
        {
            if (null == info)
            {
                throw new ArgumentNullException("info");
            }

            if (!CheckVersion(version))
            {
                return OperateResult.OutOfDate;
            }

            bool success = false;
            try
            {
                lock (this)
                {
                    // 科研信息编辑没有备份的必要
                    researchInfo = (ResearchInfo)info.Clone();

                    //更新版本号
                    UpdateVersion();

                    success = true;
                    return OperateResult.True;
                }
            }
            finally
            {
                if (!success)
                {
                    GenericLogger<TraceLogger>.RecordInfo("Sample.EditResearchInfo:fail, info is {0}, isSuccess is false.", info);
                }
            }
        }


        /// <summary>
        /// Adds the reader and raises the reader-updated event inside the lock, then always returns
        /// true.
        /// </summary>
        public bool BeginRead(UserInfo reader)
        {
            bool update = false;

            lock (this)
            {
                readers.Add(reader);
                DelegateHelper.RaiseEvent(sampleReaderUpdated, this);
                update = true;
            }

            return update;
        }


        /// <summary>
        /// Removes the first reader whose UserName matches and raises the event. With no match it
        /// returns false and raises nothing.
        /// </summary>
        public bool EndRead(UserInfo reader)
        {
            lock (this)
            {
                foreach (UserInfo ur in readers)
                {
                    if (ur.UserName == reader.UserName)
                    {
                        // Returns right after the removal, so the loop never resumes over the
                        // changed collection.
                        readers.Remove(ur);
                        DelegateHelper.RaiseEvent(sampleReaderUpdated, this);

                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Checks run in order: a non-Idle state gives IsEditting, a stale version gives OutOfDate,
        /// and a limit from the check condition gives NoAuthority. Only when the combined CanEdit
        /// result is True does the sample enter Editing. Every other outcome is logged as a
        /// failure.
        /// </summary>
        public SampleBeginEditOperateResult BeginEdit(string version , SampleBeginEditCheckCondition sampleBeginEditCheckCondition , UserInfo editer = null)
        {
             SampleOperateState curopstate = SampleOperateState.Idle;
            bool checkVersionOK = false;
            SampleBeginEditOperateResult ret = new SampleBeginEditOperateResult();

      
            bool success = false;
            bool hasBeginEditLimit = false;
            try
            {

                lock (this)
                {

                    curopstate = operateState;
                    if (curopstate != SampleOperateState.Idle)
                    {
                        ret = new SampleBeginEditOperateResult()
                        {
                            SampleEditOpResult = OperateResult.IsEditting,
                            SampleInfoEditOpResult = OperateResult.IsEditting,
                            PatientInfoEditOpResult = OperateResult.IsEditting
                        };
                        return ret;
                    }

                    checkVersionOK = CheckVersion(version);
                    if (!checkVersionOK)
                    {
                        ret = new SampleBeginEditOperateResult()
                        {
                            SampleEditOpResult = OperateResult.OutOfDate,
                            SampleInfoEditOpResult = OperateResult.OutOfDate,
                            PatientInfoEditOpResult = OperateResult.OutOfDate
                        };
                        return ret;
                    }

                    ret.SampleEditOpResult = OperateResult.True;
                    // The groups of the remaining modes let IsReportEffective skip reports that do
                    // not apply to this sample.
                    var sampleTestItems = AnalyzeModeWords.GetGroups(remainTestItems);
              
                    var filedReports = reports.Where(r => IsReportEffective(r, tests, sampleTestItems));

                    // Each effective report must have a distinct Type, because ToDictionary
                    // rejects duplicate keys.
                    ret.ReportEditOpResults = filedReports.ToDictionary(r => r.Type, r => r.CanBeginEdit());

                    // Sample info and patient info share one result derived from the per-report
                    // results.
                    OperateResult infoEditState = SampleBeginEditOperateResult.DetermineInfoEditResultFromReportOpResult(ret.ReportEditOpResults);
                    ret.SampleInfoEditOpResult = infoEditState;
                    ret.PatientInfoEditOpResult = infoEditState;

                    hasBeginEditLimit = CheckSampleBeginEditOperateResult(ret, sampleBeginEditCheckCondition);
                    if (hasBeginEditLimit)
                    {
                        ret = new SampleBeginEditOperateResult()
                        {
                            SampleEditOpResult = OperateResult.NoAuthority,
                            SampleInfoEditOpResult = OperateResult.NoAuthority,
                            PatientInfoEditOpResult = OperateResult.NoAuthority
                        };
                        return ret;
                    }

                    // Returns without changing state when the aggregate result is not True, so the
                    // caller still sees the per-report reasons.
                    if (ret.CanEdit != OperateResult.True)
                    {
                        return ret;
                    }

                    // 设置编辑状态和编辑用户
                    operateState = SampleOperateState.Editing;
                    // The editor is recorded so BeginDelete can let the same user switch from
                    // editing to deleting.
                    this.editer = editer;
                    DelegateHelper.RaiseEvent(sampleEditerUpdated, this);

                    success = true;
                    return ret;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!success,
                    "Sample.BeginEdit:fail, this is {0}, editer is {1}, curopstate is {2}, checkVersionOK is {3}, ret is {4}, sampleBeginEditCheckCondition is {5}, hasBeginEditLimit is {6}.",
                    this, editer, curopstate, checkVersionOK, ret, sampleBeginEditCheckCondition, hasBeginEditLimit);
            }
        }

        /// <summary>
        /// Returns true when editing must be refused. A null condition never limits. If report
        /// types are listed, editing is limited unless at least one of them has the result True. If
        /// the condition asks for it, editing is also limited when patient info cannot be edited.
        /// </summary>
        private bool CheckSampleBeginEditOperateResult(SampleBeginEditOperateResult result, SampleBeginEditCheckCondition sampleBeginEditCheckCondition)
        {      
          
            if (sampleBeginEditCheckCondition == null)
            {
                return false;
            }

            bool isLimited = false;

            System.Collections.Generic.List<ReportType> linkedReportTypes = sampleBeginEditCheckCondition.ReportTypes;
            if (linkedReportTypes != null && linkedReportTypes.Count > 0)
            {
                bool atLeastOneReportCanBeginEdit = linkedReportTypes.Any((ReportType r) => {

                    Dictionary<ReportType, OperateResult> reportEditOpResults = result.ReportEditOpResults;
                    // A listed type absent from the results counts as NotExist. For example,
                    // ReportTypes holding only BloodRoutine with no BloodRoutine entry means no
                    // listed report can begin, so the edit is limited and BeginEdit returns
                    // NoAuthority.
                    OperateResult ropResult = reportEditOpResults != null && reportEditOpResults.ContainsKey(r) ?
                                              reportEditOpResults[r] : OperateResult.NotExist;
                    return ropResult == OperateResult.True;
                });

                isLimited = !atLeastOneReportCanBeginEdit;

                if (isLimited) return true;
            }


            if (sampleBeginEditCheckCondition.NeedCheckSamplePatientInfoLimit)
            {
                isLimited = (result.PatientInfoEditOpResult != OperateResult.True);
                if (isLimited) return true;
            }

            // Every limiting case returns earlier, so this is always false here.
            return isLimited;
        }

        /// <summary>
        /// Sets Idle from any state, including Deleting, clears the editor, raises the event and
        /// bumps the version. The finally block logs every call, not just failures.
        /// </summary>
        public bool EndEdit()
        {
            bool success = false;
            try
            {
                lock (this)
                {
                    operateState = SampleOperateState.Idle;
                    editer = null;
                    DelegateHelper.RaiseEvent(sampleEditerUpdated, this);

                    //更新版本号
                    UpdateVersion();
                    success = true;
                    return success;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfo("Sample.EndEdit:{0},sampleInfo is {1}.",success,sampleInfo);
            }
        }



        /// <summary>
        /// An Idle sample moves to Deleting. A non-Idle sample moves only if it is not already
        /// Deleting and the caller's Identity equals the recorded editor's; for example, a sample
        /// Editing by identity X lets X start deleting, while any other user gets IsEditting.
        /// </summary>
        public OperateResult BeginDelete(UserInfo user)
        {
            SampleOperateState curopstate = SampleOperateState.Idle;
            bool success = false;
            try
            {
                lock (this)
                {
                    curopstate = operateState;
                    if (operateState != SampleOperateState.Idle)
                    {
                        if (SampleOperateState.Deleting == curopstate || editer == null || user.Identity != editer.Identity)
                        {
                            return OperateResult.IsEditting;
                        }
                    }
                    operateState = SampleOperateState.Deleting;
                    success = true;
                    return OperateResult.True;
                }
            }
            finally
            {
                if (!success)
                {
                    // Logged only on refusal or exception, with the identifier and the state seen
                    // at entry.
                    GenericLogger<TraceLogger>.RecordInfo("Sample.BeginDelete:fail, this.identifier is {0}, curopstate is {1}.",
                                        Identifier, curopstate);
                }
            }
        }
    }
}
