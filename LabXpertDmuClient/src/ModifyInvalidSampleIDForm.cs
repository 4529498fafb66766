/*
 * Lets the user give a new sample ID to invalid samples that share a tube with a given sample.
 * SetData queries those samples, adds them to the grid as checked rows whose Tag holds the model,
 * shows the first sample's suggested ID and, when serial numbers are supported, the rack flow
 * numbers, then sizes the window to the visible sections. The designer's refresh timer re-queries
 * every 3000 ms and adds newly found samples unchecked. OK validates the selection and ID, asks
 * for confirmation when GetPrompt finds problems, then runs the modify call on a background
 * worker. The busyModify flag blocks a second submission until the worker reports back on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.Logger;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class ModifyInvalidSampleIDForm : MRFormFoundation
    {
        /// <summary>
        /// Set by SetData; the refresh timer reads its Identifier and does nothing while it or its
        /// inner model is null.
        /// </summary>
        private SampleViewModel viewModel;
        /// <summary>
        /// True from the moment a modify worker is started until its result or failure is handled
        /// on the UI thread; OK clicks are ignored meanwhile.
        /// </summary>
        private bool busyModify;

        /// <summary>
        /// Blank icon passed to UIHelper.GetCommandImage for all five suggestion-button state
        /// images.
        /// </summary>
        private System.Drawing.Image empty = Properties.Resources.Empty;

        /// <summary>
        /// The button images are built after InitializeComponent because they need the button's
        /// designed size; the new ID is limited to 20 characters.
        /// </summary>
        public ModifyInvalidSampleIDForm()
        {
            InitializeComponent();
            this.SetSuggestIdBtnImg();
            this.txtSampleId.MaxLength = 20;
        }
        
        /// <summary>
        /// Walks every grid row and returns the Tag models of checked rows in grid order; rows
        /// without an AbnormalSampleModel tag are skipped. The cast to bool relies on every row
        /// being added through AddRow, which always stores a bool in the check column.
        /// </summary>
        private List<AbnormalSampleModel> ModifyModels
        {
            get
            {
                DataGridViewRow row = null;
                List<AbnormalSampleModel> list = new List<AbnormalSampleModel>();
                for (int i = 0; i < this.dgvSamples.RowCount; i++)
                {
                    row = this.dgvSamples.Rows[i];
                    bool isSelected = (bool)row.Cells[this.colSelected.Index].Value;
                    if (isSelected)
                    {
                        AbnormalSampleModel modelTemp = row.Tag as AbnormalSampleModel;
                        if (modelTemp != null)
                        {
                            list.Add(modelTemp);
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Projects the selected models to their Identifier, which is what the service call
        /// receives, not the SampleId shown in the first column.
        /// </summary>
        private string[] ModifyIds
        {
            get
            {
                return (from m in ModifyModels
                        select m.Identifier).ToArray();
            }
        }

        /// <summary>
        /// Replaces the designer's placeholder captions with strings looked up by resource ID.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_MODIFY_SAMPLEID");

            this.lblSampleTip.Text = ResManager.GetStrOrId("IDS_SET_SAME_POSITION_SAMPLE_TIP");
            this.colSampleId.HeaderText = ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");
            this.colMode.HeaderText = ResManager.GetStrOrId("IDS_SET_PROJECT_TYPE_FILTER");
            this.colTime.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_TEST_TIME");
            this.colPos.HeaderText = ResManager.GetStrOrId("IDS_WLT_TUBEPOS");
            this.colSelected.HeaderText = ResManager.GetStrOrId("IDS_SET_SELECT");
            this.lblSampleId.Text = ResManager.GetStrOrId("IDS_MODIFY_NEW_SAMPLE_ID");
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnCancel.Text = ResManager.GetStrOrId("IDS_CANCEL");
            this.lblSuggestId.Text = ResManager.GetStrOrId("IDS_SUGGEST_SAMPLE_ID");
        }

        /// <summary>
        /// Height starts at 350 and grows with each visible section: 145 for rack flow numbers, 40
        /// for the tip, 40 for the suggestion. For example, two samples with a suggestion and flow
        /// numbers give 350 + 145 + 40 + 40 = 575. MaximumSize is set as well so the designer's
        /// 500-pixel limit does not clip the window.
        /// </summary>
        public void SetData(SampleViewModel model)
        {
            this.viewModel = model;
            if (this.viewModel == null || this.viewModel.ViewModel == null || this.viewModel.ViewModel.SampleInfo == null)
            {
                return;
            }
            int w = 761;
            int h = 350;
            string sampleId = this.viewModel.ViewModel.Identifier;
            // Every sample found here starts checked, and the first sample's suggestion fills the
            // suggestion button.
            AbnormalSampleModel[] samples = ClientServiceOP.Instance.SampleManagerService.QuerySameTubeInvalidSamples(sampleId);
            if (samples != null && samples.Length > 0)
            {
                foreach (AbnormalSampleModel item in samples)
                {
                    this.AddRow(item, true);
                }
                this.btnSuggestId.Text = samples[0].SuggestSampleId;
            }
            if (ClientServiceOP.Instance.LisManagerService.SupportSerialNo)
            {
                var rackFlowNos = ClientServiceOP.Instance.SampleManagerService.QueryRackFlowNos(sampleId);
                if (rackFlowNos != null && rackFlowNos.FlowNoInfos != null && rackFlowNos.FlowNoInfos.Count > 0)
                {
                    h += 145;
                    this.rackFlowNosControl.SetData(sampleId, rackFlowNos);
                }
                else
                {
                    this.rackFlowNosControl.Visible = false;
                }
            }
            else
            {
                this.rackFlowNosControl.Visible = false;
            }
            // The tip about auto-selected same-position samples is only shown when more than one
            // sample was found; the suggestion row is hidden when no suggestion text came back.
            bool needTips = samples != null && samples.Length > 1;
            bool needShow = !string.IsNullOrEmpty(this.btnSuggestId.Text);
            this.lblSampleTip.Visible = needTips;
            this.lblSuggestId.Visible = this.btnSuggestId.Visible = needShow;
            h += needTips ? 40 : 0;
            h += needShow ? 40 : 0;
            this.MaximumSize = new System.Drawing.Size(w, h);
            this.Size = new System.Drawing.Size(w, h);
        }

        /// <summary>
        /// Renders the five state images at the button's current size; it is rerun on SizeChanged
        /// so the images keep matching the button.
        /// </summary>
        private void SetSuggestIdBtnImg()
        {
            Size size = new Size(this.btnSuggestId.Width, this.btnSuggestId.Height);
            this.btnSuggestId.NormalImg = UIHelper.GetCommandImage(size, 0, this.empty,
                    ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorAvaiable);
            this.btnSuggestId.FloatImg = UIHelper.GetCommandImage(size, 0, this.empty,
                    ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorFloat);
            this.btnSuggestId.FocusImg = UIHelper.GetCommandImage(size, 0, this.empty,
                    ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorFocus);
            this.btnSuggestId.InvalidImg = UIHelper.GetCommandImage(size, 0, this.empty,
                    ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorInvalid);
            this.btnSuggestId.PressedImg = UIHelper.GetCommandImage(size, 0, this.empty,
                    ContentAlignment.MiddleLeft, LabXpertColorTable.Instance.HistoryBtnColorPress);
        }

        /// <summary>
        /// Cell values follow the column order: ID, joined analysis modes, formatted time, tube
        /// position, check state. The model is kept in the row Tag so ModifyModels and the timer
        /// can recover it.
        /// </summary>
        private void AddRow(AbnormalSampleModel item, bool selected)
        {
            string modeString = string.Join(ResManager.GetStrOrId("IDS_KEYBOARD_KEY_NUMPAD_ADD"),
                item.AnalyzeModes.Select(t => UIHelper.GetAnalyzeModeString(t)).ToArray());
            int index = this.dgvSamples.Rows.Add(item.SampleId, modeString,
                UIHelper.SwitchDateTimeFormat(item.AnalyzeTime, false), item.TubePos,
                selected);
            this.dgvSamples.Rows[index].Tag = item;
        }

        /// <summary>
        /// Returns true at the first checked row and false for an empty grid; it finds the check
        /// column by name rather than index.
        /// </summary>
        private bool ValidateSelect()
        {
            foreach (DataGridViewRow row in this.dgvSamples.Rows)
            {
                bool isSelected = (bool)row.Cells[this.colSelected.Name].Value;
                if (isSelected)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds two groups of "old -&gt; new" lines. The first lists samples whose dispatch tube
        /// position matches none of the positions the service returns for the new ID; it is skipped
        /// when no positions come back. The second lists samples whose suggested ID differs from
        /// the new ID. For example, a sample with suggestion X and new ID Y adds one line to the
        /// mismatch group. An empty result means no confirmation is needed.
        /// </summary>
        private string GetPrompt(List<AbnormalSampleModel> list, string newSampleId)
        {
            StringBuilder[] sb = new StringBuilder[] { new StringBuilder(), new StringBuilder() };
            if (list.Count > 0)
            {
                var latestPosition = ClientServiceOP.Instance.SampleManagerService.QueryTubePositions(newSampleId);
                foreach (var item in list)
                {
                    if (!string.IsNullOrEmpty(item.SuggestSampleId) && !newSampleId.Equals(item.SuggestSampleId))
                    {
                        sb[1].AppendLine(item.SampleId + " -> " + newSampleId);
                    }

                    if (latestPosition != null && latestPosition.Length > 0)
                    {
                        if (!latestPosition.Any(p => UIHelper.IsSameTube(p, item.DispatchTubePosition)))
                        {
                            sb[0].AppendLine(item.SampleId + " -> " + newSampleId);
                        }
                    }
                }
            }
            StringBuilder sbRet = new StringBuilder();
            if (sb[0].Length > 0)
            {
                sbRet.Append(ResManager.GetStrOrId("IDS_INVALID_SAMPLE_ERROR_LIST") + Environment.NewLine
                    + sb[0].ToString() + Environment.NewLine);
            }
            if (sb[1].Length > 0)
            {
                sbRet.Append(ResManager.GetStrOrId("IDS_SUGGEST_SAMPLE_ID_NOTMATCH") + Environment.NewLine
                    + sb[1].ToString() + Environment.NewLine);
            }
            if (sbRet.Length > 0)
            {
                return sbRet.ToString() + ResManager.GetStrOrId("IDS_INVALID_SAMPLE_ERROR_ARLERT");
            }
            return string.Empty;
        }

        /// <summary>
        /// Rows are matched by Identifier, and only samples not yet in the grid are added,
        /// unchecked, so the user must opt in; existing rows and their check states are left alone.
        /// The window is not resized here.
        /// </summary>
        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            string sampleId = this.viewModel == null || this.viewModel.ViewModel == null
                ? string.Empty : this.viewModel.ViewModel.Identifier;
            if (!string.IsNullOrEmpty(sampleId))
            {
                AbnormalSampleModel[] samples = ClientServiceOP.Instance.SampleManagerService.QuerySameTubeInvalidSamples(sampleId);
                if (samples != null && samples.Length > 0)
                {
                    AbnormalSampleModel item = null;
                    bool isExists = false;
                    foreach (AbnormalSampleModel tempItem in samples)
                    {
                        isExists = false;
                        for (int i = 0; i < this.dgvSamples.RowCount; i++)
                        {
                            item = this.dgvSamples.Rows[i].Tag as AbnormalSampleModel;
                            if (item != null && item.Identifier == tempItem.Identifier)
                            {
                                isExists = true;
                                break;
                            }
                        }
                        if (!isExists)
                        {
                            this.AddRow(tempItem, false);
                        }
                    }
                    // The suggestion is refreshed from the newest first sample, and its row is
                    // shown or hidden to match.
                    this.btnSuggestId.Text = samples[0].SuggestSampleId;
                    this.lblSuggestId.Visible = this.btnSuggestId.Visible = !string.IsNullOrEmpty(this.btnSuggestId.Text);
                }
            }
        }

        /// <summary>
        /// Validation failures show a tip and return before isSuccess is set, so the finally block
        /// logs them.
        /// </summary>
        private void OnBtnOKClick(object sender, EventArgs e)
        {
            if (busyModify)
            {
                return;
            }
            bool isSuccess = false;
            string newSampleId = string.Empty;
            string[] ids = null;
            try
            {
                if (!this.ValidateSelect())
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dgvSamples, this.colSelected.Index, 0,
                        "IDS_NOTE_SELECT_TARGET_TEST");
                    return;
                }
                newSampleId = this.txtSampleId.Text;
                if (string.IsNullOrEmpty(newSampleId) || ClientServiceOP.Instance.SampleManagerService.IsInvalidSampleID(newSampleId))
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.txtSampleId, "IDS_INVALID_INPUT");
                    return;
                }

                // Choosing Cancel in the confirmation box leaves everything unchanged and keeps
                // the form open.
                string msg = GetPrompt(ModifyModels, newSampleId);
                var rslt = DialogResult.OK;
                if (!string.IsNullOrEmpty(msg))
                {
                    rslt = MRMessageBox.Show(this, msg, ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OKCancel);
                }
                if (rslt == DialogResult.OK)
                {
                    // The IDs are read from the grid on the UI thread before the worker starts,
                    // because the worker must not touch controls.
                    ids = ModifyIds;
                    MRBackgroundWorker worker = new MRBackgroundWorker();
                    // Runs on a background thread. On failure it closes the progress display, logs
                    // the exception and clears busyModify through BeginInvoke, so the form stays
                    // open for another try.
                    worker.DoWork += (s, args) =>
                    {
                        ProgressForm.ShowProgress(ResManager.GetStrOrId("IDS_MODIFY_SAMPLEID"), this, 2000);
                        SampleDispatchDto disPathDto = null;
                        try
                        {
                            disPathDto = ClientServiceOP.Instance.SampleManagerService.ModifyInvalidSampleID(ids, newSampleId);
                        }
                        catch (Exception ex)
                        {
                            ProgressForm.CloseProgress(this);
                            TraceLogger.RecordInfoIf(true, "ModifyInvalidSampleIDForm.OnBtnOKClick, modify failed: {0}", ex);
                            this.BeginInvoke(new MethodInvoker(() =>
                            {
                                this.busyModify = false;
                            }));
                            return;
                        }
                        ProgressForm.CloseProgress(this);
                        
                        // On success the dispatch summary is shown, if there is one, and then the
                        // form closes with OK.
                        this.BeginInvoke(new MethodInvoker(() =>
                        {
                            string msgTmp = UIHelper.GetSampleDispatchDtoShowString(new List<SampleDispatchDto>() { disPathDto });
                            if (!string.IsNullOrEmpty(msgTmp))
                            {
                                MRMessageBox.Show(this, msgTmp ,ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                            }
                            this.busyModify = false;
                            this.DialogResult = DialogResult.OK;
                        }));
                    };
                    worker.RunWorkerAsync();
                    // Setting the flag after starting the worker is safe: BeginInvoke callbacks
                    // are queued to the UI thread and cannot run before this handler returns.
                    this.busyModify = true;
                }
                // Also reached when the user cancels the confirmation, so that path is not logged
                // as a failure.
                isSuccess = true;
            }
            finally
            {
                TraceLogger.RecordInfoIf(!isSuccess, "ModifyInvalidSampleIDForm.OnBtnOKClick, ids is {0}, newSampleId is {1}, isSuccess is {2}.", ids, newSampleId, isSuccess);
            }
        }

        private void OnBtnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Only copies the suggestion into the text box; the change still needs OK.
        /// </summary>
        private void OnBtnSuggestIdClick(object sender, EventArgs e)
        {
            this.txtSampleId.Text = this.btnSuggestId.Text;
        }

        private void OnBtnSuggestIdSizeChanged(object sender, EventArgs e)
        {
            this.SetSuggestIdBtnImg();
        }
    }
}
