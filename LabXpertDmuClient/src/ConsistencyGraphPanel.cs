/*
 * Shows a consistency graph whose rows are the parameters of the selected group and whose columns
 * are the samples in ConsistencyResultViewModel, with a filter bar of group and date range.
 * Changes to the group or dates rebuild a ConsistencyFilterCondition and send it to the
 * consistency management service. OnEnter refills the group list and dates before it rebuilds the
 * graph skeleton. The values of each point are not pushed in; the graph control raises
 * ConsistencyResultNeeded, and the panel answers from ConsistencySampleCache after unit conversion
 * and target-value lookup. Cache and view-model events trigger full rebuilds or redraws; the
 * subscriptions are made in the constructor and removed in Dispose.
 */
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataDick = LabXpertDmuClient.DataDictionary;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class ConsistencyGraphPanel : ConsistencyPanelBase
    {
        #region Members

        /// <summary>
        /// Format for deviations shown as percentages; "F2" keeps two decimals, so 3.14159 prints
        /// as "3.14".
        /// </summary>
        private const string DeviationPercentFmt = "F2";

        /// <summary>
        /// Maps the service-side offset type to the graph control's own enum; TransOffsetType
        /// returns None for any key missing here.
        /// </summary>
        private static Dictionary<OffsetType, ConsistencyOffsetType> OffsetTypeDic = new Dictionary<OffsetType, ConsistencyOffsetType>()
        {
            {OffsetType.None,ConsistencyOffsetType.None },
            {OffsetType.PercentVal,ConsistencyOffsetType.PercentVal },
            {OffsetType.AbsoluteVal,ConsistencyOffsetType.AbsoluteVal },
        };

        /// <summary>
        /// Maps the service-side section range result to the graph control's enum;
        /// TransParamSectionRangeType returns None for any key missing here.
        /// </summary>
        private static Dictionary<ParamComputeResultSectionRangeType, ConsistencyGraphCtrlComputeResultSectionRangeType> ParamSectionRangeTypeDic = new Dictionary<ParamComputeResultSectionRangeType, ConsistencyGraphCtrlComputeResultSectionRangeType>
        {
            {ParamComputeResultSectionRangeType.None,ConsistencyGraphCtrlComputeResultSectionRangeType.None},
            {ParamComputeResultSectionRangeType.OK,ConsistencyGraphCtrlComputeResultSectionRangeType.OK},
            {ParamComputeResultSectionRangeType.OutOfSection,ConsistencyGraphCtrlComputeResultSectionRangeType.OutOfSection},
        };


        #endregion
        #region Constructor

        /// <summary>
        /// Runs the designer layout first, because both the menu setup and RegisterEvents use
        /// controls it creates, such as consistencyGraphCtrl.
        /// </summary>
        public ConsistencyGraphPanel()
        {
            InitializeComponent();

            //Legends
            lblSeparate.Image = Properties.Resources.VSeprator;

            InitMenuItems();
            RegisterEvents();
        }

        #endregion

        #region Context Menus

        /// <summary>
        /// The menu items are field initializers, so they exist before the constructor body styles
        /// them; only lxmDelete and lxmExport are handed out by GetMenus.
        /// </summary>
        CommandMenuItem lxmEdit = new CommandMenuItem();
        CommandMenuItem lxmDelete = new CommandMenuItem();
        CommandMenuItem lxmSampleDetail = new CommandMenuItem();
        CommandMenuItem lxmPrint = new CommandMenuItem();
        CommandMenuItem lxmPreview = new CommandMenuItem();
        CommandMenuItem lxmArchive = new CommandMenuItem();
        CommandMenuItem lxmExport = new CommandMenuItem();

        /// <summary>
        /// Applies the base-class style for each menu type, then wires the click handlers; it is
        /// called from the constructor, so each handler is attached once per panel.
        /// </summary>
        private void InitMenuItems()
        {
            InitMenuStyle(lxmEdit, ConsistencyPanelBase.ConsistencyMenuType.Edit);
            InitMenuStyle(lxmDelete, ConsistencyPanelBase.ConsistencyMenuType.Delete);
            InitMenuStyle(lxmSampleDetail, ConsistencyPanelBase.ConsistencyMenuType.SampleDetail);
            InitMenuStyle(lxmPrint, ConsistencyPanelBase.ConsistencyMenuType.Print);
            InitMenuStyle(lxmPreview, ConsistencyPanelBase.ConsistencyMenuType.Preview);
            InitMenuStyle(lxmArchive, ConsistencyPanelBase.ConsistencyMenuType.Archive);
            InitMenuStyle(lxmExport, ConsistencyPanelBase.ConsistencyMenuType.Export);

            lxmEdit.Click += OnEditClick;
            lxmDelete.Click += OnDeleteClick;
            lxmSampleDetail.Click += OnSampleDetailClick;
            lxmPrint.Click += OnPrintClick;
            lxmPreview.Click += OnPreviewClick;
            lxmArchive.Click += OnArchiveClick;
            lxmExport.Click += OnExportClick;
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Fills localized texts after the base does its own; the graph-control captions are a
        /// resource string with the colon resource appended. The archive item gets a literal text
        /// instead of a resource lookup.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            lxmEdit.Text = ResManager.GetStrOrId("IDS_EDIT");
            lxmDelete.Text = ResManager.GetStrOrId("IDS_DELETE");
            lxmSampleDetail.Text = ResManager.GetStrOrId("IDS_SCAN_SAMPLE_DETAIL");
            lxmPrint.Text = ResManager.GetStrOrId("IDS_MENU_PRINT");
            lxmPreview.Text = ResManager.GetStrOrId("IDS_MENU_PREVIEW");
            lxmArchive.Text = "#归档";
            lblTimeRange.Text = ResManager.GetStrOrId("IDS_SET_DEBUG_TIME_RANGE");

            lxmExport.Text = ResManager.GetStrOrId("IDS_MENU_EXPROT");

            lblGroup.Text = ResManager.GetStrOrId("IDS_QC_HCP_SELECT_GRAPH");

            this.consistencyGraphCtrl.ParamNameResStr = ResManager.GetStrOrId("IDS_TITLE_PARAMETER") + ResManager.GetStrOrId("IDS_COLON");
            this.consistencyGraphCtrl.AnalyzeInfoResStr = ResManager.GetStrOrId("IDS_MENU_PATIENT_INFO") + ResManager.GetStrOrId("IDS_COLON");
            this.consistencyGraphCtrl.OutOfControlResStr = ResManager.GetStrOrId("IDS_CONSISTENCY_INCONTROL_RULE") + ResManager.GetStrOrId("IDS_COLON");
            this.consistencyGraphCtrl.TargetValueResStr = ResManager.GetStrOrId("IDS_CONSISTENCY_TARGET_VALUE") + ResManager.GetStrOrId("IDS_COLON");
            this.consistencyGraphCtrl.AnalysisValueResStr = ResManager.GetStrOrId("IDS_SINGLE_QC_VALUE") + ResManager.GetStrOrId("IDS_COLON");
            this.consistencyGraphCtrl.LimitValueResStr = ResManager.GetStrOrId("IDS_CONSISTENCY_RELATIVE_DEVIATION") + ResManager.GetStrOrId("IDS_COLON");
        }

        /// <summary>
        /// Order matters: the group combo is filled before the dates and the graph, since
        /// GetCurFilterCondition reads combGroup.SelectedItem.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            RefreshGroupComBoxItems();
            RefreshDateRange();
            RefreshConsistencyGraph();
        }

        /// <summary>
        /// The panel never blocks navigation away from it.
        /// </summary>
        public override bool CanLeave()
        {
            return true;
        }

        #endregion

        #region Control Event Handlers

        /// <summary>
        /// Detaches the selection handler while the base fills the combo, so a programmatic
        /// selection does not call SwitchConsistencyGroup; the finally block reattaches it even if
        /// the fill throws. The designer does not hook this handler, so the first call here is also
        /// what first attaches it.
        /// </summary>
        private void RefreshGroupComBoxItems()
        {
            this.combGroup.SelectedIndexChanged -= OnGroupSelectedIndexChanged;
            try
            {
                RefreshGroupLoactionComboBox(combGroup);
            }
            finally
            {
                this.combGroup.SelectedIndexChanged += OnGroupSelectedIndexChanged;
            }
        }

        /// <summary>
        /// Same pattern as the group combo: both pickers lose OnDateRangeChanged while the base
        /// sets their values, and regain it in finally.
        /// </summary>
        private void RefreshDateRange()
        {
            try
            {
                dtpStart.ValueChanged -= OnDateRangeChanged;
                dtpEnd.ValueChanged -= OnDateRangeChanged;

                RefreshDateRange(dtpStart, dtpEnd);
            }
            finally
            {
                dtpStart.ValueChanged += OnDateRangeChanged;
                dtpEnd.ValueChanged += OnDateRangeChanged;
            }
        }

        /// <summary>
        /// A user-chosen group is sent to the service as a full filter condition that also carries
        /// the current dates.
        /// </summary>
        void OnGroupSelectedIndexChanged(object sender, EventArgs e)
        {
            ConsistencyFilterCondition filterCondition = GetCurFilterCondition();
            ClientServiceOP.Instance.ConsistencyManagementService.SwitchConsistencyGroup(filterCondition);
        }

        /// <summary>
        /// Compares the full picker values, time included, while the filter itself keeps only the
        /// date; for example start 14:00 and end 09:00 on the same day show the tip on the picker
        /// that changed and send nothing.
        /// </summary>
        private void OnDateRangeChanged(object sender, System.EventArgs e)
        {
            if (dtpStart.Value > dtpEnd.Value)
            {
                var dtp = (MRCustomDtp)sender;
                MRMsgTipsHelp.Instance.ShowTips(dtp, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                dtp.Focus();
                return;
            }

            var filterCondition = GetCurFilterCondition();
            ClientServiceOP.Instance.ConsistencyManagementService.UpdateConsistencyFilterConditon(filterCondition);
        }

        /// <summary>
        /// Reuses the view model's FilterCondition object and overwrites its group location and
        /// dates in place, so the shared condition changes before the service is called. With no
        /// data or no condition it starts from a new one with an empty GroupInfo; with no group
        /// selected it uses a new, empty group location. Dates are cut to midnight, e.g. 2024-03-05
        /// 17:20 becomes 2024-03-05 00:00.
        /// </summary>
        private ConsistencyFilterCondition GetCurFilterCondition()
        {
            var group = (ConsistencyGroupLoactionItem)combGroup.SelectedItem;
            var groupLocation = group == null ? new ConsistencyGroupLoaction() : group.GroupLoaction;
            ConsistencyModel data = ConsistencyResultViewModel.Instance.Data;
            ConsistencyFilterCondition filterCondition = null;

            if (data == null || data.FilterCondition == null)
            {
                filterCondition = new ConsistencyFilterCondition();
                filterCondition.GroupInfo = new ConsistencyGroupInfo();
            }
            else
            {
                filterCondition = data.FilterCondition;
            }
            filterCondition.GroupInfo.GroupLocation = groupLocation;
            filterCondition.StartDate = dtpStart.Value.Date;
            filterCondition.EndDate = dtpEnd.Value.Date;

            return filterCondition;
        }



        /// <summary>
        /// Any change of the sample collection rebuilds rows, columns and legend from scratch.
        /// </summary>
        private void OnSampleCollectionChanged(object sender, System.EventArgs e)
        {
            RefreshConsistencyGraph();
        }

        /// <summary>
        /// Builds one row per parameter range of the current group, each listing the instruments to
        /// plot. With target type TargetIvdResult the target instrument is left out, so three
        /// instruments of which one is the target give two pairs per row. When Data is set,
        /// FilterCondition is dereferenced without a check.
        /// </summary>
        private List<ConsistencyRowDrawData> GetConsistencyRowDrawData()
        {
            var ret = new List<ConsistencyRowDrawData>();
            var data = ConsistencyResultViewModel.Instance.Data;
            if (data == null) return ret;
            var group = data.FilterCondition.GroupInfo;
            var paramRanges = group.ParamRangeInfos;
            var instruments = group.IvdInfos;
            var targetType = group.TargetType;
            foreach (var pr in paramRanges)
            {
                var rowDrawData = new ConsistencyRowDrawData();
                rowDrawData.ParamNamePair = new ParamPair(pr.ParamName, DataDick.GetParamName(pr.ParamName));
                rowDrawData.L1Value = 0.5;
                rowDrawData.L2Value = 0.67f;
                foreach (var ins in instruments)
                {
                    if (targetType == Quavito.Hematology.CommonTypes.TargetValueType.TargetIvdResult && ins.IsTargetIvd)
                        continue;
                    var insPair = new Pair<string, string>(ins.SerialNo, ins.Name);
                    rowDrawData.InstrumentSerialNoPairs.Add(insPair);
                }
                ret.Add(rowDrawData);
            }
            return ret;
        }

        /// <summary>
        /// Builds one column per sample model in collection order, keeping its creation time and
        /// identifier; returns an empty list when there is no data or no sample model.
        /// </summary>
        private List<ConsistencyColumnDrawData> GetConsistencyColumnDrawData()
        {
            var ret = new List<ConsistencyColumnDrawData>();
            var data = ConsistencyResultViewModel.Instance.Data;
            if (data == null) return ret;
            var sampleCol = data.SampleCollectionModel.SampleModel;
            if (sampleCol != null)
            {
                foreach (var sample in sampleCol)
                {
                    var columnDrawData = new ConsistencyColumnDrawData()
                    {
                        AnalysisTime = sample.CreateTime,
                        SampleIdentifier = sample.SampleIdentifier,
                    };
                    ret.Add(columnDrawData);
                }
            }
            return ret;
        }


        /// <summary>
        /// With no data it clears the graph with empty lists and returns before the legend and End
        /// calls. Otherwise it sends the rows and columns, refreshes the legend, then calls End;
        /// point values arrive later through ConsistencyResultNeeded.
        /// </summary>
        private void RefreshConsistencyGraph()
        {
            var data = ConsistencyResultViewModel.Instance.Data;
            var rowDrawData = new List<ConsistencyRowDrawData>();
            var columnDrawData = new List<ConsistencyColumnDrawData>();
            if (data == null)
            {
                consistencyGraphCtrl.RefreshGraphCtrlSummaryDrawData(rowDrawData, columnDrawData);
                return;
            }
            rowDrawData = GetConsistencyRowDrawData();
            columnDrawData = GetConsistencyColumnDrawData();
            consistencyGraphCtrl.RefreshGraphCtrlSummaryDrawData(rowDrawData, columnDrawData);
            RefreshLegends();
            consistencyGraphCtrl.End();
        }

        /// <summary>
        /// The event only needs to carry ids; the ids themselves are not used and the whole graph
        /// is rebuilt.
        /// </summary>
        void OnSampleCollectionAdded(object sender, ConsistencySampleAddEventArgs e)
        {
            if (e == null || e.SampleIds == null) return;
            RefreshConsistencyGraph();
        }

        /// <summary>
        /// Reloads each dirty sample in the cache, then lets the control redraw; a null or empty id
        /// list still causes the redraw.
        /// </summary>
        void OnSampleCollectionDirty(object sender, SampleCollectionDirtyEventArgs e)
        {
            var dirtySampleIds = e.DirtyIds;
            if (dirtySampleIds != null && dirtySampleIds.Count > 0)
            {
                foreach (var sampleId in dirtySampleIds)
                {
                    ConsistencySampleCache.Instance.RefreshObject(sampleId);
                }
            }
            consistencyGraphCtrl.RefreshConsistencyGraph();

        }

        /// <summary>
        /// Cache events may come from another thread; BeginInvoke queues this same handler on the
        /// UI thread and returns without waiting.
        /// </summary>
        void OnSampleDtoArrived(object sender, ObjectArrivedArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ObjectArrivedArgs>(OnSampleDtoArrived), sender, e);
                return;
            }
            consistencyGraphCtrl.RefreshConsistencyGraph();
        }

        /// <summary>
        /// Same UI-thread marshaling as OnSampleDtoArrived, for the end of a cache query.
        /// </summary>
        void OnQueryCompletedEvt(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(OnQueryCompletedEvt), sender, e);
                return;
            }
            consistencyGraphCtrl.RefreshConsistencyGraph();
        }


        /// <summary>
        /// Answers the control's request for point data. For each instrument to plot (the target
        /// one left out under TargetIvdResult), each requested row and each requested column, it
        /// looks up the parameter name and sample id through the request's pairs. A cached sample
        /// with data for that instrument yields one entry per test; otherwise a placeholder entry
        /// is added. For example 2 instruments, 3 parameters and 4 samples with one test each give
        /// 24 entries.
        /// </summary>
        void OnConsistencyResultNeeded(object sender, ConsistencyResultNeededEventArgs e)
        {
            var curCondition = GetCurFilterCondition();

            var targetType = curCondition.GroupInfo.TargetType;
            var serialNos = new List<string>();
            if (targetType == Quavito.Hematology.CommonTypes.TargetValueType.TargetIvdResult)
            {
                serialNos = curCondition.GroupInfo.IvdInfos.Where(p => !p.IsTargetIvd).Select(p => p.SerialNo).ToList();
            }
            else
            {
                serialNos = curCondition.GroupInfo.IvdInfos.Select(p => p.SerialNo).ToList();
            }

            var sampleIds = e.SampleIdentifierPairs;
            var paramNames = e.ParamNamePairs;

            var rows = paramNames.Select(p => p.First).ToList();
            var columns = sampleIds.Select(p => p.First).ToList();

            foreach (var serialNo in serialNos)
            {
                foreach (var row in rows)
                {
                    var paramName = paramNames.FirstOrDefault(p => p.First == row).Second;

                    foreach (var column in columns)
                    {
                        var sampleId = sampleIds.FirstOrDefault(p => p.First == column).Second;
                        // The cache returns a general object; it is cast to the consistency sample
                        // type, and a sample not yet cached is null and gets a placeholder.
                        var sample = (ConsistencySampleDto)ConsistencySampleCache.Instance.GetObject(sampleId);
                        if (sample != null && sample.TestData.ContainsKey(serialNo))
                        {
                            var testDto = sample.TestData[serialNo];
                            var curTest = testDto.CurTest;
                            var results = testDto.Results;
                            var infos = testDto.AnalyseInfos;
                            if (results != null)
                            {
                                // Every test of the instrument produces one entry; a test with no
                                // result for this parameter becomes a placeholder.
                                foreach (var item in results)
                                {
                                    var testName = item.Key;
                                    var result = new ConsistencyDrawNeededData();
                                    // Non-critical exceptions are logged and swallowed, and the
                                    // entry is still added below with only what its constructor
                                    // set; critical ones are rethrown.
                                    try
                                    {
                                        var currentResult = GetConvertedConsistencyResult(results[testName].ToArray(), paramName);
                                        if (currentResult != null)
                                        {
                                            result.CurrentColumnIndex = column;
                                            result.SampleIdentifier = sampleId;
                                            result.CurrentRowIndex = row;
                                            result.ParamName = paramName;
                                            result.InstrumentSerialNo = serialNo;

                                            // Only the instrument's current test is marked as the
                                            // linked point, so the other tests appear as unlinked
                                            // points in the same cell.
                                            result.PointDrawData.IsLinkPoint = (testName == curTest);
                                            result.PointDrawData.Result = currentResult.Result;
                                            result.PointDrawData.AbsoluteFmt = ParamResultHelper.GetResultFormat(currentResult.ParamName, currentResult.Unit);
                                            result.PointDrawData.PercentFmt = DeviationPercentFmt;
                                            // Analysis time and tester are filled only when the
                                            // test has an analysis info entry.
                                            if (infos.ContainsKey(testName))
                                            {
                                                result.PointDrawData.AnalysisTime = infos[testName].AnalysisTime;
                                                result.PointDrawData.Tester = infos[testName].Tester;
                                            }
                                            // The filter's target type is cast to the service enum
                                            // that GetTargetValue takes.
                                            var targetValue = GetConvertedTargetValue(curCondition, (Quavito.Hematology.LabXpertServices.TargetValueType)targetType, sample, paramName);
                                            result.PointDrawData.TargetValue = targetValue == null ? (double?)null : targetValue.Result;
                                            result.PointDrawData.Deviation = currentResult.Deviation;
                                            result.PointDrawData.OffsetValue = targetValue == null ? (double?)null : targetValue.OffSetValue;
                                            result.PointDrawData.OutOfCtrlUpLimit = targetValue == null ? (double?)null : targetValue.Upper;
                                            result.PointDrawData.OutOfCtrlDowmLimit = targetValue == null ? (double?)null : targetValue.Low;
                                            // Without a target value, target, offset and limits
                                            // stay null, deviation is typed as absolute and the
                                            // section range as None.
                                            result.PointDrawData.DeviationType = TransOffsetType(targetValue == null ? OffsetType.AbsoluteVal : targetValue.DeviationType);
                                            result.PointDrawData.ParamSectionRangeType = TransParamSectionRangeType(targetValue == null ? ParamComputeResultSectionRangeType.None : targetValue.ComputeResultSectionRangeType);
                                        }
                                        else
                                        {
                                            result = FillVirtualPointNeededDatas(serialNo, row, column, paramName, sampleId);
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        GenericLogger<ExceptionLogger>.RecordInfo(exp);
                                        if (ExceptionHelper.IsCritialException(exp)) throw;
                                    }
                                    e.ConsistencyDrawNeededDatas.Add(result);
                                }
                            }
                        }
                        else
                        {
                            var result = FillVirtualPointNeededDatas(serialNo, row, column, paramName, sampleId);

                            e.ConsistencyDrawNeededDatas.Add(result);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A placeholder keeps the cell's row, column, parameter, sample and instrument but has
        /// null PointDrawData, so the control still gets one entry for each cell.
        /// </summary>
        private ConsistencyDrawNeededData FillVirtualPointNeededDatas(string serialNo, int rowIndex, int columnIndex, string paramName, string sampleIdentifier)
        {
            var result = new ConsistencyDrawNeededData()
            {
                CurrentColumnIndex = columnIndex,
                SampleIdentifier = sampleIdentifier,
                CurrentRowIndex = rowIndex,
                ParamName = paramName,
                InstrumentSerialNo = serialNo,
                PointDrawData = null
            };
            return result;
        }

        /// <summary>
        /// For IvdsMeanValue it takes the sample's mean result for the parameter. Otherwise it uses
        /// the first instrument flagged as target and reads that instrument's current test. It
        /// returns null when there is no target instrument, no test data for it, no current test,
        /// or no results for that test.
        /// </summary>
        private ConsistencyParamComputeResult GetTargetValue(ConsistencyFilterCondition filterCondition, TargetValueType targetValueType, ConsistencySampleDto sample, string paramName)
        {
            if (targetValueType == TargetValueType.IvdsMeanValue)
            {
                return sample.MeanResults.FirstOrDefault(p => p.ParamName == paramName);
            }
            var targetSerialNo = filterCondition.GroupInfo.IvdInfos.FirstOrDefault(p => p.IsTargetIvd);
            if (targetSerialNo == null) return null;
            var serialNo = targetSerialNo.SerialNo;
            var tests = sample.TestData;
            if (tests == null || !tests.ContainsKey(serialNo)) return null;
            var testResult = tests[serialNo];
            if (testResult == null) return null;
            var curTest = testResult.CurTest;
            if (string.IsNullOrEmpty(curTest) || !testResult.Results.ContainsKey(curTest)) return null;
            var results = testResult.Results[curTest];
            return results.FirstOrDefault(p => p.ParamName == paramName);
        }

        /// <summary>
        /// Unit conversion is applied only to a found target value; a missing one stays null.
        /// </summary>
        private ConsistencyParamComputeResult GetConvertedTargetValue(ConsistencyFilterCondition filterCondition, TargetValueType targetValueType, ConsistencySampleDto sample, string paramName)
        {
            var ret = GetTargetValue(filterCondition, targetValueType, sample, paramName);
            if (ret == null) return null;
            ConvertConsistencyResultToCurrentUnit(ret);
            return ret;
        }

        /// <summary>
        /// Picks the first result for the parameter and converts it to the current unit; returns
        /// null when the parameter is absent.
        /// </summary>
        private ConsistencyParamComputeResult GetConvertedConsistencyResult(ConsistencyParamComputeResult[] paramResults, string paramName)
        {
            var result = paramResults.FirstOrDefault(p => p.ParamName == paramName);
            if (result == null) return null;
            ConvertConsistencyResultToCurrentUnit(result);
            return result;
        }

        private ConsistencyOffsetType TransOffsetType(OffsetType offset)
        {
            if (!OffsetTypeDic.ContainsKey(offset))
                return ConsistencyOffsetType.None;
            return OffsetTypeDic[offset];
        }

        private ConsistencyGraphCtrlComputeResultSectionRangeType TransParamSectionRangeType(ParamComputeResultSectionRangeType srcType)
        {
            if (!ParamSectionRangeTypeDic.ContainsKey(srcType))
                return ConsistencyGraphCtrlComputeResultSectionRangeType.None;
            return ParamSectionRangeTypeDic[srcType];
        }

        #endregion

        #region CommandMenu

        /// <summary>
        /// Only delete and export are offered as commands for this panel.
        /// </summary>
        public override List<CommandMenuItem> GetMenus()
        {
            return new List<CommandMenuItem>() { lxmDelete, lxmExport };
        }

        /// <summary>
        /// Deletes the sample of the selected column; it does nothing when no column is selected or
        /// the column has no draw data.
        /// </summary>
        void OnDeleteClick(object sender, EventArgs e)
        {
            var column = consistencyGraphCtrl.GetSelectedColumn();
            if (column == null) return;
            if (column.ColumnDrawData == null) return;
            HandleDeleteSample(new List<string>() { column.ColumnDrawData.SampleIdentifier });
        }

        void OnEditClick(object sender, EventArgs e)
        {
        }

        void OnPrintClick(object sender, EventArgs e)
        {
        }

        void OnPreviewClick(object sender, EventArgs e)
        {
        }

        void OnArchiveClick(object sender, EventArgs e)
        {
        }

        void OnSampleDetailClick(object sender, EventArgs e)
        {
        }

        void OnExportClick(object sender, EventArgs e)
        {
            HandleExport();
        }

        #endregion

        #region Events

        /// <summary>
        /// Removes the subscriptions first, so a second call does not add the handlers twice. The
        /// singleton sources keep a reference to this panel until UnRegisterEvents runs.
        /// </summary>
        void RegisterEvents()
        {
            UnRegisterEvents();

            ConsistencySampleCache.Instance.ObjectArrivedEvt += OnSampleDtoArrived;
            ConsistencySampleCache.Instance.QueryCompletedEvt += OnQueryCompletedEvt;
            ConsistencyResultViewModel.Instance.SampleCollectionChanged += OnSampleCollectionChanged;
            ConsistencyResultViewModel.Instance.SampleCollectionAdded += OnSampleCollectionAdded;
            ConsistencyResultViewModel.Instance.SampleCollectionDirty += OnSampleCollectionDirty;
            consistencyGraphCtrl.ConsistencyResultNeeded += OnConsistencyResultNeeded;
        }

        /// <summary>
        /// Removing a handler that was never added has no effect, so this can run before any
        /// registration.
        /// </summary>
        void UnRegisterEvents()
        {
            ConsistencySampleCache.Instance.ObjectArrivedEvt -= OnSampleDtoArrived;
            ConsistencySampleCache.Instance.QueryCompletedEvt -= OnQueryCompletedEvt;
            ConsistencyResultViewModel.Instance.SampleCollectionChanged -= OnSampleCollectionChanged;
            ConsistencyResultViewModel.Instance.SampleCollectionAdded -= OnSampleCollectionAdded;
            ConsistencyResultViewModel.Instance.SampleCollectionDirty -= OnSampleCollectionDirty;
            consistencyGraphCtrl.ConsistencyResultNeeded -= OnConsistencyResultNeeded;

        }

        /// <summary>
        /// The legend image is drawn at the label's size, so it must be redrawn whenever the
        /// anchored label resizes.
        /// </summary>
        private void OnLblLegendSizeChanged(object sender, EventArgs e)
        {
            RefreshLegends();
        }



        /// <summary>
        /// Asks the graph control for a legend bitmap that matches the label's current size.
        /// </summary>
        private void RefreshLegends()
        {
            lblLegend.Image = consistencyGraphCtrl.GetLegendImage(lblLegend.Size);
        }

        #endregion

        /// <summary>
        /// Detaches from the singleton cache and view model, which would otherwise keep calling
        /// this panel after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            UnRegisterEvents();
        }
    }
}
