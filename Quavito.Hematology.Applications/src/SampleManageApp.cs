/*
 * Manages samples on the client. It keeps one current sample model per tab and a list of samples
 * held open for editing, and it queues auto-print entries raised by the report service's arrived,
 * audited and waiting-micro events. The constructor subscribes to repository and report service
 * events, and CleanUp must be called to detach them, end open edits and reset every tab's model.
 * Callers poll the dirty flags, then read the tab's DTO through GetCurrentSampleDto, which clears
 * them. GetAutoPrintSampleInfo drains the print queues under lock(this), following the flags last
 * set by UpdateAutoPrintSet.
 */
namespace Quavito.Hematology.Applications
{
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.CoreDomains;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Security.Cryptography;

    internal partial class SampleManageApp : SampleFilterAppBase, ISampleManageApp
    {
        /// <summary>
        /// Holds at most one current model per tab type, since the dictionary key is unique.
        /// </summary>
        private Dictionary<SampleTabType, SampleModel> curSampleDict = new Dictionary<SampleTabType, SampleModel>();
        /// <summary>
        /// Identifiers of samples still in edit; CleanUp calls EndEdit on each, last to first.
        /// </summary>
        private List<string> lockSamples = new List<string>();
        private ReportType BloodRoutinReportType
        {
            get
            {
                return ReportType.BloodRoutine;
            }
        }

        private ISampleRepository repository;
        /// <summary>
        /// Never assigned in this class, so CleanUp clears it only when it is non-null.
        /// </summary>
        private Dictionary<string, ReportOperateResult> batchAuditDict;
        private ClientServiceProviderContextBase context;
        /// <summary>
        /// The three queues are emptied by GetAutoPrintSampleInfo, which takes a copy of each one
        /// before clearing it.
        /// </summary>
        private List<AutoPrintSampleInfo> sampleArrivedAutoPrintInfos = new List<AutoPrintSampleInfo>();
        private List<AutoPrintSampleInfo> sampleAuditedAutoPrintInfos = new List<AutoPrintSampleInfo>();
        private List<AutoPrintSampleInfo> sampleWaitingMicroPrintInfos = new List<AutoPrintSampleInfo>();


        /// <summary>
        /// Set only by UpdateAutoPrintSet; they decide which queues GetAutoPrintSampleInfo drains.
        /// </summary>
        private bool isArrivedPrint;
        private bool isAuditedPrint;
        private bool isWaitingMicroPrint;

        public SampleManageApp(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        {
            if (srcContext == null)
            {
                throw new ArgumentNullException("srcContext");
            }

            this.context = srcContext;

            // The cast throws InvalidCastException if the factory returns an object that is not an
            // ISampleRepository.
            repository = (ISampleRepository)RepositoryFactory.GetRepository(typeof(ISample));
            repository.SampleUpdated += OnSampleUpdated;

            // All three report events go to the same handler. ReportService.Instance is shared, so
            // these handlers stay attached until CleanUp removes them.
            ReportService.Instance.SampleResultArrived -= OnAutoPrintSampleInfoAdded;
            ReportService.Instance.SampleResultArrived += OnAutoPrintSampleInfoAdded;

            ReportService.Instance.SampleResultAudited -= OnAutoPrintSampleInfoAdded;
            ReportService.Instance.SampleResultAudited += OnAutoPrintSampleInfoAdded;

            ReportService.Instance.SampleWaitMicro -= OnAutoPrintSampleInfoAdded;
            ReportService.Instance.SampleWaitMicro += OnAutoPrintSampleInfoAdded;
        }

        /// <summary>
        /// 根据报告类型获取异常提示
        /// </summary>
        /// <param name="reportTypes">报告类型</param>
        /// <returns>异常提示列表</returns>
        public List<AbnormalAlert> GetAbnormalAlertByReportType(ReportType[] reportTypes)
        {
            // Null or empty input gives an empty list, not null.
            if (reportTypes == null || reportTypes.Length == 0)
            {
                return new List<AbnormalAlert>();
            }

            // Alerts are limited to the analyzer types that are currently activated.
            var activeAnalyzerList = AnalyzerActivateService.Instance.InstrumentTypes;
            return InstrumentService.Instance.GetAbnormalAlerts(reportTypes, activeAnalyzerList);
        }

        /// <summary>
        /// When isInital is true nothing changes; otherwise the tab's current model is reset to
        /// null under the lock. Returns false only on a non-critical exception, which is logged;
        /// critical ones are rethrown.
        /// </summary>
        public bool UpdateCurSampleView(SampleTabType tabType, bool isInital)
        {
            try
            {

                lock (this)
                {
                    if (!isInital)
                    {
                        SwitchCurSampleModel(tabType, null);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
        }


        /// <summary>
        /// Each step must succeed in turn: check arguments, query the sample, mark the tests, then
        /// persist with OperateType.Default. Any failure returns false.
        /// </summary>
        public bool SetTestPrintState(string Identifier, List<string> testIds)
        {
            if (string .IsNullOrEmpty(Identifier))
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.SetTestPrintState:fail, Identifier is {0}, testId is {1} . ",
                Identifier, testIds);
                return false;
            }
            if (testIds == null || 0 >= testIds.Count)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.SetTestPrintState:fail, Identifier is {0}, testIds is {1} . ",
                 Identifier, testIds);
                return false;
            }

            // These locals record how far the call got, so the finally block can log the stage
            // that failed. isSuccess becomes true only after a successful Update. Exceptions are
            // not caught here, but they are still logged before they propagate.
            bool isSuccess = false;
            ISample sample = null;
            bool setResult = false;
            bool updateResult = false;
            try
            {
                if (null == (object)repository)
                {
                    return false;
                }
                sample = repository.Query(Identifier);
                if (null == (object)sample)
                {
                    return false;
                }
                setResult = sample.SetTestPrintState(testIds);
                if (setResult == false)
                {
                    return false;
                }
                updateResult = repository.Update(sample, OperateType.Default);
                isSuccess = updateResult;
                return updateResult;

            }
            finally
            {
                if (false == isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.SetTestPrintState:fail, Identifier is {0}, testId is {1}, repository is {2}, sample is {3}, setResult is {4}, updateResult is {5}. ",
                            Identifier, testIds, repository, sample, setResult, updateResult);
                }
            }
        }

        /// <summary>
        /// Detaches events first so no handler runs while the edit locks and tab models are being
        /// torn down.
        /// </summary>
        public void CleanUp()
        {
            if (repository != null)
            {
                repository.SampleUpdated -= OnSampleUpdated;
            }
            ReportService.Instance.SampleResultAudited -= OnAutoPrintSampleInfoAdded;
            ReportService.Instance.SampleResultArrived -= OnAutoPrintSampleInfoAdded;
            ReportService.Instance.SampleWaitMicro -= OnAutoPrintSampleInfoAdded;


            int count = lockSamples.Count;
            if (count > 0)
            {
                // Walks from the end, so indices stay valid if EndEdit removes entries from
                // lockSamples; with three locks the indices are 2, 1, 0.
                for (int i = count; i > 0; i--)
                {
                    EndEdit(lockSamples[i - 1]);
                }
            }

            // Resets every classification tab's model to null.
            var sampleClassificationTypes = GetAllSampleClassificationTypes();
            foreach (var item in sampleClassificationTypes)
            {
                SwitchCurSampleModel(item, null);
            }

            if (batchAuditDict != null)
            {
                batchAuditDict.Clear();
            }
        }

        /// <summary>
        /// Returns false when the tab has no model; otherwise the DTO's dirty flag, which stays set
        /// until GetCurrentSampleDto clears it.
        /// </summary>
        public bool PollSampleData(SampleTabType sampleTabType)
        {
            var curData = GetCurSampleModel(sampleTabType);
            if (curData == null)
            {
                return false;
            }

            return curData.SampleModelDto.IsDirty;
        }

        /// <summary>
        /// Same as PollSampleData, but reports the operate model's own dirty flag.
        /// </summary>
        public bool PollSampleOperater(SampleTabType sampleTabType)
        {
            var curData = GetCurSampleModel(sampleTabType);
            if (curData == null)
            {
                return false;
            }

            return curData.SampleModelDto.SampleOperateModel.IsDirty;
        }

        /// <summary>
        /// Arrived and audited are exclusive, and arrived wins. With both flags true, only the
        /// arrived queue is drained and the audited queue keeps growing. Waiting-micro entries are
        /// appended in either case.
        /// </summary>
        public List<AutoPrintSampleInfo> GetAutoPrintSampleInfo()
        {
            lock (this)
            {
                List<AutoPrintSampleInfo> result = new List<AutoPrintSampleInfo>();
                if (isArrivedPrint)
                {
                    result = CopyAutoPrintSampleInfo(sampleArrivedAutoPrintInfos);
                    sampleArrivedAutoPrintInfos.Clear();
                }
                else if (isAuditedPrint)
                {
                    result = CopyAutoPrintSampleInfo(sampleAuditedAutoPrintInfos);
                    sampleAuditedAutoPrintInfos.Clear();
                }
                // If neither earlier flag was set, result is still the empty list created above,
                // so AddRange has a list to add to.
                if (isWaitingMicroPrint)
                {
                    result.AddRange(CopyAutoPrintSampleInfo(sampleWaitingMicroPrintInfos));
                    sampleWaitingMicroPrintInfos.Clear();
                }

                return result;
            }
        }

        /// <summary>
        /// Assigns the flags without taking the lock that GetAutoPrintSampleInfo uses, and always
        /// returns true.
        /// </summary>
        public bool UpdateAutoPrintSet(bool isArrivedPrint, bool isAuditedPrint, bool isWaitingMicroPrint)
        {
            this.isArrivedPrint = isArrivedPrint;
            this.isAuditedPrint = isAuditedPrint;
            this.isWaitingMicroPrint = isWaitingMicroPrint;
            return true;
        }

        /// <summary>
        /// Reading the DTO clears both dirty flags, so the poll methods return false until the
        /// model changes again. Returns null when the tab has no model.
        /// </summary>
        public SampleModelDto GetCurrentSampleDto(SampleTabType sampleTabType)
        {
            var curData = GetCurSampleModel(sampleTabType);
            if (curData != null)
            {
                curData.SampleModelDto.IsDirty = false;
                curData.SampleModelDto.SampleOperateModel.IsDirty = false;
            }

            if (curData == null)
            {
                return null;
            }

            return curData.SampleModelDto;
        }

        /// <summary>
        /// Builds a bare DTO with ReportType.Unknown and null for the other arguments. Returns null
        /// for an empty id, an unknown sample or a non-critical exception; each of these is logged
        /// in finally.
        /// </summary>
        public SampleModelDto GetPerformanceVerifySampleDto(string id)
        {
            bool isSuccess = false;
            ISample sample = null;
            try
            {

                if (string.IsNullOrEmpty(id))
                {
                    return null;
                }


                sample = ApplicationsHelper.QuerySample(id);
                if (null == (object)sample)
                {
                    return null;
                }

                isSuccess = true;
                return new SampleModelDto(sample, null, ReportType.Unknown, null, null);
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return null;
            }

            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(false == isSuccess, "SampleManageApp.GetPerformanceVerifySampleDto:fail, id is {0}.sample is {1}", id, sample);
            }
        }

        /// <summary>
        /// Looks up the sample, then its patient, then the earlier samples for the given report
        /// types, and turns them into history results. Returns null for an empty id or an unknown
        /// sample. Exceptions are not caught, but a failure is logged before they propagate.
        /// </summary>
        public List<HistoryInfo> GetHistoryInfos(string id, List<ReportType> reportTypes)
        {
            ISample curSmp = null;
            bool isSuccess = false;
            try
            {
                if (!String.IsNullOrEmpty(id))
                {
                    curSmp = ApplicationsHelper.QuerySample(id);
                    if (null != curSmp)
                    {
                        IPatient curPat = ApplicationsHelper.QueryPatient(curSmp);
                        var historySamples = GetHistorySamples(curPat, curSmp, reportTypes);
                        isSuccess = true;
                        return ApplicationsHelper.CreateHistoryResults(historySamples, reportTypes);
                    }
                }
                return null;
            }
            finally
            {
                if (false == isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleManageApp.GetHistoryInfos:fail, id is {0}, sample is {1}, isSuccess is {2}.",
                       id, curSmp, isSuccess);
                }
            }
        }
    }
}
