/*
 * Displays a sample list as a virtual-mode grid with one row per sample id, and a bar of tabs that
 * each choose a set of columns. The grid stores no cell data: each row's Tag holds a sample id,
 * and OnDgvSheetCellValueNeeded fetches that id's fields from DelayTableDisplayFieldsCache. Rows
 * whose fields are not cached yet are recorded and repainted once the cache reports arrival or
 * query completion. Row order is the id list that SampleKeyIds.GetOrderList returns for
 * currentOrder, so every rebuild, insert and index lookup must use that same list to keep rows and
 * ids aligned. Tabs and columns come from SampleViewConfigHelper, and the built-in column table
 * supplies each column's value and default width. Events subscribed in the constructor and in
 * SetModel are removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Linq;

using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;
using System.Linq.Expressions;
using Quavito.Hematology.Logger;
using LabXpertDmuClient.Properties;
using System.Drawing.Imaging;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Implements IReportOperateTarget by forwarding Reports to the target given to the
    /// constructor, so this plate can itself be handed on as a report target, for example to
    /// ListViewTabSetup.
    /// </summary>
    public class CustomizableSampleSheetPlate : SampleCollectionPlateBase, IReportOperateTarget
    {
        /// <summary>
        /// Setup runs in a fixed order: controls first, then the built-in column table, then tabs
        /// and columns (whose widths call into that table), then grid styling, and finally the
        /// event subscriptions.
        /// </summary>
        public CustomizableSampleSheetPlate(IReportOperateTarget srcReportTarget)
        {
            // Creates dgvSheet, tipsControl and the other designer controls; the lines below
            // dereference them, so this must run first.
            InitializeComponent();

#region Initialize builtin functions
            // Reports reads reportTarget, and SetTabMenuItems and SetColumns below depend on
            // Reports, so the target has to be stored before them.
            this.reportTarget = srcReportTarget;
            this.tipsControl.ReportTarget = this.reportTarget;

            // Keys are column type names, matched against ColumnTagAnnotation.ListColumnType. In
            // each entry, the first delegate produces the cell value from a sample's
            // TableDisplayFields and the active report types, and the second gives the width
            // BindingListCols uses when no saved width exists.
            functions = Quavito.Hematology.Utility.CollectionAdditory.CreateDictionary<string, ListColumnFunctions>(
                "SampleState",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return UIHelper.GetStateImage(displayField, reportTypes);
                    },
                    () =>
                    {
                        // Each width getter returns the larger of its fixed fallback and the
                        // measured header text plus 20 pixels; see GetColumnDefaultWidth.
                        return GetColumnDefaultWidth(ListColumnNames.SampleState, 80);
                    }),
                "Flag",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return UIHelper.GetSampleAlertFlag(displayField, reportTypes);

                    },
                    () =>
                    {
                        return GetColumnDefaultWidth(ListColumnNames.Flag, 60);
                    }),
                "Time",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        // Time shows date and time through SwitchDateTimeFormat, whereas TestDate
                        // further down shows only the short date of the same CreateTime.
                        return UIHelper.SwitchDateTimeFormat(displayField.SampleInfo.CreateTime, false);
                    },
                    () =>
                    {
                        return GetColumnDefaultWidth("Time", 80);
                    }),
                "InstrumentName",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return UIHelper.GetTableDisplayInstrumentName(displayField, reportTypes);
                    },
                    () =>
                    {
                        return GetColumnDefaultWidth("InstrumentName", 100);
                    }),
                "RepeatResultNum",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return UIHelper.GetTableDisplayRepeatNo(displayField, reportTypes);
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("RepeatResultNum", 60);
                     }),
                "SampleId",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return displayField.SampleID;
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("SampleId", 100);
                     }),
                "SerialNo",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return displayField.SampleInfo.SerialNumber;
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("SerialNo", 80);
                     }),
                "SampleType",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return displayField.SampleInfo.SpecimenType;
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("SampleType", 70);
                     }),
                "RefGroup",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return displayField.SampleInfo.RefGroup;
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("RefGroup", 80);
                     }),
                "SampleTime",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        // SampleTime is nullable, and a missing value shows as an empty cell
                        // instead of a formatted date.
                        return displayField.SampleInfo.SampleTime == null ? string.Empty : UIHelper.SwitchDateTimeFormat(displayField.SampleInfo.SampleTime.Value, false);
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("SampleTime", 80);
                     }),
                "DeliveryTime",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        // SubmissionTime is nullable, and null gives an empty string, as
                        // SampleTime does.
                        return displayField.SampleInfo.SubmissionTime == null ? string.Empty : UIHelper.SwitchDateTimeFormat(displayField.SampleInfo.SubmissionTime.Value, false);
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("DeliveryTime", 80);
                     }),
                "Sender",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return displayField.SampleInfo.Submiter;
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("Sender", 80);
                     }),
                "TestDate",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return displayField.SampleInfo.CreateTime.ToShortDateString();
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("TestDate", 100);
                     }),
                "Tester",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return UIHelper.GetTableDisplayTesters(displayField, reportTypes);
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("Tester", 80);
                     }),
                "Auditer",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return UIHelper.GetAllReportAuditers(displayField, reportTypes);
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("Auditer", 80);
                     }),
                "AuditTime",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return UIHelper.GetAllReportAuditTime(displayField, reportTypes);
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("AuditTime", 80);
                     }),
                "Comment",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return UIHelper.GetAllReportRemarks(displayField, reportTypes);
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("Comment",150);
                     }),
                "PatientName",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        // The name is built from two fields, first name and last name, by
                        // GenerateNameStr.
                        return UIHelper.GenerateNameStr(displayField.PatientInfo.PatientName, displayField.PatientInfo.PatientLastName);
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("PatientName", 80);
                     }),
                "Gender",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return displayField.PatientInfo.Gender;
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("Gender", 60);
                     }),
                "Age",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return UIHelper.GetAgeString(displayField.PatientInfo);
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("Age", 60);
                     }),
                "Birthday",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        // A null birthday gives an empty cell; otherwise only the short date part
                        // is shown.
                        return displayField.PatientInfo.Birthday == null ? string.Empty : displayField.PatientInfo.Birthday.Value.ToShortDateString();
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("Birthday", 80);
                     }),
                "PatientID",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return displayField.PatientInfo.PatientID;
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("PatientID", 80);
                     }),
                "PatientType",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return displayField.PatientInfo.PatientType;
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("PatientType", 80);
                     }),
                "BloodMode",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return UIHelper.GetTableDisplayBloodModes(displayField, reportTypes);
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("BloodMode", 70);
                     }),
                "SampleMode",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return UIHelper.GetTableDisplaySampleModes(displayField, reportTypes);
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("SampleMode", 70);
                     }),
                "AnalysisMode",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return UIHelper.GetTableDisplayAnalyzeModes(displayField, reportTypes);
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("AnalysisMode", 70);
                     }),
                "Dept",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return displayField.PatientInfo.Department;
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("Dept", 60);
                     }),
                "PatArea",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return displayField.PatientInfo.PatientArea;
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("PatArea", 60);
                     }),
                "BedNo",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return displayField.PatientInfo.BedNo;
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("BedNo", 60);
                     }),
                "ChargeType",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return displayField.PatientInfo.ChargeType;
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("ChargeType", 70);
                     }),
                "TubePos",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        // The tube position text depends on the active report types as well as on
                        // the sample's TubePositions.
                        return UIHelper.GetTubePosString(displayField.TubePositions, reportTypes);
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("TubePos", 70);
                     }),
                "Diagnose",
                new ListColumnFunctions(
                    (displayField, reportTypes) =>
                    {
                        return displayField.PatientInfo.Diagnosis;
                    },
                     () =>
                     {
                         return GetColumnDefaultWidth("Diagnose", 100);
                     }));
#endregion

            // SetTabMenuItems fills tabMenuMap and fixedCols, and SetColumns then picks a tab from
            // that map and builds the grid columns, so these two calls must keep this order.
            SetTabMenuItems();
            SetColumns();

            #region Change styles.
            // UnifyUI is switched off so that the header, row and selection styles set below take
            // effect on this grid.
            dgvSheet.UnifyUI = false;
            dgvSheet.ColumnHeadersHeight = 43;
            dgvSheet.RowTemplate.Height = 30;
            dgvSheet.ColumnHeadersDefaultCellStyle.BackColor = LabXpertColorTable.Instance.OperatorDgvHeaderColor;
            dgvSheet.RowsDefaultCellStyle.BackColor = Color.White;
            dgvSheet.AlternatingRowsDefaultCellStyle.BackColor = LabXpertColorTable.Instance.OperatorDgvAltRowBackColor;
            // Selection background for the whole grid. SetCellColor copies alarm colors into the
            // selection colors so that alarms stay visible on a selected row.
            dgvSheet.DefaultCellStyle.SelectionBackColor = Color.FromArgb(0xB8, 0xD4, 0xE2);
            dgvSheet.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            // Three pixels of top padding together with TopLeft alignment sit text slightly below
            // the top of the 30-pixel rows.
            dgvSheet.DefaultCellStyle.Padding = new Padding(0, 3, 0, 0);
            #endregion
            // The fold button starts in the saved collapsed state. OnListViewConfigChanged keeps
            // it in sync afterwards.
            this.btnFolding.IsFold = SampleViewConfigHelper.Instance.IsDetailPlateCollapsed;

#region Register events
            // OnSampleCollectionChanged and OnColumnHeaderMouseClick detach this handler while
            // they rebuild rows, so mass row changes don't run the edit and selection logic in
            // OnRowEnter.
            this.dgvSheet.RowEnter += OnRowEnter;
            this.dgvSheet.Scroll += OnScrollEventHandler;
            // Needed because the grid is in virtual mode: every visible cell asks for its value
            // through this event.
            this.dgvSheet.CellValueNeeded += OnDgvSheetCellValueNeeded;
            this.dgvSheet.CellPainting += OnDgvSheetCellPainting;
            this.dgvSheet.CellFormatting += OnResultDgvCellFormatting;
            this.dgvSheet.ColumnWidthChanged += OnDgvSheetColumnWidthChanged;
            this.lblState.BackColor = LabXpertColorTable.Instance.NoOperateHintColor;
            this.lblState.Font = new Font(ThemeManager.Instance.ContentFont, FontStyle.Bold);
            this.dgvSheet.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            // These cache events may be raised off the UI thread, so their handlers re-post
            // themselves with BeginInvoke.
            DelayTableDisplayFieldsCache.Instance.ObjectArrivedEvt += OnTableDisplayFieldsArrived;
            DelayTableDisplayFieldsCache.Instance.QueryCompletedEvt += OnQueryCompletedEvt;
            // The singleton events below hold references to this control until Dispose removes
            // them.
            SampleViewConfigHelper.Instance.ColumnWidthChanged += OnColumnWidthChanged;
            ConfigProvider.ConfigUpdated += OnListViewConfigChanged;
            AnalyzerCfgModel.Instance.AnalyzerChanged += OnAnalyzerChanged;
            ParamUnitMannager.Instace.UnitChanged += OnUnitChanged;

            // Pushes the tab display configuration for the current report types into the config
            // helper.
            SampleViewConfigHelper.Instance.UpdateListPlateTabDisplayConfig(new ReportListViewConfigTarget(this.Reports));
#endregion
        }

        /// <summary>
        /// Fixed to ListView, and used as the key under which the sort column and direction are
        /// saved and loaded.
        /// </summary>
        private SampleViewType ViewType { get { return SampleViewType.ListView; } }

        #region IReportOperateTarget implement
        /// <summary>
        /// Report types this list shows, taken from the constructor's target. Without a target it
        /// returns a new empty list on each call, which filters every report out of the cells.
        /// </summary>
        public List<ReportType> Reports
        {
            get
            {
                if (this.reportTarget != null)
                {
                    return this.reportTarget.Reports;
                }

                return new List<ReportType>();
            }
        }
        #endregion

        public CustomizableSampleSheetPlate(SampleViewType viewType) { }

        /// <summary>
        /// Rebuilds tabs and columns from the current configuration.
        /// </summary>
        public override void SetSheetPlateMenuItems()
        {
            // try to reload the tab if selected tab was hidden.
            latestSelectedTab = string.Empty;
            // With latestSelectedTab cleared, SetColumns falls through to the default tab for the
            // report types, or else the first tab.
            RefreshListView();
        }
        public override void LoadCtrlsText()
        {
            // Base text first, then the history button text, which the base class does not set.
            base.LoadCtrlsText();

            btnHistoryResultCmd.Text = ResManager.GetStrOrId("IDS_MENU_HISTORY_TREND");
        }
        /// <summary>
        /// Red styling for serious alarms; FreshTipType repaints the label only when the tip type
        /// changes.
        /// </summary>
        internal override void FreshTipSerious()
        {
            FreshTipType(TipType.Red);
        }

        /// <summary>
        /// Yellow styling for warnings, using the same change-only logic as FreshTipSerious.
        /// </summary>
        internal override void FreshTipWarning()
        {
            FreshTipType(TipType.Yellow);
        }

        /// <summary>
        /// Shows a one-line alarm summary under the grid, but only when the model has urgency
        /// samples and the urgency-first display option is on. In every other case the label is
        /// hidden.
        /// </summary>
        public override void SetAlarmModel(AlarmSampleModel model)
        {
            if (model == null || !model.HasUrgencySample())
            {
                this.lblAlarmTip.Visible = false;
                return;
            }

            if (!DisplayConfigHelper.Instance.IsUrgencySampleFirst)
            {
                this.lblAlarmTip.Visible = false;
                return;
            }

            // Runs before the text is built so that the label's tip type is set ahead of the new
            // text.
            FreshTip(model);
            string colon = ResManager.GetString("IDS_COLON");
            // Each nonzero count adds a segment of the form text, colon, count, then two spaces.
            // For example, 2 critical, 0 TAT timeouts and 1 TAT warning give the critical segment
            // followed by the warning segment, then the emergency text.
            string tip = string.Empty;
            if (model.DangerSamplesCount > 0)
            {
                tip += string.Format("{0}{1}{2}  ", ResManager.GetStrOrId("IDS_ALERT_SAMPLE_CRITICAL_VALUE"), colon, model.DangerSamplesCount.ToString());
            }
            if (model.TATAlarmSamplesCount > 0)
            {
                tip += string.Format("{0}{1}{2}  ", ResManager.GetStrOrId("IDS_ALERT_SAMPLE_TAT_TIMEOUT"), colon, model.TATAlarmSamplesCount.ToString());
            }
            if (model.TATWarningSamplesCount > 0)
            {
                tip += string.Format("{0}{1}{2}  ", ResManager.GetStrOrId("IDS_ALERT_SAMPLE_TAT_WARNING"), colon, model.TATWarningSamplesCount.ToString());
            }

            // The emergency-sample text comes from the base class and is always appended, whether
            // or not the counts above added anything.
            tip += GetEmergencySamplesAlarmTip(model, colon);
            this.lblAlarmTip.Text = tip;
            this.lblAlarmTip.Visible = true;
        }

        /// <summary>
        /// Moves the collection and state event handlers from the old model to the new one, so a
        /// model that is swapped out stops updating this grid. Rows are not rebuilt here for a
        /// non-null model; OnSampleCollectionChanged does that.
        /// </summary>
        public override void SetModel(ISampleCollectionViewModel model)
        {
            if (collectionModel != null)
            {
                collectionModel.SampleCollectionChanged -= OnSampleCollectionChanged;
                collectionModel.SampleStateChanged -= OnSampleCollectionModelSampleStateChanged;
            }

            if (model != null)
            {
                collectionModel = model;
                collectionModel.SampleCollectionChanged += OnSampleCollectionChanged;
                collectionModel.SampleStateChanged += OnSampleCollectionModelSampleStateChanged;
            }
            else
            {
                collectionModel = null;
                // A null model leaves no data to show, so all rows are removed at once.
                dgvSheet.Rows.Clear();
            }
        }
        /// <summary>
        /// Loads the saved sort column and direction for ViewType. With nothing saved, the column
        /// is empty (which other methods treat as Time) and the direction is ascending.
        /// </summary>
        public override void SetSortOrder()
        {
            SampleTabSortOrderItem sortOrderItem = GetSortOrder(this.ViewType);
            curSortColumn = (sortOrderItem == null ? string.Empty : sortOrderItem.CurrentSortColumn);
            currentOrder = (sortOrderItem == null ? SortOrder.Ascending : SampleCollectionPlateBase.ToSortOrder(sortOrderItem.IsAscending));
            FreshSortOrderArrow();
        }
        /// <summary>
        /// Inserts newly arrived samples without rebuilding the grid. Each id is first added to its
        /// group lists in the model and then given a grid row at the position it has in the ordered
        /// id list.
        /// </summary>
        public override void Addsamples(Dictionary<string, SampleGroupType> addDict)
        {
            if (addDict == null || addDict.Count == 0)
            {
                return;
            }

            if (this.collectionModel == null || this.collectionModel.Data == null)
            {
                return;
            }

            bool keyAdded = false;
            foreach (var pair in addDict)
            {
                // The scroll position and selection are read again for every pair, because each
                // insert can shift both.
                int fisrtDisplayRowIndex = this.dgvSheet.FirstDisplayedScrollingRowIndex;
                int selectedRowIndex = GetCurrentRowIndex();
                // Add returns false when the id is already in the target list, so a duplicate
                // never gets a second row.
                keyAdded = Add(collectionModel.Data.SampleKeyIds, pair.Key, pair.Value, GetNewSampleSortOrder());
                if (keyAdded && this.collectionModel.Data != null)
                {
                    int index = GetSampleOrderIndex(pair.Key);
                    // A negative index means the ordered list for currentOrder does not contain
                    // the id, so no row is inserted for it.
                    if (index < 0)
                    {
                        continue;
                    }

                    // In virtual mode only the row and its Tag are needed. Its cells fill in later
                    // through OnDgvSheetCellValueNeeded.
                    this.dgvSheet.Rows.Insert(index, 1);
                    this.dgvSheet.Rows[index].Tag = pair.Key;
                    // When the new row lands at or above the selected row, the view scrolls down
                    // by one so that the rows the user sees stay in place.
                    if (index <= selectedRowIndex)
                    {
                        this.dgvSheet.FirstDisplayedScrollingRowIndex = fisrtDisplayRowIndex + 1;
                    }
                    // With no current row yet, the first row is selected, and SetSelectRow also
                    // makes it the model's current sample.
                    if (selectedRowIndex < 0)
                    {
                        this.SetSelectRow(0);
                    }
                }
            }
        }

        /// <summary>
        /// Switches the status label between the editing color with its hint text and the idle
        /// color with empty text.
        /// </summary>
        public void RefreshMenuBarBackColor(bool editing)
        {
            lblState.BackColor = editing ? LabXpertColorTable.Instance.OperateHintColor : LabXpertColorTable.Instance.NoOperateHintColor;
            lblState.Text = editing ? ResManager.GetStrOrId("IDS_SAMPLE_RESULT_EDITTING") : string.Empty;
        }

        /// <summary>
        /// Returns -1 when the grid has no current row.
        /// </summary>
        internal int GetCurrentRowIndex()
        {
            int selectedRowIndex = -1;
            if (this.dgvSheet.CurrentRow != null)
            {
                selectedRowIndex = this.dgvSheet.CurrentRow.Index;
            }
            return selectedRowIndex;
        }

        /// <summary>
        /// The model must accept the id first; only then is the grid's current cell moved to that
        /// sample's row. collectionModel must not be null here.
        /// </summary>
        internal override bool SetCurSample(string id)
        {
            if (!collectionModel.SetCurrentSample(id, true))
            {
                return false;
            }

            SetCurrentCell();
            return true;
        }

        /// <summary>
        /// Asks the cache to reload the current sample's fields; when they arrive,
        /// OnTableDisplayFieldsArrived repaints the grid.
        /// </summary>
        internal override void RefreshCurSample()
        {
            DelayTableDisplayFieldsCache.Instance.RefreshObject(collectionModel.CurSampleId);
        }

        /// <summary>
        /// Uses the dictionary as a set of ids, with empty strings as values, so rows with empty
        /// Tags and repeated ids are skipped. The order follows SelectedRows, not the grid.
        /// </summary>
        internal override System.Collections.Generic.Dictionary<string, string> GetsSelectedSampleIDs()
        {
            DataGridViewSelectedRowCollection selectedRows = this.dgvSheet.SelectedRows;
            var dict = new Dictionary<string, string>();
            foreach (DataGridViewRow row in selectedRows)
            {
                string id = (string)row.Tag;
                if (!string.IsNullOrEmpty(id) && !dict.ContainsKey(id))
                {
                    dict.Add(id, string.Empty);
                }
            }
            return dict;
        }

        /// <summary>
        /// Keyed by row index, which is unique per row, so the ids come out in top-to-bottom grid
        /// order whatever order the rows were selected in.
        /// </summary>
        internal override System.Collections.Generic.List<string> GetsSortedSelectedSampleIDs()
        {
            DataGridViewSelectedRowCollection selectedRows = this.dgvSheet.SelectedRows;
            var dict = new Dictionary<int, string>();
            foreach (DataGridViewRow row in selectedRows)
            {
                string id = (string)row.Tag;
                if (!string.IsNullOrEmpty(id))
                {
                    dict.Add(row.Index, id);
                }
            }
            var sortedResult = from n in dict orderby n.Key select n.Value;
            return sortedResult.ToList();
        }

        /// <summary>
        /// No sort column means the default Time order. ChangeColNameToOrderField throws for column
        /// names outside its seven mapped ones.
        /// </summary>
        internal override Quavito.Hematology.CommonTypes.SampleOrderField GetCurSampleOrder()
        {
            if (string.IsNullOrEmpty(curSortColumn))
            {
                return SampleOrderField.Time;
            }

            return ChangeColNameToOrderField(curSortColumn);
        }

        /// <summary>
        /// The sort arrow is refreshed again after loading because the columns and sort state may
        /// have been set before the control was shown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            FreshSortOrderArrow();
        }

        /// <summary>
        /// With no current row, shows a hint at the cursor and returns false, leaving sampleId
        /// empty.
        /// </summary>
        protected override bool GetCurSampleIdFromUI(out string sampleId)
        {
            sampleId = string.Empty;
            DataGridViewRow row = null;
            row = dgvSheet.CurrentRow;
            if (row == null)
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SELECT_SAMPLE_FIRST");
                return false;
            }
            sampleId = (string)row.Tag;
            return true;
        }

        /// <summary>
        /// Formats result cells after OnDgvSheetCellValueNeeded has supplied the raw value.
        /// Dictionary parameters are converted to the currently selected unit, and custom
        /// parameters are formatted as stored. Both kinds get the hint prefix and the high or low
        /// alarm color.
        /// </summary>
        protected void OnResultDgvCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            ColumnTagAnnotation columnTag = dgvSheet.Columns[e.ColumnIndex].Tag as ColumnTagAnnotation;
            string sampleId = (string)dgvSheet.Rows[e.RowIndex].Tag;
            // Rows without an id and columns without a ColumnTagAnnotation, such as the hidden
            // placeholder column, are left to the default formatting.
            if (string.IsNullOrEmpty(sampleId) || columnTag == null) return;

            List<ReportType> reportTypes = this.Reports;
            TableDisplayFields sampleFields = DelayTableDisplayFieldsCache.Instance.GetObject(sampleId) as TableDisplayFields;
            // Only parameters from reports whose type is currently shown are searched, which is
            // the same filter OnDgvSheetCellValueNeeded uses.
            var parameters = sampleFields == null ? null : from r in sampleFields.Reports where reportTypes.Contains(r.Type) from p in r.Parameters select p;
            ParamModel param = parameters == null ? null : parameters.FirstOrDefault(p => string.Equals(p.Name, columnTag.ListColumnType));
            // Dictionary parameters always return here, even when the value is not a double, so
            // that they never fall through to the custom-parameter match below.
            if (param != null && DictionaryServiceOP.ParamIdsMap.ContainsKey(columnTag.ListColumnType))
            {
                if (e.Value is double)
                {
                    string toUnit = ParamUnitMannager.Instace.GetCurrentParamUnit(param.Name);
                    // Converts param.Result from the unit it was stored in to the unit now
                    // selected for that parameter, and the format string is chosen for that target
                    // unit.
                    object value = UnitConvertor.ConvertParamValue(DictionaryServiceOP.UnitConvertInfos, param.Name, param.Result, param.Unit, toUnit, param.Result);
                    string fmt = ParamResultHelper.GetResultFormat(param.Name, toUnit);
                    FormatParamResultCell(e, sampleFields, value, param.HintResult, fmt);
                }
                return;
            }

            // An empty array stands in for missing custom parameters, so FirstOrDefault returns
            // null rather than throwing.
            var customs = (sampleFields == null || sampleFields.CustomParameters == null) ? new ParamModel[0] : sampleFields.CustomParameters;
            // Custom parameter columns are identified by the internal name derived from the
            // parameter name, not by the raw name.
            ParamModel custom = customs.FirstOrDefault(p => string.Equals(SampleViewConfigHelper.GetCustomInternalName(p.Name), columnTag.ListColumnType));
            if (custom != null)
            {
                string fmt = ParamResultHelper.GetResultFormat(custom);
                FormatParamResultCell(e, sampleFields, custom.Result, custom.HintResult, fmt);
            }
        }

        /// <summary>
        /// Tab widths come from measured text, so they must be recalculated when the font changes.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            RefreshTabWidth();
        }

        internal override void SelectNextSample()
        {
            base.SelectNextSample(this.dgvSheet);
        }

        /// <summary>
        /// An empty sort column falls back to "Time", the same default GetCurSampleOrder uses.
        /// </summary>
        private static string GetSortColumnNameOrDefualt(string sortColumn)
        {
            if (!string.IsNullOrEmpty(sortColumn))
            {
                return sortColumn;
            }
            return "Time";
        }
        /// <summary>
        /// Creates one tab item for each configured tab and adds the add-tab button after them.
        /// Each item's Tag holds that tab's column list, and the item is stored in tabMenuMap under
        /// the tab name. If any step throws, result stays false and the finally block logs the
        /// failure before the exception propagates.
        /// </summary>
        private void SetTabMenuItems()
        {
            bool result = false;
            try
            {
                var readOnlyView = new ReportListViewConfigTarget(Reports);
                List<ListViewListPlateTabItem> selectedTabs = SampleViewConfigHelper.Instance.PrepareListPlateDisplayTabSet(readOnlyView);
                // Fixed columns are read once here and are put in front of every tab's own columns
                // by BindingListCols.
                this.fixedCols = SampleViewConfigHelper.Instance.PrepareFixedDisplayCols(readOnlyView);

                this.lxmbSampleList.ScrollStyle = MRCommandBarScrollStyle.SingleStep;
                // Callers clear the bar's items before calling this, so the map is cleared too and
                // stays in step with the bar.
                this.tabMenuMap.Clear();
                foreach (ListViewListPlateTabItem tab in selectedTabs)
                {
                    // Compares the resolved display texts, so a tab is recognised as the reagent
                    // tab by its shown name.
                    if (ResManager.GetStrOrId(tab.TabName) == ResManager.GetStrOrId(SampleViewTabNameIds.Reagent))
                    {
                        SampleViewConfigHelper.Instance.TryCorrectReagentName(tab);
                    }

                    LabXpertMenuBarItem menuItem = this.lxmbSampleList.AddCommandItem<LabXpertMenuBarItem>();
                    // BindingListCols later casts this Tag to List<string>, so it must stay a
                    // string list.
                    menuItem.Tag = tab.DisplayCols;
                    menuItem.Name = tab.TabName;
                    // A hidden tab still gets an item and a map entry; only its visibility
                    // reflects the current report types.
                    menuItem.Visible = tab.TabIsShow(new SampleListPlateTabShowCondition(Reports));
                    LabXpertMenuItem ctrlItem = menuItem.GetControl<LabXpertMenuItem>();
                    ctrlItem.BackColor = Color.Transparent;
                    ctrlItem.CheckedBackColor = Color.White;
                    ctrlItem.CheckedBarHeight = 8;
                    ctrlItem.CheckedBarPosition = CheckedBarPositon.Bottom;
                    ctrlItem.CheckedForeColor = Color.FromArgb(76, 83, 93);
                    ctrlItem.ForeColor = Color.FromArgb(76, 83, 93);
                    ctrlItem.HasCount = false;
                    ctrlItem.MinWith = 80;
                    ctrlItem.PageRepeatPrint = false;
                    ctrlItem.Radius = 0;
                    ctrlItem.SepLineColor = Color.FromArgb(203, 205, 204);
                    ctrlItem.SeprateLineStyle = LabXpertMenuItem.SepLineStyle.BothFull;
                    ctrlItem.ShowRetestBD = false;
                    ctrlItem.Size = new Size(100, 38);
                    ctrlItem.Style = MenuItemStyle.Regular;
                    ctrlItem.Text = ResManager.GetStrOrId(tab.TabName);
                    ctrlItem.TextAlign = ContentAlignment.MiddleCenter;
                    ctrlItem.ImageAlign = ContentAlignment.MiddleCenter;
                    ctrlItem.UncheckedBackColor = Color.Transparent;
                    ctrlItem.UnCheckedForeColor = Color.FromArgb(76, 83, 93);
                    ctrlItem.UseMnemonic = false;
                    // The width is set after the text, since NeedWidth depends on it;
                    // RefreshTabWidth repeats this when the font changes.
                    ctrlItem.Width = ctrlItem.NeedWidth;
                    ctrlItem.Click += OnMenuClick;

                    // Dictionary.Add throws on a repeated tab name, so the configuration must not
                    // contain the same tab twice.
                    this.tabMenuMap.Add(tab.TabName, ctrlItem);
                }
                // The add button is created last so it sits after the tabs. It is not put in
                // tabMenuMap, so tab selection never picks it.
                SetAddMenuItem();
                var leftScroller = this.lxmbSampleList.GetBackwardScroller<CommandMenuItem>();
                var rightScroller = this.lxmbSampleList.GetForwardScroller<CommandMenuItem>();
                InitializeSetupMenuBarScroller(leftScroller);
                InitializeSetupMenuBarScroller(rightScroller);
                this.lxmbSampleList.InitializeScrollerContrlsDeepColor();
                result = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!result, "CustomizableSampleSheetPlate.SetTabMenuItems: fail, SampleListViewConfig is null.");
            }
        }

        /// <summary>
        /// Makes every color of a scroller arrow transparent in every state, leaving only its image
        /// visible.
        /// </summary>
        private void InitializeSetupMenuBarScroller(CommandMenuItem scroller)
        {
            scroller.CheckedBackColor = Color.Transparent;
            scroller.CheckedForeColor = Color.Transparent;
            scroller.UnCheckedForeColor = Color.Transparent;
            scroller.AvaiableBackColor = System.Drawing.Color.Transparent;
            scroller.FloatBackColor = System.Drawing.Color.Transparent;
            scroller.FocusBackColor = System.Drawing.Color.Transparent;
            scroller.PressBackColor = System.Drawing.Color.Transparent;
            scroller.InvalidBackColor = System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// Adds the button that opens the tab setup dialog. It uses the same image for all four
        /// states and has no column list in its Tag.
        /// </summary>
        private void SetAddMenuItem()
        {
            LabXpertMenuBarItem menuItem = this.lxmbSampleList.AddCommandItem<LabXpertMenuBarItem>();
            menuItem.Tag = null;
            menuItem.Name = "add_button_for_tabs";
            LabXpertMenuItem ctrlItem = menuItem.GetControl<LabXpertMenuItem>();
            ctrlItem.HasCount = false;
            ctrlItem.Size = new Size(38, 38);
            ctrlItem.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            ctrlItem.AvaiableImg = add_upImage;
            ctrlItem.FloatImg = add_upImage;
            ctrlItem.FocusImg = add_upImage;
            ctrlItem.PressImg = add_upImage;
            ctrlItem.Click += this.OnAddMenuClick;
        }

        /// <summary>
        /// Chooses which tab to show, in this order: the last tab the user selected, if it still
        /// has an entry; then the default tab for the report types, if it is currently shown;
        /// otherwise the first tab whose Name is not empty. It then builds the grid columns for
        /// that tab.
        /// </summary>
        private void SetColumns()
        {
            string defaultSelectedTabName = GetDefaultSelectedTabName();
            // Matches on displayed text; when nothing matches, item is the default pair with a
            // null Key, and the branch below rejects it.
            var item = tabMenuMap.FirstOrDefault(n => n.Value.Text.Equals(ResManager.GetStrOrId(defaultSelectedTabName)));
            bool selectedTabIsOnShow = this.GetListPlateTabItemsOnShow().Contains(item.Key);

            if (!string.IsNullOrEmpty(latestSelectedTab)
                && (this.tabMenuMap.ContainsKey(latestSelectedTab) || this.tabMenuMap.ContainsKey(ResManager.GetStrOrId(latestSelectedTab))))
            {
                // latestSelectedTab may hold either a map key or text that resolves to one, so
                // both forms are tried.
                currentSelectedTab = this.tabMenuMap.ContainsKey(latestSelectedTab) ? this.tabMenuMap[latestSelectedTab] : this.tabMenuMap[ResManager.GetStrOrId(latestSelectedTab)];
            }
            else if (!string.IsNullOrEmpty(item.Key) && item.Value != null && selectedTabIsOnShow !=false )
            {
                currentSelectedTab = tabMenuMap[item.Key];
            }
            else
            {
                // First throws InvalidOperationException if no tab qualifies.
                currentSelectedTab = tabMenuMap.Values.First(t => !string.IsNullOrEmpty(t.Name));
            }

            if (currentSelectedTab != null)
            {
                BindingListCols(currentSelectedTab, (List<string>)currentSelectedTab.Tag);
            }
        }

        /// <summary>
        /// Default tab for each report type. Only these two types have one, and any other type
        /// leads to an empty name.
        /// </summary>
        private readonly Dictionary<Quavito.Hematology.CommonTypes.ReportType, string> defaultSelectedTabNameDict =
            new Dictionary<Quavito.Hematology.CommonTypes.ReportType, string>()
                {
                    { Quavito.Hematology.CommonTypes.ReportType.BloodRoutine, SampleViewTabNameIds.CBC },
                    { Quavito.Hematology.CommonTypes.ReportType.HbA1c, SampleViewTabNameIds.A1cReportParam },
                };
        
        /// <summary>
        /// Walks ValidReportTypes in order and returns the default tab of the first type that is
        /// both in Reports and in the table. For example, if Reports holds both BloodRoutine and
        /// HbA1c, whichever comes first in ValidReportTypes decides. The result is an empty string
        /// when none match.
        /// </summary>
        public string GetDefaultSelectedTabName()
        {
            string ret = string.Empty;
            foreach (var rt in SampleModelDto.ValidReportTypes)
            {
                if ((Reports.Contains(rt))
                    && (defaultSelectedTabNameDict.ContainsKey(rt)))
                {
                    ret = defaultSelectedTabNameDict[rt];
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Re-reads the tab set from configuration and keeps the names of the tabs that pass the
        /// same visibility check SetTabMenuItems applies to menu items.
        /// </summary>
        private List<string> GetListPlateTabItemsOnShow()
        {
            List<ListViewListPlateTabItem> selectedTabs = SampleViewConfigHelper.Instance.PrepareListPlateDisplayTabSet(new ReportListViewConfigTarget(Reports));
            var tabsShow = selectedTabs.Where(tab => tab.TabIsShow(new SampleListPlateTabShowCondition(Reports))).ToList();
            return tabsShow.Select(n => n.TabName).ToList();
        }

        /// <summary>
        /// Chooses where Add puts a new id in its group list. Sorting by Time or SerialNo always
        /// gives Ascending, any other sort column gives the current direction, and no sort column
        /// gives Ascending.
        /// </summary>
        private SortOrder GetNewSampleSortOrder()
        {
            if (!string.IsNullOrEmpty(curSortColumn))
            {
                if (descendingTimeColumns.Contains(curSortColumn))
                {
                    return SortOrder.Ascending;
                }
                return currentOrder;
            }
            return SortOrder.Ascending;
        }

        /// <summary>
        /// Adds the id to the group list that matches its type, replacing that list on the model
        /// with the updated copy. When urgency samples are not shown first, a non-General id is
        /// also added to General. The result is only the last addition's flag, so in that case it
        /// reports whether General gained the id.
        /// </summary>
        private bool Add(GroupIdsModel model, string id, SampleGroupType type, SortOrder order)
        {
            bool isUrgencySampleFirst = DisplayConfigHelper.Instance.IsUrgencySampleFirst;
            KeyValuePair<bool, string[]> keyAdded = new KeyValuePair<bool, string[]>(false, null);
            switch (type)
            {
                case SampleGroupType.General:
                    keyAdded = Add(model.General.ToArray(), id, order);
                    model.General = keyAdded.Value.ToList();
                    break;
                case SampleGroupType.Danger:
                    keyAdded = Add(model.Danger.ToArray(), id, order);
                    model.Danger = keyAdded.Value.ToList();
                    break;
                case SampleGroupType.TatAlarm:
                    keyAdded = Add(model.TATAlarm.ToArray(), id, order);
                    model.TATAlarm = keyAdded.Value.ToList();
                    break;
                case SampleGroupType.TatWarning:
                    keyAdded = Add(model.TATWarning.ToArray(), id, order);
                    model.TATWarning = keyAdded.Value.ToList();
                    break;
                case SampleGroupType.STAT:
                    keyAdded = Add(model.STAT.ToArray(), id, order);
                    model.STAT = keyAdded.Value.ToList();
                    break;
                case SampleGroupType.ASAP:
                    keyAdded = Add(model.ASAP.ToArray(), id, order);
                    model.ASAP = keyAdded.Value.ToList();
                    break;
                // An unknown type adds nothing here. It still reaches General through the block
                // below when urgency-first is off.
                default:
                    break;
            }
            if (!isUrgencySampleFirst)
            {
                if (type != SampleGroupType.General)
                {
                    keyAdded = Add(model.General.ToArray(), id, order);
                    model.General = keyAdded.Value.ToList();
                }
            }
            return keyAdded.Key;
        }

        /// <summary>
        /// Returns whether the id was added, together with the new array. A null array counts as
        /// empty, and an id already present leaves the order unchanged. Example: ["a","b"] plus "c"
        /// gives ["c","a","b"] for Descending and ["a","b","c"] otherwise.
        /// </summary>
        private KeyValuePair<bool, string[]> Add(string[] array, string id, SortOrder order)
        {
            bool keyAdded = false;
            List<string> keyList = (array != null ? array.ToList() : new List<string>());
            if (!keyList.Contains(id))
            {
                if (order == SortOrder.Descending)
                {
                    keyList.Insert(0, id);
                }
                else
                {
                    keyList.Add(id);
                }
                keyAdded = true;
            }
            return new KeyValuePair<bool, string[]>(keyAdded, keyList.ToArray());
        }

        /// <summary>
        /// Sort columns for which GetNewSampleSortOrder places new samples at the end whatever the
        /// current direction.
        /// </summary>
        private static string[] descendingTimeColumns = { "Time", ListColumnNames.SerialNo };
        /// <summary>
        /// Paints the cell normally and then adds its own vertical separator one pixel in from the
        /// right edge, shortened by one pixel at the top and two at the bottom. For a cell from
        /// x=100 with width 80, the line is drawn at x=179. Setting Handled keeps the grid from
        /// painting the cell again.
        /// </summary>
        private void OnDgvSheetCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            Rectangle cellSize = e.CellBounds;
            using (Pen backPen = new Pen(this.dgvSheet.GridColor))
            {
                e.Paint(cellSize, e.PaintParts);
                e.PaintContent(cellSize);
                e.Graphics.DrawLine(backPen, new Point(cellSize.Right - 1, cellSize.Top + 1), new Point(cellSize.Right - 1, cellSize.Bottom - 2));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Saves a width the user dragged into the config helper under the column's type name, so
        /// other views and later column rebuilds can reuse it.
        /// </summary>
        private void OnDgvSheetColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            ColumnTagAnnotation colTag = e.Column.Tag as ColumnTagAnnotation;
            if (colTag != null)
            {
                SampleViewConfigHelper.Instance.UpdateColWidth(new ListViewColumnItem(colTag.ListColumnType, e.Column.Width));
            }
        }

        /// <summary>
        /// Applies a width change published by the config helper to every grid column of that type.
        /// Zero or negative widths and empty names are ignored.
        /// </summary>
        private void OnColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            int width = e.Width;
            string colName = e.ColName;
            if (width <= 0 || string.IsNullOrEmpty(colName))
            {
                return;
            }
            foreach (DataGridViewColumn col in this.dgvSheet.Columns)
            {
                ColumnTagAnnotation colTag = col.Tag as ColumnTagAnnotation;
                if (colTag != null && colTag.ListColumnType == colName)
                {
                    col.Width = width;
                }
            }
        }

        /// <summary>
        /// Supplies each visible cell's value from the cache. Rows past either the grid's or the
        /// model's count, columns without a tag and rows without an id get nothing or an empty
        /// placeholder. On a cache miss the row is recorded for a repaint. On a hit the value is
        /// resolved in order: built-in column, report parameter, reagent batch, custom parameter,
        /// then empty.
        /// </summary>
        private void OnDgvSheetCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= this.dgvSheet.RowCount) return;
            // The model may hold fewer ids than the grid has rows while a rebuild is in progress,
            // so rows past the model's count are skipped.
            if (collectionModel == null || this.collectionModel.Data == null || e.RowIndex >= this.collectionModel.Data.SampleKeyIds.IdsCount()) return;

            string id = string.Empty;
            ColumnTagAnnotation colTag = null;
            TableDisplayFields sampleFields = null;
            colTag = this.dgvSheet.Columns[e.ColumnIndex].Tag as ColumnTagAnnotation;
            if (colTag == null) return;

            id = dgvSheet.Rows[e.RowIndex].Tag as string;
            if (string.IsNullOrEmpty(id))
            {
                var column = dgvSheet.Columns[e.ColumnIndex];
                // Image columns are given the empty image resource, not a string, because they
                // expect an Image value.
                if (column is DataGridViewImageColumn)
                {
                    e.Value = Resources.Empty;
                }
                else
                {
                    e.Value = string.Empty;
                }
                return;
            }

            sampleFields = DelayTableDisplayFieldsCache.Instance.GetObject(id) as TableDisplayFields;
            if (sampleFields == null)
            {
                // Remembers the row so that OnQueryCompletedEvt repaints the grid once the cache
                // has fetched the missing fields.
                if (!this.RowsNeedReQuery.Contains(e.RowIndex))
                {
                    this.RowsNeedReQuery.Add(e.RowIndex);
                }
                // On a cache miss only the SampleState column gets the empty image; every other
                // column gets an empty string.
                if (colTag.ListColumnType == ListColumnNames.SampleState)
                {
                    e.Value = Resources.Empty;
                }
                else
                {
                    e.Value = string.Empty;
                }
            }
            else
            {
                List<ReportType> reportType = this.Reports;
                // Only reports of the types this plate shows are used, both for values and for the
                // TAT states that color the row.
                var sheetTableFields = from r in sampleFields.Reports where reportType.Contains(r.Type) select r;
                var parameters = from r in sheetTableFields from p in r.Parameters select p;
                var reagents = from r in sheetTableFields from s in r.Reagents select s;
                if (functions.ContainsKey(colTag.ListColumnType))
                {
                    // Built-in columns take precedence, so a parameter or custom field with the
                    // same name as a built-in column is never shown in that column.
                    e.Value = functions[colTag.ListColumnType].ColumnDisplayFieldGetter(sampleFields, reportType);
                }
                else if (parameters.FirstOrDefault(p => string.Equals(p.Name, colTag.ListColumnType)) != null)
                {
                    ParamModel param = parameters.FirstOrDefault(p => string.Equals(p.Name, colTag.ListColumnType));
                    // The raw result is stored; unit conversion, hint prefix and number format are
                    // applied afterwards in OnResultDgvCellFormatting.
                    e.Value = param.Result;
                }
                else if (ListColumnNames.ReagentDisplayStr.Contains(SampleViewConfigHelper.Instance.GetColDisplayName(colTag.ListColumnType)))
                {
                    ReagentObject reagent = reagents.FirstOrDefault(r => UIHelper.GetReagentName(r.ReagentType) == SampleViewConfigHelper.Instance.GetColDisplayName(colTag.ListColumnType));
                    e.Value = reagent == null ? string.Empty : reagent.Batchno;
                }
                else
                {
                    ParamModel[] customs = (sampleFields == null || sampleFields.CustomParameters == null) ? new ParamModel[0] : sampleFields.CustomParameters;
                    ParamModel custom = customs.FirstOrDefault(p => string.Equals(SampleViewConfigHelper.GetCustomInternalName(p.Name), colTag.ListColumnType));
                    if (custom != null)
                    {
                        e.Value = custom.Result;
                    }
                    else
                    {
                        e.Value = string.Empty;
                    }
                }

                // The row's background is recalculated each time one of its cells is fetched, from
                // the report TAT states, the emergency state and the per-report danger test.
                DataGridViewRow row = this.dgvSheet.Rows[e.RowIndex];
                List<ReportType> types = this.Reports;
                IEnumerable<Quavito.Hematology.LabXpertServices.TATState> tats = sheetTableFields.Select(tat => (Quavito.Hematology.LabXpertServices.TATState)tat.TatState);
                string emergencyState = sampleFields.EmergencyState;
                FreshUrgencySampleRowBackColor(row, types, tats, emergencyState, r => sampleFields.IsReportDanger(r));
                // The row's fields were found, so the row no longer needs a repaint after the
                // query completes.
                this.RowsNeedReQuery.RemoveAll(r => r == e.RowIndex);
            }
        }

        /// <summary>
        /// Background for rows in the serious urgency state.
        /// </summary>
        internal override void FreshUrgencySampleRowSeriousBackColor(DataGridViewRow row)
        {
            row.DefaultCellStyle.BackColor = LabXpertColorTable.Instance.TATDangerColor;
        }

        /// <summary>
        /// Background for rows in the warning urgency state.
        /// </summary>
        internal override void FreshUrgencySampleRowWarningBackColor(DataGridViewRow row)
        {
            row.DefaultCellStyle.BackColor = LabXpertColorTable.Instance.TATWarningColor;
        }

        /// <summary>
        /// Restores the normal alternating background: even rows are white and odd rows use the
        /// alternate color, as in the row styles set in the constructor.
        /// </summary>
        internal override void FreshUrgencySampleRowDefaultBackColor(DataGridViewRow row)
        {
            row.DefaultCellStyle.BackColor = row.Index % 2 == 0 ? Color.White : LabXpertColorTable.Instance.OperatorDgvAltRowBackColor;
        }

        /// <summary>
        /// Repaints the grid when cached fields arrive, so the cells ask for their values again
        /// through OnDgvSheetCellValueNeeded.
        /// </summary>
        private void OnTableDisplayFieldsArrived(object sender, ObjectArrivedArgs e)
        {
            if (InvokeRequired)
            {
                // Posts the same call to the UI thread and returns; the grid may only be touched
                // from that thread.
                BeginInvoke(new EventHandler<ObjectArrivedArgs>(OnTableDisplayFieldsArrived), sender, e);
                return;
            }

            this.dgvSheet.Invalidate();
        }

        /// <summary>
        /// When the cache's query batch ends, repaints only if some rows missed the cache, and
        /// clears the list before repainting.
        /// </summary>
        private void OnQueryCompletedEvt(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(OnQueryCompletedEvt), sender, e);
                return;
            }

            if (this.RowsNeedReQuery.Count <= 0) return;
            this.RowsNeedReQuery.Clear();
            this.dgvSheet.Invalidate();
        }

        /// <summary>
        /// Maps a grid row to its sample id through the ordered list for currentOrder. It returns
        /// an empty string when there is no model or data, or when the row is past the id count.
        /// </summary>
        private string GetCurrentSampleId(int rowid)
        {
            string id = string.Empty;
            if (this.collectionModel == null || this.collectionModel.Data == null)
            {
                return id;
            }
            if (rowid >= this.collectionModel.Data.SampleKeyIds.IdsCount())
            {
                return id;
            }
            var sampleOrder = this.collectionModel.Data.SampleKeyIds.GetOrderList(currentOrder);

            id = sampleOrder[rowid];
            return id;
        }

        /// <summary>
        /// Moves the grid's current cell to the model's current sample, clamped to the existing
        /// rows. For example, with 5 rows an index of -1 becomes row 0 and an index of 7 becomes
        /// row 4. With no displayed column the current cell is cleared instead.
        /// </summary>
        private void SetCurrentCell()
        {
            if (this.dgvSheet.FirstDisplayedScrollingColumnIndex < 0)
            {
                this.dgvSheet.CurrentCell = null;
                return;
            }

            int c = this.dgvSheet.FirstDisplayedScrollingColumnIndex;
            int r = GetSampleOrderIndex(this.collectionModel.CurSampleId);

            if (0 < this.dgvSheet.RowCount)
            {
                if (r < 0)
                {
                    r = 0;
                }
                if (r >= this.dgvSheet.RowCount)
                {
                    r = this.dgvSheet.RowCount - 1;
                }
                // Setting CurrentCell raises RowEnter unless the caller has detached OnRowEnter.
                this.dgvSheet.CurrentCell = this.dgvSheet[c, r];
            }
        }

        /// <summary>
        /// Keeps the model's current sample in step with the row the user enters. An edit on a
        /// different sample is ended first; if the model then has no view for the new id, the user
        /// is told the sample was deleted and the collection is refreshed.
        /// </summary>
        private void OnRowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (this.collectionModel != null)
            {
                var curId = GetCurrentSampleId(e.RowIndex);
                SampleViewModel curView = this.collectionModel.GetCurrentSample();
                if (curView != null)
                {
                    // Only an edit that belongs to a different sample is ended, so entering the
                    // row being edited keeps the edit open.
                    if (curView.IsEditing && curView.ViewModel.Identifier != curId)
                    {
                        curView.EndEdit(false);
                    }
                }

                this.collectionModel.SetCurrentSample(curId, false);

                curView = this.collectionModel.GetCurrentSample();
                if (curView == null || curView.ViewModel == null)
                {
                    #region Delay processing.
                    // Posted with BeginInvoke, so the message box and the refresh run after
                    // RowEnter has been fully handled rather than inside it.
                    this.BeginInvoke(
                        new Action(
                            () =>
                            {
                                MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));

                                RaiseRefreshSampleCollection();
                            }));
                    #endregion
                }
            }
        }

        /// <summary>
        /// Asks for more data once the grid is scrolled exactly to the bottom. For example, with
        /// 100 rows and 20 fully shown rows, a new value of 80 gives 100 and triggers the request.
        /// Horizontal scrolling is ignored.
        /// </summary>
        private void OnScrollEventHandler(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation != ScrollOrientation.VerticalScroll)
            {
                return;
            }

            if (e.NewValue + this.dgvSheet.DisplayedRowCount(false) != this.dgvSheet.Rows.Count)
            {
                return;
            }

            // The request carries the current sort field, with Time when nothing is sorted.
            string sortColumn = GetSortColumnNameOrDefualt(curSortColumn);
            SampleOrderField order = ChangeColNameToOrderField(sortColumn);

            this.RaiseSamplesSheetDataUpdate(sender, new SortColumnChangedEventArgs() { sortColumn = order });
        }

        /// <summary>
        /// Rebuilds all rows from the model's ordered ids, then restores the selection and, for a
        /// page-missed update, the scroll position. RowEnter is detached throughout and reattached
        /// in finally, even if the rebuild throws.
        /// </summary>
        private void OnSampleCollectionChanged(object sender, SampleCollectionChangedEventArgs e)
        {
            try
            {
                this.dgvSheet.RowEnter -= OnRowEnter;
                int fisrtDisplayIndex = this.dgvSheet.FirstDisplayedScrollingRowIndex;
                int curRowIndex = GetCurrentRowIndex();
                this.dgvSheet.Rows.Clear();
                if (collectionModel != null && collectionModel.Data != null && collectionModel.Data.SampleKeyIds != null && collectionModel.Data.SampleKeyIds.IdsCount() > 0)
                {

                    // SortOrder.None has the value 0 and is treated as Ascending so that
                    // GetOrderList gets a definite direction.
                    if (this.currentOrder == 0)
                    {
                        currentOrder = SortOrder.Ascending;
                    }

                    // Setting RowCount creates the virtual rows; the loop then gives each row its
                    // id in order.
                    this.dgvSheet.RowCount = this.collectionModel.Data.SampleKeyIds.IdsCount();
                    var sampleOrder = this.collectionModel.Data.SampleKeyIds.GetOrderList(currentOrder);
                    for (int i = 0; i < this.dgvSheet.RowCount; i++)
                    {
                        this.dgvSheet.Rows[i].Tag = sampleOrder[i];
                    }
                }
                // Prefers the model's current sample and otherwise keeps the old row index,
                // clamped to the new row count.
                SetSelectRow(curRowIndex);
                // The old scroll position is only restored for page-missed updates, and only when
                // it is still within the new rows.
                if (SampleCollectionUpdateType.PageMissed == e.UpdateType && fisrtDisplayIndex >= 0 && fisrtDisplayIndex < this.dgvSheet.RowCount)
                {
                    this.dgvSheet.FirstDisplayedScrollingRowIndex = fisrtDisplayIndex;
                }
            }
            finally
            {
                this.dgvSheet.RowEnter += OnRowEnter;
            }
        }

        /// <summary>
        /// Reloads cached fields only for samples that have a row in the current order;
        /// REFRESH_NONE is the -1 that GetSampleOrderIndex returns for other ids.
        /// </summary>
        private void OnSampleCollectionModelSampleStateChanged(object sender, SampleOperateEventArgs e)
        {
            if (GetSampleOrderIndex(e.ID) != REFRESH_NONE)
            {
                DelayTableDisplayFieldsCache.Instance.RefreshObject(e.ID);
            }
        }

        const int REFRESH_NONE = -1;
        /// <summary>
        /// Selects a row and makes its sample the model's current one. The current sample's own
        /// position takes precedence; otherwise the given index is used, clamped to the row count.
        /// For example, with 10 rows an index of 12 becomes 9 and -1 becomes 0. With no rows, the
        /// model's current sample is cleared.
        /// </summary>
        private void SetSelectRow(int index)
        {
            int c = GetFirstVisibleColumnIndex();
            // No visible column means no cell can be current, so the model is left unchanged.
            if (c < 0)
            {
                this.dgvSheet.CurrentCell = null;
                return;
            }
            if (0 < this.dgvSheet.RowCount && this.collectionModel != null && this.collectionModel.Data != null && this.collectionModel.Data.SampleKeyIds != null)
            {
                if (this.collectionModel.Data.SampleKeyIds.Contains(this.collectionModel.CurSampleId))
                {
                    index = GetSampleOrderIndex(this.collectionModel.CurSampleId);
                }
                else if (index >= this.dgvSheet.RowCount)
                {
                    index = this.dgvSheet.RowCount - 1;
                }
                if (index < 0)
                {
                    index = 0;
                }

                this.dgvSheet.CurrentCell = this.dgvSheet[c, index];

                // Updated explicitly because callers often detach OnRowEnter while calling this.
                this.collectionModel.SetCurrentSample((string)dgvSheet.Rows[index].Tag, true);
            }
            else
            {
                if (this.collectionModel != null)
                {
                    this.collectionModel.SetCurrentSample(null, true);
                }
            }
        }

        /// <summary>
        /// Uses the first displayed scrolling column when there is one. Otherwise it returns the
        /// visible column with the lowest DisplayIndex, or -1 if no column is visible.
        /// </summary>
        private int GetFirstVisibleColumnIndex()
        {
            if (0 <= this.dgvSheet.FirstDisplayedScrollingColumnIndex)
            {
                return this.dgvSheet.FirstDisplayedScrollingColumnIndex;
            }
            else
            {
                int displayIndex = Int32.MaxValue;
                int index = -1;
                foreach (DataGridViewColumn col in this.dgvSheet.Columns)
                {
                    if (col.Visible && col.DisplayIndex < displayIndex)
                    {
                        displayIndex = col.DisplayIndex;
                        index = col.Index;
                    }
                }
                return index;
            }
        }
        /// <summary>
        /// Returns the id's position in the ordered list for currentOrder. That position is also
        /// its grid row, because rows are tagged from the same list. It returns -1 for a null id, a
        /// missing model or data, or an id that is not in the list.
        /// </summary>
        private int GetSampleOrderIndex(string id)
        {
            if (id == null || this.collectionModel == null || this.collectionModel.Data == null)
            {
                return REFRESH_NONE;
            }
            var ids = this.collectionModel.Data.SampleKeyIds.GetOrderList(currentOrder);
            return ids.IndexOf(id);
        }

        /// <summary>
        /// Maps a sortable column name to its order field. An empty name throws
        /// ArgumentNullException and any name outside the seven cases throws
        /// ArgumentOutOfRangeException, so callers must only pass names that can be sorted.
        /// </summary>
        private SampleOrderField ChangeColNameToOrderField(string colName)
        {
            if (string.IsNullOrEmpty(colName))
            {
                throw new ArgumentNullException();
            }

            SampleOrderField colType = SampleOrderField.Time;
            switch (colName)
            {
                case "Time":
                    colType = SampleOrderField.Time;
                    break;
                case ListColumnNames.SampleId:
                    colType = SampleOrderField.SampleId;
                    break;
                case ListColumnNames.SerialNo:
                    colType = SampleOrderField.SerialNo;
                    break;
                case ListColumnNames.TubePos:
                    colType = SampleOrderField.TubePos;
                    break;
                case ListColumnNames.PatientID:
                    colType = SampleOrderField.PatientID;
                    break;
                case ListColumnNames.PatientName:
                    colType = SampleOrderField.PatientName;
                    break;
                case ListColumnNames.InstrumentName:
                    colType = SampleOrderField.InstrumentName;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return colType;
        }

        /// <summary>
        /// Sorts by a clicked header. A new column starts ascending and a second click on the same
        /// column reverses the direction. The choice is saved, the rows are re-tagged in the new
        /// order and the current sample stays selected. Only a change of column is reported to
        /// listeners, so a reversal is handled here alone.
        /// </summary>
        private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // With no samples there is nothing to reorder, and the click is ignored.
            if (this.collectionModel == null || this.collectionModel.Data == null || this.collectionModel.Data.SampleKeyIds.IdsCount() <= 0)
            {
                return;
            }

            DataGridViewColumn col = dgvSheet.Columns[e.ColumnIndex];
            ColumnTagAnnotation colTag = col == null ? null : col.Tag as ColumnTagAnnotation;
            if (colTag == null)
            {
                return;
            }

            if (!colTag.IsSupportSorting)
            {
                return;
            }

            string newCol = colTag.ListColumnType;
            bool isChangeColumn = this.curSortColumn != newCol;
            this.curSortColumn = newCol;
            currentOrder = (isChangeColumn ? SortOrder.Ascending : SampleCollectionPlateBase.ReverseSort(currentOrder));
            FreshSortOrderArrow();
            SaveSortOrder(this.ViewType, newCol, currentOrder);

            // Detached so that clearing and re-adding rows doesn't end edits or change the current
            // sample through OnRowEnter.
            this.dgvSheet.RowEnter -= OnRowEnter;
            this.dgvSheet.Rows.Clear();
            this.dgvSheet.RowCount = this.collectionModel.Data.SampleKeyIds.IdsCount();

            var sampleOrder = this.collectionModel.Data.SampleKeyIds.GetOrderList(currentOrder);
            for (int i = 0; i < this.dgvSheet.RowCount; i++)
            {
                this.dgvSheet.Rows[i].Tag = sampleOrder[i];
            }

            // Puts the current cell back on the current sample's new row while RowEnter is still
            // detached.
            SetCurrentCell();
            this.dgvSheet.RowEnter += OnRowEnter;

            if (isChangeColumn)
            {
                RaiseSortColumnChanged(sender, new SortColumnChangedEventArgs { sortColumn = ChangeColNameToOrderField(colTag.ListColumnType) });
            }
        }

        /// <summary>
        /// Marks the sort arrow on the first visible column whose type is the sort column, or on
        /// none if the current tab lacks that column. An order of None is shown as ascending.
        /// </summary>
        private void FreshSortOrderArrow()
        {
            DataGridViewColumn viewedColumn = null;
            DataGridViewColumnCollection cols = this.dgvSheet.Columns;
            foreach (DataGridViewColumn col in cols)
            {
                ColumnTagAnnotation tag = col.Tag as ColumnTagAnnotation;
                if (tag != null && tag.ListColumnType == this.curSortColumn && col.Visible)
                {
                    viewedColumn = col;
                    break;
                }
            }

            dgvSheet.VirtualModeSortedColumn = viewedColumn;
            dgvSheet.VirtualModeSortOrder = currentOrder == SortOrder.None ? SortOrder.Ascending : currentOrder;
        }

        /// <summary>
        /// Stored in each data column's Tag by BindingListCols. It holds the column's type name,
        /// which the value, formatting, width and sort handlers use to look the column up, and
        /// whether that column can be sorted.
        /// </summary>
        private class ColumnTagAnnotation
        {
            public ColumnTagAnnotation(string srcListColumnType, bool srcIsSupportSorting)
            {
                ListColumnType = srcListColumnType;
                IsSupportSorting = srcIsSupportSorting;
            }

            public string ListColumnType { get; set; }
            public bool IsSupportSorting { get; set; }
        }

        /// <summary>
        /// Styling levels of the alarm label; None is the starting value, so the first Yellow or
        /// Red call always applies its colors.
        /// </summary>
        internal enum TipType
        {
            None = 0,
            Yellow = 1,
            Red = 2,
        };

        private TipType tipType = TipType.None;

        /// <summary>
        /// Restyles the alarm label only when the level changes. Yellow and Red each set colors and
        /// an icon; None sets no styling but is still recorded.
        /// </summary>
        private void FreshTipType(TipType type)
        {
            if (tipType != type)
            {
                if (type == TipType.Yellow)
                {
                    this.lblAlarmTip.BackColor = Color.FromArgb(255, 249, 225);
                    this.lblAlarmTip.ForeColor = Color.FromArgb(237, 142, 47);
                    this.lblAlarmTip.Image = Resources.AlarmTip_Yellow;
                }
                else if (type == TipType.Red)
                {
                    this.lblAlarmTip.BackColor = Color.FromArgb(255, 197, 197);
                    this.lblAlarmTip.ForeColor = Color.FromArgb(234, 73, 73);
                    this.lblAlarmTip.Image = Resources.AlarmTip_Red;
                }
                tipType = type;
            }
        }

        /// <summary>
        /// Clicking the alarm label asks for a sample refresh and, if it succeeds, selects the
        /// first row. When no column is displayed the selection is cleared instead.
        /// </summary>
        private void OnlblAlarmTip_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.dgvSheet.FirstDisplayedScrollingColumnIndex < 0)
            {
                this.dgvSheet.CurrentCell = null;
                return;
            }

            if (this.RaiseRefreshSamples(sender))
            {
                if (this.dgvSheet.Rows.Count > 0)
                {
                    this.dgvSheet.CurrentCell = this.dgvSheet[this.dgvSheet.FirstDisplayedScrollingColumnIndex, 0];
                }
            }
        }

        /// <summary>
        /// Opens the tab setup dialog modally and disposes it when it closes.
        /// </summary>
        private void OnAddMenuClick(object sender, EventArgs e)
        {
            using (ListViewTabSetup setup = new ListViewTabSetup(this))
            {
                setup.ShowDialog(this);
            }
        }

        /// <summary>
        /// Switches to the clicked tab. For the reagent tab, when the reagent columns are out of
        /// date, the tab's column list is replaced with the supported reagent names before binding,
        /// and the updated configuration is then saved.
        /// </summary>
        private void OnMenuClick(object sender, EventArgs e)
        {
            LabXpertMenuItem item = sender as LabXpertMenuItem;
            var readOnlyView = new ReportListViewConfigTarget(Reports);
            bool needUpdateConfig = SampleViewConfigHelper.Instance.IsNeedUpdateReagentDisplayCols(readOnlyView);
            if (needUpdateConfig && item.Name == SampleViewTabNameIds.Reagent)
            {
                item.Tag = SampleViewConfigHelper.Instance.GetSupportReagentDisplayNames(false, this.Reports);
            }
            BindingListCols(item, (List<string>)item.Tag);
            if (needUpdateConfig)
            {
                SampleViewConfigHelper.Instance.UpdateListPlateTabDisplayConfig(new ReportListViewConfigTarget(this.Reports));
            }
        }

        /// <summary>
        /// Replaces all grid columns with the fixed columns followed by the given ones, then marks
        /// the tab as selected. A null list changes nothing. Fixed columns are frozen. For example,
        /// fixed ["SampleState","SampleId"] and tab ["Time","Sender"] give four columns at indexes
        /// 0 to 3, the first two frozen, with the hidden placeholder after them.
        /// </summary>
        private void BindingListCols(LabXpertMenuItem item, List<string> cols)
        {
            if (cols == null)
            {
                return;
            }

            this.dgvSheet.Columns.Add(new DataGridViewTextBoxColumn { Visible = false }); //a column will be deleted while removing columns. this line is to avoid that situation

            while (dgvSheet.Columns.Count > 1) // dgvSheet.Columns.Add() is to clear cols, not delete cols
            {
                // Removing from the front leaves only the placeholder column that was added last.
                dgvSheet.Columns.RemoveAt(0);
            }
            int displayIndex = 0;

            int fixedColumnsCount = fixedCols.Count;
            int totalColumnsCount = fixedColumnsCount + cols.Count;
            string colname = string.Empty;
            for (int i = 0; i < totalColumnsCount; i++)
            {
                if (i < fixedColumnsCount)
                {
                    colname = fixedCols[i];
                }
                else
                {
                    colname = cols[i - fixedColumnsCount];
                }

                DataGridViewColumn col = null;
                // Image column types are chosen by name, so that these cells can hold the images
                // supplied by the built-in value getters.
                if (ListColumnNames.ImageColumns.Contains(colname))
                {
                    col = new DataGridViewImageColumn();
                }
                else
                {
                    col = new MRDataGridViewTextBoxColumn();
                }

                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                // Compute the width of each column, restoring the user's setting.
                ListViewColumnItem colWidthItem = SampleViewConfigHelper.Instance.ColCollection.FirstOrDefault(c => c.ColName == colname);
                if (colWidthItem != null)
                {
                    col.Width = colWidthItem.Width;
                }
                else
                {
                    // Width precedence: the user's saved width, then the built-in column's width,
                    // then the shared default for dictionary parameters, then the measured header
                    // text with an 80-pixel fallback.
                    if (functions.ContainsKey(colname))
                    {
                        col.Width = functions[colname].ColumnWidthGetter();
                    }
                    else if (DictionaryServiceOP.ParamIdsMap.ContainsKey(colname))
                    {
                        col.Width = SampleViewConfigHelper.Instance.DefaultParaColumnWidth;
                    }
                    else
                    {
                        col.Width = GetColumnDefaultWidth(ResManager.GetStrOrId(colname), 80);
                    }
                }

                // Inserting at i places each new column before the placeholder, which stays last
                // and hidden.
                dgvSheet.Columns.Insert(i, col);
                bool isSupportSorting = ListColumnNames.SupportSortingColumns.Contains(colname);
                dgvSheet.Columns[i].Frozen = (i < fixedColumnsCount ? true : false);
                // DisplayIndex is set to match the insert position, so the columns display in list
                // order.
                dgvSheet.Columns[i].DisplayIndex = displayIndex;
                dgvSheet.Columns[i].Tag = new ColumnTagAnnotation(colname, isSupportSorting);
                dgvSheet.Columns[i].HeaderText = SampleViewConfigHelper.Instance.GetColDisplayName(colname);
                dgvSheet.Columns[i].Visible = true;
                displayIndex++;
            }
            // The first call from SetColumns has already stored the target tab in
            // currentSelectedTab, so in that case it is unchecked and checked again here.
            currentSelectedTab.Checked = false;
            this.currentSelectedTab = item;
            this.currentSelectedTab.Checked = true;
            // Remembered so that SetColumns reselects this tab after tabs and columns are rebuilt.
            this.latestSelectedTab = currentSelectedTab.Name;
            // The new tab may or may not contain the sort column, so the arrow is refreshed.
            FreshSortOrderArrow();
        }

        /// <summary>
        /// Colors a result cell by its high or low alarm, either as text color (red or blue) or as
        /// background, depending on the color-position setting. Selection colors are set to the
        /// same value, and other alarm values leave the style unchanged.
        /// </summary>
        private static void SetCellColor(DataGridViewCellFormattingEventArgs e, Quavito.Hematology.LabXpertServices.HighLowAlaram alarm)
        {
            if (DisplayConfigHelper.Instance.ColorPosition == Quavito.Hematology.LabXpertServices.ColorPosition.TextColor)
            {
                if (alarm == Quavito.Hematology.LabXpertServices.HighLowAlaram.High)
                {
                    e.CellStyle.ForeColor = Color.Red;
                    e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
                }
                else if (alarm == Quavito.Hematology.LabXpertServices.HighLowAlaram.Low)
                {
                    e.CellStyle.ForeColor = Color.Blue;
                    e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
                }
            }
            else
            {
                if (alarm == Quavito.Hematology.LabXpertServices.HighLowAlaram.High)
                {
                    e.CellStyle.BackColor = LabXpertColorTable.Instance.DgvParamHighAlarmColor;
                    e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                }
                else if (alarm == Quavito.Hematology.LabXpertServices.HighLowAlaram.Low)
                {
                    e.CellStyle.BackColor = LabXpertColorTable.Instance.DgvParamLowAlarmColor;
                    e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
                }
            }
        }

        /// <summary>
        /// Rebuilds the tabs and columns when the list-view configuration changes, and updates the
        /// fold button when the layout configuration changes. The call is moved to the UI thread
        /// first.
        /// </summary>
        private void OnListViewConfigChanged(object sender, ConfigEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<ConfigEventArgs>(OnListViewConfigChanged), sender, e);
                return;
            }

            if (e.ConfigData is SampleListViews)
            {
                this.RefreshListView();
            }

            if (e.ConfigData is ListViewLayoutConfig)
            {
                this.btnFolding.IsFold = SampleViewConfigHelper.Instance.IsDetailPlateCollapsed;
            }
        }

        /// <summary>
        /// Pushes the tab display configuration again for the current report types when the
        /// analyzer changes.
        /// </summary>
        private void OnAnalyzerChanged(object sender, EventArgs e)
        {
            SampleViewConfigHelper.Instance.UpdateListPlateTabDisplayConfig(new ReportListViewConfigTarget(this.Reports));
        }

        /// <summary>
        /// Repaints so that OnResultDgvCellFormatting converts the results to the newly selected
        /// unit.
        /// </summary>
        private void OnUnitChanged(object sender, EventArgs e)
        {
            this.dgvSheet.Invalidate();
        }

        /// <summary>
        /// Clears the tab bar, rebuilds its items and then the columns, with layout suspended so
        /// the control is laid out once. finally resumes layout even if the rebuild throws.
        /// </summary>
        private void RefreshListView()
        {
            try
            {
                this.SuspendLayout();
                this.lxmbSampleList.ClearCommandItems();
                this.SetTabMenuItems();
                this.SetColumns();
            }
            finally
            {
                this.ResumeLayout();
                this.PerformLayout();
            }
        }

        /// <summary>
        /// Shows the alert tips popup above the button, offset upward by the popup's own height,
        /// unless it is already visible. Exceptions are logged and swallowed unless they count as
        /// critical, in which case they are rethrown.
        /// </summary>
        private void button_turnup_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.tipsControl.Visible) return;

                this.tipsControl.Show(this.button_turnup, this.button_turnup.Location.X, -this.tipsControl.Height);
            }
            catch (Exception exception)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exception);
                if (ExceptionHelper.IsCritialException(exception))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Flips the saved collapsed state of the detail plate and saves the layout. The fold
        /// button follows through OnListViewConfigChanged when a layout configuration update
        /// arrives.
        /// </summary>
        private void OnBtnFoldingClick(object sender, EventArgs e)
        {
            bool collapse = SampleViewConfigHelper.Instance.IsDetailPlateCollapsed;
            SampleViewConfigHelper.Instance.IsDetailPlateCollapsed = !collapse;
            SampleViewConfigHelper.Instance.UpdateLayoutSet();
        }

        /// <summary>
        /// Opens the history trend dialog for the current sample; collectionModel must not be null
        /// here.
        /// </summary>
        private void OnBtnHistoryTrendClick(object sender, EventArgs e)
        {
            using (HistoryTrendForm setup = new HistoryTrendForm())
            {
                setup.SetModel(this.collectionModel.GetCurrentSample());
                setup.ShowDialog(this);
            }
        }

        /// <summary>
        /// Measures the column's display name in the content font, rounds it up and adds 20 pixels,
        /// then returns that or defaultWidth, whichever is larger. For example, 47.3 becomes 48 +
        /// 20 = 68 and gives 80 for a default of 80, while 95.1 becomes 96 + 20 = 116 and gives
        /// 116.
        /// </summary>
        private int GetColumnDefaultWidth(string colName, int defaultWidth)
        {
            int uncalculateWidth = 20;
            int measureWidth = 0;
            using (Graphics g = this.CreateGraphics())
            {
                measureWidth = (int)Math.Ceiling(g.MeasureString(SampleViewConfigHelper.Instance.GetColDisplayName(colName), ThemeManager.Instance.ContentFont).Width);
            }
            measureWidth += uncalculateWidth;
            if (measureWidth <= defaultWidth)
            {
                return defaultWidth;
            }
            else
            {
                return measureWidth;
            }
        }

        /// <summary>
        /// Sets each tab to the width its text now needs. It does nothing before the map exists.
        /// </summary>
        private void RefreshTabWidth()
        {
            if (this.tabMenuMap == null)
            {
                return;
            }

            foreach (LabXpertMenuItem tabItem in this.tabMenuMap.Values)
            {
                tabItem.Width = tabItem.NeedWidth;
            }
        }

        /// <summary>
        /// Produces a built-in column's cell value from a sample's fields and the report types
        /// being shown.
        /// </summary>
        private delegate object GetColumnDisplayFieldFunc(TableDisplayFields displayField, List<ReportType> reportTypes);

        /// <summary>
        /// Produces a built-in column's default width in pixels.
        /// </summary>
        private delegate int GetColumnWidthFunc();

        /// <summary>
        /// Pairs the value getter with the width getter of one built-in column; both are fixed once
        /// constructed.
        /// </summary>
        private class ListColumnFunctions
        {
            public ListColumnFunctions(GetColumnDisplayFieldFunc srcColumnDisplayFieldGetter, GetColumnWidthFunc srcColumnWidthGetter)
            {
                columnDisplayFieldGetter = srcColumnDisplayFieldGetter;
                columnWidthGetter = srcColumnWidthGetter;
            }

            private GetColumnDisplayFieldFunc columnDisplayFieldGetter;
            private GetColumnWidthFunc columnWidthGetter;

            public GetColumnDisplayFieldFunc ColumnDisplayFieldGetter
            {
                get
                {
                    return columnDisplayFieldGetter;
                }
            }

            public GetColumnWidthFunc ColumnWidthGetter
            {
                get
                {
                    return columnWidthGetter;
                }
            }
        }

        /// <summary>
        /// Shared by every instance for all four states of the add-tab button.
        /// </summary>
        private static Bitmap add_upImage = Resources.add_up;

        /// <summary>
        /// Built-in columns by type name, filled once in the constructor. Column names that are not
        /// here fall through to parameter, reagent and custom lookups.
        /// </summary>
        private readonly Dictionary<string, CustomizableSampleSheetPlate.ListColumnFunctions> functions;

        /// <summary>
        /// Source of Reports; when it is null, Reports is an empty list.
        /// </summary>
        protected IReportOperateTarget reportTarget;

        public EventHandler FoldingStateChanged;

        /// <summary>
        /// Starts as SortOrder.None until a sort is loaded or a rebuild sets it; GetOrderList and
        /// GetSampleOrderIndex both use it, so rows and lookups follow the same order.
        /// </summary>
        private SortOrder currentOrder;

        /// <summary>
        /// Tab whose columns are bound at the moment; BindingListCols unchecks it before checking
        /// the next one.
        /// </summary>
        private LabXpertMenuItem currentSelectedTab;

        /// <summary>
        /// Tab items keyed by tab name, rebuilt by SetTabMenuItems; the add button is not included.
        /// </summary>
        private Dictionary<string, LabXpertMenuItem> tabMenuMap = new Dictionary<string, LabXpertMenuItem>();

        /// <summary>
        /// Columns placed first and frozen on every tab.
        /// </summary>
        private List<string> fixedCols = new List<string>();

        private List<string> leftTabsOrder = new List<string>();

        /// <summary>
        /// Type name of the sort column; empty means the Time default.
        /// </summary>
        private string curSortColumn = string.Empty;

        /// <summary>
        /// Name of the tab last bound, which SetColumns tries first; it is cleared to fall back to
        /// the default tab.
        /// </summary>
        private string latestSelectedTab = string.Empty;

        /// <summary>
        /// Indexes of rows whose cache lookup missed since the last completed query.
        /// </summary>
        private List<int> RowsNeedReQuery = new List<int>();

        /// <summary>
        /// Designer container, disposed in Dispose when it exists.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Format cell functions.
        /// <summary>
        /// Formats a numeric result with the given format string in the current culture. Background
        /// samples get a leading space and no color. Other samples get the hint text without
        /// spaces, a space, then the number, plus the alarm color. For example, 4.567 with format
        /// "0.00" and hint "a b" becomes "ab 4.57". Non-double values and empty formats are left as
        /// they are.
        /// </summary>
        private void FormatParamResultCell(DataGridViewCellFormattingEventArgs e, TableDisplayFields sampleFields, object value, HintResult hint, string fmt)
        {
            if (!string.IsNullOrEmpty(fmt) && value is double)
            {
                if (sampleFields.IsBackGround)
                {
                    e.Value = " " + ((double)value).ToString(fmt, System.Globalization.CultureInfo.CurrentCulture);
                }
                else
                {
                    e.Value = string.Format("{0} {1}", FormatHintStr(hint.HintStr), ((double)value).ToString(fmt, System.Globalization.CultureInfo.CurrentCulture));
                    SetCellColor(e, (Quavito.Hematology.LabXpertServices.HighLowAlaram)hint.Hlalarm);
                }
                // Tells the grid the value is final, so it does not apply its own formatting to
                // it.
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Removes every space from the hint, so "a b" becomes "ab". Null or empty gives an empty
        /// string.
        /// </summary>
        private static string FormatHintStr(string hintStr)
        {
            if (string.IsNullOrEmpty(hintStr))
            {
                return string.Empty;
            }

            return hintStr.Replace(" ", "");
        }
        #endregion

        /// <summary>
        /// Besides disposing the designer components, removes this control from the model and from
        /// every singleton event, so that those sources stop holding and calling into a disposed
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (collectionModel != null)
            {
                collectionModel.SampleCollectionChanged -= OnSampleCollectionChanged;
                collectionModel.SampleStateChanged -= OnSampleCollectionModelSampleStateChanged;
            }

            SampleViewConfigHelper.Instance.ColumnWidthChanged -= OnColumnWidthChanged;
            ConfigProvider.ConfigUpdated -= OnListViewConfigChanged;
            AnalyzerCfgModel.Instance.AnalyzerChanged -= OnAnalyzerChanged;
            ParamUnitMannager.Instace.UnitChanged -= OnUnitChanged;
            DelayTableDisplayFieldsCache.Instance.ObjectArrivedEvt -= OnTableDisplayFieldsArrived;
            DelayTableDisplayFieldsCache.Instance.QueryCompletedEvt -= OnQueryCompletedEvt;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree. The main table holds the grid panel on top, containing the
        /// virtual-mode, read-only, full-row-select grid, the tab bar with the history button, and
        /// the hidden alarm label. Below it is the bottom strip with annotation labels, the popup
        /// button, the edit-state label and the fold button. tipsControl is configured but not
        /// added to any Controls collection here; button_turnup_Click shows it as a popup.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizableSampleSheetPlate));
            this.mainTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.fullBottomTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.btnFolding = new LabXpertDmuClient.FoldButton();
            this.annotationTableLayout = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.annotationPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.lblMicroCheckAudit = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblCommed = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblManualAudit = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblSummaryPrinted = new Quavito.Hematology.PublicControls.MRLabel();
            this.button_turnup = new Quavito.Hematology.PublicControls.MRBackImgButton();
            this.editPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.lblState = new Quavito.Hematology.PublicControls.MRLabel();
            this.panel = new System.Windows.Forms.Panel();
            this.dgvSheet = new Quavito.Hematology.PublicControls.MRDataGridView();
            this.lxmbSampleList = new LabXpertDmuClient.LabXpertScrollableMenuBar();
            this.btnHistoryResultCmd = new System.Windows.Forms.Button();
            this.lblAlarmTip = new Quavito.Hematology.PublicControls.MRLabel();
            this.tipsControl = new LabXpertDmuClient.AlertTipsControl();
            this.mainTableLayout.SuspendLayout();
            this.fullBottomTableLayout.SuspendLayout();
            this.annotationTableLayout.SuspendLayout();
            this.annotationPanel.SuspendLayout();
            this.editPanel.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSheet)).BeginInit();
            this.lxmbSampleList.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayout
            // 
            this.mainTableLayout.BackColor = System.Drawing.Color.FromArgb(57, 94, 133);
            this.mainTableLayout.ColumnCount = 3;
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.mainTableLayout.Controls.Add(this.fullBottomTableLayout, 1, 2);
            this.mainTableLayout.Controls.Add(this.panel, 1, 0);
            this.mainTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayout.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayout.Name = "mainTableLayout";
            this.mainTableLayout.RowCount = 4;
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.mainTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.mainTableLayout.Size = new System.Drawing.Size(1280, 821);
            this.mainTableLayout.TabIndex = 0;
            // 
            // fullBottomTableLayout
            // 
            this.fullBottomTableLayout.ColumnCount = 2;
            this.fullBottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fullBottomTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.fullBottomTableLayout.Controls.Add(this.btnFolding, 1, 0);
            this.fullBottomTableLayout.Controls.Add(this.annotationTableLayout, 0, 0);
            this.fullBottomTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fullBottomTableLayout.Location = new System.Drawing.Point(4, 781);
            this.fullBottomTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.fullBottomTableLayout.Name = "fullBottomTableLayout";
            this.fullBottomTableLayout.RowCount = 1;
            this.fullBottomTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.fullBottomTableLayout.Size = new System.Drawing.Size(1274, 36);
            this.fullBottomTableLayout.TabIndex = 5;
            // 
            // btnFolding
            // 
            this.btnFolding.BackColor = System.Drawing.Color.Transparent;
            this.btnFolding.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFolding.BackgroundImage")));
            this.btnFolding.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFolding.ConstHeight = 49;
            this.btnFolding.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnFolding.FlatAppearance.BorderSize = 0;
            this.btnFolding.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnFolding.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFolding.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFolding.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFolding.FoldImg = ((System.Drawing.Image)(resources.GetObject("btnFolding.FoldImg")));
            this.btnFolding.Image = null;
            this.btnFolding.Location = new System.Drawing.Point(1247, 0);
            this.btnFolding.Margin = new System.Windows.Forms.Padding(0);
            this.btnFolding.Name = "btnFolding";
            this.btnFolding.Size = new System.Drawing.Size(27, 49);
            this.btnFolding.TabIndex = 3;
            this.btnFolding.UnFoldImg = ((System.Drawing.Image)(resources.GetObject("btnFolding.UnFoldImg")));
            this.btnFolding.UseVisualStyleBackColor = false;
            this.btnFolding.Click += new System.EventHandler(this.OnBtnFoldingClick);
            // 
            // annotationTableLayout
            // 
            this.annotationTableLayout.BackColor = System.Drawing.Color.Transparent;
            this.annotationTableLayout.ColumnCount = 3;
            this.annotationTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 410F));
            this.annotationTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.annotationTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.annotationTableLayout.Controls.Add(this.annotationPanel, 0, 0);
            this.annotationTableLayout.Controls.Add(this.editPanel, 2, 0);
            this.annotationTableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.annotationTableLayout.Location = new System.Drawing.Point(0, 0);
            this.annotationTableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.annotationTableLayout.Name = "annotationTableLayout";
            this.annotationTableLayout.RowCount = 1;
            this.annotationTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.annotationTableLayout.Size = new System.Drawing.Size(1247, 36);
            this.annotationTableLayout.TabIndex = 2;
            // 
            // annotationPanel
            // 
            this.annotationPanel.BackColor = System.Drawing.Color.FromArgb(241, 245, 246);
            this.annotationPanel.Controls.Add(this.lblMicroCheckAudit);
            this.annotationPanel.Controls.Add(this.lblCommed);
            this.annotationPanel.Controls.Add(this.lblManualAudit);
            this.annotationPanel.Controls.Add(this.lblSummaryPrinted);
            this.annotationPanel.Controls.Add(this.button_turnup);
            this.annotationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.annotationPanel.Location = new System.Drawing.Point(0, 0);
            this.annotationPanel.Margin = new System.Windows.Forms.Padding(0);
            this.annotationPanel.Name = "annotationPanel";
            this.annotationPanel.Size = new System.Drawing.Size(410, 36);
            this.annotationPanel.TabIndex = 1;
            // 
            // lblMicroCheckAudit
            // 
            this.lblMicroCheckAudit.Identifier = null;
            this.lblMicroCheckAudit.Image = ((System.Drawing.Image)(resources.GetObject("lblMicroCheckAudit.Image")));
            this.lblMicroCheckAudit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMicroCheckAudit.Location = new System.Drawing.Point(337, 7);
            this.lblMicroCheckAudit.Name = "lblMicroCheckAudit";
            this.lblMicroCheckAudit.PageRepeatPrint = false;
            this.lblMicroCheckAudit.PrintId = null;
            this.lblMicroCheckAudit.Size = new System.Drawing.Size(26, 23);
            this.lblMicroCheckAudit.TabIndex = 5;
            this.lblMicroCheckAudit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMicroCheckAudit.UseMnemonic = false;
            // 
            // lblCommed
            // 
            this.lblCommed.Identifier = null;
            this.lblCommed.Image = null;
            this.lblCommed.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCommed.Location = new System.Drawing.Point(177, 7);
            this.lblCommed.Name = "lblCommed";
            this.lblCommed.PageRepeatPrint = false;
            this.lblCommed.PrintId = null;
            this.lblCommed.Size = new System.Drawing.Size(26, 23);
            this.lblCommed.TabIndex = 0;
            this.lblCommed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCommed.UseMnemonic = false;
            // 
            // lblManualAudit
            // 
            this.lblManualAudit.Identifier = null;
            this.lblManualAudit.Image = ((System.Drawing.Image)(resources.GetObject("lblManualAudit.Image")));
            this.lblManualAudit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblManualAudit.Location = new System.Drawing.Point(256, 7);
            this.lblManualAudit.Name = "lblManualAudit";
            this.lblManualAudit.PageRepeatPrint = false;
            this.lblManualAudit.PrintId = null;
            this.lblManualAudit.Size = new System.Drawing.Size(26, 23);
            this.lblManualAudit.TabIndex = 6;
            this.lblManualAudit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblManualAudit.UseMnemonic = false;
            // 
            // lblSummaryPrinted
            // 
            this.lblSummaryPrinted.Identifier = null;
            this.lblSummaryPrinted.Image = ((System.Drawing.Image)(resources.GetObject("lblSummaryPrinted.Image")));
            this.lblSummaryPrinted.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSummaryPrinted.Location = new System.Drawing.Point(95, 7);
            this.lblSummaryPrinted.Name = "lblSummaryPrinted";
            this.lblSummaryPrinted.PageRepeatPrint = false;
            this.lblSummaryPrinted.PrintId = null;
            this.lblSummaryPrinted.Size = new System.Drawing.Size(26, 23);
            this.lblSummaryPrinted.TabIndex = 8;
            this.lblSummaryPrinted.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSummaryPrinted.UseMnemonic = false;
            // 
            // button_turnup
            // 
            this.button_turnup.ButtonText = "";
            this.button_turnup.Image = ((System.Drawing.Image)(resources.GetObject("button_turnup.Image")));
            this.button_turnup.Location = new System.Drawing.Point(0, 3);
            this.button_turnup.Name = "button_turnup";
            this.button_turnup.Size = new System.Drawing.Size(62, 28);
            this.button_turnup.TabIndex = 9;
            this.button_turnup.TipText = "";
            this.button_turnup.UseVisualStyleBackColor = false;
            this.button_turnup.Click += new System.EventHandler(this.button_turnup_Click);
            // 
            // editPanel
            // 
            this.editPanel.AutoSize = true;
            this.editPanel.BackColor = System.Drawing.Color.FromArgb(241, 245, 246);
            this.editPanel.Controls.Add(this.lblState);
            this.editPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editPanel.Location = new System.Drawing.Point(414, 0);
            this.editPanel.Margin = new System.Windows.Forms.Padding(0);
            this.editPanel.Name = "editPanel";
            this.editPanel.Padding = new System.Windows.Forms.Padding(5);
            this.editPanel.Size = new System.Drawing.Size(833, 36);
            this.editPanel.TabIndex = 2;
            // 
            // lblState
            // 
            this.lblState.BackColor = System.Drawing.Color.FromArgb(241, 245, 246);
            this.lblState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblState.ForeColor = System.Drawing.Color.White;
            this.lblState.Identifier = null;
            this.lblState.Image = null;
            this.lblState.Location = new System.Drawing.Point(5, 5);
            this.lblState.Margin = new System.Windows.Forms.Padding(0);
            this.lblState.Name = "lblState";
            this.lblState.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.lblState.PageRepeatPrint = false;
            this.lblState.PrintId = null;
            this.lblState.Size = new System.Drawing.Size(823, 26);
            this.lblState.TabIndex = 11;
            this.lblState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblState.UseMnemonic = false;
            // 
            // panel
            // 
            this.panel.Controls.Add(this.dgvSheet);
            this.panel.Controls.Add(this.lxmbSampleList);
            this.panel.Controls.Add(this.lblAlarmTip);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(4, 0);
            this.panel.Margin = new System.Windows.Forms.Padding(0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(1274, 777);
            this.panel.TabIndex = 1;
            // 
            // dgvSheet
            // 
            this.dgvSheet.AllowUserToAddRows = false;
            this.dgvSheet.AllowUserToDeleteRows = false;
            this.dgvSheet.BackgroundColor = System.Drawing.Color.White;
            this.dgvSheet.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvSheet.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgvSheet.CrossHeadText = null;
            this.dgvSheet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSheet.GridColor = System.Drawing.Color.FromArgb(211, 216, 222);
            this.dgvSheet.Identifier = null;
            this.dgvSheet.Location = new System.Drawing.Point(0, 0);
            this.dgvSheet.Margin = new System.Windows.Forms.Padding(0);
            this.dgvSheet.Name = "dgvSheet";
            this.dgvSheet.PageRepeatPrint = false;
            this.dgvSheet.PrintId = null;
            this.dgvSheet.ReadOnly = true;
            this.dgvSheet.RowHeadersVisible = false;
            this.dgvSheet.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSheet.Size = new System.Drawing.Size(1274, 711);
            this.dgvSheet.TabIndex = 4;
            this.dgvSheet.VirtualMode = true;
            this.dgvSheet.VirtualModeSortedColumn = null;
            this.dgvSheet.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // lxmbSampleList
            // 
            this.lxmbSampleList.BackColor = System.Drawing.Color.FromArgb(236, 241, 247);
            this.lxmbSampleList.BorderLineStyle = LabXpertDmuClient.LabXpertMenuBarPainter.LineStyle.TopLine;
            this.lxmbSampleList.CommandItemHeightLayoutMethod = Quavito.Hematology.PublicControls.MRCommandBarItemHeightLayoutMethod.Filling;
            this.lxmbSampleList.CommandItemsBottomStopOffset = 0;
            this.lxmbSampleList.CommandItemsStartOffset = 15;
            this.lxmbSampleList.CommandItemsStopOffset = 240;
            this.lxmbSampleList.CommandItemsTopStartOffset = 0;
            this.lxmbSampleList.CommandItemWidthLayoutMethod = Quavito.Hematology.PublicControls.MRCommandBarItemWidthLayoutMethod.Left;
            this.lxmbSampleList.Controls.Add(this.btnHistoryResultCmd);
            this.lxmbSampleList.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lxmbSampleList.LayoutStyle = Quavito.Hematology.PublicControls.MRCommandBarItemLayoutStyle.LeftToRight;
            this.lxmbSampleList.Location = new System.Drawing.Point(0, 711);
            this.lxmbSampleList.Name = "lxmbSampleList";
            this.lxmbSampleList.Radius = 8;
            this.lxmbSampleList.RoundStyle = Quavito.Hematology.PublicControls.Corners.None;
            this.lxmbSampleList.ScrollerHeight = 25;
            this.lxmbSampleList.ScrollerWidth = 25;
            this.lxmbSampleList.ScrollStyle = Quavito.Hematology.PublicControls.MRCommandBarScrollStyle.SingleStep;
            this.lxmbSampleList.Size = new System.Drawing.Size(1274, 43);
            this.lxmbSampleList.TabIndex = 3;
            this.lxmbSampleList.UseScroller = true;
            // 
            // btnHistoryResultCmd
            // 
            this.btnHistoryResultCmd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHistoryResultCmd.AutoSize = true;
            this.btnHistoryResultCmd.BackColor = System.Drawing.Color.Transparent;
            this.btnHistoryResultCmd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHistoryResultCmd.ForeColor = System.Drawing.Color.FromArgb(55, 176, 38);
            this.btnHistoryResultCmd.Image = ((System.Drawing.Image)(resources.GetObject("btnHistoryResultCmd.Image")));
            this.btnHistoryResultCmd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnHistoryResultCmd.Location = new System.Drawing.Point(1139, 4);
            this.btnHistoryResultCmd.MaximumSize = new System.Drawing.Size(200, 34);
            this.btnHistoryResultCmd.MinimumSize = new System.Drawing.Size(100, 34);
            this.btnHistoryResultCmd.Name = "btnHistoryResultCmd";
            this.btnHistoryResultCmd.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.btnHistoryResultCmd.Size = new System.Drawing.Size(106, 34);
            this.btnHistoryResultCmd.TabIndex = 5;
            this.btnHistoryResultCmd.Text = "#历史结果";
            this.btnHistoryResultCmd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnHistoryResultCmd.UseVisualStyleBackColor = false;
            this.btnHistoryResultCmd.Click += new System.EventHandler(this.OnBtnHistoryTrendClick);
            // 
            // lblAlarmTip
            // 
            this.lblAlarmTip.BackColor = System.Drawing.Color.Red;
            this.lblAlarmTip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblAlarmTip.Identifier = null;
            this.lblAlarmTip.Image = null;
            this.lblAlarmTip.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblAlarmTip.Location = new System.Drawing.Point(0, 754);
            this.lblAlarmTip.Name = "lblAlarmTip";
            this.lblAlarmTip.PageRepeatPrint = false;
            this.lblAlarmTip.PrintId = null;
            this.lblAlarmTip.Size = new System.Drawing.Size(1274, 23);
            this.lblAlarmTip.TabIndex = 2;
            this.lblAlarmTip.Text = "报警提示";
            this.lblAlarmTip.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblAlarmTip.UseMnemonic = false;
            this.lblAlarmTip.Visible = false;
            this.lblAlarmTip.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnlblAlarmTip_MouseClick);
            // 
            // tipsControl
            // 
            this.tipsControl.BackColor = System.Drawing.Color.FromArgb(241, 245, 246);
            this.tipsControl.SuspendLayout();
            this.tipsControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tipsControl.DropShadowEnabled = false;
            this.tipsControl.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.tipsControl.ResumeLayout(false);
            this.tipsControl.Name = "AlertTips";
            this.tipsControl.ReportTarget = null;
            this.tipsControl.Size = new System.Drawing.Size(278, 120);
            // 
            // CustomizableSampleSheetPlate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayout);
            this.Name = "CustomizableSampleSheetPlate";
            this.Size = new System.Drawing.Size(1280, 821);
            this.mainTableLayout.ResumeLayout(false);
            this.fullBottomTableLayout.ResumeLayout(false);
            this.annotationTableLayout.ResumeLayout(false);
            this.annotationTableLayout.PerformLayout();
            this.annotationPanel.ResumeLayout(false);
            this.editPanel.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSheet)).EndInit();
            this.lxmbSampleList.ResumeLayout(false);
            this.lxmbSampleList.PerformLayout();
            this.ResumeLayout(false);

        }

        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTableLayout;
        private System.Windows.Forms.Panel panel;
        private Quavito.Hematology.PublicControls.MRLabel lblAlarmTip;
        private LabXpertScrollableMenuBar lxmbSampleList;
        /// <summary>
        /// Virtual-mode grid whose rows carry sample ids in Tag and whose columns carry
        /// ColumnTagAnnotation in Tag.
        /// </summary>
        private Quavito.Hematology.PublicControls.MRDataGridView dgvSheet;
        /// <summary>
        /// Alert tips popup, given the report target in the constructor.
        /// </summary>
        private AlertTipsControl tipsControl;
        private MRTableLayoutPanel annotationTableLayout;
        private MRPanel annotationPanel;
        private MRLabel lblMicroCheckAudit;
        private MRLabel lblCommed;
        private MRLabel lblManualAudit;
        private MRLabel lblSummaryPrinted;
        private MRBackImgButton button_turnup;
        private MRPanel editPanel;
        /// <summary>
        /// Edit-state label set by RefreshMenuBarBackColor.
        /// </summary>
        private MRLabel lblState;
        /// <summary>
        /// Fold button that toggles the saved detail-plate collapsed state.
        /// </summary>
        private FoldButton btnFolding;
        private MRTableLayoutPanel fullBottomTableLayout;
        private Button btnHistoryResultCmd;
    }
}
