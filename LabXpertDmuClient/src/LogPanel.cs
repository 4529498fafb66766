/*
 * Shows log records for a chosen date range in a virtual-mode grid, filtered by the log type of
 * the selected tab. Each refresh asks the view model to reload the range, stores that type's
 * record ids in curIndex, and sizes the grid to match. The grid then pulls each cell on demand,
 * mapping its row to an id and its column to a LogColumn. Changing either date, switching tabs or
 * entering the panel all reload the grid. Selecting a row fills the detail box, and export passes
 * the current id list to a background worker that writes a CSV file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    public partial class LogPanel : ModulePanel
    {
        /// <summary>
        /// Record ids in grid row order, so row i shows curIndex[i]; it is null until
        /// RefreshLogData first runs, which the constructor ensures before any grid or export use.
        /// </summary>
        private List<long> curIndex;
        /// <summary>
        /// Starts at the enum's default value and changes only when a known tab is selected.
        /// </summary>
        private LogType curLogType;
        private readonly ILogViewModel viewModel = new LogViewModel();

        /// <summary>
        /// Maps each grid column object to the field requested from the view model; any new grid
        /// column must be added here or the CellValueNeeded lookup throws KeyNotFoundException.
        /// </summary>
        private Dictionary<DataGridViewColumn, LogColumn> columnsName;

        public LogPanel()
        {
            // Order matters: InitDgv turns on virtual mode and hooks CellValueNeeded before the
            // first load, and InitBaseInfo sets both dates before the first query reads them.
            this.InitializeComponent();
            this.InitDgv();
            this.InitBaseInfo();
            this.RefreshLogData();
        }

        private void InitBaseInfo()
        {
            this.dateEnd.Value = DateTimeHelper.Now;
            // The range runs from midnight seven days ago to now, e.g. 15:30 now gives a start at
            // 00:00 seven days earlier; the handlers are attached after both assignments, so
            // setting them does not trigger reloads.
            this.dateBegin.Value = DateTimeHelper.Now.Date.AddDays(-7.0);
            this.dateEnd.ValueChanged += this.Date_ValueChanged;
            this.dateBegin.ValueChanged += this.Date_ValueChanged;
        }

        public override void LoadCtrlsText()
        {
            this.tabPageAllLog.Text = ResManager.GetString("IDS_LOG_ALL");
            this.tabPageOtherLog.Text = ResManager.GetString("IDS_LOG_OTHER");
            this.tabPageParamModify.Text = ResManager.GetString("IDS_LOG_EDIT");
            this.lblDate.Text = ResManager.GetString("IDS_SAMPLE_HISTORY_DATE") + ResManager.GetStrOrId("IDS_COLON");
            this.btnExport.Text = ResManager.GetString("IDS_MENU_EXPROT");
            // Header texts are set by position, so indexes 0 to 4 must keep the column1 to column5
            // order from the designer.
            this.logGdv.Columns[0].HeaderText = ResManager.GetString("IDS_SEQNO"); //Index
            this.logGdv.Columns[1].HeaderText = ResManager.GetString("IDS_LOG_DATETIME"); //datetime
            this.logGdv.Columns[2].HeaderText = ResManager.GetString("IDS_LOG_SUMMARY"); //summary
            this.logGdv.Columns[3].HeaderText = ResManager.GetString("IDS_LOG_DETAILS"); //detail
            this.logGdv.Columns[4].HeaderText = ResManager.GetString("IDS_OPERATOR"); //operator
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            this.RefreshLogData();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            using (var brush = new SolidBrush(LabXpertColorTable.Instance.SecondLevelMenuBackColor))  //填充各子菜单底色
            {
                var bkRect = new Rectangle(0, 0, this.Width, this.Height);
                e.Graphics.FillRectangle(brush, bkRect);
            }
        }

        private void InitDgv()
        {
            this.columnsName = new Dictionary<DataGridViewColumn, LogColumn>();
            this.columnsName.Add(this.column1, LogColumn.ID);
            this.columnsName.Add(this.column2, LogColumn.RecordTime);
            this.columnsName.Add(this.column3, LogColumn.Summary);
            this.columnsName.Add(this.column4, LogColumn.Detail);
            this.columnsName.Add(this.column5, LogColumn.Operator);
            // Rows follow curIndex order because cell values are supplied by row index, so
            // header-click sorting is turned off.
            for (int i = 0; i < this.logGdv.Columns.Count; ++i)
            {
                this.logGdv.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // In virtual mode the grid stores no values; every painted or read cell raises
            // CellValueNeeded.
            this.logGdv.VirtualMode = true;
            this.logGdv.CellValueNeeded += this.LogGdv_CellValueNeeded;
            this.logGdv.CellFormatting += this.LogGdvOnCellFormatting;
            this.logGdv.SelectionChanged += this.OnDgvSelectionChanged;
            this.logGdv.DefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            this.logGdv.AlternatingRowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraDark;
        }

        private void Date_ValueChanged(object sender, EventArgs e)
        {
            this.RefreshLogData();
        }

        private void RefreshLogData()
        {
            // Update must come before GetIndex so the returned ids belong to the new date range.
            this.viewModel.Update(this.dateBegin.Value, this.dateEnd.Value);
            this.curIndex = this.viewModel.GetIndex(this.curLogType);
            this.RefreshIndex();
            this.RefreshData();
        }

        private void RefreshIndex()
        {
            this.curIndex = this.viewModel.GetIndex(this.curLogType);
        }

        private void RefreshData()
        {
            this.logGdv.Rows.Clear();
            // One extra row is added and hidden, e.g. 3 ids give RowCount 4 with row 3 hidden; an
            // empty list gives no rows at all.
            this.logGdv.RowCount = this.curIndex.Count == 0 ? 0 : (this.curIndex.Count + 1);
            if (this.logGdv.RowCount > 0)
            {
                this.logGdv.Rows[this.logGdv.RowCount - 1].Visible = false;
            }
        }

        private void OnDgvSelectionChanged(object sender, EventArgs e)
        {
            var sb = new StringBuilder();
            // The detail text is built from the row's cell values, which come through
            // CellValueNeeded, and is left empty when no row is selected.
            if (this.logGdv.CurrentCell != null)
            {
                int index = this.logGdv.CurrentCell.RowIndex;
                if (index >= 0 && index < this.logGdv.RowCount && this.logGdv.Rows[index].Selected)
                {
                    object time = this.logGdv[1, index].Value;
                    object summruy = this.logGdv[2, index].Value;
                    object detail = this.logGdv[3, index].Value;
                    sb.Append(ResManager.GetString("IDS_LOG_DATETIME"));
                    sb.Append(ResManager.GetString("IDS_COLON"));
                    sb.Append(" " + time);
                    sb.Append(Environment.NewLine);
                    sb.Append(ResManager.GetString("IDS_LOG_SUMMARY"));
                    sb.Append(ResManager.GetString("IDS_COLON"));
                    sb.Append(" " + summruy);
                    sb.Append(Environment.NewLine);
                    sb.Append(ResManager.GetString("IDS_LOG_DETAILS"));
                    sb.Append(ResManager.GetString("IDS_COLON"));
                    sb.Append(" " + detail);
                }
            }

            this.tbLogDetail.Text = sb.ToString();
        }

        private void LogGdv_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Skips the hidden padding row at the end.
            if (e.RowIndex >= this.logGdv.RowCount - 1)
            {
                return;
            }

            if (e.RowIndex >= this.curIndex.Count || e.RowIndex < 0)
            {
                return;
            }

            LogColumn loggetCol = this.columnsName[this.logGdv.Columns[e.ColumnIndex]];
            // The sequence column shows the 1-based row position, not the stored id: row 0 shows
            // 1.
            if (loggetCol == LogColumn.ID)
            {
                e.Value = e.RowIndex + 1;
                return;
            }

            long id = this.curIndex[e.RowIndex];
            e.Value = this.viewModel.GetData(id, loggetCol);
        }

        private void LogGdvOnCellFormatting(object sender, DataGridViewCellFormattingEventArgs dataGridViewCellFormattingEventArgs)
        {
        }

        private void NavigationControl_ButtonItemClick(object sender, EventArgs e)
        {
            // Only events raised by the tab container itself switch the log type.
            if (sender != this.tabContainer || this.tabContainer == null)
            {
                return;
            }

            // Any other selected tab leaves curLogType unchanged, but the data is still reloaded.
            TabPage seltPage = this.tabContainer.SelectedTab;
            if (seltPage == this.tabPageAllLog)
            {
                this.curLogType = LogType.None;
            }
            else if (seltPage == this.tabPageParamModify)
            {
                this.curLogType = LogType.ParamModify;
            }
            else if (seltPage == this.tabPageOtherLog)
            {
                this.curLogType = LogType.Other;
            }

            this.RefreshLogData();
        }

        private void BtnExport_Click(object sender, EventArgs e)
        {
            // Nothing is exported when the current filter matches no records.
            if (this.curIndex.Count <= 0)
            {
                return;
            }
            using (var savef = new SaveFileDialog())
            {
                // The name stamps year (4 digits), month, day, hour and minute (2 digits each) and
                // millisecond (3 digits), with no seconds; e.g. hour 9, minute 7, millisecond 42
                // add "0907042". Each part reads Now separately.
                string initFileName = string.Format("Log_{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D3}.csv", DateTimeHelper.Now.Year,
                    DateTimeHelper.Now.Month, DateTimeHelper.Now.Day, DateTimeHelper.Now.Hour, DateTimeHelper.Now.Minute, DateTimeHelper.Now.Millisecond);
                savef.Filter = "csv files (*.csv)|*.csv";
                savef.FilterIndex = 1;
                savef.FileName = initFileName;
                if (savef.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                this.ExportCsv(savef.FileName);
            }
        }

        private void ExportCsv(string path)
        {
            // The worker gets the same curIndex list and view model, and the method returns before
            // the file is written.
            var worker = new LogExportWorker(this, this.viewModel, this.curIndex, path);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// 清除后台正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when called from Dispose, not from a
            // finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
