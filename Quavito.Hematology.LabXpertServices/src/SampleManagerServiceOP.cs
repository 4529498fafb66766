using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.IO;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// SampleManagerService Client.
    /// </summary>
    public class SampleManagerServiceOP
    {
        /// <summary>
        /// Assigned only in the constructor and never changed afterwards.
        /// </summary>
        private ClientServiceOP clientService;

        /// <summary>
        /// Only this assembly can construct the wrapper. Rejecting null here lets every method
        /// dereference clientService without checking.
        /// </summary>
        internal SampleManagerServiceOP(ClientServiceOP srcClientService)
        {
            if (srcClientService == null)
            {
                throw new ArgumentNullException("srcClientService");
            }

            this.clientService = srcClientService;
        }

        #region Method


        /// <summary>
        /// Shows if show sample rack cache
        /// </summary>
        /// <param name="filterAnalyzerID"> analyzer id</param>
        /// <returns>true:show  false:hide</returns>
        public bool? IsShowSampleTabRackCache(List<string> filterAnalyzerID)
        {
            // A null list is sent as null, not as an empty array. The result is a nullable bool
            // and null is also the default handed to Call, so callers must handle null as well as
            // true and false.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string[], bool?>(CreateClient,
               client => client.IsShowSampleTabRackCache, filterAnalyzerID != null ? filterAnalyzerID.ToArray() : null, null);
        }
        /// <summary>
        /// Polling the sample table data by the type of tab.
        /// </summary>
        /// <param name="sampleTabType">The type of the  tab.</param>
        /// <returns></returns>
        public bool PollSampleData(SampleTabType sampleTabType)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabType, bool>(
                CreateClient, client => client.PollSampleData, sampleTabType, false);
        }
        /// <summary>
        /// Polling the operation state of the specified the sample tabs.
        /// </summary>
        /// <param name="sampleTabType">The type of the sample tab.</param>
        /// <returns>Currently sample operation state.</returns>
        public bool PollSampleOperater(SampleTabType sampleTabType)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabType, bool>(
                CreateClient, client => client.PollSampleOperater, sampleTabType, false);
        }


        /// <summary>
        ///  Update  test print Status
        /// </summary>
        /// <param name="identifier">Sample ID</param>
        /// <param name="testIds">Analysis Flowno By Analysis Flowno-level:RackNo-TubePos Multistage:FlowNo</param>
        /// <returns>Result</returns>
        public bool SetTestPrintState(string identifier, List<string> testIds)
        {
            // testIds must be non-null, because ToArray is called on it directly.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string[], bool>(
                CreateClient, client => client.SetTestPrintState, identifier, testIds.ToArray(), false);
        }

        /// <summary>
        /// update auto print set
        /// </summary>
        /// <param name="isArrivedPrint"> is printed when arriving</param>
        /// <param name="isAuditedPrint">is printed when auditing</param>
        /// <returns>update result</returns>
        public bool UpdateAutoPrintSet(bool isArrivedPrint, bool isAuditedPrint, bool isWaitingMicroPrint)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, bool, bool, bool, bool>(
                CreateClient, client => client.UpdateAutoPrintSet, isArrivedPrint, isAuditedPrint, isWaitingMicroPrint, false);
        }


        /// <summary>
        /// Get InformationSample 
        /// </summary>
        /// <returns>Auto Print SampleInfo</returns>
        public List<AutoPrintSampleInfo> GetAutoPrintSampleInfo()
        {
            // The parameterless Call overload is used; null is the default.
            AutoPrintSampleInfo[] returnResult = this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, AutoPrintSampleInfo[]>(CreateClient,
            client => client.GetAutoPrintSampleInfo, null);

            // Returns null when no array comes back, unlike GetDirtySamples, which returns an
            // empty list. The list built here is a copy, so changing it does not touch the
            // returned array.
            if (returnResult != null)
            {
                return new List<AutoPrintSampleInfo>(returnResult);
            }

            return null;
        }
        /// <summary>
        /// Polling the collection sample table data.
        /// </summary>
        /// <param name="sampleTabType">The type of the tab.</param>
        /// <returns></returns>
        public CollectionPollResult PollCollectionData(SampleTabType sampleTabType)
        {
            // The default CollectionPollResult, with State False, is a new object on every call,
            // so a caller that changes it does not affect later calls.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabType, CollectionPollResult>(
                CreateClient, client => client.PollCollectionData, sampleTabType, new CollectionPollResult { State = CommonTypes.CollectionState.False });
        }

        /// <summary>
        /// Polling collection sample Alarm state
        /// </summary>
        /// <param name="sampleTabType"></param>
        /// <returns></returns>
        public CollectionState PollAlarmSampleCollectionData(SampleTabType sampleTabType)
        {
            // CollectionState.False is the default here, the same value a poll reporting no change
            // would carry.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabType, CollectionState>(CreateClient, client =>
                client.PollAlarmSampleCollectionData,
                sampleTabType, CollectionState.False);
        }

        /// <summary>
        /// Get alarm sample.
        /// </summary>
        /// <param name="sampleTabType">The type of the tab.</param>
        /// <param name="orderColumn">The order column of the sample.</param>
        /// <returns></returns>
        public AlarmSampleModel RefreshAlarmSamples(SampleTabType sampleTabType, SampleOrderField orderColumn)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabType, SampleOrderField, AlarmSampleModel>(
                CreateClient, client => client.RefreshAlarmSamples, sampleTabType, orderColumn, null);
        }

        /// <summary>
        /// Get the modified samples.
        /// </summary>
        /// <param name="sampleTabType">the type of the sample tab.</param>
        /// <returns>the modified samples Id.</returns>
        public List<string> GetDirtySamples(SampleTabType sampleTabType)
        {
            // The default is null here; the check below turns that into an empty list.
            string[] ids = this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabType, string[]>(
                CreateClient, client => client.GetDirtySamples, sampleTabType, null);

            // Never returns null: a missing array becomes an empty list, and otherwise the ids are
            // copied into a new list.
            if (ids != null)
            {
                return new List<string>(ids);
            }

            return new List<string>();
        }

        public bool SetCurrentSample(SampleTabType sampleTabType, string id)
        {
            // The default is false.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabType, string, bool>(
                CreateClient, client => client.SetCurrentSample, sampleTabType, id, false);
        }

        /// <summary>
        /// Get the sample which is current selected in the sample table by the specified the type of tab.
        /// </summary>
        /// <param name="sampleTabType">The type of the sample tab.</param>
        /// <returns>The sample which is selected by the specified type of the sample tab.</returns>
        public SampleModelDto GetCurrentSampleDto(SampleTabType sampleTabType)
        {
            // The default is null; callers must handle a missing current sample.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabType, SampleModelDto>(
                CreateClient, client => client.GetCurrentSampleDto, sampleTabType, null);
        }

        /// <summary>
        /// Get the sample model dto.
        /// attention: the analysis result is not included.
        /// </summary>
        /// <returns>The sample of the specified sample id.</returns>
        public SampleModelDto GetSampleModelDtoWithoutHistoryResult(string sampleId, ReportType autoPrintReportType, string[] autoPrintTestIds)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, ReportType, string[], SampleModelDto>(
                CreateClient, client => client.GetSampleModelDtoWithoutHistoryResult, sampleId, autoPrintReportType, autoPrintTestIds, null);
        }
        

        /// <summary>
        /// is sample test need printing execute
        /// </summary>
        /// <param name="info">info</param>
        /// <returns>true need print </returns>
        public bool IsSampleTestNeedPrint(AutoPrintSampleInfo info)
        {
            // Passes true as Call's default, where most checks in this class pass false.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, AutoPrintSampleInfo, bool>(
                CreateClient, client => client.IsSampleTestNeedPrint, info, true);
        }

        /// <summary>
        /// Get the specified the sample's history result which is selected in the sample table by the specified the sample id.
        /// </summary>
        /// <param name="id">The sample's id.</param>
        /// <returns>The history results of the sample.</returns>
        public HistoryInfo[] GetHistoryInfos(string id, ReportType[] reportTypes)
        {
            // The default is null, not an empty array.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, ReportType[], HistoryInfo[]>(
                   CreateClient, client => client.GetHistoryInfos, id, reportTypes, null);
        }

        public AnalyzeGraphDto GetSampleGraph(string sampleID, string testID)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string, AnalyzeGraphDto>(
                 CreateClient, client => client.GetSampleGraph, sampleID, testID, null);
        }

        /// <summary>
        /// Get the sample operation state by the specified the sample tab.
        /// </summary>
        /// <param name="sampleTabType">The type of the sample tab.</param>
        /// <returns>The sample lock state</returns>
        public SampleOperaterModel GetCurrentSampleOperater(SampleTabType sampleTabType)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabType, SampleOperaterModel>(
                CreateClient, client => client.GetCurrentSampleOperater, sampleTabType, null);
        }

        /// <summary>
        /// Query the specified sample fields to display in the sample edit control by the specified the sample tab and sample id.
        /// </summary>
        /// <param name="sampleTabType">The type of the sample tab.</param>
        /// <param name="id">The sample id.</param>
        /// <returns>The sample fields to display in the sample edit control.</returns>
        public SampleDisplayFields QuerySampleFields(SampleTabType sampleTabType, string id)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabType, string, SampleDisplayFields>(
                CreateClient, client => client.QuerySampleFields, sampleTabType, id, null);
        }

        /// <summary>
        /// Query the table display fields to display in the table of sample tab by the specified the sample id.
        /// </summary>
        /// <param name="id">The sample id.</param>
        /// <returns>The sample table display fields.</returns>
        public TableDisplayFields QueryTableFields(string id)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, TableDisplayFields>(
                CreateClient, client => client.QueryTableFields, id, null);
        }

        /// <summary>
        /// Query the table display fields to display in the table of sample tab by the specified the sample ids.
        /// </summary>
        /// <param name="ids">The list of the sample ids.</param>
        /// <returns>The list of the sample table display fields.</returns>
        public TableDisplayFields[] QueryBatchTableFields(string[] ids)
        {
            // The result is a parallel array for the given ids; the default is null.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string[], TableDisplayFields[]>(
                CreateClient, client => client.QueryBatchTableFields, ids, null);
        }

        /// <summary>
        /// Edit the sample information by the specified the sample id.
        /// </summary>
        /// <param name="id">The sample id.</param>
        /// <param name="info">The information of the sample.</param>
        /// <param name="remarks">The sample remarks.</param>
        /// <returns></returns>
        public bool EditSampleInfo(string id, SampleInfo info, Dictionary<ReportType, string> remarks)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, SampleInfo, Dictionary<ReportType, string>, bool>(
                CreateClient, client => client.EditSampleInfo, id, info, remarks, false);
        }

        /// <summary>
        /// Edit the patient information by the specified the sample id.
        /// </summary>
        /// <param name="id">The sample id.</param>
        /// <param name="info">The patient information of the sample.</param>
        /// <returns></returns>
        public bool EditPatientInfo(string id, PatientInfo info)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, PatientInfo, bool>(
                CreateClient, client => client.EditPatientInfo, id, info, false);
        }



        /// <summary>
        /// Edits the research infomation.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="info">The research infomation.</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        public OperateResult EditResearchInfo(string id, ResearchInfo info, string version)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, ResearchInfo, string, OperateResult>(
                 CreateClient, client => client.EditResearchInfo, id, info, version, OperateResult.False);
        }

        /// <summary>
        /// Edits the critical comment.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="comment">The comment.</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        public OperateResult EditCriticalComment(string id, CriticalCommet comment, string version)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, CriticalCommet, string, OperateResult>(
                 CreateClient, client => client.EditCriticalComment, id, comment, version, OperateResult.False);
        }

        /// <summary>
        /// Determines whether [is ready for audit] [the specified id].
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>
        ///   <c>true</c> if [is ready for audit] [the specified id]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsReadyForAudit(string id, ReportType[] reportTypes)
        {
            // Passes true as Call's default, where most checks in this class pass false.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, ReportType[], bool>(
                CreateClient, client => client.IsReadyForAudit, id, reportTypes, true);
        }

        /// <summary>
        /// Partials the audit.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="version">The version.</param>
        /// <param name="testid">The testid.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public OperateResult PartialAudit(string id, string version, string testid, List<string> parameters)
        {
            // parameters must be non-null, because ToArray is called on it directly.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string, string, string[], OperateResult>(
                CreateClient, client => client.PartialAudit, id, version, testid, parameters.ToArray(), OperateResult.False);
        }

        /// <summary>
        /// Commons the single audit.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="reportTypes">The report types.</param>
        /// <returns></returns>
        public ReportOperateResult CommonSingleAudit(string id, string version, ReportType[] reportTypes)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string, ReportType[], ReportOperateResult>(
                CreateClient, client => client.CommonSingleAudit, id, version, reportTypes, new ReportOperateResult());
        }

        /// <summary>
        /// Unaudits the specified id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public ReportOperateResult Unaudit(string id, string version, ReportType[] reportTypes)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string, ReportType[], ReportOperateResult>(
                CreateClient, client => client.Unaudit, id, version, reportTypes, new ReportOperateResult());
        }

        /// <summary>
        /// Resolves the specified id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public OperateResult Resolve(string id, string version)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string, OperateResult>(
                CreateClient, client => client.Resolve, id, version, OperateResult.False);
        }

        /// <summary>
        /// Recovers the specified id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public OperateResult Recover(string id, string version)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string, OperateResult>(
                CreateClient, client => client.Recover, id, version, OperateResult.False);
        }

        /// <summary>
        /// Uses the ref result.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="testIds">The test ids.</param>
        /// <returns></returns>
        public OperateResult UseRefResult(string id, string version, string[] testIds)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string, string[], OperateResult>(
                CreateClient, client => client.UseRefResult, id, version, testIds, OperateResult.False);
        }

        /// <summary>
        /// Comms the specified id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="reportTypes">The report types.</param>
        /// <param name="version">The version.</param>
        /// <param name="commType">Different scene.</param>
        public Dictionary<ReportType, SampleCommResult> Comm(string id, ReportType[] reportTypes, string version, CommunicationContentType commType)
        {

            // The default is a new, empty dictionary on every call, so callers can enumerate the
            // result without a null check whenever that default is what comes back.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, ReportType[], string, CommunicationContentType, Dictionary<ReportType, SampleCommResult>>(
                CreateClient, client => client.Comm, id, reportTypes, version, commType, new Dictionary<ReportType, SampleCommResult>());
        }
        /// <summary>
        /// Begins the edit.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public SampleEditStatus BeginEdit(string id, SampleBeginEditCheckCondition sampleBeginEditCheckCondition, string version)
        {
            // The service receives condition, id, version, which is not this method's parameter
            // order. The Call type arguments must keep SampleBeginEditCheckCondition first to
            // match. A new SampleEditStatus is built as the default on every call.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleBeginEditCheckCondition, string, string, SampleEditStatus>(
                CreateClient, client => client.BeginEdit, sampleBeginEditCheckCondition, id, version, new SampleEditStatus());
        }

        /// <summary>
        /// Ends the edit.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public bool EndEdit(string id)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, bool>(
                CreateClient, client => client.EndEdit, id, false);
        }

        /// <summary>
        /// Edits the test parameters.
        /// </summary>
        /// <param name="sampleID">The sample ID.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="testIds">The test ids.</param>
        /// <returns></returns>
        public EditedParamResult EditTestParameters(string sampleID, ParamModel[] parameters, string[] testIds)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, ParamModel[], string[], EditedParamResult>(
                CreateClient, client => client.EditTestParameters, sampleID, parameters, testIds, new EditedParamResult());
        }

        /// <summary>
        /// Updates the reference limit.
        /// </summary>
        /// <param name="sampleID">The sample ID.</param>
        /// <param name="reportTypes">The report types.</param>
        public bool UpdateTestsParamRefLimits(string sampleID, ReportType[] reportTypes)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, ReportType[], bool>(
                CreateClient, client => client.UpdateTestsParamRefLimits, sampleID, reportTypes, false);
        }

        /// <summary>
        /// Edits the micro check verify status.
        /// </summary>
        /// <param name="sampleID">The sample ID.</param>
        /// <param name="microCheckVerifyInfo">The micro check verify info.</param>
        /// <returns></returns>
        public bool EditMicroCheckVerifyInfo(string sampleID, MicroCheckVerifyInfo microCheckVerifyInfo)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, MicroCheckVerifyInfo, bool>(
                CreateClient, client => client.EditMicroCheckVerifyInfo, sampleID, microCheckVerifyInfo, false);
        }

        /// <summary>
        /// Edits the parameters.
        /// </summary>
        /// <param name="sampleID">The sample ID.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public bool EditMicroParameters(string sampleID, ParamModel[] parameters)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, ParamModel[], bool>(
                CreateClient, client => client.EditMicroParameters, sampleID, parameters, false);
        }

        /// <summary>
        /// Sets test as current test
        /// </summary>
        /// <param name="sampleID">sample id</param>
        /// <param name="testID">test id</param>
        /// <returns>true false</returns>
        public bool SetCurrentTest(string sampleID, string testID)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string, bool>(
                CreateClient, client => client.SetCurrentTest, sampleID, testID, false);
        }

        /// <summary>
        /// Edits the morphology parameters.
        /// </summary>
        /// <param name="sampleID">The sample ID.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public bool EditMorphologyParameters(string sampleID, ParamModel[] parameters)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, ParamModel[], bool>(
                CreateClient, client => client.EditMorphologyParameters, sampleID, parameters, false);
        }

        /// <summary>
        /// Shifts the audit method.
        /// </summary>
        /// <param name="sampleId">The sample id.</param>
        /// <param name="targetState">State of the target.</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        public OperateResult ShiftAuditMethod(string sampleId, SampleState targetState, string version)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, SampleState, string, OperateResult>(
                CreateClient, client => client.ShiftAuditMethod, sampleId, targetState, version, OperateResult.False);
        }

        /// <summary>
        /// Refreshes the samples by the specified the type of sample tab.
        /// </summary>
        /// <param name="sampleTabType">The type of the sample tab.</param>
        /// <param name="orderColumn">The order column.</param>
        /// <returns></returns>
        public SampleCollectionModelExtension RefreshSpecificOrderSamples(SampleTabType sampleTabType, SampleOrderField orderColumn)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabType, SampleOrderField, SampleCollectionModelExtension>(
                CreateClient, client => client.RefreshSpecificOrderSamples, sampleTabType, orderColumn, null);
        }

        /// <summary>
        /// Updates the sample tab specification.
        /// </summary>
        /// <param name="tabType">The type of the sample tab.</param>
        /// <param name="sampleTabSpecification">The sample tab specification.</param>
        /// <returns></returns>
        public bool UpdateSampleTabSpecification(SampleTabType tabType, SampleTabSpecification sampleTabSpecification, bool isInital)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabType, SampleTabSpecification, bool, bool>(
                CreateClient, client => client.UpdateSampleTabSpecification, tabType, sampleTabSpecification, isInital, false);
        }

        /// <summary>
        /// Deletes the sample.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="isSample">if set to <c>true</c> [is sample].</param>
        public OperateResult DeleteSample(string id, bool isSample = true)
        {
            // With isSample false, nothing reaches the service and OperateResult.False is
            // returned. A caller cannot tell that skip apart from a service answer of False.
            if (isSample)
            {
                return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, OperateResult>(
                    CreateClient, client => client.DeleteSample, id, OperateResult.False);
            }
            // The same value DeleteSample uses as Call's default above.
            return OperateResult.False;
        }

        /// <summary>
        /// Gets the count of the sample by the specified the tab type.
        /// </summary>
        /// <param name="sampleTabType">The type of the sample.</param>
        /// <returns></returns>
        public int GetSamplesCount(SampleTabType sampleTabType)
        {
            // 0 is also the default handed to Call, so a zero count looks the same as that
            // default.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabType, int>(
                CreateClient, client => client.GetSamplesCount, sampleTabType, 0);
        }
        /// <summary>
        /// Exports the sample.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="ids">The ids.</param>
        /// <param name="options">The options.</param>
        public Stream ExportSample(string fileName, string[] ids, SampleExportOptions options)
        {
            // The export runs in a fixed order, each step a separate service call: prepare, begin,
            // wait for completion, end, download. The file is only downloaded after the completion
            // poll and EndBatchExportSamples have returned.
            bool isReady = false;
            System.IO.Stream datastream = null;
            // Only the file part of fileName goes to the service. For example,
            // "C:\Exports\batch01.csv" becomes "batch01.csv". The same short name is used to
            // prepare, to begin and to download, so all three must stay in step.
            string name = Path.GetFileName(fileName);
            isReady = this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, bool>(
                CreateClient, client => client.PrepareBatchExportSample, name, false);

            // If preparation does not report true, nothing else is called and null is returned.
            // Callers must null-check the stream.
            if (isReady)
            {
                // options must be non-null because ExportType is read here. Selected and All send
                // the given ids. SpecifyDateTime sends only the options, so ids are not used on
                // that path. Any other ExportType begins no export here but still goes on to wait,
                // end and download. The bool each begin call returns is not checked.
                if (options.ExportType == CommonTypes.ExportType.Selected || options.ExportType == CommonTypes.ExportType.All)
                {
                    this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string[], string, SampleExportOptions, bool>(
                        CreateClient, client => client.BeginBatchExportSample, ids, name, options, false);
                }
                else if (options.ExportType == CommonTypes.ExportType.SpecifyDateTime)
                {
                    this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, SampleExportOptions, bool>(
                        CreateClient, client => client.BeginBatchExportSampleByTime, name, options, false);
                }

                // This loop polls every 500 ms on the calling thread and has no time limit, so the
                // method blocks until the service reports the export complete. A UI thread that
                // calls ExportSample stays frozen for the whole export. Completion is read through
                // ClientServiceOP.Instance, not through this.clientService.
                while (!ClientServiceOP.Instance.SampleManagerService.IsAsyncExportSampleCompleted())
                {
                    System.Threading.Thread.Sleep(500);
                }

                // Its result is not checked; the download below runs whatever it returns.
                this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, bool>(
                        CreateClient, client => client.EndBatchExportSamples, false);
                // The stream is fetched under the same short name passed to
                // PrepareBatchExportSample. This method does not close it, so disposing it is left
                // to the caller.
                datastream = ClientServiceOP.Instance.FileTransferService.DownLoadFile(name);
            }
            return datastream;
        }

        /// <summary>
        /// Imports the sample.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="stream">The stream.</param>
        public bool ImportSample(string fileName, System.IO.Stream stream)
        {
            // A null stream returns false without contacting the service.
            if (stream != null)
            {
                // The file is uploaded first, under fileName exactly as given; unlike
                // ExportSample, the directory part is not stripped. BeginBatchImport is then given
                // that same name, so the two must match. A failed upload returns false and no
                // import is begun.
                if (ClientServiceOP.Instance.FileTransferService.UploadFile(fileName, stream))
                {
                    var result = this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, StreamResultType>(
                        CreateClient, client => client.BeginBatchImport, fileName, StreamResultType.Faild);
                    // Faild from the begin call ends the import at once with false. Faild is also
                    // the value handed to Call as its default for both import calls.
                    if (result == StreamResultType.Faild)
                        return false;
                    // Succeed means "keep polling" here, not "finished". The loop repeats while
                    // the service keeps answering Succeed and stops on any other value. Polls run
                    // back to back with no delay, unlike the 500 ms wait in ExportSample.
                    while (result == StreamResultType.Succeed)
                    {
                        result = this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, StreamResultType>(
                            CreateClient, client => client.PollBatchImport, StreamResultType.Faild);

                        if (result == StreamResultType.Faild)
                            return false;
                    }
                    // Reached once a result is neither Succeed nor Faild, whether it is the first
                    // result or a later one. Any such value counts as a completed import.
                    return true;
                }
            }

            return false;
        }

        public bool BeginBatchAudit(List<string> ids)
        {
            // A null list returns false without a call. An empty list is still sent to the
            // service.
            if (ids != null)
            {
                return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string[], bool>(
                    CreateClient, client => client.BeginBatchAudit, ids.ToArray(), false);
            }
            return false;
        }

        public Dictionary<string, ReportOperateResult> EndBatchAudit()
        {
            // The default is null, not an empty dictionary, unlike Comm.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, Dictionary<string, ReportOperateResult>>(
                CreateClient, client => client.EndBatchAudit, null);
        }

        public SampleModelDto GetPerformanceVerifySampleDto(string id)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, SampleModelDto>(
                CreateClient, client => client.GetPerformanceVerifySampleDto, id, null);
        }

        public ReportOperateResult PollBatchAudit(string id, string version, ReportType[] reportTypes)
        {
            // The default here is null, while CommonSingleAudit and Unaudit pass a new
            // ReportOperateResult. Callers must null-check this result.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string, ReportType[], ReportOperateResult>(
                CreateClient, client => client.PollBatchAudit, id, version, reportTypes, null);
        }


        /// <summary>
        /// Micro correct
        /// </summary>
        /// <param name="id"></param>
        /// <param name="testParams"></param>
        /// <param name="microCorrectStruct"></param>
        /// <param name="testIds"></param>
        /// <returns>error test</returns>
        public ParamModel[] MicroCorrectParams(string id, ParamModel[] testParams, MicroCorrectStruct microCorrectStruct, string[] testIds)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, ParamModel[], MicroCorrectStruct, string[], ParamModel[]>(
                CreateClient, client => client.MicroCorrectParams, id, testParams, microCorrectStruct, testIds, null);
        }

        /// <summary>
        /// Autoes the modify testname.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="testItem">The test item.</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        public ReviseTestItemsResult TryReviseTestItems(string id, TestItems testItem, string version)
        {
            // The default is ReviseTestItemsResult.Unknown.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, TestItems, string, ReviseTestItemsResult>(
                CreateClient, client => client.TryReviseTestItems, id, testItem, version, ReviseTestItemsResult.Unknown);
        }

        /// <summary>
        /// Determines whether the rack cache is blocking.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public bool HasRackCacheBlock(string id)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, bool>(
                CreateClient, client => client.HasRackCacheBlock, id, false);
        }

        /// <summary>
        /// Querys the abnormal samples.
        /// </summary>
        /// <param name="analyzerID">The analyzer ID.</param>
        /// <returns></returns>
        public AbnormalSampleModel[] QueryAbnormalSamples(string analyzerID)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, AbnormalSampleModel[]>(
                CreateClient, client => client.QueryAbnormalSamples, analyzerID, null);
        }

        public int QueryAbnormalSamplesCount(string analyzerID)
        {
            // 0 is also the default handed to Call, so a zero count looks the same as that
            // default.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, int>(
                CreateClient, client => client.QueryAbnormalSamplesCount, analyzerID, 0);
        }

        /// <summary>
        /// Polls the prompt info.
        /// </summary>
        /// <returns></returns>
        public bool PollPrompInfo(string analyzerID, string oldVer)
        {
            // Passes true as Call's default, where the other poll methods pass false.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string, bool>(
                CreateClient, client => client.PollPrompInfo, analyzerID, oldVer, true);
        }

        /// <summary>
        /// Gets the prompt count.
        /// </summary>
        /// <returns></returns>
        public int GetTodayPrompCount(string analyzerID)
        {
            // 0 is also the default handed to Call, so a zero count looks the same as that
            // default.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, int>(
                CreateClient, client => client.GetTodayPrompCount, analyzerID, 0);
        }

        /// <summary>
        /// Gets the prompt info.
        /// </summary>
        /// <returns></returns>
        public PromptCollectionModel GetTodayPrompInfos(string analyzerID)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, PromptCollectionModel>(
                CreateClient, client => client.GetTodayPrompInfos, analyzerID, null);
        }

        /// <summary>
        /// Clears the prompt information by the specified indeter identifier.
        /// </summary>
        /// <param name="promptIds">The prompt ids.</param>
        /// <returns></returns>
        public bool ClearPrompInfo(List<string> promptIds)
        {
            // promptIds must be non-null, because ToArray is called on it directly.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string[], bool>(
                CreateClient, client => client.ClearPrompInfo, promptIds.ToArray(), false);
        }

        /// <summary>
        /// Gets the filter total count of the prompt.
        /// </summary>
        /// <returns></returns>
        public int GetFilterTotalPrompCount()
        {
            // 0 is also the default handed to Call, so a zero count looks the same as that
            // default.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, int>(
                CreateClient, client => client.GetFilterTotalPrompCount, 0);
        }

        /// <summary>
        /// Modifies the invalid sample ID.
        /// </summary>
        /// <param name="ids">The invalid ids.</param>
        /// <param name="newSampleID">The new sample ID.</param>
        /// <returns></returns>
        public SampleDispatchDto ModifyInvalidSampleID(string[] ids, string newSampleID)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string[], string, SampleDispatchDto>(
                CreateClient, client => client.ModifyInvalidSampleID, ids, newSampleID, null);
        }

        /// <summary>
        /// Modifies the normal sample ID.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="newSampleID">The new sample ID.</param>
        /// <returns></returns>
        public ModifySampleIDResult ModifyNormalSampleID(string id, ModifySampleIDInfo[] infos, string newSampleID)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, ModifySampleIDInfo[], string, ModifySampleIDResult>(
                CreateClient, client => client.ModifyNormalSampleID, id, infos, newSampleID, ModifySampleIDResult.Fail);
        }

        /// <summary>
        /// Determines whether the sample ID is invalid.
        /// </summary>
        /// <param name="sampleID">The sample ID.</param>
        /// <returns></returns>
        public bool IsInvalidSampleID(string sampleID)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, bool>(
                CreateClient, client => client.IsInvalidSampleID, sampleID, false);
        }

        /// <summary>
        /// queries SampleLisLog by sampleId.
        /// </summary>
        /// <param name="id">The identifier.</param>
        public string QuerySampleLisLog(string id)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string>(
                CreateClient, client => client.QuerySampleLisLog, id, null);
        }

        /// <summary>
        /// Polls the modify invalid sample ID histories.
        /// </summary>
        /// <param name="analyzerID">The analyzer ID.</param>
        /// <returns></returns>
        public bool PollModifyInvalidSampleIDHistories(string analyzerID, string version)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string, bool>(
                CreateClient, client => client.PollModifyInvalidSampleIDHistories, analyzerID, version, false);
        }

        /// <summary>
        /// Gets the modify invalid sample ID histories.
        /// </summary>
        /// <param name="analyzerID">The analyzer ID.</param>
        /// <returns></returns>
        public ModifyInvalidSampleIDHistoriesModel GetModifyInvalidSampleIDHistories(string analyzerID)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, ModifyInvalidSampleIDHistoriesModel>(
                CreateClient, client => client.GetModifyInvalidSampleIDHistories, analyzerID, null);
        }

        /// <summary>
        /// Calculates the hint result.
        /// </summary>
        /// <param name="model">model param</param>
        /// <returns>Mapping result of parameters</returns>
        public HintResult CalHintResult(ParamModel model)
        {
            // default(HintResult) is null if HintResult is a reference type, or a zeroed value if
            // it is a struct.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, ParamModel, HintResult>(CreateClient, client => client.CalHintResult, model, default(HintResult));
        }

        /// <summary>
        /// Queries the flow no of rack.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public RackFlowNos QueryRackFlowNos(string id)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, RackFlowNos>(
                CreateClient, client => client.QueryRackFlowNos, id, null);
        }

        /// <summary>
        /// query same tube abnormal samples.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public AbnormalSampleModel[] QuerySameTubeInvalidSamples(string id)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, AbnormalSampleModel[]>(
                CreateClient, client => client.QuerySameTubeInvalidSamples, id, null);
        }

        /// <summary>
        /// begin query search history command
        /// </summary>
        public bool BeginSearchQuery()
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, bool>(
               CreateClient, client => client.BeginSearchQuery, false);
        }

        /// <summary>
        /// end query search history command
        /// </summary>
        public bool EndSearchQuery()
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, bool>(
              CreateClient, client => client.EndSearchQuery, false);
        }

        /// <summary>
        /// QuerySearschDateTimeRange
        /// </summary>
        public DateTime[] QuerySearschDateTimeRange()
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, DateTime[]>(
                  CreateClient, client => client.QuerySearschDateTimeRange, null);
        }

        /// <summary>
        /// Executes the search sample count.
        /// </summary>
        public bool BeginSearchSampleCount(DBQueryCondition condition, SearchType type, string[] filterSerialNos)
        {
            // Only starts the count; the number is read later through EndSearchSampleCount.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, DBQueryCondition, SearchType, string[], bool>(
                 CreateClient, client => client.BeginSearchSampleCount, condition, type, filterSerialNos, false);
        }

        public int EndSearchSampleCount()
        {
            // 0 is also the default handed to Call, so a zero count looks the same as that
            // default.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, int>(
                CreateClient, client => client.EndSearchSampleCount, 0);
        }


        public bool BeginExeSearchQuery(DBQueryCondition condition, SearchType type, SampleOrderField order, string[] filterSerialNos)
        {
            // Nothing in this class waits between BeginExeSearchQuery and EndExeSearchQuery.
            // IsAsyncQueryCompleted is the separate check for completion.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, DBQueryCondition, SearchType, SampleOrderField, string[], bool>(
               CreateClient, client => client.BeginExeSearchQuery, condition, type, order, filterSerialNos, false);
        }

        /// <summary>
        /// prepare user advance search history
        /// </summary>
        public AdvanceSearchHistoryDto[] PrepareUserAdvanceSearchHistory()
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, AdvanceSearchHistoryDto[]>(
               CreateClient, client => client.PrepareUserAdvanceSearchHistory, null);
        }

        /// <summary>
        /// Updates the user flag search history.
        /// </summary>
        public bool UpdateUserFlagSearchHistory(AdvanceSearchHistoryDto changedSearchHistory)
        {
            // The public name says Flag, but the service operation called is
            // UpdateUserAdvanceSearchHistory.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, AdvanceSearchHistoryDto, bool>(
               CreateClient, client => client.UpdateUserAdvanceSearchHistory, changedSearchHistory, false);
        }

        /// <summary>
        /// Determines whether [is async history query completed].
        /// </summary>
        /// <returns></returns>
        public bool IsAsyncQueryCompleted()
        {
            // Passes true as Call's default, as the other completion checks do.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, bool>(
               CreateClient, client => client.IsAsyncQueryCompleted, true);
        }

        /// <summary>
        /// Determines whether [is async export sample completed].
        /// </summary>
        /// <returns></returns>
        public bool IsAsyncExportSampleCompleted()
        {
            // Passes true as Call's default. Wherever that default is what comes back, the wait
            // loop in ExportSample ends and the export moves on to end and download.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, bool>(
               CreateClient, client => client.IsAsyncExportSampleCompleted, true);
        }

        public SampleCollectionModel EndExeSearchQuery()
        {
            // No completion check is made before this call; the default is null.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleCollectionModel>(
                CreateClient, client => client.EndExeSearchQuery, null);
        }


        /// <summary>
        /// Determines whether [is async sample IDs query completed].
        /// </summary>
        /// <returns></returns>
        public bool IsAsyncQueryExportSampleIdsCompleted()
        {
            // Passes true as Call's default, as the other completion checks do.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, bool>(
                CreateClient, client => client.IsAsyncQueryExportSampleIdsCompleted, true);
        }

        /// <summary>
        /// Begins the export sample IDs query.
        /// </summary>
        /// <param name="sampleTabDetails">The sample tab details.</param>
        /// <param name="condition">The condition.</param>
        /// <param name="type">The type.</param>
        /// <param name="filterSerialNos">The filter serial nos.</param>
        /// <returns></returns>
        public bool BeginExportSampleIdsQuery(SampleTabSpecification sampleTabDetails, DBQueryCondition condition, SearchType type, string[] filterSerialNos)
        {
            // Only starts the query. IsAsyncQueryExportSampleIdsCompleted and
            // EndExportSampleIdsQuery are the separate calls that follow.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabSpecification, DBQueryCondition, SearchType, string[], bool>(
                CreateClient, client => client.BeginExportSampleIdsQuery, sampleTabDetails, condition, type, filterSerialNos, false);
        }

        /// <summary>
        /// Ends the export sample IDs query.
        /// </summary>
        /// <returns></returns>
        public string[] EndExportSampleIdsQuery()
        {
            // The default is null, not an empty array.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string[]>(
                CreateClient, client => client.EndExportSampleIdsQuery, null);
        }

        /// <summary>
        /// Queries the tube position.
        /// </summary>
        /// <param name="sampleID">The sample ID.</param>
        /// <returns></returns>
        public TubePosition[] QueryTubePositions(string sampleID)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, TubePosition[]>(
                CreateClient, client => client.QueryTubePositions, sampleID, null);
        }

        /// <summary>
        /// Gets the filter auto analyzers.
        /// </summary>
        /// <returns></returns>
        public AnalyzerInfo[] GetFilterAutoAnalyzers()
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, AnalyzerInfo[]>(
                CreateClient, client => client.GetFilterAutoAnalyzers, null);
        }

        /// <summary>
        /// Gets the graph data types.
        /// </summary>
        /// <param name="instrumentTypes">The instrument types.</param>
        /// <param name="reportTypes">The report types.</param>
        /// <returns></returns>
        public GraphDataType[] GetGraphDataTypes(InstrumentType[] instrumentTypes, ReportType[] reportTypes)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, InstrumentType[], ReportType[], GraphDataType[]>(
                CreateClient, client => client.GetGraphDataTypes, instrumentTypes, reportTypes, null);
        }

        /// <summary>
        /// Gets the specific class graph data types.
        /// </summary>
        /// <param name="instrumentTypes">The instrument types.</param>
        /// <param name="reportTypes">The report types.</param>
        /// <returns></returns>
        public GraphDataType[] GetSpecificClassGraphDataTypes(InstrumentType[] instrumentTypes, ReportType[] reportTypes, UserGraphClass[] graphClasses)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, InstrumentType[], ReportType[], UserGraphClass[], GraphDataType[]>(
                CreateClient, client => client.GetSpecificClassGraphDataTypes, instrumentTypes, reportTypes, graphClasses, null);
        }

        /// <summary>
        /// Runs the LIS query.
        /// </summary>
        /// <param name="sampleID">The sample ID.</param>
        /// <returns></returns>
        public OperateResult RunLisQuery(string sampleID, string version)
        {
            // The default here is OperateResult.Unknown, not OperateResult.False as in the other
            // edit and audit calls.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string, OperateResult>(
                CreateClient, client => client.RunLisQuery, sampleID, version, OperateResult.Unknown);
        }

        /// <summary>
        /// Gets the performance verify support parameters.
        /// </summary>
        /// <param name="reportTypes">The report types.</param>
        /// <returns></returns>
        public string[][] GetPerformanceVerifySupportParams(ReportType[] reportTypes)
        {
            // The result is an array of arrays; the default is null.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, ReportType[], string[][]>(
                CreateClient, client => client.GetPerformanceVerifySupportParams, reportTypes, null);
        }

        /// <summary>
        /// Gets the advance query support parameters.
        /// </summary>
        /// <returns></returns>
        public string[][] GetAdvanceQuerySupportParams(ReportType[] reportTypes)
        {
            // The result is an array of arrays; the default is null.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, ReportType[], string[][]>(
                CreateClient, client => client.GetAdvanceQuerySupportParams, reportTypes, null);
        }

        /// <summary>
        /// Gets the performance verify specification.
        /// </summary>
        /// <returns></returns>
        public PerformanceVerifySpecification GetPerformanceVerifySpecification()
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, PerformanceVerifySpecification>(
                 CreateClient, client => client.GetPerformanceVerifySpecification, null);
        }

        /// <summary>
        /// Sets the performance verify specification.
        /// </summary>
        /// <param name="specification">The specification.</param>
        /// <returns></returns>
        public bool SetPerformanceVerifySpecification(PerformanceVerifySpecification specification)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, PerformanceVerifySpecification, bool>(
                CreateClient, client => client.SetPerformanceVerifySpecification, specification, false);
        }

        /// <summary>
        /// Gets the sample matching the specified condition.
        /// </summary>
        /// <param name="sampleTabType">The type of the sample tab.</param>
        /// <param name="condition">The condition.</param>
        /// <returns></returns>
        public string GetMatchSample(SampleTabType sampleTabType, DBQueryCondition condition)
        {
            // The default is string.Empty rather than null, so callers checking for "no match"
            // must handle the empty string.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, SampleTabType, DBQueryCondition, string>(
                CreateClient, client => client.GetMatchSample, sampleTabType, condition, string.Empty);
        }

        /// <summary>
        /// Gets the instrument report types.
        /// </summary>
        /// <param name="types">The types.</param>
        /// <returns></returns>
        public Dictionary<InstrumentType, ReportType[]> GetInstrumentReportTypes(InstrumentType[] types)
        {
            // The default is null, not an empty dictionary.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, InstrumentType[], Dictionary<InstrumentType, ReportType[]>>(
                CreateClient, client => client.GetInstrumentReportTypes, types, null);
        }

        /// <summary>
        /// Resets the WBC observation frames selection.
        /// </summary>
        /// <param name="frameIds">The frame ids.</param>
        public OperateResult ResetWbcObservationFramesSelection(string id, List<string> frameIds)
        {
            // A null frameIds list is sent as null, not as an empty array.
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, string[], OperateResult>(
                CreateClient, client => client.ResetWbcObservationFramesSelection, id, frameIds == null ? null : frameIds.ToArray(), OperateResult.False);
        }

        /// <summary>
        /// Get thelatest patient info by patientID.
        /// </summary>
        /// <param name="patientID">The patientID</param>
        /// <returns>The latest patientInfo</returns>
        public PatientInfo GetLatestPatientInfoByPatientID(string patientID)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, string, PatientInfo>(
                CreateClient, client => client.GetLatestPatientInfoByPatientID, patientID, null);
        }

        /// <summary>
        /// Gets the abnormal alert by report type.
        /// </summary>
        /// <param name="reportTypes">The report types.</param>
        /// <returns></returns>
        public AbnormalAlert[] GetAbnormalAlertByReportType(ReportType[] reportTypes)
        {
            return this.clientService.ConnectionInternal.Call<SampleAppManagerDispatchServiceClient, ReportType[], AbnormalAlert[]>(
                CreateClient, client => client.GetAbnormalAlertByReportType, reportTypes, null);
        }

        #endregion

        #region NetTcpToHttp

        /// <summary>
        /// Each method passes this factory to Call instead of keeping a long-lived proxy. Every
        /// invocation builds a new binding and a new client, and reads ServiceClientConfig again.
        /// </summary>
        private static SampleAppManagerDispatchServiceClient CreateClient()
        {
            var basicHttpBindingExt = new BasicHttpBindingExt();
            // A single call may run up to 30 minutes before the binding times out, instead of the
            // one-minute WCF default.
            basicHttpBindingExt.SendTimeout = new TimeSpan(0, 30, 0);
            // 100 * 1024 * 1024 = 104,857,600 bytes (100 MiB). WCF rejects replies larger than
            // this with a quota error. The WCF default is 65,536 bytes.
            basicHttpBindingExt.MaxReceivedMessageSize = 100 * 1024 * 1024;

            SampleAppManagerDispatchServiceClient client;

            // CreateEndPoint is given the client config and an address template with {0} and {1}
            // slots. The path after the slots must match the path the service is hosted on.
            client = new SampleAppManagerDispatchServiceClient(basicHttpBindingExt, ServiceModelHelper.CreateEndPoint(ConfigProvider.ReadConfig<ServiceClientConfig>(), "http://{0}:{1}/LabxpertServices/SampleAppManagerDispatchService"));     

            // AddBehavior's result is cast back to the typed proxy that Call works with. The same
            // DataContractSerializerServiceOptBehavior.Instance object is added to every new
            // client.
            return (SampleAppManagerDispatchServiceClient)client.AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }
      
        

        #endregion


    }
}
