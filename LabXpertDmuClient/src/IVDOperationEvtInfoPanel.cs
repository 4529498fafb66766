/*
 * Shows today's prompt entries for the enabled analyzer in a read-only grid, with a count badge on
 * the menu item, and lets the user clear selected or all entries through a background service
 * call. Prompt data reaches the panel through PromptInfoViewModel events, which are moved onto the
 * UI thread and end in RefreshPromptInfo; that method resizes the grid's rows in place and then
 * restores the earlier selection. Handle creation subscribes to those events and installs a global
 * mouse hook, and handle destruction undoes both. One suggestion drop-down opens from the help
 * column and closes on a click outside the grid, a scroll, deactivation of the form, or a refresh.
 * The busyClear flag is shared by the clear handlers and the background worker.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using System.Runtime;
using System.Drawing;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.CustomControls;
using System.ComponentModel;
using Quavito.Hematology.Applications;

namespace LabXpertDmuClient
{
    public partial class IVDOperationEvtInfoPanel : ModulePanel
    {
        #region 成员变量
        /// <summary>
        /// Empty means no analyzer is enabled: RefreshPromptInfo then empties the grid, and both
        /// clear buttons do nothing.
        /// </summary>
        private string analyzerID;
        /// <summary>
        /// Created in SetupHook when the handle is created and released in UnloadHook; it is used
        /// to notice clicks outside the grid.
        /// </summary>
        private GlobalHook mouseHook = null;
        /// <summary>
        /// It is set to true on the UI thread and reset on the UI thread through BeginInvoke, so it
        /// is only ever written on the UI thread.
        /// </summary>
        private bool busyClear = false;//正在处理清除时，不能再出发其他事件
        /// <summary>
        /// The same image is put into the help cell of every row.
        /// </summary>
        private Image imgSuggestions = Properties.Resources.Suggestions;
        /// <summary>
        /// One instance is reused for every row; Dispose releases it and sets the field to null.
        /// </summary>
        private SuggestionDropDown suggestionDropDown = new SuggestionDropDown();
        #endregion
        #region 构造与销毁
        public IVDOperationEvtInfoPanel()
        {
            InitializeComponent();
            InitSytle();
            // The matching unsubscribe is in OnHandleDestroyed, not in Dispose.
            AnalyzerCfgModel.Instance.AnalyzerChanged += new EventHandler(OnAnalyzerChanged);
            analyzerID = AnalyzerCfgModel.Instance.EnableAnalyzerID;
        }
        #endregion
        #region 公共方法

        public void RefreshPromptCount()
        {
            // The count is shown as a badge: 0 gives no text, 42 gives "42", and 130 gives "99+".
            int count = PromptInfoViewModel.Instance.TodayPromptCount;
            this.lxmLoad.TextCount = ToCountStr(count);
        }
        #endregion

        #region Public override method
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The handler is removed before it is added, so loading more than once never attaches
            // it twice.
            Form top = FindForm();
            top.Deactivate -= OnTopFormDeactivate;
            top.Deactivate += OnTopFormDeactivate;
        }
        #endregion

        #region 静态方法
        private static string ToCountStr(int count)
        {
            string countString = (count <= 0) ? string.Empty : (count > 99) ? "99+" : count.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return countString;
        }
        /// <summary>
        /// Changes the row count while keeping the rows that remain. A null grid or a negative
        /// count leaves the grid unchanged, and equal counts do nothing.
        /// </summary>
        private static void AdjustDataGridRows(MRDataGridView grid, int oldRowCount, int newRowCount)
        {
            if (grid == null || 0 > oldRowCount || 0 > newRowCount)
            {
                return;
            }
            if (newRowCount == 0)
            {
                grid.Rows.Clear();
            }
            else if (oldRowCount > newRowCount)
            {
                // Rows are removed from the end so that the indices still to be removed stay
                // valid; for example, going from 5 rows to 2 removes rows 4, 3 and 2.
                for (int i = oldRowCount - 1; i >= newRowCount; --i)
                {
                    grid.Rows.RemoveAt(i);
                }
            }
            else if (newRowCount > oldRowCount)
            {
                // Appends the given number of empty rows; going from 2 rows to 5 adds 3 rows,
                // which the caller then fills.
                grid.Rows.Add(newRowCount - oldRowCount);
            }
        }
        #endregion
        #region 重载的方法
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.lxmLoad.Text = ResManager.GetStrOrId("IDS_SYSTEM_RUNNING_PROMPT");
            this.colSampleId.HeaderText = ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");
            this.colSerialNo.HeaderText = ResManager.GetStrOrId("IDS_LIST_LISNO");
            this.colTubePos.HeaderText = ResManager.GetStrOrId("IDS_WLT_TUBEPOS");
            this.colReason.HeaderText = ResManager.GetStrOrId("IDS_SYSTEM_PROMPT_REASON");
            this.colHelp.HeaderText = ResManager.GetStrOrId("IDS_OPERATION_SUGGESTION");
            this.colTime.HeaderText = ResManager.GetStrOrId("IDS_TITLE_DATETIME");
            this.btnClear.Text = ResManager.GetStrOrId("IDS_OPERATION_CLEAR");
            this.btnClearAll.Text = ResManager.GetStrOrId("IDS_OPERATION_CLEARALL");

            UIHelper.SetMenuPostion(new MenuItemBase[] { this.lxmLoad }, true);
        }
        #endregion
        #region 事件处理
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // These subscriptions are made here because the handlers call BeginInvoke, which needs
            // a handle. The two refreshes that follow fill the grid and the badge straight away.
            PromptInfoViewModel.Instance.TodayPromptInfosChanged += new EventHandler(OnTodayPromptInfosChanged);
            PromptInfoViewModel.Instance.TodayPromptCountChanged += new EventHandler(OnTodayPromptCountChanged);
            RefreshPromptInfo();
            RefreshPromptCount();
            //安装鼠标LL Hook
            SetupHook();
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            // Removing a new delegate instance still works, because delegates compare equal when
            // their target and method match.
            AnalyzerCfgModel.Instance.AnalyzerChanged -= new EventHandler(OnAnalyzerChanged);
            PromptInfoViewModel.Instance.TodayPromptInfosChanged -= new EventHandler(OnTodayPromptInfosChanged);
            PromptInfoViewModel.Instance.TodayPromptCountChanged -= new EventHandler(OnTodayPromptCountChanged);
            //移除LL鼠标Hook;
            UnloadHook();
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(LabXpertColorTable.Instance.OperatorContentBackColor);

            //画DGV的边框的阴影
            Rectangle dgvBounds = dgvPrompt.Bounds;
            // At the designer size, the grid bounds (2,38,1296,767) become (1,37,1298,769), then
            // (1,38,1298,769), and finally height 768. This draws the shadow frame one pixel
            // around the grid and shifted down by one.
            dgvBounds.Inflate(1, 1);
            dgvBounds.Offset(0, 1);
            dgvBounds.Height -= 1;
            OperatorRenderHelper.DrawDgvBorder(e.Graphics, dgvBounds);
        }
        #endregion

        #region 私有方法
        private void InitSytle()
        {
            this.BackColor = LabXpertColorTable.Instance.OperatorContentBackColor;
            OperatorRenderHelper.SetLxmStyle(lxmLoad);
            OperatorRenderHelper.SetDgvStyle(dgvPrompt);
            var btns = new List<MRPlainButton>() { this.btnClear, this.btnClearAll };
            btns.ForEach(b =>
                {
                    b.Font = LabXpertThemeManager.GetLanguageFont(18f, FontStyle.Regular, GraphicsUnit.Pixel);
                    b.ForeColor = (LabXpertColorTable.Instance.OperatorForeColorLight);
                }
            );
        }
        private void OnTodayPromptInfosChanged(object sender, EventArgs e)
        {
            // The view model may raise this event from another thread. The call is re-posted with
            // BeginInvoke, so the grid is touched only on the UI thread and the raiser does not
            // wait.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(OnTodayPromptInfosChanged), sender, e);
                return;
            }
            RefreshPromptInfo();
        }
        private void OnTodayPromptCountChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(OnTodayPromptCountChanged), sender, e);
                return;
            }
            RefreshPromptCount();
        }
        private void OnAnalyzerChanged(object sender, EventArgs e)
        {
            // Reads the newly enabled analyzer and redraws both the list and the badge for it.
            this.analyzerID = AnalyzerCfgModel.Instance.EnableAnalyzerID;
            RefreshPromptInfo();
            RefreshPromptCount();
        }
        private void RefreshPromptInfo()
        {
            // The drop-down is closed first, because the row it belongs to may move or disappear.
            CloseSuggestionDropDown();
            var viewModel = PromptInfoViewModel.Instance;
            // A missing view model, collection or list all lead to an empty grid instead of an
            // exception.
            var promptCollection = viewModel == null ? null : viewModel.TodayPromptInfos;
            var promptList = (promptCollection == null) ? null : promptCollection.GetTodayPromptInfos();
            //根据是否使用流水号，显示或隐藏流水号列
            bool useSerial = (promptCollection != null) && promptCollection.IsUsingSerialNo;
            // This is set before the analyzer check, so the column visibility follows the
            // collection even when the grid is emptied.
            colSerialNo.Visible = useSerial;

            if (string.IsNullOrEmpty(this.analyzerID))
            {
                dgvPrompt.Rows.Clear();
                return;
            }
            int oldRowCount = this.dgvPrompt.RowCount;
            int newRowCount = (promptList == null) ? 0 : promptList.Count;
            if (0 == newRowCount)
            {
                dgvPrompt.Rows.Clear(); return;
            }
            //Get old selected info and index
            var oldCurrentRow = this.dgvPrompt.CurrentRow;
            var oldCurrentRowPromptModel = oldCurrentRow == null ? null : oldCurrentRow.Tag as PromptModel;
            int oldCurrentIndex = oldCurrentRow == null ? 0 : oldCurrentRow.Index;
            // The selection is remembered both by prompt identity and by row index, because rows
            // are reused and refilled below.
            string oldSelectedPromptIdenty = (oldCurrentRowPromptModel == null) ? string.Empty : oldCurrentRowPromptModel.PromptIdenty;
            //Adjust DataGrid
            AdjustDataGridRows(this.dgvPrompt, oldRowCount, newRowCount);

            int i = 0;
            // Each row i receives the i-th prompt. The values must follow the designer's column
            // order: SampleId, SerialNo, TubePos, Time, Reason, Help.
            foreach (var promptModel in promptList)
            {
                // Tag holds the model; the clear handlers, the cell formatting and the drop-down
                // all read it back from here.
                this.dgvPrompt.Rows[i].Tag = promptModel;
                this.dgvPrompt.Rows[i].SetValues(new object[]{
                    promptModel.SampleID, 
                    promptModel.SerialNo,
                    promptModel.TubePos,
                    promptModel.Time.ToShortTimeString(),
                    promptModel.Reason,
                    this.imgSuggestions
                });

                i++;
            }

            this.dgvPrompt.Invalidate();

            //Select old selected row
            if (!string.IsNullOrEmpty(oldSelectedPromptIdenty))
            {
                PromptModel promptModel = null;
                for (int index = 0; index < this.dgvPrompt.RowCount; ++index)
                {
                    promptModel = this.dgvPrompt.Rows[index].Tag as PromptModel;
                    if ((promptModel != null) && (promptModel.PromptIdenty == oldSelectedPromptIdenty))
                    {
                        this.dgvPrompt.CurrentCell = this.dgvPrompt[0, index]; return;
                    }
                }
            }
            // The fallback keeps the same index. If that index is now past the end, no current
            // cell is set here.
            if (oldCurrentIndex < this.dgvPrompt.RowCount)
            {
                this.dgvPrompt.CurrentCell = this.dgvPrompt[0, oldCurrentIndex]; return;
            }
        }
        /// <summary>
        /// A confirmation is asked only when more than one row is selected; a single selected row
        /// is cleared without asking.
        /// </summary>
        private void OnBtnClearClick(object sender, EventArgs e)
        {
            if (this.busyClear) return;
            //先验证条件
            if (this.dgvPrompt.SelectedRows.Count == 0 || string.IsNullOrEmpty(analyzerID)) return;
            //询问
            if (this.dgvPrompt.SelectedRows.Count > 1)
            {
                DialogResult dr = MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_OPERATION_ENSURE_CLEARALL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OKCancel);
                if (DialogResult.OK != dr) return;
            }

            List<string> selection = new List<string>();
            PromptModel item = null;
            foreach (DataGridViewRow row in this.dgvPrompt.SelectedRows)
            {
                // Rows without a PromptModel tag are skipped, so only real prompt identities reach
                // the service.
                item = row.Tag as PromptModel;
                if (item != null)
                {
                    selection.Add(item.PromptIdenty);
                }
            }
            ClearPrompInfo(selection, ResManager.GetStrOrId("IDS_OPERATION_CLEAR"));
        }
        /// <summary>
        /// Always asks for confirmation, and collects the identity of every row, not just the
        /// selected ones.
        /// </summary>
        private void OnBtnClearAllClick(object sender, EventArgs e)
        {
            if (this.busyClear) return;
            //先验证条件
            if (this.dgvPrompt.RowCount == 0 || string.IsNullOrEmpty(analyzerID)) return;
            //询问
            DialogResult dr = MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_OPERATION_ENSURE_CLEARALL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OKCancel);
            if (DialogResult.OK != dr) return;

            List<string> idList = new List<string>();
            PromptModel item = null;
            foreach (DataGridViewRow row in this.dgvPrompt.Rows)
            {
                item = row.Tag as PromptModel;
                if (item != null)
                {
                    idList.Add(item.PromptIdenty);
                }
            }
            ClearPrompInfo(idList, ResManager.GetStrOrId("IDS_OPERATION_CLEARALL"));
        }
        /// <summary>
        /// A null or empty list starts no worker and leaves busyClear false.
        /// </summary>
        private void ClearPrompInfo(List<string> list, string title)
        {
            if (list != null && list.Count > 0)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += delegate(object s, DoWorkEventArgs e)
                {
                    try
                    {
                    OperatorProgressForm.ShowProgress(this, title, this, 2000);
                    foreach (string id in list)
                    {
                        // Each identity is sent in its own call inside a one-item list, so
                        // identities already sent are cleared even if a later call throws.
                        ClientServiceOP.Instance.SampleManagerService.ClearPrompInfo(new List<string> { id });
                    }
                    }
                    finally
                    {
                    // The finally block runs even if a service call throws, so the progress form
                    // closes and the flag is reset.
                    OperatorProgressForm.CloseProgress(this);
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        busyClear = false;
                    }));
                    }
                };
                bw.RunWorkerAsync();
                // The reset posted by BeginInvoke runs only after this handler returns to the
                // message loop, so this true is always written before the reset.
                this.busyClear = true;
            }
        }
        private void OnDgvPromptCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells have row index -1 and are skipped.
            if (e.RowIndex < 0) return;
            var column = this.dgvPrompt.Columns[e.ColumnIndex];
            if (column == this.colTime)
            {
                var row = this.dgvPrompt.Rows[e.RowIndex];
                PromptModel item = row.Tag as PromptModel;

                // The time cell shows the model's time through UIHelper.SwitchDateTimeFormat; a
                // row without a model shows the current time.
                this.dgvPrompt[e.ColumnIndex, e.RowIndex].Value = UIHelper.SwitchDateTimeFormat((item != null) ? item.Time : DateTimeHelper.Now, true);
            }
        }
        #endregion

        private void SetupHook()
        {
            // Only one hook is created, even if this is called more than once.
            if (mouseHook == null)
            {
                mouseHook = new GlobalHook(GlobalHook.HookTypes.Mouse);
                mouseHook.MouseClick += new MouseEventHandler(OnMouseHookMouseClick);
            }
        }

        private void UnloadHook()
        {
            // The null check lets both OnHandleDestroyed and Dispose call this; the second call
            // does nothing.
            if (mouseHook != null)
            {
                mouseHook.MouseClick -= new MouseEventHandler(OnMouseHookMouseClick);
                mouseHook.Unhook();
                mouseHook.Dispose(); mouseHook = null;
            }
        }

        private void OnMouseHookMouseClick(object sender, MouseEventArgs e)
        {
            // Any click the hook reports outside the grid closes the drop-down.
            if (!dgvPrompt.Bounds.Contains(dgvPrompt.PointToClient(e.Location)))
            {
                CloseSuggestionDropDown();
            }
        }

        private void OnDgvCellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only a data row's help cell opens the drop-down; every other click closes it.
            if (e.ColumnIndex == this.colHelp.Index && e.RowIndex >= 0)
            {
                var row = dgvPrompt.Rows[e.RowIndex];
                var promptModel = row.Tag as PromptModel;
                if (promptModel != null)
                {
                    var rowBound = dgvPrompt.GetRowDisplayRectangle(e.RowIndex, false);
                    var colBound = dgvPrompt.GetColumnDisplayRectangle(e.ColumnIndex, false);
                    // The intersection gives the help cell's rectangle. The drop-down is placed
                    // 405 pixels left of that cell's left edge, at the cell's top.
                    rowBound.Intersect(colBound);
                    suggestionDropDown.SetData(ResManager.GetStrOrId("IDS_OPERATION_SUGGESTION"), promptModel.Suggest);
                    suggestionDropDown.ShowDropDown(dgvPrompt, rowBound.Left - 405, rowBound.Top);
                }
                else
                {
                    CloseSuggestionDropDown();
                }
            }
            else
            {
                CloseSuggestionDropDown();
            }
        }

        private void OnDgvPromptScroll(object sender, ScrollEventArgs e)
        {
            // The drop-down's position is fixed to a cell, so it is closed once the grid scrolls.
            CloseSuggestionDropDown();
        }

        private void OnTopFormDeactivate(object sender, EventArgs e)
        {
            CloseSuggestionDropDown();
        }
        private void CloseSuggestionDropDown()
        {
            // Close is called only on a drop-down that exists, has a handle and is showing, so
            // this can run at any time, even after Dispose has set the field to null.
            if (suggestionDropDown != null && suggestionDropDown.IsHandleCreated && suggestionDropDown.Visible)
            {
                suggestionDropDown.Close();
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The drop-down and the hook are not in components, so they are released here
            // explicitly.
            if (suggestionDropDown != null)
            {
                suggestionDropDown.Dispose(); suggestionDropDown = null;
            }
            UnloadHook();
            base.Dispose(disposing);
        }

    }
}
