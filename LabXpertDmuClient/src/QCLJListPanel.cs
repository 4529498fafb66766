/*
 * Shows quality-control files and their runs in two linked grids: an upper grid lists the useable
 * batch summaries, and a lower grid shows the selected batch's runs, with one column per sorted
 * run date after three fixed columns. The LJMultiQCViewModel singleton holds the data both grids
 * read. Selecting a file row hands its number to the view model, and the view model's
 * ViewModelChanged event makes the run grid rebuild on the UI thread. Menu items dispatch to
 * delete, print, preview, communicate, export, HCP export and point editing, and most of them
 * first run a SelectOptionForm checked by one shared handler. In point-editing mode, clicks change
 * the QCPointTag dictionaries stored in run column tags, and Save turns those tags into
 * per-channel point ids for the view model. CanLeave, OnLeave and the row-validating handler keep
 * unsaved edits from being lost without a prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
	/// <summary>
	/// Overrides the QCPanelBase hooks for enter, leave, instrument change and QC set refresh, so
	/// both grids are reloaded from LJMultiQCViewModel whenever the context changes.
	/// </summary>
	public class QCLJListPanel : QCPanelBase
    {
        /// <summary>
        /// Rows and columns at the top and left that hold no run. Run columns start at index
        /// FixedColCount, row 0 carries the edit marker and row 1 the run date.
        /// </summary>
        private const int FixedRowCount = 4;
        /// <summary>
        /// Equals the three frozen designer columns colParam, colRefValue and colLimit.
        /// GetQCPointParticipateDataFromUI subtracts it to turn a column index into a run index,
        /// and the menu, paint and click handlers use it to tell run columns from fixed ones.
        /// </summary>
        private const int FixedColCount = 3;
        private IContainer components;
        private MRTableLayoutPanel mainTbl;
        private MRLabel lblFileInfo;
        private MRLabel lblList;
        /// <summary>
        /// Run grid. Columns from FixedColCount onward are runs, and each one's Tag is read as a
        /// Dictionary of CountChannelType to QCPointTag, which is the state that point editing
        /// changes and Save reads back.
        /// </summary>
        private QCDataGridView dgvList;
        private DataGridViewTextBoxColumn colParam;
        private DataGridViewTextBoxColumn colRefValue;
        private DataGridViewTextBoxColumn colLimit;
        /// <summary>
        /// File grid, one row per useable batch. Each row's Tag keeps its QCBatchSummary, and the
        /// colFileNo cell is parsed back to an int to find or switch the current batch.
        /// </summary>
        protected CallanexDGV fileDgv;
        private DataGridViewTextBoxColumn colFileNo;
        private MRDataGridViewTextBoxColumn colLotNo;
        private MRDataGridViewTextBoxColumn colLevel;
        private DateTimePickerColumn colDate;
        private MRDataGridViewTextBoxColumn colSubType;
        private MRDataGridViewTextBoxColumn colQcMode;
        private MRDataGridViewTextBoxColumn colSampleID;
        private DataGridViewTextBoxColumn colOpearator;
        /// <summary>
        /// Starts true and is set back to true on each handle creation. The first OnEnter after
        /// that skips the second RefreshDgv call.
        /// </summary>
        private bool firstEnter = true;

        #region MenuItem
        /// <summary>
        /// All seven items share OnMenuItemClick, which tells them apart by reference, so GetMenus
        /// must hand out these same instances.
        /// </summary>
        private CommandMenuItem lxmDelete = new CommandMenuItem();
        private CommandMenuItem lxmPrint = new CommandMenuItem();
        private CommandMenuItem lxmPreview = new CommandMenuItem();
        private CommandMenuItem lxmCommunicate = new CommandMenuItem();
        private CommandMenuItem lxmExport = new CommandMenuItem();
        private CommandMenuItem lxmHcpExport = new CommandMenuItem();
        private CommandMenuItem lxmEditDot = new CommandMenuItem();
        #endregion

        /// <summary>
        /// Designer setup creates the grids first, QCTableHelper then prepares both grids, and only
        /// then do the menu items get their click handler and idle style.
        /// </summary>
        public QCLJListPanel()
        {
            InitializeComponent();
            QCTableHelper.InitDataGridView(this.fileDgv);
            // The same fixed row and column counts are passed to every later ClearDgv, CreateRows,
            // FillRefLimits and FillData call, so the layout stays consistent.
            QCTableHelper.InitDataGrid(this.dgvList, FixedRowCount, FixedColCount);
            InitMenuItems();
            // H50 maps to these three columns in the base class's per-instrument list.
            // SetFileInfoVisiable applies it through SetInvisibleByHand.
            this.instrumentInVisibleItems.Add(InstrumentType.H50, new List<DataGridViewColumn>() { this.colSubType, this.colSampleID, this.colOpearator });
        }

        /// <summary>
        /// Gates the row 0 painting, the left-click marking in the run grid and the save prompt in
        /// CanLeave.
        /// </summary>
        private bool IsEdtingDots
        {
            get
            {
                // The edit state is read from the menu text and has no separate flag. Any code
                // that sets lxmEditDot.Text to another string also changes this property, so
                // SetEditDotMenuState must stay the only place that switches between the two
                // texts.
                return ResManager.GetStrOrId("IDS_QC_STOP_SELECT") == this.lxmEditDot.Text;
            }
        }

        #region QCPanelBase

        /// <summary>
        /// Replaces every designer placeholder caption with a ResManager string. The base texts
        /// load first, so this panel's own texts win.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.lblFileInfo.Text = ResManager.GetStrOrId("IDS_QC_FILE_INFO");
            this.colFileNo.HeaderText = ResManager.GetStrOrId("IDS_STATIC_FILE_NO");//#文件号
            this.colLotNo.HeaderText = ResManager.GetStrOrId("IDS_LOT_NO");//#批号
            this.colLevel.HeaderText = ResManager.GetStrOrId("IDS_LABEL_LEVEL");//#水平
            this.colDate.HeaderText = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE");//#有效期
            this.colSubType.HeaderText = ResManager.GetStrOrId("IDS_ LJ_QC_CS");//#质控物类型
            this.colQcMode.HeaderText = ResManager.GetStrOrId("IDS_LABEL_MODE");//#质控模式
            this.colOpearator.HeaderText = ResManager.GetStrOrId("IDS_STATIC_SETTER");//#操作者【设定者】
            this.colSampleID.HeaderText = ResManager.GetStrOrId("IDS_ LJ_QC_ID");//#质控样本编号
            this.lblList.Text = ResManager.GetStrOrId("IDS_QC_TAB_LIST");

            this.lxmDelete.Text = ResManager.GetStrOrId("IDS_DELETE");
            this.lxmPrint.Text = ResManager.GetStrOrId("IDS_MENU_PRINT");
            this.lxmPreview.Text = ResManager.GetStrOrId("IDS_MENU_PREVIEW");
            this.lxmCommunicate.Text = ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_COMM");
            this.lxmExport.Text = ResManager.GetStrOrId("IDS_MENU_EXPROT");
            this.lxmHcpExport.Text = ResManager.GetStrOrId("IDS_QC_HCP_DATA_EXPORT");
            // IsEdtingDots compares against this text, so reloading control texts also clears the
            // edit state.
            this.lxmEditDot.Text = ResManager.GetStrOrId("IDS_QC_SELECT_POINT");
        }

        /// <summary>
        /// Builds the list fresh on each call, so whether HCP export is offered depends on the HCP
        /// model loaded at that moment.
        /// </summary>
        public override List<QCCommandBarItem> GetMenus()
        {
            List<CommandMenuItem> commandMenuItems = new List<CommandMenuItem>();
            var hcpModel = ClientServiceOP.Instance.HCPManagerService.LoadHCP();
            // HCP export is offered only when an HCP model is loaded with EQCState set, the
            // instrument is not CRP IVD, and the channel is not A1c.
            if (this.IsCrpIVD || hcpModel == null || !hcpModel.EQCState || QCHelper.IsA1cQChannel(this.instrumentQCChannelType))
            {
                // Same order as the other branch, without lxmHcpExport.
                commandMenuItems = new List<CommandMenuItem>() { this.lxmDelete, this.lxmPrint, this.lxmPreview, this.lxmCommunicate, this.lxmExport, this.lxmEditDot };
            }
            else
            {
                commandMenuItems = new List<CommandMenuItem>() { this.lxmDelete, this.lxmPrint, this.lxmPreview, this.lxmCommunicate, this.lxmExport, this.lxmHcpExport, this.lxmEditDot };
            }
            //为实现菜单的统一风格，统一用QCCommandBarItem创建
            //统一管理菜单的显示/隐藏
            CommandMenuItem[] hidingCommands = new CommandMenuItem[] { };
            // hidingCommands is empty, so every item is shown. Adding an item to it hides that
            // command while keeping its place in the list.
            return commandMenuItems.Select(c => this.CreateCommandBarItem(c, !hidingCommands.Contains(c))).ToList();
        }

        /// <summary>
        /// Each handle creation subscribes and each handle destruction unsubscribes, so the panel
        /// listens to the singleton only while it has a handle.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Reset with each new handle, so the first entry after recreation skips the extra grid
            // rebuild.
            this.firstEnter = true;
            // Subscribing on handle creation and unsubscribing on destruction stops the singleton
            // view model from calling into a panel without a handle, which BeginInvoke below would
            // need.
            LJMultiQCViewModel.Instance.ViewModelChanged += OnViewModelChanged;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            LJMultiQCViewModel.Instance.ViewModelChanged -= OnViewModelChanged;
        }

        /// <summary>
        /// The view model is refreshed before RefreshFileInfo, so the file grid and the current
        /// batch reflect stored data. On later entries the run grid is rebuilt once more after the
        /// file grid has settled.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            LJMultiQCViewModel.Instance.RefreshViewModel();
            this.RefreshFileInfo();
            if (this.firstEnter)
            {
                // RefreshFileInfo has just rebuilt the grid. On first entry only the default
                // selection of column 0 is cleared, so no run counts as selected for the Current
                // actions.
                this.dgvList.Columns[0].Selected = false;
                this.firstEnter = false;
            }
            else
            {
                this.RefreshDgv();
            }
            // Both branches end with dgvList.End(), as OnViewModelChanged does after its own
            // rebuild.
            this.dgvList.End();
        }

        /// <summary>
        /// Only asks when edit mode is on and at least one channel has changed points. Yes saves,
        /// No rebuilds the grid from the view model so the edited column tags are discarded, and
        /// Cancel keeps the user here. Both Yes and No end edit mode whatever the save result.
        /// </summary>
        public override bool CanLeave()
        {
            if (!this.IsEdtingDots)
            {
                return true;
            }
            // Only the boolean result is used here. Save calls IsChanged again and works out the
            // data afresh.
            Dictionary<CountChannelType, string[]> newQCPointsData = null;
            if (this.IsChanged(ref newQCPointsData))
            {
                var dr = MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_QC_SAVE_POINT"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (DialogResult.Yes == dr)
                {
                    this.Save();
                    this.SetEditDotMenuState(false);
                    return true;
                }
                else if (DialogResult.No == dr)
                {
                    // Rebuilding resets the column tags to the stored participation, which
                    // discards the unsaved point edits.
                    this.RefreshDgv();
                    this.SetEditDotMenuState(false);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        protected override void OnLeave()
        {
            base.OnLeave();
            // Leaving always ends edit mode without saving. CanLeave is where the user gets the
            // chance to save.
            if (this.IsEdtingDots)
            {
                this.SetEditDotMenuState(false);
            }
        }

        /// <summary>
        /// The base class runs first, then column visibility is recomputed from
        /// instrumentQCChannelType and the hand-hidden list, and only then is data reloaded for the
        /// new instrument.
        /// </summary>
        protected override void OnInstrumentChanged()
        {
            base.OnInstrumentChanged();
            this.SetFileInfoVisiable();

            LJMultiQCViewModel.Instance.RefreshViewModel();
            this.RefreshFileInfo();
        }

        /// <summary>
        /// Same reload as OnInstrumentChanged, but column visibility is left as it is.
        /// </summary>
        protected override void RefreshQcSet()
        {
            base.RefreshQcSet();

            LJMultiQCViewModel.Instance.RefreshViewModel();
            this.RefreshFileInfo();
        }


        #endregion QCPanelBase

        #region MenuItem
        /// <summary>
        /// Every item, including lxmHcpExport even when GetMenus leaves it out, gets the shared
        /// click handler here exactly once. The styles set here are the idle ones, and
        /// SetEditDotMenuState later swaps lxmEditDot's style.
        /// </summary>
        private void InitMenuItems()
        {
            List<CommandMenuItem> commandMenuItems = new List<CommandMenuItem>() { this.lxmDelete, this.lxmPrint, this.lxmPreview, this.lxmCommunicate, this.lxmExport, this.lxmHcpExport, this.lxmEditDot };
            foreach (CommandMenuItem c in commandMenuItems)
            {
                c.Click += OnMenuItemClick;
            }

            QCGraphHelper.InitMenuStyle(this.lxmDelete, QCPanelBase.QCMenuType.Delete);
            QCGraphHelper.InitMenuStyle(this.lxmPrint, QCPanelBase.QCMenuType.Print);
            QCGraphHelper.InitMenuStyle(this.lxmPreview, QCPanelBase.QCMenuType.Preview);
            QCGraphHelper.InitMenuStyle(this.lxmCommunicate, QCPanelBase.QCMenuType.Communicate);
            QCGraphHelper.InitMenuStyle(this.lxmExport, QCPanelBase.QCMenuType.Export);
            QCGraphHelper.InitMenuStyle(this.lxmHcpExport, QCPanelBase.QCMenuType.HCPExport);
            QCGraphHelper.InitMenuStyle(this.lxmEditDot, QCPanelBase.QCMenuType.EditDot);
        }

        /// <summary>
        /// Guards first and then dispatches by reference. Each branch returns, so at most one
        /// action runs per click.
        /// </summary>
        private void OnMenuItemClick(object sender, EventArgs e)
        {
            CommandMenuItem menu = sender as CommandMenuItem;
            // The click is ignored when the menu item cannot take focus.
            if (menu == null || !menu.Focus())
            {
                return;
            }
            // Only the non-selectable columns means there are no runs, so every action is ignored.
            int ajustedColumnCount = this.dgvList.ColumnCount - this.dgvList.CannotSelectedColumnsCount;
            if (ajustedColumnCount <= 0)
            {
                return;
            }
            if (object.ReferenceEquals(menu, this.lxmDelete))
            {
                this.HandleDeletePoints();
                return;
            }
            if (object.ReferenceEquals(menu, this.lxmPrint))
            {
                this.HandlePrint(false);
                return;
            }
            if (object.ReferenceEquals(menu, this.lxmPreview))
            {
                this.HandlePrint(true);
                return;
            }
            if (object.ReferenceEquals(menu, this.lxmCommunicate))
            {
                this.HandleCommunicate();
                return;
            }
            if (object.ReferenceEquals(menu, this.lxmExport))
            {
                // Each step falls back when the view model has no data or no QC set.
                var qcBatchModel = LJMultiQCViewModel.Instance.Data;
                var qcSet = qcBatchModel == null ? null : qcBatchModel.QCSetInfo;
                // Without data the export gets an empty identifier.
                var identifier = qcSet == null ? string.Empty : qcSet.Identifier;
                var logDays = LJMultiQCViewModel.Instance.SortedDateSet;
                // The export is tagged "LJ" and receives all sorted run dates as its days.
                this.HandleExport("LJ", identifier, logDays);
                return;
            }
            if (object.ReferenceEquals(menu, this.lxmHcpExport))
            {
                this.HandleHCPExport(menu);
                return;
            }
            if (object.ReferenceEquals(menu, this.lxmEditDot))
            {
                this.HandleEditDot();
                return;
            }
        }

        /// <summary>
        /// Two confirmations come before anything is removed: the option dialog picks Current or
        /// Total, then an OK/Cancel prompt must return OK.
        /// </summary>
        private void HandleDeletePoints()
        {
            SelectResult selectResult = SelectResult.None;
            // Only Current and Total are offered. OnPreCompleteChoose blocks Current while no run
            // column is selected.
            using (SelectOptionForm selectOption = new SelectOptionForm(SelectOption.CurrentTotal, SelectType.Delete))
            {
                try
                {
                    selectOption.PreCompleteChoose += this.OnPreCompleteChoose;
                    if (DialogResult.OK != selectOption.ShowDialog(this))
                    {
                        return;
                    }
                    selectResult = selectOption.SelectResult;
                }
                finally
                {
                    // Runs on every exit, including the early return on Cancel, so the dialog
                    // never keeps a handler into this panel after disposal.
                    selectOption.PreCompleteChoose -= this.OnPreCompleteChoose;
                }
            }
            var dr = DialogResult.Cancel;
            var ensureDelMsg = ResManager.GetStrOrId("IDS_ENSURE_DELETE");
            var caption = ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT");
            dr = MRMsgTipsHelp.Instance.ShowMessage(this, ensureDelMsg, caption, MessageBoxButtons.OKCancel);
            if (DialogResult.OK != dr)
            {
                return;
            }
            // The view model is refreshed in finally, so the list reloads whether removal succeeds
            // or throws.
            try
            {
                // 删除选择的点
                if (SelectResult.Total == selectResult)
                {
                    // Total goes straight to the service and does not read the grid.
                    ClientServiceOP.Instance.QCManagementService.RemoveAllQCPoints();
                    return;
                }
                if (SelectResult.Current == selectResult)
                {
                    this.RemoveCurrentPoints();
                    return;
                }
            }
            finally
            {
                LJMultiQCViewModel.Instance.RefreshViewModel();
            }
        }

        /// <summary>
        /// Sends the per-channel point ids that QCTableHelper.GetCurrentPoints reads from the
        /// selected run columns of dgvList.
        /// </summary>
        private void RemoveCurrentPoints()
        {
            var currentPoints = QCTableHelper.GetCurrentPoints(this.dgvList);
            ClientServiceOP.Instance.QCManagementService.RemoveQCPoints(currentPoints);
        }

        /// <summary>
        /// One validator serves the delete, print, preview and communicate dialogs. Only Current
        /// and Choose are checked, and any other result leaves e.Cancel as the dialog set it.
        /// </summary>
        private void OnPreCompleteChoose(object sender, PreCompleteEventArgs e)
        {
            SelectResult selectResult = e.Select;
            DateTime startDate = e.Start;
            DateTime endDate = e.End;
            if (SelectResult.Current == selectResult)
            {
                // Current needs at least one selected run column, otherwise the dialog is
                // cancelled with a tip.
                e.Cancel = this.dgvList.SelectedColumns.Count <= 0;
                e.Tips = ResManager.GetStrOrId("IDS_QC_NOSELECT");
                return;
            }
            if (SelectResult.Choose == selectResult)
            {
                var sortedDate = LJMultiQCViewModel.Instance.SortedDateSet;
                // Choose is cancelled when no run date falls within the inclusive start to end
                // range.
                e.Cancel = sortedDate.Count(d => d >= startDate && d <= endDate) <= 0;
            }
        }

        /// <summary>
        /// Print and preview share this path. Only the SelectType given to the dialog and the flag
        /// given to PrintHelper differ.
        /// </summary>
        private void HandlePrint(bool preview)
        {
            var startDate = DateTime.MinValue;
            var endDate = DateTime.MinValue;
            var selectType = preview ? SelectType.Preview : SelectType.Print;
            // Offers Total and Choose. Start and End are read back after OK whichever option was
            // picked.
            using (SelectOptionForm selectOption = new SelectOptionForm(SelectOption.TotalChoose, selectType))
            {
                try
                {
                    selectOption.PreCompleteChoose += this.OnPreCompleteChoose;
                    var sortedDate = LJMultiQCViewModel.Instance.SortedDateSet;
                    // The dialog starts spanning the first to the last run date. With no runs,
                    // both default to DateTime.MinValue.
                    startDate = selectOption.Start = sortedDate.FirstOrDefault();
                    endDate = selectOption.End = sortedDate.LastOrDefault();
                    if (DialogResult.OK != selectOption.ShowDialog(this))
                    {
                        return;
                    }
                    startDate = selectOption.Start;
                    endDate = selectOption.End;
                }
                finally
                {
                    selectOption.PreCompleteChoose -= this.OnPreCompleteChoose;
                }
            }
            // Nothing is printed without data or when the chosen start date is after the end date.
            if (LJMultiQCViewModel.Instance.Data == null || startDate > endDate)
            {
                return;
            }
            // The limit magnification is fetched at print time, so the printout uses the current
            // setting.
            var magnify = ClientServiceOP.Instance.QCManagementService.GetQCLimitMagnify();
            // Instrument info comes from the channel type of the file row that is current in
            // fileDgv, together with the supported IVD info.
            PrintBase listPrint = new QCListPrint(LJMultiQCViewModel.Instance.Data, startDate, endDate, QCHelper.GetFileInstrumentInfo(this.CurrentQCSupportIVDInfo, QCTableHelper.GetCurQcChannelType(this.fileDgv)), magnify);
            PrintHelper.Print(listPrint, preview);
        }

        /// <summary>
        /// sender is the menu item that was clicked, and it anchors every tip and the worker's
        /// progress.
        /// </summary>
        private void HandleHCPExport(Control sender)
        {
            var currentPoints = QCTableHelper.GetCurrentPoints(this.dgvList);
            // HCP export uses only the Default-channel points of the selected runs. Without any, the user is
            // told to select first.
            if (currentPoints == null || !currentPoints.Keys.Contains(CountChannelType.Default) || currentPoints[CountChannelType.Default].Length <= 0)
            {
                MRMsgTipsHelp.Instance.ShowTips(sender, "IDS_NOTE_SELECT_SAMPLE_FIRST");
                return;
            }
            // Offers only .hcp files and restores the working directory after the dialog closes.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "hcp files (*.hcp)|*.hcp";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            // The default file name is the current time as 14 digits, year through second.
            string filename = DateTimeHelper.Now.ToString("yyyyMMddHHmmss");
            saveFileDialog.FileName = filename;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Runs when the worker finishes. The tip is anchored to the menu item that started
                // the export.
                RunWorkerCompletedEventHandler completeEvent = (s, arg) =>
                {
                    // The worker result is expected to be a bool, true on success.
                    bool isSuccess = (bool)arg.Result;
                    string tip = isSuccess ? ResManager.GetStrOrId("IDS_QC_HCP_DATA_EXPORT_SUCCESS") : ResManager.GetStrOrId("IDS_QC_HCP_DATA_EXPORT_FAIL");
                    MRMsgTipsHelp.Instance.ShowTips(sender, tip);
                };
                // Only the Default-channel point ids reach the worker, together with the path the
                // user chose.
                QCHCPExportWorker worker = new QCHCPExportWorker(sender, CountChannelType.Default, currentPoints[CountChannelType.Default], saveFileDialog.FileName);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(completeEvent);
                worker.RunWorkerAsync(null);
                // If the worker is still running after the 3000 passed to DetectWorkingCompleted,
                // a progress display starts. Quick exports show no progress display.
                if (!worker.DetectWorkingCompleted(3000))
                {
                    worker.BeginProgress();
                }
            }
        }

        /// <summary>
        /// Offers every option. The chosen option becomes a per-channel point set that QCCommWorker
        /// sends along with the view model.
        /// </summary>
        private void HandleCommunicate()
        {
            SelectResult selectResult = SelectResult.None;
            var startDate = DateTime.MinValue;
            var endDate = DateTime.MinValue;
            using (SelectOptionForm selectOption = new SelectOptionForm(
                SelectOption.All, SelectType.Communicate))
            {
                try
                {
                    selectOption.PreCompleteChoose += this.OnPreCompleteChoose;
                    var sortedDate = LJMultiQCViewModel.Instance.SortedDateSet;
                    startDate = selectOption.Start = sortedDate.FirstOrDefault();
                    endDate = selectOption.End = sortedDate.LastOrDefault();
                    if (DialogResult.OK != selectOption.ShowDialog(this))
                    {
                        return;
                    }
                    selectResult = selectOption.SelectResult;
                    startDate = selectOption.Start;
                    endDate = selectOption.End;
                }
                finally
                {
                    selectOption.PreCompleteChoose -= this.OnPreCompleteChoose;
                }
            }
            // If the dialog returns something other than Current, Total or Choose, points stays
            // null and goes to the worker as it is.
            Dictionary<CountChannelType, string[]> points = null;
            if (SelectResult.Current == selectResult)
            {
                points = QCTableHelper.GetCurrentPoints(this.dgvList);
            }
            if (SelectResult.Total == selectResult)
            {
                // Total is expressed as the widest date range over all run columns, and Choose
                // uses the dialog's range.
                points = QCTableHelper.GetChoosePoints(this.dgvList, FixedColCount, DateTime.MinValue, DateTime.MaxValue);
            }
            if (SelectResult.Choose == selectResult)
            {
                points = QCTableHelper.GetChoosePoints(this.dgvList, FixedColCount, startDate, endDate);
            }

            RunWorkerCompletedEventHandler completeEvent = (s, arg) =>
            {
                bool isSuccess = (bool)arg.Result;
                string tip = isSuccess ? ResManager.GetStrOrId("IDS_NOTE_COMM_COMPLETE") : ResManager.GetStrOrId("IDS_NOTE_COMM_FAIL_LIS");
                MRMsgTipsHelp.Instance.ShowTips(this.lxmCommunicate, tip);
            };
            QCCommWorker worker = new QCCommWorker(this.lxmCommunicate, points, LJMultiQCViewModel.Instance);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(completeEvent);
            worker.RunWorkerAsync(null);
            // Same threshold as HCP export: a progress display appears only if the worker has not
            // finished after 3000.
            if (!worker.DetectWorkingCompleted(3000))
            {
                worker.BeginProgress();
            }
        }

        /// <summary>
        /// Toggles point editing. The first click only enters edit mode, and the second click saves
        /// and leaves it.
        /// </summary>
        private void HandleEditDot()
        {
            if (!this.IsEdtingDots)
            {
                this.SetEditDotMenuState(true);
            }
            else
            {
                // Scroll offset and current cell are captured before saving and restored only
                // after a successful save. The cell is restored only if its address still lies
                // inside the grid, whose size may have changed.
                int hsOffset = this.dgvList.HorizontalScrollingOffset;
                var point = this.dgvList.CurrentCellAddress;
                var result = this.Save();
                if (result)
                {
                    this.dgvList.HorizontalScrollingOffset = hsOffset;
                    if (point.X >= 0 && point.X < this.dgvList.ColumnCount && point.Y >= 0 && point.Y < this.dgvList.RowCount)
                    {
                        this.dgvList.CurrentCell = this.dgvList[point.X, point.Y];
                    }
                }
                // Edit mode ends even when the save failed or nothing changed.
                this.SetEditDotMenuState(false);
            }
        }

        /// <summary>
        /// Text and style are switched together so the menu and IsEdtingDots agree. Invalidate
        /// repaints every row 0 cell, so the markers appear or vanish at once.
        /// </summary>
        private void SetEditDotMenuState(bool editing)
        {
            if (editing)
            {
                QCGraphHelper.InitMenuStyle(this.lxmEditDot, QCPanelBase.QCMenuType.EndEditDot);
                this.lxmEditDot.Text = ResManager.GetStrOrId("IDS_QC_STOP_SELECT");
            }
            else
            {
                this.lxmEditDot.Text = ResManager.GetStrOrId("IDS_QC_SELECT_POINT");
                QCGraphHelper.InitMenuStyle(this.lxmEditDot, QCPanelBase.QCMenuType.EditDot);
            }
            this.dgvList.Invalidate();
        }

        /// <summary>
        /// Reads the column tags again through IsChanged, so the latest clicks are included.
        /// </summary>
        private bool Save()
        {
            Dictionary<CountChannelType, string[]> newQCPointsData = null;
            if (this.IsChanged(ref newQCPointsData))
            {
                // On failure only a log entry is written, and the grid keeps the edited tags until
                // the next rebuild.
                var result = LJMultiQCViewModel.Instance.SetLJPointsForQC(newQCPointsData);
                if (!result)
                {
                    TraceLogger.RecordInfo("QCLJListPanel.Save failed.");
                }
                return result;
            }
            // Returns false both when nothing changed and when storing failed. Callers cannot tell
            // the two apart.
            return false;
        }

        /// <summary>
        /// For example, {Default: []} counts as unchanged and {Default: ["a"]} counts as changed.
        /// changeData is replaced even when the result is false.
        /// </summary>
        private bool IsChanged(ref Dictionary<CountChannelType, string[]> changeData)
        {
            changeData = this.GetParticipateChangeData();
            // A change means at least one channel carries a non-empty array. An empty dictionary
            // or only empty arrays counts as unchanged.
            return changeData != null && changeData.Count > 0 && changeData.Count(kvp => kvp.Value != null && kvp.Value.Length > 0) > 0;
        }

        /// <summary>
        /// QCTableHelper.GetNewQCPointParticipateData combines the stored channel info, the sorted
        /// run dates and the cloned grid tags into per-channel sequences. Each sequence is copied
        /// into an array under its channel key.
        /// </summary>
        private Dictionary<CountChannelType, string[]> GetParticipateChangeData()
        {
            // Null is passed on when the view model has no data or no analyzing channels.
            IList<QCChannelInfo> curChannelInfo = null;
            if (LJMultiQCViewModel.Instance.Data != null &&
                LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo != null &&
                LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo.Count > 0)
            {
                curChannelInfo = LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo;
            }
            var dgvPointData = this.GetQCPointParticipateDataFromUI();
            var newQCPoints = QCTableHelper.GetNewQCPointParticipateData(curChannelInfo, LJMultiQCViewModel.Instance.SortedDateSet, dgvPointData);
            Dictionary<CountChannelType, string[]> changeData = new Dictionary<CountChannelType, string[]>();
            foreach (var kvp in newQCPoints)
            {
                changeData.Add(kvp.Key, kvp.Value.ToArray());
            }
            return changeData;
        }

        /// <summary>
        /// Keys are run indexes counted from the first run column. Column 3 maps to 0 and column 5
        /// maps to 2. The tags are cloned, so later processing of this data cannot change the tags
        /// the grid paints from.
        /// </summary>
        private Dictionary<int, Dictionary<CountChannelType, QCPointTag>> GetQCPointParticipateDataFromUI()
        {
            // Walks only the run columns and leaves out the fixed columns.
            Dictionary<int, Dictionary<CountChannelType, QCPointTag>> pointsData = new Dictionary<int, Dictionary<CountChannelType, QCPointTag>>();
            for (int i = FixedColCount; i < this.dgvList.ColumnCount; i += 1)
            {
                var dic = this.dgvList.Columns[i].Tag as Dictionary<CountChannelType, QCPointTag>;
                // A column without a dictionary tag is skipped, so its run index is missing from
                // the result and the indexes can have gaps.
                if (dic != null)
                {
                    Dictionary<CountChannelType, QCPointTag> dicClone = new Dictionary<CountChannelType, QCPointTag>();
                    foreach (var kvp in dic)
                    {
                        dicClone.Add(kvp.Key, (QCPointTag)kvp.Value.Clone());
                    }
                    pointsData.Add(i - FixedColCount, dicClone);
                }
            }
            return pointsData;
        }

        private void SetFileInfoVisiable()
        {
            // Order matters. Every column is made visible first, then the channel rules apply,
            // then SetInvisibleByHand runs last so its hiding wins.
            foreach (DataGridViewColumn column in this.fileDgv.Columns)
            {
                column.Visible = true;
            }
            // The subtype column shows only for channels that QCHelper.IsSupportQCSouce accepts.
            this.colSubType.Visible = QCHelper.IsSupportQCSouce(this.instrumentQCChannelType);
            // For A1c channels, mode and sample id are hidden.
            bool visible = !QCHelper.IsA1cQChannel(this.instrumentQCChannelType);
            this.colQcMode.Visible = visible;
            this.colSampleID.Visible = visible;
            this.SetInvisibleByHand();
        }

        private void RefreshFileInfo()
        {
            // The QC set token is synchronised for the current serial number before batches are
            // queried.
            this.SynQcSetToken(this.SerialNo);
            // Both handlers are detached while the rows are rebuilt. Otherwise Rows.Clear and the
            // CurrentCell change in SetCurrentQCFile would fire RowValidating, which can prompt
            // through CanLeave, and SelectionChanged, which would overwrite LastUseableQCBatchNo
            // midway.
            this.fileDgv.RowValidating -= this.OnFileDgvRowValidating;
            this.fileDgv.SelectionChanged -= this.OnFileDgvSelectionChanged;
            this.fileDgv.Rows.Clear();
            var models = ClientServiceOP.Instance.QCManagementService.QueryLJBatchSummaries();
            // A null query becomes an empty list. The grid then stays empty, SetCurrentQCFile
            // returns early, and RefreshDgv still runs.
            List<QCBatchSummary> list = models == null ? new List<QCBatchSummary>() : new List<QCBatchSummary>(models);
            // Only useable batches are listed, in file-number order.
            var sortedModels = list.Where(p => p.Useable).OrderBy(p => p.BatchNo); // 只显示Useable的
            foreach (var model in sortedModels)
            {
                if (!model.Useable)
                {
                    continue;
                }
                // Rows.Add returns the index of the new row, which is used to fetch the row to
                // fill.
                var i = this.fileDgv.Rows.Add();
                this.SetFileRow(this.fileDgv.Rows[i], model);
            }
            this.SetCurrentQCFile();
            this.RefreshDgv();
            // Reattached only after the grid and the current file are settled, so the rebuild
            // itself never triggers a batch change.
            this.fileDgv.RowValidating += this.OnFileDgvRowValidating;
            this.fileDgv.SelectionChanged += this.OnFileDgvSelectionChanged;
        }

        /// <summary>
        /// Fills one file row from a summary. model.QCMaterialInfo is read without a null check, so
        /// every summary must carry it.
        /// </summary>
        private void SetFileRow(DataGridViewRow row, QCBatchSummary model)
        {
            row.Cells[this.colFileNo.Index].Value = model.BatchNo;
            row.Cells[this.colLotNo.Index].Value = model.QCMaterialInfo.LotNo;
            row.Cells[this.colLevel.Index].Value = QCHelper.GetLevelStr(model.QCMaterialInfo.Level);
            row.Cells[this.colDate.Index].Value = model.QCMaterialInfo.ValidDate;
            // Expired lots colour the date cell in both normal and selected states. Otherwise both
            // are reset to the row default.
            if (QCHelper.IsExpiry(model.QCMaterialInfo.ValidDate))
            {
                row.Cells[this.colDate.Name].Style.BackColor = QCHelper.ExpiryColor;// 带颜色
                row.Cells[this.colDate.Name].Style.SelectionBackColor = QCHelper.ExpiryColor;// 带颜色
            }
            else
            {
                row.Cells[this.colDate.Name].Style.BackColor = row.DefaultCellStyle.BackColor;// 复原
                row.Cells[this.colDate.Name].Style.SelectionBackColor = row.DefaultCellStyle.BackColor;// 复原
            }
            row.Cells[this.colOpearator.Index].Value = model.InputPerson;
            row.Cells[this.colSampleID.Index].Value = model.SampleID;
            row.Cells[this.colSubType.Index].Value = QCHelper.GetQCMaterialSourceStr(model.QCMaterialInfo.Source);
            // The mode text also depends on the panel's instrumentType, so it changes when the
            // instrument changes.
            row.Cells[this.colQcMode.Index].Value = QCHelper.GetModeString(model.QCCountInfo, this.instrumentType);
            // 文件号不会修改，因此直接存储起来是合理的
            row.Tag = model;
        }

        private void SetCurrentQCFile()
        {
            if (this.fileDgv.RowCount <= 0)
            {
                return;
            }
            // A positive last-used batch number is looked up first. A miss (negative index) falls
            // back to row 0 and takes that row's file number. If row 0 has no numeric file number,
            // nothing is selected.
            int batchNo = LJMultiQCViewModel.Instance.LastUseableQCBatchNo;
            int index = -1;
            if (batchNo > 0)
            {
                index = QCTableHelper.FindRowIndexByBatchNo(this.fileDgv, this.colFileNo.Index, batchNo);
            }
            if (0 > index)
            {
                // 指向第一行
                if (this.fileDgv[this.colFileNo.Index, 0].Value == null || !int.TryParse(this.fileDgv[this.colFileNo.Index, 0].Value.ToString(), out batchNo))
                {
                    TraceLogger.RecordInfo("QCLJListPanel.SetCurrentQCFile: First Row Value is null.");
                    return;
                }
                index = 0;
            }
            // Setting the current cell in column 0 selects the whole row, because fileDgv uses
            // full-row selection.
            this.fileDgv.CurrentCell = this.fileDgv[0, index];
            int displayedRow = this.fileDgv.DisplayedRowCount(false);
            if (this.fileDgv.SelectedRows.Count > 0 && this.fileDgv.RowCount > displayedRow)
            {
                // Scrolls so the current row sits near the middle. With 8 rows shown, index 10
                // gives a first row of 10 - 4 + 1 = 7, and any index below 4 keeps row 0 on top.
                this.fileDgv.FirstDisplayedScrollingRowIndex = (index < (displayedRow / 2)) ? 0 : index - (displayedRow / 2) + 1;
            }
            // batchNo is either the last-used number that was found or row 0's parsed number.
            // LastUseableQCBatchNo is not written here; only OnFileDgvSelectionChanged writes it.
            LJMultiQCViewModel.Instance.SetCurrentBatchNo(batchNo);// 设置质控ViewModel中的文件号
        }

        /// <summary>
        /// Clears the grid, then builds run columns from SortedDateSet, then builds parameter rows
        /// filtered by the current file row's channel type and analyze mode, then fills the header
        /// and the values.
        /// </summary>
        private void RefreshDgv()
        {
            QCTableHelper.ClearDgv(this.dgvList, FixedRowCount, FixedColCount);
            // The grid is cleared before the null check, so missing data leaves the grid cleared.
            if (LJMultiQCViewModel.Instance.Data == null || LJMultiQCViewModel.Instance.Data.QCSetInfo == null)
            {
                TraceLogger.RecordInfo("QCLJListPanel.RefreshDgv: data is null.");
                return;
            }
            var enable = LJMultiQCViewModel.Instance.Data.QCSetInfo.Useable;
            // Run columns are enabled according to the QC set's Useable flag.
            QCTableHelper.CreateFarAlignColumns(this.dgvList, FixedRowCount, FixedColCount, LJMultiQCViewModel.Instance.SortedDateSet, enable);
            QCTableHelper.CreateRows(this.dgvList, FixedRowCount, LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo, QCTableHelper.GetCurQcChannelType(this.fileDgv),QCTableHelper.GetCurQCAnalyzeMode(this.fileDgv));           
            QCTableHelper.FillListDiagonalHeader(this.dgvList, this.IsCrpIVD, true);
            this.FillResult();
        }

        /// <summary>
        /// Fills the reference limits first, then the run values. Each input falls back to null or
        /// DateTime.MinValue when view model data is missing.
        /// </summary>
        private void FillResult()
        {
            Dictionary<Quavito.Hematology.CommonTypes.CountChannelType, IList<QCParamRefLimit>> refLimits = null;
            // Fetched on each fill, so the limit columns follow the current magnification setting.
            QCLimitMagnify magnify = ClientServiceOP.Instance.QCManagementService.GetQCLimitMagnify();
            if (LJMultiQCViewModel.Instance.Data != null && LJMultiQCViewModel.Instance.Data.QCSetInfo != null && LJMultiQCViewModel.Instance.Data.QCSetInfo.RefLimits != null)
            {
                refLimits = LJMultiQCViewModel.Instance.Data.QCSetInfo.RefLimits;
            }
            QCTableHelper.FillRefLimits(this.dgvList, FixedRowCount, refLimits, LJMultiQCViewModel.Instance.SortedDateSet, magnify);
            IList<QCChannelInfo> curChannelInfo = null;
            if (LJMultiQCViewModel.Instance.Data != null && LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo != null && LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo.Count > 0)
            {
                curChannelInfo = LJMultiQCViewModel.Instance.Data.AnalyzingChannelInfo;
            }
            // DateTime.MinValue stands in when the material info is missing.
            DateTime validDate = LJMultiQCViewModel.Instance.Data == null || LJMultiQCViewModel.Instance.Data.QCSetInfo == null || LJMultiQCViewModel.Instance.Data.QCSetInfo.QCMaterialInfo == null ? DateTime.MinValue :
                LJMultiQCViewModel.Instance.Data.QCSetInfo.QCMaterialInfo.ValidDate;
            // Run cells are enabled only when the control set is useable.
            bool bEnable = LJMultiQCViewModel.Instance.Data != null && LJMultiQCViewModel.Instance.Data.QCSetInfo != null ? LJMultiQCViewModel.Instance.Data.QCSetInfo.Useable : false;
            QCTableHelper.FillData(this.dgvList, FixedRowCount, FixedColCount, curChannelInfo, refLimits, LJMultiQCViewModel.Instance.SortedDateSet, validDate, true,QCTableHelper.GetCurQcChannelType(this.fileDgv),QCTableHelper.GetCurQCAnalyzeMode(this.fileDgv), bEnable);
        }
        #endregion MenuItem

        #region FileDgv Event
        private void OnFileDgvRowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Cancelling the row change keeps the previous file selected when the user cancels the
            // save prompt.
            e.Cancel = !this.CanLeave();
        }

        /// <summary>
        /// Reacts only to a selected row whose file number parses as an int. Rows without a number
        /// leave the view model as it is.
        /// </summary>
        private void OnFileDgvSelectionChanged(object sender, EventArgs e)
        {
            var rows = this.fileDgv.SelectedRows;
            if (rows.Count <= 0)
            {
                return;
            }
            int fileNo = 0;
            if (rows[0].Cells[colFileNo.Index].Value == null || !int.TryParse(rows[0].Cells[colFileNo.Index].Value.ToString(), out fileNo))
            {
                return;
            }
            // The batch is switched only when the number differs, so reselecting the same row does
            // not reload the view model.
            if (fileNo != LJMultiQCViewModel.Instance.LastUseableQCBatchNo)
            {
                // The view model's batch is switched before LastUseableQCBatchNo is updated. No
                // grid work happens in this handler.
                LJMultiQCViewModel.Instance.SetCurrentBatchNo(fileNo);
                LJMultiQCViewModel.Instance.LastUseableQCBatchNo = fileNo;
            }
        }
        #endregion FileDgv Event

        #region LJMultiQCViewModel Event
        /// <summary>
        /// Rebuilds the run grid whenever the singleton reports a change, including changes started
        /// by this panel's own delete or save.
        /// </summary>
        private void OnViewModelChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired == true)
            {
                // The event may come from a non-UI thread, so it is re-posted to the UI thread
                // before touching the grids.
                this.BeginInvoke(new EventHandler(OnViewModelChanged), sender, e);
                return;
            }
            this.RefreshDgv();
            // As on first entry in OnEnter, the default selection of column 0 is cleared after the
            // rebuild, so no run counts as selected for Current.
            this.dgvList.Columns[0].Selected = false;
            this.dgvList.End();
        }
        #endregion LJMultiQCViewModel Event

        #region Dgv
        private void OnDgvListCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // In edit mode, row 0 of each run column is painted entirely here. Handled suppresses
            // the default content, and a marker is drawn when any channel tag of that column is
            // current.
            if (this.IsEdtingDots && e.RowIndex == 0 && e.ColumnIndex >= FixedColCount)
            {
                e.PaintBackground(e.ClipBounds, true);
                var dic = this.dgvList.Columns[e.ColumnIndex].Tag as Dictionary<CountChannelType, QCPointTag>;
                if (dic != null)
                {
                    if (dic.Count(kvp => kvp.Value.IsCurrent) > 0)
                    {
                        // 画一个实心小方块
                        Point point = new Point(e.CellBounds.Left + e.CellBounds.Width / 2, e.CellBounds.Top + e.CellBounds.Height / 2);
                        using (var brush = new SolidBrush(Color.FromArgb(170, 54, 181)))
                        {
                            // A 10x10 square centred in the cell. For a cell at Left 100 with
                            // Width 40, the centre is 120 and the square spans 115 to 125.
                            e.Graphics.FillRectangle(brush, new Rectangle(point.X - 5, point.Y - 5, 10, 10));
                        }
                    }
                }
                // Set for every run column's row 0 while editing, with or without a marker, so the
                // cell's normal content never shows in that mode.
                e.Handled = true;
            }
        }

        private void OnDgvListCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // One run per calendar day can be current. The date is read from row 1 of the clicked
            // column, and every run column with the same date gets IsCurrent set to whether it is
            // the clicked column. Columns on other days are left alone, and columns whose row 1
            // does not parse as a date are skipped.
            if (MouseButtons.Left == e.Button && this.IsEdtingDots && e.ColumnIndex >= FixedColCount)
            {
                // Row 1 of a run column holds the run date text, as set out by the fixed-row
                // layout.
                var vObj = this.dgvList[e.ColumnIndex, 1].Value;
                var strObj = vObj == null ? string.Empty : vObj.ToString();
                DateTime selectedDate;
                if (string.IsNullOrEmpty(strObj) || !DateTimeHelper.TryParse(strObj, out selectedDate))
                {
                    return;
                }
                DateTime date;
                for (int i = FixedColCount; i < this.dgvList.ColumnCount; i += 1)
                {
                    vObj = this.dgvList[i, 1].Value;
                    strObj = vObj == null ? string.Empty : vObj.ToString();
                    if (!string.IsNullOrEmpty(strObj) && DateTimeHelper.TryParse(strObj, out date) && date.Date == selectedDate.Date)
                    {
                        var dic = this.dgvList.Columns[i].Tag as Dictionary<CountChannelType, QCPointTag>;
                        if (dic != null)
                        {
                            foreach (var kvp in dic)
                            {
                                // If columns 4 and 5 share a day and column 5 is clicked, every
                                // channel tag in column 4 becomes false and every one in column 5
                                // becomes true.
                                kvp.Value.IsCurrent = e.ColumnIndex == i;
                            }
                        }
                    }
                }
                // Repaints so the row 0 markers follow the new IsCurrent values.
                this.dgvList.Invalidate();
            }
        }
        #endregion Dgv

        /// <summary>
        /// Disposes the component container when one exists, then lets the base class release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 13-column, 5-row table with the file label, file grid, list label and run
        /// grid stacked in column 1, each grid spanning 11 columns. It also wires the file grid
        /// handlers that RefreshFileInfo detaches and reattaches, and the run grid's paint and
        /// click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            this.mainTbl = new MRTableLayoutPanel();
            this.fileDgv = new CallanexDGV();
            this.colFileNo = new DataGridViewTextBoxColumn();
            this.colLotNo = new MRDataGridViewTextBoxColumn();
            this.colLevel = new MRDataGridViewTextBoxColumn();
            this.colDate = new DateTimePickerColumn();
            this.colSubType = new MRDataGridViewTextBoxColumn();
            this.colQcMode = new MRDataGridViewTextBoxColumn();
            this.colSampleID = new MRDataGridViewTextBoxColumn();
            this.colOpearator = new DataGridViewTextBoxColumn();
            this.lblFileInfo = new MRLabel();
            this.lblList = new MRLabel();
            this.dgvList = new QCDataGridView();
            this.colParam = new DataGridViewTextBoxColumn();
            this.colRefValue = new DataGridViewTextBoxColumn();
            this.colLimit = new DataGridViewTextBoxColumn();
            this.mainTbl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileDgv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTbl
            // 
            this.mainTbl.ColumnCount = 13;
            this.mainTbl.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.mainTbl.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.mainTbl.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTbl.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.mainTbl.Controls.Add(this.fileDgv, 1, 1);
            this.mainTbl.Controls.Add(this.lblFileInfo, 1, 0);
            this.mainTbl.Controls.Add(this.lblList, 1, 2);
            this.mainTbl.Controls.Add(this.dgvList, 1, 3);
            this.mainTbl.Dock = DockStyle.Fill;
            this.mainTbl.Location = new Point(0, 0);
            this.mainTbl.Name = "mainTbl";
            this.mainTbl.RowCount = 5;
            this.mainTbl.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.mainTbl.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 198F));
            this.mainTbl.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.mainTbl.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTbl.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.mainTbl.Size = new Size(1397, 849);
            this.mainTbl.TabIndex = 0;
            // 
            // fileDgv
            // 
            this.fileDgv.AllowUserToAddRows = false;
            this.fileDgv.AllowUserToDeleteRows = false;
            this.fileDgv.AutoGenerateColumns = false;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = SystemColors.Control;
            dataGridViewCellStyle6.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = DataGridViewTriState.True;
            this.fileDgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.fileDgv.Columns.AddRange(new DataGridViewColumn[] {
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
            this.fileDgv.Dock = DockStyle.Fill;
            this.fileDgv.EditMode = DataGridViewEditMode.EditOnEnter;
            this.fileDgv.Identifier = null;
            this.fileDgv.Location = new Point(6, 33);
            this.fileDgv.MultiSelect = false;
            this.fileDgv.Name = "fileDgv";
            this.fileDgv.PageRepeatPrint = false;
            this.fileDgv.PrintId = null;
            this.fileDgv.RowHeadersVisible = false;
            this.fileDgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.fileDgv.Size = new Size(1382, 192);
            this.fileDgv.TabIndex = 6;
            this.fileDgv.UnifyUI = false;
            this.fileDgv.VirtualModeSortedColumn = null;
            this.fileDgv.VirtualModeSortOrder = SortOrder.None;
            this.fileDgv.RowValidating += new DataGridViewCellCancelEventHandler(this.OnFileDgvRowValidating);
            this.fileDgv.SelectionChanged += new EventHandler(this.OnFileDgvSelectionChanged);
            // 
            // colFileNo
            // 
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colFileNo.DefaultCellStyle = dataGridViewCellStyle7;
            this.colFileNo.HeaderText = "#文件号";
            this.colFileNo.Name = "colFileNo";
            this.colFileNo.ReadOnly = true;
            this.colFileNo.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colLotNo
            // 
            this.colLotNo.AdvancedProperty.InputType = InputControl.DigitAlphaOnly;
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colLotNo.DefaultCellStyle = dataGridViewCellStyle8;
            this.colLotNo.DisableImeMode = true;
            this.colLotNo.HeaderText = "#批号";
            this.colLotNo.MaxInputLength = 16;
            this.colLotNo.Name = "colLotNo";
            this.colLotNo.ReadOnly = true;
            this.colLotNo.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colLevel
            // 
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colLevel.DefaultCellStyle = dataGridViewCellStyle9;
            this.colLevel.HeaderText = "#水平";
            this.colLevel.Name = "colLevel";
            this.colLevel.ReadOnly = true;
            this.colLevel.Resizable = DataGridViewTriState.True;
            this.colLevel.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // colDate
            // 
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colDate.DefaultCellStyle = dataGridViewCellStyle10;
            this.colDate.HeaderText = "#有效期";
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            this.colDate.Resizable = DataGridViewTriState.True;
            this.colDate.Width = 150;
            // 
            // colSubType
            // 
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colSubType.DefaultCellStyle = dataGridViewCellStyle11;
            this.colSubType.HeaderText = "#质控物类型";
            this.colSubType.Name = "colSubType";
            this.colSubType.ReadOnly = true;
            this.colSubType.Resizable = DataGridViewTriState.True;
            this.colSubType.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colSubType.Width = 110;
            // 
            // colQcMode
            // 
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colQcMode.DefaultCellStyle = dataGridViewCellStyle12;
            this.colQcMode.HeaderText = "#质控模式";
            this.colQcMode.Name = "colQcMode";
            this.colQcMode.ReadOnly = true;
            this.colQcMode.Resizable = DataGridViewTriState.True;
            this.colQcMode.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colQcMode.Width = 260;
            // 
            // colSampleID
            // 
            this.colSampleID.AdvancedProperty.InputType = InputControl.DigitAlphaOnly;
            dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colSampleID.DefaultCellStyle = dataGridViewCellStyle13;
            this.colSampleID.DisableImeMode = true;
            this.colSampleID.HeaderText = "#质控样本编号";
            this.colSampleID.MaxInputLength = 25;
            this.colSampleID.Name = "colSampleID";
            this.colSampleID.ReadOnly = true;
            this.colSampleID.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colSampleID.Width = 180;
            // 
            // colOpearator
            // 
            this.colOpearator.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle14.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colOpearator.DefaultCellStyle = dataGridViewCellStyle14;
            this.colOpearator.HeaderText = "#设定者";
            this.colOpearator.Name = "colOpearator";
            this.colOpearator.ReadOnly = true;
            this.colOpearator.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // lblFileInfo
            // 
            this.lblFileInfo.Anchor = AnchorStyles.Left;
            this.lblFileInfo.AutoSize = true;
            this.lblFileInfo.Identifier = null;
            this.lblFileInfo.Image = null;
            this.lblFileInfo.Location = new Point(6, 9);
            this.lblFileInfo.Name = "lblFileInfo";
            this.lblFileInfo.PageRepeatPrint = false;
            this.lblFileInfo.PrintId = null;
            this.lblFileInfo.Size = new Size(53, 12);
            this.lblFileInfo.TabIndex = 0;
            this.lblFileInfo.Text = "文件信息";
            this.lblFileInfo.UseMnemonic = false;
            // 
            // lblList
            // 
            this.lblList.Anchor = AnchorStyles.Left;
            this.lblList.AutoSize = true;
            this.lblList.Identifier = null;
            this.lblList.Image = null;
            this.lblList.Location = new Point(6, 234);
            this.lblList.Name = "lblList";
            this.lblList.PageRepeatPrint = false;
            this.lblList.PrintId = null;
            this.lblList.Size = new Size(53, 12);
            this.lblList.TabIndex = 0;
            this.lblList.Text = "质控列表";
            this.lblList.UseMnemonic = false;
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.AllowUserToResizeColumns = false;
            this.dgvList.ColumnHeadersVisible = false;
            this.dgvList.Columns.AddRange(new DataGridViewColumn[] {
            this.colParam,
            this.colRefValue,
            this.colLimit});
            this.mainTbl.SetColumnSpan(this.dgvList, 11);
            this.dgvList.CrossHeadText = null;
            this.dgvList.Dock = DockStyle.Fill;
            this.dgvList.Identifier = null;
            this.dgvList.Location = new Point(3, 253);
            this.dgvList.Margin = new Padding(0);
            this.dgvList.Name = "dgvList";
            this.dgvList.PageRepeatPrint = false;
            this.dgvList.PrintId = null;
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.SelectionMode = DataGridViewSelectionMode.FullColumnSelect;
            this.dgvList.Size = new Size(1388, 586);
            this.dgvList.TabIndex = 2;
            this.dgvList.UnifyUI = false;
            this.dgvList.VirtualModeSortedColumn = null;
            this.dgvList.VirtualModeSortOrder = SortOrder.None;            
            this.dgvList.CellMouseClick += new DataGridViewCellMouseEventHandler(this.OnDgvListCellMouseClick);
            this.dgvList.CellPainting += new DataGridViewCellPaintingEventHandler(this.OnDgvListCellPainting);
            // 
            // colParam
            // 
            this.colParam.Frozen = true;
            this.colParam.HeaderText = "";
            this.colParam.Name = "colParam";
            this.colParam.ReadOnly = true;
            this.colParam.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colParam.Width = 120;
            // 
            // colRefValue
            // 
            this.colRefValue.Frozen = true;
            this.colRefValue.HeaderText = "参考值";
            this.colRefValue.Name = "colRefValue";
            this.colRefValue.ReadOnly = true;
            this.colRefValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colRefValue.Width = 120;
            // 
            // colLimit
            // 
            this.colLimit.Frozen = true;
            this.colLimit.HeaderText = "偏差限（#）";
            this.colLimit.Name = "colLimit";
            this.colLimit.ReadOnly = true;
            this.colLimit.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colLimit.Width = 120;
            // 
            // QCLJListPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.mainTbl);
            this.Name = "QCLJListPanel";
            this.mainTbl.ResumeLayout(false);
            this.mainTbl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileDgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
