/*
 * Shows a sample collection as a virtual-mode grid, where the grid holds only a row count and
 * every cell is fetched on demand. OnDgvSheetCellValueNeeded maps a row index to a sample id
 * through the model's id list, ordered by currentOrder. It then reads the sample's display fields
 * through sampleCache, or queries them and caches the result. Model events clear or trim the cache
 * and rebuild or repaint rows, header clicks change the sort column and direction, and new samples
 * are spliced into the id groups and the grid. Column visibility, order and widths come from two
 * shared config singletons, whose change events the plate handles.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;
using System.Linq;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class SamplesSheetPlate : SampleCollectionPlateBase
    {
        #region column

        /// <summary>
        /// Identifies the grid columns independently of the designer fields; columnMap ties each
        /// value to its column, and the shared width config is keyed by these values.
        /// </summary>
        internal enum ColumnType
        {
            SampleState, // sample state
            SampleId, // sample id
            PatientName, // patient name
            CreateTime, // time
            Analyzer, // analyzer
            SerialNo, // lis number
            TubePos, // tubepos
            PatientID, //PatientID
            Flag, // Flag
            AnimalType,
            OwnerName,
 
        }

        /// <summary>
        /// Only these five columns can be sorted, and the strings are the keys saved and compared
        /// against the stored sort state. Any other column maps to an empty string, and clicks on
        /// its header are ignored.
        /// </summary>
        private static Dictionary<ColumnType, string> sortingColumns
            = CollectionAdditory.CreateDictionary<ColumnType, string>(
                ColumnType.CreateTime, "Time",
                ColumnType.SampleId, "SampleId",
                ColumnType.SerialNo, "SerialNo",
                ColumnType.TubePos, "TubePos",
                ColumnType.PatientID, "PatientID"
            );

        #endregion

        /// <summary>
        /// Display fields per sample id, filled lazily by OnDgvSheetCellValueNeeded. A full
        /// collection change clears it; state-change and dirty events drop single entries so those
        /// samples are queried again.
        /// </summary>
        private Dictionary<string, SampleDisplayFields> sampleCache = new Dictionary<string, SampleDisplayFields>();
        /// <summary>
        /// Filled once by InitColumnMap and relied on everywhere a ColumnType must be turned into a
        /// grid column or back.
        /// </summary>
        private Dictionary<ColumnType, DataGridViewColumn> columnMap = new Dictionary<ColumnType, DataGridViewColumn>();
        private ColumnType curSortColumn;
        /// <summary>
        /// Depth of nested OnDgvSheetCellValueNeeded calls; above zero on entry means a re-entrant
        /// call.
        /// </summary>
        private int sheetdgvCellValueNeededEntryCounter = 0;
        internal enum TipType
        {
            None,
            Yellow,
            Red,
        }
        /// <summary>
        /// Last style applied to lblAlarmTip, so FreshTipType restyles only when the level actually
        /// changes.
        /// </summary>
        private TipType tipType = TipType.None;
        /// <summary>
        /// Row back colors used for urgent samples by the FreshUrgencySampleRow methods.
        /// </summary>
        private Color dangerColor = Color.FromArgb(255, 220, 220); // red
        private Color warningColor = Color.FromArgb(255, 249, 225); // yellow
        /// <summary>
        /// Direction used both for the header arrow and for ordering the model's id list when
        /// mapping rows to sample ids.
        /// </summary>
        private SortOrder currentOrder;
        private IReportOperateTarget reportTarget;

        #region constructor
        /// <summary>
        /// Setup order matters: controls must exist before they are touched, and InitColumnMap must
        /// run before SetColumns, which indexes columnMap for every configured column.
        /// </summary>
        public SamplesSheetPlate(IReportOperateTarget srcReportTarget)
        {
            InitializeComponent();
            reportTarget = srcReportTarget;
            // The alert tips dropdown shares the report target used to decide which reports count
            // for state, flag and urgency display.
            tipsControl.ReportTarget = reportTarget;
            InitColumnMap();

            SetColumns();

            // Turns off the grid's shared styling so the colors, heights and padding set below
            // apply.
            dgvSheet.UnifyUI = false;
            dgvSheet.ColumnHeadersHeight = 43;
            dgvSheet.RowTemplate.Height = 50;

            dgvSheet.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(236, 241, 247);
            dgvSheet.RowsDefaultCellStyle.BackColor = Color.White;
            dgvSheet.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(241, 245, 246);
            dgvSheet.DefaultCellStyle.SelectionBackColor = Color.FromArgb(184, 212, 226);

            dgvSheet.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
            dgvSheet.DefaultCellStyle.Padding = new Padding(0, 5, 0, 0);
            // Only the time column wraps, letting its formatted value span the 50-pixel rows.
            colTime.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dgvSheet.RowEnter += OnRowEnter;
            dgvSheet.Scroll += OnScrollEventHandler;
            dgvSheet.CellValueNeeded += OnDgvSheetCellValueNeeded;
            dgvSheet.DataError += OnDgvSheetDataError;
            dgvSheet.CellPainting += OnDgvSheetCellPainting;

            // Default sort column until SetSortOrder or a header click changes it.
            curSortColumn = ColumnType.CreateTime;
            dgvSheet.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;

            // Subscriptions to the two singletons outlive this control unless removed; Dispose
            // unsubscribes both.
            DisplayConfigHelper.Instance.DisplayColChanged += OnDisplayColChanged;
            DisplayExtraHelper.Instance.WidthConfigChanged += OnWidthConfigChanged;
            dgvSheet.ColumnWidthChanged += OnDgvSheetColumnWidthChanged;
        }

        #endregion

        #region properity

        public IReportOperateTarget ReportTarget
        {
            get
            {
                return reportTarget;
            }
            set
            {
                reportTarget = value;
            }
        }

        /// <summary>
        /// Reports of the current target, or an empty list when none is set, so callers can always
        /// enumerate or test Contains.
        /// </summary>
        virtual public List<ReportType> Reports
        {
            get
            {
                if (reportTarget != null)
                {
                    return reportTarget.Reports;
                }
                return new List<ReportType>();
            }
        }

        /// <summary>
        /// Always the detailed view; used as the key when reading and saving this plate's sort
        /// order.
        /// </summary>
        private SampleViewType ViewType
        {
            get
            {
                return SampleViewType.DetailedView;
            }
        }

        #endregion

        /// <summary>
        /// Replaces the design-time header texts with localized strings; the analyzer column is
        /// relabelled here too.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.colState.HeaderText = ResManager.GetStrOrId("IDS_TITLE_STATE");
            this.colSampleId.HeaderText = ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");
            this.colPatientName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PATIENT_NAME");
            this.colTime.HeaderText = ResManager.GetStrOrId("IDS_TITLE_DATETIME");
            this.colAnalyzer.HeaderText = ResManager.GetStrOrId("IDS_ANALYZER");
            this.colSerialNo.HeaderText = ResManager.GetStrOrId("IDS_LIST_LISNO");
            this.colTubePos.HeaderText = ResManager.GetStrOrId("IDS_WLT_TUBEPOS");
            this.colPatientID.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO");
            this.colFlag.HeaderText = ResManager.GetStrOrId("IDS_TABLE_TITLE_FLAG");
            this.colAnimalType.HeaderText = ResManager.GetStrOrId("IDS_ANIMAL_TYPE");
            this.colOwnerName.HeaderText = ResManager.GetStrOrId("IDS_OWNER_NAME");
        }


        internal override void FreshTipSerious()
        {
            this.FreshTipType(TipType.Red);
        }

        internal override void FreshTipWarning()
        {
            this.FreshTipType(TipType.Yellow);
        }

        /// <summary>
        /// The banner is hidden when there is no urgent sample or urgent-first display is off.
        /// Otherwise each non-zero count adds "label, colon, count" plus two spaces. For example, 2
        /// critical, 0 TAT alarms and 1 TAT warning gives two segments, followed by the
        /// emergency-sample text.
        /// </summary>
        public override void SetAlarmModel(AlarmSampleModel model)
        {
            // no tip
            if (model == null || !model.HasUrgencySample())
            {
                this.lblAlarmTip.Visible = false;
            }
            else
            {
                // no tip
                if (!DisplayConfigHelper.Instance.IsUrgencySampleFirst)
                {
                    this.lblAlarmTip.Visible = false;
                    return;
                }

                this.FreshTip(model);

                string colon = ResManager.GetString("IDS_COLON");
                string tipText = string.Empty;
                if (model.DangerSamplesCount > 0)
                {
                    tipText += string.Format("{0}{1}{2}  ", ResManager.GetStrOrId("IDS_ALERT_SAMPLE_CRITICAL_VALUE"), colon,
                                                            model.DangerSamplesCount.ToString());
                }
                if (model.TATAlarmSamplesCount > 0)
                {
                    tipText += string.Format("{0}{1}{2}  ", ResManager.GetStrOrId("IDS_ALERT_SAMPLE_TAT_TIMEOUT"), colon,
                                                            model.TATAlarmSamplesCount.ToString());
                }
                if (model.TATWarningSamplesCount > 0)
                {
                    tipText += string.Format("{0}{1}{2}  ", ResManager.GetStrOrId("IDS_ALERT_SAMPLE_TAT_WARNING"), colon,
                                                            model.TATWarningSamplesCount.ToString());
                }

                tipText += this.GetEmergencySamplesAlarmTip(model, colon);

                this.lblAlarmTip.Text = tipText;
                this.lblAlarmTip.Visible = true;
            }
        }

        /// <summary>
        /// Unsubscribes from the old model before subscribing to the new one, so handlers are never
        /// attached twice. A null model detaches everything and empties the grid.
        /// </summary>
        public override void SetModel(ISampleCollectionViewModel model)
        {
            // stop listening to the current model
            if (this.collectionModel != null)
            {
                this.collectionModel.SampleCollectionChanged -= this.OnSampleCollectionChanged;
                this.collectionModel.SampleStateChanged -= this.OnSampleCollectionModelSampleStateChanged;
                this.collectionModel.SampleCollectionDirty -= this.OnSampleCollectionDirty;
            }

            if (model != null)
            {
                this.collectionModel = model;

                // listen to the new model
                this.collectionModel.SampleCollectionChanged += this.OnSampleCollectionChanged;
                this.collectionModel.SampleStateChanged += this.OnSampleCollectionModelSampleStateChanged;
                this.collectionModel.SampleCollectionDirty += this.OnSampleCollectionDirty;
            }
            else
            {
                this.collectionModel = null;
                this.dgvSheet.Rows.Clear();
            }
        }

        /// <summary>
        /// Set Sort Order Of Plate According To Sort Order Of collectionModel
        /// ***Have to Set A Default Order, when there's no Sort Order, if it is a Empty SheetPlate
        /// </summary>
        public override void SetSortOrder()
        {
            SampleTabSortOrderItem sortOrderListSortState = base.GetSortOrder(this.ViewType);

            ColumnType tmpcurSortColumn = ColumnType.CreateTime;
            SortOrder tmpCurrentOrder = SortOrder.Ascending;
            if (sortOrderListSortState != null)
            {
                string sortMode = sortOrderListSortState.CurrentSortColumn;
                foreach (KeyValuePair<ColumnType, DataGridViewColumn> kp in this.columnMap)
                {
                    ColumnType col = kp.Key;
                    DataGridViewColumn c = kp.Value;
                    string columnSortMode = sortingColumns.ContainsKey(col) ? sortingColumns[col] : string.Empty;
                    if (columnSortMode == sortMode && c.Visible)
                    {
                        tmpcurSortColumn = col;
                        tmpCurrentOrder = ToSortOrder(sortOrderListSortState.IsAscending);
                        break;
                    }
                }
            }

            this.curSortColumn = tmpcurSortColumn;
            this.currentOrder = tmpCurrentOrder;
            this.FreshSortOrderArrow();
        }

        /// <summary>
        /// Ignored when there is nothing to add or no model data. The flag tested in the loop
        /// reflects only the current sample, not earlier ones.
        /// </summary>
        public override void Addsamples(Dictionary<string, SampleGroupType> addDict)
        {
            if (addDict == null || addDict.Count == 0 || this.collectionModel == null || this.collectionModel.Data == null)
            {
                return;
            }
            bool bIsAnySampleAdded = false;
            foreach (var pair in addDict)
            {
                // Captured before the id list changes so the grid can be adjusted relative to what
                // the user was looking at.
                int firstDisplayedRowIndex = this.dgvSheet.FirstDisplayedScrollingRowIndex;
                int current = this.GetCurrentRowIndex();
                bIsAnySampleAdded = Add(this.collectionModel.Data.SampleKeyIds, pair.Key, pair.Value, this.GetNewSampleSortOrder());
                if (bIsAnySampleAdded)
                {
                    int sampleIndex = GetSampleOrderIndex(pair.Key);
                    if (sampleIndex >= 0)
                    {
                        // Inserting at or before the current row pushes that row down, so it keeps
                        // showing the same sample once indices shift. For example, with current
                        // row 5 and the new sample at index 2, the current row becomes 6. The
                        // scroll offset moves by one for the same reason. A later position only
                        // needs one more row, since virtual rows carry no data of their own.
                        if (sampleIndex <= current)
                        {
                            this.dgvSheet.Rows.Insert(sampleIndex, 1);
                            this.dgvSheet.FirstDisplayedScrollingRowIndex = firstDisplayedRowIndex + 1;
                        }
                        else
                        {
                            this.dgvSheet.Rows.Add();
                        }
                        // With no current row, GetCurrentRowIndex returned -1, so the first row is
                        // selected after adding.
                        if (current < 0)
                        {
                            SetSelectRow(0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows only columns listed in the display config and orders them by their position in
        /// that list. Analyzer has no SampleListCol case, so colAnalyzer is always hidden here.
        /// Widths are then reapplied from the shared width config.
        /// </summary>
        internal void SetColumns()
        {
            var cols = DisplayConfigHelper.Instance.DisplayCols
                .Select(SampleListColToColumnType).ToList();
            foreach (DataGridViewColumn c in this.dgvSheet.Columns)
            {
                c.Visible = cols.Exists(ct => columnMap[ct] == c);
            }
            int i = 0;
            foreach (ColumnType type in cols)
            {
                columnMap[type].DisplayIndex = i;
                ++i;
            }
            SetColumnWidth();
        }

        /// <summary>
        /// Index of the grid's current row, or -1 when there is none.
        /// </summary>
        internal int GetCurrentRowIndex()
        {
            int index = -1;
            if (this.dgvSheet.CurrentRow != null)
            {
                index = this.dgvSheet.CurrentRow.Index;
            }
            return index;
        }

        /// <summary>
        /// Selected sample ids as dictionary keys with empty values, each id once; callers such as
        /// SetCurSampleVersion fill the values.
        /// </summary>
        internal override Dictionary<string, string> GetsSelectedSampleIDs()
        {
            DataGridViewSelectedRowCollection rows = this.dgvSheet.SelectedRows;
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (DataGridViewRow dr in rows)
            {
                string id = this.GetCurrentSampleId(dr.Index);
                if (!result.Keys.Contains(id))
                    result.Add(this.GetCurrentSampleId(dr.Index), string.Empty);
            }
            return result;
        }

        /// <summary>
        /// SelectedRows is not in row order, so ids are sorted by row index. For example, rows
        /// selected as 7, 2, 5 come back as the ids of rows 2, 5 and 7.
        /// </summary>
        internal override List<string> GetsSortedSelectedSampleIDs()
        {
            DataGridViewSelectedRowCollection rows = this.dgvSheet.SelectedRows;
            var rowMap = new Dictionary<int, string>();
            foreach (DataGridViewRow dr in rows)
            {
                rowMap.Add(dr.Index, this.GetCurrentSampleId(dr.Index));
            }
            var sortedRowMap = from n in rowMap orderby n.Key select n;
            return (from n in sortedRowMap select n.Value).ToList();
        }

        internal override void SelectNextSample()
        {
            SelectNextSample(this.dgvSheet);
        }

        /// <summary>
        /// Fills in the version only for the sample in the current row, and only if the caller
        /// asked for that id; other entries are left untouched.
        /// </summary>
        internal override void SetCurSampleVersion(Dictionary<string, string> ids)
        {
            if (ids.Count > 0 && this.dgvSheet.CurrentRow != null)
            {
                string id = this.GetCurrentSampleId(this.dgvSheet.CurrentRow.Index);
                if (ids.Keys.Contains(id))
                {
                    SampleViewModel curSample = this.collectionModel.GetCurrentSample();
                    var sampleViewModel = curSample == null ? null : curSample.ViewModel;
                    if (sampleViewModel != null)
                    {
                        ids[id] = sampleViewModel.Version;
                    }
                }
            }
        }

        /// <summary>
        /// Throws for columns outside the five sortable ones, but curSortColumn only ever holds one
        /// of those.
        /// </summary>
        internal override SampleOrderField GetCurSampleOrder()
        {
            return this.ChangeColTypeToOrderField(this.curSortColumn);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            FreshSortOrderArrow();
        }

        /// <summary>
        /// With no current row, shows the select-sample hint at the cursor and returns false with
        /// an empty id.
        /// </summary>
        protected override bool GetCurSampleIdFromUI(out string sampleId)
        {
            sampleId = string.Empty;
            DataGridView dgv = dgvSheet;
            DataGridViewRow row = null;
            row = dgv.CurrentRow;

            if (row == null)
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SELECT_SAMPLE_FIRST");
                return false;
            }

            sampleId = this.GetCurrentSampleId(row.Index);
            return true;
        }

        /// <summary>
        /// Throws for any SampleListCol without a case here, which aborts SetColumns.
        /// </summary>
        private static ColumnType SampleListColToColumnType(SampleListCol col)
        {
            switch (col)
            {
            case SampleListCol.SampleState: return ColumnType.SampleState;
            case SampleListCol.SampleId: return ColumnType.SampleId;
            case SampleListCol.SerialNo: return ColumnType.SerialNo;
            case SampleListCol.PatientName: return ColumnType.PatientName;
            case SampleListCol.AnimalType: return ColumnType.AnimalType;
            case SampleListCol.OwnerName: return ColumnType.OwnerName;
            case SampleListCol.TubePos: return ColumnType.TubePos;
            case SampleListCol.SampleTime: return ColumnType.CreateTime;
            case SampleListCol.PatientID: return ColumnType.PatientID;
            case SampleListCol.Flag: return ColumnType.Flag;
            default: throw new ArgumentOutOfRangeException("col");
            }
        }

        #region event handler

        private void OnDisplayColChanged(object sender, DisplayColChangedArgs e)
        {
            this.SetColumns();
        }

        /// <summary>
        /// Ignores clicks while there are no samples and on headers of columns that aren't
        /// sortable.
        /// </summary>
        private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (collectionModel == null || collectionModel.Data == null
                || collectionModel.Data.SampleKeyIds.IdsCount() <= 0)
            {
                return;
            }
            // get the view container that was clicked.
            ColumnType col = this.columnMap.First(p => p.Value == dgvSheet.Columns[e.ColumnIndex]).Key;
            string curSortMode = sortingColumns.ContainsKey(col) ? sortingColumns[col] : string.Empty;
            if (string.IsNullOrEmpty(curSortMode))
            {
                return;
            }
            // A new column starts ascending, while a second click on the same column flips the
            // direction. For example, Time ascending becomes Time descending, and from there a
            // click on SampleId gives SampleId ascending.
            bool Change2OtherColumn = !(this.curSortColumn == col);
            this.curSortColumn = col;
            this.currentOrder = Change2OtherColumn ? SortOrder.Ascending : ReverseSort(this.currentOrder);
            this.FreshSortOrderArrow();
            SaveSortOrder(ViewType, curSortMode, this.currentOrder);

            //re-generate the items
            this.dgvSheet.RowEnter -= OnRowEnter;

            this.dgvSheet.Rows.Clear();
            this.dgvSheet.RowCount = this.collectionModel.Data.SampleKeyIds.IdsCount();
            SetCurrentCell();

            this.dgvSheet.RowEnter += OnRowEnter;
            // Listeners are told only when the column changed, not when just the direction
            // flipped.
            if (Change2OtherColumn)
            {
                RaiseSortColumnChanged(sender, new SortColumnChangedEventArgs { sortColumn = ChangeColTypeToOrderField(this.curSortColumn) });
            }
        }

        private SampleOrderField ChangeColTypeToOrderField(ColumnType colType)
        {
            SampleOrderField orderField = SampleOrderField.Time;
            switch (colType)
            {
                case ColumnType.CreateTime: orderField = SampleOrderField.Time; break;
                case ColumnType.SampleId: orderField = SampleOrderField.SampleId; break;
                case ColumnType.SerialNo: orderField = SampleOrderField.SerialNo; break;
                case ColumnType.TubePos: orderField = SampleOrderField.TubePos; break;
                case ColumnType.PatientID: orderField = SampleOrderField.PatientID; break;
                default: throw new ArgumentOutOfRangeException();
            }
            return orderField;
        }

        /// <summary>
        /// A None order still shows an ascending arrow.
        /// </summary>
        private void FreshSortOrderArrow()
        {
            this.dgvSheet.VirtualModeSortedColumn = this.columnMap[this.curSortColumn];
            this.dgvSheet.VirtualModeSortOrder = (this.currentOrder == SortOrder.None) ? SortOrder.Ascending : this.currentOrder;
        }

        /// <summary>
        /// Fires a data-update request only for vertical scrolls that reach the last row. For
        /// example, with 100 rows and 20 fully shown, a NewValue of 80 gives 100 and raises it,
        /// while 79 does not.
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
            this.RaiseSamplesSheetDataUpdate(sender,
                new SortColumnChangedEventArgs { sortColumn = this.ChangeColTypeToOrderField(this.curSortColumn) });
        }

        /// <summary>
        /// Rebuilds the virtual rows after the model's collection changes. A PageMissed update
        /// keeps the cache and restores the scroll position; any other update type is a full
        /// refresh and clears the cache first.
        /// </summary>
        private void OnSampleCollectionChanged(object sender, SampleCollectionChangedEventArgs e)
        {
            // refresh list.
            try
            {
                this.dgvSheet.RowEnter -= OnRowEnter;

                int fdrIndex = this.dgvSheet.FirstDisplayedScrollingRowIndex;
                int selRow = this.GetCurrentRowIndex();
                if (SampleCollectionUpdateType.PageMissed != e.UpdateType)
                {
                    // full update
                    this.sampleCache.Clear();
                }

                this.dgvSheet.Rows.Clear();

                if (this.collectionModel != null && this.collectionModel.Data != null
                    && this.collectionModel.Data.SampleKeyIds != null
                    && this.collectionModel.Data.SampleKeyIds.IdsCount() > 0)
                {
                    // Before rows are created, an unset direction is forced to CreateTime
                    // ascending so the id list has a defined order.
                    if (this.currentOrder == SortOrder.None)
                    {
                        this.currentOrder = SortOrder.Ascending;
                        this.curSortColumn = ColumnType.CreateTime;
                    }

                    this.dgvSheet.RowCount = this.collectionModel.Data.SampleKeyIds.IdsCount();
                }
                // Restores the selection using the row index captured before the rebuild, or the
                // model's current sample if it still exists.
                SetSelectRow(selRow);
                // The old first visible row is reapplied only if it still fits. For example, 12
                // with 30 rows is restored, but 12 with 10 rows is not.
                if (SampleCollectionUpdateType.PageMissed == e.UpdateType
                    && fdrIndex >= 0 && fdrIndex < this.dgvSheet.RowCount)
                {
                    this.dgvSheet.FirstDisplayedScrollingRowIndex = fdrIndex;
                }
            }
            finally
            {
                this.dgvSheet.RowEnter += OnRowEnter;
            }
        }

        /// <summary>
        /// Maps a grid row to a sample id by indexing the model's ids ordered by currentOrder; rows
        /// past the id count give an empty string.
        /// </summary>
        private string GetCurrentSampleId(int rowid)
        {
            if (this.collectionModel == null || this.collectionModel.Data == null)
            {
                return string.Empty;
            }

            if (rowid >= this.collectionModel.Data.SampleKeyIds.IdsCount())
            {
                return string.Empty;
            }

            List<string> orderedIdList = this.collectionModel.Data.SampleKeyIds.GetOrderList(this.currentOrder);
            return orderedIdList[rowid];
        }

        /// <summary>
        /// Puts the grid cursor on the model's current sample. An unknown sample goes to row 0, and
        /// an index past the end is clamped to the last row. Nothing happens on an empty grid.
        /// </summary>
        private void SetCurrentCell()
        {
            int index = this.GetSampleOrderIndex(this.collectionModel.CurSampleId);
            if (this.dgvSheet.RowCount > 0)
            {
                if (index < 0)
                {
                    index = 0;
                }

                if (index >= this.dgvSheet.RowCount)
                {
                    index = this.dgvSheet.RowCount - 1;
                }

                this.dgvSheet.CurrentCell = this.dgvSheet[0, index];
            }
        }

        /// <summary>
        /// Changes the grid cursor only when the model accepts the new current sample.
        /// </summary>
        internal override bool SetCurSample(string id)
        {
            if (!this.collectionModel.SetCurrentSample(id, true))
            {
                return false;
            }

            this.SetCurrentCell();
            return true;
        }

        /// <summary>
        /// Position of the id in the current ordering, or -1 when the id is null, absent or there
        /// is no data.
        /// </summary>
        private int GetSampleOrderIndex(string id)
        {
            if (id == null || this.collectionModel == null || this.collectionModel.Data == null)
            {
                return -1;
            }

            List<string> orderedIdList = this.collectionModel.Data.SampleKeyIds.GetOrderList(this.currentOrder);
            return orderedIdList.FindIndex(i => i == id);
        }

        /// <summary>
        /// Yellow and Red restyle the banner. None only records the level and leaves the previous
        /// colors.
        /// </summary>
        private void FreshTipType(TipType type)
        {
            if (this.tipType != type)
            {
                if (type == TipType.Yellow)
                {
                    this.lblAlarmTip.BackColor = Color.FromArgb(255, 249, 225);
                    this.lblAlarmTip.ForeColor = Color.FromArgb(237, 142, 47);
                    this.lblAlarmTip.Image  = Properties.Resources.AlarmTip_Yellow;
                }
                else if (type == TipType.Red)
                {
                    this.lblAlarmTip.BackColor = Color.FromArgb(255, 197, 197);
                    this.lblAlarmTip.ForeColor = Color.FromArgb(234, 73, 73);
                    this.lblAlarmTip.Image  = Properties.Resources.AlarmTip_Red;
                }

                this.tipType = type;
            }
        }

        private void OnWidthConfigChanged(object sender, System.EventArgs e)
        {
            this.SetColumnWidth();
        }

        /// <summary>
        /// When the shared config isn't mid-update, the new width is stored under the column's type
        /// and UpdateWidthSet is called.
        /// </summary>
        private void OnDgvSheetColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (!DisplayExtraHelper.Instance.IsUpdating)
            {
                ColumnType type = columnMap.FirstOrDefault(k => k.Value == e.Column).Key;
                DisplayExtraHelper.Instance.WidthCollection[type] = e.Column.Width;
                DisplayExtraHelper.Instance.UpdateWidthSet();
            }
        }

        /// <summary>
        /// Selects a row and makes the model's current sample match it. The model's current sample
        /// wins if it is still in the collection; otherwise the given index is clamped to the last
        /// row, and a negative one to 0. For example, index 40 with 25 rows and the current sample
        /// gone selects row 24. An empty grid clears the model's current sample.
        /// </summary>
        private void SetSelectRow(int index)
        {
            if (this.dgvSheet.RowCount > 0
                && this.collectionModel != null
                && this.collectionModel.Data != null
                && this.collectionModel.Data.SampleKeyIds != null)
            {
                if (this.collectionModel.Data.SampleKeyIds.Contains(this.collectionModel.CurSampleId))
                {
                    index = this.GetSampleOrderIndex(this.collectionModel.CurSampleId);
                }
                else if (index >= this.dgvSheet.RowCount)
                {
                    index = this.dgvSheet.RowCount - 1;
                }

                if (index < 0)
                {
                    index = 0;
                }

                this.dgvSheet.CurrentCell = this.dgvSheet[0, index];
                this.collectionModel.SetCurrentSample(this.GetCurrentSampleId(index), true);
            }
            else if (this.collectionModel != null)
            {
                this.collectionModel.SetCurrentSample(null, true);
            }
        }

        /// <summary>
        /// Finds the row showing the changed sample, drops its cached fields and repaints only that
        /// row, stopping at the first match.
        /// </summary>
        private void OnSampleCollectionModelSampleStateChanged(object sender, SampleOperateEventArgs e)
        {
            foreach (DataGridViewRow row in this.dgvSheet.Rows)
            {
                if (this.GetCurrentSampleId(row.Index) == e.ID)
                {
                    // clear cache and update row.
                    if (this.sampleCache.ContainsKey(e.ID))
                    {
                        this.sampleCache.Remove(e.ID);
                    }
                    this.dgvSheet.InvalidateRow(row.Index);

                    break;
                }
            }
        }

        /// <summary>
        /// Dropping the cached fields makes the whole-grid repaint query those samples again
        /// through CellValueNeeded.
        /// </summary>
        private void OnSampleCollectionDirty(object sender, SampleCollectionDirtyEventArgs e)
        {
            List<string> ids = e.DirtyIds;
            if (ids != null && ids.Count > 0)
            {
                foreach (string id in ids)
                {
                    if (this.sampleCache.ContainsKey(id))
                    {
                        this.sampleCache.Remove(id);
                    }
                }

                this.dgvSheet.Invalidate();
            }
        }

        /// <summary>
        /// When the user moves to another row, any edit in progress on the previous sample is
        /// ended. The model is then pointed at the new row's sample.
        /// </summary>
        private void OnRowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (this.collectionModel != null)
            {
                string sampleID = this.GetCurrentSampleId(e.RowIndex);
                SampleViewModel lastSample = this.collectionModel.GetCurrentSample();
                if (lastSample != null && lastSample.IsEditing
                    && lastSample.ViewModel.Identifier != sampleID)
                {
                    lastSample.EndEdit(false);
                }

                this.collectionModel.SetCurrentSample(sampleID, false);
                SampleViewModel currentSample = this.collectionModel.GetCurrentSample();
                // The row's sample no longer resolves, so the notice and the refresh are posted
                // with BeginInvoke and run after this RowEnter handler returns, not inside it.
                if (currentSample == null || currentSample.ViewModel == null)
                {
                    this.BeginInvoke((Action)(() =>
                        {
                            MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_SAMPLE_WAS_DELETED"),
                                ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"));
                            this.RaiseRefreshSampleCollection();
                        }));
                }
            }
        }

        /// <summary>
        /// Supplies each cell's value in virtual mode. Rows beyond the grid or the model's id count
        /// get nothing. Cached fields are used when present, and missing ones are queried and
        /// cached only when the query returns something.
        /// </summary>
        private void OnDgvSheetCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // check if the row index is in the range.
            if (e.RowIndex >= this.dgvSheet.RowCount)
            {
                return;
            }

            if (this.collectionModel == null || this.collectionModel.Data == null
                 || e.RowIndex >= this.collectionModel.Data.SampleKeyIds.IdsCount())
            {
                return;
            }

            bool reenter = false;
            // get basic informaion of the sample.
            try
            {
                // Counts nesting so a call made while another is still running can be detected.
                reenter = this.sheetdgvCellValueNeededEntryCounter > 0;
                this.sheetdgvCellValueNeededEntryCounter++;
                SampleDisplayFields sampleFields = null;
                string id = GetCurrentSampleId(e.RowIndex);
                if (this.sampleCache.ContainsKey(id))
                {
                    sampleFields = this.sampleCache[id];
                }
                else
                {
                    sampleFields = collectionModel.QuerySampleFields(id);
                    if (sampleFields != null)
                    {
                        this.sampleCache[id] = sampleFields;
                    }
                }
                DataGridViewColumn column = this.dgvSheet.Columns[e.ColumnIndex];
                // With no fields, the state column shows the empty image and every other cell
                // stays blank.
                if (sampleFields == null)
                {
                    if (column == this.colState)
                    {
                        e.Value = Properties.Resources.Empty;
                    }
                    return;
                }

                if (column == this.colState)
                {
                    e.Value = UIHelper.GetStateImage(sampleFields, this.Reports);
                }
                else if (column == this.colSampleId)
                {
                    e.Value = sampleFields.SampleID;
                }
                else if (column == this.colSerialNo)
                {
                    e.Value = sampleFields.SerialNo;
                }
                else if (column == this.colPatientName)
                {
                    e.Value = UIHelper.GenerateNameStr(sampleFields.PatientName, sampleFields.PatientLastName);
                }
                else if (column == this.colTubePos)
                {
                    e.Value = UIHelper.GetTubePosString(sampleFields.TubePos, this.Reports);
                }
                else if (column == this.colTime)
                {
                    e.Value = UIHelper.SwitchDateTimeFormat(sampleFields.CreateTime, true);
                }
                else if (column == this.colAnalyzer)
                {
                    e.Value = sampleFields.Analyzer;
                }
                else if (column == this.colPatientID)
                {
                    e.Value = sampleFields.PatientID;
                }
                else if (column == this.colFlag)
                {
                    e.Value = UIHelper.GetSampleAlertFlag(sampleFields, this.Reports);
                }
                else if (column == this.colAnimalType)
                {
                    e.Value = sampleFields.AnimalType;
                }
                else if (column == this.colOwnerName)
                {
                    e.Value = sampleFields.OwnerName;
                }

                // Recolors the whole row on every cell request, using only TAT states of reports
                // in the current report list plus the emergency and danger state.
                if (sampleFields != null)
                {
                    DataGridViewRow row = this.dgvSheet.Rows[e.RowIndex];
                    FreshUrgencySampleRowBackColor(row, this.Reports, (from tat in sampleFields.ReportTatState
                                                                       where this.Reports.Contains(tat.Key)
                                                                       select tat.Value), sampleFields.EmergencyState,
                                                     r => sampleFields.IsReportDanger(r));
                }
            }
            finally
            {
                // The counter is decremented but kept at zero or above. A nested call then
                // repaints the whole grid and logs the depth left over.
                this.sheetdgvCellValueNeededEntryCounter = Math.Max(0, this.sheetdgvCellValueNeededEntryCounter - 1);
                if (reenter)
                {
                    this.dgvSheet.Invalidate();
                    GenericLogger<TraceLogger>.RecordInfo("SamplesSheetPlate.OnDgvSheetCellValueNeeded:reentry occured, "
                        + "this.sheetdgvCellValueNeededEntryCounter is {0}.", new object[] { this.sheetdgvCellValueNeededEntryCounter });
                }
            }
        }

        #endregion

        internal override void FreshUrgencySampleRowSeriousBackColor(DataGridViewRow row)
        {
            row.DefaultCellStyle.BackColor = this.dangerColor;
        }

        internal override void FreshUrgencySampleRowWarningBackColor(DataGridViewRow row)
        {
            row.DefaultCellStyle.BackColor = this.warningColor;
        }

        /// <summary>
        /// Restores the alternating look, with even rows white and odd rows the same color as
        /// AlternatingRowsDefaultCellStyle set in the constructor.
        /// </summary>
        internal override void FreshUrgencySampleRowDefaultBackColor(DataGridViewRow row)
        {
            row.DefaultCellStyle.BackColor = row.Index % 2 == 0 ? Color.White : Color.FromArgb(241, 245, 246);
        }

        /// <summary>
        /// When any sample added returns true and modify model.
        /// </summary>
        private bool Add(GroupIdsModel model, string id, SampleGroupType type, SortOrder order)
        {
            // Read once so the whole add uses a single urgent-first setting.
            bool bUrgFirst = DisplayConfigHelper.Instance.IsUrgencySampleFirst;
            var result = new KeyValuePair<bool, List<string>>(false, null);
            // add to non-normal groups according to the type firstly, whether urgency sample deserves top or not.
            switch (type)
            {
                case SampleGroupType.General:
                    result = this.Add(model.General, id, order);
                    model.General = result.Value;
                    break;

                case SampleGroupType.Danger:
                    result = this.Add(model.Danger, id, order);
                    model.Danger = result.Value;
                    break;

                case SampleGroupType.TatAlarm:
                    result = this.Add(model.TATAlarm, id, order);
                    model.TATAlarm = result.Value;
                    break;

                case SampleGroupType.TatWarning:
                    result = this.Add(model.TATWarning, id, order);
                    model.TATWarning = result.Value;
                    break;

                case SampleGroupType.STAT:
                    result = this.Add(model.STAT, id, order);
                    model.STAT = result.Value;
                    break;

                case SampleGroupType.ASAP:
                    result = this.Add(model.ASAP, id, order);
                    model.ASAP = result.Value;
                    break;

                default:
                    break;
            }

            // besides, add to general(normal) list when UrgSampleFirst-off and it is a urgency sample
            if (!bUrgFirst && type != SampleGroupType.General)
            {
                result = this.Add(model.General, id, order);
                model.General = result.Value;
            }

            return result.Key;
        }

        /// <summary>
        /// Returns whether array has been changed and current new array.
        /// </summary>
        private KeyValuePair<bool, List<string>> Add(List<string> array, string id, SortOrder order)
        {
            // The id is added only if absent: Descending puts it at the front, otherwise it goes
            // to the end. A duplicate id returns false with an unchanged copy.
            bool change = false;
            // A null list is treated as empty. A new list is always returned, even when nothing
            // changed.
            List<String> list = array == null ? new List<string>() : array.ToList();
            if (!list.Contains(id))
            {
                if (order == SortOrder.Descending)
                {
                    list.Insert(0, id);
                }
                else
                {
                    list.Add(id);
                }

                change = true;
            }

            return new KeyValuePair<bool, List<string>>(change, list);
        }

        /// <summary>
        /// Handling the event with an empty body keeps the grid from raising its default data-error
        /// dialog.
        /// </summary>
        private void OnDgvSheetDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
        
        /// <summary>
        /// Paints the cell's standard parts, then draws a vertical line in grid color one pixel
        /// inside the right edge, from top+1 to bottom-2. Marking the event handled stops the grid
        /// from painting the cell again.
        /// </summary>
        private void OnDgvSheetCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            Rectangle rect = e.CellBounds;

            using (Pen pen = new Pen(dgvSheet.GridColor))
            {
                e.Paint(rect, e.PaintParts);
                e.PaintContent(rect);
                e.Graphics.DrawLine(pen, new Point(rect.Right - 1, rect.Top + 1), new Point(rect.Right - 1, rect.Bottom - 2));

                e.Handled = true;
            }
        }

        /// <summary>
        /// Cleared first so repeated calls can't throw on duplicate keys; every ColumnType value
        /// gets an entry, which SetColumns and FreshSortOrderArrow need.
        /// </summary>
        private void InitColumnMap()
        {
            this.columnMap.Clear();
            this.columnMap.Add(ColumnType.SampleState, this.colState);
            this.columnMap.Add(ColumnType.SampleId, this.colSampleId);
            this.columnMap.Add(ColumnType.PatientName, this.colPatientName);
            this.columnMap.Add(ColumnType.CreateTime, this.colTime);
            this.columnMap.Add(ColumnType.TubePos, this.colTubePos);
            this.columnMap.Add(ColumnType.Analyzer, this.colAnalyzer);
            this.columnMap.Add(ColumnType.SerialNo, this.colSerialNo);
            this.columnMap.Add(ColumnType.PatientID, this.colPatientID);
            this.columnMap.Add(ColumnType.Flag, this.colFlag);

            this.columnMap.Add(ColumnType.AnimalType, this.colAnimalType);
            this.columnMap.Add(ColumnType.OwnerName, this.colOwnerName);
        }

        /// <summary>
        /// Selects the first row only when the refresh reports success and rows exist.
        /// </summary>
        private void OnlblAlarmTip_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.RaiseRefreshSamples(sender) && this.dgvSheet.Rows.Count > 0)
            {
                this.dgvSheet.CurrentCell = this.dgvSheet[0, 0];
            }
        }

        /// <summary>
        /// Applies widths from the shared config to every mapped column except the analyzer, which
        /// fills the remaining space.
        /// </summary>
        private void SetColumnWidth()
        {
            this.colTubePos.Width = DisplayExtraHelper.Instance.WidthCollection[ColumnType.TubePos];
            this.colState.Width = DisplayExtraHelper.Instance.WidthCollection[ColumnType.SampleState];
            this.colPatientName.Width
                = DisplayExtraHelper.Instance.WidthCollection[ColumnType.PatientName];
            this.colSampleId.Width
                = DisplayExtraHelper.Instance.WidthCollection[ColumnType.SampleId];
            this.colSerialNo.Width
                = DisplayExtraHelper.Instance.WidthCollection[ColumnType.SerialNo];
            this.colTime.Width
                = DisplayExtraHelper.Instance.WidthCollection[ColumnType.CreateTime];
            this.colPatientID.Width
                = DisplayExtraHelper.Instance.WidthCollection[ColumnType.PatientID];
            this.colFlag.Width
                = DisplayExtraHelper.Instance.WidthCollection[ColumnType.Flag];
            this.colAnimalType.Width
                = DisplayExtraHelper.Instance.WidthCollection[ColumnType.AnimalType];
            this.colOwnerName.Width
                = DisplayExtraHelper.Instance.WidthCollection[ColumnType.OwnerName];
        }

        /// <summary>
        /// Under time or serial-number sorting, new samples always take the ascending path in the
        /// id list add, which appends them; other columns follow the current direction.
        /// </summary>
        private SortOrder GetNewSampleSortOrder()
        {
            if (this.curSortColumn == ColumnType.CreateTime || this.curSortColumn == ColumnType.SerialNo)
            {
                return SortOrder.Ascending;
            }

            return this.currentOrder;
        }

        /// <summary>
        /// Opens the tips dropdown above the button by offsetting it by its own height, and only if
        /// it isn't already shown. Exceptions are logged, and critical ones are rethrown.
        /// </summary>
        private void button_turnup_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.tipsControl.Visible)
                {
                    this.tipsControl.Show(this.button_turnup, this.button_turnup.Location.X, -this.tipsControl.Height);
                }
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }
    }
}
