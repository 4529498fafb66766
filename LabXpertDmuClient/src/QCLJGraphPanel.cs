/*
 * Shows the usable QC batch files in a grid and draws the selected file's trend chart from the
 * shared LJMultiQCViewModel singleton. Choosing a grid row pushes its batch number into the view
 * model. The view model's ViewModelChanged event then redraws the chart and resets both toggle
 * menus. Menu commands delete points, toggle new-bottle marks, calculate and save pre-values,
 * print, preview and export, all reading the view model's Data and SortedDateSet. The calPreValue
 * flag and the menu texts together track calculation mode; leaving the panel or changing file row
 * prompts to save while that mode is on. RefreshFileInfo rebuilds the grid with its two grid
 * handlers detached and reattached afterwards.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using LabXpertDmuClient.Properties;
using Quavito.Hematology.PublicControls;
using XQDatParser;
using Quavito.Hematology.Utility;
using System.Drawing;
using Quavito.Hematology.Logger;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Data;
using Quavito.Hematology.CustomControls;

#endregion

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Panel built on QCPanelBase. Most data state lives in LJMultiQCViewModel.Instance rather than
    /// in the panel. The panel itself keeps only calPreValue, the grid rows and the chart's focus
    /// and scroll position.
    /// </summary>
    public class QCLJGraphPanel : QCPanelBase
    {
        /// <summary>
        /// True while the chart is in pre-value calculation mode. Leaving the panel and moving to
        /// another file row both go through AttentionSavePreValue while this is set.
        /// </summary>
        private bool calPreValue;

        #region ini
        public QCLJGraphPanel()
        {
            // The designer code must run first, because the column fields used just below are
            // created there. It also wires RowValidating, SelectionChanged and the chart's
            // NewBottleLineEvent.
            InitializeComponent();
            // The CommandMenuItem fields are created by field initializers, so they already exist
            // when InitMenuItems reads them through GetMenus.
            InitMenuItems();
            // Registers the columns to hide for this instrument type. SetInvisibleByHand applies
            // the list after the channel-based visibility is set.
            instrumentInVisibleItems.Add(InstrumentType.H50, new List<DataGridViewColumn> { colSubType, colSampleID, colOpearator });
            // Runs after the designer's column setup, so the helper sees the full column set.
            QCTableHelper.InitDataGridView(fileDgv);
        }
        public override void LoadCtrlsText()
        {
            // The base texts are loaded first. Every menu and header string is then resolved
            // through ResManager.GetStrOrId.
            base.LoadCtrlsText();
            lxmDelete.Text = ResManager.GetStrOrId("IDS_DELETE");
            lxmNewBottle.Text = ResManager.GetStrOrId("IDS_QC_NEW_BOTTLE");
            // The calculate text set here is the same string HandleCalPreValue compares against to
            // decide whether to start or cancel calculation mode.
            lxmCalPrevalue.Text = ResManager.GetStrOrId("IDS_QC_CALCULATE_PRE_DEFINE");
            lxmSavePrevalue.Text = ResManager.GetStrOrId("IDS_BUTTON_SAVE_PREDEF");
            lxmLoseControl.Text = ResManager.GetStrOrId("IDS_BUTTON_LOSE_CONTROL");
            lxmPrint.Text = ResManager.GetStrOrId("IDS_MENU_PRINT");
            lxmPreview.Text = ResManager.GetStrOrId("IDS_MENU_PREVIEW");

            lblFileInfo.Text = ResManager.GetStrOrId("IDS_QC_FILE_INFO");
            colFileNo.HeaderText = ResManager.GetStrOrId("IDS_STATIC_FILE_NO");
            colLotNo.HeaderText = ResManager.GetStrOrId("IDS_LOT_NO");
            colLevel.HeaderText = ResManager.GetStrOrId("IDS_LABEL_LEVEL");
            colDate.HeaderText = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE");
            colOpearator.HeaderText = ResManager.GetStrOrId("IDS_STATIC_SETTER");
            colSampleID.HeaderText = ResManager.GetStrOrId("IDS_ LJ_QC_ID");
            colSubType.HeaderText = ResManager.GetStrOrId("IDS_ LJ_QC_CS");
            colQcMode.HeaderText = ResManager.GetStrOrId("IDS_LABEL_MODE");

            lblGraph.Text = ResManager.GetStrOrId("IDS_ LJ_QC_MAP");
            lxmExport.Text = ResManager.GetStrOrId("IDS_MENU_EXPROT"); //"导出"

            // The chart gets its own language strings and is re-rendered, so labels drawn earlier
            // are replaced.
            QCGraphHelper.LoadMultiLang(multiQCTrend);
            multiQCTrend.Render();
        }
        #endregion ini

        #region GlobalEventHandle

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The view model is a process-wide singleton that holds this handler. The subscription
            // is tied to the handle's lifetime so a destroyed panel is not kept alive or called.
            LJMultiQCViewModel.Instance.ViewModelChanged += OnViewModelChanged; 
            // A new handle always starts outside calculation mode, with the calculate text and
            // images restored on the menu.
            calPreValue = false;
            RefreshPrevalueMenuState();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Pairs with the subscription in OnHandleCreated, so each handle adds and removes
            // exactly one handler.
            LJMultiQCViewModel.Instance.ViewModelChanged -= OnViewModelChanged;
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            // The view model is reloaded before the grid is rebuilt, so RefreshFileInfo reads the
            // current LastUseableQCBatchNo when it reselects a row.
            LJMultiQCViewModel.Instance.RefreshViewModel();
            RefreshFileInfo();
            multiQCTrend.End();
        }

        public override bool CanLeave()
        {
            // Outside calculation mode the panel can always be left without a prompt.
            if (!calPreValue)
            {
                return true;
            }
            // In calculation mode the user is asked whether to save. A false result, from Cancel
            // or from a failed save, keeps the panel open.
            return AttentionSavePreValue();
        }
        #endregion GlobalEventHandle

        #region IPanelOpreation
        public override List<QCCommandBarItem> GetMenus()
        {
            // Commands listed here are passed false to CreateCommandBarItem. Print, preview and
            // export are the only items passed true.
            CommandMenuItem[] hidingCommands = { lxmLoseControl, lxmDelete, lxmNewBottle, lxmCalPrevalue, lxmSavePrevalue };
            // The order of this list is the order of the command bar. GetMenus is called again by
            // both menu-state refresh methods to lay the bar out anew.
            List<CommandMenuItem> visbielaCommands =
                new List<CommandMenuItem>
                    {
                        lxmDelete, lxmNewBottle, lxmCalPrevalue, lxmSavePrevalue, lxmLoseControl,
                        lxmPrint, lxmPreview,lxmExport
                    };
            // Each item's second argument is true only when the item is absent from
            // hidingCommands.
            return visbielaCommands
                .Select(c => CreateCommandBarItem(c, !hidingCommands.Contains(c))).ToList();
        }

        protected override void OnInstrumentChanged()
        {
            base.OnInstrumentChanged();
            // Column visibility depends on instrumentQCChannelType, so it is recomputed before the
            // grid is refilled.
            SetFileInfoVisiable();
            // For a CRP IVD instrument the parameter header gets a channel label in front of it.
            multiQCTrend.QCNavigation.Parameter = IsCrpIVD ? (ResManager.GetString("IDS_OPT_GAIN_CAL_CHANNAL") + "  " + ResManager.GetStrOrId("IDS_TITLE_PARAMETER")) : ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            // Same reload sequence as OnEnter: the view model first, then the grid and chart.
            LJMultiQCViewModel.Instance.RefreshViewModel();
            RefreshFileInfo();
        }
        #endregion IPanelOpreation

        #region MenueHandle
        /// <summary>
        /// Menu commands live as fields for the panel's whole life. OnMenuItemClick tells them
        /// apart by reference.
        /// </summary>
        private readonly CommandMenuItem lxmNewBottle = new CommandMenuItem();
        private readonly CommandMenuItem lxmDelete = new CommandMenuItem();
        private readonly CommandMenuItem lxmCalPrevalue = new CommandMenuItem();
        private readonly CommandMenuItem lxmSavePrevalue = new CommandMenuItem();
        private readonly CommandMenuItem lxmLoseControl = new CommandMenuItem();
        private readonly CommandMenuItem lxmPrint = new CommandMenuItem();
        private readonly CommandMenuItem lxmPreview = new CommandMenuItem();
        private readonly CommandMenuItem lxmExport = new CommandMenuItem(); 
        private void InitMenuItems()
        {
            // Runs once from the constructor, so each command's Click is hooked a single time.
            List<QCCommandBarItem> menus = GetMenus();
            foreach (QCCommandBarItem item in menus)
            {
                item.Command.Click += OnMenuItemClick;
            }
            // Each item gets its style from its QCMenuType. The images for new bottle and
            // calculate are replaced later by the two menu-state refresh methods.
            QCGraphHelper.InitMenuStyle(lxmDelete, QCPanelBase.QCMenuType.Delete);
            QCGraphHelper.InitMenuStyle(lxmNewBottle, QCPanelBase.QCMenuType.NewBottle);
            QCGraphHelper.InitMenuStyle(lxmCalPrevalue, QCPanelBase.QCMenuType.CalPrevalue);
            QCGraphHelper.InitMenuStyle(lxmSavePrevalue, QCPanelBase.QCMenuType.SavePrevalue);
            QCGraphHelper.InitMenuStyle(lxmLoseControl, QCPanelBase.QCMenuType.LoseControl);
            QCGraphHelper.InitMenuStyle(lxmPrint, QCPanelBase.QCMenuType.Print);
            QCGraphHelper.InitMenuStyle(lxmPreview, QCPanelBase.QCMenuType.Preview);
            QCGraphHelper.InitMenuStyle(lxmExport, QCPanelBase.QCMenuType.Export);
        } 

        private void SetFileInfoVisiable()
        {
            // Every column is made visible first, then hidden by channel type, and the hand-picked
            // list is applied last so it takes precedence.
            foreach (DataGridViewColumn col in fileDgv.Columns)
            {
                col.Visible = true;
            }
            // The sub-type column is shown only when the channel type supports a QC source.
            colSubType.Visible = QCHelper.IsSupportQCSouce(instrumentQCChannelType);
			// A1c channels hide both the mode and sample ID columns. Any other channel type shows
			// them.
			bool isNoneA1cQChannel = !QCHelper.IsA1cQChannel(instrumentQCChannelType);
            colQcMode.Visible = isNoneA1cQChannel;            
			colSampleID.Visible = isNoneA1cQChannel;
            SetInvisibleByHand();
        }
        #endregion MenueHandle

        #region table
        private void RefreshFileInfo()
        {
            SynQcSetToken(SerialNo);
            // Both grid handlers are detached while rows are cleared and re-added. Otherwise
            // RowValidating could raise the save prompt, and SelectionChanged would push each
            // transient selection into the view model. They are reattached only after
            // SetCurrentQCFile and RefreshGraph.
            fileDgv.RowValidating -= OnFileDgvRowValidating;
            fileDgv.SelectionChanged -= OnFileDgvSelectionChanged;

            fileDgv.Rows.Clear();

            // A null reply from the service is treated as an empty list, so the grid just stays
            // empty.
            var cQcBatchSummaryMode = ClientServiceOP.Instance.QCManagementService.QueryLJBatchSummaries();
            var list = null == cQcBatchSummaryMode ? new List<QCBatchSummary>() : new List<QCBatchSummary>(cQcBatchSummaryMode);
            // Only usable batches are listed, in ascending batch number order. Example: batches 7,
            // 2 and 5 give rows for 2, 5 and 7.
            var models = list.Where(p => p.Useable).OrderBy(p => p.BatchNo);
            foreach (var model in models)
            {
                if (model.Useable == false)
                {
                    continue;
                }
                // Rows.Add() returns the new row's index, which is used at once to fill that row.
                int index = fileDgv.Rows.Add();
                SetFileRow(fileDgv.Rows[index], model);
            }
            // The row is selected before the graph is drawn, because RefreshGraph reads the
            // channel type and analyse mode from the current grid row.
            SetCurrentQCFile();

            RefreshGraph();
            fileDgv.RowValidating += OnFileDgvRowValidating;
            fileDgv.SelectionChanged += OnFileDgvSelectionChanged;
        }
        private void SetFileRow(DataGridViewRow row ,QCBatchSummary model)
        {
            // Cells are addressed by column index, so a row needs every designer column even when
            // some are hidden.
            row.Cells[colFileNo.Index].Value = model.BatchNo;
            row.Cells[colLotNo.Index].Value = model.QCMaterialInfo.LotNo;
            row.Cells[colLevel.Index].Value = QCHelper.GetLevelStr(model.QCMaterialInfo.Level);
            row.Cells[colDate.Index].Value = model.QCMaterialInfo.ValidDate;
            // An expired material date is coloured in both the normal and selected state.
            // Otherwise the cell falls back to the row's default back colour.
            if (QCHelper.IsExpiry(model.QCMaterialInfo.ValidDate))
            {
                // The colour is set for both the normal and selected states, so an expired date
                // stays marked while its row is highlighted.
                row.Cells[colDate.Name].Style.BackColor = QCHelper.ExpiryColor;
                row.Cells[colDate.Name].Style.SelectionBackColor = QCHelper.ExpiryColor;
            }
            else
            {
                row.Cells[colDate.Name].Style.BackColor = row.DefaultCellStyle.BackColor;
                row.Cells[colDate.Name].Style.SelectionBackColor = row.DefaultCellStyle.BackColor;
            }
            // Values go into hidden columns too, so a column that becomes visible after an
            // instrument change already has its data.
            row.Cells[colOpearator.Index].Value = model.InputPerson;
            row.Cells[colSampleID.Index].Value = model.SampleID;
            row.Cells[colSubType.Index].Value = QCHelper.GetQCMaterialSourceStr(model.QCMaterialInfo.Source);
            row.Cells[colQcMode.Index].Value = QCHelper.GetModeString(model.QCCountInfo, instrumentType);
            // The row keeps its summary model in Tag.
            row.Tag = model;
        }
        private void SetCurrentQCFile()
        {
            // An empty grid leaves the view model's batch unchanged.
            if (fileDgv.RowCount <= 0)
            {
                return;
            }
            // A batch number of 0 or below counts as no remembered file, and the grid is not
            // searched.
            int curBatchNo = LJMultiQCViewModel.Instance.LastUseableQCBatchNo;
            int curRowIdx = -1;
            if (curBatchNo > 0)
            {
                // A negative index from the helper means the batch is not among the listed rows.
                curRowIdx = QCTableHelper.FindRowIndexByBatchNo(fileDgv, colFileNo.Index, curBatchNo);
            }
            // If the remembered batch is missing or unset, this falls back to the first row. That
            // row needs a parseable file number, or nothing is selected and the view model keeps
            // its old batch.
            if (0 > curRowIdx)
            {
                if (null == fileDgv[colFileNo.Index, 0].Value
                    || !int.TryParse(fileDgv[colFileNo.Index, 0].Value.ToString(), out curBatchNo))
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCLJGraphPanel.SetCurrentQCFile: First Row Value is null.");
                    return;
                }
                curRowIdx = 0;
            }
            // With FullRowSelect and MultiSelect off, setting the current cell in column 0 selects
            // exactly that one row.
            fileDgv.CurrentCell = fileDgv[0, curRowIdx];
            int displayRowCount = fileDgv.DisplayedRowCount(false);
            // The scroll is adjusted only when rows overflow the visible area and a row is
            // selected.
            if (fileDgv.SelectedRows.Count > 0 && fileDgv.RowCount > displayRowCount)
            {
                // Scrolls so the selected row sits near the middle. Example: 6 visible rows and
                // curRowIdx 10 give first row 10 - 3 + 1 = 8. Any index below 3 keeps the top at
                // row 0.
                fileDgv.FirstDisplayedScrollingRowIndex = curRowIdx < (displayRowCount / 2) ? 0 : curRowIdx - displayRowCount / 2 + 1;
            }
            // SelectionChanged is detached during RefreshFileInfo, so setting CurrentCell above
            // does not update the view model. The batch number has to be pushed here explicitly.
            LJMultiQCViewModel.Instance.SetCurrentBatchNo(curBatchNo);
        }
        private void RefreshGraph()
        {
            // The chart is drawn only when there are analysing channels and at least one reference
            // limit; otherwise it is cleared and re-rendered empty.
            if (null != LJMultiQCViewModel.Instance.Data
                && null != LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo
                && LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo.Count > 0
                && null != LJMultiQCViewModel.Instance.Data.QCSetInfo
                && null != LJMultiQCViewModel.Instance.Data.QCSetInfo.RefLimits
                && LJMultiQCViewModel.Instance.Data.QCSetInfo.RefLimits.Count > 0)
            {
                // The chart's channel type and analyse mode come from the row selected in the
                // grid. Useable is passed so the chart can reflect a disabled file.
                QCGraphHelper.RefreshGraph(multiQCTrend, QCType.LJ
                    , LJMultiQCViewModel.Instance.Data.QCSetInfo.Identifier
                    , QCTableHelper.GetCurQcChannelType(fileDgv)
                    , QCTableHelper.GetCurQCAnalyzeMode(fileDgv)
                    , LJMultiQCViewModel.Instance.Data.QCSetInfo.Useable);
            }
            else
            {
                // Old points are cleared, so a file without limits never shows a previous file's
                // chart.
                multiQCTrend.ClearData();
                multiQCTrend.Render();
            }
        }        
        private void OnFileDgvRowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (calPreValue)
            {                
                // Cancelling the row change keeps the selection on the current file. This happens
                // when the user picks Cancel or when saving the pre-values fails.
                e.Cancel = !AttentionSavePreValue();
            }
        }

        private void OnFileDgvSelectionChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so the first selected row is the only one.
            DataGridViewSelectedRowCollection collection = this.fileDgv.SelectedRows;
            if (collection.Count <= 0)
            {
                return;
            }
            int batchNo = 0;
            // selected row col no equal onced exsit def const data
            if (null == collection[0].Cells[colFileNo.Index].Value
                || !int.TryParse(collection[0].Cells[colFileNo.Index].Value.ToString(), out batchNo))
            {
                // A row whose file number is missing or not an integer leaves the view model
                // unchanged.
                return;
            }
            // The view model is only reset when the selection really moves to another batch.
            // Re-selecting the same row does not reload data.
            if (batchNo != LJMultiQCViewModel.Instance.LastUseableQCBatchNo)
            {
                // The remembered batch is updated as well, so a later RefreshFileInfo reselects
                // this row. SetCurrentQCFile updates only the current batch.
                LJMultiQCViewModel.Instance.SetCurrentBatchNo(batchNo);
                LJMultiQCViewModel.Instance.LastUseableQCBatchNo = batchNo;
            }
        }
        #endregion table

        #region MultiQCTrendHandle

        private void OnViewModelChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // ViewModelChanged can be raised from a thread other than the UI thread, so the
                // handler re-queues itself onto the control's thread before it touches menus or
                // the chart.
                BeginInvoke(new EventHandler(OnViewModelChanged), sender, e);
                return;
            }
            // The new-bottle menu goes back to its plain state. The chart's NewBottleLineEvent
            // switches it again when a new-bottle line is focused.
            RefreshNewBottleMenuState(false);
            RefreshGraph();
            multiQCTrend.End();
            // Any view model change drops the calculation flag and restores the "calculate" menu
            // text. A refresh therefore never leaves the menu in the "cancel" state.
            calPreValue = false;
            RefreshPrevalueMenuState();
        }

        /// <summary>
        /// pos is a zero-based index into the sorted date set, so callers pass CurrentFocusedIndex
        /// - 1. The result holds the identifiers of every channel's points taken at exactly that
        /// time. It is empty when pos is past the end or there is no date set.
        /// </summary>
        public string[] GetPointIdsAtPos(int pos)
        {
            // The date set is the chart's x axis. An index into it names one column of points
            // across every channel.
            SortedSet<DateTime> allDates = LJMultiQCViewModel.Instance.SortedDateSet;
            if (null == allDates || pos >= allDates.Count)
            {
                return new string[0];
            }
            List<string> pointIds = new List<string>();
            // ElementAt walks the sorted set from its start, so the cost grows with pos. Callers
            // always pass a value of 0 or more.
            DateTime date = allDates.ElementAt(pos);
            if (null != LJMultiQCViewModel.Instance.Data
                && null != LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo
                && LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo.Count > 0)
            {
                foreach (QCChannelInfo ch in LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo)
                {
                    if (null == ch.TestPoints)
                    {
                        continue;
                    }
                    foreach (QCPointInfo p in ch.TestPoints)
                    {
                        // Dates must match exactly. Every point a channel has at that time is
                        // collected, which differs from GetCurrentPoints, where only the first is
                        // kept.
                        if (p.Time == date)
                        {
                            pointIds.Add(p.Identifier);
                        }
                    }
                }
            }
            return pointIds.ToArray();
        }
        #endregion MultiQCTrendHandle

        #region MenueCommand
        private void ChangeNewBottoleState()
        {
            // Toggle new bottle
            bool isSetToNewBottle = lxmNewBottle.Text.Equals(ResManager.GetStrOrId("IDS_QC_NEW_BOTTLE"));
            int orgPos = multiQCTrend.CurrentFocusedIndex;
            // CurrentFocusedIndex is one-based; 0 means no point is focused, and nothing is
            // toggled then.
            if (orgPos > 0)
            {
                // RefreshViewModel redraws the chart. The focused index and scroll offset are
                // saved first and restored afterwards so the view stays on the same point.
                int scrollOoffset = multiQCTrend.HorizontalScrollingOffset;
                // Example: focused index 4 selects the fourth date at pos 3. When SetNewBottle
                // returns false, the view is neither reloaded nor moved.
                if (LJMultiQCViewModel.Instance.SetNewBottle(GetPointIdsAtPos(orgPos - 1), isSetToNewBottle))
                {
                    LJMultiQCViewModel.Instance.RefreshViewModel();
                    // Focus and scroll are set back after the reload. ViewModelChanged redraws and
                    // resets the menus, and this puts the view back on the same column.
                    multiQCTrend.CurrentFocusedIndex = orgPos;
                    multiQCTrend.HorizontalScrollingOffset = scrollOoffset;
                }
            }            
        }
        #endregion MenueCommand

        #region delete
        private void HandleDeletePoints()
        {
            // With no dated points there is nothing to delete, so neither dialog is shown.
            if (LJMultiQCViewModel.Instance.SortedDateSet.Count <= 0)
            {
                return;
            }
            // SelectResult stays None unless the dialog returns OK. The method returns before that
            // can matter.
            SelectResult result = SelectResult.None;
            // CurrentTotal offers a choice between deleting the focused point column and deleting
            // all points.
            using (SelectOptionForm form = new SelectOptionForm(SelectOption.CurrentTotal, SelectType.Delete))
            {
                if (DialogResult.OK != form.ShowDialog(this))
                {
                    return;
                }
                result = form.SelectResult;
            }
            DialogResult dr = DialogResult.Cancel;
            {
                string vMsg = ResManager.GetStrOrId("IDS_ENSURE_DELETE");
                string vCaption = ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT");
                // Cancelling this confirmation deletes nothing, whichever scope was chosen.
                dr = MRMsgTipsHelp.Instance.ShowMessage(this, vMsg, vCaption, MessageBoxButtons.OKCancel);
            }

            if (DialogResult.OK == dr)
            {
                // The confirmation is asked after the scope is chosen. A result other than Total
                // or Current deletes nothing.
                if (SelectResult.Total == result)
                {
                    ClientServiceOP.Instance.QCManagementService.RemoveAllQCPoints();
                    // After a total delete, focus and scroll are not restored, unlike the
                    // single-column delete.
                    LJMultiQCViewModel.Instance.RefreshViewModel();
                }
                else if (SelectResult.Current == result)
                {
                    RemoveCurrentPoints();
                }
            }
        }

        private void RemoveCurrentPoints()
        {
            // get current focused position where remove current one
            int orgPos = multiQCTrend.CurrentFocusedIndex;
            // The scroll offset is saved before removal, so the refresh does not jump the chart
            // back to its start.
            int scrollOoffset = multiQCTrend.HorizontalScrollingOffset;
            // With no focused point, the dictionary is empty and the service is still called with
            // it.
            var points = GetCurrentPoints();
            ClientServiceOP.Instance.QCManagementService.RemoveQCPoints(points);
            LJMultiQCViewModel.Instance.RefreshViewModel();
            multiQCTrend.CurrentFocusedIndex = orgPos;
            multiQCTrend.HorizontalScrollingOffset = scrollOoffset;
        }

        /// <summary>
        /// Returns one point identifier per channel type: the first point whose time equals the
        /// focused date. Channel types must be unique, because Dictionary.Add throws on a repeated
        /// key.
        /// </summary>
        private Dictionary<CountChannelType, string[]> GetCurrentPoints()
        {
            var results = new Dictionary<CountChannelType, string[]>();
            // CurrentFocusedIndex is one-based, and 0 means no focused point, so an empty
            // dictionary is returned.
            int position = multiQCTrend.CurrentFocusedIndex;
            if (position > 0)
            {
                SortedSet<DateTime> allDates = LJMultiQCViewModel.Instance.SortedDateSet;
                // position is one-based, so position == Count is valid and maps to the last date;
                // only larger values are rejected.
                if (null == allDates || position > allDates.Count)
                {
                    return results;
                }
                // Example: position 1 maps to the earliest date, at index 0.
                DateTime date = allDates.ElementAt(position - 1);
                if (null != LJMultiQCViewModel.Instance.Data
                    && null != LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo
                    && LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo.Count > 0)
                {
                    foreach (QCChannelInfo ch in LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo)
                    {
                        if (null == ch.TestPoints)
                        {
                            continue;
                        }
                        foreach (QCPointInfo p in ch.TestPoints)
                        {
                            if (p.Time == date)
                            {
                                // Channel Type is cast to CountChannelType to key the result. The
                                // break keeps only the first point per channel at that time.
                                results.Add((CountChannelType)ch.Type, new[] { p.Identifier });
                                break;
                            }
                        }
                    }
                }
            }
            return results;
        } 
        #endregion delete

        #region SaveCalPreValue
        private void HandleCalPreValue()
        {
            // The mode is read from the menu text, which RefreshPrevalueMenuState keeps in step
            // with calPreValue.
            if (ResManager.GetStrOrId("IDS_QC_CALCULATE_PRE_DEFINE") == lxmCalPrevalue.Text)
            {
                // StartCalPrevalue returns false when the chart refuses to start. The flag then
                // stays false and the "samples not enough" hint is shown.
                if (multiQCTrend.StartCalPrevalue())
                {
                    // The flag is set only after the chart accepted the start, so the menu
                    // switches to the cancel text only then.
                    calPreValue = true;
                }
                else
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_QC_SAMPLESNOTENOUGH")
                        , ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                }
            }
            else
            {
                // Cancelling ends chart calculation mode without saving any values.
                multiQCTrend.EndCalPrevalue();
                calPreValue = false;
            }
            // Runs on every path, so the menu text and images always match calPreValue afterwards.
            RefreshPrevalueMenuState();
        }

        /// <summary>
        /// Returns whether the caller may go on. It is true when there is no file, no dated points
        /// or nothing to save, and when the save succeeds. It is false when the service rejects the
        /// values, or when calculation mode yields no pre-values.
        /// </summary>
        private bool HandleSavePreValue()
        {
            // No data, no set info, or an empty set means there is nothing to save, and the caller
            // may go on.
            if (null == LJMultiQCViewModel.Instance.Data
                || null == LJMultiQCViewModel.Instance.Data.QCSetInfo
                || LJMultiQCViewModel.Instance.Data.QCSetInfo.IsEmpty)
            {
                return true;
            }
            var dates = LJMultiQCViewModel.Instance.SortedDateSet;
            // With no dated points there are no pre-values to derive.
            if (dates.Count <= 0)
            {
                return true;
            }

            bool result = true;
            // Values are computed from the chart's current state, using the grid row's channel
            // type and analyse mode.
            var values = GetPreValues();
            // With no pre-values outside calculation mode, the method returns true silently and
            // nothing is sent to the service.
            if (QCHelper.HasPrevalue(values))
            {
                // The menu path discards this result. Only AttentionSavePreValue passes it on, to
                // CanLeave or to RowValidating.
                result = ClientServiceOP.Instance.QCManagementService.SetPredefineValue(values);
                if (result)
                {
                    // On success, calculation mode ends in three steps: chart, flag and menu, the
                    // same as the No branch of AttentionSavePreValue.
                    multiQCTrend.EndCalPrevalue();
                    calPreValue = false;
                    RefreshPrevalueMenuState();
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCLJGraphPanel.HandleSavePreValue failed.");
                }
            }
            else if (calPreValue)
            {
                //  IDS_QC_SAMPLESNOTENOUGH  counted run sml not sufficency
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_QC_SAMPLESNOTENOUGH")
                    , ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                result = false;
            }
            return result;
        }

        private void RefreshPrevalueMenuState()
        {
            // All five button images are swapped together with the text, so each visual state of
            // the item matches the mode.
            if (calPreValue)
            {
                lxmCalPrevalue.Text = ResManager.GetStrOrId("IDS_QC_CANCEL_CALCULATE");
                lxmCalPrevalue.AvaiableImg = Resources.CancelCalcPreValueAvailable;
                lxmCalPrevalue.FloatImg = Resources.CancelCalcPreValueFloat;
                lxmCalPrevalue.FocusImg = Resources.CancelCalcPreValueFocus;
                lxmCalPrevalue.InvalidImg = Resources.CancelCalcPreValueInvalid;
                lxmCalPrevalue.PressImg = Resources.CancelCalcPreValuePress;
            }
            else
            {
                lxmCalPrevalue.Text = ResManager.GetStrOrId("IDS_QC_CALCULATE_PRE_DEFINE");
                lxmCalPrevalue.AvaiableImg = Resources.CalculatePreValueAvailable;
                lxmCalPrevalue.FloatImg = Resources.CalculatePreValueFloat;
                lxmCalPrevalue.FocusImg = Resources.CalculatePreValueFocus;
                lxmCalPrevalue.InvalidImg = Resources.CalculatePreValueInvalid;
                lxmCalPrevalue.PressImg = Resources.CalculatePreValuePress;
            }
            // The width is recomputed because the text changed length, then the command bar is
            // laid out again.
            lxmCalPrevalue.Width = lxmCalPrevalue.NeedWidth;
            // Passing the full menu list again re-lays out every command, since one item changed
            // width.
            LayoutCommands(GetMenus(), true);
        }
        /// <summary>
        /// This uses the same data preconditions as RefreshGraph. It returns an empty dictionary
        /// when they fail, which HasPrevalue then treats as no pre-values.
        /// </summary>
        private Dictionary<CountChannelType, QCParamVariableRange[]> GetPreValues()
        {            
            // Any failed condition skips the helper and falls through to an empty dictionary.
            if (null != LJMultiQCViewModel.Instance.Data
            && null != LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo
            && LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo.Count > 0
            && null != LJMultiQCViewModel.Instance.Data.QCSetInfo
            && null != LJMultiQCViewModel.Instance.Data.QCSetInfo.RefLimits
            && LJMultiQCViewModel.Instance.Data.QCSetInfo.RefLimits.Count > 0)
            {
                return QCGraphHelper.GetPreValues(multiQCTrend
                    , LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo
                    , LJMultiQCViewModel.Instance.Data.QCSetInfo.RefLimits
                    , LJMultiQCViewModel.Instance.SortedDateSet
                    , QCTableHelper.GetCurQcChannelType(fileDgv)
                    , QCTableHelper.GetCurQCAnalyzeMode(fileDgv));
            }
            return new Dictionary<CountChannelType, QCParamVariableRange[]>();
        }
        #endregion SaveCalPreValue

        #region print

        private void OnPreCompleteChoose(object sender, PreCompleteEventArgs e)
        {
            SelectResult result = e.Select; DateTime start = e.Start; DateTime end = e.End;
            // Results other than Choose never cancel completion here.
            if (SelectResult.Choose == result)
            {
                SortedSet<DateTime> allDates = LJMultiQCViewModel.Instance.SortedDateSet;
                // The chosen range is inclusive at both ends. The dialog is kept open, by
                // cancelling completion, when no point date falls inside it.
                e.Cancel = allDates.Count(d => d >= start && d <= end) <= 0;
            }
        }

        private void HandlePrint(bool isPreview)
        {
            // print No.only one line of QC,same as any chemical channel QC
            if (null == LJMultiQCViewModel.Instance.Data
                || null == LJMultiQCViewModel.Instance.Data.QCSetInfo
                || LJMultiQCViewModel.Instance.Data.QCSetInfo.IsEmpty)
            {
                return;
            }
            // Printing needs at least one dated point, or the dialog's default range would have no
            // dates.
            var dates = LJMultiQCViewModel.Instance.SortedDateSet;
            if (dates.Count <= 0)
            {
                return;
            }

            // Kept outside the try so the finally block can log it, null or not.
            QCLJGraphPrint print = null;
            DateTime start = DateTime.MinValue, end = DateTime.MinValue;
            // Print and preview share this code; only the dialog type and the PrintHelper flag
            // differ.
            SelectType type = (isPreview ? SelectType.Preview : SelectType.Print);
            // log mark
            bool isOk = false;
            using (SelectOptionForm form = new SelectOptionForm(SelectOption.TotalChoose, type))
            {
                try
                {
                    // Hooked before ShowDialog, so the choose check runs while the dialog is open.
                    form.PreCompleteChoose += OnPreCompleteChoose;
                    // The dialog starts on the whole span. SortedSet enumerates in ascending
                    // order, so First and Last give the earliest and latest dates.
                    start = form.Start = dates.FirstOrDefault();
                    end = form.End = dates.LastOrDefault();
                    if (DialogResult.OK != form.ShowDialog(this))
                    {
                        return;
                    }
                    // creation begin
                    start = form.Start;
                    // The dialog's final range replaces the default full span.
                    end = form.End;
                    print = CreatePrintTask(start, end);
                    // creation end
                    if (null == print)
                    {
                        return;
                    }
                    PrintHelper.Print(print, isPreview);
                    // isOk is set only after PrintHelper.Print returns. A dialog cancel or a null
                    // print task is therefore logged in the finally block as well.
                    isOk = true;
                }
                finally
                {
                    // The handler is detached before the form is disposed, even when ShowDialog or
                    // printing throws.
                    form.PreCompleteChoose -= OnPreCompleteChoose;                    
                    // Logs only when printing did not finish, including a user cancel. The print
                    // object is formatted into the message.
                    GenericLogger<TraceLogger>.RecordInfoIf(!isOk, "QCSinglePanel.Print:fail, isPreview is {0}, print is {1}."
                        , isPreview, print);
                }
            }
        }

        /// <summary>
        /// Yes tries to save and continues only if HandleSavePreValue allows it. No ends
        /// calculation mode and continues. Cancel, or closing the box, keeps the user where they
        /// are.
        /// </summary>
        private bool AttentionSavePreValue()
        {
            // Yes, No and Cancel buttons let the user save, discard or stay in calculation mode.
            DialogResult dlgResult = MRMessageBox.Show(ResManager.GetStrOrId("IDS_QC_SAVE_PREDEF_OR_NOT")
                   , ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            switch (dlgResult)
            {
                // A save that is rejected, or that finds no pre-values in calculation mode,
                // returns false, so the caller blocks the move.
                case DialogResult.Yes:
                    return HandleSavePreValue();
                case DialogResult.No:
                    // Discarding ends chart calculation mode, clears the flag and restores the
                    // menu, without touching the service.
                    multiQCTrend.EndCalPrevalue();
                    calPreValue = false;
                    RefreshPrevalueMenuState();
                    return true;
                // Cancel and any other dialog result keep the user where they are.
                case DialogResult.Cancel:
                default:
                    return false;
            }
        }

        private QCLJGraphPrint CreatePrintTask(DateTime start, DateTime end)
        {
            // A reversed range or missing data gives null, and HandlePrint then returns without
            // printing.
            if (start > end || null == LJMultiQCViewModel.Instance.Data)
            {
                // Example: a start on the 10th with an end on the 5th returns null, so nothing is
                // printed.
                return null;
            }
            // The printed index range is stored on the chart control itself. The print object
            // receives that same control and reads the range from it.
            multiQCTrend.StartIndexPrinted =
                QCGraphHelper.GetStartIndex(LJMultiQCViewModel.Instance.SortedDateSet, start);
            // Start and end indexes are set before the print object is built, so that object reads
            // the new range from the chart.
            multiQCTrend.EndIndexPrinted = QCGraphHelper.GetEndIndex(LJMultiQCViewModel.Instance.SortedDateSet, end);
            return new QCLJGraphPrint(LJMultiQCViewModel.Instance.Data
                , QCHelper.GetFileInstrumentInfo(CurrentQCSupportIVDInfo, QCTableHelper.GetCurQcChannelType(fileDgv))
                , start, end, multiQCTrend);
        }

        #endregion print

        private void OnMenuItemClick(object sender, EventArgs e)
        {
            // A sender that is not a CommandMenuItem gives null here, and then no branch below
            // matches.
            CommandMenuItem item = sender as CommandMenuItem;
            // A disabled QC file blocks every command, including print and export. When Data or
            // QCSetInfo is null, commands are still dispatched.
            if (null != LJMultiQCViewModel.Instance.Data
                 && null != LJMultiQCViewModel.Instance.Data.QCSetInfo)
            {
                if (!LJMultiQCViewModel.Instance.Data.QCSetInfo.Useable) // QC file is disabled,not allow any command
                {
                    return;
                }
            }
            // Commands are matched by reference against the menu fields. At most one handler runs
            // per click.
            if (item == lxmDelete)
            {
                HandleDeletePoints();
            }
            else if (item == lxmNewBottle)
            {
                ChangeNewBottoleState();
            }
            else if (item == lxmCalPrevalue)
            {
                HandleCalPreValue();
            }
            else if (item == lxmSavePrevalue)
            {
                // Save from the menu ignores the returned bool. Failures are only logged inside
                // HandleSavePreValue.
                HandleSavePreValue();
            }
            else if (item == lxmLoseControl)
            {
                MRMessageBox.Show("失控未实现！");
            }
            else if (item == lxmPrint)
            {
                // Print and preview share HandlePrint, which differs only in the flag.
                HandlePrint(false);
            }
            else if (item == lxmPreview)
            {
                HandlePrint(true);
            }
            else if (item == lxmExport)
            {
                // Export still runs with an empty set identifier when there is no data or no set
                // info.
                var setIdenifier = LJMultiQCViewModel.Instance.Data == null
                   ? string.Empty : LJMultiQCViewModel.Instance.Data.QCSetInfo == null ? string.Empty : LJMultiQCViewModel.Instance.Data.QCSetInfo.Identifier;
                // Export takes whatever dates the view model holds, which may be none.
                var dates = LJMultiQCViewModel.Instance.SortedDateSet;
                // The "LJ" string is the type tag handed to the base HandleExport.
                HandleExport("LJ", setIdenifier, dates);
            }
        }

        private void OnMultiQCTrendNewBottleLineEvent(object sender, NewBottleLineEventArgs e)
        {
            // The chart reports whether the focused position lies on a new-bottle line, and the
            // menu switches between its set and cancel forms to match.
            RefreshNewBottleMenuState(e.IsnewBottleLine);
        }
        private void RefreshNewBottleMenuState(bool isnewBottleLine)
        {
            // The text chosen here is what ChangeNewBottoleState compares against to decide
            // whether to set or clear the mark.
            if (isnewBottleLine)
            {
                lxmNewBottle.Text = ResManager.GetStrOrId("IDS_QC_CANCEL_NEW_BOTTLE");
                lxmNewBottle.AvaiableImg = Resources.CancelNewBottleAvailable;
                lxmNewBottle.FloatImg = Resources.CancelNewBottleFloat;
                lxmNewBottle.FocusImg = Resources.CancelNewBottleFocus;
                lxmNewBottle.InvalidImg = Resources.CancelNewBottleInvalid;
                lxmNewBottle.PressImg = Resources.CancelNewBottlePress;
            }
            else
            {
                lxmNewBottle.Text = ResManager.GetStrOrId("IDS_QC_NEW_BOTTLE");
                lxmNewBottle.AvaiableImg = Resources.NewBottleAvailable;
                lxmNewBottle.FloatImg = Resources.NewBottleFloat;
                lxmNewBottle.FocusImg = Resources.NewBottleFocus;
                lxmNewBottle.InvalidImg = Resources.NewBottleInvalid;
                lxmNewBottle.PressImg = Resources.NewBottlePress;
            }
            // The cancel text has a different length, so the width is recomputed before the bar is
            // laid out again.
            lxmNewBottle.Width = lxmNewBottle.NeedWidth;
            LayoutCommands(GetMenus(), true);
        }

        protected override void RefreshQcSet()
        {
            // After the base refresh, the view model and grid reload the same way as in OnEnter.
            base.RefreshQcSet();
            LJMultiQCViewModel.Instance.RefreshViewModel();
            RefreshFileInfo();
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTbl;
        private Quavito.Hematology.PublicControls.MRLabel lblFileInfo;
        private Quavito.Hematology.PublicControls.MRLabel lblGraph;
        private Quavito.Hematology.CustomControls.MultiQCTrendCtrl2D multiQCTrend;
        protected CallanexDGV fileDgv;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFileNo;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colLotNo;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colLevel;
        private DateTimePickerColumn colDate;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colSubType;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colQcMode;
        private Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colSampleID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOpearator;

        /// <summary>
        /// Disposes the designer container when there is one, then lets the base class dispose the
        /// child controls. The view model handler is removed separately, in OnHandleDestroyed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 13-column, 5-row table. The grid and the chart each span 11 columns; the grid
        /// sits in a fixed 198-pixel row, and the chart fills the remaining height. LoadCtrlsText
        /// later replaces the header texts and labels set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mainTbl = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.fileDgv = new CallanexDGV();
            this.colFileNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLotNo = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colLevel = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colDate = new DateTimePickerColumn();
            this.colSubType = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colQcMode = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSampleID = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colOpearator = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblFileInfo = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblGraph = new Quavito.Hematology.PublicControls.MRLabel();
            this.multiQCTrend = new Quavito.Hematology.CustomControls.MultiQCTrendCtrl2D();
            this.mainTbl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileDgv)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTbl
            // 
            this.mainTbl.ColumnCount = 13;
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.mainTbl.Controls.Add(this.fileDgv, 1, 1);
            this.mainTbl.Controls.Add(this.lblFileInfo, 1, 0);
            this.mainTbl.Controls.Add(this.lblGraph, 1, 2);
            this.mainTbl.Controls.Add(this.multiQCTrend, 1, 3);
            this.mainTbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTbl.Location = new System.Drawing.Point(0, 0);
            this.mainTbl.Name = "mainTbl";
            this.mainTbl.RowCount = 5;
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 198F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.mainTbl.Size = new System.Drawing.Size(1397, 849);
            this.mainTbl.TabIndex = 0;
            // 
            // fileDgv
            // 
            this.fileDgv.AllowUserToAddRows = false;
            this.fileDgv.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.fileDgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.fileDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFileNo,
            this.colLotNo,
            this.colLevel,
            this.colDate,
            this.colSubType,
            this.colQcMode,
            this.colSampleID,
            this.colOpearator});
            this.mainTbl.SetColumnSpan(this.fileDgv, 11);
            this.fileDgv.CrossHeadText = null;
            this.fileDgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileDgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.fileDgv.Identifier = null;
            this.fileDgv.Location = new System.Drawing.Point(6, 23);
            this.fileDgv.MultiSelect = false;
            this.fileDgv.Name = "fileDgv";
            this.fileDgv.PageRepeatPrint = false;
            this.fileDgv.PrintId = null;
            this.fileDgv.RowHeadersVisible = false;
            this.fileDgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.fileDgv.Size = new System.Drawing.Size(1382, 115);
            this.fileDgv.TabIndex = 5;
            this.fileDgv.UnifyUI = false;
            this.fileDgv.VirtualModeSortedColumn = null;
            this.fileDgv.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            this.fileDgv.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnFileDgvRowValidating);
            this.fileDgv.SelectionChanged += new System.EventHandler(this.OnFileDgvSelectionChanged);
            // 
            // colFileNo
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colFileNo.DefaultCellStyle = dataGridViewCellStyle2;
            this.colFileNo.HeaderText = "#文件号";
            this.colFileNo.Name = "colFileNo";
            this.colFileNo.ReadOnly = true;
            this.colFileNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colLotNo
            // 
            this.colLotNo.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitAlphaOnly;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colLotNo.DefaultCellStyle = dataGridViewCellStyle3;
            this.colLotNo.DisableImeMode = true;
            this.colLotNo.HeaderText = "#批号";
            this.colLotNo.MaxInputLength = 16;
            this.colLotNo.Name = "colLotNo";
            this.colLotNo.ReadOnly = true;
            this.colLotNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colLevel
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colLevel.DefaultCellStyle = dataGridViewCellStyle4;
            this.colLevel.HeaderText = "#水平";
            this.colLevel.Name = "colLevel";
            this.colLevel.ReadOnly = true;
            this.colLevel.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colLevel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colDate
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colDate.DefaultCellStyle = dataGridViewCellStyle5;
            this.colDate.HeaderText = "#有效期";
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            this.colDate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colDate.Width = 150;
            // 
            // colSubType
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colSubType.DefaultCellStyle = dataGridViewCellStyle6;
            this.colSubType.HeaderText = "#质控物类型";
            this.colSubType.Name = "colSubType";
            this.colSubType.ReadOnly = true;
            this.colSubType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSubType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSubType.Width = 110;
            // 
            // colQcMode
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colQcMode.DefaultCellStyle = dataGridViewCellStyle7;
            this.colQcMode.HeaderText = "#质控模式";
            this.colQcMode.Name = "colQcMode";
            this.colQcMode.ReadOnly = true;
            this.colQcMode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colQcMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colQcMode.Width = 260;
            // 
            // colSampleID
            // 
            this.colSampleID.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitAlphaOnly;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colSampleID.DefaultCellStyle = dataGridViewCellStyle8;
            this.colSampleID.DisableImeMode = true;
            this.colSampleID.HeaderText = "#质控样本编号";
            this.colSampleID.MaxInputLength = 25;
            this.colSampleID.Name = "colSampleID";
            this.colSampleID.ReadOnly = true;
            this.colSampleID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSampleID.Width = 180;
            // 
            // colOpearator
            // 
            this.colOpearator.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colOpearator.DefaultCellStyle = dataGridViewCellStyle9;
            this.colOpearator.HeaderText = "#设定者";
            this.colOpearator.Name = "colOpearator";
            this.colOpearator.ReadOnly = true;
            this.colOpearator.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lblFileInfo
            // 
            this.lblFileInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblFileInfo.AutoSize = true;
            this.lblFileInfo.Identifier = null;
            this.lblFileInfo.Image = null;
            this.lblFileInfo.Location = new System.Drawing.Point(6, 4);
            this.lblFileInfo.Name = "lblFileInfo";
            this.lblFileInfo.PageRepeatPrint = false;
            this.lblFileInfo.PrintId = null;
            this.lblFileInfo.Size = new System.Drawing.Size(53, 12);
            this.lblFileInfo.TabIndex = 0;
            this.lblFileInfo.Text = "文件信息";
            this.lblFileInfo.UseMnemonic = false;
            // 
            // lblGraph
            // 
            this.lblGraph.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblGraph.AutoSize = true;
            this.lblGraph.Identifier = null;
            this.lblGraph.Image = null;
            this.lblGraph.Location = new System.Drawing.Point(6, 147);
            this.lblGraph.Name = "lblGraph";
            this.lblGraph.PageRepeatPrint = false;
            this.lblGraph.PrintId = null;
            this.lblGraph.Size = new System.Drawing.Size(17, 12);
            this.lblGraph.TabIndex = 0;
            this.lblGraph.Text = "图";
            this.lblGraph.UseMnemonic = false;
            // 
            // multiQCTrend
            // 
            this.multiQCTrend.AutoSize = true;
            this.mainTbl.SetColumnSpan(this.multiQCTrend, 11);
            this.multiQCTrend.CurrentFocusedIndex = 0;
            this.multiQCTrend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.multiQCTrend.EndIndexPrinted = 0;
            this.multiQCTrend.HorizontalScrollingOffset = 0;
            this.multiQCTrend.InvalidStatisticValueString = "";
            this.multiQCTrend.Location = new System.Drawing.Point(7, 170);
            this.multiQCTrend.Margin = new System.Windows.Forms.Padding(4);
            this.multiQCTrend.MinscaleNum = 0;
            this.multiQCTrend.MovingPrevalueLineWidth = 2;
            this.multiQCTrend.Name = "multiQCTrend";
            this.multiQCTrend.NewbottleLineColor = System.Drawing.Color.Blue;
            this.multiQCTrend.NewbottleLineWidth = 1;
            this.multiQCTrend.NormalPrevalueLineWidth = 1;
            this.multiQCTrend.OperatorString = "";
            this.multiQCTrend.PrevalueLineColor = System.Drawing.Color.Black;
            this.multiQCTrend.PrevalueString = "";
            this.multiQCTrend.QcctrlBaseProperty.BlackPrintColor = System.Drawing.Color.Black;
            this.multiQCTrend.QcctrlBaseProperty.Border2Limit = 20;
            this.multiQCTrend.QcctrlBaseProperty.DataAreaBackColor = System.Drawing.Color.White;
            this.multiQCTrend.QcctrlBaseProperty.DecimalDigits = 4;
            this.multiQCTrend.QcctrlBaseProperty.FixedDataSpace = 20;
            this.multiQCTrend.QcctrlBaseProperty.FocusLineColor = System.Drawing.Color.Lime;
            this.multiQCTrend.QcctrlBaseProperty.IntegerDigits = 5;
            this.multiQCTrend.QcctrlBaseProperty.Limit2Target = 30;
            this.multiQCTrend.QcctrlBaseProperty.LimitLineColor = System.Drawing.Color.Black;
            this.multiQCTrend.QcctrlBaseProperty.LimitLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.multiQCTrend.QcctrlBaseProperty.LimitLineWidth = 1F;
            this.multiQCTrend.QcctrlBaseProperty.NavigationColor = System.Drawing.Color.White;
            this.multiQCTrend.QcctrlBaseProperty.NavigationHeight = 70;
            this.multiQCTrend.QcctrlBaseProperty.OverColor = System.Drawing.Color.Red;
            this.multiQCTrend.QcctrlBaseProperty.OverLimitPixel = 5;
            this.multiQCTrend.QcctrlBaseProperty.PointColor = System.Drawing.Color.Black;
            this.multiQCTrend.QcctrlBaseProperty.RangeModifiedFillColor = System.Drawing.Color.Yellow;
            this.multiQCTrend.QcctrlBaseProperty.ReagentOutofDateFillColor = System.Drawing.Color.FromArgb(255, 100, 100);
            this.multiQCTrend.QcctrlBaseProperty.SplitLineColor = System.Drawing.Color.FromArgb(131, 157, 185);
            this.multiQCTrend.QcctrlBaseProperty.SplitLineWidth = 1F;
            this.multiQCTrend.QcctrlBaseProperty.TargetLineColor = System.Drawing.Color.Black;
            this.multiQCTrend.QcctrlBaseProperty.TargetLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            this.multiQCTrend.QcctrlBaseProperty.TargetLineWidth = 1F;
            this.multiQCTrend.QcctrlBaseProperty.TargetModifiedFillColor = System.Drawing.Color.Yellow;
            this.multiQCTrend.QcctrlBaseProperty.TrendLineColor = System.Drawing.Color.Black;
            this.multiQCTrend.QcctrlBaseProperty.TrendLineWidth = 1;
            this.multiQCTrend.QcctrlBaseProperty.TxtColor = System.Drawing.Color.Black;
            this.multiQCTrend.QcdatatimeString = "";
            this.multiQCTrend.QCNavigation.CV = "CV(%)";
            this.multiQCTrend.QCNavigation.LowerLimit = "下限";
            this.multiQCTrend.QCNavigation.Mean = "Mean";
            this.multiQCTrend.QCNavigation.Parameter = "参数";
            this.multiQCTrend.QCNavigation.SD = "SD";
            this.multiQCTrend.QCNavigation.TargetValue = "参考值";
            this.multiQCTrend.QCNavigation.UpperLimit = "上限";
            this.multiQCTrend.ScaleFont = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.multiQCTrend.ScaleLinePixel = 6;
            this.multiQCTrend.ScaleNum = 1;
            this.multiQCTrend.Size = new System.Drawing.Size(1380, 665);
            this.multiQCTrend.SpacePixelH = 5;
            this.multiQCTrend.SpacePixelV = 5;
            this.multiQCTrend.StartIndexPrinted = 0;
            this.multiQCTrend.StatisticCalThreshold = 3;
            this.multiQCTrend.TabIndex = 0;
            this.multiQCTrend.VerticalScrollingOffset = 0;
            this.multiQCTrend.NewBottleLineEvent += new System.EventHandler<Quavito.Hematology.CustomControls.NewBottleLineEventArgs>(this.OnMultiQCTrendNewBottleLineEvent);
            // 
            // QCLJGraphPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTbl);
            this.Name = "QCLJGraphPanel";
            this.mainTbl.ResumeLayout(false);
            this.mainTbl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileDgv)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
