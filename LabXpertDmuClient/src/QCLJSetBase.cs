/*
 * Provides the editing page for a grid of Levey-Jennings QC files, where row index plus one is the
 * file's batch number, and a service-backed model drives the channel parameter area below it.
 * SetSerialNo must run first: it binds the instrument, builds and wires the grid, then Fresh loads
 * every stored summary from the QC management service and tags those rows with a QCSetTag, while
 * empty rows keep a null Tag. Selecting a row pushes its batch number to the service as the
 * current one, and the service's current model then feeds the subclass hooks. Save, CanLeave and
 * SyncQCSet all read the selected row back into a model with GetModelFromUI, compare it with the
 * service's current model and with DefaultModel, validate it, and write it through UpdateLJSet,
 * which reloads the whole grid on success. Subclasses supply channels, reference limits, parameter
 * ranges, levels, sample modes and the parameter grid through the virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.DryrunRuleStatistics;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonComponents;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using QCMaterialSource = Quavito.Hematology.CommonTypes.QCMaterialSource;
    /// <summary>
    /// Base class for the LJ QC settings pages; the empty virtual members are extension points, and
    /// the base versions return empty collections, true or false so that the shared flow still
    /// runs.
    /// </summary>
    public class QCLJSetBase : QCPanelBase
    {
        /// <summary>
        /// Holds the one sync worker that is running; while it is non-null SyncQCSet refuses to
        /// start another, and it is cleared by the worker's completion handler or by Dispose.
        /// </summary>
        private SyncQCSetWorker recoderWorker;
        private CountChannelType[] channelTypes;
        #region Prop
        /// <summary>
        /// 定标上下限显示的方式
        /// </summary>
        private QCLimitMagnify limitMagnify = QCLimitMagnify.TwoSD;

        /// <summary>
        /// Starts as TwoSD and is replaced with the service value in InitFileDgv and after a
        /// successful toggle in SetQCLimitMagnify.
        /// </summary>
        public QCLimitMagnify LimitMagnify
        {
            get { return this.limitMagnify; }
        }

        protected Dictionary<string, string> CurrentParamUnitDic { get; set; }

        /// <summary>
        /// 质控物信息，批号/水平/日期等都为只读状态
        /// 底色
        /// </summary>
        protected Color ReadOnlyColor { get; set; }

        /// <summary>
        /// 质控物信息，批号/水平/日期等都为非只读状态
        /// </summary>
        protected Color DefaultColor { get; set; }

        /// <summary>
        /// 最大点数
        /// </summary>
        protected int MaxPoints { get; set; }

        /// <summary>
        /// Set in the constructor to the date two months after the current date; it is the default
        /// valid date of new files and the fallback when a date cell is empty.
        /// </summary>
        protected DateTime DefautDate { get; set; }

        /// <summary>
        /// Rebuilt by InitDefaultModel on every Fresh; rows with no stored file show it, and
        /// IsNotDefaultData compares against it.
        /// </summary>
        protected QCLJSetModel DefaultModel { get; set; }

        /// <summary>
        /// 当前仪器分析模式
        /// </summary>
        private string[] modes = new string[] { };
        #endregion
        #region Field

        /// <summary>
        /// Decides the text GetLimitMagnifyStr returns, the mode SetQCLimitMagnify switches to, and
        /// whether GetCellDigit uses the fixed one-digit rule.
        /// </summary>
        protected bool LimitIsSD
        {
            get
            {
                return QCTableHelper.CheckLimitIsSD(this.limitMagnify);
            }
        }

        private List<QCSetSummary> QCSetSummaries = new List<QCSetSummary>();

        /// <summary>
        /// Translates between the sample-mode display string and its SampleMode/BloodMode pair and
        /// QC channel type; the grid stores only the string, so every read goes back through this
        /// object.
        /// </summary>
        protected QCSetCountMode setModeCollection = new QCSetCountMode();
        #endregion

        #region View

        public QCLJSetBase()
        {
            InitializeComponent();
            // Overrides the Font scaling that InitializeComponent just set, so the designer sizes
            // are used unscaled.
            AutoScaleMode = AutoScaleMode.None;
            // 初始化颜色
            this.ReadOnlyColor = Color.FromArgb(240, 240, 240);
            this.DefaultColor = Color.White;
            // Only the date part is kept, so comparisons by ValidDate.Date in ModelIsChanged are
            // not affected by the time of day.
            this.DefautDate = DateTimeHelper.Now.AddMonths(2).Date;

            // These columns are registered as not visible for H50 instruments.
            this.instrumentInVisibleItems.Add(InstrumentType.H50, new List<DataGridViewColumn>() { this.colSubType, this.colSampleID, this.colLisCode, this.colOpearator });

            // Runs after InitializeComponent because it works on the grid that the designer code
            // creates.
            QCTableHelper.InitDataGridView(fileDgv);
        }

        /// <summary>
        /// The base texts are loaded first; then the designer's placeholder headers and labels are
        /// replaced with resource strings.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.lblFile.Text = ResManager.GetStrOrId("IDS_QC_FILE_INFO");
            this.lblParam.Text = ResManager.GetStrOrId("IDS_STATIC_QC_REF_LIMIT");

            this.colFileNo.HeaderText = ResManager.GetStrOrId("IDS_STATIC_FILE_NO");
            this.colLotNo.HeaderText = ResManager.GetStrOrId("IDS_LOT_NO");
            this.colLevel.HeaderText = ResManager.GetStrOrId("IDS_LABEL_LEVEL");
            this.colDate.HeaderText = ResManager.GetStrOrId("IDS_LICENCE_EXPIRYDATE");
            this.colSubType.HeaderText = ResManager.GetStrOrId("IDS_ LJ_QC_CS");
            this.colSampleMode.HeaderText = ResManager.GetStrOrId("IDS_BLOODMODE");
            this.colAnalyseMode.HeaderText = ResManager.GetStrOrId("IDS_ANALYSIS_MODE");
            this.colSampleID.HeaderText = ResManager.GetStrOrId("IDS_ LJ_QC_ID");
            this.colLisCode.HeaderText = ResManager.GetStrOrId("IDS_QCSETTING_COLMUN_TRANSNO");
            this.colOpearator.HeaderText = ResManager.GetStrOrId("IDS_STATIC_SETTER");
            this.colDataCount.HeaderText = ResManager.GetStrOrId("IDS_QC_COUNT_NUM");
            this.colUse.HeaderText = ResManager.GetStrOrId("IDS_QC_INUSE");

            this.lblTips.Text = ResManager.GetStrOrId("IDS_QC_SETTING_DISABLE_REASON_NOTE");
        }
        #endregion

        #region Controller

        /// <summary>
        /// A read-only grid can always be left. Otherwise the user is prompted only when the
        /// selected row differs from what is stored and is not just the default row.
        /// </summary>
        public override bool CanLeave()
        {
            if (this.fileDgv.ReadOnly)
            {
                return true;
            }

            QCLJSetModel model = this.GetModelFromUI();
            if (this.IsChanged(model) && this.IsNotDefaultData(model))
            {
                // Yes validates and saves, and it returns false when either step fails so the user
                // stays on the row. No discards the edits, and Cancel or any other result keeps
                // the user here.
                DialogResult result = MRMessageBox.Show(this, ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"), ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);
                switch (result)
                {
                    case DialogResult.Yes:
                        if (!this.ValidateInput(model))
                        {
                            return false;
                        }
                        return this.UpdateLJSet(model);
                    case DialogResult.No:
                        // Discarding restores the row in place, so a missing current row has
                        // nothing to restore and leaving is allowed.
                        DataGridViewRow currentRow = this.fileDgv.CurrentRow;
                        if (null == currentRow)
                        {
                            GenericLogger<TraceLogger>.RecordInfo("QCLJSetBase.CanLeave: null == this.fileDgv.CurrentRow");
                            return true;
                        }
                        this.fileDgv[this.colFileNo.Index, currentRow.Index].Selected = true;
                        if (currentRow.Tag == null)
                        {
                            // A null Tag means the row has no stored file, so it goes back to the
                            // default values.
                            this.SetDefaultFileRow(currentRow);
                        }
                        else
                        {
                            // The service's current model is the one for the batch that
                            // RefreshChannel last pushed, which is this row's file.
                            QCLJSetModel current = this.GetCurrentModel();
                            this.SetModel(current);
                        }
                        // Re-runs the selection refresh so that the parameter area matches the
                        // restored row.
                        this.OnfileDgv_SelectionChanged(null, null);
                        return true;
                    case DialogResult.Cancel:
                        return false;
                    default:
                        return false;
                }
            }
            return base.CanLeave();
        }

        /// <summary>
        /// 页面加载时初始化数据
        /// </summary>
        public void SetSerialNo(string serialNo, InstrumentQCChannelType instrumentQCChannelType, InstrumentType instrumentType)
        {
            // All columns are made visible again before the instrument is applied; the later steps
            // hide what does not apply.
            foreach (DataGridViewColumn column in this.fileDgv.Columns)
            {
                column.Visible = true;
            }
            // The order matters: InitFileDgv reads CurrentQCSupportIVDInfo and the service limits
            // and adds the rows, and Fresh then fills those rows and selects the current batch.
            this.SetInstrument(serialNo, instrumentQCChannelType, instrumentType);
            this.InitFileDgv();
            // Fresh returns the selected row's channel type and analyse mode, and these seed the
            // parameter grid.
            InstrumentQCChannelType qCChannelType = 0;
            string analyseMode = string.Empty;
            this.Fresh(out qCChannelType, out analyseMode);
            this.InitParamDgv(qCChannelType, analyseMode);

            this.OnfileDgv_SelectionChanged(null, null);

            // This local array shadows the modes field. The analyse-mode column is shown only when
            // the instrument supports more than one mode, and a null or single-item list hides it.
            string[] modes = ClientServiceOP.Instance.AnalyzerManagerService.GetSupportModes(instrumentType);
            if (modes != null && modes.Count() > 1)
            {
                this.colAnalyseMode.Visible = true;
            }
            else
            {
                this.colAnalyseMode.Visible = false;
            }
            // Runs after every visibility change above, so whatever it hides stays hidden.
            SetInvisibleByHand();
        }

        /// <summary>
        /// Does nothing here; the path is passed by ref so that an override can hand back a
        /// different path.
        /// </summary>
        public virtual void ReadMqiFile(ref string path)
        {
        }

        /// <summary>
        /// A sync needs the instrument to be on line and no sync already running; both refusals are
        /// only logged.
        /// </summary>
        public void SyncQCSet(Control ctr)
        {
            bool isOnLine = this.CheckOnLine(this.SerialNo);
            if (!isOnLine)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCLJSetBase.SyncQCSet, this.SerialNo is not on line!");
                return;
            }
            if (null != recoderWorker)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCLJSetBase.SyncQCSet, this.recorderWorker is not null!");
                return;
            }

            QCLJSetModel model = this.GetModelFromUI();
            // Pending edits are saved first with the same test that CanLeave uses, and the sync is
            // abandoned if validation or saving fails.
            if (this.IsChanged(model) && this.IsNotDefaultData(model))
            {
                if (!this.ValidateInput(model))
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCLJSetBase.SyncQCSet, this.ValidateInput(model) is fail, BatchNo:{0}", model.BatchNo);
                    return;
                }
                if (!UpdateLJSet(model))
                {
                    GenericLogger<TraceLogger>.RecordInfo("QCLJSetBase.SyncQCSet, this.UpdateLJSet(model) is fail, BatchNo:{0}", model.BatchNo);
                    return;
                }
                // Control.Update repaints any invalidated areas at once, before the worker starts.
                base.Update();
            }

            // The completion handler shows a success or failure tip on the caller's control, shows
            // nothing for Empty, and then disposes and clears the worker so a later sync can
            // start.
            RunWorkerCompletedEventHandler back = (sender, e) =>
            {
                switch ((SyncQCSetResult)e.Result)
                {
                    case SyncQCSetResult.Fail:
                        MRMsgTipsHelp.Instance.ShowTips(ctr, ResManager.GetStrOrId("IDS_FAIL_SYNC_QC_SET"));
                        break;
                    case SyncQCSetResult.Success:
                        MRMsgTipsHelp.Instance.ShowTips(ctr, ResManager.GetStrOrId("IDS_SUCCESS_SYNC_QC_SET"));
                        break;
                    case SyncQCSetResult.Empty:
                        break;
                    default:
                        break;
                }
                this.recoderWorker.Dispose();
                this.recoderWorker = null;
            };

            SyncQCSetWorker worker = new SyncQCSetWorker(ctr);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(back);
            worker.RunWorkerAsync();
            // Stored so that a second call is refused until the completion handler clears it.
            this.recoderWorker = worker;

            // If the worker has not finished within the 3000 passed to DetectWorkingCompleted, a
            // progress display is started.
            if (!worker.DetectWorkingCompleted(3000))
            {
                worker.BeginProgress();
            }
        }

        /// <summary>
        /// Does nothing here; an override receives the control to report on.
        /// </summary>
        public virtual void OnLineDownLoadMqiFile(Control ctrl)
        {
        }

        /// <summary>
        /// 定标界面保存操作
        /// </summary>
        public void Save()
        {
            // Returns silently when the grid is read-only, when ValidateInput fails (it shows its
            // own tips), or when nothing changed. A row with no stored identifier always counts as
            // changed, so any valid new row is saved even if it matches the defaults.
            if (this.fileDgv.ReadOnly) return;
            QCLJSetModel model = this.GetModelFromUI();
            if (this.ValidateInput(model))
            {
                if (this.IsChanged(model))
                {
                    this.UpdateLJSet(model);
                }
            }
        }

        /// <summary>
        /// 复制设定
        /// </summary>
        public void CopySet()
        {
            // The model is taken straight from the UI without saving, so the copy dialog receives
            // the current edits. Nothing opens when no compatible instrument is on line.
            if (null == CurrentQCSupportIVDInfo)
                return;
            QCLJSetModel model = this.GetModelFromUI();

            if (!this.ValidateInput(model))
            {
                return;
            }

            List<QCDetailInstrumentInfo> instruments = GetOnLineLJQcCompatibleIVDs();
            if (instruments == null || instruments.Count <= 0)
            {
                return;
            }
            // The form is disposed when the modal dialog closes.
            using (CopyQCLJSetForm form = new CopyQCLJSetForm(model, instruments))
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// 获取首次定标数据
        /// </summary>
        public void GetPreValue()
        {
            // Does nothing while the grid is read-only, because the fetched values would be
            // written into the parameter area.
            if (this.fileDgv.ReadOnly)
            {
                return;
            }
            LimitMagnifyForm form = new LimitMagnifyForm(this.limitMagnify);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // The chosen magnify is used only for this request; the page's own limitMagnify is
                // left unchanged.
                QCLimitMagnify limitMagnify = form.GetQCLimitMagnify();
                Dictionary<CountChannelType, QCParamVariableRange[]> preValues = ClientServiceOP.Instance.QCManagementService.GetPredefineValue(limitMagnify);
                // A1c channels are checked by HasA1cPrevalue, which returns false in this class,
                // so an A1c page shows the "save first" message unless a subclass overrides it.
                bool hasValue = !QCHelper.IsA1cQChannel(this.instrumentQCChannelType) ? QCHelper.HasPrevalue(preValues) : this.HasA1cPrevalue(preValues);
                if (!hasValue)
                {
                    MRMessageBox.Show(ResManager.GetStrOrId("IDS_QC_PREDEF_SAVEFIRST"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                    return;
                }

                FreshPreValue(preValues);
            }
        }

        /// <summary>
        /// 参数显隐
        /// </summary>
        public void SetParamDisplay()
        {
            // The grid and the shared view model are refreshed only when the dialog closes with OK
            // and reports that the displayed parameters changed.
            using (ParamDisplayForm form = new ParamDisplayForm())
            {
                if (DialogResult.OK == form.ShowDialog(this))
                {
                    if (form.ParamsDisplayUpdated)
                    {
                        this.OnfileDgv_SelectionChanged(null, null);
                        LJMultiQCViewModel.Instance.UpdateDisplayParam();
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the sender is an MRButton. When LimitIsSD is true it asks for TwoCV,
        /// otherwise TwoSD.
        /// </summary>
        protected void SetQCLimitMagnify(object sender)
        {
            if (sender is MRButton)
            {
                MRButton btn = (MRButton)sender;
                QCLimitMagnify qcLimitMagnify = this.LimitIsSD ? QCLimitMagnify.TwoCV : QCLimitMagnify.TwoSD;
                // On success the mode is read back from the service instead of using the requested
                // value, and then the button text and the displayed values are refreshed; on
                // failure nothing changes.
                if (ClientServiceOP.Instance.QCManagementService.SetQCLimitMagnify(qcLimitMagnify))
                {
                    this.limitMagnify = ClientServiceOP.Instance.QCManagementService.GetQCLimitMagnify();
                    btn.Text = this.GetLimitMagnifyStr();
                    this.RefreshDisplyValue();
                }
            }
        }

        /// <summary>
        /// 获取限值按钮显示的文本
        /// </summary>
        /// <returns>按钮文本</returns>
        protected string GetLimitMagnifyStr()
        {
            // The label matches the toggle: while LimitIsSD is true the button carries
            // IDS_QC_SHOW_PERCENT, and clicking it moves to TwoCV.
            if (this.LimitIsSD)
            {
                return ResManager.GetStrOrId("IDS_QC_SHOW_PERCENT");
            }
            return ResManager.GetStrOrId("IDS_QC_SHOW_ABSOLUTE");
        }
        #endregion

        #region virtual

        /// <summary>
        /// 首次定标从质控仪取的个通道离散值
        /// </summary>
        /// <param name="preValues">获取的离散值</param>
        protected virtual void FreshPreValue(Dictionary<CountChannelType, QCParamVariableRange[]> preValues)
        {
        }

        /// <summary>
        /// This model defines what an empty row shows and is the baseline for IsNotDefaultData. New
        /// files default to Quavito_BC_6D, not in use, with zero points out of MaxPoints.
        /// </summary>
        protected virtual void InitDefaultModel()
        {
            // MaxPoints must already be set by InitFileDgv, or Total would be zero and the count
            // cell would read 0/0.
            QCLJSetModel defaultModel = QCLJSetModel.Empty;
            defaultModel.IsEmpty = false;
            defaultModel.QCMaterialInfo = new QCMaterialInfo();
            defaultModel.QCCountInfo = new QCCountInfo();
            defaultModel.QCUserIdentifier = new QCUserIdentifier();
            defaultModel.QCMaterialInfo.LotNo = string.Empty;
            // Uses DefautDate, so the default row's date is the same one GetModelFromUI falls back
            // to for an empty date cell.
            defaultModel.QCMaterialInfo.ValidDate = this.DefautDate;
            defaultModel.QCMaterialInfo.Source = QCMaterialSource.Quavito_BC_6D; // 有效期为待机日期往后推2，同时为商控。
            defaultModel.QCUserIdentifier.SampleID = string.Empty;
            defaultModel.QCUserIdentifier.LisID = string.Empty;
            defaultModel.InputPerson = string.Empty;
            defaultModel.CurrentNo = 0;
            defaultModel.Total = this.MaxPoints;
            defaultModel.Useable = false;
            this.DefaultModel = defaultModel;
        }

        // 重置当前参数表
        protected virtual void InitParamDgv(InstrumentQCChannelType instrumentQCChannelType, string analyseMode)
        {
        }

        // 检查参数表输入是否正确
        protected virtual bool ValidateParam()
        {
            // The base accepts any parameter input; subclasses check their own parameter grid.
            return true;
        }
        #endregion

        #region Private
        #region SetUIStatus
        private void SetDefaultFileRow(DataGridViewRow row)
        {
            // SetValues with one value fills only the first cell, so the file number becomes index
            // plus one (row 0 shows "1") and SetFileRow writes the other cells.
            row.SetValues(new object[] { (row.Index + 1).ToString() });
            this.SetFileRow(row, this.DefaultModel);
            // The null Tag is set last so the row is treated as having no stored file, whatever
            // Tag it held before.
            row.Tag = null;
        }

        private void SetFileRow(DataGridViewRow row, QCLJSetModel model)
        {
            // Both overloads return early on null and copy the same fields into the full overload,
            // so summary rows and model rows are drawn the same way.
            if (null == row || null == model)
            {
                return;
            }
            this.SetFileRow(row, model.CurrentNo, model.Total, model.QCMaterialInfo, model.QCCountInfo, model.QCUserIdentifier, model.InputPerson, model.Useable);
        }

        private void SetFileRow(DataGridViewRow row, QCSetSummary summary)
        {
            if (null == row || null == summary)
            {
                return;
            }
            this.SetFileRow(row, summary.CurrentNo, summary.Total, summary.QCMaterialInfo, summary.QCCountInfo, summary.QCUserIdentifier, summary.InputPerson, summary.Useable);
        }

        private void SetFileRow(DataGridViewRow row, int currentNo, int total, QCMaterialInfo materialInfo, QCCountInfo countInfo, QCUserIdentifier userIdentifier, string inputPerson, bool useable)
        {
            // Each editable cell's ReadOnly follows the grid's ReadOnly state. The operator and
            // count cells are not touched here, because SetReadOnlyStatus keeps their columns
            // read-only.
            bool readOnlyis = fileDgv.ReadOnly;
            row.Cells[this.colLotNo.Name].Value = materialInfo.LotNo;
            row.Cells[this.colLotNo.Name].ReadOnly = readOnlyis;

            row.Cells[this.colLevel.Name].Value = QCHelper.GetLevelStr(materialInfo.Level);
            row.Cells[this.colLevel.Name].ReadOnly = readOnlyis;

            row.Cells[this.colDate.Name].Value = materialInfo.ValidDate;
            row.Cells[this.colDate.Name].ReadOnly = readOnlyis;
            // An expired date is painted with the expiry colour; otherwise the row's default back
            // colour is restored, so a reused row does not keep an old highlight.
            if (QCHelper.IsExpiry(materialInfo.ValidDate))
            {
                row.Cells[this.colDate.Name].Style.BackColor = QCHelper.ExpiryColor;
            }
            else
            {
                row.Cells[this.colDate.Name].Style.BackColor = row.DefaultCellStyle.BackColor;
            }

            row.Cells[this.colSubType.Name].Value = QCHelper.GetQCMaterialSourceStr(materialInfo.Source);
            row.Cells[this.colSubType.Name].ReadOnly = readOnlyis;

            // The display string comes from setModeCollection so that GetModelFromUI and
            // GetQCSetModeQCChannelType can map it back.
            row.Cells[this.colSampleMode.Name].Value = this.setModeCollection.GetQCSetModeStr(countInfo.SampleMode, (BloodMode)countInfo.BloodMode);
            row.Cells[this.colSampleMode.Name].ReadOnly = readOnlyis;

            row.Cells[this.colAnalyseMode.Name].Value = UIHelper.GetAnalyzeModeString(countInfo.AnalyzeMode);
            row.Cells[this.colAnalyseMode.Name].ReadOnly = readOnlyis;

            row.Cells[this.colSampleID.Name].Value = userIdentifier.SampleID;
            row.Cells[this.colSampleID.Name].ReadOnly = readOnlyis;

            row.Cells[this.colLisCode.Name].Value = userIdentifier.LisID;
            row.Cells[this.colLisCode.Name].ReadOnly = readOnlyis;

            row.Cells[this.colOpearator.Name].Value = inputPerson;
            // Written as current/total in the current culture; for example, 12 points in a
            // 31-point file gives "12/31".
            row.Cells[this.colDataCount.Name].Value = currentNo.ToString(CultureInfo.CurrentCulture) + "/" + total.ToString(CultureInfo.CurrentCulture);
            row.Cells[this.colUse.Name].Value = useable;
            row.Cells[this.colUse.Name].ReadOnly = readOnlyis;
        }

        /// <summary>
        /// 不是默认设定的称之为有数据
        /// </summary>
        /// <param name="model">设定界面展示数据</param>
        /// <returns>是否包含真实数据</returns>
        private bool IsNotDefaultData(QCLJSetModel model)
        {
            // Any row with a stored identifier holds real data. For a new row, data counts as real
            // only when it differs from DefaultModel; if either model is null, ModelIsChanged
            // returns false and the row is treated as default.
            if (!string.IsNullOrEmpty(model.Identifier))
            {
                return true;
            }
            return this.ModelIsChanged(model, this.DefaultModel);
        }
        #endregion
        #region virtual

        /// <summary>
        /// The base returns no channels, so ValidateInput always stops at its "at least one
        /// channel" check unless a subclass overrides this.
        /// </summary>
        protected virtual CountChannelType[] GetChannels()
        {
            List<CountChannelType> channels = new List<CountChannelType>();
            return channels.ToArray();
        }

        /// <summary>
        /// The base accepts every sample ID; subclasses can show their own tip and return false.
        /// </summary>
        protected virtual bool ValidateSampleId(DataGridViewRow row)
        {
            return true;
        }

        /// <summary>
        /// The sources are added in the order Quavito_BC_6D, Other_BR60, Quavito_BC_RET. The number of rows is
        /// the service's maximum file count, and the file number, operator and count cells are
        /// painted ReadOnlyColor.
        /// </summary>
        protected virtual void InitFileDgv()
        {
            // SelectionChanged and RowValidating are not attached here; Fresh attaches them after
            // the first load and detaches them around every reload.
            this.fileDgv.DataError += this.OnDataError;
            this.fileDgv.CellContentClick += this.OnfileDgv_CellContentClick;
            this.fileDgv.CellValueChanged += this.OnFileDgvCellValueChanged;
            this.fileDgv.CellBeginEdit += this.OnFileDgvCellBeginEdit;
            this.fileDgv.CellEndEdit += this.OnFileDgvCellEndEdit;
            this.fileDgv.EditingControlShowing += this.OnfileDgv_EditingControlShowing;
            // InitLevel and InitCountMode are empty here; subclasses fill the level and
            // sample-mode item lists.
            this.InitLevel();
            this.colSubType.Items.Add(QCHelper.GetQCMaterialSourceStr(QCMaterialSource.Quavito_BC_6D));
            this.colSubType.Items.Add(QCHelper.GetQCMaterialSourceStr(QCMaterialSource.Other_BR60));
            this.colSubType.Items.Add(QCHelper.GetQCMaterialSourceStr(QCMaterialSource.Quavito_BC_RET));
            this.InitCountMode();
            this.InitAnalyseMode();
            // Must come before Fresh, which builds DefaultModel from it.
            this.MaxPoints = ClientServiceOP.Instance.QCManagementService.MaxLJPonits();
            this.limitMagnify = ClientServiceOP.Instance.QCManagementService.GetQCLimitMagnify();

            List<DataGridViewColumn> columns = new List<DataGridViewColumn>() { this.colFileNo, this.colOpearator, this.colDataCount };
            int fileCount = ClientServiceOP.Instance.QCManagementService.MaxLJFileNO();
            // One row is added per file number the service allows, so the row count equals
            // MaxLJFileNO and row i holds batch i + 1.
            for (int i = 0; i < fileCount; ++i)
            {
                this.fileDgv.Rows.Add();
                this.SetRowBackColor(i, this.ReadOnlyColor, columns, fileDgv);
            }
        }

        protected virtual void InitLevel()
        {
        }

        /// <summary>
        /// Every time the page is entered it is reloaded from the service; the returned channel
        /// type and analyse mode are not used.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            InstrumentQCChannelType qCChannelType = 0;
            string analyseMode = string.Empty;
            this.Fresh(out qCChannelType, out analyseMode);
        }

        /// <summary>
        /// Receives the service's current model (which may be null), the row's read-only state, its
        /// channel type and its analyse mode; subclasses redraw the parameter area from these.
        /// </summary>
        protected virtual void RefreshChannel(QCLJSetModel model, bool readOnly, InstrumentQCChannelType qcChannelType, string analyseMode)
        {
        }

        /// <summary>
        /// Called before editing, with the channel type of the value the cell holds at that moment.
        /// </summary>
        protected virtual void UpdateSampleModeComboBoxCellWhenBeginEditCell(DataGridViewComboBoxCell currentCell, InstrumentQCChannelType currentQCChannelType)
        {
        }

        protected virtual void UpdateSampleModeComboBoxCellWhenEndEditCell(DataGridViewComboBoxCell currentCell)
        {
        }

        /// <summary>
        /// The base returns empty maps, so GetModelFromUI builds a model with no limits and no
        /// ranges.
        /// </summary>
        protected virtual Dictionary<CountChannelType, QCParamRefLimit[]> GetRefLimits()
        {
            return new Dictionary<CountChannelType, QCParamRefLimit[]> { };
        }

        protected virtual Dictionary<CountChannelType, QCParamVariableRange[]> GetParamRanges()
        {
            return new Dictionary<CountChannelType, QCParamVariableRange[]> { };
        }

        /// <summary>
        /// 刷新显示值
        /// </summary>
        protected virtual void RefreshDisplyValue()
        {
        }
        #endregion
        // 设置一行的底色
        protected void SetRowBackColor(int index, Color back, List<DataGridViewColumn> columns, DataGridView dgv)
        {
            // Cells are looked up by column name; an index outside the grid makes the Rows indexer
            // throw.
            DataGridViewRow row = dgv.Rows[index];
            foreach (DataGridViewColumn column in columns)
            {
                row.Cells[column.Name].Style.BackColor = back;
            }
        }

        // 设置一行为可编辑或不可编辑
        private void SetRowReadOnly(int index, bool readOnly, List<DataGridViewColumn> columns, DataGridView dgv)
        {
            DataGridViewRow row = dgv.Rows[index];
            foreach (DataGridViewColumn column in columns)
            {
                row.Cells[column.Name].ReadOnly = readOnly;
            }
        }

        /// <summary>
        /// Sums the widths of the visible columns and adds 20; for example, visible widths 100, 95
        /// and 150 give a grid 365 wide.
        /// </summary>
        protected void HandleDgvWidth(DataGridView dgv)
        {
            int width = 0;
            foreach (DataGridViewColumn column in dgv.Columns)
            {
                if (!column.Visible)
                {
                    continue;
                }
                width += column.Width;
            }
            dgv.Width = width + 20;
        }

        /// <summary>
        /// With no limit it returns an empty string, and with no reference the raw limit in the
        /// current culture. With both, it returns the limit as a percentage of the reference with
        /// one decimal: reference 4.0 and limit 0.2 give "5.0", and a zero reference gives 0
        /// formatted with one decimal.
        /// </summary>
        protected string GetFmtCVValue(double? refValue, double? limitValue)
        {
            if (!limitValue.HasValue)
            {
                return string.Empty;
            }
            if (refValue.HasValue)
            {
                //将偏离值或者SD定标限转换成百分比定标限
                double value = (100 * limitValue.Value) / refValue.Value;
                if (refValue.Value == 0)
                {
                    value = 0;
                }
                return value.ToString("F1", CultureInfo.CurrentCulture);
            }
            return limitValue.Value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// If either value is missing, the limit is returned unchanged, which is null when the
        /// limit is missing. An SD-type mode turns a percentage back into an absolute value: 5 with
        /// reference 4 gives 0.2.
        /// </summary>
        protected double? ConvertValue(double? refValue, double? limitValue, QCLimitMagnify limitMagnify)
        {
            if (refValue.HasValue && limitValue.HasValue)
            {
                if (QCTableHelper.CheckLimitIsSD(limitMagnify))
                {
                    //将百分比定标限转换为偏离值或者是SD定标限
                    return (limitValue.Value * refValue.Value) / 100;
                }

                // None leaves the value as it is. Any other mode turns an absolute value into a
                // percentage: 0.2 with reference 4 gives 5, and a zero reference gives 0.
                if (limitMagnify == QCLimitMagnify.None)
                {
                    //不进行转换
                    return limitValue;
                }

                //将偏离值或者是SD定标限转换为百分比定标限
                if (refValue.Value == 0)
                {
                    return new Nullable<double>(0);
                }
                return (100 * limitValue.Value) / refValue.Value;
            }
            return limitValue;
        }

        /// <summary>
        /// The text is trimmed and parsed with the current culture; a null, blank or unparsable
        /// cell gives null.
        /// </summary>
        protected double? GetCellValue(DataGridViewCell cell)
        {
            double value;
            if (null != cell.Value && double.TryParse(cell.Value.ToString().Trim(), out value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// 获取当行的质控模式
        /// 质控模式指 仪器质控类型
        /// </summary>
        protected InstrumentQCChannelType GetQCSetModeQCChannelType(DataGridViewRow row)
        {
            // An empty sample-mode cell is passed as an empty string, and setModeCollection
            // decides what channel type that maps to.
            return this.setModeCollection.GetInstrumentQCChannelType(this.GetCellStringValue(row.Cells[this.colSampleMode.Name]));
        }

        /// <summary>
        /// 获取当行的分析模式
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        protected string GetQCSetModeAnalyseMode(DataGridViewRow row)
        {
            // Turns the displayed mode text back into the mode key; GetQCFileAnalyzeMode does the
            // same thing for private callers.
            string modeName = GetCellStringValue(row.Cells[colAnalyseMode.Name]);
            return UIHelper.GetAnalyseMode(modeName);
        }

        protected virtual bool HasA1cPrevalue(Dictionary<CountChannelType, QCParamVariableRange[]> preValues)
        {
            // Always false here, so GetPreValue rejects A1c prevalues unless a subclass overrides
            // this.
            return false;
        }

        protected void FormatCellValue(string paramName, DataGridViewCell cell, bool isLimitOffCol, bool needAddDigit)
        {
            double value;
            // Unlike GetCellValue, the text is not trimmed. A negative digit count leaves the
            // value as typed; for example, a digit count of 2 turns "3.1" into "3.10".
            if (null != cell.Value && double.TryParse(cell.Value.ToString(), out value))
            {
                int digit = this.GetCellDigit(paramName, isLimitOffCol, needAddDigit);
                if (digit >= 0)
                {
                    cell.Value = value.ToString(string.Format("F{0}", digit), CultureInfo.CurrentCulture);
                }
            }
        }
        #region Log
        protected void SetDgvCellDigit(string paramName, MRDataGridViewTextBoxColumn column, bool isLimitOffCol, bool needAddDigit)
        {
            // A negative digit count means the parameter's precision could not be found; it is
            // logged and the column format is left unchanged.
            int digit = this.GetCellDigit(paramName, isLimitOffCol, needAddDigit);
            if (0 > digit)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCLJSetBase.SetDgvCellDigit: GetResultDigit is failed, paramname is {0}, isLimitOffCol is {1}, needAddDigit is {2}.", paramName, isLimitOffCol, needAddDigit);
                return;
            }
            SetDgvColumnDigit(column, digit);
        }
        #endregion log
        /// <summary>
        /// Reloads the grid the same way OnEnter does.
        /// </summary>
        protected override void RefreshQcSet()
        {
            InstrumentQCChannelType qCChannelType = 0;
            string analyseMode = string.Empty;
            this.Fresh(out qCChannelType, out analyseMode);
        }

        /// <summary>
        /// 定标界面初始化
        /// </summary>
        private void Fresh(out InstrumentQCChannelType qcChannelType, out string analyseMode)
        {
            // The token is synchronised for this serial number before any state is read from the
            // service.
            SynQcSetToken(SerialNo);
            bool readOnly = !this.CheckOnLine(this.SerialNo);
            readOnly = true;

            this.SetReadOnlyStatus(readOnly);

            // RowValidating is also detached, so moving the selection during the reload does not
            // call CanLeave and show its save prompt.
            this.fileDgv.SelectionChanged -= this.OnfileDgv_SelectionChanged; // 需要显示的数据较多, 形成闪烁, 在此禁用事件.
            this.fileDgv.RowValidating -= this.OnfileDgv_RowValidating;
            // The default model is rebuilt before the rows are reset, because SetDefaultFileRow
            // draws from it.
            this.InitDefaultModel();
            // Every row is reset first, so a file that no longer exists on the service does not
            // leave stale values or a stale Tag.
            for (int i = 0; i < this.fileDgv.RowCount; ++i)
            {
                this.SetDefaultFileRow(this.fileDgv.Rows[i]);
            }
            // Each summary is placed by its BatchNo; a null result leaves every row at the
            // defaults.
            QCSetSummary[] summaries = ClientServiceOP.Instance.QCManagementService.QueryLJSetSummaries();
            if (null != summaries)
            {
                foreach (QCSetSummary item in summaries)
                {
                    this.SetModel(item);
                }
            }
            // Batch numbers start at 1, so 3 selects row index 2, while 0 or a negative value
            // selects the first row.
            int currentBatchNo = ClientServiceOP.Instance.QCManagementService.GetCurrentBatchNo();
            if (this.fileDgv.RowCount > 0)
            {
                this.fileDgv.Rows[currentBatchNo > 0 ? currentBatchNo - 1 : 0].Selected = true;
                this.fileDgv.CurrentCell = this.fileDgv.SelectedRows[0].Cells[0];
            }

            this.fileDgv.SelectionChanged += this.OnfileDgv_SelectionChanged;
            this.fileDgv.RowValidating += this.OnfileDgv_RowValidating;
            // Called once by hand, because the handler was detached while the selection changed.
            OnfileDgv_SelectionChanged(null, null);
            // Expects at least one row to be selected, which holds once InitFileDgv has added the
            // file rows.
            qcChannelType = this.GetQCSetModeQCChannelType(this.fileDgv.SelectedRows[0]);
            analyseMode = this.GetQCFileAnalyzeMode(this.fileDgv.SelectedRows[0]);
        }

        private void SetReadOnlyStatus(bool readOnly)
        {
            // The three info columns stay read-only whatever state the grid is in.
            this.lblTips.Visible = false;
            this.fileDgv.ReadOnly = readOnly;
            this.colFileNo.ReadOnly = true;
            this.colDataCount.ReadOnly = true;
            this.colOpearator.ReadOnly = true;
        }

        /// <summary>
        /// 检测是否修正
        /// </summary>
        private bool IsChanged(QCLJSetModel model)
        {
            // A null model has nothing to save. A model with no identifier is a new file and
            // always counts as changed.
            if (null == model)
            {
                return false;
            }
            if (string.IsNullOrEmpty(model.Identifier))
            {
                return true;
            }

            // Compares against the service's current model, which follows the batch RefreshChannel
            // last pushed; if there is none, the row counts as changed.
            QCLJSetModel current = this.GetCurrentModel();
            if (null == current)
            {
                return true;
            }

            return this.ModelIsChanged(model, current);
        }

        private static string FormatValue(double? value, string fmt)
        {
            // A null value gives an empty string, so two nulls are equal while null and 0 are not.
            if (!value.HasValue)
            {
                return string.Empty;
            }
            return value.Value.ToString(fmt, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Returns false if either model is null. The header fields are compared one by one; then
        /// the limits and ranges are compared as formatted strings, so differences smaller than the
        /// display precision do not count.
        /// </summary>
        private bool ModelIsChanged(QCLJSetModel first, QCLJSetModel second)
        {
            if (null == first || null == second)
            {
                return false;
            }
            string analyseMode = second.QCCountInfo.AnalyzeMode;
            // An analyse mode with no entry in the map gives an empty channel set.
            CountChannelType[] channels = DictionaryServiceOP.AnalyseModeCountChannelMap.ContainsKey(analyseMode) ? DictionaryServiceOP.AnalyseModeCountChannelMap[analyseMode] : new CountChannelType[] { };
            // The stored channels are first cut down to those valid for the stored analyse mode,
            // so a stored channel outside that mode does not by itself count as a change.
            var channels2 = second.Channels.Where(p => channels.Contains((CountChannelType)p)).ToArray();
            if (first.QCMaterialInfo.LotNo != second.QCMaterialInfo.LotNo ||   //lot
            first.QCMaterialInfo.Level != second.QCMaterialInfo.Level || //level
            first.QCMaterialInfo.ValidDate.Date != second.QCMaterialInfo.ValidDate.Date ||
            first.QCMaterialInfo.Source != second.QCMaterialInfo.Source ||
            first.QCCountInfo.SampleMode != second.QCCountInfo.SampleMode ||
            first.QCCountInfo.BloodMode != second.QCCountInfo.BloodMode ||
             first.QCCountInfo.AnalyzeMode != second.QCCountInfo.AnalyzeMode ||
             first.QCUserIdentifier.SampleID != second.QCUserIdentifier.SampleID ||
             first.QCUserIdentifier.LisID != second.QCUserIdentifier.LisID ||
             first.Useable != second.Useable ||
             !CollectionAdditory.UniqueCollectionEquals(first.Channels, channels2) ||
             !first.RefLimits.Keys.All(p => second.RefLimits.Keys.Any(b => b == p)) ||
              !first.ParamRanges.Keys.All(p => second.ParamRanges.Keys.Any(b => b == p)))
            {
                return true;
            }

            foreach (var key in first.RefLimits.Keys)
            {
                // The key is known to exist in the second model because of the key test above. A
                // different entry count is enough to count as a change.
                if (first.RefLimits[key].Count != second.RefLimits[key].Count)
                {
                    return true;
                }
                foreach (QCParamRefLimit limit in first.RefLimits[key])
                {
                    // Each parameter is matched by name; a parameter missing from the stored model
                    // counts as a change.
                    string resultFormat = ParamResultHelper.GetResultFormat(limit.ParamName, limit.Unit, 0);
                    QCParamRefLimit val = second.RefLimits[key].FirstOrDefault(p => p.ParamName == limit.ParamName);
                    if (null == val)
                    {
                        return true;
                    }

                    if (FormatValue(limit.RefValue, resultFormat) != FormatValue(val.RefValue, resultFormat) ||
                        FormatValue(limit.Limit, resultFormat) != FormatValue(val.Limit, resultFormat))
                    {
                        return true;
                    }
                }
            }

            foreach (var key in first.ParamRanges.Keys)
            {
                if (first.ParamRanges[key].Count != second.ParamRanges[key].Count)
                {
                    return true;
                }
                // Ranges are formatted with digit argument 1, while reference limits use 0.
                int digit = 1;
                foreach (QCParamVariableRange range in first.ParamRanges[key])
                {
                    string resultFormat = ParamResultHelper.GetResultFormat(range.Name, range.Unit, digit);
                    QCParamVariableRange val = second.ParamRanges[key].FirstOrDefault(p => p.Name == range.Name);
                    if (null == val)
                    {
                        return true;
                    }
                    if (FormatValue(range.Mean, resultFormat) != FormatValue(val.Mean, resultFormat) ||
                        FormatValue(range.SD, resultFormat) != FormatValue(val.SD, resultFormat))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private QCLJSetModel GetCurrentModel()
        {
            // The result depends on the batch number last sent through SetCurrentBatchNo, so it is
            // the selected row's stored file only after RefreshChannel has run for that row.
            return ClientServiceOP.Instance.QCManagementService.GetCurrentLJQCSetModel();
        }

        // 检查界面输入是否正确
        private bool ValidateInput(QCLJSetModel model)
        {
            // The checks run in a fixed order and the first failure returns false; the cell checks
            // show their tip on the offending cell.
            DataGridViewRow currentRow = this.fileDgv.CurrentRow;
            if (null == currentRow)
            {
                GenericLogger<TraceLogger>.RecordInfo("QCLJSetBase.ValidateInput:this.fileDgv.CurrentRow");
                return false;
            }
            // An empty lot number also moves the current cell there and opens it for editing.
            if (string.IsNullOrEmpty(model.QCMaterialInfo.LotNo))
            {
                MRMsgTipsHelp.Instance.ShowTips(this.fileDgv, this.colLotNo.Index, currentRow.Index, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                this.fileDgv.CurrentCell = this.fileDgv[this.colLotNo.Index, currentRow.Index];
                this.fileDgv.BeginEdit(true);
                return false;
            }
            // The expiry check applies only to new files and to in-use files with no points yet;
            // for example, a stored file with 5 points and a past date passes.
            if ((model.Useable && model.CurrentNo == 0) || string.IsNullOrEmpty(model.Identifier))
            {
                if (QCHelper.IsExpiry(model.QCMaterialInfo.ValidDate))
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.fileDgv, this.colDate.Index, currentRow.Index, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                    return false;
                }
            }

            if (!this.ValidateSampleId(currentRow))
            {
                return false;
            }

            // The check runs on the channels from GetChannels, so it always fails in this class.
            if (model.Channels.Count == 0)
            {
                MRMessageBox.Show(ResManager.GetStrOrId("IDS_CRP_QC_ENABLE_ONE_CHANNEL_AT_LEAST"));
                return false;
            }

            if (!this.ValidateParam())
            {
                return false;
            }
            return true;
        }

        private bool UpdateLJSet(QCLJSetModel model)
        {
            // The operator is the logged-in user's signature, or an empty string when no one is
            // logged in.
            model.InputPerson = null == ClientServiceOP.Instance.UserLoginService.LoginUserInfo ? string.Empty : ClientServiceOP.Instance.UserLoginService.LoginUserInfo.Signature;
            // A new file whose date has not expired is put in use automatically.
            if (string.IsNullOrEmpty(model.Identifier) && !QCHelper.IsExpiry(model.QCMaterialInfo.ValidDate))
            {
                model.Useable = true;
            }
            ReasonResult result = ClientServiceOP.Instance.QCManagementService.UpdateLJSet(model);
            // On success the whole grid is reloaded from the service, so the row receives its new
            // identifier and Tag.
            if (result.Result)
            {
                InstrumentQCChannelType qCChannelType = 0;
                string analyseMode = string.Empty;
                this.Fresh(out qCChannelType, out analyseMode);
                return true;
            }

            // A reason from the service is shown as given. Without a reason, the message depends
            // on whether the model's instrument is listed as on line: busy if it is, not connected
            // if it is not.
            if (!string.IsNullOrEmpty(result.Reason))
            {
                MRMessageBox.Show(result.Reason, ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                return false;
            }

            AnalyzerInfo[] devices = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            if (null != devices)
            {
                foreach (AnalyzerInfo device in devices)
                {
                    if (device.IVDs.Count(p => p.SerialNo == model.QCInstrumentInfo.SerialNo && p.NetState == NetState.OnLine) > 0)
                    {
                        MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_INSTRUMENT_BUSY"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
                        return false;
                    }
                }
            }
            MRMessageBox.Show(ResManager.GetStrOrId("IDS_NOTE_INSTRUMENT_NOT_CONNECTED"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.OK);
            return false;
        }

        private QCLJSetModel GetModelFromUI()
        {
            QCLJSetModel model = null;
            // Commits any cell still being edited, so the typed value is read and not the old one.
            this.fileDgv.EndEdit();
            if (this.fileDgv.CurrentRow != null)
            {
                DataGridViewRow currentRow = this.fileDgv.CurrentRow;
                model = QCLJSetModel.Empty;
                model.IsEmpty = false;
                // A new row has no Tag, so Identifier and CurrentNo keep the values that
                // QCLJSetModel.Empty gives; IsChanged and ValidateInput treat an empty identifier
                // as a new file.
                model.BatchNo = currentRow.Index + 1;
                model.QCInstrumentInfo = new QCInstrumentInfo()
                {
                    SerialNo = this.SerialNo,
                    InstrumentQCChannelType = (Quavito.Hematology.CommonTypes.InstrumentQCChannelType)this.GetQCSetModeQCChannelType(currentRow)
                };
                model.QCMaterialInfo = new QCMaterialInfo();
                model.QCCountInfo = new QCCountInfo();
                model.QCUserIdentifier = new QCUserIdentifier();
                if (currentRow.Tag is QCSetTag)
                {
                    model.Identifier = ((QCSetTag)currentRow.Tag).Identifier;
                    model.CurrentNo = ((QCSetTag)currentRow.Tag).CurrentNo;
                }
                model.QCMaterialInfo.LotNo = this.GetCellStringValue(currentRow.Cells[this.colLotNo.Name]);
                model.QCMaterialInfo.Level = QCHelper.GetLevel(this.GetCellStringValue(currentRow.Cells[this.colLevel.Name]));
                // An empty date cell falls back to DefautDate, and an empty Use cell reads as
                // false.
                model.QCMaterialInfo.ValidDate = null != currentRow.Cells[this.colDate.Name].Value ? (DateTime)currentRow.Cells[this.colDate.Name].Value : this.DefautDate;
                model.QCMaterialInfo.Source = QCHelper.GetQCMaterialSource(this.GetCellStringValue(currentRow.Cells[this.colSubType.Name]));
                KeyValuePair<SampleMode, BloodMode> modes = this.setModeCollection.GetSampleAndBloodMode(this.GetCellStringValue(currentRow.Cells[this.colSampleMode.Name]));
                model.QCCountInfo.SampleMode = modes.Key;
                model.QCCountInfo.BloodMode = (Quavito.Hematology.CommonTypes.BloodMode)modes.Value;
                model.QCCountInfo.AnalyzeMode = UIHelper.GetAnalyseMode(GetCellStringValue(currentRow.Cells[colAnalyseMode.Name]));
                model.QCUserIdentifier.SampleID = this.GetCellStringValue(currentRow.Cells[this.colSampleID.Name]);
                model.QCUserIdentifier.LisID = this.GetCellStringValue(currentRow.Cells[this.colLisCode.Name]);
                model.Useable = null != currentRow.Cells[this.colUse.Name].Value ? (bool)currentRow.Cells[this.colUse.Name].Value : false;
                // Total is always the service maximum, not the value stored for the file.
                model.Total = this.MaxPoints;
                // Channels, limits and ranges come from the subclass hooks and are converted to
                // the shared types the service model uses.
                model.Channels = this.GetChannels().Select(p => (Quavito.Hematology.CommonTypes.CountChannelType)p).ToList();
                model.RefLimits = this.GetRefLimits().ToDictionary(p => (Quavito.Hematology.CommonTypes.CountChannelType)p.Key, p => (IList<QCParamRefLimit>)p.Value);
                model.ParamRanges = this.GetParamRanges().ToDictionary(p => (Quavito.Hematology.CommonTypes.CountChannelType)p.Key, p => (IList<QCParamVariableRange>)p.Value);
            }
            return model;
        }

        protected string GetCellStringValue(DataGridViewCell cell)
        {
            // A null value gives an empty string, and anything else gives its trimmed text.
            string ret = string.Empty;
            if (null != cell.Value)
            {
                ret = cell.Value.ToString().Trim();
            }
            return ret;
        }

        private void SetModel(QCLJSetModel model)
        {
            if (null != model)
            {
                // A batch number beyond the grid is ignored; the matching row receives a new tag
                // from the model and is redrawn.
                if (model.BatchNo <= this.fileDgv.RowCount)
                {
                    DataGridViewRow row = this.fileDgv.Rows[model.BatchNo - 1];
                    row.Tag = new QCSetTag(model);
                    this.SetFileRow(row, model);
                }
            }
        }

        private void SetModel(QCSetSummary summary)
        {
            if (null == summary)
            {
                return;
            }

            // Only batch numbers from 1 to the row count are placed; others are logged with the
            // instrument serial number.
            if (summary.BatchNo <= this.fileDgv.RowCount && summary.BatchNo > 0)
            {
                DataGridViewRow row = this.fileDgv.Rows[summary.BatchNo - 1];
                string mode = this.setModeCollection.GetQCSetModeStr(summary.QCCountInfo.SampleMode, (BloodMode)summary.QCCountInfo.BloodMode);
                // A file whose sample mode is not among this client's listed items is not shown.
                // Its row keeps no Tag, so it looks like an empty file, and it is locked and
                // greyed so it cannot be edited over.
                if (!string.IsNullOrEmpty(mode) && this.colSampleMode.Items.Contains(mode))
                {
                    row.Tag = new QCSetTag(summary);
                    this.SetFileRow(row, summary);
                }
                else
                {
                    row.Tag = null;
                    this.SetFileRowReadOnlyStatus(summary.BatchNo - 1, true);
                }
            }
            else
            {
                GenericLogger<TraceLogger>.RecordInfo("QCLJSetBase.SetModel fail. reason: Instrument({0}) batchNo({1}) is error", summary.QCInstrumentInfo.SerialNo, summary.BatchNo);
            }
        }

        private void SetFileRowReadOnlyStatus(int rowIndex, bool readOnly)
        {
            // These are the nine columns a user can edit; the file number, operator and count
            // columns are already read-only.
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>() { this.colLotNo, this.colLevel, this.colDate, this.colSubType, this.colSampleMode, this.colAnalyseMode, this.colSampleID, this.colLisCode, this.colUse };
            this.SetRowReadOnly(rowIndex, true, columns, fileDgv);
            this.SetRowBackColor(rowIndex, ReadOnlyColor, columns, fileDgv);
        }
        #endregion

        #region Events

        // 参数变化时更新图表体
        private void OnfileDgv_SelectionChanged(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection Rows = this.fileDgv.SelectedRows;
            // Selection events with no selected row are ignored, for example while rows are being
            // rebuilt.
            if (Rows == null || Rows.Count <= 0) return;
            this.RefreshChannel();
        }

        /// <summary>
        /// Pushes the selected batch to the service as the current one, then reads back the
        /// service's current model. With no selection the defaults are batch 0, read-only and BloodRoutine.
        /// Only an in-use file updates LastUseableQCBatchNo for the main QC view.
        /// </summary>
        private void RefreshChannel()
        {
            int currentBatchNo = 0;
            bool readOnly = true;
            InstrumentQCChannelType qCChannelType = InstrumentQCChannelType.BloodRoutine;
            string analyseMode = string.Empty;
            if (this.fileDgv.SelectedRows.Count > 0)
            {
                DataGridViewRow currentRow = this.fileDgv.SelectedRows[0];
                currentBatchNo = currentRow.Index + 1;
                // The Use cell's ReadOnly stands for the whole row, because SetFileRow mirrors the
                // grid state into it and SetFileRowReadOnlyStatus locks it for rows in an unknown
                // mode.
                readOnly = currentRow.Cells[this.colUse.Name].ReadOnly;
                qCChannelType = GetQCSetModeQCChannelType(currentRow);
                analyseMode = GetQCFileAnalyzeMode(currentRow);
            }
            // Must run before the model is read, because GetCurrentLJQCSetModel returns the model
            // for this batch number.
            ClientServiceOP.Instance.QCManagementService.SetCurrentBatchNo(currentBatchNo);
            //质控设定在用文件批号名，关联到质控主界面的批号名。
            QCLJSetModel model = ClientServiceOP.Instance.QCManagementService.GetCurrentLJQCSetModel();
            if (null != model && model.Useable)
            {
                LJMultiQCViewModel.Instance.LastUseableQCBatchNo = currentBatchNo;
            }


            // The subclass hook receives the model even when it is null or not in use.
            RefreshChannel(model, readOnly, qCChannelType, analyseMode);
        }

        protected void SwitchA1cRefStandard()
        {
            // Re-runs the selection refresh so the subclass hook can redraw with the other
            // reference standard.
            RefreshChannel();
        }

        /// <summary>
        /// 不允许报错
        /// </summary>
        private void OnDataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        private void OnfileDgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (this.fileDgv.ReadOnly)
            {
                return;
            }
            // Only clicks on a real cell in the Use column of an editable grid are handled.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }
            if (e.ColumnIndex != this.colUse.Index)
            {
                return;
            }
            // EditedFormattedValue is read because a check box's new state is not yet committed to
            // Value when the click event fires.
            object editedFormattedValue = this.fileDgv.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue;
            bool isUseChecked = editedFormattedValue != null && (bool)editedFormattedValue;
            QCSetTag tag = this.fileDgv.Rows[e.RowIndex].Tag as QCSetTag;
            // A file counts as full when its points reach its capacity, for example 31 of 31. The
            // warning tip appears only when the box is being checked, and the box itself is not
            // changed.
            bool isFileFull = (tag != null) && tag.CurrentNo >= tag.Total;
            if (isFileFull && isUseChecked)
            {
                MRMsgTipsHelp.Instance.ShowTips(this.fileDgv, e.ColumnIndex, e.RowIndex, "IDS_QC_RECORD_FULL");
            }
        }


        protected virtual bool IsSkipFileRowValidating()
        {
            // Subclasses can return true to let the row change without the CanLeave save prompt.
            return false;
        }

        private void OnfileDgv_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {

            // Handlers are attached to the combo box that the grid is about to show, depending on
            // which column is being edited.
            if (this.fileDgv.ReadOnly)
            {
                return;
            }
            if (this.fileDgv.CurrentCell.ColumnIndex == this.colSubType.Index && this.modes != null
                && this.modes.Contains(DictionaryServiceOP.AnalyzeModeWords.CDNR))
            {
                ComboBox combo = e.Control as ComboBox;
                if (null == combo)
                {
                    return;
                }
                // The grid reuses its editing control, so removing the handler before adding it
                // keeps exactly one subscription. The sub-type handler is needed only when CDNR is
                // among the instrument's modes.
                combo.SelectedValueChanged -= OnSelectedValueChanged;
                combo.SelectedValueChanged += OnSelectedValueChanged;
            }
            if (this.fileDgv.CurrentCell.ColumnIndex == this.colSampleMode.Index)
            {
                ComboBox combo = e.Control as ComboBox;
                if (null == combo)
                {
                    return;
                }
                combo.SelectionChangeCommitted -= this.OnCountModeSelectionChangeCommitted;
                combo.SelectionChangeCommitted += this.OnCountModeSelectionChangeCommitted;
            }
            if (this.fileDgv.CurrentCell.ColumnIndex == this.colAnalyseMode.Index)
            {
                ComboBox combo = e.Control as ComboBox;
                if (null == combo)
                {
                    return;
                }
                combo.SelectionChangeCommitted -= this.OnAnalyzeModeChanged;
                combo.SelectionChangeCommitted += this.OnAnalyzeModeChanged;
            }
        }

        protected void OnfileDgv_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (this.IsSkipFileRowValidating())
            {
                return;
            }
            // Cancelling the row change keeps the selection on this row after the user chooses
            // Cancel or a failed save.
            if (!this.CanLeave())
            {
                e.Cancel = true;
            }

            // The grid is told whether validation was cancelled.
            fileDgv.SetValidating(e.Cancel);
        }

        private void OnFileDgvCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only a sample-mode combo cell is passed on to the subclass hook when editing ends.
            DataGridViewComboBoxCell cell = this.fileDgv.CurrentCell as DataGridViewComboBoxCell;
            if (null != cell && cell.ColumnIndex == this.colSampleMode.Index)
            {
                this.UpdateSampleModeComboBoxCellWhenEndEditCell(cell);
            }
        }

        /// <summary>
        /// The analyse-mode items are rebuilt from the row's sample-mode channel only when the
        /// instrument supports both BloodRoutine and BodyFluid. If the sample mode cell is empty, editing
        /// continues with the list unchanged. The CDNR item is then added or removed by material
        /// source, unless the row is BodyFluid.
        /// </summary>
        private void OnFileDgvCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (this.fileDgv.ReadOnly)
            {
                return;
            }
            DataGridViewComboBoxCell cell = this.fileDgv.CurrentCell as DataGridViewComboBoxCell;
            if (null != cell && cell.ColumnIndex == this.colSampleMode.Index)
            {
                // The channel type is taken from the value the cell holds before the edit, so the
                // hook can compare it with the new choice later.
                InstrumentQCChannelType oldChannel = this.setModeCollection.GetInstrumentQCChannelType((string)cell.Value);
                this.UpdateSampleModeComboBoxCellWhenBeginEditCell(cell, oldChannel);
            }

            if (null != cell && cell.ColumnIndex == this.colAnalyseMode.Index)
            {
                // Stays BloodRoutine when the instrument does not support both channel types, so the CDNR
                // step below still runs.
                InstrumentQCChannelType qCChannelType = InstrumentQCChannelType.BloodRoutine;
                if (CurrentQCSupportIVDInfo.InstrumentQCChannelType.HasFlag(InstrumentQCChannelType.BloodRoutine) && CurrentQCSupportIVDInfo.InstrumentQCChannelType.HasFlag(InstrumentQCChannelType.BodyFluid))
                {
                    // Returns without changing anything when the row has no sample mode yet, which
                    // also skips the CDNR step.
                    if (this.fileDgv[this.colSampleMode.Index, cell.RowIndex] == null || this.fileDgv[this.colSampleMode.Index, cell.RowIndex].Value == null)
                        return;
                    qCChannelType = this.setModeCollection.GetInstrumentQCChannelType((string)this.fileDgv[this.colSampleMode.Index, cell.RowIndex].Value);
                    UpdateAnalyseModeComboBoxCell(cell, qCChannelType);
                }

                if (this.modes != null && this.modes.Contains(DictionaryServiceOP.AnalyzeModeWords.CDNR) && qCChannelType != InstrumentQCChannelType.BodyFluid)
                {
                    if (this.fileDgv[this.colSubType.Index, cell.RowIndex] == null
                        || this.fileDgv[this.colSubType.Index, cell.RowIndex].Value == null)
                        return;
                    // The items are adjusted to the row's material source; a row with no source
                    // skips this step.
                    QCMaterialSource qcSrc = QCHelper.GetQCMaterialSource(this.fileDgv[this.colSubType.Index, cell.RowIndex].Value.ToString());
                    UpdateAnalyseModeComboBoxCell(cell, qcSrc);
                }
            }
        }

        private void OnFileDgvCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell current = this.fileDgv.CurrentCell;
            DataGridViewSelectedRowCollection rows = this.fileDgv.SelectedRows;
            if (rows == null || rows.Count <= 0) return;
            DataGridViewRow rowSelected = rows[0];

            // Typing a lot number into a row with no stored file lets the subclass try to fill the
            // rest of the row from it.
            if (null != current && null == rowSelected.Tag && e.ColumnIndex == this.colLotNo.Index && e.RowIndex == rowSelected.Index)
            {
                this.TryParseAndAutoSetFile();
            }

            if (null == current || current.ColumnIndex != this.colSubType.Index)
            {
                return;
            }
            // The CDNR correction is needed only when the instrument lists CDNR among its modes.
            if (null == this.modes || !this.modes.Contains(DictionaryServiceOP.AnalyzeModeWords.CDNR))
            {
                return;
            }

            DataGridViewCell cell = this.fileDgv[this.colSubType.Index, current.RowIndex];
            // An empty selected value makes the helper read the sub-type from the cell itself.
            this.UpdateAnalyseModeShowValue(cell, string.Empty);
        }

        private void OnSelectedValueChanged(object sender, EventArgs e)
        {
            DataGridViewCell current = this.fileDgv.CurrentCell;
            if (null == current || current.ColumnIndex != this.colSubType.Index)
            {
                return;
            }
            // Runs while the drop-down is still open and uses its picked item, so the analyse mode
            // reacts before the cell value is committed.
            ComboBox combo = sender as ComboBox;
            if (null == combo || null == combo.SelectedItem)
            {
                return;
            }

            DataGridViewCell cell = this.fileDgv[this.colSubType.Index, current.RowIndex];
            this.UpdateAnalyseModeShowValue(cell, combo.SelectedItem.ToString());
        }

        private void OnCountModeSelectionChangeCommitted(object sender, EventArgs e)
        {
            DataGridViewCell current = this.fileDgv.CurrentCell;
            if (null == current || current.ColumnIndex != this.colSampleMode.Index)
            {
                return;
            }
            // The cell's Value still holds the old mode, while EditedFormattedValue holds the new
            // one.
            string selectedValue = (string)current.EditedFormattedValue;
            var oldChannel = this.setModeCollection.GetInstrumentQCChannelType((string)current.Value);
            var nowChannel = this.setModeCollection.GetInstrumentQCChannelType(selectedValue);
            // The parameter grid is rebuilt only when the channel type changes; a new mode within
            // the same channel keeps it.
            if (oldChannel != nowChannel)
            {
                DataGridViewRow row = this.fileDgv.Rows[current.RowIndex];
                string analyseMode = GetQCFileAnalyzeMode(row);
                this.InitParamDgv(nowChannel, analyseMode);
            }
            // The hook is always told the new channel type, even when the type did not change.
            this.UpdateAnalyseModeShowValue(this.fileDgv[this.colAnalyseMode.Index, current.RowIndex] as DataGridViewComboBoxCell, nowChannel);
            // The choice is committed at once, so reads made before the edit ends see the new
            // mode.
            current.Value = selectedValue;
        }

        /// <summary>
        /// 分析模式发生修改，重新生成对应的通道表格
        /// </summary>
        protected virtual void OnAnalyzeModeChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Called with the analyse-mode cell and the new channel type after each committed
        /// sample-mode choice.
        /// </summary>
        protected virtual void UpdateAnalyseModeShowValue(DataGridViewComboBoxCell modeCell, InstrumentQCChannelType currentQCChannelType)
        {

        }

        /// <summary>
        /// Does nothing here; called when a lot number is typed into a row with no stored file.
        /// </summary>
        protected virtual void TryParseAndAutoSetFile()
        {
        }

        private void UpdateAnalyseModeShowValue(DataGridViewCell subTypeCell, string subTypeSelectedValue)
        {
            // A picked drop-down value takes precedence over the cell value. For the default
            // material source nothing changes; any other source moves a CDNR selection to CD. The
            // item list is not changed.
            if (null == subTypeCell || null == subTypeCell.Value)
            {
                return;
            }
            string subType = string.IsNullOrEmpty(subTypeSelectedValue) ? subTypeCell.Value.ToString() : subTypeSelectedValue;
            QCMaterialSource qcSrc = QCHelper.GetQCMaterialSource(subType);
            if (QCMaterialSource.Quavito_BC_6D == qcSrc)
            {
                return;
            }

            DataGridViewCell modeShowCell = this.fileDgv[this.colAnalyseMode.Index, subTypeCell.RowIndex];
            string mode = UIHelper.GetAnalyseMode(GetCellStringValue(modeShowCell));
            //急诊
            if (mode == DictionaryServiceOP.AnalyzeModeWords.CDNR)
            {
                modeShowCell.Value = UIHelper.GetAnalyzeModeString(DictionaryServiceOP.AnalyzeModeWords.CD);
            }
        }

        /// <summary>
        /// 按质控通道类型重建分析模式下拉项
        /// </summary>
        protected bool UpdateAnalyseModeComboBoxCell(DataGridViewComboBoxCell modeCell, InstrumentQCChannelType currentQCChannelType)
        {
            // The list is cleared first, so when the service returns null the cell is left with no
            // items and false is returned.
            modeCell.Items.Clear();
            string[] analyseModes = ClientServiceOP.Instance.QCManagementService.GetLJQcAnalyseModes(CurrentQCSupportIVDInfo.InstrumentType, currentQCChannelType);
            if (null == analyseModes)
            {
                return false;
            }
            analyseModes.ToList().ForEach(m => modeCell.Items.Add(UIHelper.GetAnalyzeModeString(m)));
            return true;
        }

        /// <summary>
        /// 按质控物类型增删急诊分析模式
        /// </summary>
        private void UpdateAnalyseModeComboBoxCell(DataGridViewComboBoxCell modeCell, QCMaterialSource source)
        {
            string emergencyMode = UIHelper.GetAnalyzeModeString(DictionaryServiceOP.AnalyzeModeWords.CDNR);
            // For the default source CDNR is added if it is missing. For other sources the value
            // is moved off CDNR before the item is removed, because a combo cell whose value is
            // not in its list raises a DataError.
            if (QCMaterialSource.Quavito_BC_6D == source)
            {
                if (!modeCell.Items.Contains(emergencyMode))
                {
                    modeCell.Items.Add(emergencyMode);
                }
            }
            else
            {
                string mode = UIHelper.GetAnalyseMode(GetCellStringValue(modeCell));
                if (mode == DictionaryServiceOP.AnalyzeModeWords.CDNR)
                {
                    modeCell.Value = UIHelper.GetAnalyzeModeString(DictionaryServiceOP.AnalyzeModeWords.CD);
                }
                if (modeCell.Items.Contains(emergencyMode))
                {
                    modeCell.Items.Remove(emergencyMode);
                }
            }
        }

        /// <summary>
        /// 检测设备是否联机
        /// </summary>
        /// <param name="serialNo">溯源码</param>
        /// <returns></returns>
        private bool CheckOnLine(string serialNo)
        {
            // Returns true when any IVD of any analyzer has this serial number and is on line. A
            // null or empty analyzer list gives false, and analyzers with no IVDs are skipped.
            AnalyzerInfo[] devices = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            if (null == devices || devices.Length == 0)
            {
                return false;
            }
            foreach (AnalyzerInfo device in devices)
            {
                if (null == device.IVDs)
                {
                    continue;
                }
                foreach (IVDInfo tmpIVD in device.IVDs)
                {
                    if (tmpIVD.SerialNo == serialNo && tmpIVD.NetState == NetState.OnLine)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // 初始化模式表
        private void InitAnalyseMode()
        {
            // Without QC info the items are left as they are and the modes field stays an empty
            // array.
            if (null == CurrentQCSupportIVDInfo)
                return;
            colAnalyseMode.Items.Clear();
            // The result is kept in the modes field, which the CDNR checks in the edit handlers
            // read.
            this.modes = ClientServiceOP.Instance.QCManagementService.GetLJQcAnalyseModes(CurrentQCSupportIVDInfo.InstrumentType, (InstrumentQCChannelType)CurrentQCSupportIVDInfo.InstrumentQCChannelType);
            if (this.modes != null)
            {
                foreach (string analyseMode in this.modes)
                {
                    colAnalyseMode.Items.Add(UIHelper.GetAnalyzeModeString(analyseMode));
                }
            }
        }

        /// <summary>
        /// 初始化模式表
        /// </summary>
        protected virtual void InitCountMode()
        {
        }

        /// <summary>
        /// 获取在线的质控支持的仪器列表
        /// </summary>
        /// <returns></returns>
        private List<QCDetailInstrumentInfo> GetOnLineLJQcCompatibleIVDs()
        {
            // Each step that comes up empty returns null: no analyzers, no on-line IVD, no
            // selected row, or no compatible instrument.
            AnalyzerInfo[] devices = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            if (devices == null || devices.Length == 0)
            {
                return null;
            }
            List<IVDInfo> onLineIvds = new List<IVDInfo>();
            foreach (AnalyzerInfo device in devices)
            {
                if (device.IVDs == null)
                {
                    continue;
                }
                foreach (IVDInfo tmpIVD in device.IVDs)
                {
                    if (tmpIVD.NetState != NetState.OnLine)
                    {
                        continue;
                    }
                    onLineIvds.Add(tmpIVD);
                }
            }
            if (onLineIvds.Count <= 0)
            {
                return null;
            }
            DataGridViewSelectedRowCollection Rows = this.fileDgv.SelectedRows;
            if (Rows == null || Rows.Count <= 0)
            {
                return null;
            }
            // Compatibility is asked for using the selected row's channel type and analyse mode.
            QCDetailInstrumentInfo[] instruments = ClientServiceOP.Instance.QCManagementService.GetLJQcCompatibleIVDs(GetQCSetModeQCChannelType(Rows[0]), GetQCSetModeAnalyseMode(Rows[0]));
            if (instruments == null || instruments.Length <= 0)
            {
                return null;
            }

            // Only compatible instruments whose serial number matches an on-line IVD are kept; the
            // result can still be an empty list.
            List<QCDetailInstrumentInfo> appendIvds =
            instruments.ToList().FindAll(a =>
                onLineIvds.Exists(b =>
                b.SerialNo.Equals(a.SerialNo)
                )

            );
            return appendIvds;
        }

        private int GetCellDigit(string paramName, bool isLimitOffCol, bool needAddDigit)
        {
            // Outside the SD-type modes, limit and offset columns always use one digit. In every
            // other case the digit count comes from the parameter's current unit: a base of 2
            // becomes 3 when needAddDigit is set, and an empty name or an unknown precision gives
            // -1.
            if (!LimitIsSD)
            {
                if (isLimitOffCol)
                {
                    return 1;
                }
            }
            int digit = -1;
            if (!string.IsNullOrEmpty(paramName))
            {
                string unit = ParamUnitMannager.Instace.GetCurrentNotNullParamUnit(paramName);
                digit = ParamResultHelper.GetResultDigit(paramName, unit, 0);
                if (digit >= 0)
                {
                    if (needAddDigit)
                    {
                        digit++;
                    }
                }
            }
            return digit;
        }

        private string GetQCFileAnalyzeMode(DataGridViewRow row)
        {
            // Maps the displayed text back to the mode key; an empty cell passes an empty string.
            string modeName = GetCellStringValue(row.Cells[this.colAnalyseMode.Name]);
            return UIHelper.GetAnalyseMode(modeName);
        }

        protected override void Dispose(bool disposing)
        {
            // Along with the designer's components, any sync worker that is still running is
            // disposed and cleared.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && null != this.recoderWorker)
            {
                this.recoderWorker.Dispose();
                this.recoderWorker = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The Chinese texts here are placeholders that LoadCtrlsText replaces;
        /// the grid allows no user-added or deleted rows, selects one full row at a time and starts
        /// editing on entry.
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlLimit = new System.Windows.Forms.Panel();
            this.lblParam = new Quavito.Hematology.PublicControls.MRLabel();
            this.tablePanel = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblTips = new Quavito.Hematology.PublicControls.MRLabel();
            this.lblFile = new Quavito.Hematology.PublicControls.MRLabel();
            this.fileDgv = new CallanexDGV();
            this.colFileNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLotNo = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colLevel = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colDate = new DateTimePickerColumn();
            this.colSubType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colSampleMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colAnalyseMode = new Quavito.Hematology.PublicControls.MRDataGridViewComboBoxColumn();
            this.colSampleID = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colLisCode = new Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn();
            this.colOpearator = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDataCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.pnlLimit.SuspendLayout();
            this.tablePanel.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileDgv)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlLimit
            // 
            this.pnlLimit.Controls.Add(this.lblParam);
            this.pnlLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLimit.Location = new System.Drawing.Point(0, 443);
            this.pnlLimit.MinimumSize = new System.Drawing.Size(0, 200);
            this.pnlLimit.Name = "pnlLimit";
            this.pnlLimit.Padding = new System.Windows.Forms.Padding(3);
            this.pnlLimit.Size = new System.Drawing.Size(1640, 348);
            this.pnlLimit.TabIndex = 5;
            // 
            // lblParam
            // 
            this.lblParam.AutoSize = true;
            this.lblParam.Identifier = null;
            this.lblParam.Image = null;
            this.lblParam.Location = new System.Drawing.Point(6, 3);
            this.lblParam.Name = "lblParam";
            this.lblParam.PageRepeatPrint = false;
            this.lblParam.PrintId = null;
            this.lblParam.Size = new System.Drawing.Size(89, 12);
            this.lblParam.TabIndex = 8;
            this.lblParam.Text = "#参考值/偏差限";
            this.lblParam.UseMnemonic = false;
            // 
            // tablePanel
            // 
            this.tablePanel.ColumnCount = 1;
            this.tablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tablePanel.Controls.Add(this.fileDgv, 0, 1);
            this.tablePanel.Controls.Add(this.pnlTop, 0, 0);
            this.tablePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.tablePanel.Location = new System.Drawing.Point(0, 0);
            this.tablePanel.Name = "tablePanel";
            this.tablePanel.RowCount = 3;
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tablePanel.Size = new System.Drawing.Size(1640, 443);
            this.tablePanel.TabIndex = 0;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblTips);
            this.pnlTop.Controls.Add(this.lblFile);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1640, 30);
            this.pnlTop.TabIndex = 9;
            // 
            // lblTips
            // 
            this.lblTips.AutoSize = true;
            this.lblTips.ForeColor = System.Drawing.Color.Red;
            this.lblTips.Identifier = null;
            this.lblTips.Image = null;
            this.lblTips.Location = new System.Drawing.Point(184, 0);
            this.lblTips.Name = "lblTips";
            this.lblTips.PageRepeatPrint = false;
            this.lblTips.PrintId = null;
            this.lblTips.Size = new System.Drawing.Size(413, 12);
            this.lblTips.TabIndex = 1;
            this.lblTips.Text = "如需编辑质控设置，请以管理员权限登录，并确保所选择的仪器处于连接状态";
            this.lblTips.UseMnemonic = false;
            this.lblTips.Visible = false;
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Identifier = null;
            this.lblFile.Image = null;
            this.lblFile.Location = new System.Drawing.Point(3, 0);
            this.lblFile.Name = "lblFile";
            this.lblFile.PageRepeatPrint = false;
            this.lblFile.PrintId = null;
            this.lblFile.Size = new System.Drawing.Size(53, 12);
            this.lblFile.TabIndex = 1;
            this.lblFile.Text = "文件信息";
            this.lblFile.UseMnemonic = false;
            // 
            // colFileNo
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colFileNo.DefaultCellStyle = dataGridViewCellStyle1;
            this.colFileNo.HeaderText = "#文件号";
            this.colFileNo.Name = "colFileNo";
            this.colFileNo.ReadOnly = true;
            this.colFileNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colLotNo
            // 
            this.colLotNo.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitAlphaOnly;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colLotNo.DefaultCellStyle = dataGridViewCellStyle2;
            this.colLotNo.DisableImeMode = true;
            this.colLotNo.HeaderText = "#批号";
            this.colLotNo.MaxInputLength = 16;
            this.colLotNo.Name = "colLotNo";
            this.colLotNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colLevel
            // 
            this.colLevel.AutoComplete = false;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colLevel.DefaultCellStyle = dataGridViewCellStyle3;
            this.colLevel.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colLevel.HeaderText = "#水平";
            this.colLevel.Name = "colLevel";
            this.colLevel.Width = 95;
            // 
            // colDate
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colDate.DefaultCellStyle = dataGridViewCellStyle4;
            this.colDate.HeaderText = "#有效期";
            this.colDate.Name = "colDate";
            this.colDate.Width = 150;
            // 
            // colSubType
            // 
            this.colSubType.AutoComplete = false;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colSubType.DefaultCellStyle = dataGridViewCellStyle5;
            this.colSubType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colSubType.HeaderText = "#质控物类型";
            this.colSubType.Name = "colSubType";
            // 
            // colSampleMode
            // 
            this.colSampleMode.AutoComplete = false;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colSampleMode.DefaultCellStyle = dataGridViewCellStyle6;
            this.colSampleMode.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colSampleMode.HeaderText = "#模式";
            this.colSampleMode.Name = "colSampleMode";
            this.colSampleMode.Width = 220;
            // 
            // colAnalyseMode
            // 
            this.colAnalyseMode.AutoComplete = false;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colAnalyseMode.DefaultCellStyle = dataGridViewCellStyle7;
            this.colAnalyseMode.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.colAnalyseMode.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.colAnalyseMode.HeaderText = "#分析模式";
            this.colAnalyseMode.Name = "colAnalyseMode";
            this.colAnalyseMode.Width = 125;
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
            this.colSampleID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSampleID.Width = 180;
            // 
            // colLisCode
            // 
            this.colLisCode.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.DigitAlphaOnly;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colLisCode.DefaultCellStyle = dataGridViewCellStyle9;
            this.colLisCode.DisableImeMode = true;
            this.colLisCode.HeaderText = "#传输编号";
            this.colLisCode.MaxInputLength = 25;
            this.colLisCode.Name = "colLisCode";
            this.colLisCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colLisCode.Width = 150;
            // 
            // colOpearator
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colOpearator.DefaultCellStyle = dataGridViewCellStyle10;
            this.colOpearator.HeaderText = "#设定者";
            this.colOpearator.Name = "colOpearator";
            this.colOpearator.ReadOnly = true;
            this.colOpearator.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colDataCount
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colDataCount.DefaultCellStyle = dataGridViewCellStyle11;
            this.colDataCount.HeaderText = "#已有数据/总容量";
            this.colDataCount.Name = "colDataCount";
            this.colDataCount.ReadOnly = true;
            this.colDataCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colDataCount.Width = 160;
            // 
            // colUse
            // 
            this.colUse.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colUse.DefaultCellStyle = dataGridViewCellStyle12;
            this.colUse.HeaderText = "#在用";
            this.colUse.MinimumWidth = 80;
            this.colUse.Name = "colUse";
            // 
            // fileDgv
            // 
            this.fileDgv.AllowUserToAddRows = false;
            this.fileDgv.AllowUserToDeleteRows = false;
            this.fileDgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.fileDgv.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.fileDgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFileNo,
            this.colLotNo,
            this.colLevel,
            this.colDate,
            this.colSubType,
            this.colSampleMode,
            this.colAnalyseMode,
            this.colSampleID,
            this.colLisCode,
            this.colOpearator,
            this.colDataCount,
            this.colUse});
            this.fileDgv.CrossHeadText = null;
            this.fileDgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.fileDgv.Identifier = null;
            this.fileDgv.Location = new System.Drawing.Point(3, 33);
            this.fileDgv.MultiSelect = false;
            this.fileDgv.Name = "fileDgv";
            this.fileDgv.PageRepeatPrint = false;
            this.fileDgv.PrintId = null;
            this.fileDgv.RowHeadersVisible = false;
            this.fileDgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.fileDgv.Size = new System.Drawing.Size(1634, 397);
            this.fileDgv.TabIndex = 4;
            this.fileDgv.UnifyUI = false;
            this.fileDgv.VirtualModeSortedColumn = null;
            this.fileDgv.VirtualModeSortOrder = System.Windows.Forms.SortOrder.None;
            // 
            // QCLJSetBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.pnlLimit);
            this.Controls.Add(this.tablePanel);
            this.Name = "QCLJSetBase";
            this.Size = new System.Drawing.Size(1640, 791);
            this.pnlLimit.ResumeLayout(false);
            this.pnlLimit.PerformLayout();
            this.tablePanel.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fileDgv)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        protected Quavito.Hematology.PublicControls.MRLabel lblFile;
        /// <summary>
        /// One row per QC file; row index plus one is the batch number, and Tag holds a QCSetTag
        /// for a stored file or null for an empty row.
        /// </summary>
        protected CallanexDGV fileDgv;
        protected System.Windows.Forms.Panel pnlLimit;
        protected Quavito.Hematology.PublicControls.MRLabel lblParam;
        protected Quavito.Hematology.PublicControls.MRTableLayoutPanel tablePanel;
        private System.Windows.Forms.Panel pnlTop;
        protected Quavito.Hematology.PublicControls.MRLabel lblTips;
        protected System.Windows.Forms.DataGridViewTextBoxColumn colFileNo;
        protected Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colLotNo;
        protected System.Windows.Forms.DataGridViewComboBoxColumn colLevel;
        protected DateTimePickerColumn colDate;
        protected System.Windows.Forms.DataGridViewComboBoxColumn colSubType;
        protected System.Windows.Forms.DataGridViewComboBoxColumn colSampleMode;
        protected Quavito.Hematology.PublicControls.MRDataGridViewComboBoxColumn colAnalyseMode;
        protected Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colSampleID;
        protected Quavito.Hematology.PublicControls.MRDataGridViewTextBoxColumn colLisCode;
        protected System.Windows.Forms.DataGridViewTextBoxColumn colOpearator;
        protected System.Windows.Forms.DataGridViewTextBoxColumn colDataCount;
        /// <summary>
        /// Besides showing the in-use flag, this column's cell ReadOnly state is what
        /// RefreshChannel reports as the row's read-only status.
        /// </summary>
        protected System.Windows.Forms.DataGridViewCheckBoxColumn colUse;
    }
}
