/*
 * Edits the tube orders of the instrument selected in the shared order view model, one grid row
 * per order. Rows come from the analyzer manager service, and each row's Tag holds the
 * TubeOrderData it shows. To save, GetDataFromUI reads the current row into a fresh TubeOrderData,
 * IsChanged compares it with the Tag, and Save sends it as an add, update or redo call, then
 * rewrites the row from the returned order. Row leave, instrument or day changes, the view model's
 * CanChange event and leaving the view all go through CanChange, which blocks the move when
 * pending edits fail to save. A five-second timer removes rows whose orders no longer exist on the
 * server and locks analysed ones.
 */
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class TubekOrders : OrderBase, IOrderView
    {
        /// <summary>
        /// Windows Forms timer, so OnTimerTick runs on the UI thread and may touch the grid
        /// directly. It is started in the constructor and stopped in OnHandleDestroyed.
        /// </summary>
        Timer timer = new Timer();
        /// <summary>
        /// Only the first OnEnter scrolls to the last row. Later entries still reload the orders
        /// but leave scrolling alone.
        /// </summary>
        bool firstEnter = true;
        
        /// <summary>
        /// Marker colour for cells filled in by a patient ID lookup. SetCurrentRowPatientInfo
        /// paints cells with it. CanTimerSave, OnCellEnter and OnCurrentRowLeave detect pending
        /// lookup data by comparing each cell's BackColor or SelectionBackColor with this value, so
        /// all of them must keep using this same field.
        /// </summary>
        Color patientInfoFieldsSelectionBackColor = Color.Yellow;
        /// <summary>
        /// Colour restored to a marked cell's selection background when OnCellEnter or
        /// OnCurrentRowLeave clears the lookup marker.
        /// </summary>
        Color normalSelectionBackColor = Color.FromArgb(184, 226, 248);
        /// <summary>
        /// Color.Empty on a cell style lets the cell fall back to the row and grid defaults instead
        /// of keeping an explicit colour.
        /// </summary>
        Color normalBackColor = Color.Empty;
        /// <summary>
        /// Grid background colour, applied in InitDgv in place of the designer's white.
        /// </summary>
        Color dgvBkColor = Color.FromArgb(230, 230, 230);
        

        /// <summary>
        /// Shared view model singleton. It supplies the selected instrument node, the default
        /// animal species and the copy buffer, and raises the events wired in OnAttachApp.
        /// </summary>
        ViewModel.OrderViewModel orderViewModel = ViewModel.OrderViewModelManager.Instance;
        /// <summary>
        /// Read from the selected instrument node in the constructor and again at the start of
        /// every LoadOrders. Every service call in this class passes it. An empty value makes
        /// LoadOrders clear the grid and disable the control.
        /// </summary>
        string analyzerID;
        /// <summary>
        /// Maps an instrument type to one column that is hidden for that type. SetDisplayState
        /// shows every mapped column first, then hides the one for the current type. The
        /// constructor adds only None → colState.
        /// </summary>
        Dictionary<InstrumentType, DataGridViewColumn> InstrumentHide = new Dictionary<InstrumentType, DataGridViewColumn>();

        /// <summary>
        /// Animal species for the current instrument type, reloaded by UpdateAnimalSpeciesDict in
        /// each LoadOrders. It is passed to every AnimalSpeciesKeyValue conversion between display
        /// names and stored ids, and stays null until the first LoadOrders.
        /// </summary>
        Dictionary<string, int> animalSpeciesDict = null;

        /// <summary>
        /// Resource ids for the State column text. GetTubeOrderStateString returns an empty string
        /// for any state that has no entry here.
        /// </summary>
        static Dictionary<TubeOrderState, string> tubeOrderStateStringList = new Dictionary<TubeOrderState, string>
        {
            { TubeOrderState.Start, "IDS_WORKLIST_STATE_START" },
            { TubeOrderState.Running, "IDS_WORKLIST_STATE_RUNING" },
            { TubeOrderState.Finished, "IDS_WORKLIST_STATE_FINISHED" },
            { TubeOrderState.Error, "IDS_WORKLIST_STATE_START" },
            { TubeOrderState.ISSUED, "IDS_WORKLIST_STATE_ISSUED" },
        };

        /// <summary>
        /// Initializes the instance and it's components.
        /// </summary>
        public TubekOrders()
        {
            // Must run first, because the designer code creates every column field that the lines
            // below configure.
            InitializeComponent();

            // Replaces the designer's font-based autoscaling, so the designer's pixel widths are
            // used unscaled.
            this.AutoScaleMode = AutoScaleMode.None;
            // Set after InitializeComponent, so these lengths win over the designer values.
            // Department and area get 50 characters, and the designer set no length for them.
            this.colDepartment.MaxInputLength = 50;
            this.colPatientArea.MaxInputLength = 50;
            this.colSampleID.MaxInputLength = 20;
            // Upper bound is the last second of today. For example, if the control is built at
            // 14:05, DateTime.Now.AddDays(1).Date is midnight of the next day, and subtracting one
            // second gives 23:59:59 on the current day. The bound is computed once, when the
            // control is built.
            this.colSampleTime.MaxDateTime = DateTime.Now.AddDays(1.0).Date.AddSeconds(-1.0);
            this.colSampleTime.MinDateTime = DataDictionary.MinSupportDateTime;
            this.colSubmissionTime.MaxDateTime = DateTime.Now.AddDays(1.0).Date.AddSeconds(-1.0);
            this.colSubmissionTime.MinDateTime = DataDictionary.MinSupportDateTime;
            // Hooks the grid events that drive validation, lookup and painting. It runs before any
            // rows exist.
            this.InitDgv();

            // With no instrument type the State column is hidden. This is the only
            // instrument-specific rule registered.
            this.InstrumentHide.Add(InstrumentType.None, this.colState);

            // Hides department, area, rack and tube. No code here shows them again, but
            // GetDataFromUI still reads them and FillOneRow still fills them.
            this.SetPatientItemVisible();

            // Needs SelectInstrumentNode to be non-null when the control is created. It supplies
            // the analyzer id that InitComBox uses for the blood mode list.
            this.analyzerID = orderViewModel.SelectInstrumentNode.AnalyzerIdentifier;
            // Fills the blood mode list for this analyzer and the sex and age unit lists from the
            // shortcut configuration.
            this.InitComBox();

            // Subscribes before starting so the first tick is handled. The tick skips its work
            // while the control is hidden or disabled.
            this.timer.Tick += this.OnTimerTick;
            // Interval in milliseconds: the server state is reconciled every 5000 ms, that is
            // every five seconds.
            this.timer.Interval = 5000;
            this.timer.Start();
        }

        /// <summary>
        /// Gets a value indicating whether this instance can leave.
        /// </summary>
        /// <value><c>true</c> if this instance can leave; otherwise, <c>false</c>.</value>
        public override bool CanLeave()
        {
            // CanChange may save the current row. A false result means unsaved edits failed
            // validation or saving, so leaving is refused before the base rules are consulted.
            if (!this.CanChange())
            {
                return false;
            }

            return base.CanLeave();
        }

        #region IOrderView 成员

        /// <summary>
        /// Determines whether this instance can change the specified view.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance can change the specified view; otherwise, <c>false</c>.
        /// </returns>
        public bool CanChange()
        {
            // Null when there is no current row or reading it threw. IsChanged treats null as
            // unchanged, so that case always allows the change.
            TubeOrderData data = this.GetDataFromUI();

            // A new row (empty identifier) always counts as changed, so leaving an unsaved new row
            // always attempts a save.
            if (!this.IsChanged(data))
            {
                return true;
            }

            // Saves with tips shown, so the user sees which cell blocked the change. The save
            // result becomes the answer.
            return this.Save(data, true);
        }

        #endregion
        /// <summary>
        /// Loads the controls text.
        /// </summary>
        public override void LoadCtrlsText()
        {
            // Base texts first, then the header of each of the 21 columns is replaced with its
            // localized resource string, overriding the designer's header texts.
            base.LoadCtrlsText();

            this.colSampleID.HeaderText = ResManager.GetStrOrId("IDS_TITLE_SAMPLEID");
            this.colMode.HeaderText = ResManager.GetStrOrId("IDS_ANALYSIS_MODE");
            this.colCRP.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_TEST_ITEM_CRP");
            this.colSM.HeaderText = ResManager.GetStrOrId("IDS_STATE_SMEARING");
            this.colRack.HeaderText = ResManager.GetStrOrId("IDS_SHELFNO");
            this.colTube.HeaderText = ResManager.GetStrOrId("IDS_TESTTUBENO");
            this.colName.HeaderText = ResManager.GetStrOrId("IDS_TITLE_PATIENT_NAME");
            this.colOwnerName.HeaderText = ResManager.GetStrOrId("IDS_OWNER_NAME");
            this.colSex.HeaderText = ResManager.GetStrOrId("IDS_TITLE_GENDER");
            this.colAge.HeaderText = ResManager.GetStrOrId("IDS_TITLE_AGE");
            this.colAgeType.HeaderText = ResManager.GetStrOrId("IDS_GESETTING_PARAUNIT_UNIT");
            this.colID.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO");
            this.colState.HeaderText = ResManager.GetStrOrId("IDS_TITLE_STATE");
            this.colDepartment.HeaderText = ResManager.GetStrOrId("IDS_TITLE_DEPARTMENT");
            this.colPatientArea.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_INFO_AREA");
            this.colA1C.HeaderText = ResManager.GetStrOrId("IDS_A1C_MODE_A1C");
            this.colSAA.HeaderText = ResManager.GetStrOrId("IDS_ANL_SAA");
            this.colAnimalType.HeaderText = ResManager.GetStrOrId("IDS_ANIMAL_TYPE");
            this.colSampleTime.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_INFO_DRAW_TIME");
            this.colSubmissionTime.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_INFO_DILIVER_TIME");
            this.colSubmiter.HeaderText = ResManager.GetStrOrId("IDS_SAMPLE_INFO_DILIVER_DOCTOR");
        }

        #region override
        /// <summary>
        /// Called when handle created.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // Subscribes on handle creation and unsubscribes in OnHandleDestroyed, so the
            // singleton shortcut model holds this control only while it has a window handle.
            base.OnHandleCreated(e);

            ShortcutModel.Instance.ShortcutConfigChanged += this.OnShortcutConfigChanged;
        }

        /// <summary>
        /// Called when handle destroyed.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Stops the five-second refresh when the window goes away, so ticks do not touch a
            // grid without a handle.
            base.OnHandleDestroyed(e);

            this.timer.Tick -= this.OnTimerTick;
            this.timer.Stop();

            // Unsubscribing keeps the singleton from calling into this control after its handle is
            // destroyed.
            ShortcutModel.Instance.ShortcutConfigChanged -= this.OnShortcutConfigChanged;
        }

        /// <summary>
        /// Called when enter.
        /// </summary>
        protected override void OnEnter()
        {
            // Every entry reloads the rows from the server, which rebuilds the grid and drops any
            // unsaved new rows.
            base.OnEnter();

            LoadOrders();
            if (firstEnter)
            {
                firstEnter = false;
                // On first entry, selects the newest (last) row so that it is scrolled into view.
                ScrollToLastRow();
            }
        }

        /// <summary>
        /// Called when attach app.
        /// </summary>
        protected override void OnAttachApp()
        {
            // Each subscription here has a matching removal in OnDetachApp. Every handler returns
            // early while the control is not visible.
            this.orderViewModel.DisplayDayChanged += this.OnDisplayDayChanged;
            this.orderViewModel.InstrumentChanged += this.OnAnalyzerChanged;
            this.orderViewModel.CopyEvent += this.OnCopy;
            this.orderViewModel.PasteEvent += this.OnPaste;
            this.orderViewModel.RedoEvent += this.OnRedo;
            this.orderViewModel.CanChange += this.OnCanChange;
        }
        /// <summary>
        /// Called when master view detach.
        /// </summary>
        protected override void OnDetachApp()
        {
            this.orderViewModel.DisplayDayChanged -= this.OnDisplayDayChanged;
            this.orderViewModel.InstrumentChanged -= this.OnAnalyzerChanged;
            this.orderViewModel.CopyEvent -= this.OnCopy;
            this.orderViewModel.PasteEvent -= this.OnPaste;
            this.orderViewModel.RedoEvent -= this.OnRedo;
            this.orderViewModel.CanChange -= this.OnCanChange;
        }

        /// <summary>
        /// Periodic background save driven by the base class. It saves with needValidateTip false,
        /// so the tips and the failure message box are suppressed and a failure is silent.
        /// </summary>
        protected override void TimerSave()
        {
            // Skips while a patient ID is being entered or lookup data is still marked, so
            // half-confirmed patient data is not saved automatically.
            if (!CanTimerSave())
            {
                return;
            }

            TubeOrderData data = this.GetDataFromUI();

            if (!this.IsChanged(data))
            {
                return;
            }

            // The result is ignored. On failure the row simply stays unsaved until the next
            // attempt.
            this.Save(data, false);
        }

        /// <summary>
        /// Selects the sample ID cell of the last row, which makes the grid scroll it into view. An
        /// empty grid is left alone.
        /// </summary>
        void ScrollToLastRow()
        {
            if (this.dgv.RowCount > 0)
            {
                try
                {
                    // Changing CurrentCell makes the grid validate the old row. If OnRowValidating
                    // cancels because saving failed, the grid throws InvalidOperationException; it
                    // is logged and the selection stays.
                    this.dgv.CurrentCell = this.dgv[this.colSampleID.Index, this.dgv.RowCount - 1];
                }
                catch (InvalidOperationException ioe)
                {
                    TraceLogger.RecordInfo("TubekOrders.ScrollToLastRow: Change current cell failed.");
                    TraceLogger.RecordInfo(ioe);
                }
            }
        }
        #endregion
/// <summary>
/// Hides columns that this order view does not use. Their cells still exist and are read and
/// written by index and name.
/// </summary>
private void SetPatientItemVisible()
        {
            this.colDepartment.Visible = false;
            this.colPatientArea.Visible = false;
            this.colRack.Visible = false;
            this.colTube.Visible = false;
        }

        /// <summary>
        /// Rules: null data is unchanged; an empty identifier (unsaved row) is always changed; for
        /// the row's own order, analysed orders are never changed, otherwise the listed fields are
        /// compared. Anything else, such as a row without a TubeOrderData tag or a different
        /// identifier, counts as unchanged.
        /// </summary>
        private bool IsChanged(TubeOrderData data)
        {
            if (data == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(data.Identifier))
            {
                // A new row has no server identity yet, so it always needs an add. The message is
                // only a trace.
                TraceLogger.RecordInfo("TubekOrders.IsChange：null Identifier");
                return true;
            }

            if (this.dgv.CurrentRow != null)
            {
                TubeOrderData oldData = this.dgv.CurrentRow.Tag as TubeOrderData;
                if (oldData != null && data.Identifier == oldData.Identifier)
                {
                    // Analysed rows are read-only, so their edits are never reported as changes
                    // and never saved.
                    if (oldData.IsAnalysed)
                    {
                        return false;
                    }

                    // Field-by-field equality. AnalyseItems is compared as a whole string, and the
                    // times as nullable values. BloodMode, TubeOrderState, CreateUser and
                    // AnimalType are not compared, so edits only to those do not trigger a save.
                    if (data.SampleID == oldData.SampleID
                        && data.AnalyseItems == oldData.AnalyseItems
                        && data.RackNO == oldData.RackNO
                        && data.TubeNO == oldData.TubeNO
                        && data.PatientInfo.Age == oldData.PatientInfo.Age
                        && data.PatientInfo.AgeType == oldData.PatientInfo.AgeType
                        && data.PatientInfo.PatientID == oldData.PatientInfo.PatientID
                        && data.PatientInfo.PatientName == oldData.PatientInfo.PatientName
                        && data.PatientInfo.OwnerName == oldData.PatientInfo.OwnerName
                        && data.PatientInfo.Gender == oldData.PatientInfo.Gender
                        && data.PatientInfo.Department == oldData.PatientInfo.Department
                        && data.PatientInfo.PatientArea == oldData.PatientInfo.PatientArea
                        && data.PatientInfo.AnimalSpecies == oldData.PatientInfo.AnimalSpecies
                        && data.Submiter == oldData.Submiter
                        && data.SampleTime == oldData.SampleTime
                        && data.SubmissionTime == oldData.SubmissionTime)
                    {
                        return false;
                    }

                    // Logs both sides of a detected change so a save that did or did not happen
                    // can be traced afterwards.
                    TraceLogger.RecordInfo("TubekOrders.IsChange. data:sampleID:{0},AnalyseItems:{1},RackNO:{2},TubeNO:{3},Age:{4},AgeType{5},PatientID:{6},PatientName:{7},OwnerName:{8},Gender:{9},Department:{10},PatientArea:{11},AnimalSpecies:{12},Submiter:{13},sampleTime:{14},SubmissionTime:{15}",
                        data.SampleID,
                        data.AnalyseItems,
                        data.RackNO,
                        data.TubeNO,

                        data.PatientInfo.Age,
                        data.PatientInfo.AgeType,
                        data.PatientInfo.PatientID,
                        data.PatientInfo.PatientName,
                        data.PatientInfo.OwnerName,
                        data.PatientInfo.Gender,
                        data.PatientInfo.Department,
                        data.PatientInfo.PatientArea,
                        data.PatientInfo.AnimalSpecies,

                        data.Submiter,
                        data.SampleTime,
                        data.SubmissionTime);

                    TraceLogger.RecordInfo("TubekOrders.IsChange. old:sampleID:{0},AnalyseItems:{1},RackNO:{2},TubeNO:{3},Age:{4},AgeType{5},PatientID:{6},PatientName:{7},OwnerName:{8},Gender:{9},Department:{10},PatientArea:{11},AnimalSpecies:{12},Submiter:{13},sampleTime:{14},SubmissionTime:{15}",
                        oldData.SampleID,
                        oldData.AnalyseItems,
                        oldData.RackNO,
                        oldData.TubeNO,

                        oldData.PatientInfo.Age,
                        oldData.PatientInfo.AgeType,
                        oldData.PatientInfo.PatientID,
                        oldData.PatientInfo.PatientName,
                        oldData.PatientInfo.OwnerName,
                        oldData.PatientInfo.Gender,
                        oldData.PatientInfo.Department,
                        oldData.PatientInfo.PatientArea,
                        oldData.PatientInfo.AnimalSpecies,

                        oldData.Submiter,
                        oldData.SampleTime,
                        oldData.SubmissionTime);

                    // Reached only for the row's own, unanalysed order when at least one compared
                    // field differs.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when the row's stored order has left the Start state while the data read from
        /// the UI is in Start. This is the same condition Save uses to pick RedoTubeOrder over
        /// UpdateTubeOrder.
        /// </summary>
        bool CanRedo(TubeOrderData data)
        {
            if (data == null)
            {
                return false;
            }

            // A new, unsaved row has nothing on the server to redo.
            if (string.IsNullOrEmpty(data.Identifier))
            {
                return false;
            }

            if (this.dgv.CurrentRow != null)
            {
                TubeOrderData oldData = this.dgv.CurrentRow.Tag as TubeOrderData;
                if (oldData != null && data.Identifier == oldData.Identifier)
                {
                    if (oldData.TubeOrderState != Quavito.Hematology.CommonTypes.TubeOrderState.Start && data.TubeOrderState == Quavito.Hematology.CommonTypes.TubeOrderState.Start)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Wires the grid events in one place. CellValidating and RowValidating are the two that
        /// paste, timer refresh, delete and clear-all temporarily unhook while rewriting rows.
        /// </summary>
        void InitDgv()
        {
            this.dgv.BackgroundColor = this.dgvBkColor;
            // Runs after the background colour is set, so the shared style helper has the last
            // word on any setting both touch.
            OperatorRenderHelper.SetDgvStyle(this.dgv);

            this.dgv.CellPainting += this.OnDgvCellPainting;
            this.dgv.DataError += this.OnDataError;
            this.dgv.RowValidating += this.OnRowValidating;
            this.dgv.CurrentCellChanged += this.OnCurrentCellChanged;
            this.dgv.CellValidating += this.OnCellValidating;
            this.dgv.RowLeave += this.OnCurrentRowLeave;
            // Entering a cell clears the lookup marker on that one cell, which is one of the ways
            // timer saves resume.
            this.dgv.CellEnter += this.OnCellEnter;
        }

        /// <summary>
        /// An order's identifier is fixed when it is made, so another identity means a copy.
        /// </summary>
        private static TubeOrderData WithIdentifier(TubeOrderData src, string identifier)
        {
            // Builds a new order with the given identifier and copies the listed fields.
            // PatientInfo is assigned by reference, so the copy and the source share one patient
            // info object, and a change through either one is seen by both.
            return new TubeOrderData(identifier)
            {
                SampleID = src.SampleID,
                AnalyseItems = src.AnalyseItems,
                RackNO = src.RackNO,
                TubeNO = src.TubeNO,
                PatientInfo = src.PatientInfo,
                IsAnalysed = src.IsAnalysed,
                CreateTime = src.CreateTime,
                CreateUser = src.CreateUser,
                SampleTime = src.SampleTime,
                SubmissionTime = src.SubmissionTime,
                Submiter = src.Submiter,
                BloodMode = src.BloodMode,
                TubeOrderState = src.TubeOrderState
            };
        }

        /// <summary>
        /// Builds a fresh TubeOrderData from the current row's cells. It keeps the identifier and
        /// CreateTime from the row's Tag, and an empty identifier marks a row never saved. Returns
        /// null when there is no current row or when any read throws.
        /// </summary>
        TubeOrderData GetDataFromUI()
        {
            TubeOrderData data = null;
            // Commits the value in an open editor to its cell, so the reads below see what the
            // user typed, not the previous value.
            this.dgv.EndEdit();
            if (dgv.CurrentRow != null)
            {
                DataGridViewRow currentRow = this.dgv.CurrentRow;
                // Rows added by AddNewRow and AddNewRowByPaste have no Tag and get an empty
                // identifier. IsChanged, CanRedo and Save all treat that as new.
                data = new TubeOrderData(currentRow.Tag is TubeOrderData ? ((TubeOrderData)currentRow.Tag).Identifier : string.Empty);
                data.PatientInfo = new PatientBasicInfo();

                if (currentRow.Tag is TubeOrderData)
                {
                    // CreateTime is the only field carried over from the stored order. Everything
                    // else comes from the cells.
                    data.CreateTime = ((TubeOrderData)currentRow.Tag).CreateTime;
                }

                try
                {
                    data.SampleID = currentRow.Cells[this.colSampleID.Name].Value == null ? string.Empty : currentRow.Cells[this.colSampleID.Name].Value.ToString().Trim();
                    // Builds the analysis string: the blood mode text is converted to its mode
                    // value, then the SAA, CRP, A1C and smear checkboxes each append their keyword
                    // in that order. Each helper call receives the string built so far.
                    data.AnalyseItems = currentRow.Cells[this.colMode.Name].Value != null ? UIHelper.GetAnalyseMode(currentRow.Cells[this.colMode.Name].Value.ToString()) : string.Empty;
                    data.AnalyseItems += UIHelper.GetAnalyseModeByCellValue(currentRow, this.colSAA.Name, DictionaryServiceOP.AnalyzeModeWords.SAA, data.AnalyseItems);
                    data.AnalyseItems += UIHelper.GetAnalyseModeByCellValue(currentRow, this.colCRP.Name, DictionaryServiceOP.AnalyzeModeWords.CRP, data.AnalyseItems);
                    data.AnalyseItems += UIHelper.GetAnalyseModeByCellValue(currentRow, this.colA1C.Name, DictionaryServiceOP.AnalyzeModeWords.A1C, data.AnalyseItems);
                    data.AnalyseItems += UIHelper.GetAnalyseModeByCellValue(currentRow, this.colSM.Name, DictionaryServiceOP.AnalyzeModeWords.SMST, data.AnalyseItems);

                    int rackNO = 0;
                    // An empty or non-numeric rack cell leaves RackNO unassigned, which Save's
                    // rack-and-tube pairing check then judges.
                    if (currentRow.Cells[this.colRack.Name].Value != null && int.TryParse(currentRow.Cells[this.colRack.Name].Value.ToString(), out rackNO))
                    {
                        data.RackNO = rackNO;
                    }

                    // Same rule for the tube number. The parsed value is stored in TubeNO.
                    if (currentRow.Cells[this.colTube.Name].Value != null && int.TryParse(currentRow.Cells[this.colTube.Name].Value.ToString(), out rackNO))
                    {
                        data.TubeNO = rackNO;
                    }

                    data.PatientInfo.PatientName = currentRow.Cells[this.colName.Name].Value == null ? string.Empty : currentRow.Cells[this.colName.Name].Value.ToString();
                    data.PatientInfo.OwnerName = currentRow.Cells[this.colOwnerName.Name].Value == null ? string.Empty : currentRow.Cells[this.colOwnerName.Name].Value.ToString();
                    data.PatientInfo.Gender = currentRow.Cells[this.colSex.Name].Value == null ? string.Empty : currentRow.Cells[this.colSex.Name].Value.ToString();

                    double age = 0;
                    // Parsed as a double with the current culture. Text that does not parse leaves
                    // Age unassigned rather than failing the read.
                    if (currentRow.Cells[this.colAge.Name].Value != null && double.TryParse(currentRow.Cells[this.colAge.Name].Value.ToString(), out age))
                    {
                        data.PatientInfo.Age = age;
                    }

                    // An empty age unit cell maps to AgeType.None. Any other text goes through
                    // DataDictionary.GetAgeType.
                    data.PatientInfo.AgeType = (Quavito.Hematology.CommonTypes.AgeType)(currentRow.Cells[this.colAgeType.Name].Value == null ? AgeType.None : DataDictionary.GetAgeType(currentRow.Cells[this.colAgeType.Name].Value.ToString()));
                    data.PatientInfo.PatientID = currentRow.Cells[this.colID.Name].Value == null ? string.Empty : currentRow.Cells[this.colID.Name].Value.ToString();
                    data.PatientInfo.Department = currentRow.Cells[this.colDepartment.Name].Value == null ? string.Empty : currentRow.Cells[this.colDepartment.Name].Value.ToString();
                    data.PatientInfo.PatientArea = currentRow.Cells[this.colPatientArea.Name].Value == null ? string.Empty : currentRow.Cells[this.colPatientArea.Name].Value.ToString();
                    // CreateUser is the current login on every read, or empty when no user info is
                    // available.
                    data.CreateUser = ClientServiceOP.Instance.UserLoginService.LoginUserInfo == null ? string.Empty : ClientServiceOP.Instance.UserLoginService.LoginUserInfo.UserName;

                    // Species comes from the cell's Tag, not its text. The Tag is set by
                    // FillOneRow, AddNewRow, AddNewRowByPaste, OnCellValidating and
                    // SetCurrentRowPatientInfo; a cell without it leaves the species unassigned.
                    AnimalSpeciesKeyValue animalSpecisKeyValue = currentRow.Cells[this.colAnimalType.Name].Tag as AnimalSpeciesKeyValue;
                    if (animalSpecisKeyValue != null)
                    {
                        data.PatientInfo.AnimalSpecies = animalSpecisKeyValue.AnimalTypeIds;
                        data.PatientInfo.AnimalType = animalSpecisKeyValue.AnimalTypeIds != null ? ResManager.GetStrOrId(animalSpecisKeyValue.AnimalTypeIds) : string.Empty;
                    }

                    // The date columns must hold a DateTime or null. Any other value throws
                    // InvalidCastException, which the catch below turns into a null result.
                    data.SampleTime = (DateTime?)currentRow.Cells[this.colSampleTime.Name].Value;
                    data.SubmissionTime = (DateTime?)currentRow.Cells[this.colSubmissionTime.Name].Value;
                    data.Submiter = currentRow.Cells[this.colSubmiter.Name].Value == null ? string.Empty : currentRow.Cells[this.colSubmiter.Name].Value.ToString();
                    // Every order read from this grid is saved as whole blood. No column selects
                    // the blood mode.
                    data.BloodMode = Quavito.Hematology.CommonTypes.BloodMode.WholeBlood; 
                }
                catch (Exception e)
                {
                    // Any read failure is logged and yields null, which IsChanged treats as
                    // "nothing to save".
                    ExceptionLogger.RecordInfo(e);
                    data = null;
                }
            }

            return data;
        }

        private void InitComBox()
        {
            this.InitRBComBox();
            this.InitPatientInfoComboBox();
        }

        private void InitPatientInfoComboBox()
        {
            // Cleared first because the shortcut-change handler calls this again, and refilling
            // would otherwise duplicate items.
            this.colSex.Items.Clear();
            this.colAgeType.Items.Clear();

            List<string> sextmp = ShortcutModel.Instance.GetShortcutFieldContents(ShortcutField.Gender, true);
            sextmp.ForEach(p => { this.colSex.Items.Add(p); });

            List<string> ageTmp = ShortcutModel.Instance.GetShortcutFieldContents(ShortcutField.AgeUnit, true);
            // The text for AgeType.None is filtered out, so only real units can be picked or pass
            // ValidatePatientInfoComboBox.
            ageTmp.Where(p => p != DataDictionary.GetAgeTypeStr(AgeType.None)).ToList().ForEach(p => { this.colAgeType.Items.Add(p); });
        }

        /// <summary>
        /// Checks the text shown in the age unit and sex cells, including uncommitted edits,
        /// against the combo items. It shows a tip on the first failure, age unit first, and
        /// returns false. With no current row it passes.
        /// </summary>
        private bool ValidatePatientInfoComboBox()
        {
            if (dgv.CurrentRow != null)
            {
                DataGridViewRow currentRow = dgv.CurrentRow;

                string ageType = currentRow.Cells[colAgeType.Index].EditedFormattedValue == null ? string.Empty : currentRow.Cells[colAgeType.Index].EditedFormattedValue.ToString().Trim();
                if (!colAgeType.Items.Contains(ageType))
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dgv, colAgeType.Index, currentRow.Index, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                    return false;
                }

                string type = currentRow.Cells[colSex.Index].EditedFormattedValue == null ? string.Empty : currentRow.Cells[colSex.Index].EditedFormattedValue.ToString().Trim();

                if (!colSex.Items.Contains(type))
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dgv, colSex.Index, currentRow.Index, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                    return false;
                }
            }

            return true;
        }

        private void InitRBComBox()
        {
            // Modes the service reports for the current analyzer. Null or empty leaves only the
            // blank item.
            string[] orderModes = ClientServiceOP.Instance.AnalyzerManagerService.GetSupportRBModes(this.analyzerID);

            this.colMode.Items.Clear();
            // The blank first item lets a row have no blood mode. AddNewRow uses Items[1] as the
            // default, and SetDisplayModel shows the column only when Count > 2. For example, if
            // the service returns one mode, the items are blank plus that mode, Count is 2, and
            // the column stays hidden.
            this.colMode.Items.Add(string.Empty);

            if (orderModes != null && orderModes.Length > 0)
            {
                foreach (string orderMode in orderModes)
                {
                    this.colMode.Items.Add(UIHelper.GetAnalyzeModeString(orderMode));
                }
            }
        }

        /// <summary>
        /// Runs the checks in a fixed order: sample ID, rack and tube pairing, ValidateOrder,
        /// analysis items, combo text. It stops at the first failure. It then adds, redoes or
        /// updates through the service and rewrites the row from the returned order. It returns
        /// true only when the service returned an order.
        /// </summary>
        bool Save(TubeOrderData data, bool needValidateTip = true)
        {
            if (dgv.CurrentCell == null)
            {
                return false;
            }

            // The row index is taken before the service call so that the returned order is written
            // back into the same row.
            int currentRowIndex = this.dgv.CurrentCell.OwningRow.Index;

            //// sampleID field
            if (string.IsNullOrEmpty(data.SampleID) || data.SampleID == "0")
            {
                if (needValidateTip)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dgv, this.colSampleID.Index, currentRowIndex, "IDS_INVALID_INPUT");
                }

                return false;
            }

            // Rack and tube must both have a value or both be empty. The tip goes to the empty
            // one: a missing rack points at the rack column, otherwise at the tube column.
            if (data.RackNO == null && data.TubeNO != null || data.RackNO != null && data.TubeNO == null)
            {
                if (needValidateTip)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dgv, (data.RackNO == null ? this.colRack.Index : this.colTube.Index), currentRowIndex, "IDS_INVALID_INPUT");
                }

                return false;
            }

            if (!this.ValidateOrder(data))
            {
                if (needValidateTip)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dgv, this.colSampleID.Index, currentRowIndex, "IDS_TIPSTEXT_HAVEALREADY_THISSAMPLE");
                }

                return false;
            }

            // At least one blood mode or test must be chosen. The tip goes to the mode column if
            // visible, else CRP if visible, else the smear column.
            if (string.IsNullOrEmpty(data.AnalyseItems))
            {
                if (needValidateTip)
                {
                    int index = colMode.Visible ? colMode.Index : (this.colCRP.Visible ? this.colCRP.Index : this.colSM.Index);
                    MRMsgTipsHelp.Instance.ShowTips(this.dgv, index, currentRowIndex, "IDS_INVALID_INPUT");
                }

                return false;
            }

            // This check shows its own tip, independent of needValidateTip.
            if (!this.ValidatePatientInfoComboBox())
            {
                return false;
            }

            TubeOrderData tmpData = null;
            // An empty identifier means the row was never saved, so the order is added rather than
            // updated.
            bool isNewRow = string.IsNullOrEmpty(data.Identifier);
            if (isNewRow)
            {
                tmpData = ClientServiceOP.Instance.AnalyzerManagerService.AddTubeOrder(this.analyzerID, data);
            }
            else
			{
                TubeOrderData oldData = dgv.CurrentCell.OwningRow.Tag as TubeOrderData;
                // origin打开重做时的状态
                if (oldData != null && oldData.TubeOrderState != Quavito.Hematology.CommonTypes.TubeOrderState.Start && data.TubeOrderState == Quavito.Hematology.CommonTypes.TubeOrderState.Start)
                {
                    // The stored order has left Start while the UI data is in Start, so the order
                    // is resubmitted through the redo call instead of a plain update.
                    tmpData = ClientServiceOP.Instance.AnalyzerManagerService.RedoTubeOrder(this.analyzerID, data);
                    TraceLogger.RecordInfo("RedoTubeOrder, newData:{0}",tmpData);
                }
                else
                {
                    tmpData = ClientServiceOP.Instance.AnalyzerManagerService.UpdateTubeOrder(this.analyzerID, data);
                    TraceLogger.RecordInfo("UpdateTubeOrder, newData:{0}", tmpData);
                }
            }

            // A non-null result replaces the row's Tag and cells, so later IsChanged calls compare
            // against what the server returned. A null result leaves the row as edited.
            if (tmpData != null)
            {
                RefreshRowOrderData(tmpData, currentRowIndex);
            }
            else if (needValidateTip)
            {
                // The failure message appears only on user-driven saves. Timer saves fail
                // silently.
                MRMessageBox.Show(this, ResManager.GetStrOrId("IDS_SAVE_FAIL"));
            }

            return null != tmpData;
        }

        /// <summary>
        /// Rewrites one row from a server order: sets the Tag, makes the row read-only if the order
        /// is analysed, refills the cells and sets the text colour. Null orders and out-of-range
        /// indexes are ignored.
        /// </summary>
        void RefreshRowOrderData(TubeOrderData order, int rowIndex)
        {
            if (order == null)
            {
                return;
            }

            if (rowIndex < 0 || rowIndex >= this.dgv.RowCount)
            {
                return;
            }

            try
            {
                DataGridViewRow row = this.dgv.Rows[rowIndex];
                row.Tag = order;
                row.ReadOnly = order.IsAnalysed;
                this.FillOneRow(row, order);
                UpdateRowForeColor(row, order.IsAnalysed);
            }
            catch (Exception e)
            {
                // Non-critical exceptions are logged and swallowed. Critical ones, as judged by
                // ExceptionHelper, are rethrown with `throw;` so the original stack trace is kept.
                ExceptionLogger.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Analysed rows use the history colour for both normal and selected text. Others use the
        /// dark operator colour. Both are set so that selected rows keep the same colour.
        /// </summary>
        private static void UpdateRowForeColor(DataGridViewRow row, bool isAnalysed)
        {
            row.DefaultCellStyle.ForeColor = isAnalysed ? LabXpertColorTable.Instance.HistoryNodeColor : LabXpertColorTable.Instance.OperatorForeColorDark;
            row.DefaultCellStyle.SelectionForeColor = isAnalysed ? LabXpertColorTable.Instance.HistoryNodeColor : LabXpertColorTable.Instance.OperatorForeColorDark;
        }

        /// <summary>
        /// Ignored while hidden. When visible, unsaved edits must save first; if they fail, the
        /// grid keeps showing the previous instrument's rows.
        /// </summary>
        void OnAnalyzerChanged(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                return;
            }

            if (this.CanChange())
            {
                this.LoadOrders();
                // LoadOrders rereads the analyzer id from the view model before loading, so the
                // rows match the newly chosen instrument.
                ScrollToLastRow();
            }
        }

        /// <summary>
        /// Same guard as an instrument change: reload only after pending edits are saved.
        /// </summary>
        void OnDisplayDayChanged(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                return;
            }


            if (this.CanChange())
            {
                this.LoadOrders();
                //重新加载界面
                ScrollToLastRow();
            }
        }

        /// <summary>
        /// Copies the current row into the view model's copy buffer as a new order. Pending edits
        /// must save first; on failure the buffer is cleared, so a later paste reports a copy
        /// failure.
        /// </summary>
        void OnCopy(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                return;
            }


            if (!this.CanChange())
            {
                this.orderViewModel.CopyTubeOrderData = null;
                return;
            }

            TubeOrderData data = this.GetDataFromUI();
            if (data != null)
            {
                // An empty identifier and the Start state make the copy behave as a new order
                // wherever it is pasted.
                data = WithIdentifier(data, string.Empty);
                data.TubeOrderState = Quavito.Hematology.CommonTypes.TubeOrderState.Start;
            }

            // May store null when there is no current row or reading the row failed.
            this.orderViewModel.CopyTubeOrderData = data;
        }

        /// <summary>
        /// Pastes the copy buffer. With no current row it appends a new row and selects its first
        /// cell. Otherwise the data overwrites the current row, but only when that row is a saved
        /// order still in Start. Rows without a TubeOrderData tag are left untouched.
        /// </summary>
        void OnPaste(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                return;
            }


            TubeOrderData data = this.orderViewModel.CopyTubeOrderData;
            if (data == null)
            {
                Control c = sender as Control;
                MRMsgTipsHelp.Instance.ShowTips(c, ResManager.GetStrOrId("IDS_QC_COPY_FAIL"));
                return;
            }

            DataGridViewRow currentRow = this.dgv.CurrentRow;
            if (currentRow == null)
            {
                this.AddNewRowByPaste(data);
                this.dgv.CurrentCell = this.dgv[0, this.dgv.RowCount - 1];
                return;
            }

            // Validation handlers are unhooked so that rewriting cells does not trigger CanChange
            // and a save mid-paste. The finally block re-attaches them on every exit, including
            // the early return below.
            this.dgv.CellValidating -= this.OnCellValidating;
            this.dgv.RowValidating -= this.OnRowValidating;
            try
            {
                TubeOrderData cd = currentRow.Tag as TubeOrderData;
                if (cd != null)
                {
                    // Only orders still in Start can be overwritten. Running, finished or issued
                    // rows reject the paste with a copy-failure tip.
                    if (cd.TubeOrderState != Quavito.Hematology.CommonTypes.TubeOrderState.Start)
                    {
                        Control c = sender as Control;
                        MRMsgTipsHelp.Instance.ShowTips(c, ResManager.GetStrOrId("IDS_QC_COPY_FAIL"));
                        return;
                    }

                    // Keeps the target row's identifier, state and create time, so that the next
                    // save updates that same order. The row's Tag is left unchanged, so IsChanged
                    // sees the pasted fields as edits.
                    data = WithIdentifier(data, cd.Identifier);
                    data.TubeOrderState = cd.TubeOrderState;
                    data.CreateTime = cd.CreateTime;
                    this.FillOneRow(currentRow, data);
                }
            }
            finally
            {
                this.dgv.CellValidating += this.OnCellValidating;
                this.dgv.RowValidating += this.OnRowValidating;
            }
        }

        /// <summary>
        /// Resubmits the current order when CanRedo allows it, saving with tips. Both a refused
        /// redo and a failed save end in the same invalid-redo tip.
        /// </summary>
        void OnRedo(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                return;
            }


            //validate
            TubeOrderData data = this.GetDataFromUI();
            bool needSave = CanRedo(data);
            if (needSave)
            {
                needSave = Save(data);
            }

            if (!needSave)
            {
                Control c = sender as Control;
                MRMsgTipsHelp.Instance.ShowTips(c, ResManager.GetStrOrId("IDS_INVALID_REDO"));
            }
        }

        /// <summary>
        /// Another subscriber's earlier cancel is respected without trying to save. Otherwise the
        /// change is cancelled when the pending edits cannot be saved, and a tip is shown at the
        /// current cell.
        /// </summary>
        void OnCanChange(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!this.Visible)
            {
                return;
            }


            if (!e.Cancel)
            {
                e.Cancel = !this.CanChange();
                if (e.Cancel)
                {
                    MRMsgTipsHelp.Instance.ShowTips(this.dgv, this.dgv.CurrentCellAddress.X, this.dgv.CurrentCellAddress.Y, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                }
            }
        }

        /// <summary>
        /// Reload order: analyzer id, blood mode list, State column visibility, species list, then
        /// rows and test column visibility. The species dictionary must be loaded before
        /// ForceFresh, because FillOneRow uses it for the animal type Tags.
        /// </summary>
        void LoadOrders()
        {
            this.analyzerID = orderViewModel.SelectInstrumentNode.AnalyzerIdentifier;
            this.InitRBComBox();

            this.SetDisplayState();
            this.UpdateAnimalSpeciesDict();

            //// 没有选中机器的时候不提供鼠标和键盘操作
            if (!string.IsNullOrEmpty(this.analyzerID))
            {
                // Rows are rebuilt before SetDisplayModel decides which test columns to show.
                // SetDisplayModel relies on the mode items refilled above.
                this.ForceFresh();
                this.SetDisplayModel();
                this.Enabled = true;
            }
            else
            {
                // With no instrument selected the grid is emptied and the whole control disabled,
                // which also makes timer ticks do nothing.
                this.dgv.Rows.Clear();
                this.Enabled = false;
            }
        }

        bool ValidateOrder(TubeOrderData order, TubeOrderData[] orders = null)
        {
            return true;
        }

        /// <summary>
        /// Replaces all rows with the server's current orders for this analyzer, in the order
        /// returned. A null result leaves the grid empty. Any unsaved new rows are discarded.
        /// </summary>
        void ForceFresh()
        {
            try
            {
                this.dgv.Rows.Clear();
                TubeOrderData[] datas = ClientServiceOP.Instance.AnalyzerManagerService.GetTubeOrders(this.analyzerID);
                if (datas != null)
                {
                    // Setting RowCount creates all the blank rows in one step. Each is then filled
                    // by index, so row i shows order i.
                    this.dgv.RowCount = datas.Length;
                    for (int i = 0; i < datas.Length; i++)
                    {
                        TubeOrderData order = datas[i];
                        DataGridViewRow row = this.dgv.Rows[i];
                        row.Tag = order;
                        row.ReadOnly = order.IsAnalysed;
                        this.FillOneRow(row, order);
                        UpdateRowForeColor(row, order.IsAnalysed);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// SetValues fills cells by position, so the 21 values must follow the designer's column
        /// order. Each test checkbox is true when AnalyseItems contains that keyword as a
        /// substring. PatientInfo and AnalyseItems must be non-null.
        /// </summary>
        void FillOneRow(DataGridViewRow row, TubeOrderData order)
        {
            if (row != null && order != null)
            {
                row.SetValues(
                order.SampleID,
                order.PatientInfo.PatientID,
                order.PatientInfo.AnimalSpecies == null ? string.Empty : ResManager.GetStrOrId(order.PatientInfo.AnimalSpecies),
                UIHelper.GetBloodAnalyzeModeString(order.AnalyseItems),
                order.AnalyseItems.Contains(DictionaryServiceOP.AnalyzeModeWords.CRP),
                order.AnalyseItems.Contains(DictionaryServiceOP.AnalyzeModeWords.SAA),
                order.AnalyseItems.Contains(DictionaryServiceOP.AnalyzeModeWords.SMST),
                order.AnalyseItems.Contains(DictionaryServiceOP.AnalyzeModeWords.A1C),
                order.PatientInfo.PatientName,
                order.PatientInfo.OwnerName,
                order.PatientInfo.Gender,
                order.PatientInfo.Age.HasValue ? order.PatientInfo.Age.Value.ToString(CultureInfo.CurrentCulture) : string.Empty,
                DataDictionary.GetAgeTypeStr((AgeType)order.PatientInfo.AgeType),
                order.PatientInfo.Department,
                order.PatientInfo.PatientArea,
                order.RackNO.HasValue ? order.RackNO.Value.ToString() : string.Empty,
                order.TubeNO.HasValue ? order.TubeNO.Value.ToString() : string.Empty,
                order.SampleTime,
                order.SubmissionTime,
                order.Submiter,
                GetTubeOrderStateString((TubeOrderState)order.TubeOrderState));
                // The Tag is set after the values. GetDataFromUI reads the species from this Tag,
                // not from the cell text.
                row.Cells[this.colAnimalType.Name].Tag = AnimalSpeciesKeyValue.CreateByAnimalTypeIds(order.PatientInfo.AnimalSpecies, animalSpeciesDict);
            }
        }

        /// <summary>
        /// Shows each test column only when the analyzer's mode groups include it. The mode column
        /// also needs more than two items, that is at least two real modes. A null result leaves
        /// the current visibility unchanged.
        /// </summary>
        void SetDisplayModel()
        {
            AnalyzeModeGroup[] suportModes = ClientServiceOP.Instance.ServerConfigService.GetAnalyzeModeGroup(new string[] { this.analyzerID });
            if (suportModes == null)
            {
                return;
            }

            this.colMode.Visible = suportModes.Contains(AnalyzeModeGroup.BloodRoutine)
                && this.colMode.Items.Count > 2;

            this.colCRP.Visible = suportModes.Contains(AnalyzeModeGroup.Crp);

            this.colSAA.Visible = suportModes.Contains(AnalyzeModeGroup.Saa);

            this.colSM.Visible = suportModes.Contains(AnalyzeModeGroup.Smear);

            this.colA1C.Visible = suportModes.Contains(AnalyzeModeGroup.A1c);
        }

        /// <summary>
        /// Shows every column listed in InstrumentHide, then hides the one registered for the
        /// selected instrument's type. Other types leave all of them visible.
        /// </summary>
        void SetDisplayState()
        {
            foreach (var column in this.InstrumentHide.Values)
            {
                column.Visible = true;
            }

            var instrumentType = AnalyzerHelper.GetInstrumentTypeFromStr(this.orderViewModel.SelectInstrumentNode.InstrummentType);
            if (this.InstrumentHide.ContainsKey(instrumentType))
            {
                this.InstrumentHide[instrumentType].Visible = false;
            }
        }

        /// <summary>
        /// Returns an entry for every AnalyzeModeGroup value, true when the analyzer supports it.
        /// Returns an empty dictionary when the service returns null. The batch-add dialogs receive
        /// it.
        /// </summary>
        Dictionary<AnalyzeModeGroup, bool> GetAnalyzeModeGroupViewCfg()
        {
            Dictionary<AnalyzeModeGroup, bool> dictAnaModeGroupVisible = new Dictionary<AnalyzeModeGroup, bool>();
            AnalyzeModeGroup[] suportModes = ClientServiceOP.Instance.ServerConfigService.GetAnalyzeModeGroup(new string[] { this.analyzerID });
            if (suportModes == null)
            {
                return dictAnaModeGroupVisible;
            }

            foreach (AnalyzeModeGroup modeGroup in Enum.GetValues(typeof(AnalyzeModeGroup)))
            {
                dictAnaModeGroupVisible[modeGroup] = suportModes.Contains(modeGroup);
            }

            return dictAnaModeGroupVisible;
        }

        #region dgv event

        /// <summary>
        /// Each change of current cell counts as user activity for the base class.
        /// </summary>
        void OnCurrentCellChanged(object sender, EventArgs e)
        {
            this.UpdateLastCallTick();
        }

        void OnCellValidated(object sender, DataGridViewCellEventArgs e)
        {
            ComboBox comboBox = this.dgv.EditingControl as ComboBox;
            if (comboBox != null)
            {
                if (this.dgv.CurrentCellAddress.X == this.colAnimalType.Index || this.dgv.CurrentCellAddress.X == this.colSex.Index || this.dgv.CurrentCellAddress.X == this.colAgeType.Index)
                {
                    string t = comboBox.Text;
                    comboBox.Text = t;
                }
            }
        }

        /// <summary>
        /// Runs before the grid commits a cell. A changed patient ID triggers a lookup. Sex and age
        /// unit text must match an item, else the cell stays in edit. A changed animal type text
        /// updates the species Tag.
        /// </summary>
        void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                DataGridViewCell cell = this.dgv.CurrentCell;
                string newValue = e.FormattedValue == null ? string.Empty : e.FormattedValue.ToString();
                string oldValue = cell == null || cell.Value == null ? string.Empty : cell.Value.ToString();
                // The formatted value about to be committed is compared with the stored value, so
                // the lookup runs only when the patient ID actually changed.
                if (cell != null && cell.ColumnIndex == this.colID.Index && newValue != oldValue)
                {
                    string patientID = newValue;
                    this.SetCurrentRowPatientInfo(patientID);
                }

                ComboBox cb = this.dgv.EditingControl as ComboBox;
                if (cb != null)
                {
                    // The typed text is matched to an item through the UI helper. On a match the
                    // combo text is replaced. With no match a tip is shown and e.Cancel keeps the
                    // user in the cell.
                    if (this.dgv.CurrentCellAddress.X == this.colSex.Index
                        || this.dgv.CurrentCellAddress.X == this.colAgeType.Index)
                    {
                        bool isModifyText = false;
                        string modifiedText = UIHelper.GetComboBoxControlMatchedText(cb, cb.Text, out isModifyText);
                        if (isModifyText)
                        {
                            cb.Text = modifiedText;
                        }
                        else
                        {
                            // 提示
                            MRMsgTipsHelp.Instance.ShowTips(this.dgv, this.dgv.CurrentCellAddress.X, this.dgv.CurrentCellAddress.Y, ResManager.GetStrOrId("IDS_INVALID_INPUT"));
                            e.Cancel = true;
                        }
                    }
                }

                if (cb != null)
                {
                    if (this.dgv.CurrentCellAddress.X == this.colAnimalType.Index)
                    {
                        // The Tag is rebuilt from the displayed species name only when the text
                        // changed, so an unchanged cell keeps its original ids.
                        if (newValue != oldValue)
                        {
                            //// 动物类型值改变后，修改相应的animalTypeIds
                            cell.Tag = AnimalSpeciesKeyValue.CreateByAnimalTypeName(cb.Text, animalSpeciesDict);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Entering a cell that still has the lookup marker clears it on that one cell. Other
        /// marked cells in the row keep blocking timer saves.
        /// </summary>
        void OnCellEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = this.dgv.CurrentCell;
            if (cell != null)
            {
                if (cell.Style.SelectionBackColor == this.patientInfoFieldsSelectionBackColor
                    || cell.Style.BackColor == this.patientInfoFieldsSelectionBackColor)
                {
                    cell.Style.SelectionBackColor = this.normalSelectionBackColor;
                    cell.Style.BackColor = this.normalBackColor;
                }
            }
        }

        /// <summary>
        /// Leaving the row clears the lookup marker from every cell in it, so that CanTimerSave no
        /// longer blocks saving.
        /// </summary>
        void OnCurrentRowLeave(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridViewRow row = this.dgv.CurrentRow;
                if (row != null)
                {
                    int columnCount = row.Cells == null ? 0 : row.Cells.Count;
                    for (int i = 0;i<columnCount; i++)
                    {
                        if (row.Cells[i].Style.SelectionBackColor == this.patientInfoFieldsSelectionBackColor
                        || row.Cells[i].Style.BackColor == this.patientInfoFieldsSelectionBackColor)
                        {
                            row.Cells[i].Style.SelectionBackColor = this.normalSelectionBackColor;
                            row.Cells[i].Style.BackColor = this.normalBackColor;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Cancelling keeps the user on the row when its pending edits cannot be saved. The result
        /// is then passed to the grid's SetValidating.
        /// </summary>
        void OnRowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!this.CanChange())
            {
                e.Cancel = true;
            }
            dgv.SetValidating(e.Cancel);
        }

        /// <summary>
        /// Reconciles rows with the server. Rows whose identifier no longer exists are removed, and
        /// rows whose order is now analysed are refilled and locked. Other rows keep any local
        /// edits, rows without a TubeOrderData tag are left alone, and orders new on the server are
        /// not added here.
        /// </summary>
        void OnTimerTick(object sender, EventArgs e)
        {
            if (!this.Visible || !this.Enabled)
            {
                return;
            }

            TubeOrderData[] datas = ClientServiceOP.Instance.AnalyzerManagerService.GetTubeOrders(this.analyzerID);
            if (datas == null)
            {
                return;
            }

            try
            {
                // Unhooked so that removing or refilling rows cannot trigger a save through row
                // validation. The finally block reattaches them.
                this.dgv.CellValidating -= this.OnCellValidating;
                this.dgv.RowValidating -= this.OnRowValidating;
                // Walks from the last row down, so a removal shifts only rows already visited. For
                // example, with three rows, removing index 1 at i = 2 leaves the next step, i = 1,
                // still reading the original row 0.
                for (int i = this.dgv.RowCount; i > 0; i--)
                {
                    DataGridViewRow row = this.dgv.Rows[i - 1];
                    if (row.Tag is TubeOrderData)
                    {
                        // Linear search by identifier, so each tick costs rows × orders
                        // comparisons.
                        TubeOrderData order = datas.FirstOrDefault(p => p.Identifier == ((TubeOrderData)row.Tag).Identifier);
                        if (order == null)
                        {
                            this.dgv.Rows.Remove(row);
                        }
                        else if (order.IsAnalysed)
                        {
                            // Same locking and colouring as UpdateRowForeColor for analysed rows.
                            // The Tag is replaced so that IsChanged compares against the server
                            // copy.
                            row.ReadOnly = true;
                            row.DefaultCellStyle.ForeColor = LabXpertColorTable.Instance.HistoryNodeColor;
                            row.DefaultCellStyle.SelectionForeColor = LabXpertColorTable.Instance.HistoryNodeColor;
                            row.Tag = order;
                            this.FillOneRow(row, order);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                this.dgv.CellValidating += this.OnCellValidating;
                this.dgv.RowValidating += this.OnRowValidating;
            }
        }
        /// <summary>
        /// Draws each cell normally, then draws a one-pixel vertical line in the grid colour just
        /// inside the right edge, from one pixel below the top to two pixels above the bottom.
        /// Handled stops the grid's own painting.
        /// </summary>
        void OnDgvCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            Rectangle rect = e.CellBounds;
            // The pen is created per cell and released by the using block.
            using (Pen pen = new Pen(this.dgv.GridColor))
            {
                e.Paint(rect, e.PaintParts);

                e.PaintContent(rect);

                e.Graphics.DrawLine(pen, new Point(rect.Right - 1, rect.Top + 1), new Point(rect.Right - 1, rect.Bottom - 2));

                e.Handled = true;
            }
        }

        /// <summary>
        /// Handling DataError, even with an empty body, stops DataGridView from showing its default
        /// error dialog when a cell value cannot be formatted or parsed.
        /// </summary>
        void OnDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        #endregion

        #region button event
        /// <summary>
        /// Deletes the orders in the selected rows after a yes/no confirmation, reloads the grid
        /// and reselects near the old position. Selected rows without a TubeOrderData tag are
        /// dropped by the reload instead.
        /// </summary>
        public void OnBtnDeleteClick(object sender, EventArgs e)
        {
            if (this.dgv.SelectedRows.Count == 0)
            {
                return;
            }

            if (DialogResult.Yes == MRMessageBox.Show(
                this,
                ResManager.GetStrOrId("IDS_ENSURE_DELETE"),
                ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question))
            {
                try
                {
                    this.dgv.CellValidating -= this.OnCellValidating;
                    this.dgv.RowValidating -= this.OnRowValidating;
                    List<string> ids = new List<string>();
                    foreach (DataGridViewRow row in this.dgv.SelectedRows)
                    {
                        if (row.Tag is TubeOrderData)
                        {
                            ids.Add(((TubeOrderData)row.Tag).Identifier);
                        }
                    }

                    // The index is taken before the reload so the selection can return to roughly
                    // the same place.
                    int rowIndex = this.dgv.CurrentRow == null ? -1 : this.dgv.CurrentRow.Index;
                    if (ids.Count > 0)
                    {
                        ClientServiceOP.Instance.AnalyzerManagerService.DeleteTubeOrder(this.analyzerID, ids.ToArray());
                    }

                    this.ForceFresh();
                    if (this.dgv.RowCount > 0)
                    {
                        // Clamps to the new last row. For example, with five rows, current row 4
                        // and two deleted, three rows remain and the index becomes 2. With no
                        // previous current row the first row is selected.
                        rowIndex = rowIndex >= this.dgv.RowCount ? this.dgv.RowCount - 1 : rowIndex;
                        this.dgv.CurrentCell = rowIndex == -1 ? this.dgv[this.colSampleID.Index, 0] : this.dgv[this.colSampleID.Index, rowIndex];
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLogger.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }
                }
                finally
                {
                    this.dgv.CellValidating += this.OnCellValidating;
                    this.dgv.RowValidating += this.OnRowValidating;
                }
            }
        }

        /// <summary>
        /// 创建增加一行的临时数据
        /// </summary>
        private void AddNewRow()
        {
            // Appends an unsaved row prefilled from the last row. The sample ID and rack/tube
            // position come from the service's auto-number calls. The row has no Tag, so the first
            // save adds it as a new order.
            string lastSampleID = string.Empty;
            string newSampleID = string.Empty;

            // 新增时候使用上一条增加的数据
            String rack;
            int? rackTmp = null;
            String tube;
            int? tubeTmp = null;

            int? parseRack = null;
            int? parseTube = null;

            if (this.dgv.RowCount > 0)
            {
                // Cell values are read as strings, as FillOneRow and the row-adding methods store
                // them.
                lastSampleID = (string)this.dgv.Rows[this.dgv.RowCount - 1].Cells[this.colSampleID.Index].Value;

                rack = this.dgv.Rows[this.dgv.RowCount - 1].Cells[this.colRack.Index].Value == null ? string.Empty : (string)this.dgv.Rows[this.dgv.RowCount - 1].Cells[this.colRack.Index].Value;
                tube = this.dgv.Rows[this.dgv.RowCount - 1].Cells[this.colTube.Index].Value == null ? string.Empty : (string)this.dgv.Rows[this.dgv.RowCount - 1].Cells[this.colTube.Index].Value;
                int rackNo = 0;

                if (!string.IsNullOrEmpty(rack) && int.TryParse(rack, out rackNo))
                {
                    parseRack = rackNo;
                }

                if (!string.IsNullOrEmpty(tube) && int.TryParse(tube, out rackNo))
                {
                    parseTube = rackNo;
                }

                if (!string.IsNullOrEmpty(lastSampleID))
                {
                    // Asks for two IDs starting from the last sample ID and uses the second. Any
                    // result that is not exactly two IDs leaves the new sample ID empty.
                    string[] tmpSamples = ClientServiceOP.Instance.AnalyzerManagerService.AutoCreateTubeOrdersSmpleIDs(lastSampleID, 2);
                    if (tmpSamples != null && tmpSamples.Length == 2)
                    {
                        newSampleID = tmpSamples[1];
                    }
                }
            }

            // Reset so that the new row gets an empty position unless the auto-numbering below
            // succeeds.
            rack = string.Empty;
            tube = string.Empty;

            // A position is generated only when both the last rack and tube parsed as numbers. As
            // with sample IDs, the second of two returned positions is used.
            if (parseRack != null && parseTube != null)//rack和tube号都有值才批量生成
            {
                TubePosition[] tps = ClientServiceOP.Instance.AnalyzerManagerService.AutoCreateTubeOrdersTubePos(
                    parseRack,
                    parseTube,
                    2);

                if (tps != null && tps.Length == 2)
                {
                    rackTmp = tps[1].RackID;
                    rack = rackTmp.HasValue ? rackTmp.Value.ToString() : string.Empty;
                    tubeTmp = tps[1].TubeID;
                    tube = tubeTmp.HasValue ? tubeTmp.Value.ToString() : string.Empty;
                    
                }
            }

            // Values follow the 21-column order: animal type is the view model's default species,
            // the blood mode comes from the first non-blank mode item, the tests are unchecked,
            // the age unit is Year and the state is Start.
            int rowIndex = this.dgv.Rows.Add(
                    newSampleID,
                    string.Empty,
                    ResManager.GetStrOrId(this.orderViewModel.DefaultAnimalSpeciesIds),//动物类型
                    this.colMode.Items.Count > 1 ? UIHelper.GetAnalyseMode(this.colMode.Items[1].ToString()) : string.Empty,
                    false,
                    false,
                    false,
                    false,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    DataDictionary.GetAgeTypeStr(AgeType.Year),
                    string.Empty,
                    string.Empty,
                   rack,
                    tube,
                    null,
                    null,
                    string.Empty,
                    GetTubeOrderStateString(TubeOrderState.Start));

            // The species Tag must match the default name in the cell, because saving reads the
            // species from the Tag.
            this.dgv.Rows[rowIndex].Cells[this.colAnimalType.Name].Tag = AnimalSpeciesKeyValue.CreateByAnimalTypeIds(this.orderViewModel.DefaultAnimalSpeciesIds, animalSpeciesDict);
        }

        /// <summary>
        /// Appends the copied order as an unsaved row with no Tag, so saving adds it as a new
        /// order. A null order falls back to an empty new row. A missing species falls back to the
        /// default.
        /// </summary>
        void AddNewRowByPaste(TubeOrderData order)
        {
            if (order == null)
            {
                this.AddNewRow();
                return;
            }

            int rowIndex = this.dgv.Rows.Add(
                order.SampleID,
                order.PatientInfo.PatientID,
                order.PatientInfo.AnimalSpecies == null ? ResManager.GetStrOrId(this.orderViewModel.DefaultAnimalSpeciesIds) : ResManager.GetStrOrId(order.PatientInfo.AnimalSpecies),
                UIHelper.GetBloodAnalyzeModeString(order.AnalyseItems),
                order.AnalyseItems.Contains(DictionaryServiceOP.AnalyzeModeWords.CRP),
                order.AnalyseItems.Contains(DictionaryServiceOP.AnalyzeModeWords.SAA),
                order.AnalyseItems.Contains(DictionaryServiceOP.AnalyzeModeWords.SMST),
                order.AnalyseItems.Contains(DictionaryServiceOP.AnalyzeModeWords.A1C),
                order.PatientInfo.PatientName,
                order.PatientInfo.OwnerName,
                order.PatientInfo.Gender,
                order.PatientInfo.Age.HasValue ? order.PatientInfo.Age.Value.ToString(CultureInfo.CurrentCulture) : string.Empty,
                DataDictionary.GetAgeTypeStr((AgeType)order.PatientInfo.AgeType),
                order.PatientInfo.Department,
                order.PatientInfo.PatientArea,
                order.RackNO.HasValue ? order.RackNO.Value.ToString() : string.Empty,
                order.TubeNO.HasValue ? order.TubeNO.Value.ToString() : string.Empty,
                order.SampleTime,
                order.SubmissionTime,
                order.Submiter,
                GetTubeOrderStateString(TubeOrderState.Start));

            this.dgv.Rows[rowIndex].Cells[this.colAnimalType.Name].Tag = AnimalSpeciesKeyValue.CreateByAnimalTypeIds(order.PatientInfo.AnimalSpecies, animalSpeciesDict);
        }

        /// <summary>
        /// When the grid raises this event, pending changes are saved first and a new row is added
        /// only if that save succeeds. Unchanged data adds a row directly.
        /// </summary>
        void OnDgvNextEditableCellLooping(object sender, EventArgs e)
        {
            TubeOrderData order = this.GetDataFromUI();
            if (this.IsChanged(order))
            {
                if (this.Save(order))
                {
                    this.AddNewRow();
                }
            }
            else
            {
                this.AddNewRow();
            }
        }

        /// <summary>
        /// Attaches autocomplete data from the shortcut configuration when an editor opens: text
        /// boxes for department and area, combos for sex and age unit. With no configuration the
        /// autocomplete source is emptied, so suggestions from a previous cell do not carry over.
        /// </summary>
        void OnDgvEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            MRTextBox tbx = e.Control as MRTextBox;
            if (tbx != null)
            {
                if (this.dgv.CurrentCellAddress.X == this.colDepartment.Index)
                {
                    if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Department))
                    {
                        DataTable shortcutDt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Department];
                        UIHelper.SetMRControlShortcutData(tbx, shortcutDt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    }
                    else
                    {
                        tbx.AutoCompleteCustomSource.Clear();
                    }
                }
                else if (this.dgv.CurrentCellAddress.X == this.colPatientArea.Index)
                {
                    if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.PatientArea))
                    {
                        DataTable shortcutDt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.PatientArea];
                        UIHelper.SetMRControlShortcutData(tbx, shortcutDt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    }
                    else
                    {
                        tbx.AutoCompleteCustomSource.Clear();
                    }
                }
            }

            ComboBox cbx = e.Control as ComboBox;
            if (cbx != null)
            {
                if (this.dgv.CurrentCellAddress.X == this.colSex.Index)
                {
                    if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.Gender))
                    {
                        DataTable shortcutDt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.Gender];
                        UIHelper.SetSystemComboBoxShortcutData(cbx, shortcutDt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    }
                    else
                    {
                        cbx.AutoCompleteCustomSource.Clear();
                    }
                }
                else if (this.dgv.CurrentCellAddress.X == this.colAgeType.Index)
                {
                    if (ShortcutModel.Instance.ShortcutCfg.ContainsKey(ShortcutField.AgeUnit))
                    {
                        DataTable shortcutDt = ShortcutModel.Instance.ShortcutCfg[ShortcutField.AgeUnit];
                        UIHelper.SetSystemComboBoxShortcutData(cbx, shortcutDt, ShortcutModel.Instance.ShortcutDataTableDisplayCol, ShortcutModel.Instance.ShortcutDataTableCols);
                    }
                    else
                    {
                        cbx.AutoCompleteCustomSource.Clear();
                    }
                }
                else if (this.dgv.CurrentCellAddress.X == this.colAnimalType.Index)
                {//下拉数比较多的情况，选了内部item-ScrollBar all the way down
                    // IntegralHeight off lets the drop-down list of animal types take a height
                    // that is not a whole number of items.
                    cbx.IntegralHeight = false;
                }
            }
        }

        /// <summary>
        /// A failed save of the current row blocks the add. Otherwise a new row is appended, its
        /// first cell selected and edited. BeginEdit(true) selects the existing text.
        /// </summary>
        public void OnBtnAddClick(object sender, EventArgs e)
        {
            TubeOrderData order = this.GetDataFromUI();
            if (this.IsChanged(order))
            {
                if (!this.Save(order))
                {
                    return;
                }
            }

            this.AddNewRow();
            this.dgv.CurrentCell = this.dgv[0, this.dgv.RowCount - 1];
            this.dgv.BeginEdit(true);
        }

        /// <summary>
        /// Saves only when IsChanged reports a change. Save shows its own tips and failure message.
        /// </summary>
        public void OnBtnSaveClick(object sender, EventArgs e)
        {
            TubeOrderData order = this.GetDataFromUI();
            if (this.IsChanged(order))
            {
                this.Save(order);
            }
        }

        /// <summary>
        /// Saves pending edits, then asks the dialog for batch options. It generates sample IDs and
        /// positions through the service, builds one order per sample ID, adds the valid ones in a
        /// single call, reloads and selects the last row.
        /// </summary>
        public void OnBtnBatchAddClick(object sender, EventArgs e)
        {
            try
            {
                TubeOrderData order = this.GetDataFromUI();
                if (this.IsChanged(order))
                {
                    if (!this.Save(order))
                    {
                        return;
                    }
                }

                if (string.IsNullOrEmpty(this.analyzerID))
                {
                    return;
                }

                BatchOrdersOption batchOrdresOption;
                if (!this.ShowAddorderFrm(out batchOrdresOption))
                {
                    return;
                }

                string[] sampleIDs = ClientServiceOP.Instance.AnalyzerManagerService.AutoCreateTubeOrdersSmpleIDs(batchOrdresOption.StartSampleId, batchOrdresOption.SampleCount);
                if (sampleIDs == null || sampleIDs.Length <= 0)
                {
                    return;
                }

                TubePosition[] tps = ClientServiceOP.Instance.AnalyzerManagerService.AutoCreateTubeOrdersTubePos(batchOrdresOption.RackNo, batchOrdresOption.TubeNo, batchOrdresOption.SampleCount);
                TubePosition tp = null;
                int invalidOrderCount = 0;

                TubeOrderData[] orders = ClientServiceOP.Instance.AnalyzerManagerService.GetTubeOrders(this.analyzerID);
                int i = 0;
                List<TubeOrderData> validOrders = new List<TubeOrderData>();

                foreach (string sampleID in sampleIDs)
                {
                    // Positions are matched to sample IDs by index. If fewer positions come back,
                    // later orders get no rack or tube. For example, five IDs with three positions
                    // leave orders 4 and 5 without a position.
                    tp = tps == null || i >= tps.Length ? null : tps[i];
                    int? rackNO = (tp != null) ? tp.RackID : null;
                    int? tubeNO = (tp != null) ? tp.TubeID : null;
                    i++;
                    TubeOrderData data = this.GetTubeOrderData(
                        sampleID,
                        batchOrdresOption.Mode,
                        batchOrdresOption.IsContainCrp,
                        batchOrdresOption.IsContainSaa,
                        batchOrdresOption.IsContainSMST,
                        batchOrdresOption.IsContainA1C,
                        rackNO,
                        tubeNO);

                    data.PatientInfo.AnimalType = batchOrdresOption.AnimalType;
                    // The species ids are looked up from the chosen display name in the current
                    // instrument's species dictionary.
                    data.PatientInfo.AnimalSpecies = AnimalSpeciesKeyValue.CreateByAnimalTypeName(batchOrdresOption.AnimalType, animalSpeciesDict).AnimalTypeIds;

                    if (!this.ValidateOrder(data, orders))
                    {
                        invalidOrderCount++;
                    }
                    else
                    {
                        validOrders.Add(data);
                    }
                }

                // All valid orders go in one service call. An empty list is not sent.
                this.SaveTubeOrders(validOrders.ToArray());

                this.ForceFresh();
                this.dgv.CurrentCell = this.dgv[0, this.dgv.RowCount - 1];
                if (invalidOrderCount > 0)
                {
                    MRMessageBox.Show(
                        this,
                        ResManager.GetStrOrId("IDS_TIPSTEXT_BATCH_NEW_ORDER_CONFLICT"),
                        ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                        MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                // Non-critical exceptions end the batch without any message or log entry here.
                // Critical ones are rethrown.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletes every tagged order in the grid after confirmation, then reloads. Untagged new
        /// rows disappear with the reload.
        /// </summary>
        public void OnBtnClearAllClick(object sender, EventArgs e)
        {
            if (this.dgv.RowCount == 0)
            {
                return;
            }

            if (DialogResult.Yes == MRMessageBox.Show(
                this,
                ResManager.GetStrOrId("IDS_ENSURE_DELETE"),
                ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question))
            {
                try
                {
                    this.dgv.CellValidating -= this.OnCellValidating;
                    this.dgv.RowValidating -= this.OnRowValidating;
                    List<string> ids = new List<string>();
                    foreach (DataGridViewRow row in this.dgv.Rows)
                    {
                        if (row.Tag is TubeOrderData)
                        {
                            ids.Add(((TubeOrderData)row.Tag).Identifier);
                        }
                    }

                    if (ids.Count > 0)
                    {
                        ClientServiceOP.Instance.AnalyzerManagerService.DeleteTubeOrder(this.analyzerID, ids.ToArray());
                    }

                    this.ForceFresh();
                }
                catch (Exception ex)
                {
                    ExceptionLogger.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }
                }
                finally
                {
                    this.dgv.CellValidating += this.OnCellValidating;
                    this.dgv.RowValidating += this.OnRowValidating;
                }
            }
        }

        /// <summary>
        /// The dialog type depends on the operator theme. Both receive the mode visibility map and
        /// return their options only on OK; otherwise the out value stays null and the result is
        /// false.
        /// </summary>
        private bool ShowAddorderFrm(out BatchOrdersOption batchOrdresOption)
        {
            batchOrdresOption = null;
            bool isOk = false;

            // add orders
            Dictionary<AnalyzeModeGroup, bool> dictAnaModeGroupVisible = this.GetAnalyzeModeGroupViewCfg();
            if (LabXpertThemeManager.IsOperatorView)
            {
                using (CmuAddTubeOrderForm addOrdersForm = new CmuAddTubeOrderForm(dictAnaModeGroupVisible))
                {
                    if (DialogResult.OK == addOrdersForm.ShowDialog(this))
                    {
                        batchOrdresOption = addOrdersForm.BatchOrdersOption;
                        isOk = true;
                    }
                }
            }
            else
            {
                using (AddTubeOrderForm addOrdersForm = new AddTubeOrderForm(dictAnaModeGroupVisible))
                {
                    if (DialogResult.OK == addOrdersForm.ShowDialog(this))
                    {
                        batchOrdresOption = addOrdersForm.BatchOrdersOption;
                        isOk = true;
                    }
                }
            }

            return isOk;
        }

        /// <summary>
        /// Builds a new order with empty patient text fields, age unit Year and whole blood. The
        /// analysis string is assembled in the order blood mode, CRP, SAA, smear, A1C. The current
        /// login becomes CreateUser.
        /// </summary>
        private TubeOrderData GetTubeOrderData(
            string sampleID,
            string bloodMode,
            bool isCrp,
            bool isSaa,
            bool isSMST,
            bool isA1c,
            int? rackNo,
            int? tubeNo)
        {
            TubeOrderData data = new TubeOrderData(string.Empty);
            data.PatientInfo = new PatientBasicInfo();
            data.PatientInfo.PatientID = string.Empty;
            data.PatientInfo.AgeType = Quavito.Hematology.CommonTypes.AgeType.Year;
            data.PatientInfo.Department = string.Empty;
            data.PatientInfo.PatientArea = string.Empty;
            data.PatientInfo.Gender = string.Empty;
            data.PatientInfo.PatientLastName = string.Empty;
            data.PatientInfo.PatientName = string.Empty;
            data.PatientInfo.OwnerName = string.Empty;
            data.BloodMode = Quavito.Hematology.CommonTypes.BloodMode.WholeBlood;
            data.SampleID = sampleID;
            data.AnalyseItems = UIHelper.GetAnalyseMode(bloodMode);
            data.AnalyseItems += UIHelper.GetAnalyseModeByBooleanValue(isCrp, DictionaryServiceOP.AnalyzeModeWords.CRP, data.AnalyseItems);
            data.AnalyseItems += UIHelper.GetAnalyseModeByBooleanValue(isSaa, DictionaryServiceOP.AnalyzeModeWords.SAA, data.AnalyseItems);
            data.AnalyseItems += UIHelper.GetAnalyseModeByBooleanValue(isSMST, DictionaryServiceOP.AnalyzeModeWords.SMST, data.AnalyseItems);
            data.AnalyseItems += UIHelper.GetAnalyseModeByBooleanValue(isA1c, DictionaryServiceOP.AnalyzeModeWords.A1C, data.AnalyseItems);
            data.RackNO = rackNo;
            data.TubeNO = tubeNo;
            data.CreateUser = ClientServiceOP.Instance.UserLoginService.LoginUserInfo == null ? string.Empty : ClientServiceOP.Instance.UserLoginService.LoginUserInfo.UserName;

            return data;
        }

        /// <summary>
        /// Null or empty input returns false without a service call. Otherwise the service's add
        /// result is returned.
        /// </summary>
        private bool SaveTubeOrders(TubeOrderData[] datas)
        {
            if (datas == null || datas.Length == 0)
            {
                return false;
            }

            return ClientServiceOP.Instance.AnalyzerManagerService.AddTubeOrders(this.analyzerID, datas);
        }

        /// <summary>
        /// Looks up the latest patient record for the ID and copies name, owner, sex, age,
        /// department, area and species into the current row. It then marks those eight cells with
        /// the marker colour. An empty ID or a missing record changes nothing.
        /// </summary>
        void SetCurrentRowPatientInfo(string patientID)
        {
            if (string.IsNullOrEmpty(patientID))
            {
                return;
            }

            try
            {
                PatientInfo pInfo = ClientServiceOP.Instance.SampleManagerService.GetLatestPatientInfoByPatientID(patientID);
                if (pInfo != null)
                {
                    DataGridViewRow currentRow = this.dgv.CurrentRow;
                    if (currentRow == null)
                    {
                        return;
                    }

                    currentRow.Cells[this.colName.Name].Value = pInfo.PatientName;
                    currentRow.Cells[this.colOwnerName.Name].Value = pInfo.OwnerName;
                    currentRow.Cells[this.colSex.Name].Value = pInfo.Gender;
                    DateTime? birthday = pInfo.Birthday;
                    if (birthday != null)
                    {
                        double? age = null;
                        AgeType ageType = AgeType.None;
                        AgeOpt.CalculateAge(
                            pInfo.Birthday,
                            DateTimeHelper.Now.Date,
                            out age,
                            out ageType);
                        // With a birthday, the age is recalculated against today and floored to a
                        // whole number. For example, 2.7 becomes "2", shown with the unit the
                        // calculation returns.
                        currentRow.Cells[this.colAge.Name].Value = age == null ? string.Empty : Math.Floor(age.Value).ToString("F0", CultureInfo.CurrentCulture);
                        currentRow.Cells[this.colAgeType.Name].Value = DataDictionary.GetAgeTypeStr(ageType);
                    }
                    else
                    {
                        // Without a birthday, the stored age and unit are used, floored in the
                        // same way.
                        currentRow.Cells[this.colAge.Name].Value = pInfo.Age == null ? string.Empty : Math.Floor(pInfo.Age.Value).ToString("F0", CultureInfo.CurrentCulture);
                        currentRow.Cells[this.colAgeType.Name].Value = DataDictionary.GetAgeTypeStr((AgeType)pInfo.AgeType);
                    }

                    currentRow.Cells[this.colDepartment.Name].Value = pInfo.Department;
                    currentRow.Cells[this.colPatientArea.Name].Value = pInfo.PatientArea;

                    currentRow.Cells[this.colAnimalType.Name].Value = ResManager.GetStrOrId(pInfo.AnimalSpecies);
                    // The species Tag is rebuilt from the record's ids, so the next save uses the
                    // looked-up species.
                    currentRow.Cells[this.colAnimalType.Name].Tag = AnimalSpeciesKeyValue.CreateByAnimalTypeIds(pInfo.AnimalSpecies, animalSpeciesDict);

                    // The marker colour flags cells whose data came from the lookup. It stays
                    // until the cell is entered or the row is left, and while it remains
                    // CanTimerSave blocks background saves.
                    currentRow.Cells[this.colName.Name].Style.SelectionBackColor = this.patientInfoFieldsSelectionBackColor;
                    currentRow.Cells[this.colOwnerName.Name].Style.SelectionBackColor = this.patientInfoFieldsSelectionBackColor;
                    currentRow.Cells[this.colSex.Name].Style.SelectionBackColor = this.patientInfoFieldsSelectionBackColor;
                    currentRow.Cells[this.colAge.Name].Style.SelectionBackColor = this.patientInfoFieldsSelectionBackColor;
                    currentRow.Cells[this.colAgeType.Name].Style.SelectionBackColor = this.patientInfoFieldsSelectionBackColor;
                    currentRow.Cells[this.colDepartment.Name].Style.SelectionBackColor = this.patientInfoFieldsSelectionBackColor;
                    currentRow.Cells[this.colPatientArea.Name].Style.SelectionBackColor = this.patientInfoFieldsSelectionBackColor;
                    currentRow.Cells[this.colAnimalType.Name].Style.SelectionBackColor = this.patientInfoFieldsSelectionBackColor;

                    currentRow.Cells[this.colName.Name].Style.BackColor = this.patientInfoFieldsSelectionBackColor;
                    currentRow.Cells[this.colOwnerName.Name].Style.BackColor = this.patientInfoFieldsSelectionBackColor;
                    currentRow.Cells[this.colSex.Name].Style.BackColor = this.patientInfoFieldsSelectionBackColor;
                    currentRow.Cells[this.colAge.Name].Style.BackColor = this.patientInfoFieldsSelectionBackColor;
                    currentRow.Cells[this.colAgeType.Name].Style.BackColor = this.patientInfoFieldsSelectionBackColor;
                    currentRow.Cells[this.colDepartment.Name].Style.BackColor = this.patientInfoFieldsSelectionBackColor;
                    currentRow.Cells[this.colPatientArea.Name].Style.BackColor = this.patientInfoFieldsSelectionBackColor;
                    currentRow.Cells[this.colAnimalType.Name].Style.BackColor = this.patientInfoFieldsSelectionBackColor;
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Refills the sex and age unit lists whenever the shortcut configuration changes.
        /// </summary>
        void OnShortcutConfigChanged(object sender, EventArgs e)
        {
            InitPatientInfoComboBox();
        }
        #endregion

        /// <summary>
        /// Background saving is skipped while the patient ID cell is current, so a lookup cannot
        /// race an automatic save. It is also skipped while any cell in the current row still
        /// carries the lookup marker colour.
        /// </summary>
        private bool CanTimerSave()
        {
            if (this.dgv.CurrentCell != null && this.dgv.CurrentCell.ColumnIndex == this.colID.Index)
            {
                return false;
            }

            DataGridViewRow row = this.dgv.CurrentRow;
            if (row != null)
            {
                // 编辑病人信息中,检查应该条件是否符合
                bool isPatientInfoEditting = false;
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.Style.BackColor == this.patientInfoFieldsSelectionBackColor
                        || cell.Style.SelectionBackColor == this.patientInfoFieldsSelectionBackColor)
                    {
                        isPatientInfoEditting = true;
                    }
                }

                return !isPatientInfoEditting;
            }

            return true;
        }

        /// <summary>
        /// Loads the species for the selected instrument's type and replaces the animal type items
        /// with their display strings. The service result must be non-null, since Select is called
        /// on it directly.
        /// </summary>
        private void UpdateAnimalSpeciesDict()
        {
            InstrumentType type = AnalyzerHelper.GetInstrumentTypeFromStr(orderViewModel.SelectInstrumentNode.InstrummentType);
            animalSpeciesDict = ClientServiceOP.Instance.AnalyzerManagerService.GetAnimalSpeciesByInstrumentType(type);
            this.colAnimalType.Items.Clear();
            this.colAnimalType.Items.AddRange(animalSpeciesDict.Select(c => new AnimalSpeciesKeyValue(c).ToString()).ToArray());
        }

        #region tool
        /// <summary>
        /// Returns the localized text for a state with an entry in the table, and an empty string
        /// for any other state.
        /// </summary>
        static string GetTubeOrderStateString(TubeOrderState state)
        {
            if (tubeOrderStateStringList.ContainsKey(state))
            {
                return ResManager.GetStrOrId(tubeOrderStateStringList[state]);
            }

            return string.Empty;
        }
        #endregion
    }
}
