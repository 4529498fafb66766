/*
 * Keeps the client-side state for the one sample shown in a sample tab: the sample DTO, per-report
 * remarks and trend history derived from it, and the edit status that the sample manager service
 * returned when editing was requested. A typical edit runs BeginEdit to obtain the edit grant,
 * then EndEdit to push pending parameter, sample, micro-check and patient edits and release the
 * grant, and finally a reload through ReFreshViewModel. ReFreshViewModel cancels any open edit and
 * then assigns ViewModel, whose setter rebuilds the derived state and raises ViewModelChanged.
 * Most server calls return an OperateResult, which is turned into a message box, a cursor tip, a
 * reload prompt or a sample-collection refresh. Events tell the UI when editing begins or ends,
 * when edited parameters are ready and when the sample list must be reloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class SampleViewModel : ISampleViewModel
    {
        private bool isShowTip = false;
        /// <summary>
        /// Rebuilt on every ViewModel assignment; ReportRemarks hands out this same instance, so
        /// remarks a caller changes through it are what EditSampleInfo later sends to the service.
        /// </summary>
        private Dictionary<ReportType, string> reportRemarks = new Dictionary<ReportType, string>();
        SampleModelDto viewModel;
        /// <summary>
        /// Null while no sample is loaded; a new Lazy is created per assignment, so history is
        /// fetched at most once per DTO and only when TrendHistoryInfos is first read.
        /// </summary>
        Lazy<HistoryInfo[]> trendHistoryInfos;
        /// <summary>
        /// Becomes non-null only through BeginEditInternal and only with a granted status, so it is
        /// non-null exactly while IsEditing is true; EndEdit, CancelEdit and SetCurrentTest clear
        /// it once the grant is released.
        /// </summary>
        SampleEditStatus sampleEditStatus;
        /// <summary>
        /// Supplies CusSampleTabType, which ReFreshViewModel uses to choose which current sample
        /// DTO to fetch; UpdateSampleTabSpecification can replace it.
        /// </summary>
        SampleTabSpecification sampleSpecification;
        /// <summary>
        /// Set from outside; EndEdit consults it and clears it only after the reference limits were
        /// updated successfully, so a failed update is retried on the next EndEdit.
        /// </summary>
        bool isRefGroupChanged = false;

        public SampleViewModel(SampleTabSpecification sampleSpecification)
        {
            this.sampleSpecification = sampleSpecification;
        }

        public event EventHandler ViewModelChanged;
        public event EventHandler SampleStateChanged;

        /// <summary>
        /// 可以编辑状态拿到后
        /// </summary>
        public event EventHandler BeginEdited;
        public event EventHandler EndEdited;
        public event EventHandler UpdateMicroParams;

        /// <summary>
        /// 有样本信息被修改后
        /// </summary>
        public event EventHandler<StringEventArgs> SampleOptInfoChanged;
        public event EventHandler RefreshSampleCollection;

        public SampleModelDto ViewModel
        {
            get { return viewModel; }
            set
            {
                viewModel = value;
                // A null DTO and a null Reports array both become an empty array, so the
                // dictionary below is still built and ends up empty.
                var reports = (viewModel == null) ? new ReportModel[0] : viewModel.Reports;
                reports = reports == null ? new ReportModel[0] : reports;

                // The report types are captured now, while GenerateHistoryInfos reads the sample
                // identifier only when the Lazy value is first evaluated.
                var reportTypes = (viewModel != null && viewModel.Reports != null) ? viewModel.Reports.Select(r => r.Type).ToArray() : new ReportType[0];
                // The thread-safe Lazy runs the factory once even if several threads read
                // TrendHistoryInfos at the same moment.
                trendHistoryInfos = value == null ? null : new Lazy<HistoryInfo[]>(() => GenerateHistoryInfos(reportTypes), true);
                // ToDictionary throws if two reports share a type; a report without
                // ObservationInfo maps to an empty remark.
                reportRemarks = reports.ToDictionary(r => r.Type, r => r.ObservationInfo == null ? string.Empty : r.ObservationInfo.Remark);
                // Raised last so handlers see the DTO, remarks and history loader already in step
                // with each other.
                DelegateHelper.RaiseEvent(ViewModelChanged, this);
            }
        }
        public HistoryInfo[] TrendHistoryInfos
        {
            get
            {
                if (trendHistoryInfos == null)
                {
                    return null;
                }
                // The first read calls the service; later reads return the cached array, including
                // a null result.
                return trendHistoryInfos.Value;
            }
        }
        public bool IsEditing
        {
            get
            {
                // A missing status counts as False, so with no grant stored this is false.
                var beginResult = sampleEditStatus == null ? OperateResult.False : sampleEditStatus.CanEditSample;
                return beginResult == OperateResult.True;
            }
        }

        public List<ReportType> BeginEditOKReportTypes
        {
            get
            {
                if (sampleEditStatus == null)
                {
                    return new List<ReportType>();
                }
                // Keeps only the report types whose per-report result is True, in the order the
                // status map yields them.
                return sampleEditStatus.ReportEditOpResults.Where(r => r.Value == OperateResult.True).Select(r => r.Key).ToList();
            }
        }
        public bool IsPatientInfoBeginEditOK
        {
            get
            {
                if (sampleEditStatus == null)
                {
                    return false;
                }
                return sampleEditStatus.PatientInfoEditOpResult == OperateResult.True;
            }
        }
        public bool IsShowTip
        {
            get
            {
                return isShowTip;
            }
            set
            {
                isShowTip = value;
            }
        }
        public Dictionary<ReportType, string> ReportRemarks
        {
            get
            {
                return reportRemarks;
            }
        }
        public EditedParamResult EditedParamResult { get; private set; }

        // 标识参考组是否被修改过
        public bool IsRefGroupChanged
        {
            get
            {
                return isRefGroupChanged;
            }
            set
            {
                isRefGroupChanged = value;
            }
        }

        /// <summary>
        /// Shows the tip for one report's edit result; a missing result map or a report type absent
        /// from it is treated as False, and with no stored status nothing is shown.
        /// </summary>
        public void HandleReportTypeEditStatus(ReportType reportType)
        {
            if (sampleEditStatus == null)
            {
                return;
            }
            var opRs = sampleEditStatus.ReportEditOpResults;
            // Example: a map holding only a True result for another report type gives False here,
            // so the False tip from UIHelper is shown.
            var rState = opRs != null && opRs.ContainsKey(reportType) ? opRs[reportType] : OperateResult.False;
            var tip = UIHelper.GetSampleEditStatusTip(rState);
            HandleBeginEditResult(rState, tip);
        }

        /// <summary>
        /// Shows the tip for the patient-info edit result; like the report variant it is silent
        /// when no status is stored.
        /// </summary>
        public void HandlePatientInfoEditStatus()
        {
            if (sampleEditStatus == null)
            {
                return;
            }
            OperateResult rState = sampleEditStatus.PatientInfoEditOpResult;
            var tip = UIHelper.GetSampleEditStatusTip(rState);
            HandleBeginEditResult(rState, tip);
        }

        public void RaiseSampleStateChanged()
        {
            DelegateHelper.RaiseEvent(SampleStateChanged, this);
        }

        /// <summary>
        /// Replaces the current test's parameters for the given report and at once calls EndEdit,
        /// which submits them through EditTestParameters and releases the grant; with no sample or
        /// no test nothing happens.
        /// </summary>
        public void MicroCorrectParams(ReportType reportType, ParamModel[] newParams)
        {
            var test = viewModel == null ? null : viewModel.GetReportCurrentTest(reportType);
            if (test != null)
            {
                test.Parameters = newParams;
                EndEdit();
            }
        }
        public void RaiseSampleOptInfoChanged(string data, bool error)
        {
            DelegateHelper.RaiseEvent(SampleOptInfoChanged, this, new StringEventArgs(data, error));
        }

        public void RaiseRefreshSampleCollection()
        {
            DelegateHelper.RaiseEvent(RefreshSampleCollection, this);
        }

        public string GetRemark(ReportType report)
        {
            // Report types with no entry, including every type while no sample is loaded, give an
            // empty remark.
            if (!reportRemarks.ContainsKey(report))
            {
                return string.Empty;
            }
            return reportRemarks[report];
        }

        /// <summary>
        /// Requests edit rights for the given report types, optionally asking the service to check
        /// the sample's patient-info limit.
        /// </summary>
        public bool BeginEdit(List<ReportType> reportTypes, bool needCheckSamplePatientInfoLimit)
        {
            // reportTypes must not be null, because ToList would throw.
            var cnidtion = new SampleBeginEditCheckCondition()
            {
                ReportTypes = reportTypes.ToList(),
                NeedCheckSamplePatientInfoLimit = needCheckSamplePatientInfoLimit
            };

            return BeginEditInternal(cnidtion);
        }

        /// <summary>
        /// Same request as the other overload, with the patient-info limit check turned off.
        /// </summary>
        public bool BeginEdit(List<ReportType> reportTypes)
        {
            var cnidtion = new SampleBeginEditCheckCondition()
            {
                ReportTypes = reportTypes.ToList(),
                NeedCheckSamplePatientInfoLimit = false
            };

            return BeginEditInternal(cnidtion);
        }

        /// <summary>
        /// 开始编辑
        /// </summary>
        private bool BeginEditInternal(SampleBeginEditCheckCondition checkCondition)
        {
            // With no sample loaded no service call is made and status stays null. The DTO's
            // Version goes along with the identifier, and an OutOfDate answer later leads to a
            // prompt to reload.
            SampleEditStatus status = null;

            if (viewModel != null)
            {
                status = ClientServiceOP.Instance.SampleManagerService.BeginEdit(viewModel.Identifier, checkCondition, viewModel.Version);
            }

            // Only a granted status replaces the stored one; a refusal leaves an earlier grant in
            // place. Example: editing is granted, a second BeginEdit returns OutOfDate, and
            // IsEditing stays true.
            sampleEditStatus = status != null && status.CanEditSample == OperateResult.True ? status : sampleEditStatus;

            // Receives the raw status, refusals included; on OutOfDate the user may choose to
            // reload, and that reload cancels the edit and clears the stored status.
            HandleSampleEditResult(status);

            // clear the flag in case of that can edit status but has been edited.
            if (IsEditing)
            {
                // A result left over from an earlier session is dropped, so EditedParamResult only
                // reflects submissions made in this grant.
                EditedParamResult = null;
            }
            return IsEditing;
        }

        /// <summary>
        /// Submits every pending edit, updates reference limits if the reference group changed,
        /// then asks the service to end editing; returns false at once when no sample is loaded.
        /// </summary>
        public bool EndEdit(bool isFresh = true)
        {
            if (viewModel == null)
            {
                return false;
            }
            bool isEditEnded = false;
            // Runs whether or not an edit grant is held, and its individual results are not
            // checked.
            SubmitEdit();

            // 如果参考组改变，则将参考值重新更新本次修改调整
            if (IsRefGroupChanged)
            {
                // Runs after SubmitEdit, on the sample's current report types; if it fails, the
                // flag stays set and no refresh is forced.
                bool isRefLimitsUpdated = UpdateTestsParamRefLimits();
                if (isRefLimitsUpdated)
                {
                    // 已经重新调整后回归标准
                    IsRefGroupChanged = false;
                    // Overrides the caller's choice, so even EndEdit(false) reloads the DTO after
                    // the limits were recalculated.
                    isFresh = true;
                }
            }

            isEditEnded = ClientServiceOP.Instance.SampleManagerService.EndEdit(viewModel.Identifier);

            // If the service refuses to end editing, the grant is kept, IsEditing stays true and
            // no event or reload happens.
            sampleEditStatus = isEditEnded ? null : sampleEditStatus;
            if (isEditEnded)
            {
                DelegateHelper.RaiseEvent(EndEdited, this);
                if (isFresh)
                {
                    // The CancelEdit inside ReFreshViewModel does nothing here because the status
                    // has already been cleared.
                    ReFreshViewModel();
                }
            }
            return isEditEnded;
        }

        /// <summary>
        /// Releases the grant without submitting anything; the service's answer is ignored and the
        /// local status is cleared either way.
        /// </summary>
        public void CancelEdit()
        {
            if (IsEditing)
            {
                if (viewModel != null)
                {
                    ClientServiceOP.Instance.SampleManagerService.EndEdit(viewModel.Identifier);
                }
                sampleEditStatus = null;
                DelegateHelper.RaiseEvent(EndEdited, this);
            }
        }

        /// <summary>
        /// Sends the current parameters of the current report types with the flattened test ids of
        /// all their tests. Example: tests with ids [a, b] and [c] give [a, b, c]. An empty result
        /// object is returned when there is no sample or no tests or parameters.
        /// </summary>
        public EditedParamResult EditTestParameters()
        {
            if (viewModel == null)
            {
                return new EditedParamResult();
            }
            var reportTypes = viewModel.GetCurrentReportTypes().ToList();
            if (viewModel.GetCurrentTests(reportTypes) == null || viewModel.GetCurrentParameters(reportTypes) == null)
            {
                return new EditedParamResult();
            }
            List<string> testIds = new List<string>();
            viewModel.GetCurrentTests(reportTypes).Select(t => t.TestIds).ToList()
                .ForEach(t => testIds.AddRange(t));
            return ClientServiceOP.Instance.SampleManagerService.EditTestParameters(viewModel.Identifier, viewModel.GetCurrentParameters(reportTypes), testIds.ToArray());
        }

        public bool EditMicroCheckVerifyInfo()
        {
            if (viewModel == null || viewModel.CurrentTest == null)
            {
                return false;
            }
            return ClientServiceOP.Instance.SampleManagerService.EditMicroCheckVerifyInfo(viewModel.Identifier, viewModel.CurrentTest.MicroCheckVerifyInfo);
        }

        public bool EditMicroParameters()
        {
            if (viewModel == null || viewModel.MicroCheckResult == null)
            {
                return false;
            }
            return ClientServiceOP.Instance.SampleManagerService.EditMicroParameters(viewModel.Identifier, viewModel.MicroCheckResult);
        }

        /// <summary>
        /// Returns false without calling the service when no sample is loaded or it has no current
        /// report types.
        /// </summary>
        public bool UpdateTestsParamRefLimits()
        {
            if (viewModel == null)
            {
                return false;
            }
            var rportTypes = viewModel.GetCurrentReportTypes();
            if (0 >= rportTypes.Length)
            {
                return false;
            }
            return ClientServiceOP.Instance.SampleManagerService.UpdateTestsParamRefLimits(viewModel.Identifier, rportTypes);
        }

        public bool IsReadyForAudit(ReportType[] reportTypes)
        {
            // With no sample the answer is true, so nothing blocks the caller's audit step.
            if (viewModel == null) // no sample has been selected.
            {
                return true;
            }
            return ClientServiceOP.Instance.SampleManagerService.IsReadyForAudit(viewModel.Identifier, reportTypes);
        }

        /// <summary>
        /// Submits parameter and sample-info edits, switches the current test and then ends
        /// editing; EndEdit is only requested when the switch succeeded, because of the
        /// short-circuit at the second assignment.
        /// </summary>
        public bool SetCurrentTest(string testID)
        {
            if (viewModel == null)
            {
                return false;
            }
            bool result = false;


            // Set before UpdateMicroParams is raised, so handlers read the result of this
            // submission.
            EditedParamResult = EditTestParameters();
            // 设置修改过的参数数组，主窗口刷新TextBox数据
            DelegateHelper.RaiseEvent(UpdateMicroParams, this);
            EditSampleInfo();

            result = ClientServiceOP.Instance.SampleManagerService.SetCurrentTest(viewModel.Identifier, testID);
            result = result && ClientServiceOP.Instance.SampleManagerService.EndEdit(viewModel.Identifier);

            // The grant is released only when both the switch and EndEdit succeed.
            sampleEditStatus = result ? null : sampleEditStatus;
            if (result)
            {
                DelegateHelper.RaiseEvent(EndEdited, this);
                // Unlike EndEdit, a successful switch always reloads the DTO.
                ReFreshViewModel();
            }

            return result;
        }

        public bool EditMorphologyParameters()
        {
            if (viewModel == null || viewModel.MorphologyCheckResult == null)
            {
                return false;
            }
            return ClientServiceOP.Instance.SampleManagerService.EditMorphologyParameters(
                                viewModel.Identifier, viewModel.MorphologyCheckResult);
        }

        public OperateResult ShiftAuditMethod(SampleState targetState)
        {
            if (viewModel == null)
            {
                return OperateResult.False;
            }
            return ClientServiceOP.Instance.SampleManagerService.ShiftAuditMethod(viewModel.Identifier, targetState, viewModel.Version);
        }

        /// <summary>
        /// Submits a critical comment against the DTO's version and handles the answer: True
        /// reloads, OutOfDate asks whether to reload, NotExist reports the deletion and refreshes
        /// the sample list, False shows a failure box, and any other value is returned without UI.
        /// </summary>
        public OperateResult EditCriticalComment(CriticalCommet comment)
        {

            SampleModelDto model = null;
            bool isSuccess = false;
            try
            {
                model = viewModel;
                if (model == null)
                {
                    return OperateResult.False;
                }
                var result = ClientServiceOP.Instance.SampleManagerService.EditCriticalComment(model.Identifier, comment, model.Version);
                isSuccess = result == OperateResult.True;
                if (result == OperateResult.OutOfDate)
                {
                    if (DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_ERROR_NOT_NEW_NOTE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        ReFreshViewModel();
                    }
                }
                else if (OperateResult.NotExist == result)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                    RaiseRefreshSampleCollection();
                }

                else if (result == OperateResult.False)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                }
                else if (result == OperateResult.True)
                {
                    ReFreshViewModel();
                }
                return result;
            }
            finally
            {
                // Logging also covers the early return with no sample, where model is null and
                // isSuccess is false.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleViewModel.EditCriticalComment:fail, model is {0},isSuccess is {1}.", new object[] { model, isSuccess });
                }
            }
        }

        /// <summary>
        /// Follows the same outcome handling and logging as EditCriticalComment, for research info.
        /// </summary>
        public OperateResult EditResearchInfo(ResearchInfo info)
        {
            SampleModelDto model = null;
            bool isSuccess = false;
            try
            {
                model = viewModel;
                if (model == null)
                {
                    return OperateResult.False;
                }
                var result = ClientServiceOP.Instance.SampleManagerService.EditResearchInfo(model.Identifier, info, model.Version);
                isSuccess = result == OperateResult.True;
                if (result == OperateResult.OutOfDate)
                {
                    if (DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_ERROR_NOT_NEW_NOTE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        ReFreshViewModel();
                    }
                }
                else if (OperateResult.NotExist == result)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                    RaiseRefreshSampleCollection();
                }

                else if (result == OperateResult.False)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                }
                else if (result == OperateResult.True)
                {
                    ReFreshViewModel();
                }
                return result;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleViewModel.EditResearchInfo:fail, model is {0},isSuccess is {1}.", new object[] { model, isSuccess });
                }
            }
        }

        /// <summary>
        /// Cancelling first releases any open grant before the DTO is replaced; a null answer from
        /// the service clears the view model and its derived state.
        /// </summary>
        public void ReFreshViewModel()
        {
            CancelEdit();
            this.ViewModel = ClientServiceOP.Instance.SampleManagerService.GetCurrentSampleDto(sampleSpecification.CusSampleTabType);
        }

        /// <summary>
        /// Runs only with a loaded sample and the user's confirmation; an open edit is ended first,
        /// submitting its changes.
        /// </summary>
        public bool Recover()
        {
            bool result = false;
            if (viewModel != null && DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_RESTORE_ALERT"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                if (IsEditing)
                {
                    EndEdit();
                }

                // Because EndEdit may reload the DTO, the identifier and version used here can
                // come from the reloaded DTO.
                OperateResult retultState = ClientServiceOP.Instance.SampleManagerService.Recover(viewModel.Identifier, viewModel.Version);
                if (OperateResult.True == retultState)
                {
                    result = true;
                    ReFreshViewModel();
                }
                else if (OperateResult.NotExist == retultState)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                    DelegateHelper.RaiseEvent(RefreshSampleCollection, this);
                }
                else if ((OperateResult.InvalidSample == retultState) || (OperateResult.False == retultState))
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_SAMPLE_EDIT_START_FAIL");
                }
                else if (OperateResult.OutOfDate == retultState)
                {
                    if (DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_ERROR_NOT_NEW_NOTE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        ReFreshViewModel();
                    }
                }
                else
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_FAIL");
                }
            }
            return result;
        }

        /// <summary>
        /// Asks the service to apply the reference result to the current test's ids; it is refused
        /// with a tip while editing and needs a current test with ids, and the outcomes are handled
        /// as in Recover.
        /// </summary>
        public bool UseRefResult()
        {
            bool result = false;
            if (viewModel != null && viewModel.CurrentTest != null && viewModel.CurrentTest.TestIds != null)
            {
                if (IsEditing)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_FAIL");
                    return false;
                }

                if (DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_APPLY_REFER_RESULT"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    OperateResult returnResult = ClientServiceOP.Instance.SampleManagerService.UseRefResult(viewModel.Identifier, viewModel.Version, this.ViewModel.CurrentTest.TestIds);
                    if (OperateResult.True == returnResult)
                    {
                        result = true;
                        ReFreshViewModel();
                    }
                    else if (OperateResult.NotExist == returnResult)
                    {
                        MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                        DelegateHelper.RaiseEvent(RefreshSampleCollection, this);
                    }
                    else if ((OperateResult.InvalidSample == returnResult) || (OperateResult.False == returnResult))
                    {
                        MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_SAMPLE_EDIT_START_FAIL");
                    }
                    else if (OperateResult.OutOfDate == returnResult)
                    {
                        if (DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_ERROR_NOT_NEW_NOTE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                            ReFreshViewModel();
                        }
                    }
                    else
                    {
                        MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_FAIL");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Without a sample the answer is Unknown and the service is not called.
        /// </summary>
        public ReviseTestItemsResult TryReviseTestItems(TestItems testItem)
        {
            if (viewModel == null)
            {
                return ReviseTestItemsResult.Unknown;
            }
            return ClientServiceOP.Instance.SampleManagerService.TryReviseTestItems(viewModel.Identifier, testItem, viewModel.Version);
        }

        public bool HasRackCacheBlock()
        {
            if (viewModel == null)
            {
                return false;
            }
            return ClientServiceOP.Instance.SampleManagerService.HasRackCacheBlock(viewModel.Identifier);
        }
        /// <summary>
        /// Returns null when there is no sample, no current test, no parameters or no configured
        /// display list. Otherwise it asks the config service for report-use display parameters for
        /// a fixed series list, then groups the test's parameters in the configured report order.
        /// </summary>
        public SeriesGroupParam[][] GetReportDisplayParamGroups()
        {
            SeriesGroupParam[][] reportGroupParams = null;
            if (ViewModel == null)
            {
                return reportGroupParams;
            }
            TestModel testModel = this.ViewModel.CurrentTest;
            if (testModel == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleViewModel.GetReportDisplayParamGroups: testmodel is null.");
                return null;
            }
            if (testModel.Parameters == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleViewModel.GetReportDisplayParamGroups: Parameters is null.");
                return null;
            }
            string[] displayParams = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(
                             new ParamUseType[] { ParamUseType.RePort },
                             new CellSeriesType[] {
                            CellSeriesType.None,
                            CellSeriesType.None,
                            CellSeriesType.WBC,
                            CellSeriesType.WBC,
                            CellSeriesType.RBC},
                             ItemType.Blood, TestType.BloodRoutine, InstrumentType.None);

            if (displayParams == null || displayParams.Length <= 0)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleViewModel.GetReportDisplayParamGroups: displayParams is null.");
                return null;
            }
            reportGroupParams = ClientServiceOP.Instance.ServerConfigService.GetPartialAuditGroupParam(displayParams, testModel.Parameters, DisplayConfigHelper.Instance.BlReportParamsOrder);
            return reportGroupParams;
        }
        public void UpdateSampleTabSpecification(SampleTabSpecification sampleTabSpecification)
        {
            sampleSpecification = sampleTabSpecification;
        }
        /// <summary>
        /// The parameter hides the field: this is the status just returned, not the stored one;
        /// null, as when no sample was loaded, shows nothing.
        /// </summary>
        void HandleSampleEditResult(SampleEditStatus sampleEditStatus)
        {
            if (sampleEditStatus == null)
            {
                return;
            }

            var result = sampleEditStatus.CanEditSample;
            if (result == OperateResult.True)
            {
                DelegateHelper.RaiseEvent(BeginEdited, this);
            }
            else
            {
                var tip = UIHelper.GetSampleEditStatusTip(result);
                HandleBeginEditResult(result, tip);
            }
        }

        /// <summary>
        /// An empty tip suppresses all UI, even for refusals. NotExist shows a box and refreshes
        /// the sample list, InvalidSample and False show a cursor tip, OutOfDate offers a reload,
        /// and any other non-True value shows the tip.
        /// </summary>
        void HandleBeginEditResult(OperateResult result, string tip)
        {
            if (string.IsNullOrEmpty(tip))
            {
                return;
            }

            if (result == OperateResult.NotExist)
            {
                MRMessageBox.Show(ResManager.GetStrOrId(tip), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                DelegateHelper.RaiseEvent(RefreshSampleCollection, this);
            }
            else if (result == OperateResult.InvalidSample || result == OperateResult.False)
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor(tip);
            }
            else if (result == OperateResult.OutOfDate)
            {
                if (DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId(tip), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    ReFreshViewModel();
                }
            }
            else if (result != OperateResult.True)
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor(tip);
            }
        }

        /// <summary>
        /// Called only through the Lazy built in the ViewModel setter, using the report types
        /// captured there.
        /// </summary>
        HistoryInfo[] GenerateHistoryInfos(ReportType[] reportTypes)
        {
            if (viewModel == null)
            {
                return null;
            }
            return ClientServiceOP.Instance.SampleManagerService.GetHistoryInfos(viewModel.Identifier, reportTypes);
        }
        /// <summary>
        /// 用户修改的一些样本信息，目前主要是从状态栏处
        /// </summary>
        bool EditSampleInfo()
        {
            // Sends the shared remark dictionary along with the sample info, so remarks edited
            // through ReportRemarks are saved here.
            if (viewModel == null || viewModel.SampleInfo == null)
            {
                return false;
            }

            return ClientServiceOP.Instance.SampleManagerService.EditSampleInfo(viewModel.Identifier, viewModel.SampleInfo, reportRemarks);
        }
        bool EditPatientInfo()
        {
            if (viewModel == null || viewModel.PatientInfo == null)
            {
                return false;
            }

            return ClientServiceOP.Instance.SampleManagerService.EditPatientInfo(viewModel.Identifier, viewModel.PatientInfo);
        }

        /// <summary>
        /// Parameters are submitted first so UpdateMicroParams handlers see the new
        /// EditedParamResult; sample info, micro-check verification and patient info follow, and
        /// none of their results are checked.
        /// </summary>
        void SubmitEdit()
        {
            EditedParamResult = EditTestParameters();
            // 设置修改过的参数数组，主窗口刷新TextBox数据
            DelegateHelper.RaiseEvent(UpdateMicroParams, this);
            EditSampleInfo();
            EditMicroCheckVerifyInfo();
            EditPatientInfo();
        }
    }
}
