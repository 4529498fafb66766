/*
 * Runs the shared sample-list operations for derived plate controls: import, export, LIS
 * communication and re-query, performance verification, audit and unaudit, printing and deletion.
 * Each operation reads collectionModel and the selection hooks (GetsSelectedSampleIDs,
 * GetsSortedSelectedSampleIDs, GetCurSampleIdFromUI). Here those hooks return an empty list, an
 * empty dictionary or false, so a derived control must override them before anything acts. Long
 * work runs on BackgroundWorker instances, and their completion handlers show tips, refresh the
 * grid through SamplesViewBase.RefreshSamplesDgv or move to the next row. Busy flags, the single
 * printWorker slot and a locked list of IDs that have a LIS query in flight stop repeated clicks
 * from starting duplicate work.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System.Data;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Quavito.Hematology.ConfigService;
using System.Diagnostics;
using System.Threading;
using System.IO;



using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 样本表格基类
    /// </summary>
    public class SampleCollectionPlateBase : MRUserControl
    {
        #region Fields

        /// <summary>
        /// Model read by nearly every operation below; when it is null most of them return without
        /// acting. Nothing in this class assigns it, so a derived class has to set it, for example
        /// from its SetModel override.
        /// </summary>
        protected ISampleCollectionViewModel collectionModel;
        /// <summary>
        /// The one print job allowed at a time. Both print methods refuse to start while it is
        /// non-null, and their completion handlers clear it and dispose it.
        /// </summary>
        private PrintSampleWorker printWorker;
        /// <summary>
        /// Sample IDs that have a single LIS query running. Every access is inside lock(this)
        /// because the list is written from the worker thread in DoWork and from the completion
        /// handler.
        /// </summary>
        private List<string> singleLisQueringIds = new List<string>();
        /// <summary>
        /// Set on the UI thread once an export worker has started, and cleared through BeginInvoke
        /// when the worker finishes. A second Export call made in between returns at once.
        /// </summary>
        private bool busyExport = false;
        /// <summary>
        /// Same guard as busyExport, for Import.
        /// </summary>
        private bool busyImport = false;
        /// <summary>
        /// Guard for PerformanceVerify. It is cleared only after the result form has been closed,
        /// so a new verification cannot start while that dialog is open.
        /// </summary>
        private bool isPerformanceVerify = false;
        private System.ComponentModel.IContainer components;

        #endregion

        #region Delegate and Events
        /// <summary>
        /// Raised by RaiseRefreshSampleCollection, which posts the call to the UI thread and passes
        /// null for both the sender and the arguments.
        /// </summary>
        public event EventHandler RefreshSampleCollection;

        /// <summary>
        /// Raised synchronously by RaiseRefreshSamples, with null event arguments.
        /// </summary>
        public event EventHandler RefreshSamples;

        public event EventHandler<SortColumnChangedEventArgs> SamplesSheetDataUpdate;

        /// <summary>
        /// Raised through DelegateHelper from RaiseSortColumnChanged.
        /// </summary>
        public event EventHandler<SortColumnChangedEventArgs> SortColumnChanged;

        #endregion

        #region Constructors
        /// <summary>
        /// 样本表格基类构造函数
        /// </summary>
        public SampleCollectionPlateBase()
        {
            InitializeComponent();
        }
        #endregion

        #region virtual功能函数
        /// <summary>
        /// Empty hooks that derived plates override to bind the model, apply the sort order, show
        /// alarm counts, add samples and build their menu items; the base versions do nothing.
        /// </summary>
        public virtual void SetModel(ISampleCollectionViewModel model)
        {

        }

        public virtual void SetSortOrder()
        {

        }

        public virtual void SetAlarmModel(AlarmSampleModel model)
        {

        }

        public virtual void Addsamples(Dictionary<string, SampleGroupType> addDict)
        {

        }

        public virtual void SetSheetPlateMenuItems()
        {

        }
        #endregion

        #region 通用功能函数
        /// <summary>
        /// Lets the user pick a CSV file, then uploads it to the sample manager service on a
        /// background worker. When the server accepts it, the grid owned by ctrl is refreshed. A
        /// second call returns while an import is still running.
        /// </summary>
        public void Import(Control sender, SamplesViewBase ctrl)
        {
            if (busyImport) return;

            bool isSuccess = false;
            // The dialog runs on the calling UI thread. The worker closure later reads
            // open.FileName, so the dialog object stays referenced after ShowDialog returns.
            OpenFileDialog open = new OpenFileDialog { Filter = "(*.csv)|*.csv" };

            if (open.ShowDialog() == DialogResult.OK)
            {
                BackgroundWorker bw = new BackgroundWorker();
                // DoWork runs on a thread-pool thread, so every UI call inside it goes through
                // Invoke or BeginInvoke on this control.
                bw.DoWork += delegate(object s, DoWorkEventArgs e)
                {
                    try
                    {
                        ProgressForm.ShowProgress(ResManager.GetString("IDS_MENU_IMPORT"), this, 2000);

                        Stream st = FileIOHelper.GetStreamFromFile(open.FileName);
                        // Only the file name, without its folder, is sent along with the content
                        // stream. A false result means the server rejected the import.
                        bool res = ClientServiceOP.Instance.SampleManagerService.ImportSample(Path.GetFileName(open.FileName), st);

                        ProgressForm.CloseProgress(this);

                        if (res)
                        {
                            // Invoke blocks the worker until the grid refresh has run on the UI
                            // thread, and only then is success recorded.
                            Invoke((MethodInvoker)(() =>
                            {
                                ctrl.RefreshSamplesDgv(ctrl);
                            }));
                            isSuccess = true;
                        }
                        else
                        {
                            Invoke((MethodInvoker)(() =>
                            {
                                MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_IMPORT_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                            }));
                        }
                    }
                    finally
                    {
                        // The finally block closes the progress form even when reading or
                        // uploading throws; a thrown exception skips the close inside the try.
                        ProgressForm.CloseProgress(this);

                        // isSuccess is captured by the closure. It stays false on a rejected
                        // import and on any exception, and in both cases a trace line naming the
                        // sender is written.
                        if (!isSuccess)
                        {
                            GenericLogger<TraceLogger>.RecordInfo("SamplesSheetPlate.Import:fail, sender is {0}.", sender);
                        }

                        // The flag is reset on the UI thread, the same thread that set it, so the
                        // check at the top of Import and this reset never run at the same time.
                        BeginInvoke((MethodInvoker)(() => busyImport = false));
                    }
                };

                bw.RunWorkerAsync();

                // The flag is set only after a file has been chosen. Cancelling the dialog leaves
                // it false and starts nothing.
                busyImport = true;
            }
        }

        /// <summary>
        /// Collects the export options from SampleExportForm, asks for a target CSV path, and then
        /// exports on a background worker. The IDs exported are either the selected samples or, for
        /// ExportType.All, every sample the current tab or search yields.
        /// </summary>
        public void Export(Control sender, Control curTabPanel, SampleTabSpecification sampleTabDetails)
        {
            if (busyExport) return;

            SampleExportOptions options = new SampleExportOptions();
            bool isSuccess = false;

            int idsCount = 0;
            List<string> ids = new List<string>();
            DBQueryCondition dbQueryCondition = null;
            SearchType querySearchType = SearchType.None;
            // Only a SearchedSamples panel contributes a query condition and search type. Any
            // other panel leaves them as null and SearchType.None, and
            // GetAllExportSampleIdentifiers passes that on to the service.
            if (curTabPanel is SearchedSamples)
            {
                SearchedSamples searchCtrl = curTabPanel as SearchedSamples;
                querySearchType = searchCtrl.SearchType;
                if (searchCtrl.Condition != null)
                {
                    // The condition is cloned, so setting PerPageCount to zero affects only the
                    // export query and leaves the search panel's own paging alone.
                    dbQueryCondition = (DBQueryCondition)searchCtrl.Condition.Clone();
                    dbQueryCondition.Condition.PerPageCount = 0;
                }
            }

            using (SampleExportForm sef = new SampleExportForm())
            {
                // While the export dialog is open, the form can raise ExportSelectedSamples to
                // fetch the current selection through OnExportSelectedSamples. The handler is
                // detached on both the OK path and the cancel path.
                sef.ExportSelectedSamples += new EventHandler<SampleExportTypeEventArgs>(this.OnExportSelectedSamples);
                if (sef.ShowDialog(this.FindForm()) == DialogResult.OK)
                {
                    options.IsExportPatientInfo = sef.IsExportPatientInfo;
                    options.IsExportRepeatTest = sef.IsExportRepeatTest;
                    options.ExportType = (Quavito.Hematology.CommonTypes.ExportType)sef.ExportType;
                    options.Begin = sef.ExportDateTimeBegin;
                    options.End = sef.ExportDateTimeEnd;
                    // The dialog's selected IDs are copied here. For ExportType.All they are
                    // replaced inside the worker.
                    ids = sef.SampleIdsForSelected ?? new List<string>();
                    idsCount = ((ids != null) ? ids.Count : 0);
                    sef.ExportSelectedSamples -= new EventHandler<SampleExportTypeEventArgs>(this.OnExportSelectedSamples);
                }
                else
                {
                    sef.ExportSelectedSamples -= new EventHandler<SampleExportTypeEventArgs>(this.OnExportSelectedSamples);
                    // Cancelling the options dialog leaves busyExport untouched and writes no
                    // trace line.
                    return;
                }
            }

            SaveFileDialog save = new SaveFileDialog { Filter = "(*.csv)|*.csv" };
            // Proposes a name built from the current time, in the form
            // samples_yyyy_MM_dd_HH_mm_ss.
            save.FileName = string.Format("samples_{0}", DateTimeHelper.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
            if (save.ShowDialog() == DialogResult.OK)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += (s, e) =>
                {
                    try
                    {
                        bool isExportSuccess = false;
                        ProgressForm.ShowProgress(ResManager.GetString("IDS_MENU_EXPROT"), this, 2000);

                        Stopwatch sw = new Stopwatch();
                        sw.Start();
                        // The full ID list is fetched here, on the worker thread, because
                        // GetAllExportSampleIdentifiers blocks while it polls.
                        if (options.ExportType == Quavito.Hematology.CommonTypes.ExportType.All)
                        {
                            ids = GetAllExportSampleIdentifiers(sampleTabDetails, dbQueryCondition, querySearchType);
                        }
                        // The server builds the export and returns a stream. A null stream, or a
                        // failed save to save.FileName, leaves isExportSuccess false and shows the
                        // failure box.
                        Stream st = ClientServiceOP.Instance.SampleManagerService.ExportSample(save.FileName, ids.ToArray(), options);
                        if (st != null)
                        {
                            isExportSuccess = FileIOHelper.SaveFromStream(save.FileName, st);
                        }

                        ProgressForm.CloseProgress(this);

                        sw.Stop();
                        // The duration is logged in whole seconds by integer division, so 2999 ms
                        // is logged as 2.
                        GenericLogger<TraceLogger>.RecordInfo("SamplesSheetPlate.Export: stopwatch = {0} s", sw.ElapsedMilliseconds / 1000);

                        if (isExportSuccess)
                        {
                            isSuccess = true;
                            Invoke((MethodInvoker)(() =>
                            {
                                MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_EXPORT_COMPLETE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                            }));
                        }
                        else
                        {
                            Invoke((MethodInvoker)(() =>
                            {
                                MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_EXPORT_FAIL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                            }));
                        }
                    }
                    finally
                    {
                        ProgressForm.CloseProgress(this);

                        if (!isSuccess)
                        {
                            // Runs on any failure path, including exceptions; idsCount is the
                            // number of IDs chosen in the dialog, not the number found by an All
                            // export.
                            GenericLogger<TraceLogger>.RecordInfo("SamplesSheetPlate.Export:fail, sender is {0}, idsCount is {1}.", sender, idsCount);
                        }

                        BeginInvoke((MethodInvoker)(() => busyExport = false));
                    }
                };

                bw.RunWorkerAsync();

                busyExport = true;
            }
        }

        /// <summary>
        /// Gets every sample ID to export for a tab through the server's asynchronous query: begin,
        /// poll, end. It returns an empty list when there is no tab specification, when the query
        /// fails to start or when the result is null.
        /// </summary>
        private List<string> GetAllExportSampleIdentifiers(SampleTabSpecification sampleTabDetails, DBQueryCondition condition, SearchType type)
        {
   
            if (null == sampleTabDetails)
            {
                return new List<string>();
            }

            // The query also carries the analyzer serial-number filter of the global tab view
            // model, so the export is limited to the same analyzers as the displayed tabs.
            bool start = ClientServiceOP.Instance.SampleManagerService.BeginExportSampleIdsQuery(sampleTabDetails,
                condition, type,  SampleTabConfigManager.Instance.SampleTabViewModel.GetFilterIVDSerialNos());

            if (!start)
            {
                return new List<string>();
            }

            // Polls every 500 ms until the server reports completion. It is called only from the
            // export worker, so the waiting blocks that thread and not the UI.
            while (!ClientServiceOP.Instance.SampleManagerService.IsAsyncQueryExportSampleIdsCompleted())
            {
                Thread.Sleep(500);
            }

            string[] sampleIds = ClientServiceOP.Instance.SampleManagerService.EndExportSampleIdsQuery(); 

            if (sampleIds != null)
            {
                return sampleIds.ToList(); 
            }

            return new List<string>(); 
        }

        /// <summary>
        /// Sends the selected samples to the LIS through a CommWorker and then reports the outcome
        /// as a single tip. isSuccess only records that the worker was started, so the early
        /// returns for a null model or an empty selection also write the failure trace line.
        /// </summary>
        public void Communicate(Control sender, List<ReportType> reportTypes, CommunicationContentType type)
        {
            ISampleCollectionViewModel model = null;
            int idsCount = 0;
            bool isSuccess = false;
            try
            {
                Control ctrl = sender;
                model = collectionModel;

                if (model == null) return;

                var ids = GetsSelectedSampleIDs();
                idsCount = ids.Count;

                if (idsCount <= 0)
                {
                    MRMsgTipsHelp.Instance.ShowTips(ctrl, "IDS_NOTE_SELECT_SAMPLE_FIRST");
                    return;
                }

                // Runs when the worker finishes. Its result maps each communication outcome to a
                // count, and only the keys are examined here.
                RunWorkerCompletedEventHandler commCompleted = new RunWorkerCompletedEventHandler((s, arg) =>
                {
                    Dictionary<SampleCommResult, int> resultCount = (Dictionary<SampleCommResult, int>)arg.Result;

                    StringBuilder resoInfo = new StringBuilder();

                    // An empty map means nothing failed, so the plain completion message is shown.
                    if (resultCount.Count <= 0)
                    {
                        resoInfo.Append(ResManager.GetStrOrId("IDS_NOTE_COMM_COMPLETE"));
                    }
                    else
                    {
                        // True when any key other than TransmitError and NoNeedTransmit is
                        // present. For example, {NoNeedTransmit:3} adds no text, so the tip is
                        // empty; {TransmitError:1, OutOfDate:1} shows both the not-validated line
                        // and the LIS failure line.
                        bool isHaveOtherFaildInfo = resultCount.Keys.Except(new[] { SampleCommResult.TransmitError, SampleCommResult.NoNeedTransmit }).Count() > 0;
                        var list = new List<string>();

                        if (resultCount.ContainsKey(SampleCommResult.TransmitError))
                        {
                            list.Add(ResManager.GetStrOrId("IDS_NOTE_COMM_FAIL_NOT_VALIDATED"));
                        }

                        if (isHaveOtherFaildInfo)
                        {
                            list.Add(ResManager.GetStrOrId("IDS_NOTE_COMM_FAIL_LIS"));
                        }

                        resoInfo.Append(String.Join("\n", list));
                    }

                    MRMsgTipsHelp.Instance.ShowTips(ctrl, resoInfo.ToString());


                    // An OutOfDate outcome offers to reload the current sample. Answering No, or
                    // having no OutOfDate outcome at all, moves the selection to the next row
                    // instead.
                    if (resultCount.ContainsKey(SampleCommResult.OutOfDate) && DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_ERROR_NOT_NEW_NOTE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        collectionModel.GetCurrentSample().ReFreshViewModel();
                    }
                    else
                    {
                        this.SelectNextSample();
                    }
                });


                // Gives a derived plate the chance to record the selected IDs and their dictionary
                // values before the worker starts, as the audit and LIS paths also do.
                SetCurSampleVersion(ids);
                CommWorker commWorker = new CommWorker(ctrl, ids, collectionModel, reportTypes, type);
                commWorker.RunWorkerCompleted += commCompleted;
                commWorker.RunWorkerAsync(null);


                //批量通讯大于1条进度条显示3s后出现
                if (!commWorker.DetectWorkingCompleted(3000))
                {
                    commWorker.BeginProgress();
                }
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleSheetPlate.OnLxmCommClick:fail, sender is {0}, model is {1}, idsCount is {2}, isSuccess is {3}.", sender, model, idsCount, isSuccess);
                }
            }
        }

        /// <summary>
        /// Re-queries the LIS for the selection. A single selected sample uses the current sample
        /// with duplicate protection; several samples go to one batch worker.
        /// </summary>
        public void LisQuery(Control sender, SamplesViewBase ctrl)
        {
            var model = collectionModel;

            if (model == null) return;

            var ids = this.GetsSelectedSampleIDs();

            if (ids.Count <= 0)
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SELECT_SAMPLE_FIRST");
                return;
            }

            if (1 == ids.Count)
            {
                LisSingleQuery(ctrl, model);
            }
            else
            {
                LisBatchQuery(ids, ctrl, model);
            }
        }

        /// <summary>
        /// Loads the selected samples in sorted order, together with the parameter list to display,
        /// on a background worker, and then opens PerformanceVerifyForm with them. The flag blocks
        /// a second run until that form is closed.
        /// </summary>
        public void PerformanceVerify(Control sender, SamplesViewBase ctrl)
        {
            if (isPerformanceVerify) return;

            var model = collectionModel;

            if (model == null) return;

            Dictionary<string, string> ids = this.GetsSelectedSampleIDs();

            if (ids.Count <= 0)
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SELECT_SAMPLE_FIRST");
                return;
            }

            BackgroundWorker bw = new BackgroundWorker();
            List<string> showParams = new List<string>();
            List<SampleModelDto> samples = new List<SampleModelDto>();

            bw.DoWork += new DoWorkEventHandler((s, e) =>
            {
                try
                {
                    PerformanceVerifySpecification spec = ClientServiceOP.Instance.SampleManagerService.GetPerformanceVerifySpecification();
                    // showParams becomes null when the server returns no specification or no
                    // parameter list; the form receives that null as it is.
                    showParams = spec == null || spec.Parameters == null ? null : new List<string>(spec.Parameters);

                    AnalyzerInfo[] analyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
                    if (analyzers == null) analyzers = new AnalyzerInfo[0];
                    string[] analyzerIdentifierArray = analyzers.Select(p => p.Identifier).ToArray();

                    var analyzModes = ClientServiceOP.Instance.ServerConfigService.GetAnalyzeModeGroup(analyzerIdentifierArray);
                    // The CRP parameter is removed only when the mode groups are known, a
                    // parameter list exists, and none of the connected analyzers reports
                    // BloodRoutine.
                    if(null != analyzModes && null != showParams && !analyzModes.Contains(AnalyzeModeGroup.BloodRoutine))
                    {
                        showParams.Remove(DictionaryServiceOP.ParamNameWords.Crp);
                    }

                    List<string> idArray = GetsSortedSelectedSampleIDs();

                    // These progress helpers post their work to the UI thread with BeginInvoke, so
                    // calling them from DoWork is allowed. They run in the order they were posted.
                    this.PrepareProgress();
                    this.BeginProgress(ResManager.GetStrOrId("IDS_PERFORMANCE_VERIFY_PROGRESS"), idArray.Count);
                    for (int i = 0; i < idArray.Count; i++)
                    {
                        // Samples the server returns as null are skipped, so the form can receive
                        // fewer samples than were selected.
                        SampleModelDto sample = ClientServiceOP.Instance.SampleManagerService.GetPerformanceVerifySampleDto(idArray[i]);

                        if (sample != null)
                        {
                            samples.Add(sample);
                        }

                        // Reports only on every fifth index: with 12 IDs it reports 0, 5 and 10.
                        if (i % 5 == 0)
                        {
                            this.Report(i);
                        }

                    }
                }
                finally
                {
                    this.EndProgress();
                }
            });

            // Runs on the UI thread once DoWork has ended, also after an exception, because
            // arg.Error is not checked. In that case the form opens with whatever was collected
            // before the failure.
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, ex) =>
            {
                PerformanceVerifyForm frm = new PerformanceVerifyForm();
                frm.SetPerformanceVerifyData(showParams, samples);
                frm.ShowDialog();

                isPerformanceVerify = false;
            });

            bw.RunWorkerAsync();

            isPerformanceVerify = true;
        }

        /// <summary>
        /// Prints a result summary for the sorted selection, falling back to curId when nothing is
        /// selected. When nothing is selected and curId is empty, it returns and writes the failure
        /// trace line.
        /// </summary>
        public void PrintResultSummary(Control sender, SamplesViewBase ctrl, string curId, List<ReportType> reportTypes)
        {
            bool isSuccess = false;
            List<string> ids = new List<string>();
            try
            {
                ids = GetsSortedSelectedSampleIDs();
                if (0 >= ids.Count)
                {
                    if (string.IsNullOrEmpty(curId)) return;

                    ids = new List<string> { curId };
                }
                this.PrintResultSummary(ids, sender, reportTypes);
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleCollectionPlateBase.PrintResultSummary:fail, ids.Count is {0}, curId is {1}, ", ids.Count, curId);
                }
            }

        }

        /// <summary>
        /// Chooses which audited report types to unaudit. Zero or one audited type is returned as
        /// is; with more, the user picks in a dialog, and answering No returns an empty array.
        /// </summary>
        private ReportType[] GetUnauditReportTypes(SampleViewModel viewModel, ReportType[] defaultRelatedReportTypes)
        {
            SampleModelDto sampleDto = viewModel.ViewModel;
            if (sampleDto == null) return new ReportType[0];

            // Only the types in defaultRelatedReportTypes that the sample marks as audited are
            // considered.
            var validateReportTypes = sampleDto.GetAuditedReportTypes(defaultRelatedReportTypes.ToList());

            if (validateReportTypes.Count() <= 1) return validateReportTypes.ToArray();

            ReportType[] reportTypesForOperation = null;
            using (SelectReportTypesForm sltRptTypesForm = new SelectReportTypesForm())
            {
                sltRptTypesForm.Text = ResManager.GetStrOrId("IDS_CMD_CANCEL_VALIDATION");
                sltRptTypesForm.BtnOkText = ResManager.GetStrOrId("IDS_YES");
                sltRptTypesForm.BtnCancelText = ResManager.GetStrOrId("IDS_NO");
                sltRptTypesForm.Tips = ResManager.GetStrOrId("IDS_UNAUDIT_REPORT_TIP");
                sltRptTypesForm.IsShowTip = true;

                if (DialogResult.OK == sltRptTypesForm.ShowDialog())
                {
                    reportTypesForOperation = sltRptTypesForm.GetReportTypes().ToArray();
                }
                else
                {
                    reportTypesForOperation = new ReportType[0];
                }
            }

            return reportTypesForOperation;
        }

        /// <summary>
        /// Removes the audit from the current sample after checking the user's manual-audit
        /// authority. The sample ID comes from GetCurSampleIdFromUI, so a plate that does not
        /// override it never unaudits anything.
        /// </summary>
        public void Unaudit(Control sender, SamplesViewBase ctrl)
        {
            bool validateRes = false;
            ISampleCollectionViewModel model = null;
            string id = string.Empty;
            ReportOperateResult res = null;
            bool isSuccess = false;
            try
            {
                validateRes = ClientServiceOP.Instance.UserService.Validate(AuthCode.ManualAudit);

                if (!validateRes)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_ERR_NOTE_VALIDATE_BY_ADMIN_USER");
                    return;
                }

                model = collectionModel;

                if (model == null) return;

                if (!this.GetCurSampleIdFromUI(out id)) return;

                SampleViewModel viewModel = model.GetCurrentSample();
                if (viewModel == null || viewModel.ViewModel == null) return;

                //获取指定验证数据项
                ReportType[] readyForAuditReportTypes = GetUnauditReportTypes(viewModel, ctrl.Reports.ToArray());

                // The false argument asks for unaudit. The sample's version is sent along with the
                // report types the user chose.
                res = model.SetCommonAuditState(id, false, viewModel.ViewModel.Version, readyForAuditReportTypes);

                //单独验证提示
                var operateResults = res.ReportOpResults.Values;
                // Passes true so the tip text is built for unaudit results.
                ShowTipAfterSingleAudit(ctrl, operateResults, true);
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleSheetPlate.OnLxmUnauditClick:fail, sender is {0}, validateRes is {1}, model is {2}, id is {3}, res is {4}, isSuccess is {5}.", sender, validateRes, model, id, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// Prints the selected samples in dictionary-key order, falling back to curId when nothing
        /// is selected, through PrintBatchSample with the caller's print content type.
        /// </summary>
        public void PrintSample(Control sender, SamplesViewBase ctrl, string curId, List<ReportType> reportTypes, PrintContentType printType)
        {
            bool isSuccess = false;
            List<string> ids = new List<string>();
            try
            {
                ids = GetsSelectedSampleIDs().Keys.ToList();
                if (0 >= ids.Count)
                {
                    if (string.IsNullOrEmpty(curId)) return;

                    ids = new List<string> { curId };
                }
                this.PrintBatchSample(ids, sender, reportTypes, printType);
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleCollectionPlateBase.PrintSample:fail, ids.Count is {0}, curId is {1}, ", ids.Count, curId);
                }
            }

        }

        /// <summary>
        /// Deletes the selected samples after a Yes/No confirmation. One sample is deleted
        /// synchronously through the model using the current sample; several go to a
        /// SampleDeleteWorker. Declining the confirmation leaves isSuccess false, so a trace line
        /// is still written.
        /// </summary>
        public void Delete(Control sender, SamplesViewBase ctrl)
        {
            bool isSuccess = false;
            int idsCount = 0;
            try
            {
                var list = GetsSelectedSampleIDs().Keys.ToList();
                idsCount = list.Count;
                if (idsCount > 0)
                {
                    if (DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_ENSURE_DELETE"), ResManager.GetStrOrId("IDS_DELETE"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        if (idsCount == 1)
                        {
                            var model = collectionModel;
                            if (model == null) return;

                            SampleViewModel viewModel = model.GetCurrentSample();
                            if (viewModel == null || viewModel.ViewModel == null) return;

                            // For a single selection the identifier comes from the model's current
                            // sample and not from the selection dictionary, so the two are
                            // expected to be the same row.
                            OperateResult res = model.DeleteSample(viewModel.ViewModel.Identifier, true);

                            if (res == OperateResult.NotExist)
                            {
                                MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                                ctrl.RefreshSamplesDgv(ctrl); 
                            }

                            if (res == OperateResult.True)
                            {
                                ctrl.RefreshSamplesDgv(ctrl); 
                            }
                            else if (res == OperateResult.IsEditting)//删除失败，样本被编辑
                            {
                                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SAMPLE_EDITTING");
                            }
                            else
                            {
                                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_FAIL");
                            }
                        }
                        else
                        {
                            // Several samples are deleted on a worker, and the grid is refreshed
                            // once that worker completes.
                            this.DeleteSamples(list, ctrl);
                        }
                        isSuccess = true;
                    }
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SamplesSheetPlate.Delete:fail, sender is {0}, model is {1}, idsCount is {2}, isSuccess is {3}.", sender, collectionModel, idsCount, isSuccess);
                }
            }
        }

        /// <summary>
        /// Audits only the given parameters of the current sample's blood-routine test on a
        /// PartialAuditWorker. When the sample has no current blood-routine test, nothing starts.
        /// </summary>
        public void PartialAudit(SamplesViewBase ctrl, List<string> parameters, List<ReportType> reportTypes)
        {
            ISampleCollectionViewModel model = null;
            string sampleid = string.Empty;
            string testid = string.Empty;

            model = collectionModel;
            if (model == null) return;
            SampleViewModel viewModel = model.GetCurrentSample();

            SampleModelDto sampleDto = viewModel.ViewModel;
            sampleid = sampleDto == null ? string.Empty : sampleDto.Identifier;
            TestModel test = sampleDto == null ? null : sampleDto.GetReportCurrentTest(ReportType.BloodRoutine);
            if (test == null) return;
            testid = test.Identifier;

            // Maps each possible result to a tip or dialog. Any other result that is not True
            // falls through to the generic failure tip.
            RunWorkerCompletedEventHandler doWhileAuditCompleted = new RunWorkerCompletedEventHandler((s, arg) =>
            {
                OperateResult result = (OperateResult)arg.Result;
                if (OperateResult.NotExist == result)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                    ctrl.RefreshSamplesDgv(ctrl);
                }
                else if (OperateResult.IsEditting == result)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SAMPLE_EDITTING");
                }
                else if (OperateResult.Audited == result)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SAMPLE_VALIDATED");
                }
                else if (OperateResult.InternalState == result)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_CANNOT_MANUAL_VALIDATE");
                }
                else if (OperateResult.InvalidSample == result)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_INVALID_NOT_SUPPORT_MANUAL_AUDIT");
                }
                else if (OperateResult.OutOfDate == result)
                {
                    if (DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_ERROR_NOT_NEW_NOTE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        collectionModel.GetCurrentSample().ReFreshViewModel();
                    }
                }
                else if (OperateResult.False == result)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_FAIL");
                }
                else if (OperateResult.CommFailedAfterAudit == result)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_AUTO_COMM_FAIL");
                }
                else if (OperateResult.NoAuthority == result)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_ERR_NOTE_VALIDATE_BY_ADMIN_USER");
                }
                else if (OperateResult.True != result)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_FAIL");
                }

                // A result of CommFailedAfterAudit still counts as a completed audit: the sample
                // is reloaded, and it can be auto-printed when the print configuration asks for
                // printing after audit.
                bool isAllSuccess = result == OperateResult.True || result == OperateResult.CommFailedAfterAudit;

                if (isAllSuccess)
                {
                    collectionModel.GetCurrentSample().ReFreshViewModel();
                }

                PrintConfig config = ConfigProvider.New<PrintConfig>();

                bool isAutoPrint = config.IsAutoSampleAudited;

                if (isAllSuccess && isAutoPrint)
                {
                    this.PrintBatchSample(new List<string>() { sampleid }, ctrl, reportTypes, PrintContentType.Report);
                }

                // Written after every partial audit, whatever the result.
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionPlateBase.PartialAudit: model is {0}, sampleid is {1}, testid is {2}, result is {3}.", model, sampleid, testid, result);
            });

            PartialAuditWorker paw = new PartialAuditWorker(ctrl, sampleid, sampleDto.Version, testid, parameters);
            paw.RunWorkerCompleted += doWhileAuditCompleted;
            paw.RunWorkerAsync(null);
        }

        /// <summary>
        /// Audits the selection after checking the user's manual-audit authority. A single sample
        /// goes through AuditSingleSample, which may ask the user which report types to audit, and
        /// several go to a BatchAuditWorker.
        /// </summary>
        public void Audit(Control sender, SamplesViewBase ctrl, ReportType[] reportTypes)
        {
            bool validateRes = false;
            ISampleCollectionViewModel model = null;
            int idsCount = 0;
            bool isSuccess = false;
            try
            {
                validateRes = ClientServiceOP.Instance.UserService.Validate(AuthCode.ManualAudit);

                if (!validateRes)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_ERR_NOTE_VALIDATE_BY_ADMIN_USER");
                    return;
                }

                model = collectionModel;

                if (model == null) return;

                var ids = this.GetsSelectedSampleIDs();
                idsCount = ids.Count;

                if (idsCount <= 0)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SELECT_SAMPLE_FIRST");
                    return;
                }

                if (1 == idsCount)
                {
                    this.AuditSingleSample(ctrl, model, reportTypes);
                    isSuccess = true;
                }
                else
                {
                    // Only the batch path replaces a null reportTypes with an empty array; the
                    // single path passes it through unchanged.
                    this.AuditBatchSample(ids, ctrl, model, reportTypes == null ? new ReportType[0] : reportTypes);
                    isSuccess = true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("SampleSheetPlate.OnLxmAuditClick:fail, sender is {0}, validateRes is {1}, model is {2}, idsCount is {3}, isSuccess is {4}.", sender, validateRes, model, idsCount, isSuccess);
                }
            }
        }
        #endregion

        #region print

        /// <summary>
        /// Prints a result summary for ids on a PrintSampleWorker and shows its progress form if
        /// the job has not finished within 3000 ms. It refuses to run when ids is empty, when
        /// another print is in progress or when there is no model.
        /// </summary>
        public void PrintResultSummary(List<string> ids, Control ctrl, List<ReportType> reportTypes)
        {
            if (ids == null || 0 >= ids.Count)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionPlateBase.PrintBatchSample:fail, ids is {0}, ids.Count is {1}.", ids, (null == ids) ? 0 : ids.Count);
                return;
            }
            if (printWorker != null)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionPlateBase.PrintBatchSample:fail, printWorker is not null.");
                return;
            }

            ISampleCollectionViewModel model = null;

            model = collectionModel;

            if (model == null) return;

            //完成击事件  
            RunWorkerCompletedEventHandler printCompleted = new RunWorkerCompletedEventHandler((s, arg) =>
            {
                 PrintSampleWorker psw = s as PrintSampleWorker;
                if (psw != null && psw.InvalidIds != null && psw.InvalidIds.Count > 0)
                {
                    MRMsgTipsHelp.Instance.ShowTips(ctrl, "IDS_INVALID_NOT_SUPPORT_PRINT");
                 }

                PrintSampleWorker backwork = printWorker;
                printWorker = null; 
                if (backwork != null) 
                {
                     backwork.Dispose();
                     backwork = null;
                 }
             });
 
            // The third argument is true here and false in PrintBatchSample. This is the only
            // difference in how the two methods construct the worker.
            PrintSampleWorker backWorker = new PrintSampleWorker(ctrl, ids, true, model, reportTypes,PrintContentType.Report);
            backWorker.RunWorkerCompleted += printCompleted;
            // The slot is filled before the worker starts, so a print request arriving right after
            // this call is already refused.
            this.printWorker = backWorker;
            backWorker.RunWorkerAsync(null);

            //批量打印大于1条进度条显示3s后出现
            if (!backWorker.DetectWorkingCompleted(3000))
            {
                backWorker.BeginProgress();
            }


        }

        /// <summary>
        /// Prints the listed samples with the given content type, and afterwards selects the next
        /// row. Like the summary, it needs a non-empty list and an empty printWorker slot.
        /// </summary>
        public void PrintBatchSample(List<string> ids, Control ctrl, List<ReportType> reportTypes,PrintContentType printType)
        {
            if (ids == null || 0 >= ids.Count)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionPlateBase.PrintBatchSample:fail, ids is {0}, ids.Count is {1}.", ids, (null == ids) ? 0 : ids.Count);
                return;
            }
            if (printWorker != null)
            {
                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionPlateBase.PrintBatchSample:fail, printWorker is not null.");
                return;
            }

            //完成击事件  
            RunWorkerCompletedEventHandler printCompleted = new RunWorkerCompletedEventHandler((s, arg) =>
            {
                PrintSampleWorker psw = s as PrintSampleWorker;
                if (psw != null && psw.InvalidIds != null && psw.InvalidIds.Count > 0)
                {
                    MRMsgTipsHelp.Instance.ShowTips(ctrl, "IDS_INVALID_NOT_SUPPORT_PRINT");
                }

                PrintSampleWorker backwork = printWorker;
                printWorker = null;
                if (backwork != null)
                {
                    backwork.Dispose();
                    backwork = null;
                }

                // After every batch print, including one that skipped invalid samples, the
                // selection moves on to the next row.
                this.SelectNextSample();
            });

            PrintSampleWorker backWorker = new PrintSampleWorker(ctrl, ids, false, collectionModel, reportTypes,printType);
            backWorker.RunWorkerCompleted += printCompleted;
            backWorker.RunWorkerAsync(null);

            this.printWorker = backWorker;

            //单个样本打印小于等于1条或正在加载(正常情况1秒能打完批量并完成回退事件）该操作回退，不显示进度条
            if (ids.Count > 1 && !backWorker.DetectWorkingCompleted(3000))
            {
                backWorker.BeginProgress();
            }
        }

        /// <summary>
        /// Also disposes a print worker that is still in flight, because its completion handler
        /// will not run after the control is gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing && printWorker != null)
            {
                printWorker.Dispose();
                printWorker = null;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region 事件raise

        /// <summary>
        /// Posts RefreshSampleCollection to the UI thread. The handler is copied to a local first
        /// so the null check and the call see the same delegate; exceptions are logged, and only
        /// critical ones are rethrown.
        /// </summary>
        public void RaiseRefreshSampleCollection()
        {
            try
            {
                EventHandler hander = RefreshSampleCollection;
                if (hander != null)
                {
                    BeginInvoke((MethodInvoker)(() => hander(null, null)));
                }                 
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ex.IsCritialException()) throw;
            }
        }

        /// <summary>
        /// Calls the subscribers on the calling thread and returns whether there were any.
        /// </summary>
        public bool RaiseRefreshSamples(object sender)
        {
            if (this.RefreshSamples != null)
            {
                this.RefreshSamples(sender, null);
                return true;
            }

            return false;
        }

        public bool RaiseSamplesSheetDataUpdate(object sender, SortColumnChangedEventArgs e)
        {
            if (this.SamplesSheetDataUpdate != null)
            {
                this.SamplesSheetDataUpdate(sender, e);
                return true;
            }
            return false;
        }

        #endregion

        #region virtual protected 功能函数

        /// <summary>
        /// Returns every sample key of the model sorted ascending, or an empty list when there is
        /// no model or no data.
        /// </summary>
        internal virtual List<string> GetsListSampleIDs()
        {
            if (collectionModel == null || collectionModel.Data == null) return new List<string>();

            return GroupIdsModelHelper.GetOrderList(collectionModel.Data.SampleKeyIds, SortOrder.Ascending);
        }

        /// <summary>
        /// Selected samples keyed by sample ID. The values are passed on to SetCurSampleVersion and
        /// the workers. The base returns an empty dictionary, so every operation that needs a
        /// selection shows the select-first tip.
        /// </summary>
        internal virtual Dictionary<string, string> GetsSelectedSampleIDs()
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Same selection as a list sorted in grid order; the base returns an empty list.
        /// </summary>
        internal virtual List<string> GetsSortedSelectedSampleIDs()
        {
            return new List<string>();
        }

        internal virtual void SelectNextSample()
        {
        }

        /// <summary>
        /// Moves the current cell to the row after the selection. For one selected row at index 3
        /// it moves to 4. For rows 2, 5 and 7 it moves to 8, the highest index plus one. In a
        /// 10-row grid a result of 10 is clamped to 9. With no selected rows nothing changes.
        /// </summary>
        protected void SelectNextSample(MRDataGridView dgv)
        {
            if (dgv==null)
            {
                throw new ArgumentNullException("dgv"); 
            }
            int nextIndex = 0;
            var rows = dgv.SelectedRows;
            if (rows.Count > 0)
            {
                if (rows.Count == 1)
                {
                    nextIndex = rows[0].Index + 1;
                }
                else
                {
                    foreach (DataGridViewRow item in rows)
                    {
                        if (item.Index > nextIndex) nextIndex = item.Index;
                    }
                    nextIndex += 1;
                }
                if (nextIndex >= dgv.Rows.Count) nextIndex = dgv.Rows.Count - 1;

                // Setting CurrentCell in the first column makes the grid select that row.
                dgv.CurrentCell = dgv[0, nextIndex];
            }

        }

        internal virtual bool SetCurSample(string id)
        {
            return true;
        }

        internal virtual void RefreshCurSample()
        {

        }

        internal virtual void RaiseSortColumnChanged(object sender, SortColumnChangedEventArgs e)
        {
            DelegateHelper.RaiseEvent(this.SortColumnChanged, sender, e);
        }

        internal virtual void SetCurSampleVersion(Dictionary<string, string> ids)
        {

        }

        /// <summary>
        /// Default sort field for plates that do not override it.
        /// </summary>
        internal virtual SampleOrderField GetCurSampleOrder()
        {
            return SampleOrderField.SampleId;
        }

        internal virtual void FreshTipSerious()
        {

        }

        internal virtual void FreshTipWarning()
        {
        }

        internal virtual void FreshUrgencySampleRowSeriousBackColor(DataGridViewRow row)
        {
        }

        internal virtual void FreshUrgencySampleRowWarningBackColor(DataGridViewRow row)
        {

        }

        internal virtual void FreshUrgencySampleRowDefaultBackColor(DataGridViewRow row)
        {

        }
        #endregion

        #region static protected

        protected static SortOrder ToSortOrder(bool isAsending)
        {
            return isAsending ? SortOrder.Ascending : SortOrder.Descending;
        }

        /// <summary>
        /// Any order other than Ascending, including None, becomes Ascending.
        /// </summary>
        protected static SortOrder ReverseSort(SortOrder order)
        {
            return order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
        }
        #endregion

        #region private 功能函数

        /// <summary>
        /// Chooses one of the three row-colour hooks. Serious applies when any report is flagged
        /// dangerous, any TAT state is Fail, or the emergency state equals the STAT word. Otherwise
        /// warning applies on a TAT Warning or the ASAP word, and default applies in every other
        /// case. Without an emergency word provider only the report and TAT checks apply.
        /// </summary>
        protected void FreshUrgencySampleRowBackColor(DataGridViewRow row, List<ReportType> reports, IEnumerable<TATState> tatStates ,string emergencyState, Func<ReportType, bool> isReportDangerFunc)
        {
            SampleEmergencyWordsProvider provider = ClientServiceOP.Instance.DictionaryService.SampleEmergencyWords;

            if (reports.Any(type => isReportDangerFunc(type))
                || tatStates.Any(p => (TATState.Fail == p))
                || (provider != null && emergencyState == provider.EmergencySTAT))
            {
                this.FreshUrgencySampleRowSeriousBackColor(row);
            }
            else if (tatStates.Any(p => (TATState.Warning == p))
                || (provider != null && emergencyState == provider.EmergencyASAP))
            {
                this.FreshUrgencySampleRowWarningBackColor(row);
            }
            else
            {
                this.FreshUrgencySampleRowDefaultBackColor(row);
            }
        }

        /// <summary>
        /// Raises the serious or warning tip hook from the alarm counts. When every count is zero
        /// neither hook is called, so the tip is left as it was.
        /// </summary>
        protected void FreshTip(AlarmSampleModel model)
        {
            if (model.TATAlarmSamplesCount > 0
                || model.DangerSamplesCount > 0
                || model.STATSamplesCount > 0)
            {

                FreshTipSerious();
            }
            else if (model.TATWarningSamplesCount > 0
                || model.ASAPSamplesCount > 0)
            {
                FreshTipWarning();
            }
        }

        /// <summary>
        /// Builds a label, colon and count entry for STAT and for ASAP samples, each followed by
        /// two spaces. For example, STAT 2 and ASAP 0 give the STAT label, the colon, 2 and two
        /// spaces. With both counts zero it returns an empty string.
        /// </summary>
        protected string GetEmergencySamplesAlarmTip(AlarmSampleModel model, string colon)
        {
            string alarmTip = string.Empty;

            if (model.STATSamplesCount > 0)
            {
                alarmTip += String.Format("{0}{1}{2}  ", ResManager.GetStrOrId("IDS_ALERT_SAMPLE_URGENT_STATE_STAT"), colon, model.STATSamplesCount.ToString());
            }
            if (model.ASAPSamplesCount > 0)
            {
                alarmTip += String.Format("{0}{1}{2}  ", ResManager.GetStrOrId("IDS_ALERT_SAMPLE_URGENT_STATE_ASAP"), colon, model.ASAPSamplesCount.ToString());
            }

            return alarmTip;
        }

        /// <summary>
        /// Returns null when there is no model or no tab specification; otherwise the stored sort
        /// order for this view and custom tab type.
        /// </summary>
        protected SampleTabSortOrderItem GetSortOrder(SampleViewType view)
        {
            ISampleCollectionViewModel currentCollection = collectionModel;
            SampleTabSpecification specification = currentCollection == null ? null : currentCollection.TabSpecification;

            return specification == null ? null : SampleTabSortOrderConfig.GetSortOrder(view, specification.CusSampleTabType);
        }

        /// <summary>
        /// Stores the column and direction for this view and tab type. A missing specification or a
        /// failed update writes the trace line in finally.
        /// </summary>
        protected void SaveSortOrder(SampleViewType view, string column, SortOrder order)
        {
            ISampleCollectionViewModel currentCollection = null;
            SampleTabSpecification specification = null;
            bool res = false;
            bool isSuccess = false;
            try
            {
                currentCollection = collectionModel;
                specification = currentCollection == null ? null : currentCollection.TabSpecification;
                if (specification == null) return;

                bool isAscending = order == SortOrder.Ascending;
                res = SampleTabSortOrderConfig.UpdateSortOrder(view, specification.CusSampleTabType, column, isAscending);
                isSuccess = res;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "SampleCollectionPlateBase.UpdateSortOrder:fail, column is {0}, order is {1}, currentCollection is {2}, specification is {3}, updateRes is {4}.", column, order, currentCollection, specification, res);
            }
        }

        /// <summary>
        /// Base version reports that there is no current sample.
        /// </summary>
        protected virtual bool GetCurSampleIdFromUI(out string sampleId)
        {
            sampleId = string.Empty;

            return false;
        }

        /// <summary>
        /// Deletes on a worker. The grid refresh is posted with BeginInvoke so it runs on the UI
        /// thread.
        /// </summary>
        private void DeleteSamples(List<string> list, SamplesViewBase ctrl)
        {
            SampleDeleteWorker dw = new SampleDeleteWorker(this, list, collectionModel, true);
            dw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((sender, work) =>
            {
                this.BeginInvoke((MethodInvoker)(() =>
                {
                    ctrl.RefreshSamplesDgv(ctrl); 
                }));
            });
            dw.RunWorkerAsync();
        }

        /// <summary>
        /// Shows one tip for a single audit or unaudit result set. NotExist shows a box and
        /// refreshes the grid, and it takes precedence over OutOfDate, which offers a reload; any
        /// other mix becomes a cursor tip and a trace line.
        /// </summary>
        private void ShowTipAfterSingleAudit(SamplesViewBase ctrl, IEnumerable<OperateResult> operateResults, bool isUnauditOperateResults)
        {
            string tip = UIHelper.GetSingleAuditResultTips(operateResults, isUnauditOperateResults);

            if (operateResults.Contains(OperateResult.NotExist))
            {
                MRMessageBox.Show(tip, ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                ctrl.RefreshSamplesDgv(ctrl); 
            }
            else if (operateResults.Contains(OperateResult.OutOfDate))
            {
                if (DialogResult.Yes == MRMessageBox.Show(tip, ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    collectionModel.GetCurrentSample().ReFreshViewModel();
                }
            }
            else
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor(tip);

                GenericLogger<TraceLogger>.RecordInfo("SampleCollectionPlateBase.DoAfterAudit: failed. tip is {0}, operateResults is {1}", tip, string.Join(",", operateResults));
            }
        }

        /// <summary>
        /// Shows each distinct tip text once, in the order the results arrive, then takes one
        /// follow-up action. If any result asks for RefreshDisplaySamples the grid is refreshed;
        /// otherwise the next sample is selected.
        /// </summary>
        private void ShowTipAfterBatchAudit(SamplesViewBase ctrl, IEnumerable<OperateResult> failStat)
        {
            List<string> tipList = new List<string>();
            List<ActionAfterTipShow> actionAfterTipShows = new List<ActionAfterTipShow>();
            foreach (OperateResult message in failStat)
            {
                var res = UIHelper.GetBatchAuditResultTipInfo(message);
                string tip = ResManager.GetStrOrId(res.IDS);

                actionAfterTipShows.Add(res.ActionAfterTipShow);
                if (!tipList.Contains(tip))
                {
                    tipList.Add(tip);
                    this.PromptBatchAuditResult(res.TipShowType, tip);
                }
            }

            ActionAfterTipShow action = actionAfterTipShows.Contains(ActionAfterTipShow.RefreshDisplaySamples) ? ActionAfterTipShow.RefreshDisplaySamples : ActionAfterTipShow.SelectNextSample;

            this.DoAfterPromptBatchAudit(ctrl, action);
        }

        /// <summary>
        /// Empty tip text is skipped, and an unknown show type displays nothing.
        /// </summary>
        private void PromptBatchAuditResult(TipShowType tipShowType, string tip)
        {
            if (string.IsNullOrEmpty(tip)) return;

            switch (tipShowType)
            {
                case TipShowType.MessageBoxDefault:
                    MRMessageBox.Show(tip, ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                    break;
                case TipShowType.MessageBoxWarning:
                    MRMessageBox.Show(tip, ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    break;
                case TipShowType.ShowTipsAtCursor:
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor(tip);
                    break;
                default:
                    break;
            }
        }

        private void DoAfterPromptBatchAudit(SamplesViewBase ctrl, ActionAfterTipShow actionAfterTipShow)
        {
            switch (actionAfterTipShow)
            {
                case ActionAfterTipShow.RefreshDisplaySamples:
                    ctrl.RefreshSamplesDgv(ctrl); 
                    break;
                case ActionAfterTipShow.SelectNextSample:
                    this.SelectNextSample();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Works out which report types of the current sample to audit. It returns an empty array
        /// when there is nothing to audit and null when the user cancels, which the caller treats
        /// as a cancel.
        /// </summary>
        private ReportType[] GetReadyForAuditReportTypes(SampleViewModel viewModel, ReportType[] defaultRelatedReportTypes)
        {
            SampleModelDto sampleDto = viewModel.ViewModel;
            if (sampleDto == null) return new ReportType[0];

            // Only types that are both effective for the sample and related to this view are
            // considered; with no overlap the result is empty.
            var validateReportTypes = sampleDto.GetEffectiveReportType().Intersect(defaultRelatedReportTypes);

            if (validateReportTypes.Count() <= 0) return new ReportType[0];

            // When the sample is ready for audit, the types still needing confirmation are
            // returned directly, with no dialog.
            if (viewModel.IsReadyForAudit(validateReportTypes.ToArray()))
            {
                return sampleDto.GetNeedConfirmAuditReportTypes(validateReportTypes.ToList()).ToArray();
            }
            else
            {
                var analyedReportTypeEnum = sampleDto.GetAnalyzedReportTypes(validateReportTypes.ToList());

                if (analyedReportTypeEnum.Count() <= 0) return new ReportType[0];

                var unValidatedReportTypeEnum = sampleDto.GetNeedConfirmAuditReportTypes(analyedReportTypeEnum.ToList());

                if (unValidatedReportTypeEnum.Count() <= 0) return new ReportType[0];

                // With exactly one unconfirmed analyzed type the user only confirms, and Cancel
                // returns null. With two or more, control falls through to the selection dialog
                // below.
                bool onlyOneReport = unValidatedReportTypeEnum.Count() == 1;

                if (onlyOneReport)
                {
                    DialogResult dialogResult = MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_VALIDATE_SAMPLE_NOT_FINISHED"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OKCancel);
                    if (DialogResult.OK != dialogResult) return null;

                    return unValidatedReportTypeEnum.ToArray();
                }
            }

            using (SelectReportTypesForm sltRptTypesForm = new SelectReportTypesForm())
            {
                sltRptTypesForm.Text = ResManager.GetStrOrId("IDS_CMD_VALIDATION");
                sltRptTypesForm.BtnOkText = ResManager.GetStrOrId("IDS_OK");
                sltRptTypesForm.BtnCancelText = ResManager.GetStrOrId("IDS_CANCEL");
                sltRptTypesForm.Tips = ResManager.GetStrOrId("IDS_NOTE_VALIDATE_SAMPLE_NOT_FINISHED");
                sltRptTypesForm.IsShowTip = true;

                DialogResult result = sltRptTypesForm.ShowDialog();
                // Cancelling the selection dialog also returns null.
                return DialogResult.OK == result ? sltRptTypesForm.GetReportTypes().ToArray() : null;
            }

        }

        /// <summary>
        /// Audits the current sample on a SingleAuditWorker. If type selection was cancelled, the
        /// sample is instead marked resolved with its version, and no audit runs.
        /// </summary>
        private void AuditSingleSample(SamplesViewBase ctrl, ISampleCollectionViewModel model, ReportType[] reportTypes)
        {
            if (model == null) return;

            SampleViewModel viewModel = model.GetCurrentSample();
            SampleModelDto sample = viewModel.ViewModel;

            ReportType[] readyForAuditReportTypes = GetReadyForAuditReportTypes(viewModel, reportTypes);

            if (readyForAuditReportTypes== null)
            {
                model.SetResolvedState(sample.Identifier, sample.Version);
                return;
            }

            // Any edit still in progress on the sample is ended before the audit worker reads it.
            if (viewModel.IsEditing) viewModel.EndEdit(true);


            RunWorkerCompletedEventHandler completed = new RunWorkerCompletedEventHandler((s, arg) =>
            {
                ReportOperateResult result = arg.Result as ReportOperateResult;
                if (result == null) return;
                var operateResults = result.ReportOpResults.Values;

                // When every report type succeeded the next sample is selected; otherwise the
                // mixed results are shown as a tip.
                if (operateResults.All(r => r == OperateResult.True))
                {
                    this.SelectNextSample();
                }
                else
                {
                    this.ShowTipAfterSingleAudit(ctrl, operateResults, false);
                }
                // Auto-print uses only the report types that succeeded, so a partly failed audit
                // prints just those types.
                List<ReportType> successReportTypes = result.OperateSuccessReportTypes;
                bool isAuditSucced = successReportTypes.Count() > 0;
                PrintConfig config = ConfigProvider.New<PrintConfig>();
                bool isAutoPrint = config.IsAutoSampleAudited;
                if (isAuditSucced && isAutoPrint)
                {
                    this.PrintBatchSample(new List<string>() { sample.Identifier }, ctrl, new List<ReportType>(successReportTypes), PrintContentType.Report);
                }
            });

            SingleAuditWorker worker = new SingleAuditWorker(ctrl, sample.Identifier, sample.Version, readyForAuditReportTypes, model);

            worker.RunWorkerCompleted += completed;
            worker.RunWorkerAsync(null);
        }

        /// <summary>
        /// Audits several samples on one BatchAuditWorker. A null or wrongly typed result shows the
        /// partial-failure tip and moves on; otherwise the distinct per-report results of all
        /// samples go to ShowTipAfterBatchAudit.
        /// </summary>
        private  void AuditBatchSample(Dictionary<string, string> ids, SamplesViewBase ctrl, ISampleCollectionViewModel model, ReportType[] reportTypes)
        {
            RunWorkerCompletedEventHandler completed = new RunWorkerCompletedEventHandler((s, arg) =>
            {
   
                var failStat = arg.Result as Dictionary<string, ReportOperateResult>;

                if (null == failStat)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_VALIDATION_FAIL_PARTLY");
                    this.SelectNextSample();
                    return;
                }

                var realResult = failStat.SelectMany(r => r.Value.ReportOpResults.Values).Distinct();
                this.ShowTipAfterBatchAudit(ctrl, realResult);
            });

            //审核批量样本
            SetCurSampleVersion(ids);
            BatchAuditWorker baw = new BatchAuditWorker(ctrl, ids, model, reportTypes.ToList());
            baw.RunWorkerCompleted += completed;
            baw.RunWorkerAsync(null);
        }

        /// <summary>
        /// Re-queries the LIS for the current sample only. If a query for the same sample ID is
        /// already listed as running, it returns at once.
        /// </summary>
        private void LisSingleQuery(SamplesViewBase ctrl, ISampleCollectionViewModel model)
        {
            if (model == null) return;

            SampleViewModel curViewModel = model.GetCurrentSample();

            lock (this)
            {
                if (this.singleLisQueringIds.Contains(curViewModel.ViewModel.Identifier)) return;
            }

            if (curViewModel.IsEditing) curViewModel.EndEdit(true);

            // Runs on the worker thread and adds the worker's sample ID to the in-flight list
            // under the lock.
            DoWorkEventHandler doWork = new DoWorkEventHandler((sender, e) =>
            {
                lock (this)
                {
                    SingleLisQueryWorker doWorker = sender as SingleLisQueryWorker;
                    if (doWorker != null && !this.singleLisQueringIds.Contains(doWorker.SampleID))
                    {
                        this.singleLisQueringIds.Add(doWorker.SampleID);
                    }
                }
            });


            // The finally block removes the ID even when handling the result throws, so the same
            // sample can be queried again later.
            RunWorkerCompletedEventHandler singleQueryCompleted = new RunWorkerCompletedEventHandler((s, arg) =>
            {
                try
                {
                    OperateResult result = (OperateResult)arg.Result;

                    if (OperateResult.True == result)
                    {
                        //管理类中已请求最新数据，控件数据自己刷新,页面刷新数据
                        curViewModel.ReFreshViewModel();
                    }
                    else if (OperateResult.NotExist == result)
                    {
                        MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                        ctrl.RefreshSamplesDgv(ctrl); 
                    }
                    else if (OperateResult.InvalidSample == result)
                    {
                        MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_INVALID_NOT_SUPPORT_RELIS");
                    }
                    else if (OperateResult.Audited == result)
                    {
                        MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SAMPLE_VALIDATED");
                    }
                    else if (OperateResult.NotToday == result)
                    {
                        MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_REQUERY_LIS_NOTODAY");
                    }
                    else if (OperateResult.OutOfDate == result)
                    {
                        if (DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_ERROR_NOT_NEW_NOTE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                            curViewModel.ReFreshViewModel();
                        }
                    }
                    else if (OperateResult.LisQueryFailed == result)
                    {
                        MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_LIS_QUERY_FAIL_OPERATOR_NOTE");
                    }
                    else
                    {
                        MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_FAIL");
                    }
                }
                finally
                {
                    lock (this)
                    {
                        SingleLisQueryWorker runWorker = s as SingleLisQueryWorker;

                        if (runWorker != null && this.singleLisQueringIds.Contains(runWorker.SampleID))
                        {
                            this.singleLisQueringIds.Remove(runWorker.SampleID);
                        }
                    }
                }
            });

            //发送单条查询请求
            SingleLisQueryWorker backWorker = new SingleLisQueryWorker(ctrl, curViewModel.ViewModel.Identifier, curViewModel.ViewModel.Version, model);

            backWorker.DoWork += doWork;
            backWorker.RunWorkerCompleted += singleQueryCompleted;

            backWorker.RunWorkerAsync(null);
       }

        /// <summary>
        /// Re-queries several samples on one worker and reports the outcome through its per-sample
        /// result map; a null map shows nothing.
        /// </summary>
        private void LisBatchQuery(Dictionary<string, string> ids, SamplesViewBase ctrl, ISampleCollectionViewModel model)
        {
            RunWorkerCompletedEventHandler batchQueryCompleted = new RunWorkerCompletedEventHandler((s, arg) =>
            {

                var failStat = (Dictionary<string, OperateResult>)arg.Result;

                if (null == failStat)
                {
                    return;
                }

                // All is true for an empty map as well, so an empty result shows the
                // invalid-sample tip. A map of {a:True, b:LisQueryFailed} shows the batch-error
                // tip.
                if (failStat.All(kvp => OperateResult.InvalidSample == kvp.Value))
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_INVALID_NOT_SUPPORT_RELIS");
                }
                else if (failStat.Count(kvp => OperateResult.True != kvp.Value) > 0)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_REQUERY_LIS_BATCHERROR");
                }

                if (failStat.Count(kvp => OperateResult.NotExist == kvp.Value) > 0)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                    ctrl.RefreshSamplesDgv(ctrl); 
                }

                SampleViewModel currentViewModel = model.GetCurrentSample();
                // The open sample is reloaded only when its own entry in the map is True.
                if (currentViewModel != null && currentViewModel.ViewModel != null && failStat.ContainsKey(currentViewModel.ViewModel.Identifier) && OperateResult.True == failStat[currentViewModel.ViewModel.Identifier])
                {
                    currentViewModel.ReFreshViewModel();
                }
            });

            //发送批量查询请求
            SetCurSampleVersion(ids);
            BatchLisQueryWorker backWorker = new BatchLisQueryWorker(ctrl, ids, model);
            backWorker.RunWorkerCompleted += batchQueryCompleted;
            backWorker.RunWorkerAsync(null);
        }

        //进度条准备
        private void PrepareProgress()
        {
            // ProgressShowController is always called through BeginInvoke, so these helpers can be
            // used from a worker thread and run in the order they were posted.
            MethodInvoker invoker = () =>
            {
                ProgressShowController.PrepareProgress(this, new PrepareWorkEventArgs(CustormType.Default));
            };
            this.BeginInvoke(invoker);
        }

        ////进度条begin
        private void BeginProgress(string title, int count)
        {
            MethodInvoker invoker = () =>
            {
                ProgressShowController.BeginProgress(this,this, new BeginWorkEventArgs(title, count,false,null));
            };
            this.BeginInvoke(invoker);
        }

        ////report
        private void Report(int progress)
        {
            MethodInvoker invoker = () =>
            {
                ProgressShowController.ReportProgress(this, new WorkReportEventArgs(progress, ""));
            };
            this.BeginInvoke(invoker);
        }

        ////end
        private void EndProgress()
        {
            MethodInvoker invoker = () =>
            {
                ProgressShowController.EndProgress(this, new WorkEndEventArgs(string.Empty, false));
            };
            this.BeginInvoke(invoker);
        }

        /// <summary>
        /// Answers the export dialog's request with the keys of the current selection.
        /// </summary>
        private void OnExportSelectedSamples(object sender, SampleExportTypeEventArgs e)
        {
            List<string> list = GetsSelectedSampleIDs().Keys.ToList();
            e.SampleIds = list;
        }
        #endregion

        /// <summary>
        /// Designer layout: font-based scaling and a default size of 505 by 821.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SampleCollectionPlateBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SampleCollectionPlateBase";
            this.Size = new System.Drawing.Size(505, 821);
            this.ResumeLayout(false);

        }

    }
}
