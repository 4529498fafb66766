using System;
using System.Globalization;
using System.Windows.Forms;
using Quavito.Hematology.Applications;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Lists the sample ID changes made to invalid samples of the flow line, newest first, and
    /// refreshes when the view model reports new histories.
    /// </summary>
    public class ModifyInvalidSampleHistoriesPanel : ModulePanel
    {
        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        private readonly MRDataGridView dgvHistories = new MRDataGridView();
        private readonly DataGridViewTextBoxColumn colTime = new DataGridViewTextBoxColumn();
        private readonly DataGridViewTextBoxColumn colAnalyzeTime = new DataGridViewTextBoxColumn();
        private readonly DataGridViewTextBoxColumn colSerialNo = new DataGridViewTextBoxColumn();
        private readonly DataGridViewTextBoxColumn colOldSampleID = new DataGridViewTextBoxColumn();
        private readonly DataGridViewTextBoxColumn colNewSampleID = new DataGridViewTextBoxColumn();

        public ModifyInvalidSampleHistoriesPanel()
        {
            dgvHistories.Dock = DockStyle.Fill;
            dgvHistories.ReadOnly = true;
            dgvHistories.AllowUserToAddRows = false;
            dgvHistories.AllowUserToDeleteRows = false;
            dgvHistories.RowHeadersVisible = false;
            dgvHistories.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvHistories.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvHistories.Columns.AddRange(new DataGridViewColumn[] { colTime, colAnalyzeTime, colSerialNo, colOldSampleID, colNewSampleID });
            Controls.Add(dgvHistories);
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            colTime.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_HISTORY_DATE");
            colAnalyzeTime.HeaderText = ResManager.GetStrOrId("IDS_ANALYSE_TIME_INVALID_SAMPLE");
            colSerialNo.HeaderText = ResManager.GetStrOrId("IDS_QC_INSTRUMENT_SERIALNO");
            colOldSampleID.HeaderText = ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");
            colNewSampleID.HeaderText = ResManager.GetStrOrId("IDS_MODIFY_NEW_SAMPLE_ID");
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            LoadCtrlsText();
            InvalidSampleViewModel.Instance.HistoriesOnFlowLineChanged += OnHistoriesChanged;
            RefreshHistories();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            InvalidSampleViewModel.Instance.HistoriesOnFlowLineChanged -= OnHistoriesChanged;
            base.OnHandleDestroyed(e);
        }

        private void OnHistoriesChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(OnHistoriesChanged), sender, e);
                return;
            }
            RefreshHistories();
        }

        private void RefreshHistories()
        {
            ModifyInvalidSampleIDHistoriesModel model = InvalidSampleViewModel.Instance.HistoriesOnFlowLine;
            dgvHistories.Rows.Clear();
            if (model == null || model.Items == null)
            {
                return;
            }
            for (int i = model.Items.Count - 1; i >= 0; i--)
            {
                ModifyInvalidSampleIDHistoryModel item = model.Items[i];
                if (item == null || item.Details == null)
                {
                    continue;
                }
                dgvHistories.Rows.Add(
                    item.Time.ToString(TimeFormat, CultureInfo.CurrentCulture),
                    item.Details.AnalyzeTime.ToString(TimeFormat, CultureInfo.CurrentCulture),
                    item.Details.InstrumentSerialNo,
                    item.Details.OldSampleID,
                    item.Details.NewSampleID);
            }
        }
    }
}
