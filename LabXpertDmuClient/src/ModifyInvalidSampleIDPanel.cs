/*
 * Lists the analyzer's abnormal samples in a grid, lets the user type corrected sample numbers and
 * sends them to the sample manager service. RefreshSamples merges the view model's InvalidSamples
 * array into the grid, and each row carries a ModifyViewModel in its Tag that every other method
 * reads. Edits go through OnCellValueChanged, which copies a manual edit to rows in the same tube
 * and highlights them. SubmitModify collects the changed rows, asks GetPrompt for a confirmation
 * text, runs ModifyInvalidSampleID on a BackgroundWorker and then refreshes the grid on the UI
 * thread. Event subscriptions and a global mouse hook follow the handle's lifetime, and a rack
 * FlowNo drop-down follows the current row and closes on outside clicks, form deactivation and
 * scrolling.
 */
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Drawing;
    using Quavito.Hematology.LabXpertServices;
    using Quavito.Hematology.PublicControls;
    using System.Drawing.Drawing2D;
    using Quavito.Hematology.Utility;
    using System.Text;
    using System.Linq;
    using Quavito.Hematology.Logger;

    /// <summary>
    /// 编辑异常样本信息面板。
    /// </summary>
    public class ModifyInvalidSampleIDPanel : ModulePanel
    {
        /// <summary>        
        /// 鼠标钩子，用于监听鼠标的点击事件
        /// </summary>        
        private GlobalHook mouseHook;

        // 自动修改样本号提示的图片。
        private Image autoModifyImg = Properties.Resources.AutoReplaceMark;

        // 空白图片。
        private Image emptyImg = Properties.Resources.Empty;

        // 挂起重绘标记   
        private bool refreshing = false;

        /// <summary>
        /// 正在提交修改标记
        /// </summary>
        private bool busyModify = false;

        /// <summary>
        /// 架位FlowNo下拉单选框
        /// </summary>
        private RackFlowNosDropDown flowNosDropDown = new RackFlowNosDropDown();

        /// <summary>
        /// 初始化编辑异常样本信息面板的新实例。
        /// </summary>
        public ModifyInvalidSampleIDPanel()
        {
            // InitializeComponent must run first, because InitStyle and the lines below style
            // controls that it creates.
            InitializeComponent();
            // Turns off automatic scaling, so the fixed pixel sizes and offsets used in this class
            // are applied as given.
            this.AutoScaleMode = AutoScaleMode.None;
            InitStyle();

            // Replaces the red fore color that the designer code assigns with the theme color.
            this.lblAutoModifyPrompt.ForeColor = LabXpertColorTable.Instance.SampleIDAutoReplaceTipColor;
            // The size is given in pixels rather than points.
            lblAutoModifyPrompt.Font = LabXpertThemeManager.GetLanguageFont(16f, FontStyle.Regular, GraphicsUnit.Pixel);

            // This runs after InitializeComponent, so the 20-character limit replaces the 25 set
            // in the designer code.
            colSampleID.MaxInputLength = 20;
        }

        #region 重写

        /// <summary>
        /// 使用所选语言加载模块窗体中的所有文本。
        /// </summary>
        public override void LoadCtrlsText()
        {
            // The base text is loaded first. The button and the column headers are then replaced
            // with strings looked up by resource id.
            base.LoadCtrlsText();

            btnSubmitModify.Text = ResManager.GetStrOrId("IDS_IVD_OPERATION_CONFIRM");

            colAnalyzeTime.HeaderText = ResManager.GetStrOrId("IDS_ANALYSE_TIME_INVALID_SAMPLE");
            colSampleID.HeaderText = ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");
            colTubePos.HeaderText = ResManager.GetStrOrId("IDS_WLT_TUBEPOS");
            colSuggestID.HeaderText = ResManager.GetStrOrId("IDS_SUGGEST_SAMPLE_ID");
        }

        /// <summary>
        /// 重新从后台获取异常样本的数据，同时刷新绑定。
        /// </summary>
        public void RefreshSamples()
        {
            // -1 means no row was selected. It is moved to 0 further down when it falls outside
            // the new row range.
            int selectedIndex = -1;
            // The finally block clears the refreshing flag and updates the prompts and the
            // drop-down even when the merge throws.
            try
            {
                // 挂起重绘标记
                this.refreshing = true;

                // 记录当前行索引
                if (this.dgv.SelectedRows.Count > 0)
                {
                    // MultiSelect is false, so at most one row is selected. Only its position is
                    // kept, so after rows above it are removed, the same index selects whichever
                    // row now sits there.
                    selectedIndex = this.dgv.SelectedRows[0].Index;
                }

                // 设置绑定
                AbnormalSampleModel[] db = InvalidSampleViewModel.Instance.InvalidSamples;
                // A null or empty source clears every row, and any typed but unsubmitted sample
                // numbers go with them.
                if (db == null || db.Length == 0)
                {
                    this.dgv.Rows.Clear();
                }
                else
                {
                    //移除dgv中异常样本数组中已不存在的样本
                    for (int i = dgv.RowCount - 1; i >= 0; i--)
                    {
                        // The loop runs from the last row down, so RemoveAt(i) only shifts rows
                        // that have already been visited. Rows without a ModifyViewModel tag are
                        // never removed here.
                        ModifyViewModel model = dgv.Rows[i].Tag as ModifyViewModel;
                        if (model != null)
                        {
                            //获取dgv中还存在于异常样本数组中的样本
                            AbnormalSampleModel sample = db.FirstOrDefault(p => p.Identifier == model.Identifier);
                            // The row's Identifier is no longer in db, so the row is dropped.
                            if (sample == null)
                            {
                                dgv.Rows.RemoveAt(i);
                            }
                        }
                    }
                    // Second pass: a sample that already has a row only gets its suggestion
                    // updated, so a typed sample number and the row's highlight survive the
                    // refresh. A sample without a row is appended.
                    foreach (AbnormalSampleModel sample in db)
                    {
                        //将异常样本数组中更新且不存在dgv中的样本添加到dgv中
                        bool exitsInDgv = false;
                        foreach (DataGridViewRow row in dgv.Rows)
                        {
                            ModifyViewModel item = row.Tag as ModifyViewModel;
                            if (item != null && item.Identifier == sample.Identifier)
                            {
                                //更新存在的样本的建议样本编号
                                object value = row.Cells[colSuggestID.Index].Value;
                                // A null cell value is treated as empty, so the comparison below
                                // cannot throw.
                                string suggestedStr = value == null ? string.Empty : ((string)value);
                                // Writing only when the text differs avoids extra CellValueChanged
                                // events. A null SuggestSampleId never equals the empty string, so
                                // such a row is rewritten on every refresh.
                                if (!suggestedStr.Equals(sample.SuggestSampleId))
                                {
                                    row.Cells[colSuggestID.Index].Value = sample.SuggestSampleId;
                                }
                                exitsInDgv = true;
                                break;
                            }
                        }
                        if (exitsInDgv == false)
                        {
                            // New samples are appended at the bottom in the order of db.
                            AddRow(sample);
                        }
                    }
                }

                // 选中原先选中的行
                if (this.dgv.RowCount > 0)
                {
                    // Example: row 5 was selected and the refresh left 3 rows, so the selection
                    // falls back to row 0.
                    if (selectedIndex < 0 || selectedIndex >= dgv.RowCount)
                    {
                        selectedIndex = 0;
                    }

                    // refreshing is still true here, so any RowEnter raised while rows are
                    // removed, added or selected is ignored by OnDgvRowEnter.
                    this.dgv.Rows[selectedIndex].Selected = true;
                }
            }
            finally
            {

                // 刷新自动修改提示
                this.RefreshAutoModifyPrompts();
                // 刷新列表后，重新显示架位号下拉选框
                var rowIdx = dgv.CurrentRow == null ? -1 : dgv.CurrentRow.Index;
                // The drop-down is re-shown only when it was already open, and its data is queried
                // again for whatever row is now current.
                if (rowIdx >= 0 && this.flowNosDropDown.Visible)
                {
                    var model = this.dgv.Rows[rowIdx].Tag as ModifyViewModel;
                    if (model != null && !string.IsNullOrEmpty(model.Identifier))
                    {
                        // ShowFlowNosDropDown returns false when serial numbers are unsupported or
                        // the row has no FlowNo info, and the stale drop-down is then closed.
                        if (!this.ShowFlowNosDropDown(rowIdx, model.Identifier))
                        {
                            this.CloseFlowNosDropDown();
                        }
                    }
                    else
                    {
                        // The current row has no usable model, so no drop-down can belong to it.
                        this.CloseFlowNosDropDown();
                    }
                }

                //清除挂起重绘标记
                this.refreshing = false;
                // Forces a full repaint after rows changed, including the suggestion boxes drawn
                // in OnDgvCellPainting.
                dgv.Invalidate();
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        public void SubmitModify()
        {
            // busyModify blocks a second submission while one is running. It is set after the
            // worker starts and cleared on the UI thread once the results have been shown.
            if (this.busyModify)
            {
                return;
            }

            // Commits the cell being edited, so its value passes through OnCellValueChanged into
            // the row model before the rows are scanned.
            this.dgv.EndEdit();

            List<ModifyViewModel> validModifySamples = new List<ModifyViewModel>();
            // The worker's closure replaces this list with the service results. If the call
            // throws, the empty list stays.
            List<SampleDispatchDto> dispathDto = new List<SampleDispatchDto>();

            //基本检查
            foreach (DataGridViewRow row in this.dgv.Rows)
            {
                ModifyViewModel model = row.Tag as ModifyViewModel;
                // Rows whose model reports no change are not submitted.
                if (model != null && model.Changed)
                {
                    // One changed row with an empty new number cancels the whole submission. A tip
                    // appears on that row's sample number cell and nothing is sent.
                    if (string.IsNullOrEmpty(model.NewSampleID))
                    {
                        MRMsgTipsHelp.Instance.ShowTips(this.dgv,
                            colSampleID.Index,
                            row.Index,
                            "IDS_INVALID_INPUT");
                        return;
                    }

                    validModifySamples.Add(model);
                }
            }

            //OK后提交
            if (validModifySamples.Count > 0)
            {
                // A non-empty prompt lists the warnings and needs OK to continue. An empty prompt
                // submits without asking.
                string prompt = this.GetPrompt(validModifySamples);
                if (!string.IsNullOrEmpty(prompt))
                {
                    if (DialogResult.OK != MRMessageBox.Show(this, prompt, ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OKCancel))
                    {
                        return;
                    }
                }

                // A new worker is created for every submission. No RunWorkerCompleted handler is
                // attached, so the UI work is queued from the DoWork finally block instead.
                BackgroundWorker bw = new BackgroundWorker();
                // The service calls run off the UI thread; anything touching controls is posted
                // back with BeginInvoke. If a service call throws, the progress is still closed
                // and the flag reset.
                bw.DoWork += (s, e) =>
                    {
                        // The progress form is opened from DoWork, on the worker thread, before
                        // the service calls start.
                        OperatorProgressForm.ShowProgress(this, ResManager.GetStrOrId("IDS_MODIFY_SAMPLEID"), this, 2000);
                        try
                        {
                            // An exception here is caught by the BackgroundWorker. The posted
                            // callback then reads the empty list created above.
                            dispathDto = ModifyInvalidSampleID(validModifySamples);
                        }
                        finally
                        {
                            OperatorProgressForm.CloseProgress(this);
                            this.BeginInvoke(new MethodInvoker(() =>
                            {
                                // RefreshSamples leaves existing rows as they are apart from their
                                // suggestion, so rows whose samples are still listed keep the
                                // values typed in them.
                                this.RefreshSamples();
                                string msg = UIHelper.GetSampleDispatchDtoShowString(dispathDto);
                                if (!string.IsNullOrEmpty(msg))
                                {
                                    MRMessageBox.Show(this, msg, ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                                }
                                // The flag is cleared only after the modal result box closes, so
                                // another submission cannot start while it is open.
                                this.busyModify = false;
                            }));
                        }
                    };

                bw.RunWorkerAsync();
                // Both this line and the posted reset run on the UI thread. The reset cannot be
                // processed before this method returns, so it always comes after this assignment.
                this.busyModify = true;
            }
        }

        /// <summary>
        /// 弹出对话框的之前，要检查用户输入是否合法
        /// </summary>
        /// <returns>【对话框】格式化之后的提示内容</returns>
        private string GetPrompt(List<ModifyViewModel> list)
        {
            // Slot 0 collects tube position mismatches and slot 1 collects typed numbers that
            // differ from the suggestion. Each entry is a line "origin -> new".
            StringBuilder[] listenerNotRetestError = new StringBuilder[2] { new StringBuilder(), new StringBuilder() };
            if (list.Count > 0)
            {
                // The cache is keyed by NewSampleID, so several rows given the same new number
                // cause only one QueryTubePositions call.
                var tubePosCache = new Dictionary<string, TubePosition[]>();
                var allInvalidSamples = InvalidSampleViewModel.Instance.InvalidSamples;
                var askSampleIdNotMatch = new List<ModifyViewModel>();
                foreach (var item in list)
                {
                    // A null InvalidSamples array gives a null sample, and the suggestion check is
                    // skipped for that row.
                    AbnormalSampleModel sample = allInvalidSamples == null
                        ? null
                        : allInvalidSamples.FirstOrDefault(p => p.Identifier.Equals(item.Identifier));

                    // A warning is added only when a non-empty suggestion exists and the typed
                    // number differs from it. askSampleIdNotMatch suppresses repeats, so two rows
                    // both "A1 -> B2" produce one line.
                    if (sample != null && !string.IsNullOrEmpty(sample.SuggestSampleId)
                        && !item.NewSampleID.Equals(sample.SuggestSampleId)
                        && askSampleIdNotMatch.Exists(p => p.OriginSampleID.Equals(item.OriginSampleID) && p.NewSampleID.Equals(item.NewSampleID)) == false)
                    {
                        listenerNotRetestError[1].AppendLine(item.OriginSampleID + " -> " + item.NewSampleID);
                        askSampleIdNotMatch.Add(item);
                    }
                    if (!tubePosCache.ContainsKey(item.NewSampleID))
                    {
                        // This is a synchronous service call made on the UI thread, before the
                        // confirmation box appears.
                        tubePosCache[item.NewSampleID] = ClientServiceOP.Instance.SampleManagerService.QueryTubePositions(item.NewSampleID);
                    }

                    // Warns when the new number already has tube positions and none of them is the
                    // same tube as this row according to IsSameTube. A null or empty result gives
                    // no warning, and these lines are not de-duplicated.
                    if (tubePosCache[item.NewSampleID] != null && tubePosCache[item.NewSampleID].Length > 0 &&
                        !tubePosCache[item.NewSampleID].Any(p => UIHelper.IsSameTube(p, item.TubePosition)))
                    {
                        listenerNotRetestError[0].AppendLine(item.OriginSampleID + " -> " + item.NewSampleID);
                    }
                }
            }
            // Sections appear in a fixed order: tube errors first, then suggestion mismatches.
            // Each has its header, its lines and a blank line.
            StringBuilder sb = new StringBuilder();
            if (listenerNotRetestError[0].Length > 0)
            {
                sb.Append(ResManager.GetStrOrId("IDS_INVALID_SAMPLE_ERROR_LIST") + Environment.NewLine
                    + listenerNotRetestError[0].ToString() + Environment.NewLine);
            }

            if (listenerNotRetestError[1].Length > 0)
            {
                sb.Append(ResManager.GetStrOrId("IDS_SUGGEST_SAMPLE_ID_NOTMATCH") + Environment.NewLine
                    + listenerNotRetestError[1].ToString() + Environment.NewLine);
            }

            if (sb.Length > 0)
            {
                // The closing alert text is added only when at least one section exists.
                return sb.ToString() + ResManager.GetStrOrId("IDS_INVALID_SAMPLE_ERROR_ARLERT");
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 触发 <see cref="E:System.Windows.Forms.Control.HandleCreated"/> 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 <see cref="T:System.EventArgs"/>。</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // Every subscription made here is undone in OnHandleDestroyed, so a recreated handle
            // does not subscribe twice.
            base.OnHandleCreated(e);
            this.dgv.CellValueChanged += this.OnCellValueChanged;
            InvalidSampleViewModel.Instance.InvalidSamplesChanged += this.OnInvalidSamplesChanged;
            AnalyzerCfgModel.Instance.AnalyzerChanged += this.OnAnalyzerChanged;
            // The subscriptions come before the first fill, so any later list change triggers
            // another RefreshSamples.
            this.RefreshSamples();

            // SetupHook creates a hook only when none exists. UnloadHook clears the field, so a
            // recreated handle gets a new hook.
            this.SetupHook();
        }

        /// <summary>
        /// 触发 <see cref="E:System.Windows.Forms.Control.HandleDestroyed"/> 事件。
        /// </summary>        
        /// <param name="e">包含事件数据的 <see cref="T:System.EventArgs"/>。</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            this.dgv.CellValueChanged -= this.OnCellValueChanged;
            InvalidSampleViewModel.Instance.InvalidSamplesChanged -= this.OnInvalidSamplesChanged;
            AnalyzerCfgModel.Instance.AnalyzerChanged -= this.OnAnalyzerChanged;
            // The hook is released together with the handle, so clicks stop reaching a panel
            // without a window.
            this.UnloadHook();
        }

        /// <summary>
        /// 引发 Load 事件。
        /// </summary>
        /// <param name="e">包含事件数据的 <see cref="T:System.EventArgs"/>。</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Removing before adding keeps a single subscription when OnLoad runs more than once.
            this.FindForm().Deactivate -= this.OnTopFormDeactivate;
            this.FindForm().Deactivate += this.OnTopFormDeactivate;

            // Sets the suggestion column from the current analyzer at load. OnAnalyzerChanged
            // updates it later.
            this.SetColSuggestedIDVisible();
        }

        /// <summary>
        /// Clears to the content color, fills white behind the grid down to the panel bottom and
        /// draws the grid border. Example with dgv at (2,0), width 758 and panel height 448: border
        /// becomes (1,0,760,446) and inner becomes (1,1,759,444).
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(LabXpertColorTable.Instance.OperatorContentBackColor);
            Rectangle border = new Rectangle(this.dgv.Left, this.dgv.Top, this.dgv.Width, this.Height - this.dgv.Top);
            border.Inflate(1, 1);
            border.Offset(0, 1);
            border.Height -= 4;
            // The container limits the high-quality smoothing and compositing to the fill.
            // DrawDgvBorder runs after EndContainer with the earlier settings.
            GraphicsContainer c = e.Graphics.BeginContainer();
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            Rectangle inner = border;
            inner.Inflate(-1, -1);
            inner.Offset(-1, 0);
            inner.Width += 1;
            e.Graphics.FillRectangle(Brushes.White, inner);
            e.Graphics.EndContainer(c);
            OperatorRenderHelper.DrawDgvBorder(e.Graphics, border);
        }

        #endregion

        #region Help Method

        /// <summary>
        /// [修改]样本号，按批次修改的时候，需要把这一批次修改记录传到后台
        /// </summary>
        /// <param name="samples">待修改记录的集合，按 <see cref="ModifyViewModel.ModifyGroupKey"/> 分批提交</param>
        /// <returns>返回修改样本错误列表</returns>
        private static List<SampleDispatchDto> ModifyInvalidSampleID(IList<ModifyViewModel> samples)
        {
            // The failure count is only written to the log.
            int modifyFailCount = 0;
            List<SampleDispatchDto> modifyFailSampleDispatchDto = new List<SampleDispatchDto>();

            try
            {
                //按修改批次标识分组
                var allGroup = samples.GroupBy(s => s.ModifyGroupKey).ToArray();
                // Rows sharing a ModifyGroupKey are sent in one call that uses the key's
                // NewSampleID for all their identifiers. Example: three rows, two sharing a key,
                // give two calls.
                foreach (var group in allGroup)
                {
                    string[] identities = group.Select(m => m.Identifier).ToArray();

                    // This is a synchronous service call on the worker thread.
                    SampleDispatchDto disPathDto = ClientServiceOP.Instance.SampleManagerService.ModifyInvalidSampleID(identities, group.Key.NewSampleID);

                    if (disPathDto != null)
                    {
                        // At most one result is kept per SampleIdentifier. A later group's result
                        // replaces an earlier one for the same identifier.
                        int index = modifyFailSampleDispatchDto.FindIndex(n => n.SampleIdentifier == disPathDto.SampleIdentifier);
                        if (index != -1)
                        {
                            modifyFailSampleDispatchDto.RemoveAt(index);
                        }

                        modifyFailSampleDispatchDto.Add(disPathDto);
                        // A result counts as a failure unless ModifyRes is true. A null response
                        // is counted as a failure too, but adds nothing to the list.
                        modifyFailCount += disPathDto.ModifyRes == true ? 0 : 1;
                    }
                    else
                    {
                        modifyFailCount++;
                    }
                }

                // The list holds successes and failures alike. The caller turns it into a message
                // through UIHelper.
                return modifyFailSampleDispatchDto;
            }
            finally
            {
                // This is logged in finally, so it is written even when a service call throws.
                // samples is passed as one object to the format.
                GenericLogger<TraceLogger>.RecordInfo("ModifySampleIDPlate.ModifyInvalidSampleID:finished, samples is {0}, modifyFailCount is {1}.", samples, modifyFailCount);
            }
        }

        /// <summary>
        /// 设置头部样式和边框。
        /// </summary>
        private void InitStyle()
        {
            // Called from the constructor right after InitializeComponent.
            BackColor = LabXpertColorTable.Instance.OperatorContentBackColor;
            OperatorRenderHelper.SetDgvStyle(this.dgv);
            // The tube position column takes up whatever width the other columns leave.
            colTubePos.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            btnSubmitModify.Font = LabXpertThemeManager.GetLanguageFont(24f, FontStyle.Regular, GraphicsUnit.Pixel);
            btnSubmitModify.ForeColor = LabXpertColorTable.Instance.OperatorForeColorLight;
        }

        /// <summary>
        /// 添加一行数据。
        /// </summary>
        /// <param name="item">要添加的数据项。</param>
        private void AddRow(AbnormalSampleModel item)
        {
            // Values follow column order: blank mark image, sample number, suggestion, analyze
            // time, tube position. The time text is replaced at display time by
            // OnDgvModifyInvalidSampleCellFormatting.
            int rowIndex = this.dgv.Rows.Add(
                emptyImg,
                item.SampleId,
                item.SuggestSampleId,
                item.AnalyzeTime.ToShortTimeString(),
                item.TubePos);

            // The model keeps the identifier, the original sample number and the dispatch tube
            // position. All later lookups reach it through row.Tag.
            this.dgv.Rows[rowIndex].Tag = new ModifyViewModel(item.Identifier, item.SampleId, item.DispatchTubePosition);
        }

        /// <summary>
        /// 高亮显示指定数据行，并设置自动修改图标。
        /// </summary>
        /// <param name="row">要高亮显示并设置标记图标的数据行。</param>
        /// <param name="isManualModified">是否为手动修改。</param>
        private void HighLightRow(DataGridViewRow row, bool isManualModified)
        {
            // A row edited by hand gets the blank image, and a row filled in by propagation gets
            // the auto-replace mark.
            row.Cells[colAutoModify.Name].Value = (isManualModified ? this.emptyImg : this.autoModifyImg);
            foreach (DataGridViewCell cell in row.Cells)
            {
                // A light green background is set on each cell's own style, so it stays in place
                // through refreshes.
                cell.Style.BackColor = Color.FromArgb(223, 245, 223);
            }
        }

        /// <summary>
        /// 处理单元格值已经改变的事件。
        /// </summary>
        /// <param name="sender">事件源。</param>
        /// <param name="e"><see cref="T:System.Windows.Forms.DataGridViewCellEventArgs"/> 包含了事件数据。</param>
        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // These locals are declared outside the try block so the finally block can log them
            // whatever path is taken.
            int columnIndex = 0;
            int rowIndex = e.RowIndex;
            DataGridViewCell cell = null;
            ModifyViewModel model = null;
            object cellValue = null;
            bool isManualModified = false;
            List<ModifyViewModel> relatedModels = new List<ModifyViewModel>();
            int relatedModelNotFoundCount = 0;

            try
            {
                // 获取样本编号列的索引
                columnIndex = this.colSampleID.Index;

                // A negative index means a header cell, which has no model to update.
                bool isInvalidCell = e.ColumnIndex < 0 || e.RowIndex < 0;
                cell = isInvalidCell ? null : this.dgv[e.ColumnIndex, e.RowIndex];
                DataGridViewRow currentRow = cell == null ? null : cell.OwningRow;
                model = currentRow == null ? null : currentRow.Tag as ModifyViewModel;

                bool isSampleIDCell = (e.ColumnIndex == columnIndex);
                // Only sample number edits on tagged rows go further. The early return still
                // passes through finally, which refreshes the prompts and logs.
                if (isInvalidCell || cell == null || model == null || isSampleIDCell == false)
                {
                    return;
                }

                // 添加日志
                cellValue = cell.Value;
                // The value is trimmed, and a null cell becomes an empty string.
                string modifiedID = cellValue == null ? string.Empty : cellValue.ToString().Trim();
                // The edit is recorded as manual. The returned flag decides whether the edit is
                // copied to rows in the same tube.
                isManualModified = model.Modify(modifiedID, true);

                // Any changed row is highlighted as manually edited, whether or not the edit is
                // copied.
                if (model.Changed)
                {
                    this.HighLightRow(currentRow, true);
                }

                // Copying applies only when Modify reported a manual modification.
                if (isManualModified)
                {
                    // 检测开启后修改状态
                    foreach (DataGridViewRow row in this.dgv.Rows)
                    {
                        ModifyViewModel sample = row.Tag as ModifyViewModel;
                        bool findModelSucceed = sample != null;
                        // Counts rows without a model for the log, including the current row if it
                        // has none.
                        relatedModelNotFoundCount += findModelSucceed ? 0 : 1;

                        // The row that was just edited is skipped so it is not modified a second
                        // time as automatic.
                        if (ReferenceEquals(row, currentRow))
                        {
                            continue; // 排除当前行
                        }

                        // 比较试管位置，决定是否是『相同样本』
                        if (findModelSucceed && UIHelper.IsSameTube(model.TubePosition, sample.TubePosition))
                        {
                            // The copy is recorded as non-manual. Writing the cell raises
                            // CellValueChanged again, so this handler re-runs for that row with
                            // the same value.
                            if (sample.Modify(modifiedID, false))
                            {
                                row.Cells[columnIndex].Value = cellValue; // 更改界面样本号
                                this.HighLightRow(row, false);
                            }

                            // The row is logged as related even when Modify declined the change.
                            relatedModels.Add(sample); // 添加日志
                        }
                    }
                }
            }
            finally
            {
                // Runs on every path, so the mark column and bottom prompt always reflect the
                // current rows.
                this.RefreshAutoModifyPrompts();

                GenericLogger<TraceLogger>.RecordInfo(
                    "ModifySampleIDPlate.OnCellValueChanged:finished, sampleIDColumnIndex is {0}, columnIndex is {1}, rowIndex is {2}, cell is {3}, model is {4}, cellValue is {5}, modifyRes is {6}, relatedModels is {7}, findModelFailCount is {8}.",
                    columnIndex,
                    e.ColumnIndex,
                    rowIndex,
                    cell,
                    model,
                    cellValue,
                    isManualModified,
                    string.Join("+", relatedModels),
                    relatedModelNotFoundCount);
            }
        }

        /// <summary>
        /// 刷新自动修改样本号标记。
        /// </summary>
        private void RefreshAutoModifyPrompts()
        {
            // Because the loop stops at the first auto-modified row, invalidRowCount only counts
            // untagged rows before it.
            int invalidRowCount = 0;
            bool hasAutoModifiedRow = false;
            bool noRows = false;

            try
            {
                foreach (DataGridViewRow row in this.dgv.Rows)
                {
                    ModifyViewModel item = row.Tag as ModifyViewModel;
                    invalidRowCount += item == null ? 1 : 0;

                    // 存在自动修改的行时，在左下角进行提示
                    if (item != null && item.Status == ModifyViewModel.ModifyStatus.AutoModified)
                    {
                        hasAutoModifiedRow = true;
                        break;
                    }
                }

                // The leading spaces leave room for the mark image that the label draws at its
                // left.
                string prompt = hasAutoModifiedRow ? ResManager.GetStrOrId("IDS_NOTE_AUTO_MODIFY_INVALID") : string.Empty;
                lblAutoModifyPrompt.Text = "        " + prompt;
                lblAutoModifyPrompt.Visible = hasAutoModifiedRow;
                // The mark column is shown only while an auto-modified row exists. The button then
                // moves down: with height 448, its top is 370 with the prompt and 358 without.
                colAutoModify.Visible = hasAutoModifiedRow;

                //button 的偏移
                btnSubmitModify.Top = this.Height - (hasAutoModifiedRow ? 78 : 90);
                // noRows is true when no untagged row was counted.
                noRows = invalidRowCount <= 0;
            }
            finally
            {
                // The line is logged whenever at least one untagged row was seen.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    noRows == false,
                    "ModifySampleIDPlate.RefreshAutoModifyPrompts:fail, invalidRowCount is {0}, hasAutoModifiedRow is {1}.",
                    invalidRowCount,
                    hasAutoModifiedRow);
            }
        }

        /// <summary>
        /// 处理异常样本有变化的事件。
        /// </summary>
        /// <param name="sender">引发该事件的源。</param>
        /// <param name="e">包含有关该事件的数据（如果有）的 <see cref="T:System.EventArgs"/>。</param>
        private void OnInvalidSamplesChanged(object sender, EventArgs e)
        {
            // Every change to the invalid-sample list triggers a full merge.
            this.RefreshSamples();
        }

        /// <summary>
        /// 处理提交修改的事件。
        /// </summary>
        /// <param name="sender">事件源。</param>
        /// <param name="e">包含有关该事件的数据（如果有）的 <see cref="T:System.EventArgs"/>。</param>
        private void OnBtnSubmitModifyClick(object sender, EventArgs e)
        {
            // SubmitModify ignores the click while a submission is still running.
            this.SubmitModify();
        }

        /// <summary>
        /// 分析仪设置改变
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">包含有关该事件的数据（如果有）的 <see cref="T:System.EventArgs"/>。</param>
        private void OnAnalyzerChanged(object sender, EventArgs e)
        {
            this.SetColSuggestedIDVisible();
        }

        /// <summary>
        /// The suggestion column is hidden when no analyzer is enabled. Otherwise the analyzer
        /// service is asked whether it supports suggested numbers.
        /// </summary>
        private void SetColSuggestedIDVisible()
        {
            string curEnableAnalyzerId = AnalyzerCfgModel.Instance.EnableAnalyzerID;
            if (string.IsNullOrEmpty(curEnableAnalyzerId))
            {
                colSuggestID.Visible = false;
                return;
            }

            // A synchronous service call is made each time the analyzer changes and at load.
            colSuggestID.Visible = ClientServiceOP.Instance.AnalyzerManagerService.IsSupportSuggestedSampleNo(curEnableAnalyzerId);
        }

        private void SetupHook()
        {
            // Nothing happens while a hook already exists.
            if (this.mouseHook == null)
            {
                mouseHook = new GlobalHook(GlobalHook.HookTypes.Mouse);
                mouseHook.MouseClick += this.OnMouseHookMouseClick;
            }
        }

        /// <summary>
        /// 卸载钩子，取消监听
        /// </summary>        
        private void UnloadHook()
        {
            if (mouseHook != null)
            {
                // The handler is detached before Unhook and Dispose. The field is set to null so
                // SetupHook can create a new hook later.
                mouseHook.MouseClick -= this.OnMouseHookMouseClick;
                mouseHook.Unhook();
                mouseHook.Dispose();
                mouseHook = null;
            }
        }

        private void OnMouseHookMouseClick(object sender, MouseEventArgs e)
        {
            // Every click the global hook reports arrives here. Its location goes through
            // dgv.PointToClient and is tested against dgv.Bounds, and a miss closes the drop-down.
            if (!this.dgv.Bounds.Contains(this.dgv.PointToClient(e.Location)))
            {
                //隐藏FlowNos下拉选框
                this.CloseFlowNosDropDown();
            }
        }

        // 当修改样本号窗口从激活状态转为未激活状态时（即点击在外部区域），隐藏FlowNos下拉选框。
        private void OnTopFormDeactivate(object sender, EventArgs e)
        {
            // Also closes the drop-down when the form loses activation.
            this.CloseFlowNosDropDown();
        }

        /// <summary>
        /// 关闭架位号FlowNos下拉选框。
        /// </summary>
        private void CloseFlowNosDropDown()
        {
            // 关闭架位号FlowNos下拉选框。
            if (this.flowNosDropDown != null && this.flowNosDropDown.IsHandleCreated && this.flowNosDropDown.Visible)
            {
                // Does nothing when the drop-down has no handle yet or is already hidden, so any
                // caller may call it freely.
                this.flowNosDropDown.Close();
            }
        }

        /// <summary>
        /// 显示架位号FlowNos下拉选框。
        /// </summary>
        /// <param name="rowIndex">行号。</param>
        /// <param name="identifier">样本标识Identifier。</param>
        private bool ShowFlowNosDropDown(int rowIndex, string identifier)
        {
            // Each call asks the service for the row's FlowNo data, and only when the LIS supports
            // serial numbers.
            if (ClientServiceOP.Instance.LisManagerService.SupportSerialNo)
            {
                RackFlowNos rackFlowNos = ClientServiceOP.Instance.SampleManagerService.QueryRackFlowNos(identifier);
                if (rackFlowNos != null && rackFlowNos.FlowNoInfos != null && rackFlowNos.FlowNoInfos.Count > 0)
                {
                    // The data is set before Show. The drop-down opens at the top-right corner of
                    // the row, in dgv coordinates.
                    this.flowNosDropDown.SetData(identifier, rackFlowNos);
                    // With false the full row rectangle is returned even if the row is only partly
                    // visible.
                    Rectangle rect = this.dgv.GetRowDisplayRectangle(rowIndex, false);
                    Point p = new Point(rect.Right, rect.Top);
                    this.flowNosDropDown.Show(dgv, p);
                    return true;
                }
            }

            // False tells callers to close any drop-down that is still open.
            return false;
        }

        /// <summary>
        /// 单击行时，弹出架位号FlowNos下拉选框。
        /// </summary>
        /// <param name="sender">事件发出者。</param>
        /// <param name="e"><see cref="T:System.Windows.Forms.DataGridViewCellMouseEventArgs"/> 包含了事件数据。</param>
        private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header clicks have a row index of -1 and go straight to closing the drop-down.
            if (e.RowIndex >= 0)
            {
                ModifyViewModel model = this.dgv.Rows[e.RowIndex].Tag as ModifyViewModel;
                if (model != null && !string.IsNullOrEmpty(model.Identifier))
                {
                    // 单击「建议样本编号」时，应用建议样本编号
                    HandleSuggestSampleIDClick(e);

                    // 弹出架位号FlowNos下拉选框
                    if (this.ShowFlowNosDropDown(e.RowIndex, model.Identifier))
                    {
                        // Returning keeps the newly shown drop-down open. Every other path closes
                        // it.
                        return;
                    }
                }
            }

            // 隐藏架位号FlowNos下拉选框
            this.CloseFlowNosDropDown();
        }

        /// <summary>
        /// 如果用户点击了「建议样本编号」单元格中的框，则将建议样本编号填入样本编号列。
        /// </summary>
        /// <param name="e">点击触发的数据</param>
        private void HandleSuggestSampleIDClick(DataGridViewCellMouseEventArgs e)
        {
            // Only clicks in the suggestion column are handled here.
            if (e.ColumnIndex != colSuggestID.Index)
            {
                return;
            }

            object value = this.dgv[e.ColumnIndex, e.RowIndex].Value;
            if (value == null)
            {
                return;
            }

            // e.Location is relative to the cell. The target box is the cell inset by 10 pixels
            // across and 12 down, the same inset OnDgvCellPainting uses for the drawn outline.
            // Example: a 210x40 cell gives a box at (10,12) sized 190x16.
            Point curLocation = e.Location;
            Size cellSize = this.dgv[e.ColumnIndex, e.RowIndex].Size;
            Rectangle cellContainer = new Rectangle(new Point(0, 0), cellSize);
            cellContainer.Inflate(-10, -12);
            if (!string.IsNullOrEmpty((string)value) && cellContainer.Contains(curLocation))
            {
                // Writing the sample number cell raises CellValueChanged, which treats the
                // suggestion as a manual edit and copies it to the same tube.
                this.dgv[colSampleID.Index, e.RowIndex].Value = (string)value;
            }
        }

        private void OnDgvRowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Ignored during RefreshSamples, which places the drop-down itself once the rows are
            // rebuilt.
            if (this.refreshing == false)
            {
                if (e.RowIndex >= 0)
                {
                    // 向上/下键移动到新行，或者用鼠标滚轮滚动，重新焦点
                    ModifyViewModel model = this.dgv.Rows[e.RowIndex].Tag as ModifyViewModel;
                    if (model != null && !string.IsNullOrEmpty(model.Identifier)
                        && ShowFlowNosDropDown(e.RowIndex, model.Identifier))
                    {
                        return;
                    }
                }

                // 隐藏架位号FlowNos下拉选框
                this.CloseFlowNosDropDown();
            }
        }

        /// <summary>
        /// Replaces the analyze time text every time the cell is formatted. When the sample is no
        /// longer listed, the current time is shown instead.
        /// </summary>
        private void OnDgvModifyInvalidSampleCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            DataGridViewColumn column = this.dgv.Columns[e.ColumnIndex];
            if (column == this.colAnalyzeTime)
            {
                AbnormalSampleModel[] samples = InvalidSampleViewModel.Instance.InvalidSamples;
                DataGridViewRow row = this.dgv.Rows[e.RowIndex];
                ModifyViewModel model = row.Tag as ModifyViewModel;
                if (model != null)
                {
                    AbnormalSampleModel sample = samples == null
                        ? null
                        : samples.FirstOrDefault(m => m.Identifier.Equals(model.Identifier));

                    // The time string stored by AddRow is overwritten here with the formatted
                    // value taken from the view model.
                    this.dgv[e.ColumnIndex, e.RowIndex].Value = UIHelper.SwitchDateTimeFormat(sample == null ? DateTimeHelper.Now : sample.AnalyzeTime, true);
                }
            }
        }

        /// <summary>
        /// The drop-down is anchored to a row position, so it is closed as soon as the grid
        /// scrolls.
        /// </summary>
        private void OnDgvScroll(object sender, ScrollEventArgs e)
        {
            // 滚动滚动条时，隐藏
            this.CloseFlowNosDropDown();
        }

        /// <summary>
        /// Paints suggestion cells itself: the default background and text first, then a rounded
        /// outline inset by 10 and 12 pixels when a suggestion exists.
        /// </summary>
        private void OnDgvCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex == colSuggestID.Index && e.RowIndex >= 0 && e.RowIndex < dgv.RowCount)
            {
                e.PaintBackground(e.CellBounds, true);
                e.PaintContent(e.CellBounds);

                object value = e.Value;
                if (value != null && !string.IsNullOrEmpty((string)value))
                {
                    using (Pen p = new Pen(new SolidBrush(Color.FromArgb(56, 69, 97))))
                    {
                        Rectangle rect = e.CellBounds;
                        rect.Inflate(-10, -12);

                        GraphicsPath path = DrawHelper.RoundRectangle(rect, 4, Corners.All);
                        e.Graphics.DrawPath(p, path);
                    }
                }

                // Handled stops the grid's default painting from drawing over the outline.
                e.Handled = true;
            }
        }

        /// <summary>
        /// The drop-down is disposed whatever the disposing flag is, and then set to null, which
        /// CloseFlowNosDropDown checks for.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (flowNosDropDown != null)
            {
                flowNosDropDown.Dispose();
                flowNosDropDown = null;
            }

            base.Dispose(disposing);
        }

        #region 1. 设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components;

        /// <summary>
        /// 异常样本列表
        /// </summary>
        private CallanexDGV dgv;

        private MRPlainButton btnSubmitModify;
        private Quavito.Hematology.PublicControls.MRLabel lblAutoModifyPrompt;
        /// <summary>
        /// Holds the mark image for each row. It is visible only while at least one row is
        /// auto-modified.
        /// </summary>
        private DataGridViewImageColumn colAutoModify;
        /// <summary>
        /// The only editable column. Input is limited to digits and letters with IME turned off.
        /// </summary>
        private MRDataGridViewTextBoxColumn colSampleID;
        /// <summary>
        /// Read-only. A click inside its drawn box copies the suggestion into the sample number
        /// cell.
        /// </summary>
        private DataGridViewTextBoxColumn colSuggestID;
        /// <summary>
        /// Its text is replaced on each formatting pass by the time taken from the view model.
        /// </summary>
        private DataGridViewTextBoxColumn colAnalyzeTime;
        /// <summary>
        /// Fill mode is set in InitStyle, so this column absorbs the grid's spare width.
        /// </summary>
        private DataGridViewTextBoxColumn colTubePos;   

        /// <summary>
        /// 设计器支持所需的方法。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblAutoModifyPrompt = new Quavito.Hematology.PublicControls.MRLabel();
            this.btnSubmitModify = new MRPlainButton();
            this.dgv = new CallanexDGV();
            this.colAutoModify = new DataGridViewImageColumn();
            this.colSampleID = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSuggestID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAnalyzeTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTubePos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // lblAutoModifyPrompt
            // 
            this.lblAutoModifyPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAutoModifyPrompt.AutoEllipsis = true;
            this.lblAutoModifyPrompt.BackColor = System.Drawing.Color.Transparent;
            this.lblAutoModifyPrompt.ForeColor = System.Drawing.Color.Red;
            this.lblAutoModifyPrompt.Identifier = null;
            this.lblAutoModifyPrompt.Image = global::LabXpertDmuClient.Properties.Resources.AutoReplaceMark;
            this.lblAutoModifyPrompt.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAutoModifyPrompt.Location = new System.Drawing.Point(2, 335);
            this.lblAutoModifyPrompt.Margin = new System.Windows.Forms.Padding(0);
            this.lblAutoModifyPrompt.Name = "lblAutoModifyPrompt";
            this.lblAutoModifyPrompt.PageRepeatPrint = false;
            this.lblAutoModifyPrompt.PrintId = null;
            this.lblAutoModifyPrompt.Size = new System.Drawing.Size(758, 30);
            this.lblAutoModifyPrompt.TabIndex = 19;
            this.lblAutoModifyPrompt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAutoModifyPrompt.UseMnemonic = false;
            this.lblAutoModifyPrompt.Visible = false;
            // 
            // btnSubmitModify
            // 
            this.btnSubmitModify.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSubmitModify.BackColor = System.Drawing.Color.Transparent;
            this.btnSubmitModify.BackgroundImage = global::LabXpertDmuClient.Properties.Resources.ConfirmModifyNormal;
            this.btnSubmitModify.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSubmitModify.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(176)))), ((int)(((byte)(38)))));
            this.btnSubmitModify.ConstHeight = 66;
            this.btnSubmitModify.FlatAppearance.BorderSize = 0;
            this.btnSubmitModify.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSubmitModify.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSubmitModify.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSubmitModify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSubmitModify.FloatImg = global::LabXpertDmuClient.Properties.Resources.ConfirmModifyNormal;
            this.btnSubmitModify.FocusImg = global::LabXpertDmuClient.Properties.Resources.ConfirmModifyNormal;
            this.btnSubmitModify.ForeColor = System.Drawing.Color.White;
            this.btnSubmitModify.Image = null;
            this.btnSubmitModify.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSubmitModify.InvalidImg = global::LabXpertDmuClient.Properties.Resources.ConfirmModifyPress;
            this.btnSubmitModify.Location = new System.Drawing.Point(108, 358);
            this.btnSubmitModify.Name = "btnSubmitModify";
            this.btnSubmitModify.NormalImg = global::LabXpertDmuClient.Properties.Resources.ConfirmModifyNormal;
            this.btnSubmitModify.PressedImg = global::LabXpertDmuClient.Properties.Resources.ConfirmModifyPress;
            this.btnSubmitModify.ShowBorder = false;
            this.btnSubmitModify.Size = new System.Drawing.Size(546, 66);
            this.btnSubmitModify.TabIndex = 18;
            this.btnSubmitModify.Text = "#确认修改";
            this.btnSubmitModify.UseVisualStyleBackColor = false;
            this.btnSubmitModify.Click += new System.EventHandler(this.OnBtnSubmitModifyClick);
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            this.dgv.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(245)))), ((int)(((byte)(246)))));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAutoModify,
            this.colSampleID,
            this.colSuggestID,
            this.colAnalyzeTime,
            this.colTubePos});
            this.dgv.CrossHeadText = null;
            this.dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(216)))), ((int)(((byte)(222)))));
            this.dgv.Identifier = null;
            this.dgv.Location = new System.Drawing.Point(2, 0);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.PageRepeatPrint = false;
            this.dgv.PrintId = null;
            this.dgv.RowHeadersVisible = false;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(758, 333);
            this.dgv.TabIndex = 3;
            this.dgv.UnifyUI = false;
            this.dgv.VirtualModeSortedColumn = null;
            this.dgv.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            this.dgv.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.OnCellMouseClick);
            this.dgv.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.OnDgvCellPainting);
            this.dgv.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnDgvRowEnter);
            this.dgv.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnDgvScroll);
            this.dgv.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.OnDgvModifyInvalidSampleCellFormatting);
            // 
            // colAutoModify
            // 
            this.colAutoModify.FillWeight = 50F;
            this.colAutoModify.HeaderText = "";
            this.colAutoModify.Name = "colAutoModify";
            this.colAutoModify.ReadOnly = true;
            this.colAutoModify.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colAutoModify.Width = 30;
            // 
            // colSampleID
            // 
            this.colSampleID.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitAlphaOnly;
            this.colSampleID.DisableImeMode = true;
            this.colSampleID.FillWeight = 120F;
            this.colSampleID.HeaderText = "#样本编号";
            this.colSampleID.MaxInputLength = 25;
            this.colSampleID.Name = "colSampleID";
            this.colSampleID.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSampleID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSampleID.Width = 210;
            // 
            // colSuggestID
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Padding = new System.Windows.Forms.Padding(6);
            this.colSuggestID.DefaultCellStyle = dataGridViewCellStyle3;
            this.colSuggestID.HeaderText = "#建议样本编号";
            this.colSuggestID.Name = "colSuggestID";
            this.colSuggestID.ReadOnly = true;
            this.colSuggestID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSuggestID.Width = 210;
            // 
            // colAnalyzeTime
            // 
            this.colAnalyzeTime.FillWeight = 120F;
            this.colAnalyzeTime.HeaderText = "#分析时间";
            this.colAnalyzeTime.Name = "colAnalyzeTime";
            this.colAnalyzeTime.ReadOnly = true;
            this.colAnalyzeTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colAnalyzeTime.Width = 125;
            this.colAnalyzeTime.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            // 
            // colTubePos
            // 
            this.colTubePos.FillWeight = 120F;
            this.colTubePos.HeaderText = "#试管位置";
            this.colTubePos.Name = "colTubePos";
            this.colTubePos.ReadOnly = true;
            this.colTubePos.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ModifyInvalidSampleIDPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.btnSubmitModify);
            this.Controls.Add(this.lblAutoModifyPrompt);
            this.Controls.Add(this.dgv);
            this.Name = "ModifyInvalidSampleIDPanel";
            this.Size = new System.Drawing.Size(762, 448);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
#endregion
