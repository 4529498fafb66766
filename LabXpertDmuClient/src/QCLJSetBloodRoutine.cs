/*
 * Edits the QC settings of lots for the blood routine channel. It pairs the inherited file grid of
 * lots with a parameter grid, paramDgv, that lays parameters out in four side-by-side groups of
 * five columns: name, reference value, limit, mean and SD. RefreshChannel rebuilds the grid
 * through InitParamDgv and fills it from a model by matching parameter names. Entries the grid
 * cannot show are kept in a HideParamInfo on paramDgv.Tag. GetRefLimits, GetParamRanges and
 * ValidateParam walk the same group-by-row layout back out, and the save results get the hidden
 * entries appended. Lots can also be filled from a file on disk or from a download by lot number,
 * and both paths end in HandleMqiFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;
using System.IO;
using Quavito.Hematology.CustomControls;
using System.ComponentModel;
using Quavito.Hematology.Logger;
using System.Drawing;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using QCMaterialLevel = Quavito.Hematology.CommonTypes.QCMaterialLevel;
    /// <summary>
    /// Fills in the base class's overridable hooks for a panel that saves everything under the
    /// single CountChannelType.Default channel. The handlers that format cells, set digits and
    /// validate file rows are detached and reattached around every bulk change, so a maintainer
    /// adding a rebuild step should follow the same try/finally pattern.
    /// </summary>
    public class QCLJSetBloodRoutine : QCLJSetBase
    {
        /// <summary>
        /// Dispose releases this container only when it is not null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Parameter grid. Its Tag holds the HideParamInfo set by RefreshChannel or HandleMqiFile,
        /// and each of its cells carries a ParamDgvCellTag naming the parameter of that slot.
        /// </summary>
        protected CallanexDGV paramDgv;
        /// <summary>
        /// Switches how limits are shown. Its click calls SetQCLimitMagnify, and InitFileDgv sets
        /// its text from GetLimitMagnifyStr.
        /// </summary>
        private MRButton btnDisplayType;
        /// <summary>
        /// The twenty columns below form four groups of five, added to the grid in this order by
        /// InitializeComponent. So column index j belongs to group j / 5 and holds role j % 5.
        /// </summary>
        protected DataGridViewTextBoxColumn colParam1;
        /// <summary>
        /// Value columns are configured in InitializeComponent with input type DigitalOnly,
        /// Minvalue 0 and MaxInputLength 8. OnParamDgv_CellEnter also sets their allowed digits
        /// each time a cell is entered.
        /// </summary>
        protected MRDataGridViewTextBoxColumn colValue1;
        /// <summary>
        /// Despite the name, the colSD columns hold the limit (the LimitOff role), whose header and
        /// content switch between absolute and percentage display.
        /// </summary>
        protected MRDataGridViewTextBoxColumn colSD1;
        /// <summary>
        /// The colSetValue columns hold the Mean role and the colSetSD columns hold the SD role.
        /// Both come from FreshPreValue or a loaded model and are saved by GetParamRanges.
        /// </summary>
        protected MRDataGridViewTextBoxColumn colSetValue1;
        protected MRDataGridViewTextBoxColumn colSetSD1;
        protected DataGridViewTextBoxColumn colParam2;
        protected MRDataGridViewTextBoxColumn colValue2;
        protected MRDataGridViewTextBoxColumn colSD2;
        protected MRDataGridViewTextBoxColumn colSetValue2;
        protected MRDataGridViewTextBoxColumn colSetSD2;
        protected DataGridViewTextBoxColumn colParam3;
        protected MRDataGridViewTextBoxColumn colValue3;
        protected MRDataGridViewTextBoxColumn colSD3;
        protected MRDataGridViewTextBoxColumn colSetValue3;
        protected MRDataGridViewTextBoxColumn colSetSD3;
        protected DataGridViewTextBoxColumn colParam4;
        protected MRDataGridViewTextBoxColumn colValue4;
        protected MRDataGridViewTextBoxColumn colSD4;
        protected MRDataGridViewTextBoxColumn colSetValue4;
        protected MRDataGridViewTextBoxColumn colSetSD4;

        /// <summary>
        /// Static, so every instance shares the list built by the most recently run constructor.
        /// The static IsSpecificColumn reads the same list, so column indexes found here are taken
        /// from that latest build.
        /// </summary>
        protected static List<Dictionary<ParamDgvColumnType, DataGridViewColumn>> GroupColumns = new List<Dictionary<ParamDgvColumnType, DataGridViewColumn>>();

        /// <summary>
        /// Builds the designer controls, maps the columns into groups and prepares the grid. The
        /// order matters, because each step uses what the previous one created.
        /// </summary>
        public QCLJSetBloodRoutine()
        {
            // Must run first, because GroupColumns below stores the column objects it creates, and
            // every column field is null until it runs.
            InitializeComponent();
            // This overrides the Font scaling set in InitializeComponent, so the fixed column
            // widths are not rescaled.
            this.AutoScaleMode = AutoScaleMode.None;

            // Each dictionary maps the five roles of one group to its columns. The list order,
            // group one to four, is the order in which InitParamDgv fills parameters and in which
            // every other loop over GroupColumns visits them.
            GroupColumns = new List<Dictionary<ParamDgvColumnType, DataGridViewColumn>>()
            {
                CollectionAdditory.CreateDictionary<ParamDgvColumnType, DataGridViewColumn>(
                    ParamDgvColumnType.ParamName, this.colParam1,
                    ParamDgvColumnType.ReferenceValue, this.colValue1,
                    ParamDgvColumnType.LimitOff, this.colSD1,
                    ParamDgvColumnType.Mean, this.colSetValue1,
                    ParamDgvColumnType.SD, this.colSetSD1
                ),
                CollectionAdditory.CreateDictionary<ParamDgvColumnType, DataGridViewColumn>(
                ParamDgvColumnType.ParamName, this.colParam2,
                ParamDgvColumnType.ReferenceValue, this.colValue2,
                ParamDgvColumnType.LimitOff, this.colSD2,
                ParamDgvColumnType.Mean, this.colSetValue2,
                ParamDgvColumnType.SD, this.colSetSD2
                ),
                CollectionAdditory.CreateDictionary<ParamDgvColumnType, DataGridViewColumn>(
                ParamDgvColumnType.ParamName, this.colParam3,
                ParamDgvColumnType.ReferenceValue, this.colValue3,
                ParamDgvColumnType.LimitOff, this.colSD3,
                ParamDgvColumnType.Mean, this.colSetValue3,
                ParamDgvColumnType.SD, this.colSetSD3
                ),
                CollectionAdditory.CreateDictionary<ParamDgvColumnType, DataGridViewColumn>(
                ParamDgvColumnType.ParamName, this.colParam4,
                ParamDgvColumnType.ReferenceValue, this.colValue4,
                ParamDgvColumnType.LimitOff, this.colSD4,
                ParamDgvColumnType.Mean, this.colSetValue4,
                ParamDgvColumnType.SD, this.colSetSD4
                )
            };

            // The grid is prepared before CellEnter is attached, so setup does not raise the
            // handler.
            QCTableHelper.InitDataGridView(paramDgv);
            paramDgv.CellEnter += OnParamDgv_CellEnter;
        }

        /// <summary>
        /// Calls the base first, then gives every group the same header texts from resource IDs,
        /// replacing the design-time texts set in InitializeComponent.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            colParam1.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            colParam2.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            colParam3.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");
            colParam4.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PARAMETER");

            colValue1.HeaderText = ResManager.GetStrOrId("IDS_QC_REFERENCE");
            colValue2.HeaderText = ResManager.GetStrOrId("IDS_QC_REFERENCE");
            colValue3.HeaderText = ResManager.GetStrOrId("IDS_QC_REFERENCE");
            colValue4.HeaderText = ResManager.GetStrOrId("IDS_QC_REFERENCE");

            // The limit header text depends on the display mode, so it comes from the shared
            // helper.
            RefrushLimitOffColumnHeader();

            colSetValue1.HeaderText = ResManager.GetStrOrId("IDS_LJ_QC_Mean");
            colSetValue2.HeaderText = ResManager.GetStrOrId("IDS_LJ_QC_Mean");
            colSetValue3.HeaderText = ResManager.GetStrOrId("IDS_LJ_QC_Mean");
            colSetValue4.HeaderText = ResManager.GetStrOrId("IDS_LJ_QC_Mean");

            colSetSD1.HeaderText = ResManager.GetStrOrId("IDS_LJ_QC_SD");
            colSetSD2.HeaderText = ResManager.GetStrOrId("IDS_LJ_QC_SD");
            colSetSD3.HeaderText = ResManager.GetStrOrId("IDS_LJ_QC_SD");
            colSetSD4.HeaderText = ResManager.GetStrOrId("IDS_LJ_QC_SD");
        }

        /// <summary>
        /// Imports settings for the selected lot from a file the user picks. Nothing happens when
        /// the file grid is read-only or no row is selected. The steps run in order: dialog, read
        /// bytes, parse through the QC service for the row's instrument and channel type, check the
        /// result state, and then HandleMqiFile with the dialog's set-reference choice.
        /// </summary>
        public override void ReadMqiFile(ref string path)
        {
            if (fileDgv.ReadOnly)
            {
                return;
            }

            if (fileDgv.SelectedRows.Count > 0)
            {
                DataGridViewRow row = fileDgv.SelectedRows[0];

                // A read-only lot number cell marks a lot that already has QC results, and such a
                // lot is not overwritten by an import.
                if (row.Cells[this.colLotNo.Name].ReadOnly)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_QC_RESULT_EXIST"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                    return;
                }

                string currentMqiFilePath = string.Empty;
                bool setRef = false;
                // The dialog is disposed before the file is read, so only the chosen path and the
                // IsSetRefLimit choice are kept from it.
                using (ReadQCFileForm form = new ReadQCFileForm(path))
                {
                    if(form.ShowDialog(this)!= DialogResult.OK)
                    {
                        return;
                    }
                    currentMqiFilePath = form.CurMqiFilePath;
                    setRef = form.IsSetRefLimit;
                }
                // path is passed by reference and set to the chosen file's folder, so the next
                // dialog opens there.
                path = Path.GetDirectoryName(currentMqiFilePath);
                // A null byte array is logged at exception level and ends the import without a
                // message to the user.
                byte[] bytes = FileIOHelper.GetBytesFromFile(currentMqiFilePath);
                if (bytes == null)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(
                        "Read file fail,File path is :" + currentMqiFilePath);
                    return;
                }
                // Without IVD info the file is read against InstrumentType.None.
                ReadMqiFileResultInfo qcFile = ClientServiceOP.Instance.QCManagementService.ReadMqiFile(bytes,
                    this.CurrentQCSupportIVDInfo == null ? InstrumentType.None : this.CurrentQCSupportIVDInfo.InstrumentType, this.GetQCSetModeQCChannelType(row));
                // A null parse result is logged and reported as a read error, unlike the states
                // below, which are distinguished.
                if (qcFile == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCLJSetBloodRoutine.ReadMqiFile, result is null. ");
                    MRMessageBox.Show(ResManager.GetStrOrId( "IDS_QC_FILE_READ_ERROR"), ResManager.GetStrOrId( "IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                    return;
                }
                switch (qcFile.State)
                {
                    // A content error is only logged and shows no message. Any state other than
                    // those listed returns silently.
                    case ResultState.NotSupportedReadMqiMachine:
                        GenericLogger<TraceLogger>.RecordInfo("Current machine not support importing mqi file！");
                        return;
                    case ResultState.NotMatchMachine:
                        MRMessageBox.Show(ResManager.GetStrOrId( "IDS_MQI_NOT_MATCH_MACHIEN"), ResManager.GetStrOrId( "IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                        return;
                    case ResultState.NullMqiFile:
                        MRMessageBox.Show(ResManager.GetStrOrId( "IDS_MQI_FILE_IS_NULL"), ResManager.GetStrOrId( "IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                        return;
                    case ResultState.Success:
                        break;
                    default:
                        return;
                }
                // The return value is not checked. When setRef is false, only the lot number, date
                // and level of the row change.
                HandleMqiFile(setRef, row, qcFile.Model);
            }
        }

        /// <summary>
        /// Downloads settings for the lot number typed into the selected row and fills that row
        /// when the worker completes. Unlike ReadMqiFile, it always applies reference limits,
        /// because it passes true to HandleMqiFile. An empty lot number or a lot that already has
        /// results stops it before any download starts.
        /// </summary>
        public override void OnLineDownLoadMqiFile(System.Windows.Forms.Control ctrl)
        {
            if (fileDgv.ReadOnly) return;
            // Pending edits are committed so a lot number that is still being typed is the one
            // read below.
            fileDgv.EndEdit();
            paramDgv.EndEdit();
            if (fileDgv.SelectedRows.Count > 0)
            {
                DataGridViewRow row = this.fileDgv.SelectedRows[0];
                // The cast to string means the lot number cell must hold a string or null, and
                // both null and empty text show the input-lot message.
                string currentLotNo = (string)this.fileDgv[this.colLotNo.Name, row.Index].Value;

                if (string.IsNullOrEmpty(currentLotNo))
                {
                    MRMessageBox.Show(ResManager.GetStrOrId( "IDS_DOWNLOAD_MQI_NOTE_INPUT_LOT"), ResManager.GetStrOrId( "IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                    return;
                }

                if (row.Cells[this.colLotNo.Name].ReadOnly)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId( "IDS_QC_RESULT_EXIST"), ResManager.GetStrOrId( "IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                    return;
                }
                // The handler captures the row that was selected when the download started. That
                // row is filled even if the selection changes before the download completes.
                RunWorkerCompletedEventHandler completeEven = new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs arg)
                {
                    // A null result and a timeout or missing set model are both reported as no
                    // such lot. Network state is checked first, then the DTU error flag.
                    QCMqiModel model = (QCMqiModel)arg.Result;
                    if (model != null)
                    {
                        if (model.NetState != NetState.OnLine)
                        {
                            MRMessageBox.Show(ResManager.GetStrOrId( "IDS_DOWNLOAD_MQI_NOTE_DTU_ERROR"), ResManager.GetStrOrId( "IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                        }
                        else if (model.DtuError)
                        {
                            MRMessageBox.Show(ResManager.GetStrOrId( "IDS_DOWNLOAD_MQI_NOTE_SERVER_DOWN"), ResManager.GetStrOrId( "IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                        }
                        else if (model.TimeOut || model.QcSetModel == null)
                        {
                            MRMessageBox.Show(ResManager.GetStrOrId( "IDS_DOWNLOAD_MQI_NOTE_NO_SUCH_LOT"), ResManager.GetStrOrId( "IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                        }
                        else if (!this.HandleMqiFile(true, row, model.QcSetModel))
                        {
                            MRMessageBox.Show(ResManager.GetStrOrId( "IDS_QC_FILE_READ_ERROR"), ResManager.GetStrOrId( "IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                        }
                    }
                    else
                    {
                        MRMessageBox.Show(ResManager.GetStrOrId( "IDS_DOWNLOAD_MQI_NOTE_NO_SUCH_LOT"), ResManager.GetStrOrId( "IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                    }
                });
                var worker = new QCDownLoadMqiWorker(ctrl, currentLotNo, GetQCSetModeQCChannelType(row), false);
                // The handler is subscribed before RunWorkerAsync starts the worker, so the
                // completion cannot be raised before anyone listens to it.
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(completeEven);
                worker.RunWorkerAsync(null);
                // The progress display appears only when the worker has not reported completion
                // within 3000 ms. Quick downloads show no progress UI.
                if (!worker.DetectWorkingCompleted(3000))
                {
                    worker.BeginProgress();
                }
            }
        }

        /// <summary>
        /// Runs the base combo update first and does nothing more when that update reports false.
        /// </summary>
        protected override void UpdateAnalyseModeShowValue(DataGridViewComboBoxCell modeCell, InstrumentQCChannelType currentQCChannelType)
        {
            if (!this.UpdateAnalyseModeComboBoxCell(modeCell, currentQCChannelType))
            {
                return;
            }
            // The BodyFluid channel accepts only the CD analyse mode, so any other value is replaced.
            if (InstrumentQCChannelType.BodyFluid == currentQCChannelType)
            {
                // The value is read from the file grid's analyse mode cell in the same row as
                // modeCell, not from modeCell itself. It is compared as a mode word and written
                // back as the display string for CD.
                DataGridViewCell cell = this.fileDgv[this.colAnalyseMode.Index, modeCell.RowIndex];
                string analyseMode = UIHelper.GetAnalyseMode(GetCellStringValue(cell));
                if (analyseMode != DictionaryServiceOP.AnalyzeModeWords.CD)
                {
                    cell.Value = UIHelper.GetAnalyzeModeString(DictionaryServiceOP.AnalyzeModeWords.CD);
                }
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            Control controlChanged = e.AffectedControl;
            // Only layouts of this control itself resize the grid. Layouts raised by child
            // controls, including the SetBounds call inside the resize, are ignored.
            bool layoutChanged = (controlChanged == null || controlChanged == this);
            if (layoutChanged)
            {
                // Column widths and grid bounds are recomputed on every layout of this control, so
                // a size change of the panel resizes the grid to match.
                AdjustRefLimitDataGridViewSize();
            }
        }

        protected override bool IsSkipFileRowValidating()
        {
            // While the parameter grid has focus, leaving a file row does not validate it, so the
            // user can move between the two grids freely.
            return this.paramDgv.Focused;
        }

        /// <summary>
        /// Copies computed Mean, SD and CV values into the reference and limit cells. Only the
        /// Default key is read, and other channels in preValues are ignored. A missing key, or a
        /// null or empty array, changes nothing.
        /// </summary>
        protected override void FreshPreValue(Dictionary<CountChannelType, QCParamVariableRange[]> preValues)
        {
            if (preValues.ContainsKey(CountChannelType.Default))
            {
                QCParamVariableRange[] ranges = preValues[CountChannelType.Default];
                if (ranges != null && ranges.Length > 0)
                {
                    // The tag is null until RefreshChannel or HandleMqiFile has stored a
                    // HideParamInfo, and in that case values for parameters the grid does not show
                    // are dropped.
                    HideParamInfo hideParamInfo = paramDgv.Tag as HideParamInfo;
                    foreach (QCParamVariableRange preValue in ranges)
                    {
                        DataGridViewCell cellRef = GetCell(preValue.Name, ParamDgvColumnType.ReferenceValue);
                        DataGridViewCell cellLimit = GetCell(preValue.Name, ParamDgvColumnType.LimitOff);
                        // A parameter the grid does not show has no cells. Its hidden limit entry,
                        // if there is one, is updated in place instead.
                        if (cellRef == null || cellLimit == null)
                        {
                            if (hideParamInfo != null && hideParamInfo.Limits != null && hideParamInfo.Limits.Count > 0)
                            {
                                // Only the first hidden entry with this name is updated. Any later
                                // entry with the same name keeps its old values.
                                QCParamRefLimit refLimit = hideParamInfo.Limits.FirstOrDefault(p => p.ParamName == preValue.Name);
                                if (refLimit != null)
                                {
                                    string unit = ParamUnitMannager.Instace.GetCurrentNotNullParamUnit(preValue.Name);
                                    // The digit count depends on the parameter and its current
                                    // unit, so the same mean can be rounded differently after a
                                    // unit change.
                                    int digit = ParamResultHelper.GetResultDigit(preValue.Name, unit);
                                    // The mean is rounded to the parameter's result digits. A
                                    // negative digit count leaves it unrounded. AwayFromZero means
                                    // 2.5 with 0 digits becomes 3, not 2. The hidden limit takes
                                    // the mean as reference value and the SD as limit, whatever
                                    // the current display mode.
                                    refLimit.RefValue = preValue.Mean.HasValue && digit >= 0 ? Math.Round(preValue.Mean.Value, digit, MidpointRounding.AwayFromZero) : preValue.Mean;
                                    refLimit.Limit = preValue.SD.HasValue && digit >= 0 ? Math.Round(preValue.SD.Value, digit, MidpointRounding.AwayFromZero) : preValue.SD;
                                    // The current unit is stored with the hidden limit, because
                                    // GetRefLimits appends hidden entries as they are and does not
                                    // set their unit again.
                                    refLimit.Unit = unit;
                                }
                            }
                            continue;
                        }

                        // Mean is nullable. A null clears the cell, and GetRefLimits then treats
                        // the reference as not entered.
                        cellRef.Value = preValue.Mean;
                        // Visible cells get the raw value. Formatting happens in
                        // OnparamDgv_CellValueChanged, which stays attached here. The limit cell
                        // takes the SD or the CV to match the current display mode.
                        cellLimit.Value = LimitIsSD ? preValue.SD : preValue.CV;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the parameter grid for a channel type and analyse mode. It clears the rows,
        /// asks the QC service which parameters to show, lays them out across the four groups and
        /// tags every cell with its parameter name. The tags start without values, and
        /// RefreshChannel later replaces them for loaded values. Hidden entries on paramDgv.Tag are
        /// not touched here.
        /// </summary>
        protected override void InitParamDgv(InstrumentQCChannelType instrumentQCChannelType, string analyzeMode)
        {
            try
            {
                // Handlers are detached while rows are cleared and refilled, so rebuilding does
                // not trigger formatting, digit setup or file-row validation. Every handler
                // removed here is added back in the finally block, which keeps each subscribed
                // exactly once.
                fileDgv.RowValidating -= OnfileDgv_RowValidating;
                paramDgv.CellValueChanged -= OnparamDgv_CellValueChanged;
                paramDgv.CellEnter -= OnParamDgv_CellEnter;
                paramDgv.Rows.Clear();
                // The limit header depends on LimitIsSD, so it is refreshed before the rows are
                // rebuilt.
                RefrushLimitOffColumnHeader(); //初始化之前先把列头名称换了

                // Only the one analyse mode is passed, as a one-element array, and the result is
                // keyed by count channel.
                Dictionary<CountChannelType, string[]> qcDisplayParams = ClientServiceOP.Instance.QCManagementService.GetQCDisplayParams(instrumentQCChannelType, new string[] { analyzeMode });

                // When no display parameters come back, the grid stays cleared with no rows.
                string[] parameters = (qcDisplayParams == null) ? null : QCHelper.GetSequenceQCParams(qcDisplayParams);
                if (parameters != null && parameters.Length > 0)
                {
                    int groupCount = GroupColumns.Count;
                    // Parameters fill the grid column by column, one group at a time, and each
                    // group gets the same number of rows. For example, 23 parameters across 4
                    // groups gives (23 + 3) / 4 = 6 rows: groups hold items 0-5, 6-11, 12-17 and
                    // 18-22, and the last slot of group four is a padding row.
                    int rowCount = ((parameters.Length + groupCount - 1) / groupCount);

                    // Setting RowCount creates every row at once. With no parameters this line is
                    // not reached, and the grid keeps the zero rows left by Clear.
                    this.paramDgv.RowCount = rowCount;

                    for (int i = 0; i < groupCount; i++)
                    {
                        // Group i takes the slice that starts at i * rowCount. With 23 parameters
                        // and 6 rows, group three starts at 12 and takes items 12 to 17.
                        string[] pars = GetRangeParams(parameters, i * rowCount, rowCount);
                        Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumn = GroupColumns[i];

                        for (int j = 0; j < rowCount; j++)
                        {
                            string paramName = pars[j];
                            // found is true for a padding slot with an empty name. Its value cells
                            // become read-only. Cells that do hold a parameter get the read-only
                            // colour on the name cell only.
                            bool found = string.IsNullOrEmpty(paramName);

                            // For a padding slot the empty name is also passed to GetParamName,
                            // and whatever it returns is shown in that name cell.
                            string fullName = DataDictionary.GetParamName(paramName);
                            int colIndex = groupColumn[ParamDgvColumnType.ParamName].Index;
                            // The name cell's tag holds both the short name, used for all lookups,
                            // and the display name. The value cells hold only the short name.
                            this.paramDgv[colIndex, j].Tag = new ParamDgvCellTag(paramName, fullName);
                            this.paramDgv[colIndex, j].Value = fullName;
                            if (!found)
                            {
                                // The read-only colour from the base class marks cells that hold
                                // real parameter names. Padding name cells keep the column
                                // default.
                                this.paramDgv[colIndex, j].Style.BackColor = base.ReadOnlyColor;
                            }

                            colIndex = groupColumn[ParamDgvColumnType.ReferenceValue].Index;
                            // Every value cell carries the parameter name, so GetCell, the cell
                            // handlers and the save methods can identify the parameter from any
                            // cell in the group.
                            this.paramDgv[colIndex, j].Tag = new ParamDgvCellTag(paramName); //先赋个空，方便统一处理是否清空了
                            this.paramDgv[colIndex, j].ReadOnly = found;

                            colIndex = groupColumn[ParamDgvColumnType.LimitOff].Index;
                            this.paramDgv[colIndex, j].Tag = new ParamDgvCellTag(paramName);
                            this.paramDgv[colIndex, j].ReadOnly = found;

                            colIndex = groupColumn[ParamDgvColumnType.Mean].Index;
                            this.paramDgv[colIndex, j].Tag = new ParamDgvCellTag(paramName);
                            this.paramDgv[colIndex, j].ReadOnly = found;

                            colIndex = groupColumn[ParamDgvColumnType.SD].Index;
                            this.paramDgv[colIndex, j].Tag = new ParamDgvCellTag(paramName);
                            this.paramDgv[colIndex, j].ReadOnly = found;
                        }
                    }
                }
            }
            finally
            {
                // Focus goes back to fileDgv before RowValidating is reattached, so the focus
                // change itself does not run row validation.
                fileDgv.Focus();
                fileDgv.RowValidating += OnfileDgv_RowValidating;
                paramDgv.CellValueChanged += OnparamDgv_CellValueChanged;
                paramDgv.CellEnter += OnParamDgv_CellEnter;
            }
        }

        /// <summary>
        /// After the base has set up the file grid, HandleDgvWidth sizes it, and the button text is
        /// updated for the current limit display mode.
        /// </summary>
        protected override void InitFileDgv()
        {
            base.InitFileDgv();

            HandleDgvWidth(fileDgv);
            // This subscription is the counterpart of the removal at the start of InitParamDgv.
            paramDgv.CellValueChanged += OnparamDgv_CellValueChanged;
            btnDisplayType.Text = GetLimitMagnifyStr();
        }

        /// <summary>
        /// Runs when a sample mode cell of the file grid starts editing. It looks up the selected
        /// row's lot among all stored summaries by Identifier and narrows the cell's choices only
        /// for a lot that has results.
        /// </summary>
        protected override void UpdateSampleModeComboBoxCellWhenBeginEditCell(DataGridViewComboBoxCell currentCell, InstrumentQCChannelType currentQCChannelType)
        {
            DataGridViewSelectedRowCollection rows = this.fileDgv.SelectedRows;
            if (rows == null || rows.Count <= 0)
            {
                return;
            }
            DataGridViewRow currentRow = rows[0];
            // A row without a tag is new and matches no stored summary, so all modes stay
            // available.
            string batchIdentifer = (currentRow.Tag != null) ? ((QCSetTag)currentRow.Tag).Identifier : string.Empty;

            // All summaries are queried each time editing begins and then matched by Identifier. A
            // null array is treated the same as no match.
            QCSetSummary[] ljSummaryRes = ClientServiceOP.Instance.QCManagementService.QueryLJSetSummaries();
            QCSetSummary ljSummary = (ljSummaryRes != null) ? ljSummaryRes.FirstOrDefault(q => (q.Identifier == batchIdentifer)) : null;
            // A lot with at least one result keeps only the sample modes of its current channel
            // type, so its channel cannot change. Other lots get the full list back.
            // UpdateSampleModeComboBoxCellWhenEndEditCell restores any removed items when editing
            // ends.
            bool enabled = (ljSummary != null && ljSummary.CurrentNo > 0);
            if (enabled)
            {
                // The loop walks the column's item list, not the cell's own list, so removing
                // items from currentCell.Items inside it does not change the collection being
                // enumerated.
                foreach (string item in this.colSampleMode.Items)
                {
                    if (currentQCChannelType != this.setModeCollection.GetInstrumentQCChannelType(item))
                    {
                        currentCell.Items.Remove(item);
                    }
                }
            }
            else
            {
                // Clearing before AddRange lists each mode once, even if the cell already held the
                // full list.
                currentCell.Items.Clear();
                currentCell.Items.AddRange(this.colSampleMode.Items);
            }
        }

        /// <summary>
        /// Runs the base parsing, then parses the selected row's lot number through the QC service
        /// and fills level, analyse mode, sample ID and LIS code from the summary it returns. Rows
        /// with no lot number, or in Prediluent blood mode, are left alone after the base call.
        /// </summary>
        protected override void TryParseAndAutoSetFile()
        {
            QCLotNoParserResultInfo parseResultInfo = null;
            string lotNo = string.Empty;
            try
            {
                // The base call sits inside the try, so its exceptions are logged as well and,
                // unless critical, do not reach the caller.
                base.TryParseAndAutoSetFile();
                DataGridViewSelectedRowCollection rows = this.fileDgv.SelectedRows;
                if (rows == null || rows.Count <= 0)
                {
                    return;
                }
                DataGridViewRow currentRow = rows[0];

                //如果时质控品批：
                lotNo = (string)currentRow.Cells[this.colLotNo.Name].Value;
                if (string.IsNullOrEmpty(lotNo))
                {
                    return;
                }
                string sampleMode = (string)currentRow.Cells[this.colSampleMode.Name].Value;
                // Lot numbers are not parsed in Prediluent blood mode.
                if (setModeCollection.GetSampleAndBloodMode(sampleMode).Value == BloodMode.Prediluent)
                {
                    return;
                }
                // On success, level, analyse mode, sample ID and LIS code are filled only for the
                // parts the summary provides.
                parseResultInfo = ClientServiceOP.Instance.QCManagementService.ParserQCLotNo(lotNo);
                if (parseResultInfo != null && parseResultInfo.IsParserOK)
                {
                    if (parseResultInfo.Summary != null && parseResultInfo.Summary.QCMaterialInfo != null)
                    {
                        // Each part of the summary is checked on its own. A summary that carries
                        // only material info updates the level alone.
                        currentRow.Cells[this.colLevel.Name].Value = QCHelper.GetLevelStr(parseResultInfo.Summary.QCMaterialInfo.Level);
                    }
                    if (parseResultInfo.Summary != null && parseResultInfo.Summary.QCCountInfo != null)
                    {
                        currentRow.Cells[this.colAnalyseMode.Name].Value = UIHelper.GetAnalyzeModeString(parseResultInfo.Summary.QCCountInfo.AnalyzeMode);
                    }
                    //在解析质控批号成功的情况下，也进行样本号的设置
                    if (parseResultInfo.Summary != null && parseResultInfo.Summary.QCUserIdentifier != null)
                    {
                        // The sample ID and LIS code are set together from the same identifier
                        // object, and either can become null if the summary holds null.
                        currentRow.Cells[this.colSampleID.Name].Value = parseResultInfo.Summary.QCUserIdentifier.SampleID;
                        currentRow.Cells[this.colLisCode.Name].Value = parseResultInfo.Summary.QCUserIdentifier.LisID;
                    }
                }
            }
            catch (Exception exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                // Critical exceptions are rethrown. Any other failure is logged and the row is
                // left as it was.
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }
            }
            finally
            {
                // The validity flags are logged whether or not parsing succeeded, whenever a
                // result came back.
                if (parseResultInfo != null)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "QCLJSetBloodRoutine.TryParseAndAutoSetFile: parserOK is {0}, supportInstrumentTypeValid is {1}, lengthvalid is {2}, codeValid is {3}, levelValid is {4}, monthValid is {5}, yearValid is {6}, otherInfoValid is {7}",
                        parseResultInfo.IsParserOK, parseResultInfo.IsSupportInstrumentTypes, parseResultInfo.IsLengthValid
                        , parseResultInfo.IsCodeValid, parseResultInfo.IsLevelValid, parseResultInfo.IsMonthValid, parseResultInfo.IsYearValid, parseResultInfo.IsOtherInfoValid);
                }
            }
        }

        /// <summary>
        /// Adds back every column item the begin-edit step removed. Items already present are
        /// skipped, so nothing is listed twice. Restored items are appended at the end, so the
        /// cell's order can differ from the column's.
        /// </summary>
        protected override void UpdateSampleModeComboBoxCellWhenEndEditCell(DataGridViewComboBoxCell currentCell)
        {
            foreach (string item in this.colSampleMode.Items)
            {
                if (!currentCell.Items.Contains(item))
                {
                    currentCell.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Fills the sample mode column with the count modes available for this instrument on the
        /// BloodRoutine channel, as display strings from setModeCollection.Init. Nothing changes
        /// when there is no IVD info.
        /// </summary>
        protected override void InitCountMode()
        {
            if (CurrentQCSupportIVDInfo == null)
            {
                return;
            }
            var readyModes = ClientServiceOP.Instance.QCManagementService.GetLJQcCountModes(this.CurrentQCSupportIVDInfo.InstrumentType,InstrumentQCChannelType.BloodRoutine);
            // With no modes available the column list is cleared, leaving nothing to choose.
            if (readyModes == null)
            {
                this.colSampleMode.Items.Clear();
                return;
            }

            var modes = setModeCollection.Init(readyModes, CurrentQCSupportIVDInfo.InstrumentType,InstrumentQCChannelType.BloodRoutine);
            // Items are appended without clearing first, so strings already in the column stay and
            // a repeat call adds them again.
            foreach (string item in modes)
            {
                colSampleMode.Items.Add(item);
            }
        }

        /// <summary>
        /// Reads reference values and limits back out of the grid for saving, all under the Default
        /// channel. Cells are read group by group, top to bottom, so the array follows the grid
        /// layout, and the hidden limits come last.
        /// </summary>
        protected override Dictionary<CountChannelType, QCParamRefLimit[]> GetRefLimits()
        {
            var result = new Dictionary<CountChannelType, QCParamRefLimit[]>();
            var paramRefLimits = new List<QCParamRefLimit>();
            var dgv = this.paramDgv;
            // EndEdit commits a value still being typed, so that value is included in the result.
            dgv.EndEdit();

            int groupCount = GroupColumns.Count;
            int rowCount = dgv.RowCount;
            DataGridViewCell cell = null;
            for (int i = 0; i < groupCount; i++)
            {
                Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumn = GroupColumns[i];
                int colIndex = groupColumn[ParamDgvColumnType.ParamName].Index;
                for (int j = 0; j < rowCount; j++)
                {
                    ParamDgvCellTag tag = (ParamDgvCellTag)dgv[colIndex, j].Tag;
                    bool found = (tag != null && !string.IsNullOrEmpty(tag.ParamName));
                    if (found)
                    {
                        string paramName = tag.ParamName;
                        var refLimit = new QCParamRefLimit() { ParamName = paramName, RefValue = null, Limit = null };

                        cell = dgv[groupColumn[ParamDgvColumnType.ReferenceValue].Index, j];
                        double dblValue = 0;
                        // The text is trimmed and parsed in the current culture. Text that fails
                        // to parse leaves RefValue null, the same as an empty cell.
                        if (cell.Value != null && double.TryParse(cell.Value.ToString().Trim(), out dblValue))
                        {
                            refLimit.RefValue = dblValue;
                        }

                        cell = dgv[groupColumn[ParamDgvColumnType.LimitOff].Index, j];
                        double limitValue = 0;
                        if (cell.Value != null && double.TryParse(cell.Value.ToString().Trim(), out limitValue))
                        {
                            // In SD mode the cell holds an absolute limit and is stored as it is.
                            if (this.LimitIsSD)
                            {
                                refLimit.Limit = limitValue;
                            }
                            else
                            {
                                // In percentage mode the cell shows a formatted CV. If the
                                // reference value and the CV text both still match what
                                // RefreshChannel stored, the stored SD is reused. A limit the user
                                // did not touch therefore keeps its exact saved value instead of
                                // being converted back from the rounded percentage.
                                var rowTags = (ParamDgvCellTag) cell.Tag;
                                // The tag's Value is a RefLimitRecord only on cells that
                                // RefreshChannel loaded with a limit. On other cells it is null,
                                // and the conversion branch below runs.
                                var record = (RefLimitRecord) rowTags.Value;
                                if (record != null && record.RefValue == refLimit.RefValue && record.CVValue == cell.Value.ToString().Trim())
                                {
                                    refLimit.Limit = record.SDValue;
                                }
                                else
                                {
                                    // Only an edited percentage, or a changed reference value, is
                                    // converted back to an absolute limit against the current
                                    // reference value.
                                    refLimit.Limit = ConvertValue(refLimit.RefValue, limitValue, QCLimitMagnify.TwoSD);
                                }
                            }
                        }

                        // A parameter with neither value parsed is left out entirely rather than
                        // saved as an empty entry.
                        if (!refLimit.RefValue.HasValue && !refLimit.Limit.HasValue)
                        {
                            continue;
                        }

                        // The unit saved is the parameter's current unit at save time, not the
                        // unit the value was loaded with.
                        refLimit.Unit = ParamUnitMannager.Instace.GetCurrentNotNullParamUnit(paramName);
                        paramRefLimits.Add(refLimit);
                    }
                }
            }

            // Limits for parameters that are loaded but not shown in the grid are appended
            // unchanged, so saving does not drop them.
            var hideParamInfo = paramDgv.Tag as HideParamInfo;
            if (hideParamInfo != null && hideParamInfo.Limits != null && hideParamInfo.Limits.Count > 0)
            {
                // Hidden entries are appended after the shown ones, with their units and values as
                // last stored.
                paramRefLimits.AddRange(hideParamInfo.Limits);
            }

            result.Add(CountChannelType.Default, paramRefLimits.ToArray());

            return result;
        }

        /// <summary>
        /// Reads Mean and SD back out of the grid the same way GetRefLimits reads references and
        /// limits, under the Default channel, with hidden ranges appended. Unlike GetRefLimits, the
        /// text is parsed without Trim.
        /// </summary>
        protected override Dictionary<CountChannelType, QCParamVariableRange[]> GetParamRanges()
        {
            var result = new Dictionary<CountChannelType, QCParamVariableRange[]>();
            var paramRanges = new List<QCParamVariableRange>();
            DataGridView dgv = this.paramDgv;
            dgv.EndEdit();
            int groupCount = GroupColumns.Count;
            int rowCount = dgv.RowCount;
            for (int i = 0; i < groupCount; i++)
            {
                Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumn = GroupColumns[i];
                int colIndex = groupColumn[ParamDgvColumnType.ParamName].Index;
                for (int j = 0; j < rowCount; j++)
                {
                    ParamDgvCellTag tag = (ParamDgvCellTag)dgv[colIndex, j].Tag;
                    bool found = (tag != null && !string.IsNullOrEmpty(tag.ParamName));
                    if (found)
                    {
                        string paramName = tag.ParamName;
                        var range = new QCParamVariableRange() { Name = paramName };

                        // dblValue is reused for both columns, but each field is assigned only
                        // after its own TryParse succeeds, so a failed SD parse never copies
                        // Mean's value into SD.
                        double dblValue = 0;
                        if (dgv[groupColumn[ParamDgvColumnType.Mean].Index, j].Value != null
                             && double.TryParse(dgv[groupColumn[ParamDgvColumnType.Mean].Index, j].Value.ToString(), out dblValue))
                        {
                            range.Mean = dblValue;
                        }

                        if (dgv[groupColumn[ParamDgvColumnType.SD].Index, j].Value != null
                            && double.TryParse(dgv[groupColumn[ParamDgvColumnType.SD].Index, j].Value.ToString(), out dblValue))
                        {
                            range.SD = dblValue;
                        }
                        
                        // Rows with neither Mean nor SD are skipped, so blank rows produce no
                        // range.
                        if (!range.Mean.HasValue && !range.SD.HasValue)
                        {
                            continue;
                        }

                        range.Unit = ParamUnitMannager.Instace.GetCurrentNotNullParamUnit(paramName);
                        paramRanges.Add(range);
                    }
                }
            }

            // Ranges for parameters not shown in the grid are carried through to the result in the
            // same way.
            var hideParamInfo = paramDgv.Tag as HideParamInfo;
            if (hideParamInfo != null && hideParamInfo.Ranges != null && hideParamInfo.Ranges.Count > 0)
            {
                // After HandleMqiFile has stored hidden info, Ranges is null there, so no hidden
                // ranges are appended.
                paramRanges.AddRange(hideParamInfo.Ranges);
            }

            result.Add(CountChannelType.Default, paramRanges.ToArray());

            return result;
        }

        protected override void InitDefaultModel()
        {
            base.InitDefaultModel();

            // A new lot defaults to the low level, manual sampling, whole blood and CD mode. WBC
            // is its only channel. Limits and ranges start as empty arrays, not null.
            this.DefaultModel.QCMaterialInfo.Level = QCMaterialLevel.Low;
            this.DefaultModel.QCCountInfo.SampleMode = SampleMode.Manual;
            this.DefaultModel.QCCountInfo.BloodMode = Quavito.Hematology.CommonTypes.BloodMode.WholeBlood;
            this.DefaultModel.QCCountInfo.AnalyzeMode = DictionaryServiceOP.AnalyzeModeWords.CD;
            this.DefaultModel.Channels = new List<Quavito.Hematology.CommonTypes.CountChannelType> { Quavito.Hematology.CommonTypes.CountChannelType.Default };
            this.DefaultModel.RefLimits = new Dictionary<Quavito.Hematology.CommonTypes.CountChannelType, IList<QCParamRefLimit>> { { Quavito.Hematology.CommonTypes.CountChannelType.Default, new QCParamRefLimit[0] } };
            this.DefaultModel.ParamRanges = new Dictionary<Quavito.Hematology.CommonTypes.CountChannelType, IList<QCParamVariableRange>> { { Quavito.Hematology.CommonTypes.CountChannelType.Default, new QCParamVariableRange[0] } };
        }

        /// <summary>
        /// Adds Normal, Low and High in that order. The default model's Low level is therefore the
        /// second choice in the list.
        /// </summary>
        protected override void InitLevel()
        {
            this.colLevel.Items.Add(QCHelper.GetLevelStr(QCMaterialLevel.Normal));
            this.colLevel.Items.Add(QCHelper.GetLevelStr(QCMaterialLevel.Low));
            this.colLevel.Items.Add(QCHelper.GetLevelStr(QCMaterialLevel.High));
        }

        /// <summary>
        /// A read-only or empty sample ID cell passes. An entered ID is checked against the QC
        /// service, and a failure shows a tip on that file grid cell.
        /// </summary>
        protected override bool ValidateSampleId(DataGridViewRow row)
        {
            if (!row.Cells[this.colSampleID.Name].ReadOnly
                && row.Cells[this.colSampleID.Name].Value != null)//如果输入了样本号，则检查下样本号是否合法
            {
                string codeStr = row.Cells[this.colSampleID.Name].Value.ToString().Trim();
                if (!string.IsNullOrEmpty(codeStr))
                {
                    // The level cell is read as text here, so it must hold a value whenever a
                    // sample ID is entered. The position is the one-based row number.
                    QCMaterialLevel level = QCHelper.GetLevel(row.Cells[this.colLevel.Name].Value.ToString());
                    int position = row.Index + 1;
                    var qcChannelType = GetQCSetModeQCChannelType(row);
                    string batchIdentifier = row.Tag != null ? ((QCSetTag)row.Tag).Identifier : string.Empty; //不是新增就是修改--判断是否使用同样的样本号
                    // An entered sample ID must pass the service check for its position and level.
                    // It must also not already belong to another lot on the same channel type. A
                    // new row sends an empty identifier, so no existing lot is excluded from that
                    // check.
                    if (!ClientServiceOP.Instance.QCManagementService.ValidateSampleId(codeStr, position, (Quavito.Hematology.LabXpertServices.QCMaterialLevel)level) //合法性检测
                        || ClientServiceOP.Instance.QCManagementService.IVDDiffQCChannelHasSameSampleId(codeStr, qcChannelType, batchIdentifier)) //同种类型的两通道的样本号不能相同
                    {
                        // The tip is placed on the file grid's sample ID cell of this row, and
                        // false is returned so the caller treats the row as invalid.
                        MRMsgTipsHelp.Instance.ShowTips(fileDgv, this.colSampleID.Index, row.Index, ResManager.GetStrOrId( "IDS_INVALID_INPUT"));
                        return false;
                    }
                }
            }

            return true;
        }

        protected override bool ValidateParam()
        {
            // Walks the same group and row layout as the save methods. Padding slots are skipped
            // by their empty tag names, so their empty read-only cells are never validated.
            int groupCount = GroupColumns.Count;
            int rowCount = paramDgv.RowCount;
            DataGridView dgv = paramDgv;
            for (int i = 0; i < groupCount; i++)
            {
                Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumn = GroupColumns[i];
                int colIndex = groupColumn[ParamDgvColumnType.ParamName].Index;
                for (int j = 0; j < rowCount; j++)
                {
                    ParamDgvCellTag tag = (ParamDgvCellTag)dgv[colIndex, j].Tag;
                    bool found = (tag != null && !string.IsNullOrEmpty(tag.ParamName));
                    if (found)
                    {
                        int referIndex = groupColumn[ParamDgvColumnType.ReferenceValue].Index;
                        int limitIndex = groupColumn[ParamDgvColumnType.LimitOff].Index;
                        int meanIndex =  groupColumn[ParamDgvColumnType.Mean].Index;
                        int sdIndex = groupColumn[ParamDgvColumnType.SD].Index;
                        // doubleValue is only a target for TryParse. The parsed numbers are not
                        // kept, because saving parses the cells again.
                        double doubleValue;
                        // Values are validated in pairs. If either the reference or the limit is
                        // entered, both must parse as numbers. The same applies to Mean and SD.
                        // For example, a reference of 5.0 with an empty limit shows the tip on the
                        // limit cell and stops at the first such cell.
                        if (dgv[referIndex, j].Value != null || dgv[limitIndex, j].Value != null)
                        {
                            if (dgv[referIndex, j].Value == null || !double.TryParse(dgv[referIndex, j].Value.ToString().Trim(), out doubleValue))
                            {
                                MRMsgTipsHelp.Instance.ShowTips(dgv, referIndex, j, ResManager.GetStrOrId( "IDS_INVALID_INPUT"));//请输入数值参数值
                                return false;
                            }
                            if (dgv[limitIndex, j].Value == null || !double.TryParse(dgv[limitIndex, j].Value.ToString().Trim(), out doubleValue))
                            {
                                MRMsgTipsHelp.Instance.ShowTips(dgv, limitIndex, j, ResManager.GetStrOrId( "IDS_INVALID_INPUT"));//请输入数值CV值
                                return false;
                            }
                        }
                        if (dgv[meanIndex, j].Value != null || dgv[sdIndex, j].Value != null)
                        {
                            if (dgv[meanIndex, j].Value == null || !double.TryParse(dgv[meanIndex, j].Value.ToString().Trim(), out doubleValue))
                            {
                                MRMsgTipsHelp.Instance.ShowTips(dgv, meanIndex, j, ResManager.GetStrOrId( "IDS_INVALID_INPUT"));//请输入数值Mean值
                                return false;
                            }
                            if (dgv[sdIndex,j].Value == null || !double.TryParse(dgv[sdIndex, j].Value.ToString().Trim(), out doubleValue))
                            {
                                MRMsgTipsHelp.Instance.ShowTips(dgv, sdIndex, j, ResManager.GetStrOrId( "IDS_INVALID_INPUT"));//请输入数值SD值
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        protected override CountChannelType[] GetChannels()
        {
            // This panel stores every parameter under the WBC channel only.
            return new List<CountChannelType> { CountChannelType.Default }.ToArray();
        }

        /// <summary>
        /// Shows a model's settings. It sets the read-only state, rebuilds the grid, then fills the
        /// reference, limit, mean and SD cells by matching names, marks modified values in yellow,
        /// and stores any unmatched entries as HideParamInfo. With a null model the grid is rebuilt
        /// empty of values, and the hidden info holds two null lists.
        /// </summary>
        protected override void RefreshChannel(QCLJSetModel model, bool readOnly, InstrumentQCChannelType qcChannelType, string analyseMode)
        {
            this.SetReadOnlyStatus(readOnly);

            // InitParamDgv reattaches the cell handlers in its finally block, which is why they
            // are detached again just below, before the values are filled.
            this.InitParamDgv(qcChannelType,analyseMode);

            // The model arrays are copied into new lists, so removing matched entries below does
            // not change the model itself.
            var preValue = model != null && model.RefLimits != null && model.RefLimits.ContainsKey(Quavito.Hematology.CommonTypes.CountChannelType.Default)
                   ? new List<QCParamRefLimit>(model.RefLimits[Quavito.Hematology.CommonTypes.CountChannelType.Default]) : null;

            var preVariableValue = model != null && model.ParamRanges != null && model.ParamRanges.ContainsKey(Quavito.Hematology.CommonTypes.CountChannelType.Default)
                   ? new List<QCParamVariableRange>(model.ParamRanges[Quavito.Hematology.CommonTypes.CountChannelType.Default]) : null;

            try
            {
                this.paramDgv.CellValueChanged -= OnparamDgv_CellValueChanged;
                this.paramDgv.CellEnter -= OnParamDgv_CellEnter;

                int rowCount = paramDgv.RowCount;
                int groupCount = GroupColumns.Count;
                for (int groupIndex = 0; groupIndex < groupCount; groupIndex++)
                {
                    Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumn = GroupColumns[groupIndex];
                    for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        int colIndex = groupColumn[ParamDgvColumnType.ParamName].Index;
                        ParamDgvCellTag param = paramDgv[colIndex, rowIndex].Tag as ParamDgvCellTag;
                        if (param == null || string.IsNullOrEmpty(param.ParamName))
                        {
                            continue;
                        }

                        string paramName = param.ParamName;
                        if (preValue != null && preValue.Count > 0) 
                        {
                            // FirstOrDefault takes the first entry with this name. If the model
                            // repeats a name, the later entries stay in the list and end up among
                            // the hidden limits.
                            var refLimit = preValue.FirstOrDefault(p => p.ParamName == paramName);
                            if (refLimit != null)
                            {
                                if (refLimit.RefValue != null)
                                {
                                    colIndex = groupColumn[ParamDgvColumnType.ReferenceValue].Index;
                                    paramDgv[colIndex, rowIndex].Value = refLimit.RefValue;
                                    // The two flags of FormatCellValue say whether the cell is a
                                    // limit and whether it is a Mean or SD value. A reference cell
                                    // is neither.
                                    FormatCellValue(paramName, paramDgv[colIndex, rowIndex], false, false);
                                    paramDgv[colIndex, rowIndex].Style.BackColor = refLimit.RefStatus == QCParamRefLimitStatus.Modified ?
                                        Color.Yellow :
                                        paramDgv.Rows[rowIndex].DefaultCellStyle.BackColor;
                                    // The tag keeps the loaded value next to the parameter name.
                                    paramDgv[colIndex, rowIndex].Tag = new ParamDgvCellTag(paramName, refLimit.RefValue);
                                }

                                if (refLimit.Limit != null)
                                {
                                    colIndex = groupColumn[ParamDgvColumnType.LimitOff].Index;
                                    // The stored limit is absolute and is converted for display
                                    // according to LimitMagnify.
                                    paramDgv[colIndex, rowIndex].Value = QCTableHelper.GetDisPlayValue(refLimit.RefValue, refLimit.Limit, LimitMagnify);
                                    FormatCellValue(paramName, paramDgv[colIndex, rowIndex], true, false);
                                    paramDgv[colIndex, rowIndex].Style.BackColor = refLimit.LimitStatus == QCParamRefLimitStatus.Modified ?
                                        Color.Yellow :
                                        paramDgv.Rows[rowIndex].DefaultCellStyle.BackColor;
                                    // The reference value, SD and formatted CV are stored together
                                    // so GetRefLimits can tell an unchanged percentage cell from
                                    // an edited one.
                                    var recod = new RefLimitRecord();
                                    recod.RefValue = refLimit.RefValue;
                                    recod.SDValue = refLimit.Limit;
                                    // This text must equal the formatted text shown in the limit
                                    // cell for GetRefLimits to reuse SDValue, because that method
                                    // compares it with the trimmed cell text.
                                    recod.CVValue = GetFmtCVValue(refLimit.RefValue, refLimit.Limit);
                                    paramDgv[colIndex, rowIndex].Tag = new ParamDgvCellTag(paramName, recod);
                                }

                                // Each matched entry is removed. Whatever is left after the loop
                                // belongs to parameters the grid does not show, and those are kept
                                // as HideParamInfo.
                                preValue.Remove(refLimit);
                            }
                        }

                        if (preVariableValue != null && preVariableValue.Count > 0)
                        {
                            var paramRange = preVariableValue.FirstOrDefault(p => p.Name == paramName);
                            if (paramRange != null)
                            {
                                if (paramRange.Mean != null)
                                {
                                    colIndex = groupColumn[ParamDgvColumnType.Mean].Index;
                                    // Mean and SD are shown as stored, with no display-mode
                                    // conversion, and their tags keep the loaded values.
                                    paramDgv[colIndex, rowIndex].Value = paramRange.Mean.Value;
                                    FormatCellValue(paramName, paramDgv[colIndex, rowIndex], false, true);
                                    paramDgv[colIndex, rowIndex].Tag = new ParamDgvCellTag(paramName, paramRange.Mean);
                                }

                                if (paramRange.SD != null)
                                {
                                    colIndex = groupColumn[ParamDgvColumnType.SD].Index;
                                    paramDgv[colIndex, rowIndex].Value = paramRange.SD.Value;
                                    FormatCellValue(paramName, paramDgv[colIndex, rowIndex], false, true);
                                    paramDgv[colIndex, rowIndex].Tag = new ParamDgvCellTag(paramName, paramRange.SD);
                                }

                                // Removing the matched range means that whatever remains after the
                                // loop is exactly the set of unshown ranges, which becomes the
                                // hidden list.
                                preVariableValue.Remove(paramRange);
                            }
                        }
                    }
                }

                // Either list may be null here when the model had no WBC entry. GetRefLimits,
                // GetParamRanges and FreshPreValue all check for null before reading.
                var hiderInfo = new HideParamInfo(preValue, preVariableValue);
                paramDgv.Tag = hiderInfo;
            }
            finally
            {
                this.paramDgv.CellValueChanged += OnparamDgv_CellValueChanged;
                this.paramDgv.CellEnter += OnParamDgv_CellEnter;
            }
        }

        /// <summary>
        /// Runs after the limit display mode changes. It refreshes the limit headers and converts
        /// every limit cell in place from its current value, reading the reference cells without
        /// changing them.
        /// </summary>
        protected override void RefreshDisplyValue()
        {
            RefrushLimitOffColumnHeader();
            int groupCount = GroupColumns.Count;
            int rowCount = paramDgv.RowCount;
            for (int groupIndex = 0; groupIndex < groupCount; groupIndex++)
            {
                Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumn = GroupColumns[groupIndex];
                for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                {
                    int referIndex = groupColumn[ParamDgvColumnType.ReferenceValue].Index;
                    ParamDgvCellTag referTag = paramDgv[referIndex, rowIndex].Tag as ParamDgvCellTag;
                    int limitIndex = groupColumn[ParamDgvColumnType.LimitOff].Index;
                    ParamDgvCellTag limitTag = paramDgv[limitIndex, rowIndex].Tag as ParamDgvCellTag;

                    // Padding rows have empty names and are skipped.
                    if (referTag == null || limitTag == null
                        || string.IsNullOrEmpty(referTag.ParamName) || string.IsNullOrEmpty(limitTag.ParamName))
                    {
                        continue;
                    }

                    // Both values are nullable and are passed to ConvertValue as they are.
                    double? referValue = GetCellValue(paramDgv[referIndex, rowIndex]);
                    double? limitValue = GetCellValue(paramDgv[limitIndex, rowIndex]);

                    // After the display mode is switched, each limit is converted from the value
                    // currently in its cell, using the current reference value.
                    paramDgv[limitIndex, rowIndex].Value = ConvertValue(referValue, limitValue, LimitMagnify);
                    // Cell tags are left unchanged, so the RefLimitRecord stored by RefreshChannel
                    // still describes the values as they were loaded.
                    FormatCellValue(referTag.ParamName, paramDgv[limitIndex, rowIndex], true, false);
                }
            }
        }

        #region Overrite Add 2012-07-10
        /// <summary>
        /// Left empty so that changing the analyse mode does nothing extra in this panel.
        /// </summary>
        protected override void OnAnalyzeModeChanged(object sender, EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// components is released only when the control is explicitly disposed, and the base then
        /// releases everything else.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Sets fixed column widths by position within a group and sizes paramDgv to fit its
        /// content inside its parent. A null grid is left alone.
        /// </summary>
        private void AdjustRefLimitDataGridViewSize()
        {
            CallanexDGV c = this.paramDgv;
            if (c == null)
            {
                return;
            }

            {
                // InitializeComponent places the grid in pnlLimit, so that panel's client area is
                // the bound used below.
                System.Windows.Forms.Control parentControl = c.Parent;
                Rectangle pcRect = parentControl.ClientRectangle;
                {
                    // For example, a client rectangle from (0,0) to (1652,348) becomes (2,2) to
                    // (1650,346).
                    pcRect.Inflate(-2, -2);
                }

                int left = c.Left;
                int right = c.Right;
                int top = c.Top;
                int bottom = c.Bottom;

                // Width and height are measured from the columns and rows as they are before the
                // widths below are applied, so a width change takes effect on the bounds on the
                // next layout.
                int wid = c.RowHeadersWidth;
                var colColl = c.Columns;
                foreach (DataGridViewColumn col in colColl)
                {
                    if (col.Visible)
                    {
                        wid += col.Width;
                    }
                }
                int hgt = c.ColumnHeadersHeight;
                var rowColl = c.Rows;
                foreach (DataGridViewRow row in rowColl)
                {
                    if (row.Visible)
                    {
                        hgt += row.Height;
                    }
                }

                // The grid grows to fit its visible rows and columns but never shrinks here. It is
                // then clamped to the parent's client area, inset by 2 pixels on each side.
                right = Math.Max(right, left + wid);
                bottom = Math.Max(bottom, top + hgt);

                left = Math.Max(left, pcRect.Left);
                right = Math.Min(right, pcRect.Right);
                top = Math.Max(top, pcRect.Top);
                bottom = Math.Min(bottom, pcRect.Bottom);

                SizeType currentSizeType = SizeHelper.Instance.CurSizeType;
                bool isSmallSize = (SizeType.Small == currentSizeType);

                int[] siz = new int[] { 82, 75, 124, 68, 68, };
                int columnCnt = c.Columns.Count;

                // After InitializeComponent there are twenty columns, so last is colSetSD4, which
                // the designer already set to Fill.
                var last = (columnCnt <= 0) ? null : c.Columns[columnCnt - 1];
                if (last != null)
                {
                    // The last column fills the remaining width except at the small size, where it
                    // keeps its fixed width.
                    last.AutoSizeMode = isSmallSize ? DataGridViewAutoSizeColumnMode.NotSet : DataGridViewAutoSizeColumnMode.Fill;
                }

                for (int j = 0; j < columnCnt; j++)
                {
                    var column = c.Columns[j];
                    // Widths repeat every five columns to match one group: parameter, reference,
                    // limit, mean, SD. With 20 columns the pattern runs four times, 417 pixels per
                    // group and 1668 in total.
                    int colWidth = siz[j % siz.Length];
                    column.Width = colWidth;
                }
                {
                    Rectangle newBounds = Rectangle.FromLTRB(left, top, right, bottom);
                    c.SetBounds(newBounds.Left, newBounds.Top, newBounds.Width, newBounds.Height);
                }
            }
        }

        /// <summary>
        /// Switches the parameter grid between editable and read-only, with the file grid's row
        /// validation detached while the switch happens.
        /// </summary>
        private void SetReadOnlyStatus(bool readOnly)
        {
            try
            {
                // RowValidating is detached while the read-only state changes, then reattached in
                // the finally block.
                fileDgv.RowValidating -= OnfileDgv_RowValidating;

                // The whole grid's flag is set first, and then the name columns are set to
                // read-only again, so they stay read-only in both states.
                this.paramDgv.ReadOnly = readOnly;
                // Parameter name columns stay read-only even when the grid itself is editable.
                this.colParam1.ReadOnly = true;
                this.colParam2.ReadOnly = true;
                this.colParam3.ReadOnly = true;
                this.colParam4.ReadOnly = true;
            }
            finally
            {
                fileDgv.RowValidating += OnfileDgv_RowValidating;
            }
        }

        /// <summary>
        /// Returns the cell of the given role in the row whose tag names the parameter, searching
        /// the groups in order. An empty name returns null, so padding slots are never matched. The
        /// result is null when the grid does not show the parameter.
        /// </summary>
        private DataGridViewCell GetCell(string paramName, ParamDgvColumnType columnType)
        {
            if (string.IsNullOrEmpty(paramName) || GroupColumns == null)
            {
                return null;
            }

            int columnCount = GroupColumns.Count;
            int rowCount = paramDgv.RowCount;
            for (int i = 0; i < columnCount; i++)
            {
                Dictionary<ParamDgvColumnType, DataGridViewColumn> groupColumn = GroupColumns[i];
                // Each group dictionary has one entry per role, so this finds at most one column
                // in each group.
                foreach (KeyValuePair<ParamDgvColumnType, DataGridViewColumn> item in groupColumn)
                {
                    if (item.Key == columnType)
                    {
                        int colIndex = item.Value.Index;
                        for (int j = 0; j < rowCount; j++)
                        {
                            ParamDgvCellTag tag = paramDgv[colIndex, j].Tag as ParamDgvCellTag;
                            // Tags set in this class always carry a non-null name, with padding
                            // using an empty string, so Equals is called on a string. The first
                            // matching cell across the groups is returned.
                            if (tag != null && tag.ParamName.Equals(paramName))
                            {
                                return paramDgv[colIndex, j];
                            }
                        }
                    }
                }
            }
            return null;
        }

        #region Event
        /// <summary>
        /// Re-formats a value cell of a real parameter whenever its value changes, with the limit
        /// or Mean and SD format chosen from the column's role.
        /// </summary>
        private void OnparamDgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report negative indexes and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            // Name cells are skipped, so the display names written during a rebuild are never
            // formatted as numbers.
            if (IsSpecificColumn(ParamDgvColumnType.ParamName, e.ColumnIndex))
            {
                return;
            }

            ParamDgvCellTag tag = paramDgv[e.ColumnIndex, e.RowIndex].Tag as ParamDgvCellTag;
            if (tag == null || string.IsNullOrEmpty(tag.ParamName))
            {
                return;
            }

            DataGridViewCell cell = paramDgv[e.ColumnIndex, e.RowIndex];
            bool isLimitValue = IsSpecificColumn(ParamDgvColumnType.LimitOff, e.ColumnIndex);
            bool isVal = IsSpecificColumn(ParamDgvColumnType.Mean, e.ColumnIndex)
                            || IsSpecificColumn(ParamDgvColumnType.SD, e.ColumnIndex);
            FormatCellValue(tag.ParamName, cell, isLimitValue, isVal);
        }
        
        /// <summary>
        /// Sets one header text on the limit column of all four groups, chosen by the current
        /// display mode.
        /// </summary>
        private void RefrushLimitOffColumnHeader()
        {
            // The absolute label is used when limits are shown as SD, and the percentage label
            // otherwise.
            string limitHeaderText = LimitIsSD ? ResManager.GetStrOrId("IDS_QC_LIMIT_ABS") : ResManager.GetStrOrId("IDS_QC_LIMIT_PER");
            this.colSD1.HeaderText = limitHeaderText;
            this.colSD2.HeaderText = limitHeaderText;
            this.colSD3.HeaderText = limitHeaderText;
            this.colSD4.HeaderText = limitHeaderText;
        }

        /// <summary>
        /// Fills a file grid row from an imported model, and when setRef is true also rebuilds the
        /// grid and fills reference values and limits from the model. Returns false only for a null
        /// model or row.
        /// </summary>
        private bool HandleMqiFile(bool setRef, DataGridViewRow row, QCLJSetModel model)
        {
            if (model == null || row == null)
            {
                return false;
            }

            // This method always returns true once model and row are non-null, even if the model
            // has no WBC limits.
            row.Cells[this.colLotNo.Name].Value = model.QCMaterialInfo.LotNo;
            row.Cells[this.colDate.Name].Value = model.QCMaterialInfo.ValidDate;
            row.Cells[this.colLevel.Name].Value = QCHelper.GetLevelStr(model.QCMaterialInfo.Level);

            row.Cells[this.colFileNo.Name].Selected = true;

            // The grid is rebuilt first, so values from an earlier lot do not remain next to the
            // imported ones.
            if (setRef)
            {
                this.InitParamDgv(GetQCSetModeQCChannelType(row), GetQCSetModeAnalyseMode(row));
            }

            // When setRef is false only the lot number, date and level are taken, and the
            // parameter grid is left as it was.
            if (setRef && model.RefLimits.ContainsKey(Quavito.Hematology.CommonTypes.CountChannelType.Default))
            {
                var hiddenList = new List<QCParamRefLimit>();//文件中有、表格中未显示的参数
                // Each entry from the file goes to the visible cells with its name or, when the
                // grid has no such cells, to the hidden list.
                foreach (QCParamRefLimit item in model.RefLimits[Quavito.Hematology.CommonTypes.CountChannelType.Default])
                {
                    DataGridViewCell cell;
                    cell = GetCell(item.ParamName, ParamDgvColumnType.ReferenceValue);
                    DataGridViewCell cell2 = GetCell(item.ParamName, ParamDgvColumnType.LimitOff);
                    if (cell == null || cell2 == null)
                    {
                        hiddenList.Add(item);
                    }
                    else
                    {
                        // The handlers were reattached by InitParamDgv above, so these assignments
                        // are formatted by OnparamDgv_CellValueChanged. No RefLimitRecord is
                        // stored, so in percentage mode GetRefLimits converts these limits back
                        // from the shown percentage.
                        cell.Value = item.RefValue;
                        cell2.Value = QCTableHelper.GetDisPlayValue(item.RefValue, item.Limit, LimitMagnify);
                    }
                }

                // The hidden list is replaced by the unshown limits from this file, and the hidden
                // ranges become null.
                paramDgv.Tag = new HideParamInfo(hiddenList, null);
                // The grid has a row here only when InitParamDgv found display parameters.
                // Selecting cell (0, 0) needs at least one.
                paramDgv[0, 0].Selected = true;
            }
            return true;
        }

        private void OnbtnDisplayType_Click(object sender, EventArgs e)
        {
            // The button is passed on as the sender, and the mode switch itself happens in
            // SetQCLimitMagnify.
            SetQCLimitMagnify(sender);
        }

        /// <summary>
        /// Sets the allowed input digits on the entered cell's column for that row's parameter and
        /// role. Name cells and padding cells are skipped.
        /// </summary>
        private void OnParamDgv_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (IsSpecificColumn(ParamDgvColumnType.ParamName, e.ColumnIndex))
            {
                return;
            }

            ParamDgvCellTag tag = paramDgv[e.ColumnIndex, e.RowIndex].Tag as ParamDgvCellTag;
            if (tag == null || string.IsNullOrEmpty(tag.ParamName))
            {
                return;
            }

            bool isLimit = IsSpecificColumn(ParamDgvColumnType.LimitOff, e.ColumnIndex);
            bool isVal = IsSpecificColumn(ParamDgvColumnType.Mean, e.ColumnIndex)
                            || IsSpecificColumn(ParamDgvColumnType.SD, e.ColumnIndex);
            // One column serves rows with different parameters, so the allowed digits are set each
            // time a cell is entered rather than once per column.
            SetDgvCellDigit(tag.ParamName, paramDgv.Columns[e.ColumnIndex] as MRDataGridViewTextBoxColumn, isLimit, isVal);
        }

        /// <summary>
        /// Finds the first group entry whose column has this index and reports whether its type
        /// matches. An index that is not in any group gives false.
        /// </summary>
        private static bool IsSpecificColumn(ParamDgvColumnType columnType, int colIndex)
        {
            if (GroupColumns == null)
            {
                return false;
            }

            foreach (Dictionary<ParamDgvColumnType, DataGridViewColumn> group in GroupColumns)
            {
                foreach (KeyValuePair<ParamDgvColumnType, DataGridViewColumn> pair in group)
                {
                    // The match is by column index. The first column found with that index decides
                    // the answer, whatever its role.
                    if (pair.Value.Index == colIndex)
                    {
                        return (columnType == pair.Key);
                    }
                }
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Holds limits and ranges loaded from a model or file for parameters the grid does not
        /// show. Either list may be null.
        /// </summary>
        private class HideParamInfo
        {
            private List<QCParamRefLimit> limits = new List<QCParamRefLimit>();
            private List<QCParamVariableRange> ranges = new List<QCParamVariableRange>();

            /// <summary>
            /// The lists are stored as given, not copied, so later changes made through Limits,
            /// such as those in FreshPreValue, update the same list.
            /// </summary>
            public HideParamInfo(List<QCParamRefLimit> srclimits, List<QCParamVariableRange> srcranges)
            {
                this.limits = srclimits;
                this.ranges = srcranges;
            }

            public List<QCParamRefLimit> Limits
            {
                get { return this.limits; }
            }

            public List<QCParamVariableRange> Ranges
            {
                get { return this.ranges; }
            }
        }

        /// <summary>
        /// 获取指定范围的参数
        /// </summary>
        /// <param name="parameters">所有参数</param>
        /// <param name="start">起始位置</param>
        /// <param name="count">要求个数</param>
        /// <returns>指定范围的参数</returns>
        private static string[] GetRangeParams(string[] parameters, int start, int count)
        {
            // Slots past the end of the list are filled with empty strings, not null. For example,
            // 23 parameters with start 18 and count 6 give five names and one empty string.
            string[] pars = new string[count];

            int totalCount = parameters.Length;
            // A start beyond the end of the list gives all empty strings, and a count of zero
            // gives an empty array.
            for (int i = 0; i < count; i++)
            {
                int j = start + i;
                if (j < totalCount)
                {
                    pars[i] = parameters[j];
                }
                else
                {
                    pars[i] = string.Empty;
                }
            }

            return pars;
        }

        /// <summary>
        /// 窗体控件初始化
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle16 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle17 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle18 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle19 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle20 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle21 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle22 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle23 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle24 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle25 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle26 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(QCLJSetBloodRoutine));
            this.paramDgv = new CallanexDGV();
            this.colParam1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue1 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSD1 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSetValue1 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSetSD1 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colParam2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue2 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSD2 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSetValue2 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSetSD2 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colParam3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue3 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSD3 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSetValue3 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSetSD3 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colParam4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue4 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSD4 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSetValue4 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colSetSD4 = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.btnDisplayType = new Quavito.Hematology.PublicControls.MRButton();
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
            this.pnlLimit.Controls.Add(this.paramDgv);
            this.pnlLimit.Size = new System.Drawing.Size(1652, 348);
            this.pnlLimit.Controls.SetChildIndex(this.paramDgv, 0);
            this.pnlLimit.Controls.SetChildIndex(this.btnDisplayType, 0);
            this.pnlLimit.Controls.SetChildIndex(this.lblParam, 0);
            // 
            // lblParam
            // 
            this.lblParam.Location = new System.Drawing.Point(4, 15);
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
            this.paramDgv.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.paramDgv.BackgroundColor = System.Drawing.Color.White;
            this.paramDgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.paramDgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.paramDgv.Columns.AddRange(new DataGridViewColumn[] {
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
			this.colSetSD3,
			this.colParam4,
			this.colValue4,
			this.colSD4,
			this.colSetValue4,
			this.colSetSD4});
            paramDgv.CrossHeadText = null;
            this.paramDgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.paramDgv.Identifier = null;
            this.paramDgv.Location = new System.Drawing.Point(3, 40);
            this.paramDgv.Name = "paramDgv";
            paramDgv.PageRepeatPrint = false;
            paramDgv.PrintId = null;
            this.paramDgv.RowHeadersVisible = false;
            this.paramDgv.Size = new System.Drawing.Size(1643, 305);
            this.paramDgv.TabIndex = 0;
            paramDgv.UnifyUI = false;
            paramDgv.VirtualModeSortedColumn = null;
            paramDgv.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colParam1.DefaultCellStyle = dataGridViewCellStyle14;
            this.colParam1.HeaderText = "参数";
            this.colParam1.Name = "colParam1";
            this.colParam1.ReadOnly = true;
            this.colParam1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colParam1.Width = 68;
            this.colValue1.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colValue1.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colValue1.DefaultCellStyle = dataGridViewCellStyle4;
            colValue1.DisableImeMode = true;
            this.colValue1.HeaderText = "参考值";
            this.colValue1.MaxInputLength = 8;
            this.colValue1.Name = "colValue1";
            this.colValue1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colValue1.Width = 75;
            this.colSD1.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSD1.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle15.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle15.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colSD1.DefaultCellStyle = dataGridViewCellStyle15;
            colSD1.DisableImeMode = true;
            this.colSD1.HeaderText = "偏差限(#)";
            this.colSD1.MaxInputLength = 8;
            this.colSD1.Name = "colSD1";
            this.colSD1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSD1.Width = 124;
            this.colSetValue1.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSetValue1.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colSetValue1.DefaultCellStyle = dataGridViewCellStyle5;
            colSetValue1.DisableImeMode = true;
            this.colSetValue1.HeaderText = "Mean";
            this.colSetValue1.MaxInputLength = 8;
            this.colSetValue1.Name = "colSetValue1";
            this.colSetValue1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSetValue1.Width = 68;
            this.colSetSD1.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSetSD1.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle16.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle16.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle16.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle16.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colSetSD1.DefaultCellStyle = dataGridViewCellStyle16;
            colSetSD1.DisableImeMode = true;
            this.colSetSD1.HeaderText = "SD";
            this.colSetSD1.MaxInputLength = 8;
            this.colSetSD1.Name = "colSetSD1";
            this.colSetSD1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSetSD1.Width = 68;
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle17.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle17.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle17.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle17.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colParam2.DefaultCellStyle = dataGridViewCellStyle17;
            this.colParam2.HeaderText = "参数";
            this.colParam2.Name = "colParam2";
            this.colParam2.ReadOnly = true;
            this.colParam2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colParam2.Width = 68;
            this.colValue2.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colValue2.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colValue2.DefaultCellStyle = dataGridViewCellStyle6;
            colValue2.DisableImeMode = true;
            this.colValue2.HeaderText = "参考值";
            this.colValue2.MaxInputLength = 8;
            this.colValue2.Name = "colValue2";
            this.colValue2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colValue2.Width = 75;
            this.colSD2.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSD2.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle18.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colSD2.DefaultCellStyle = dataGridViewCellStyle18;
            colSD2.DisableImeMode = true;
            this.colSD2.HeaderText = "偏差限(#)";
            this.colSD2.MaxInputLength = 8;
            this.colSD2.Name = "colSD2";
            this.colSD2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSD2.Width = 124;
            this.colSetValue2.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSetValue2.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colSetValue2.DefaultCellStyle = dataGridViewCellStyle8;
            colSetValue2.DisableImeMode = true;
            this.colSetValue2.HeaderText = "Mean";
            this.colSetValue2.MaxInputLength = 8;
            this.colSetValue2.Name = "colSetValue2";
            this.colSetValue2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSetValue2.Width = 68;
            this.colSetSD2.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSetSD2.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle19.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle19.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colSetSD2.DefaultCellStyle = dataGridViewCellStyle19;
            colSetSD2.DisableImeMode = true;
            this.colSetSD2.HeaderText = "SD";
            this.colSetSD2.MaxInputLength = 8;
            this.colSetSD2.Name = "colSetSD2";
            this.colSetSD2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSetSD2.Width = 68;
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle20.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle20.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle20.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle20.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle20.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colParam3.DefaultCellStyle = dataGridViewCellStyle20;
            this.colParam3.HeaderText = "参数";
            this.colParam3.Name = "colParam3";
            this.colParam3.ReadOnly = true;
            this.colParam3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colParam3.Width = 68;
            this.colValue3.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colValue3.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colValue3.DefaultCellStyle = dataGridViewCellStyle10;
            colValue3.DisableImeMode = true;
            this.colValue3.HeaderText = "参考值";
            this.colValue3.MaxInputLength = 8;
            this.colValue3.Name = "colValue3";
            this.colValue3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colValue3.Width = 75;
            this.colSD3.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSD3.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle21.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle21.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle21.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle21.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colSD3.DefaultCellStyle = dataGridViewCellStyle21;
            colSD3.DisableImeMode = true;
            this.colSD3.HeaderText = "偏差限(#)";
            this.colSD3.MaxInputLength = 8;
            this.colSD3.Name = "colSD3";
            this.colSD3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSD3.Width = 124;
            this.colSetValue3.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSetValue3.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colSetValue3.DefaultCellStyle = dataGridViewCellStyle11;
            colSetValue3.DisableImeMode = true;
            this.colSetValue3.HeaderText = "Mean";
            this.colSetValue3.MaxInputLength = 8;
            this.colSetValue3.Name = "colSetValue3";
            this.colSetValue3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSetValue3.Width = 68;
            this.colSetSD3.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSetSD3.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle22.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle22.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle22.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle22.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colSetSD3.DefaultCellStyle = dataGridViewCellStyle22;
            colSetSD3.DisableImeMode = true;
            this.colSetSD3.HeaderText = "SD";
            this.colSetSD3.MaxInputLength = 8;
            this.colSetSD3.Name = "colSetSD3";
            this.colSetSD3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSetSD3.Width = 68;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colParam4.DefaultCellStyle = dataGridViewCellStyle2;
            this.colParam4.HeaderText = "参数";
            this.colParam4.Name = "colParam4";
            this.colParam4.ReadOnly = true;
            this.colParam4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colParam4.Width = 68;
            this.colValue4.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colValue4.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle23.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle23.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle23.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle23.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colValue4.DefaultCellStyle = dataGridViewCellStyle23;
            colValue4.DisableImeMode = true;
            this.colValue4.HeaderText = "参考值";
            this.colValue4.MaxInputLength = 8;
            this.colValue4.Name = "colValue4";
            this.colValue4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colValue4.Width = 75;
            this.colSD4.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSD4.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle24.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle24.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle24.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle24.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colSD4.DefaultCellStyle = dataGridViewCellStyle24;
            colSD4.DisableImeMode = true;
            this.colSD4.HeaderText = "偏差限(#)";
            this.colSD4.MaxInputLength = 8;
            this.colSD4.Name = "colSD4";
            this.colSD4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSD4.Width = 124;
            this.colSetValue4.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSetValue4.AdvancedProperty.Minvalue = 0;
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle25.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle25.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle25.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle25.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colSetValue4.DefaultCellStyle = dataGridViewCellStyle25;
            colSetValue4.DisableImeMode = true;
            this.colSetValue4.HeaderText = "Mean";
            this.colSetValue4.MaxInputLength = 8;
            this.colSetValue4.Name = "colSetValue4";
            this.colSetValue4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSetValue4.Width = 68;
            this.colSetSD4.AdvancedProperty.InputType = InputControl.DigitalOnly;
            this.colSetSD4.AdvancedProperty.Minvalue = 0;
            this.colSetSD4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle26.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle26.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle26.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle26.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.colSetSD4.DefaultCellStyle = dataGridViewCellStyle26;
            colSetSD4.DisableImeMode = true;
            this.colSetSD4.HeaderText = "SD";
            this.colSetSD4.MaxInputLength = 8;
            this.colSetSD4.Name = "colSetSD4";
            this.colSetSD4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnDisplayType
            // 
            this.btnDisplayType.Anchor = ((AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
            this.btnDisplayType.Location = new System.Drawing.Point(1506, 6);
            this.btnDisplayType.Name = "btnDisplayType";
            this.btnDisplayType.Size = new System.Drawing.Size(140, 34);
            this.btnDisplayType.TabIndex = 3;
            this.btnDisplayType.Text = "#按绝对值显示";
            this.btnDisplayType.UseVisualStyleBackColor = false;
            this.btnDisplayType.Click += new System.EventHandler(this.OnbtnDisplayType_Click);

            // QCLJSetBloodRoutine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "QCLJSetBloodRoutine";
            this.Size = new System.Drawing.Size(1652, 791);
            this.pnlLimit.ResumeLayout(false);
            this.pnlLimit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.paramDgv)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
