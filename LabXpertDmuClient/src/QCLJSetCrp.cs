/*
 * Runs the CRP form of a Levey-Jennings QC setting panel built on QCLJSetBase. The base's file
 * grid describes QC files, and paramDgv holds one row per count channel with up to three parameter
 * groups: name, reference value, limit, Mean and SD. InitParamDgv builds the rows and shows only
 * the groups some channel needs; RefreshChannel calls it and then fills the cells from a stored
 * QCLJSetModel, while GetChannels, GetRefLimits and GetParamRanges read the cells back and
 * ValidateParam checks them for paired numeric entries. Reference values and limits can also come
 * from an mqi file picked on disk or downloaded by lot number, and both paths end in
 * HandleMqiFile. Shared state lives in the static GroupColumns map and in cell Tags (channel key,
 * parameter name, true markers for loaded channels, a RefLimitRecord per loaded limit), and bulk
 * writes detach the two grid handlers and attach them again in finally blocks.
 */
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// ==========================CRP位置==========================
    /// </summary>
    public class QCLJSetCrp : QCLJSetBase
    {
        #region Controls

        /// <summary>
        /// Component container released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Parameter grid: column 0 is the channel, column 1 the in-use check box, then three
        /// groups of five columns, one group per parameter position.
        /// </summary>
        protected CallanexDGV paramDgv;
        /// <summary>
        /// Copies the selected row's values to every other row; SetReadOnlyStatus enables it only
        /// when the grid is editable.
        /// </summary>
        private MRButton btnSync;
        /// <summary>
        /// Switches how the limit column is shown through SetQCLimitMagnify; its text is set from
        /// GetLimitMagnifyStr in InitFileDgv.
        /// </summary>
        private MRButton btnDisplayType;
        /// <summary>
        /// Each cell's Tag holds the CountChannelType key read by every method here, and its Value
        /// holds only the display name.
        /// </summary>
        private DataGridViewTextBoxColumn colChannel;
        /// <summary>
        /// Rows whose box is checked make up the GetChannels result.
        /// </summary>
        private DataGridViewCheckBoxColumn colChannelUse;
        /// <summary>
        /// Each cell's Tag holds the parameter name key used for lookups and its Value holds the
        /// localized name; in a row with no parameter at this position both stay null.
        /// </summary>
        private DataGridViewTextBoxColumn colParam1;
        /// <summary>
        /// Reference value column; its cell Tag is the bool marker that GetRefLimits reads.
        /// </summary>
        private MRDataGridViewTextBoxColumn colValue1;
        /// <summary>
        /// Limit column, shown as an absolute value or a percentage depending on LimitIsSD; a
        /// loaded cell keeps a RefLimitRecord in its Tag.
        /// </summary>
        private MRDataGridViewTextBoxColumn colSD1;
        /// <summary>
        /// Mean column; its cell Tag is the bool marker that GetParamRanges reads.
        /// </summary>
        private MRDataGridViewTextBoxColumn colSetValue1;
        /// <summary>
        /// SD column of the Mean/SD pair; it holds no Tag.
        /// </summary>
        private MRDataGridViewTextBoxColumn colSetSD1;
        /// <summary>
        /// Second group, laid out the same way as the first.
        /// </summary>
        private DataGridViewTextBoxColumn colParam2;
        private MRDataGridViewTextBoxColumn colValue2;
        private MRDataGridViewTextBoxColumn colSD2;
        private MRDataGridViewTextBoxColumn colSetValue2;
        private MRDataGridViewTextBoxColumn colSetSD2;
        /// <summary>
        /// Third group, laid out the same way as the first.
        /// </summary>
        private DataGridViewTextBoxColumn colParam3;
        private MRDataGridViewTextBoxColumn colValue3;
        private MRDataGridViewTextBoxColumn colSD3;
        private MRDataGridViewTextBoxColumn colSetValue3;
        private MRDataGridViewTextBoxColumn colSetSD3;

        #endregion

        #region Group Columns

        /// <summary>
        /// Static, so there is one list for the type; each constructor replaces it with that
        /// instance's own columns. Every group dictionary maps the five column roles to actual
        /// column objects, and the code compares their Index values against event column indexes.
        /// </summary>
        private static List<Dictionary<ParamDgvColumnType, DataGridViewColumn>> GroupColumns = new List<Dictionary<ParamDgvColumnType, DataGridViewColumn>>();

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the designer controls, fills GroupColumns from them and then passes the grid to
        /// QCTableHelper. Every later loop over the groups depends on GroupColumns being set here.
        /// </summary>
        public QCLJSetCrp()
        {
            // Must run first: the column fields used by GroupColumns below are created inside
            // InitializeComponent and are null before it.
            this.InitializeComponent();

            // Set after InitializeComponent, so it replaces the Font scaling set there.
            this.AutoScaleMode = AutoScaleMode.None;

            // Group i holds the columns for the i-th name in a channel's parameter list. The order
            // here must match the column order in InitializeComponent. With three groups, a
            // channel shows at most three parameters and any further names are ignored.
            GroupColumns = new List<Dictionary<ParamDgvColumnType, DataGridViewColumn>>()
            {
                CollectionAdditory.CreateDictionary<ParamDgvColumnType, DataGridViewColumn>(ParamDgvColumnType.ParamName, colParam1, ParamDgvColumnType.ReferenceValue, colValue1, ParamDgvColumnType.LimitOff, colSD1, ParamDgvColumnType.Mean, colSetValue1, ParamDgvColumnType.SD, colSetSD1),
                CollectionAdditory.CreateDictionary<ParamDgvColumnType, DataGridViewColumn>(ParamDgvColumnType.ParamName, colParam2, ParamDgvColumnType.ReferenceValue, colValue2, ParamDgvColumnType.LimitOff, colSD2, ParamDgvColumnType.Mean, colSetValue2, ParamDgvColumnType.SD, colSetSD2),
                CollectionAdditory.CreateDictionary<ParamDgvColumnType, DataGridViewColumn>(ParamDgvColumnType.ParamName, colParam3, ParamDgvColumnType.ReferenceValue, colValue3, ParamDgvColumnType.LimitOff, colSD3, ParamDgvColumnType.Mean, colSetValue3, ParamDgvColumnType.SD, colSetSD3),
            };

            CallanexDGV dgv = this.paramDgv;
            // Called only after the columns exist and GroupColumns is filled.
            QCTableHelper.InitDataGridView(dgv);
        }

        #endregion

        #region Method

        /// <summary>
        /// Limit-column headers are not set here. RefrushLimitOffColumnHeader sets them according
        /// to LimitIsSD.
        /// </summary>
        public override void LoadCtrlsText()
        {
            // Base texts are loaded first; the lines below set only this grid's headers and the
            // sync button text.
            base.LoadCtrlsText();
            // The channel column header.
            this.colChannel.HeaderText = ResManager.GetStrOrId("IDS_OPT_GAIN_CAL_CHANNAL");

            this.colChannelUse.HeaderText = ResManager.GetStrOrId("IDS_QC_INUSE");

            // All three parameter groups share one header text, so visible groups look alike and
            // differ only in their cell contents.
            this.colParam1.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            this.colParam2.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            this.colParam3.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");

            this.colValue1.HeaderText = ResManager.GetStrOrId("IDS_QC_REFERENCE");
            this.colValue2.HeaderText = ResManager.GetStrOrId("IDS_QC_REFERENCE");
            this.colValue3.HeaderText = ResManager.GetStrOrId("IDS_QC_REFERENCE");

            this.colSetValue1.HeaderText = ResManager.GetStrOrId("IDS_LJ_QC_Mean");
            this.colSetValue2.HeaderText = ResManager.GetStrOrId("IDS_LJ_QC_Mean");
            this.colSetValue3.HeaderText = ResManager.GetStrOrId("IDS_LJ_QC_Mean");

            this.colSetSD1.HeaderText = ResManager.GetStrOrId("IDS_LJ_QC_SD");
            this.colSetSD2.HeaderText = ResManager.GetStrOrId("IDS_LJ_QC_SD");
            this.colSetSD3.HeaderText = ResManager.GetStrOrId("IDS_LJ_QC_SD");

            // btnDisplayType is not set here; InitFileDgv sets its text from the current limit
            // mode.
            this.btnSync.Text = ResManager.GetStrOrId("IDS_CRP_QC_COPY_INFO");
        }

        /// <summary>
        /// The ref path is the dialog's starting folder and comes back as the folder of the chosen
        /// file. It returns silently when the file grid is read-only or no row is selected, refuses
        /// rows that already have results, then reads the file, has the QC service parse it for the
        /// instrument type and the row's QC channel type, and passes a successful model to
        /// HandleMqiFile.
        /// </summary>
        public override void ReadMqiFile(ref string path)
        {
            // A read-only file grid stops the import before any dialog opens.
            if (this.fileDgv.ReadOnly)
            {
                return;
            }
            // With no selected row nothing happens and no message is shown.
            if (this.fileDgv.SelectedRows.Count > 0)
            {
                // Only the first selected row is used.
                DataGridViewRow row = this.fileDgv.SelectedRows[0];

                // A read-only lot cell marks a file that already has QC results. Importing into it
                // is refused.
                if (row.Cells[this.colLotNo.Name].ReadOnly)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_QC_RESULT_EXIST"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                    return;
                }

                // Defaults that stay in effect only on paths that return before the dialog result
                // is read.
                string mqiFilePath = string.Empty;
                bool importRefLimit = false;
                // The using block disposes the dialog, so its path and option are copied out
                // before the block ends.
                using (ReadQCFileForm form = new ReadQCFileForm(path))
                {
                    if (form.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    // Full path of the chosen file; later used both for the returned folder and
                    // for the read.
                    mqiFilePath = form.CurMqiFilePath;
                    // When false, HandleMqiFile fills only lot, date and level and leaves the
                    // parameter grid as it is.
                    importRefLimit = form.IsSetRefLimit;
                }
                // The ref path is updated only after OK. A cancelled dialog leaves it unchanged.
                // The caller receives the folder of the chosen file.
                path = Path.GetDirectoryName(mqiFilePath);

                // The whole file is read into memory before the service parses it; a null buffer
                // means the read failed.
                byte[] buffer = FileIOHelper.GetBytesFromFile(mqiFilePath);
                // An unreadable file is only logged; no message is shown.
                if (buffer == null)
                {
                    // Logged to the exception log with the path; the user gets no message.
                    Quavito.Hematology.Logger.GenericLogger<ExceptionLogger>.RecordInfo("Read file fail,File path is :" + mqiFilePath);
                    return;
                }

                // With no IVD info, InstrumentType.None is used.
                ReadMqiFileResultInfo result = ClientServiceOP.Instance.QCManagementService.ReadMqiFile(buffer,
                     (this.CurrentQCSupportIVDInfo == null ? InstrumentType.None : this.CurrentQCSupportIVDInfo.InstrumentType), GetQCSetModeQCChannelType(row));
                // A null parse result is shown to the user as a file read error.
                if (result == null)
                {
                    Quavito.Hematology.Logger.GenericLogger<TraceLogger>.RecordInfo("QCLJSetCrp.ReadMqiFile, result is null. ");
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_QC_FILE_READ_ERROR"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                    return;
                }
                // NoSupportFile is only logged, and unknown states return silently. Only Success
                // reaches the import.
                switch (result.State)
                {
                    case ResultState.NotSupportedReadMqiMachine:
                        Quavito.Hematology.Logger.GenericLogger<TraceLogger>.RecordInfo("Current machine not support importing mqi file！");
                        return;
                    // Mismatch and empty-file states show a message and stop before any cell is
                    // touched.
                    case ResultState.NotMatchMachine:
                        MRMessageBox.Show(ResManager.GetStrOrId("IDS_MQI_NOT_MATCH_MACHIEN"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                        return;
                    case ResultState.NullMqiFile:
                        MRMessageBox.Show(ResManager.GetStrOrId("IDS_MQI_FILE_IS_NULL"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                        return;
                    // Only this state continues past the switch to the import.
                    case ResultState.Success:
                        break;
                    // Any state not listed above ends the method with no message or log.
                    default:
                        return;
                }

                // importRefLimit false fills only lot, date and level. The return value is not
                // used.
                HandleMqiFile(importRefLimit, row, result.Model);
            }
        }

        /// <summary>
        /// Downloads QC settings for the lot number typed in the selected file row. The download
        /// runs on a QCDownLoadMqiWorker, and the completion handler reports network, server or
        /// lookup failures and otherwise imports the model with reference values and limits.
        /// </summary>
        public override void OnLineDownLoadMqiFile(Control ctrl)
        {
            // Same guard as ReadMqiFile: a read-only file grid ignores the request.
            if (this.fileDgv.ReadOnly)
            {
                return;
            }
            // Commits pending edits so a lot number still being typed is included in the value
            // read below.
            this.fileDgv.EndEdit();
            this.paramDgv.EndEdit();
            if (this.fileDgv.SelectedRows.Count > 0)
            {
                DataGridViewRow row = this.fileDgv.SelectedRows[0];
                // The lot cell value is cast to string; a null value becomes null and is caught by
                // the check below.
                string lotNo = (string)this.fileDgv[this.colLotNo.Name, row.Index].Value;
                // An empty lot number asks the user to enter one and no download starts.
                if (string.IsNullOrEmpty(lotNo))
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_DOWNLOAD_MQI_NOTE_INPUT_LOT"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                    return;
                }

                // Checked after the lot-number check, so an empty lot number is reported first
                // even on a row with results.
                if (row.Cells[this.colLotNo.Name].ReadOnly)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_QC_RESULT_EXIST"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                    return;
                }

                // The handler writes into the row captured here, even if the selection has changed
                // before the download finishes.
                RunWorkerCompletedEventHandler handler = new RunWorkerCompletedEventHandler((s, arg) =>
                {
                    // The worker's Result is cast to QCMqiModel; a null Result goes to the else
                    // branch.
                    QCMqiModel result = (QCMqiModel)arg.Result;
                    if (result != null)
                    {
                        // Order of checks: network failure, then server-side error. A timeout, a
                        // missing set model or a null result all show the "no such lot" message.
                        if (result.NetState != NetState.OnLine)
                        {
                            // A non-online network state is reported first, before any server or
                            // lot check.
                            MRMessageBox.Show(ResManager.GetStrOrId("IDS_DOWNLOAD_MQI_NOTE_DTU_ERROR"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                            return;
                        }
                        // Server-side error reported as server down.
                        if (result.DtuError)
                        {
                            MRMessageBox.Show(ResManager.GetStrOrId("IDS_DOWNLOAD_MQI_NOTE_SERVER_DOWN"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                            return;
                        }
                        // A timeout and a missing set model share the same message.
                        if (result.TimeOut || result.QcSetModel == null)
                        {
                            MRMessageBox.Show(ResManager.GetStrOrId("IDS_DOWNLOAD_MQI_NOTE_NO_SUCH_LOT"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                            return;
                        }
                        // Downloads always import reference values and limits. File import lets
                        // the user choose through IsSetRefLimit.
                        if (!HandleMqiFile(true, row, result.QcSetModel))
                        {
                            MRMessageBox.Show(ResManager.GetStrOrId("IDS_QC_FILE_READ_ERROR"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                                MessageBoxButtons.OK);
                            return;
                        }
                    }
                    else
                    {
                        // No result from the worker is reported the same way as an unknown lot.
                        MRMessageBox.Show(ResManager.GetStrOrId("IDS_DOWNLOAD_MQI_NOTE_NO_SUCH_LOT"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                    }
                });

                // The worker gets the caller's control, the lot number, the QC channel type of the
                // selected row and a false flag.
                QCDownLoadMqiWorker bw = new QCDownLoadMqiWorker(ctrl, lotNo, GetQCSetModeQCChannelType(row), false);
                // The handler is attached before RunWorkerAsync so the completion event cannot be
                // missed.
                bw.RunWorkerCompleted += handler;
                // No argument is passed; the worker already holds the lot number from its
                // constructor.
                bw.RunWorkerAsync(null);
                // Progress display starts only when DetectWorkingCompleted reports that the worker
                // is still running.
                if (!bw.DetectWorkingCompleted(3000))
                    bw.BeginProgress();
            }
        }

        /// <summary>
        /// Fills reference value and limit from preset ranges. Mean goes into the ReferenceValue
        /// column, and SD or CV goes into the limit column depending on LimitIsSD. Rows whose
        /// channel is missing and parameters not found keep their current values. Formatting comes
        /// from CellValueChanged when it is attached.
        /// </summary>
        protected override void FreshPreValue(Dictionary<CountChannelType, QCParamVariableRange[]> preValues)
        {
            // Three with the current GroupColumns.
            int groupCount = GroupColumns.Count;
            foreach (DataGridViewRow row in paramDgv.Rows)
            {
                // Every row built by InitParamDgv carries its channel key in this Tag.
                CountChannelType channelType = (CountChannelType)row.Cells[colChannel.Name].Tag;
                // Rows whose channel is not a key in preValues are skipped untouched.
                if (preValues.ContainsKey(channelType))
                {
                    QCParamVariableRange[] ranges = preValues[channelType];
                    for (int i = 0; i < groupCount; i++)
                    {
                        Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumns = GroupColumns[i];
                        int colIndex = groupColumns[ParamDgvColumnType.ParamName].Index;
                        // Parameter name key from the name cell's Tag, looked up in this channel's
                        // ranges.
                        string paramName = (string)row.Cells[colIndex].Tag;
                        // If several ranges share a name, the first one wins.
                        var range = ranges.FirstOrDefault(p => p.Name == paramName);
                        if (range != null)
                        {
                            row.Cells[groupColumns[ParamDgvColumnType.ReferenceValue].Index].Value = range.Mean;
                            // No RefLimitRecord is written here, so a Tag left by RefreshChannel
                            // stays; in percent mode GetRefLimits reuses its saved SD only when
                            // the new reference value and CV text match the record exactly.
                            row.Cells[groupColumns[ParamDgvColumnType.LimitOff].Index].Value = LimitIsSD ? range.SD : range.CV;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Base setup runs first; then this panel hides the sub-type column, decides the
        /// sample-mode column, sizes the grid and wires the parameter grid handlers.
        /// </summary>
        protected override void InitFileDgv()
        {
            // Base builds the file grid columns before this override changes their visibility.
            base.InitFileDgv();
            // The sub-type column is never shown in this panel.
            this.colSubType.Visible = false;
            // The sample-mode column is shown only for the 75 CRP series.
            this.colSampleMode.Visible = ClientServiceOP.Instance.QCManagementService.Is75CRPSeries();
            // Runs after both visibility changes, so the width handling sees the final set of
            // visible columns.
            HandleDgvWidth(this.fileDgv);

            // InitParamDgv and RefreshChannel detach these handlers during bulk writes and attach
            // them again in finally.
            this.paramDgv.CellValueChanged += OnparamDgv_CellValueChanged;
            // CellEnter applies the digit setting of the entered cell's parameter;
            // CellValueChanged reformats edited values.
            this.paramDgv.CellEnter += OnParamDgv_CellEnter;

            // Button text follows the limit display mode the base holds at this point.
            this.btnDisplayType.Text = GetLimitMagnifyStr();
        }

        /// <summary>
        /// Fills the sample-mode combo column with the count modes the QC service offers for this
        /// instrument on the CRP channel.
        /// </summary>
        protected override void InitCountMode()
        {
            // Without IVD info the instrument type is unknown, so the list is not touched.
            if (this.CurrentQCSupportIVDInfo == null)
            {
                return;
            }
            // A null result empties the sample-mode list. With no IVD info the list is left as it
            // is.
            Dictionary<SampleMode, BloodMode[]> supportCounting = ClientServiceOP.Instance.QCManagementService.GetLJQcCountModes(this.CurrentQCSupportIVDInfo.InstrumentType, InstrumentQCChannelType.CRP);
            // The service gave no modes, so the combo is emptied.
            if (supportCounting == null)
            {
                this.colSampleMode.Items.Clear();
                return;
            }

            // The display strings come from setModeCollection, initialised with the same mode
            // table, instrument type and CRP channel.
            List<string> items = this.setModeCollection.Init(supportCounting, this.CurrentQCSupportIVDInfo.InstrumentType, InstrumentQCChannelType.CRP);
            foreach (string item in items)
            {
                // Strings are added in the order setModeCollection returned them.
                this.colSampleMode.Items.Add(item);
            }
        }

        /// <summary>
        /// File-row validation is skipped while the parameter grid has focus.
        /// </summary>
        protected override bool IsSkipFileRowValidating()
        {
            // Focus on the parameter grid means the user is editing parameters, not leaving a file
            // row.
            return this.paramDgv.Focused;
        }

        /// <summary>
        /// Rebuilds every parameter row for the QC channel type and analyse mode. Each channel from
        /// the service becomes a row; parameter i of that channel fills group i, and group columns
        /// stay visible only where some channel has a parameter.
        /// </summary>
        protected override void InitParamDgv(InstrumentQCChannelType instrumentQCChannelType, string analyseMode)
        {
            // The finally attaches both handlers again even if building the rows throws.
            try
            {
                // Detached so rebuilding rows, which moves the current cell, fires neither
                // handler.
                this.paramDgv.CellValueChanged -= OnparamDgv_CellValueChanged;
                this.paramDgv.CellEnter -= OnParamDgv_CellEnter;
                // Clearing removes all values and Tags, including the bool markers and
                // RefLimitRecords, so any loaded state must be written again by the caller.
                this.paramDgv.Rows.Clear();
                // Header text follows the current LimitIsSD before the rows are built.
                RefrushLimitOffColumnHeader();
                // All group columns are hidden first. A group is shown again if any channel has a
                // parameter at that position. A visible group can therefore contain rows with no
                // parameter; those cells have a null ParamName Tag, which is why later loops check
                // for an empty name.
                this.SetVisible(false);

                // The service returns, per channel, the parameter names shown for this analyse
                // mode.
                Dictionary<CountChannelType, string[]> supportParams = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParams(instrumentQCChannelType, new string[] { analyseMode });
                // A null or empty result leaves the grid with no rows and all groups hidden.
                if (supportParams != null && supportParams.Count > 0)
                {
                    // Three with the current GroupColumns; a channel's names beyond the third are
                    // never placed.
                    int groupCount = GroupColumns.Count;

                    // QCHelper decides the row order of the channels.
                    List<KeyValuePair<CountChannelType, string[]>> pairs = QCHelper.GetSequenceQCParamsPair(supportParams);
                    foreach (var pair in pairs)
                    {
                        // Rows.Add returns the index of the new empty row.
                        int rowIndex = this.paramDgv.Rows.Add();
                        CountChannelType channelType = pair.Key;
                        string[] paramNames = pair.Value;
                        // A null name array gives a row with only channel and in-use cells filled.
                        int paramCount = paramNames == null ? 0 : paramNames.Length;
                        // The channel key read back by GetChannels, GetRefLimits, GetParamRanges
                        // and RefreshChannel.
                        this.paramDgv[this.colChannel.Index, rowIndex].Tag = channelType;
                        this.paramDgv[this.colChannel.Index, rowIndex].Value = UIHelper.GetCountChannelName(channelType);
                        this.paramDgv[this.colChannel.Index, rowIndex].ReadOnly = true;
                        // ReadOnlyColor comes from the base and marks cells the user cannot edit.
                        this.paramDgv[this.colChannel.Index, rowIndex].Style.BackColor = ReadOnlyColor;
                        // Every new channel row starts enabled.
                        this.paramDgv[this.colChannelUse.Index, rowIndex].Value = true;

                        for (int i = 0; i < groupCount; ++i)
                        {
                            // Groups past this channel's parameter count keep null name Tags in
                            // this row.
                            if (i >= paramCount)
                            {
                                continue;
                            }
                            Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumns = GroupColumns[i];
                            // Name i goes to group i, so the order of the service's array decides
                            // the column each parameter lands in.
                            string paramName = paramNames[i];
                            int colIndex = groupColumns[ParamDgvColumnType.ParamName].Index;
                            // The Tag holds the key used for matching; the Value is only the
                            // localized label.
                            this.paramDgv[colIndex, rowIndex].Tag = paramName;
                            // DataDictionary maps the parameter key to the text shown in the cell.
                            this.paramDgv[colIndex, rowIndex].Value = DataDictionary.GetParamName(paramName);
                            this.paramDgv[colIndex, rowIndex].ReadOnly = true;
                            this.paramDgv[colIndex, rowIndex].Style.BackColor = ReadOnlyColor;
                            // Tag false means "no saved data for this channel yet". RefreshChannel
                            // changes it to true, and GetRefLimits and GetParamRanges read it to
                            // decide whether to keep an empty channel.
                            this.paramDgv[groupColumns[ParamDgvColumnType.ReferenceValue].Index, rowIndex].Tag = false;
                            this.paramDgv[groupColumns[ParamDgvColumnType.Mean].Index, rowIndex].Tag = false;

                            this.paramDgv.Columns[colIndex].Visible = true;
                            this.paramDgv.Columns[groupColumns[ParamDgvColumnType.ReferenceValue].Index].Visible = true;
                            this.paramDgv.Columns[groupColumns[ParamDgvColumnType.LimitOff].Index].Visible = true;
                            this.paramDgv.Columns[groupColumns[ParamDgvColumnType.Mean].Index].Visible = true;
                            this.paramDgv.Columns[groupColumns[ParamDgvColumnType.SD].Index].Visible = true;
                        }
                    }
                }
            }
            finally
            {
                // Attached again here, so after this method both handlers are live whatever the
                // path.
                paramDgv.CellValueChanged += OnparamDgv_CellValueChanged;
                paramDgv.CellEnter += OnParamDgv_CellEnter;
            }
        }

        /// <summary>
        /// Base defaults first, then CRP values: Normal level, automatic sample mode, whole blood,
        /// the CRP analyse mode and the channels the service lists for the CRP series.
        /// </summary>
        protected override void InitDefaultModel()
        {
            base.InitDefaultModel();

            this.DefaultModel.QCMaterialInfo.Level = Quavito.Hematology.CommonTypes.QCMaterialLevel.Normal;
            this.DefaultModel.QCCountInfo.SampleMode = SampleMode.Auto;
            this.DefaultModel.QCCountInfo.BloodMode = Quavito.Hematology.CommonTypes.BloodMode.WholeBlood;
            this.DefaultModel.QCCountInfo.AnalyzeMode = DictionaryServiceOP.AnalyzeModeWords.CRP;
            // The service's channel list is cast element by element to the CommonTypes channel
            // enum.
            this.DefaultModel.Channels = ClientServiceOP.Instance.QCManagementService.GetCRPSerialQCCountChannel().Select(p => (Quavito.Hematology.CommonTypes.CountChannelType)p).ToList();

            // Empty dictionaries rather than null, so a default model reaches RefreshChannel with
            // no reference limits or ranges.
            this.DefaultModel.RefLimits = new Dictionary<Quavito.Hematology.CommonTypes.CountChannelType, IList<QCParamRefLimit>>();
            this.DefaultModel.ParamRanges = new Dictionary<Quavito.Hematology.CommonTypes.CountChannelType, IList<QCParamVariableRange>>();
        }

        protected override void InitLevel()
        {
            // Only the Normal and Abnormal levels are offered in the level combo.
            this.colLevel.Items.Add(QCHelper.GetLevelStr(QCMaterialLevel.Normal));
            this.colLevel.Items.Add(QCHelper.GetLevelStr(QCMaterialLevel.Abnormal));
        }

        /// <summary>
        /// Returns true when the row's sample ID may be saved. On failure it shows a tip on the
        /// cell, makes it current and starts editing.
        /// </summary>
        protected override bool ValidateSampleId(DataGridViewRow row)
        {
            // Rows without a tag pass an empty identifier.
            string identifier = row.Tag != null ? ((QCSetTag)row.Tag).Identifier : string.Empty;
            // Rejected when the cell is editable and is empty, whitespace or "0" after trimming
            // ("00" passes), or when the service reports the same sample ID on another QC channel.
            // The duplicate check also runs on read-only cells.
            if ((!row.Cells[this.colSampleID.Name].ReadOnly && (row.Cells[this.colSampleID.Name].Value == null || string.IsNullOrEmpty(row.Cells[this.colSampleID.Name].Value.ToString().Trim()) || row.Cells[this.colSampleID.Name].Value.ToString().Trim() == "0"))
                || (row.Cells[this.colSampleID.Name].Value != null
                    && ClientServiceOP.Instance.QCManagementService.IVDDiffQCChannelHasSameSampleId(
                        row.Cells[this.colSampleID.Name].Value.ToString(), InstrumentQCChannelType.CRP, identifier)))
            {
                // The tip is anchored on the sample-ID cell of the failing row.
                MRMsgTipsHelp.Instance.ShowTips(this.fileDgv, this.colSampleID.Index, row.Index, ResManager.GetStrOrId("IDS_INVALID_INPUT"));

                // On failure, focus moves to the sample-ID cell and editing begins.
                this.fileDgv.CurrentCell = this.fileDgv[this.colSampleID.Index, row.Index];
                this.fileDgv.BeginEdit(true);
                return false;
            }
            // Reached only when neither the emptiness check nor the duplicate check rejected the
            // row.
            return true;
        }

        /// <summary>
        /// Returns the channels whose in-use box is checked, in grid row order.
        /// </summary>
        protected override CountChannelType[] GetChannels()
        {
            List<CountChannelType> channels = new List<CountChannelType>();
            foreach (DataGridViewRow row in this.paramDgv.Rows)
            {
                // A null check value counts as unchecked. Channels are returned in grid row order.
                if (row.Cells[this.colChannelUse.Name].Value != null && (bool)row.Cells[this.colChannelUse.Name].Value)
                {
                    // The channel comes from the Tag, not from the displayed name.
                    channels.Add((CountChannelType)row.Cells[this.colChannel.Name].Tag);
                }
            }
            return channels.ToArray();
        }
        /// <summary>
        /// After the base handling, parses the selected row's lot number through the QC service
        /// and, when parsing succeeds, fills sample ID, LIS code and level from it.
        /// </summary>
        protected override void TryParseAndAutoSetFile()
        {
            // Declared outside the try so the finally block can log it.
            QCLotNoParserResultInfo parserResult = null;
            string lotNo = string.Empty;
            try
            {
                // Base runs first. Any non-critical exception is logged and swallowed; critical
                // ones are rethrown.
                base.TryParseAndAutoSetFile();

                // With no selected row there is nothing to fill.
                DataGridViewSelectedRowCollection rowCollection = this.fileDgv.SelectedRows;
                if (rowCollection == null || rowCollection.Count <= 0)
                {
                    return;
                }
                DataGridViewRow currentRow = rowCollection[0];
                // The lot cell value is cast to string; an empty lot stops here.
                lotNo = (string)currentRow.Cells[this.colLotNo.Name].Value;
                if (string.IsNullOrEmpty(lotNo))
                {
                    return;
                }
                // The parse result carries a validity flag per part, all logged in the finally
                // block.
                parserResult = ClientServiceOP.Instance.QCManagementService.ParserQCLotNo(lotNo);
                // Cells change only when parsing succeeds. A typed sample ID is overwritten by the
                // parsed one.
                if (parserResult != null && parserResult.IsParserOK)
                {
                    // Sample ID and LIS code are written together only when the summary has a user
                    // identifier.
                    if (parserResult.Summary != null && parserResult.Summary.QCUserIdentifier != null)
                    {
                        currentRow.Cells[this.colSampleID.Name].Value = parserResult.Summary.QCUserIdentifier.SampleID;
                        currentRow.Cells[this.colLisCode.Name].Value = parserResult.Summary.QCUserIdentifier.LisID;
                    }
                    if (parserResult.Summary != null && parserResult.Summary.QCMaterialInfo != null)
                    {
                        // GetLevelStr produces the same strings InitLevel put in the combo, so the
                        // parsed level matches an existing item.
                        currentRow.Cells[this.colLevel.Name].Value = QCHelper.GetLevelStr(parserResult.Summary.QCMaterialInfo.Level);
                    }
                }
            }
            catch (Exception e)
            {
                // Every exception is logged before deciding whether to rethrow.
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                // Critical exceptions are rethrown after logging; all others end the method
                // quietly.
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
            finally
            {
                // Runs on every path once the parser has been called, so each validity flag is
                // logged.
                if (parserResult != null)
                {
                    // One trace line with all eight parse flags.
                    GenericLogger<TraceLogger>.RecordInfo(
                        @"QCLJSetCrp.TryParseAndAutoSetFile: parserOK is {0}, supportInstrumentTypeValid is {1}, lengthvalid is {2}, codeValid is {3}, levelValid is {4}, monthValid is {5}, yearValid is {6}, otherInfoValid is {7}",
                        parserResult.IsParserOK,
                        parserResult.IsSupportInstrumentTypes,
                        parserResult.IsLengthValid,
                        parserResult.IsCodeValid,
                        parserResult.IsLevelValid,
                        parserResult.IsMonthValid,
                        parserResult.IsYearValid,
                        parserResult.IsOtherInfoValid);
                }
            }
        }

        /// <summary>
        /// Reads reference value and limit per channel into QCParamRefLimit arrays, converting a
        /// percentage limit back to an absolute value. Whether an empty channel is kept depends on
        /// the bool markers that InitParamDgv and RefreshChannel leave in the ReferenceValue Tags.
        /// </summary>
        protected override Dictionary<CountChannelType, QCParamRefLimit[]> GetRefLimits()
        {
            // Commits the cell being edited so its text is included.
            paramDgv.EndEdit();
            // Result keyed by channel; a channel absent from it has no reference limits to save.
            Dictionary<CountChannelType, QCParamRefLimit[]> channelRefLimits = new Dictionary<CountChannelType, QCParamRefLimit[]>();
            // Reused for the reference cell and then the limit cell of each group.
            DataGridViewCell cell = null;
            int groupCount = GroupColumns.Count;
            foreach (DataGridViewRow row in this.paramDgv.Rows)
            {
                // Starts true and is ANDed with each visible group's marker. Example: groups 1 and
                // 2 visible, a row whose channel was loaded from RefLimits and has parameters in
                // both, all cells cleared: both Tags are true, so the channel is kept with an
                // empty array.
                bool channelRefSet = true;
                List<QCParamRefLimit> paramRefLimits = new List<QCParamRefLimit>();
                for (int i = 0; i < groupCount; i++)
                {
                    Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumns = GroupColumns[i];
                    // A hidden group is skipped for both the value read and the marker check.
                    if (!groupColumns[ParamDgvColumnType.ParamName].Visible)
                    {
                        continue;
                    }
                    int colIndex = groupColumns[ParamDgvColumnType.ParamName].Index;
                    string paramName = (string)row.Cells[colIndex].Tag;
                    if (!string.IsNullOrEmpty(paramName))
                    {
                        // Both fields start null and stay null when their cell is empty or does
                        // not parse.
                        QCParamRefLimit refLimit = new QCParamRefLimit() { ParamName = paramName, RefValue = null, Limit = null };
                        double value = default(double);
                        cell = row.Cells[groupColumns[ParamDgvColumnType.ReferenceValue].Index];
                        // Text that does not parse becomes null. A parameter with both reference
                        // and limit null is left out.
                        if (cell.Value != null && double.TryParse(cell.Value.ToString(), out value))
                        {
                            // The parsed reference value; also compared with the RefLimitRecord
                            // below in percent mode.
                            refLimit.RefValue = value;
                        }
                        double limitValue = default(double);
                        cell = row.Cells[groupColumns[ParamDgvColumnType.LimitOff].Index];
                        if (cell.Value != null && double.TryParse(cell.Value.ToString(), out limitValue))
                        {
                            // 界面是可写入的偏差值
                            if (LimitIsSD)
                            {
                                // In SD mode the typed limit is already absolute and is saved as
                                // it is.
                                refLimit.Limit = limitValue;
                            }
                            else
                            {
                                // In percent mode the cell shows a CV, but Limit is saved as an
                                // absolute value. If the reference value and the CV text still
                                // equal what RefreshChannel loaded, the SD saved earlier is reused
                                // instead of being recomputed from the formatted CV. Example:
                                // record RefValue 20, CVValue "5.0", SDValue 1.03. If the cell
                                // still shows "5.0" and ref is still 20, Limit is 1.03. If ref has
                                // changed to 21, then 21 and 5.0 go through ConvertValue.
                                RefLimitRecord refLimitRecord = (RefLimitRecord)cell.Tag;
                                // The Tag is null for limits typed or imported after the last grid
                                // rebuild, which sends them to the conversion branch.
                                if (refLimitRecord != null
                                    && refLimitRecord.RefValue == refLimit.RefValue && refLimitRecord.CVValue == cell.Value.ToString().Trim())
                                {
                                    refLimit.Limit = refLimitRecord.SDValue;
                                }
                                else
                                {
                                    // The base ConvertValue turns the reference value and typed CV
                                    // into the saved limit using QCLimitMagnify.TwoSD.
                                    refLimit.Limit = ConvertValue(
                                        refLimit.RefValue,
                                        limitValue,
                                        QCLimitMagnify.TwoSD);
                                }
                            }
                        }

                        // A parameter with neither a reference value nor a limit is not added.
                        if (refLimit.RefValue != null || refLimit.Limit != null)
                        {
                            // Each saved entry carries the parameter's current non-null unit.
                            refLimit.Unit = ParamUnitMannager.Instace.GetCurrentNotNullParamUnit(paramName);
                            paramRefLimits.Add(refLimit);
                        }
                    }
                    // InitParamDgv sets this Tag to false, and leaves it unset in a group with
                    // no parameter in this row. It becomes true only after RefreshChannel finds
                    // this channel in model.RefLimits.
                    channelRefSet &= true.Equals(row.Cells[groupColumns[ParamDgvColumnType.ReferenceValue].Index].Tag);
                }
                // A channel is added when every visible group's ReferenceValue Tag is true or when
                // at least one parameter has a value. A loaded channel whose cells were all
                // cleared is therefore kept with an empty array. A channel that was never loaded
                // and is still empty is left out.
                if (channelRefSet || paramRefLimits.Count > 0)
                {
                    // The channel key is read from the channel cell's Tag.
                    channelRefLimits.Add((CountChannelType)row.Cells[this.colChannel.Name].Tag, paramRefLimits.ToArray());
                }
            }
            // A channel that was never loaded and has no values is absent from the result.
            return channelRefLimits;
        }

        /// <summary>
        /// Reads Mean and SD per channel into QCParamVariableRange arrays. Empty channels are kept
        /// or dropped by the same marker rule as GetRefLimits, using the Mean cells' Tags.
        /// </summary>
        protected override Dictionary<CountChannelType, QCParamVariableRange[]> GetParamRanges()
        {
            // Commits the cell being edited so its text is included.
            paramDgv.EndEdit();
            // Result keyed by channel, like GetRefLimits.
            Dictionary<CountChannelType, QCParamVariableRange[]> paramRanges = new Dictionary<CountChannelType, QCParamVariableRange[]>();
            int groupCount = GroupColumns.Count;
            foreach (DataGridViewRow row in this.paramDgv.Rows)
            {
                // Starts true and is ANDed with each visible group's Mean marker.
                bool channelManuSet = true;
                List<QCParamVariableRange> variableRanges = new List<QCParamVariableRange>();
                for (int i = 0; i < groupCount; i++)
                {
                    Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumns = GroupColumns[i];
                    if (!groupColumns[ParamDgvColumnType.ParamName].Visible)
                    {
                        continue;
                    }
                    int colIndex = groupColumns[ParamDgvColumnType.ParamName].Index;
                    string paramName = (string)row.Cells[colIndex].Tag;
                    if (!string.IsNullOrEmpty(paramName))
                    {
                        // Mean and SD start unset and are set only when their cell text parses.
                        QCParamVariableRange range = new QCParamVariableRange() { Name = paramName };
                        double value = default(double);
                        colIndex = groupColumns[ParamDgvColumnType.Mean].Index;
                        if (row.Cells[colIndex].Value != null && double.TryParse(row.Cells[colIndex].Value.ToString(), out value))
                        {
                            // The parsed Mean.
                            range.Mean = value;
                        }
                        double sdValue = default(double);
                        colIndex = groupColumns[ParamDgvColumnType.SD].Index;
                        if (row.Cells[colIndex].Value != null && double.TryParse(row.Cells[colIndex].Value.ToString(), out sdValue))
                        {
                            // The parsed SD is stored as typed; no percentage conversion applies
                            // to this pair.
                            range.SD = sdValue;
                        }

                        // A parameter with both Mean and SD null or unparseable is left out.
                        if (range.Mean != null || range.SD != null)
                        {
                            // Each saved range carries the parameter's current non-null unit.
                            range.Unit = ParamUnitMannager.Instace.GetCurrentNotNullParamUnit(paramName);
                            variableRanges.Add(range);
                        }
                    }

                    // Same rule as GetRefLimits, using the Mean cell's Tag, which RefreshChannel
                    // sets for channels found in model.ParamRanges.
                    channelManuSet &= true.Equals(row.Cells[groupColumns[ParamDgvColumnType.Mean].Index].Tag);
                }

                if (channelManuSet || variableRanges.Count > 0)
                {
                    // A loaded channel whose cells were all cleared is kept with an empty array.
                    paramRanges.Add((CountChannelType)row.Cells[this.colChannel.Name].Tag, variableRanges.ToArray());
                }
            }
            return paramRanges;
        }

        /// <summary>
        /// Rebuilds the grid for the channel type and analyse mode, then writes the model's enabled
        /// channels, reference limits and ranges into it. Writes go to row cells by group, and each
        /// loaded channel gets true markers so GetRefLimits and GetParamRanges keep it even when
        /// emptied later.
        /// </summary>
        protected override void RefreshChannel(QCLJSetModel model, bool readOnly, InstrumentQCChannelType qcChannelType, string analyseMode)
        {
            // Read-only state is set first. InitParamDgv then rebuilds the rows, so any unsaved
            // edits in the grid are lost.
            SetReadOnlyStatus(readOnly);

            // The rebuild clears every value and Tag, so the writes below start from empty rows.
            this.InitParamDgv(qcChannelType, analyseMode);
            try
            {
                // With no model, the rebuilt rows stay empty and enabled.
                if (model == null)
                {
                    return;
                }

                // Handlers are detached, so formatting is applied explicitly below.
                this.paramDgv.CellValueChanged -= OnparamDgv_CellValueChanged;
                // InitParamDgv has already attached both handlers again, so they are detached once
                // more for the writes below.
                this.paramDgv.CellEnter -= OnParamDgv_CellEnter;

                int groupCount = GroupColumns.Count;
                // One pass per channel row built by InitParamDgv.
                foreach (DataGridViewRow row in this.paramDgv.Rows)
                {
                    // The channel key written by InitParamDgv.
                    CountChannelType channelType = (CountChannelType)row.Cells[this.colChannel.Name].Tag;
                    if (model.Channels != null)
                    {
                        // If Channels is null, every row keeps the enabled flag set by
                        // InitParamDgv.
                        row.Cells[this.colChannelUse.Name].Value = model.Channels.Contains((Quavito.Hematology.CommonTypes.CountChannelType)channelType);
                    }

                    // One pass per group; the name Tag decides which model entry fills the group.
                    for (int i = 0; i < groupCount; i++)
                    {
                        // Reset to null on every group pass, so each predicate captures this
                        // group's paramName.
                        Func<QCParamRefLimit, bool> predicat1 = null;
                        Func<QCParamVariableRange, bool> predicat2 = null;

                        Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumns = GroupColumns[i];
                        int colIndex = groupColumns[ParamDgvColumnType.ParamName].Index;
                        // Null for a group that has no parameter in this row.
                        string paramName = (string)row.Cells[colIndex].Tag;

                        // ref value and limit off
                        if (model.RefLimits != null && model.RefLimits.ContainsKey((Quavito.Hematology.CommonTypes.CountChannelType)channelType))
                        {
                            // colIndex now points at the reference cell and is changed to the
                            // limit cell further down.
                            colIndex = groupColumns[ParamDgvColumnType.ReferenceValue].Index;
                            // Marked true as soon as the channel exists in RefLimits, even if this
                            // parameter has no entry.
                            row.Cells[colIndex].Tag = true;
                            // The model's limit list for this channel.
                            IList<QCParamRefLimit> limits = model.RefLimits[(Quavito.Hematology.CommonTypes.CountChannelType)channelType];

                            if (predicat1 == null)
                            {
                                predicat1 = p => p.ParamName == paramName;
                            }

                            // The first entry with the matching name is used.
                            QCParamRefLimit limit = limits.FirstOrDefault(predicat1);
                            if (limit != null)
                            {
                                // The loaded reference value, SD and formatted CV are kept in the
                                // LimitOff cell's Tag. GetRefLimits compares against them to
                                // decide whether to reuse the SD.
                                RefLimitRecord refLimitDis = new RefLimitRecord();
                                refLimitDis.RefValue = limit.RefValue;
                                // The model's reference value is written unformatted and formatted
                                // by the next call.
                                row.Cells[colIndex].Value = limit.RefValue;
                                // Flags false, false: neither a limit nor a Mean/SD cell, the same
                                // flags the CellValueChanged handler uses for a reference column.
                                this.FormatCellValue(paramName, row.Cells[colIndex], false, false);
                                // Yellow marks values whose status in the model is Modified.
                                row.Cells[colIndex].Style.BackColor = limit.RefStatus == QCParamRefLimitStatus.Modified ? Color.Yellow : row.DefaultCellStyle.BackColor;
                                // The record keeps the absolute limit from the model.
                                refLimitDis.SDValue = limit.Limit;
                                // The formatted CV text of this reference value and limit, later
                                // compared as trimmed text by GetRefLimits.
                                refLimitDis.CVValue = GetFmtCVValue(limit.RefValue, limit.Limit);
                                colIndex = groupColumns[ParamDgvColumnType.LimitOff].Index;
                                // The record goes in the limit cell's Tag, not the reference
                                // cell's, whose Tag holds the bool marker.
                                row.Cells[colIndex].Tag = refLimitDis;
                                // The displayed limit follows LimitMagnify; the Tag keeps the
                                // absolute SD.
                                row.Cells[colIndex].Value = QCTableHelper.GetDisPlayValue(limit.RefValue, limit.Limit, this.LimitMagnify);
                                // Flags true, false mark a limit column.
                                this.FormatCellValue(paramName, row.Cells[colIndex], true, false);
                                // Same Modified highlight rule, applied to the limit status.
                                row.Cells[colIndex].Style.BackColor = limit.LimitStatus == QCParamRefLimitStatus.Modified ? Color.Yellow : row.DefaultCellStyle.BackColor;
                            }
                        }

                        // Mean & SD
                        if (model.ParamRanges != null && model.ParamRanges.ContainsKey((Quavito.Hematology.CommonTypes.CountChannelType)channelType))
                        {
                            // Mean cell gets the marker as soon as the channel is a key in
                            // ParamRanges.
                            colIndex = groupColumns[ParamDgvColumnType.Mean].Index;
                            row.Cells[colIndex].Tag = true;
                            // The model's range list for this channel.
                            IList<QCParamVariableRange> ranges = model.ParamRanges[(Quavito.Hematology.CommonTypes.CountChannelType)channelType];

                            if (predicat2 == null)
                            {
                                predicat2 = p => p.Name == paramName;
                            }

                            // The first range with the matching name is used.
                            QCParamVariableRange range = ranges.FirstOrDefault(predicat2);
                            if (range != null)
                            {
                                row.Cells[groupColumns[ParamDgvColumnType.Mean].Index].Value = range.Mean;
                                // Flags false, true mark a Mean or SD column.
                                this.FormatCellValue(paramName, row.Cells[groupColumns[ParamDgvColumnType.Mean].Index], false, true);

                                row.Cells[groupColumns[ParamDgvColumnType.SD].Index].Value = range.SD;
                                // SD is formatted with the same flags as Mean.
                                this.FormatCellValue(paramName, row.Cells[groupColumns[ParamDgvColumnType.SD].Index], false, true);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Attached again on every path, including the early return for a null model.
                this.paramDgv.CellValueChanged += OnparamDgv_CellValueChanged;
                this.paramDgv.CellEnter += OnParamDgv_CellEnter;
            }
        }

        /// <summary>
        /// Returns false on the first bad pair, after showing a tip on that cell; the current cell
        /// is not moved.
        /// </summary>
        protected override bool ValidateParam()
        {
            int groupCount = GroupColumns.Count;
            foreach (DataGridViewRow row in this.paramDgv.Rows)
            {
                for (int i = 0; i < groupCount; i++)
                {
                    Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumns = GroupColumns[i];
                    // Hidden groups are not checked.
                    if (!groupColumns[ParamDgvColumnType.ParamName].Visible)
                    {
                        continue;
                    }
                    int colIndex = groupColumns[ParamDgvColumnType.ParamName].Index;
                    // The name cell's Value is set only for rows with a parameter at this
                    // position, so empty groups in a visible column are skipped.
                    if (row.Cells[colIndex].Value != null)
                    {
                        int refColIndex = groupColumns[ParamDgvColumnType.ReferenceValue].Index;
                        int limitColIndex = groupColumns[ParamDgvColumnType.LimitOff].Index;
                        // Entries are paired: if either the reference value or the limit has a
                        // value, both must parse. For example, ref "12" with an empty limit shows
                        // the tip on the limit cell. The first failure stops validation.
                        if (row.Cells[refColIndex].Value != null || row.Cells[limitColIndex].Value != null)
                        {
                            DataGridViewCell cell = row.Cells[refColIndex];
                            double value = default(double);
                            // A null or unparseable reference value fails even when only the limit
                            // was typed.
                            if (cell.Value == null || !double.TryParse(cell.Value.ToString().Trim(), out value))
                            {
                                MRMsgTipsHelp.Instance.ShowTips(this.paramDgv, refColIndex, cell.RowIndex, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                                return false;
                            }

                            // The limit cell is checked only after the reference value passed.
                            cell = row.Cells[limitColIndex];
                            if (cell.Value == null || !double.TryParse(cell.Value.ToString().Trim(), out value))
                            {
                                // Tip on the limit cell, for example a reference value "12" with
                                // the limit left empty.
                                MRMsgTipsHelp.Instance.ShowTips(this.paramDgv, limitColIndex, cell.RowIndex, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                                return false;
                            }
                        }

                        int meanColIndex = groupColumns[ParamDgvColumnType.Mean].Index;
                        int sdColIndex = groupColumns[ParamDgvColumnType.SD].Index;
                        // Same pairing rule for Mean and SD.
                        if (row.Cells[meanColIndex].Value != null || row.Cells[sdColIndex].Value != null)
                        {
                            DataGridViewCell cell = row.Cells[meanColIndex];
                            double value = default(double);
                            // Mean must parse whenever either cell of the pair has a value.
                            if (cell.Value == null || !double.TryParse(cell.Value.ToString().Trim(), out value))
                            {
                                MRMsgTipsHelp.Instance.ShowTips(this.paramDgv, meanColIndex, cell.RowIndex, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                                return false;
                            }

                            cell = row.Cells[sdColIndex];
                            // SD checked second, so a bad Mean is reported before a bad SD.
                            if (cell.Value == null || !double.TryParse(cell.Value.ToString().Trim(), out value))
                            {
                                MRMsgTipsHelp.Instance.ShowTips(this.paramDgv, sdColIndex, cell.RowIndex, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                                return false;
                            }
                        }
                    }
                }
            }

            // Every visible pair in every row passed or was empty on both sides.
            return true;
        }

        /// <summary>
        /// Switches every shown limit to the current LimitMagnify without reloading the model, then
        /// runs the CellValueChanged handler on each converted cell so it is reformatted.
        /// </summary>
        protected override void RefreshDisplyValue()
        {
            // The header changes first to match the new display mode.
            this.RefrushLimitOffColumnHeader();
            // Three with the current GroupColumns.
            int groupCount = GroupColumns.Count;
            foreach (DataGridViewRow row in this.paramDgv.Rows)
            {
                for (int i = 0; i < groupCount; i++)
                {
                    Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumns = GroupColumns[i];
                    // Only visible groups whose name cell has a value in this row are converted.
                    if (groupColumns[ParamDgvColumnType.ParamName].Visible && row.Cells[groupColumns[ParamDgvColumnType.ParamName].Index].Value != null)
                    {
                        // Each limit is converted from its current display to LimitMagnify. The
                        // RefLimitRecord in the Tag stays as it is.
                        double? refValue = this.GetCellValue(row.Cells[groupColumns[ParamDgvColumnType.ReferenceValue].Index]);
                        // Both values are read from what the cells show now, so the conversion
                        // starts from the previous display mode.
                        double? limit = this.GetCellValue(row.Cells[groupColumns[ParamDgvColumnType.LimitOff].Index]);
                        // 需要显示的值
                        row.Cells[groupColumns[ParamDgvColumnType.LimitOff].Index].Value = ConvertValue(refValue, limit, LimitMagnify);
                        // 主动将数值转换时，这个值也要刷新
                        OnparamDgv_CellValueChanged(null, new DataGridViewCellEventArgs(groupColumns[ParamDgvColumnType.LimitOff].Index, row.Index));
                    }
                }
            }
        }

        /// <summary>
        /// Reacts only to a change in the file grid's analyse-mode column: reloads the stored model
        /// for the new mode and enables every row when no Saa1 or Crp1 channel is stored.
        /// </summary>
        protected override void OnAnalyzeModeChanged(object sender, EventArgs e)
        {
            // The current cell identifies both the row and whether the change came from the
            // analyse-mode column.
            DataGridViewCell cell = this.fileDgv.CurrentCell;
            // Changes in other columns, or with no current cell, are ignored.
            if (cell == null || cell.ColumnIndex != this.colAnalyseMode.Index)
            {
                return;
            }

            // Uses the edited value so a combo choice not yet committed takes effect.
            string formatStr = cell.EditedFormattedValue == null ? string.Empty : cell.EditedFormattedValue.ToString();
            // Converts the display string to the analyse-mode key the service expects.
            string analyseMode = UIHelper.GetAnalyseMode(formatStr);
            DataGridViewRow row = this.fileDgv.Rows[cell.RowIndex];
            // QC channel type of the edited row, passed to RefreshChannel for the rebuild.
            InstrumentQCChannelType qcChannelType = GetQCSetModeQCChannelType(row);
            // The in-use cell's read-only state decides whether the parameter grid is editable.
            bool readOnly = row.Cells[this.colUse.Name].ReadOnly;

            // Reloads the stored model. Edits in the parameter grid that have not been saved are
            // replaced.
            QCLJSetModel model = ClientServiceOP.Instance.QCManagementService.GetCurrentLJQCSetModel();

            // Rebuilds the rows for the new mode and fills them from the stored model.
            this.RefreshChannel(model, readOnly, qcChannelType, analyseMode);

            // The two channels checked in the stored model's enabled list.
            var saaChannels = new[] { Quavito.Hematology.CommonTypes.CountChannelType.Saa1, Quavito.Hematology.CommonTypes.CountChannelType.Crp1 };
            // If the stored model enables neither Saa1 nor Crp1, every row is enabled.
            bool exist = (model != null && model.Channels != null && model.Channels.Any(p => saaChannels.Contains(p)));
            // With neither channel stored as enabled, the flags RefreshChannel wrote are
            // overridden.
            if (!exist)
            {
                foreach (DataGridViewRow r in this.paramDgv.Rows)
                {
                    // Every row is enabled.
                    r.Cells[this.colChannelUse.Name].Value = true;
                }
            }
        }

        /// <summary>
        /// InitParamDgv calls it with false before showing the groups that are needed.
        /// </summary>
        private void SetVisible(bool visibleFalse)
        {
            // Sets all fifteen group columns to the given value. The channel and in-use columns
            // are not changed.
            this.paramDgv.Columns[this.colParam1.Index].Visible = visibleFalse;
            this.paramDgv.Columns[this.colValue1.Index].Visible = visibleFalse;
            this.paramDgv.Columns[this.colSD1.Index].Visible = visibleFalse;
            this.paramDgv.Columns[this.colSetValue1.Index].Visible = visibleFalse;
            this.paramDgv.Columns[this.colSetSD1.Index].Visible = visibleFalse;
            this.paramDgv.Columns[this.colParam2.Index].Visible = visibleFalse;
            this.paramDgv.Columns[this.colValue2.Index].Visible = visibleFalse;
            this.paramDgv.Columns[this.colSD2.Index].Visible = visibleFalse;
            this.paramDgv.Columns[this.colSetValue2.Index].Visible = visibleFalse;
            this.paramDgv.Columns[this.colSetSD2.Index].Visible = visibleFalse;
            this.paramDgv.Columns[this.colParam3.Index].Visible = visibleFalse;
            this.paramDgv.Columns[this.colValue3.Index].Visible = visibleFalse;
            this.paramDgv.Columns[this.colSD3.Index].Visible = visibleFalse;
            this.paramDgv.Columns[this.colSetValue3.Index].Visible = visibleFalse;
            this.paramDgv.Columns[this.colSetSD3.Index].Visible = visibleFalse;
        }

        /// <summary>
        /// Applies the read-only state to the parameter grid and the sync button while the file
        /// grid's row validation is detached.
        /// </summary>
        private void SetReadOnlyStatus(bool readOnly)
        {
            try
            {
                // File-row validation is detached while these flags change.
                this.fileDgv.RowValidating -= OnfileDgv_RowValidating;

                // Grid-wide read-only; the column settings below keep some columns read-only even
                // when this is false.
                this.paramDgv.ReadOnly = readOnly;
                // The channel column is read-only in both states.
                this.colChannel.ReadOnly = true;
                // Only group 1's name column is set here. Name cells of groups 2 and 3 are made
                // read-only cell by cell in InitParamDgv.
                this.colParam1.ReadOnly = true;
                this.btnSync.Enabled = !readOnly;//只读权限管理一致，状态与界面绑定，视觉直观

            }
            finally
            {
                // Row validation is attached again even if a setter throws.
                this.fileDgv.RowValidating += OnfileDgv_RowValidating;
            }
        }

        /// <summary>
        /// Sets the three limit headers from LimitIsSD; called when rows are rebuilt and when the
        /// display mode changes.
        /// </summary>
        private void RefrushLimitOffColumnHeader()
        {
            // The header shows whether the limit column holds absolute values or percentages.
            string text = this.LimitIsSD ? ResManager.GetStrOrId("IDS_QC_LIMIT_ABS") : ResManager.GetStrOrId("IDS_QC_LIMIT_PER");

            // All three limit columns get the same header.
            this.colSD1.HeaderText = text;
            this.colSD2.HeaderText = text;
            this.colSD3.HeaderText = text;
        }

        /// <summary>
        /// Reformats an edited value cell for its row's parameter using the base FormatCellValue.
        /// </summary>
        private void OnparamDgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores header events. RefreshDisplyValue also calls this handler with a null
            // sender.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            // Only the twelve value columns are reformatted. Cells in a group with no parameter
            // for this row are skipped.
            if (e.ColumnIndex == this.colValue1.Index
                    || e.ColumnIndex == this.colSD1.Index
                    || e.ColumnIndex == this.colSetValue1.Index
                    || e.ColumnIndex == this.colSetSD1.Index
                    || e.ColumnIndex == this.colValue2.Index
                    || e.ColumnIndex == this.colSD2.Index
                    || e.ColumnIndex == this.colSetValue2.Index
                    || e.ColumnIndex == this.colSetSD2.Index
                    || e.ColumnIndex == this.colValue3.Index
                    || e.ColumnIndex == this.colSD3.Index
                    || e.ColumnIndex == this.colSetValue3.Index
                    || e.ColumnIndex == this.colSetSD3.Index
                )
            {
                // Finds the group that owns the edited column.
                Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumn = GetGroupColumn(e.ColumnIndex);
                if (groupColumn == null)
                {
                    return;
                }
                // The parameter of this row in that group.
                string paramName = (string)this.paramDgv[groupColumn[ParamDgvColumnType.ParamName].Index, e.RowIndex].Tag;
                if (string.IsNullOrEmpty(paramName))
                {
                    return;
                }
                // The flags tell FormatCellValue whether the cell is a limit or a Mean/SD value; a
                // reference cell gets false for both.
                bool isLimitOffColumn = IsSpecificColumn(ParamDgvColumnType.LimitOff, e.ColumnIndex);
                bool isMeanOrSDValue = IsSpecificColumn(ParamDgvColumnType.Mean, e.ColumnIndex) || IsSpecificColumn(ParamDgvColumnType.SD, e.ColumnIndex);
                DataGridViewCell cell = this.paramDgv[e.ColumnIndex, e.RowIndex];
                // Formats the cell in place; formatting sets the Value, which can raise this event
                // again.
                this.FormatCellValue(paramName, cell, isLimitOffColumn, isMeanOrSDValue);
            }
        }

        /// <summary>
        /// Returns the group that owns the column, or null for the channel and in-use columns.
        /// </summary>
        private static Dictionary<ParamDgvColumnType, DataGridViewColumn> GetGroupColumn(int columnIndex)
        {
            // Linear scan over all groups and their five entries, matching on column Index.
            foreach (Dictionary<ParamDgvColumnType, DataGridViewColumn> dictionary in GroupColumns)
            {
                foreach (KeyValuePair<ParamDgvColumnType, DataGridViewColumn> entry in dictionary)
                {
                    // The first group containing the column is returned.
                    if (entry.Value.Index == columnIndex)
                    {
                        return dictionary;
                    }
                }
            }
            // No group owns the column, such as the channel or in-use column.
            return null;
        }

        /// <summary>
        /// Copies the selected row's in-use flag and group values to every other row.
        /// </summary>
        private void OnbtnSync_Click(object sender, EventArgs e)
        {
            // With FullRowSelect and MultiSelect off there is at most one selected row.
            if (this.paramDgv.SelectedRows.Count > 0)
            {
                int groupCount = GroupColumns.Count;
                // The source row; skipped by the loop below.
                DataGridViewRow tagRow = this.paramDgv.SelectedRows[0];
                // Values are copied by column position, so group i of the selected row goes to
                // group i of every other row even if the parameter names differ. Tags are not
                // copied, so each target keeps its own RefLimitRecord.
                foreach (DataGridViewRow row in this.paramDgv.Rows)
                {
                    if (row.Index != tagRow.Index)
                    {
                        // The in-use flag is copied too, so every target ends up enabled or
                        // disabled like the source.
                        row.Cells[this.colChannelUse.Name].Value = tagRow.Cells[this.colChannelUse.Name].Value;
                        for (int i = 0; i < groupCount; i++)
                        {
                            Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumns = GroupColumns[i];
                            int colIndex = groupColumns[ParamDgvColumnType.ReferenceValue].Index;
                            // Writes raise CellValueChanged when attached, so each copied value is
                            // reformatted for the target row's parameter.
                            row.Cells[colIndex].Value = tagRow.Cells[colIndex].Value;
                            colIndex = groupColumns[ParamDgvColumnType.LimitOff].Index;
                            row.Cells[colIndex].Value = tagRow.Cells[colIndex].Value;
                            colIndex = groupColumns[ParamDgvColumnType.Mean].Index;
                            row.Cells[colIndex].Value = tagRow.Cells[colIndex].Value;
                            colIndex = groupColumns[ParamDgvColumnType.SD].Index;
                            row.Cells[colIndex].Value = tagRow.Cells[colIndex].Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The base switches the limit display mode; the sender is passed through.
        /// </summary>
        private void OnbtnDisplayType_Click(object sender, EventArgs e)
        {
            // Switching is handled by the base with the clicked button as argument.
            this.SetQCLimitMagnify(sender);
        }

        /// <summary>
        /// Writes lot, date and level from the model into the file row and, when setRef is true,
        /// rebuilds the parameter grid for a matching analyse mode and fills reference values and
        /// limits from the model's Default entry.
        /// </summary>
        private bool HandleMqiFile(bool setRef, DataGridViewRow row, QCLJSetModel model)
        {
            // Returns false only for a null model or row. Otherwise it returns true, whether or
            // not reference values were imported.
            if (model == null || row == null)
            {
                return false;
            }

            // Lot number from the model's material info.
            row.Cells[this.colLotNo.Name].Value = model.QCMaterialInfo.LotNo;
            // Validity date from the model.
            row.Cells[this.colDate.Name].Value = model.QCMaterialInfo.ValidDate;
            // CRP specail
            row.Cells[this.colLevel.Name].Value = QCHelper.GetCrpLevelStr(model.QCMaterialInfo.Level);
            // Selects the file-number cell of the updated row.
            row.Cells[this.colFileNo.Name].Selected = true;
            // Rebuilding the grid discards every value and Tag already in it. The limits filled
            // below therefore have no RefLimitRecord, so in percent mode GetRefLimits converts
            // them from the displayed text.
            if (setRef)
            {
                // Analyse mode currently set in the row, used as the starting point for the
                // overlap search.
                string currentRowAnalyseMode = GetQCSetModeAnalyseMode(row);
                string adjustedAnalyseMode = GetAdjustedAnalyseMode(currentRowAnalyseMode, model);
                // The row's analyse-mode cell is written only when the search picked a different
                // mode.
                if (currentRowAnalyseMode != adjustedAnalyseMode)
                {
                    row.Cells[this.colAnalyseMode.Index].Value = adjustedAnalyseMode;
                }
                // The rebuild uses the adjusted mode, so the visible groups match the file's
                // parameters where possible.
                InitParamDgv(InstrumentQCChannelType.CRP, adjustedAnalyseMode);
            }
            // Imported values are read from the model under the Default key and matched by parameter
            // name to each visible group. Only reference value and limit are filled; Mean and SD
            // stay empty. model.QCMaterialInfo and model.RefLimits are dereferenced without null
            // checks.
            if (setRef && model.RefLimits.ContainsKey(Quavito.Hematology.CommonTypes.CountChannelType.Default))
            {

                // Only the Default-key entries are imported; other channel keys in the model are
                // ignored.
                IList<QCParamRefLimit> crpParamRefLimits = model.RefLimits[Quavito.Hematology.CommonTypes.CountChannelType.Default];
                int groupCount = GroupColumns.Count;
                foreach (DataGridViewRow r in this.paramDgv.Rows)
                {
                    for (int i = 0; i < groupCount; i++)
                    {
                        Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumns = GroupColumns[i];
                        if (!groupColumns[ParamDgvColumnType.ParamName].Visible)
                        {
                            continue;
                        }
                        int colIndex = groupColumns[ParamDgvColumnType.ParamName].Index;
                        string paramName = (string)r.Cells[colIndex].Tag;
                        if (!string.IsNullOrEmpty(paramName))
                        {
                            // First entry whose name matches the group's parameter.
                            QCParamRefLimit refLimit = crpParamRefLimits.FirstOrDefault(p => p.ParamName == paramName);
                            if (refLimit != null)
                            {
                                // The reference value is written as stored in the model.
                                r.Cells[groupColumns[ParamDgvColumnType.ReferenceValue].Index].Value = refLimit.RefValue;
                                // The limit is shown in the current LimitMagnify mode, the same
                                // way RefreshChannel shows it.
                                r.Cells[groupColumns[ParamDgvColumnType.LimitOff].Index].Value = QCTableHelper.GetDisPlayValue(refLimit.RefValue, refLimit.Limit, this.LimitMagnify);
                            }
                        }
                    }
                }
                // Selects the grid's first cell after filling.
                this.paramDgv[0, 0].Selected = true;
            }
            return true;
        }

        /// <summary>
        /// CRP文件读取时，可能会修改分析类型，获取文件中重合的项目数，如果没有重合，则修改为会重合的项目
        /// </summary>
        /// <param name="currentRowAnalyseMode"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        private string GetAdjustedAnalyseMode(string currentRowAnalyseMode, QCLJSetModel model)
        {
            // A null model leaves the current mode in place.
            if (model == null)
            {
                return currentRowAnalyseMode;
            }
            // The mode is kept if its parameters overlap the file's Default-key parameters. Otherwise
            // the first other mode in combo-list order with any overlap is chosen. If no mode
            // overlaps, or the file has no Default key, the mode is unchanged. Example: the current
            // mode shows {A, B}, the file holds {C}, and the list is [X, Y] where only Y shows C;
            // the result is Y.
            string adjustedAnalyseMode = currentRowAnalyseMode;
            // Without a Default key no search happens and the current mode is returned.
            if (model.RefLimits.ContainsKey(Quavito.Hematology.CommonTypes.CountChannelType.Default))
            {
                IList<QCParamRefLimit> crpParamRefLimits = model.RefLimits[Quavito.Hematology.CommonTypes.CountChannelType.Default];
                // Parameter names in the file, without duplicates.
                List<string> readFileImportCrpParams = crpParamRefLimits.Select(p => p.ParamName).Distinct().ToList();
                // Parameters the current mode would show across all CRP channels.
                List<string> currentRowAnalyseModeParams = this.GetCRPQCDisplayParamsByAnalyseMode(new[] { currentRowAnalyseMode });
                List<string> commonParams = readFileImportCrpParams.Intersect(currentRowAnalyseModeParams).ToList();
                if (commonParams.Count > 0)
                {
                    return adjustedAnalyseMode;
                }

                // Combo items are display strings and are converted back to mode keys with the
                // same UIHelper call as OnAnalyzeModeChanged.
                int count = this.colAnalyseMode.Items.Count;
                List<string> displayedAnalyseModeStrings = new List<string>();
                for (int i = 0; i < count; i++)
                {
                    displayedAnalyseModeStrings.Add(UIHelper.GetAnalyseMode(this.colAnalyseMode.Items[i].ToString()));
                }

                for (int i = 0; i < count; i++)
                {
                    string displayedAnalyseMode = displayedAnalyseModeStrings[i];
                    // The current mode was already checked above and is skipped here.
                    if (displayedAnalyseMode != currentRowAnalyseMode)
                    {
                        List<string> displayedAnalyseModeParams = this.GetCRPQCDisplayParamsByAnalyseMode(new[] { displayedAnalyseMode });
                        commonParams = readFileImportCrpParams.Intersect(displayedAnalyseModeParams).ToList();
                        if (commonParams.Count > 0)
                        {
                            adjustedAnalyseMode = displayedAnalyseMode;
                            // The first overlapping mode in combo order wins; later modes are not
                            // checked.
                            break;
                        }
                    }
                }
            }
            return adjustedAnalyseMode;
        }

        /// <summary>
        /// Lists every parameter the service shows for the given analyse modes on the CRP channel.
        /// </summary>
        private List<string> GetCRPQCDisplayParamsByAnalyseMode(string[] analyseModes)
        {
            if (analyseModes == null)
            {
                return new List<string>();
            }
            // Returns the display parameters per channel for the given modes.
            Dictionary<CountChannelType, string[]> supportParams = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParams(InstrumentQCChannelType.CRP, analyseModes);
            // Parameters of all channels are merged without duplicates. A null result gives an
            // empty list.
            return supportParams != null ? supportParams.SelectMany(p => p.Value).Distinct().ToList() : new List<string>();
        }

        /// <summary>
        /// Resets the entered column's digit setting to the parameter of the entered row.
        /// </summary>
        private void OnParamDgv_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Rows in the same column can hold different parameters, so the column's digit setting
            // is reapplied on every cell entry.
            if (e.ColumnIndex == this.colValue1.Index
                    || e.ColumnIndex == this.colSD1.Index
                    || e.ColumnIndex == this.colSetValue1.Index
                    || e.ColumnIndex == this.colSetSD1.Index
                    || e.ColumnIndex == this.colValue2.Index
                    || e.ColumnIndex == this.colSD2.Index
                    || e.ColumnIndex == this.colSetValue2.Index
                    || e.ColumnIndex == this.colSetSD2.Index
                    || e.ColumnIndex == this.colValue3.Index
                    || e.ColumnIndex == this.colSD3.Index
                    || e.ColumnIndex == this.colSetValue3.Index
                    || e.ColumnIndex == this.colSetSD3.Index
                )
            {
                Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumn = GetGroupColumn(e.ColumnIndex);
                if (groupColumn == null)
                {
                    return;
                }
                // The parameter of the entered row in that group; empty groups keep the current
                // setting.
                string paramName = (string)this.paramDgv[groupColumn[ParamDgvColumnType.ParamName].Index, e.RowIndex].Tag;
                if (string.IsNullOrEmpty(paramName))
                {
                    return;
                }
                bool isLimitOffColumn = IsSpecificColumn(ParamDgvColumnType.LimitOff, e.ColumnIndex);
                bool isMeanOrSDValue = IsSpecificColumn(ParamDgvColumnType.Mean, e.ColumnIndex) || IsSpecificColumn(ParamDgvColumnType.SD, e.ColumnIndex);
                // Every listed value column is an MRDataGridViewTextBoxColumn, so the cast yields
                // the column.
                this.SetDgvCellDigit(paramName, this.paramDgv.Columns[e.ColumnIndex] as MRDataGridViewTextBoxColumn, isLimitOffColumn, isMeanOrSDValue);
            }
        }

        /// <summary>
        /// The first group that contains the column decides the result. Columns outside the groups
        /// give false.
        /// </summary>
        private static bool IsSpecificColumn(ParamDgvColumnType columnType, int colIndex)
        {
            // Guards calls made while GroupColumns is null.
            if (GroupColumns == null)
            {
                return false;
            }
            foreach (Dictionary<ParamDgvColumnType, DataGridViewColumn> dictionary in GroupColumns)
            {
                foreach (KeyValuePair<ParamDgvColumnType, DataGridViewColumn> entry in dictionary)
                {
                    if (entry.Value.Index == colIndex)
                    {
                        // The role of the first matching entry decides the result.
                        return (columnType == entry.Key);
                    }
                }
            }
            return false;
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base cleanup runs after this control's own resources.
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Column order in AddRange sets the Index values that GroupColumns and the handlers
        /// compare against: channel, in-use, then three groups of five columns.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QCLJSetCrp));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            this.paramDgv = new CallanexDGV();
            this.btnSync = new MRButton();
            this.btnDisplayType = new MRButton();
            this.colChannel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colChannelUse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colParam1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue1 = new MRDataGridViewTextBoxColumn();
            this.colSD1 = new MRDataGridViewTextBoxColumn();
            this.colSetValue1 = new MRDataGridViewTextBoxColumn();
            this.colSetSD1 = new MRDataGridViewTextBoxColumn();
            this.colParam2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue2 = new MRDataGridViewTextBoxColumn();
            this.colSD2 = new MRDataGridViewTextBoxColumn();
            this.colSetValue2 = new MRDataGridViewTextBoxColumn();
            this.colSetSD2 = new MRDataGridViewTextBoxColumn();
            this.colParam3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue3 = new MRDataGridViewTextBoxColumn();
            this.colSD3 = new MRDataGridViewTextBoxColumn();
            this.colSetValue3 = new MRDataGridViewTextBoxColumn();
            this.colSetSD3 = new MRDataGridViewTextBoxColumn();
            this.pnlLimit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.paramDgv)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFile
            // 
            this.lblFile.Size = new System.Drawing.Size(101, 12);
            this.lblFile.Text = "IDS_QC_FILE_INFO";
            // 
            // pnlLimit
            // 
            this.pnlLimit.Controls.Add(this.btnDisplayType);
            this.pnlLimit.Controls.Add(this.btnSync);
            this.pnlLimit.Controls.Add(this.paramDgv);
            this.pnlLimit.Controls.SetChildIndex(this.paramDgv, 0);
            this.pnlLimit.Controls.SetChildIndex(this.btnSync, 0);
            this.pnlLimit.Controls.SetChildIndex(this.btnDisplayType, 0);
            this.pnlLimit.Controls.SetChildIndex(this.lblParam, 0);
            // 
            // lblParam
            // 
            this.lblParam.Location = new System.Drawing.Point(6, 16);
            this.lblParam.Size = new System.Drawing.Size(143, 12);
            this.lblParam.Text = "IDS_STATIC_QC_REF_LIMIT";
            // 
            // lblTips
            // 
            this.lblTips.Size = new System.Drawing.Size(209, 12);
            this.lblTips.Text = "IDS_QC_SETTING_DISABLE_REASON_NOTE";
            // 
            // paramDgv
            // 
            this.paramDgv.AllowUserToAddRows = false;
            this.paramDgv.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.paramDgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.paramDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colChannel,
            this.colChannelUse,
            this.colParam1,
            this.colValue1,
            this.colSD1,
            this.colSetValue1,
            this.colSetSD1,
            this.colParam2,
            this.colValue2,
            this.colSD2,
            this.colSetValue2,
            this.colSetSD2,
            this.colParam3,
            this.colValue3,
            this.colSD3,
            this.colSetValue3,
            this.colSetSD3});
            this.paramDgv.CrossHeadText = null;
            this.paramDgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.paramDgv.Identifier = null;
            this.paramDgv.Location = new System.Drawing.Point(0, 46);
            this.paramDgv.MultiSelect = false;
            this.paramDgv.Name = "paramDgv";
            this.paramDgv.PageRepeatPrint = false;
            this.paramDgv.PrintId = null;
            this.paramDgv.RowHeadersVisible = false;
            this.paramDgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.paramDgv.Size = new System.Drawing.Size(1635, 181);
            this.paramDgv.TabIndex = 0;
            this.paramDgv.UnifyUI = false;
            this.paramDgv.VirtualModeSortedColumn = null;
            this.paramDgv.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // btnSync
            // 
            this.btnSync.BackColor = System.Drawing.Color.Transparent;
            this.btnSync.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSync.BackgroundImage")));
            this.btnSync.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSync.ConstHeight = 34;
            this.btnSync.FlatAppearance.BorderSize = 0;
            this.btnSync.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnSync.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSync.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSync.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSync.Image = null;
            this.btnSync.Location = new System.Drawing.Point(836, 6);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(165, 34);
            this.btnSync.TabIndex = 1;
            this.btnSync.Text = "#同步至其它通道";
            this.btnSync.UseVisualStyleBackColor = false;
            this.btnSync.Click += new System.EventHandler(this.OnbtnSync_Click);
            // 
            // btnDisplayType
            // 
            this.btnDisplayType.BackColor = System.Drawing.Color.Transparent;
            this.btnDisplayType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDisplayType.BackgroundImage")));
            this.btnDisplayType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDisplayType.ConstHeight = 34;
            this.btnDisplayType.FlatAppearance.BorderSize = 0;
            this.btnDisplayType.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnDisplayType.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDisplayType.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDisplayType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDisplayType.Image = null;
            this.btnDisplayType.Location = new System.Drawing.Point(1022, 6);
            this.btnDisplayType.Name = "btnDisplayType";
            this.btnDisplayType.Size = new System.Drawing.Size(165, 34);
            this.btnDisplayType.TabIndex = 2;
            this.btnDisplayType.Text = "#按绝对值显示";
            this.btnDisplayType.UseVisualStyleBackColor = false;
            this.btnDisplayType.Click += new System.EventHandler(this.OnbtnDisplayType_Click);
            // 
            // colChannel
            // 
            this.colChannel.HeaderText = "通道";
            this.colChannel.Name = "colChannel";
            this.colChannel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colChannel.Width = 120;
            // 
            // colChannelUse
            // 
            this.colChannelUse.HeaderText = "启用";
            this.colChannelUse.Name = "colChannelUse";
            this.colChannelUse.Width = 120;
            // 
            // colParam1
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colParam1.DefaultCellStyle = dataGridViewCellStyle2;
            this.colParam1.HeaderText = "参数";
            this.colParam1.Name = "colParam1";
            this.colParam1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colValue1
            // 
            this.colValue1.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colValue1.AdvancedProperty.Minvalue = 0D;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colValue1.DefaultCellStyle = dataGridViewCellStyle3;
            this.colValue1.DisableImeMode = true;
            this.colValue1.HeaderText = "参考值";
            this.colValue1.MaxInputLength = 8;
            this.colValue1.Name = "colValue1";
            this.colValue1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colValue1.Width = 75;
            // 
            // colSD1
            // 
            this.colSD1.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSD1.AdvancedProperty.Minvalue = 0D;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colSD1.DefaultCellStyle = dataGridViewCellStyle4;
            this.colSD1.DisableImeMode = true;
            this.colSD1.HeaderText = "偏差限(#)";
            this.colSD1.MaxInputLength = 8;
            this.colSD1.Name = "colSD1";
            this.colSD1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSD1.Width = 125;
            // 
            // colSetValue1
            // 
            this.colSetValue1.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSetValue1.AdvancedProperty.Minvalue = 0D;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colSetValue1.DefaultCellStyle = dataGridViewCellStyle5;
            this.colSetValue1.DisableImeMode = true;
            this.colSetValue1.HeaderText = "Mean";
            this.colSetValue1.MaxInputLength = 8;
            this.colSetValue1.Name = "colSetValue1";
            this.colSetValue1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSetValue1.Width = 75;
            // 
            // colSetSD1
            // 
            this.colSetSD1.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSetSD1.AdvancedProperty.Minvalue = 0D;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colSetSD1.DefaultCellStyle = dataGridViewCellStyle6;
            this.colSetSD1.DisableImeMode = true;
            this.colSetSD1.HeaderText = "SD";
            this.colSetSD1.MaxInputLength = 8;
            this.colSetSD1.Name = "colSetSD1";
            this.colSetSD1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSetSD1.Width = 75;
            // 
            // colParam2
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colParam2.DefaultCellStyle = dataGridViewCellStyle7;
            this.colParam2.HeaderText = "参数2";
            this.colParam2.Name = "colParam2";
            this.colParam2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colValue2
            // 
            this.colValue2.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colValue2.AdvancedProperty.Minvalue = 0D;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colValue2.DefaultCellStyle = dataGridViewCellStyle8;
            this.colValue2.DisableImeMode = true;
            this.colValue2.HeaderText = "参考值2";
            this.colValue2.MaxInputLength = 8;
            this.colValue2.Name = "colValue2";
            this.colValue2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colValue2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colValue2.Width = 75;
            // 
            // colSD2
            // 
            this.colSD2.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSD2.AdvancedProperty.Minvalue = 0D;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colSD2.DefaultCellStyle = dataGridViewCellStyle9;
            this.colSD2.DisableImeMode = true;
            this.colSD2.HeaderText = "偏差限(#)2";
            this.colSD2.MaxInputLength = 8;
            this.colSD2.Name = "colSD2";
            this.colSD2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSD2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSD2.Width = 125;
            // 
            // colSetValue2
            // 
            this.colSetValue2.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSetValue2.AdvancedProperty.Minvalue = 0D;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colSetValue2.DefaultCellStyle = dataGridViewCellStyle10;
            this.colSetValue2.DisableImeMode = true;
            this.colSetValue2.HeaderText = "Mean2";
            this.colSetValue2.MaxInputLength = 8;
            this.colSetValue2.Name = "colSetValue2";
            this.colSetValue2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSetValue2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSetValue2.Width = 75;
            // 
            // colSetSD2
            // 
            this.colSetSD2.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSetSD2.AdvancedProperty.Minvalue = 0D;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colSetSD2.DefaultCellStyle = dataGridViewCellStyle11;
            this.colSetSD2.DisableImeMode = true;
            this.colSetSD2.HeaderText = "SD2";
            this.colSetSD2.MaxInputLength = 8;
            this.colSetSD2.Name = "colSetSD2";
            this.colSetSD2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSetSD2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSetSD2.Width = 75;
            // 
            // colParam3
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colParam3.DefaultCellStyle = dataGridViewCellStyle12;
            this.colParam3.HeaderText = "参数3";
            this.colParam3.Name = "colParam3";
            this.colParam3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colValue3
            // 
            this.colValue3.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colValue3.AdvancedProperty.Minvalue = 0D;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colValue3.DefaultCellStyle = dataGridViewCellStyle13;
            this.colValue3.DisableImeMode = true;
            this.colValue3.HeaderText = "参考值3";
            this.colValue3.MaxInputLength = 8;
            this.colValue3.Name = "colValue3";
            this.colValue3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colValue3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colValue3.Width = 75;
            // 
            // colSD3
            // 
            this.colSD3.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSD3.AdvancedProperty.Minvalue = 0D;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colSD3.DefaultCellStyle = dataGridViewCellStyle14;
            this.colSD3.DisableImeMode = true;
            this.colSD3.HeaderText = "偏差限(#)3";
            this.colSD3.MaxInputLength = 8;
            this.colSD3.Name = "colSD3";
            this.colSD3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSD3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSD3.Width = 125;
            // 
            // colSetValue3
            // 
            this.colSetValue3.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSetValue3.AdvancedProperty.Minvalue = 0D;
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle15.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle15.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colSetValue3.DefaultCellStyle = dataGridViewCellStyle15;
            this.colSetValue3.DisableImeMode = true;
            this.colSetValue3.HeaderText = "Mean3";
            this.colSetValue3.MaxInputLength = 8;
            this.colSetValue3.Name = "colSetValue3";
            this.colSetValue3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSetValue3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSetValue3.Width = 75;
            // 
            // colSetSD3
            // 
            this.colSetSD3.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSetSD3.AdvancedProperty.Minvalue = 0D;
            this.colSetSD3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle16.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle16.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle16.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle16.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colSetSD3.DefaultCellStyle = dataGridViewCellStyle16;
            this.colSetSD3.DisableImeMode = true;
            this.colSetSD3.HeaderText = "SD3";
            this.colSetSD3.MaxInputLength = 8;
            this.colSetSD3.Name = "colSetSD3";
            this.colSetSD3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSetSD3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // QCLJSetCrp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "QCLJSetCrp";
            this.pnlLimit.ResumeLayout(false);
            this.pnlLimit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.paramDgv)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
