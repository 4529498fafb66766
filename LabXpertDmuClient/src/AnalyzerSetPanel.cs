/*
 * Builds the settings page for connected instruments: a grouped grid of instruments whose type and
 * data-channel drop-downs are linked, a second grid of name/IP/port entries, scanner connection
 * and order settings, and buttons to reorder grid rows. LoadCtrlsText fills the headers and
 * drop-down lists and also loads the protocol configuration that the grid's combo-box handlers
 * read later, so it has to run before a user opens those editors. The editing-control handler
 * attaches per-cell combo handlers; they rebuild the data-channel list from the chosen type's
 * supported list, or reset the data channel to that type's default. CanLeave stops navigation
 * until input validates and any changed section is saved or discarded. OnAttachApp and OnDetachApp
 * add and remove the button and grid handlers as a pair.
 */
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LabXpertDmuClient.Properties;
using System.Drawing.Printing;
using System.Drawing.Imaging;


using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class AnalyzerSetPanel : SizeSensoryModulePanel
    {
        private List<AnalyzerViewModel> viewFlowData;
        private List<AnalyzerViewModel> realData;
        private AnalyzerInfo[] srcDatas;
        /// <summary>
        /// Type and protocol configuration loaded in LoadCtrlsText; both combo handlers look up the
        /// row's type in its Analyzers list by exact name to find the supported data channels and
        /// the default one.
        /// </summary>
        private AnalyzerProtocolCfgInfo analyzerProtocolCfgInfo;

        private IContainer components;
        private GroupDataGridView dgv;
        private MRButton btnAddLine;
        private MRButton btnAddInstrument;
        private MRButton btnSearch;
        private MRButton btnDelete;
        private IPAddrCtrl ipAddrCtrl;
        private MRButton btnConvert;
        private ContextMenuStrip contextMenu;
        private SetupDataGridView dgvLis;
        private MRButton btnDeleteLis;
        private MRButton btnAddLis;
        private MRPanel pnlLis;
        private MRButton btnMore;
        private DataGridViewTextBoxColumn colNameLis;
        private DataGridViewTextBoxColumn colIPLis;
        private MRDataGridViewTextBoxColumn colPortLis;
        private IPAddrCtrl ipAddrCtrlLis;
        private MRButton btnAddSamllLine;
        private DataGridViewImageColumn dataGridViewImageColumn1;
        private MRDataGridViewTextBoxColumn mrDataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private GroupBox gBoxAuto;
        private GroupBox gBoxUser;
        private MRButton btnAuthorize;
        private MRButton btnDeleteHemaScanner;
        private MRButton btnAddHemaScanner;
        private GroupBox gpbConnectHema;
        private MRRadioButton rbConnectHema;
        private GroupBox gpbConnectCellaVision;
        private GroupBox gpbCellaVisionOrderSetup;
        private MRTextBox tbCellaVisionWBCCount;
        private MRLabel lblCellaVisionWBCCount;
        private MRCheckBox cbxCellaVisionPLTMode;
        private MRCheckBox cbxCellaVisionRBCMode;
        private MRCheckBox cbxCellaVisionWBCMode;
        private MRTextBox tbCellaVisionPort;
        private MRLabel lblCellaVisionPort;
        private MRRadioButton rbConnectCellaVision;
        private SetupDataGridView setupHemaScanner;
        private DataGridViewTextBoxColumn colHemaScannerName;
        private DataGridViewTextBoxColumn colHemaScannerReceiveDir;
        private DataGridViewTextBoxColumn colHeamScannerSendDir;
        private MRButton btnConnectScanner;
        private MRPanel pnlScanner;
        private MRLabel lblCVEncoding;
        private MRComboBox cmbCVEncoding;
        private GroupBox groupBoxMove;
        private MRButton btnMoveToBottom;
        private MRButton btnMoveToTop;
        private MRButton btnMoveDown;
        private MRButton btnMoveUp;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colSerialNo;
        private DataGridViewTextBoxColumn colIP;
        private DataGridViewComboBoxColumn colType;
        private DataGridViewComboBoxColumn colProtocol;
        private DataGridViewButtonColumn colAdvance;

        /// <summary>
        /// Instance field initializers run before the constructor body, so each new panel queries
        /// the service for this default port before InitializeComponent builds the controls.
        /// </summary>
        private int cellaVisionScannerPort = ClientServiceOP.Instance.AnalyzerManagerService.GetCellaVisionCommucationDefaultPort();

        /// <summary>
        /// Default scan count, also queried from the service once per panel instance at
        /// construction time.
        /// </summary>
        private int cellaVisionWBCCount = ClientServiceOP.Instance.ServerConfigService.GetCellaVisionDefaultWBCCount();

        /// <summary>
        /// Sets zebra row colours from the current theme and turns off group changes on the grouped
        /// grid. The editing-control handler is attached here, once per instance, rather than in
        /// OnAttachApp, so it stays attached while the app is detached.
        /// </summary>
        public AnalyzerSetPanel()
        {
            InitializeComponent();

            this.dgv.DefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraLight;
            this.dgv.AlternatingRowsDefaultCellStyle.BackColor = ThemeManager.Instance.ColorTable.ZebraDark;
            this.dgv.AllowChangeGroup = false;

            this.AdjustAutoScroll();

            RegistEvents();
        }

        /// <summary>
        /// Fills header and button text from resources and loads the type/protocol configuration
        /// used by the combo handlers. The move buttons show only images, so their text is cleared.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            this.colName.HeaderText = ResManager.GetString("IDS_COMMON_NAME");
            this.colType.HeaderText = ResManager.GetString("IDS_CONNECTION_INSTRUMENTCATEGORY");
            this.colIP.HeaderText = ResManager.GetString("IDS_GESETTING_COMMNICATION_IPADDRESS");
            this.colSerialNo.HeaderText = ResManager.GetString("IDS_SET_SERIAL_NO");
            this.colProtocol.HeaderText = ResManager.GetString("IDS_DATA_CHANNEL");

            this.btnDelete.Text = ResManager.GetString("IDS_DELETE");
            this.btnAddLine.Text = ResManager.GetString("IDS_SET_ADD_NEW_FLOW_LINE");
            this.btnAddInstrument.Text = ResManager.GetString("IDS_SET_ADD_NEW_INSTRUMENT");
            this.btnConvert.Text = ResManager.GetString("IDS_SET_INSTRUMENT_ON_FLOW_LINE");
            this.btnSearch.Text = ResManager.GetString("IDS_AUTO_DETECT_SERVER_IP");

            // An empty first entry lets a row's type cell hold a blank value alongside the
            // configured instrument types.
            this.colType.Items.Add(string.Empty);

            // When the query returns null, neither combo column gets entries beyond the blank type
            // item.
            analyzerProtocolCfgInfo = ClientServiceOP.Instance.QueryAnalyzerProtocolCfgInfo();
            if (analyzerProtocolCfgInfo!=null)
            {
                foreach (AnalyzerSetInfo item in analyzerProtocolCfgInfo.Analyzers)
                {
                    this.colType.Items.Add(item.Name);
                }
                foreach (ProtocolInfo item in analyzerProtocolCfgInfo.Protocols)
                {
                    this.colProtocol.Items.Add(item.Name);
                }
            }            
            // The button column shows "..." as its cell text.
            this.colAdvance.Text = "...";
            
            this.btnAddLis.Text = ResManager.GetString("IDS_TABLEREVIEW_ADD");
            this.btnDeleteLis.Text = ResManager.GetString("IDS_DELETE");
            this.colNameLis.HeaderText = ResManager.GetString("IDS_ALIAS");
            this.colIPLis.HeaderText = ResManager.GetString("IDS_GESETTING_COMMNICATION_IPADDRESS");
            this.colPortLis.HeaderText = ResManager.GetString("IDS_GESETTING_COMMNICATION_PORT");
            
            this.btnAddSamllLine.Text = ResManager.GetStrOrId("IDS_SET_ADD_CABINET_INSTRUMENT");

            this.gBoxAuto.Text = ResManager.GetStrOrId("IDS_SET_INSTRUMENT_AUTO_SETTING");
            this.gBoxUser.Text = ResManager.GetStrOrId("IDS_SET_INSTRUMENT_MANUAL_ADJUST");
            this.btnAuthorize.Text = ResManager.GetStrOrId("IDS_AUTHORIZE_OBTAIN");

            this.btnAddHemaScanner.Text = ResManager.GetStrOrId("IDS_TABLEREVIEW_ADD");
            this.btnDeleteHemaScanner.Text = ResManager.GetStrOrId("IDS_DELETE");
            this.colHemaScannerName.HeaderText = ResManager.GetStrOrId("IDS_COMMON_NAME");
            this.colHemaScannerReceiveDir.HeaderText = ResManager.GetStrOrId("IDS_RECEIVE_DIRECTORY");
            this.colHeamScannerSendDir.HeaderText = ResManager.GetStrOrId("IDS_SEND_DIRECTORY");
            this.rbConnectHema.Text = ResManager.GetStrOrId("IDS_CONNECT_TO_HEMA_VSION");
            this.btnConnectScanner.Text = ResManager.GetStrOrId("IDS_CONNECT_THIRD_SCANNER");
            this.rbConnectCellaVision.Text = ResManager.GetStrOrId("IDS_CONNECT_CV_SCANNER");
            this.lblCellaVisionPort.Text = ResManager.GetStrOrId("IDS_GESETTING_COMMNICATION_PORT");
            this.gpbCellaVisionOrderSetup.Text = ResManager.GetStrOrId("IDS_ORDER_SET");
            this.cbxCellaVisionWBCMode.Text = ResManager.GetStrOrId("IDS_SCAN_WBC_MODE");
            this.cbxCellaVisionRBCMode.Text = ResManager.GetStrOrId("IDS_SCAN_RBC_MODE");
            this.cbxCellaVisionPLTMode.Text = ResManager.GetStrOrId("IDS_SCAN_PLT_MODE");
            this.lblCellaVisionWBCCount.Text = ResManager.GetStrOrId("IDS_WBC_SCAN_COUNT");
            this.lblCVEncoding.Text = ResManager.GetStrOrId("IDS_CV_CODEPAGE");
            // Fills the encoding combo box that sits next to the code-page label set just above.
            this.FillCellaVisionEncodings();
            this.groupBoxMove.Text = ResManager.GetStrOrId("IDS_ADJUST_SEQUENCE");
            this.btnMoveToTop.Image = Resources.Move_Top;
            this.btnMoveToTop.Text = String.Empty;
            this.btnMoveUp.Image = Resources.Move_Up;
            this.btnMoveUp.Text = String.Empty;
            this.btnMoveDown.Image = Resources.Move_Down;
            this.btnMoveDown.Text = String.Empty;
            this.btnMoveToBottom.Image = Resources.Move_Bottom;
            this.btnMoveToBottom.Text = String.Empty;
        }

        /// <summary>
        /// Only the editing-control hook is registered here; all other handlers are added in
        /// OnAttachApp.
        /// </summary>
        private void RegistEvents()
        {
            this.dgv.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(OnDgvInstrumentSetEditingControlShowing);
        }

        #region Events Related With DataGridView Controls
        /// <summary>
        /// Edit controlShowing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDgvInstrumentSetEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // A DataGridView reuses one editing control for cells of the same editor type, so the
            // same ComboBox can show up for the type column and then for the data-channel column.
            // Both handlers are removed first so neither stacks up or carries over to the other
            // column. Removing a handler that was never attached does nothing.
            ComboBox editCombox = e.Control as ComboBox;
            if (editCombox != null)
            {
                editCombox.DropDown -= new EventHandler(OnProtocolSelectionDropDown);
                editCombox.SelectionChangeCommitted -= new EventHandler(OnInstrumentTypeSelectionChanged);
            }
            // Only the data-channel column gets the drop-down rebuild; header cells (row -1) are
            // skipped.
            if (this.dgv.CurrentCell.ColumnIndex == this.colProtocol.Index && this.dgv.CurrentCell.RowIndex != -1)
            {
                ComboBox combox = e.Control as ComboBox;
                if (combox != null)
                {
                    combox.DropDown += new EventHandler(OnProtocolSelectionDropDown);
                }
            }
            else if (this.dgv.CurrentCell.ColumnIndex == this.colType.Index && this.dgv.CurrentCell.RowIndex != -1)
            {
                ComboBox combox = e.Control as ComboBox;
                if (combox != null)
                {
                    combox.SelectionChangeCommitted += new EventHandler(OnInstrumentTypeSelectionChanged);
                }
            }
        }


        /// <summary>
        /// Protocol drop down.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnProtocolSelectionDropDown(object sender, EventArgs e)
        {
            // Rebuilds the data-channel list just before it opens, using the row's type. Example:
            // a type whose Support is "A,B" with cell value "B" shows A and B and keeps B; with
            // cell value "C" it shows the type's DefaultProtocol.
            ComboBox combox = sender as ComboBox;
            combox.Leave += new EventHandler(OnCombox_leave);
            if (combox != null)
            {
                try
                {
                    // Needs a real data row; without a current cell the list is left as it was.
                    if (this.dgv.CurrentCell != null && this.dgv.CurrentCell.RowIndex >= 0)
                    {
                        // The old entries are cleared first. If the lookup below throws, the
                        // exception is swallowed and the list stays empty.
                        combox.Items.Clear();
                        string curInstrument = this.dgv[this.colType.Index, this.dgv.CurrentCell.RowIndex].Value.ToString();
                        AnalyzerSetInfo foundInfo = analyzerProtocolCfgInfo.Analyzers.FirstOrDefault(item => item.Name == curInstrument);
                        string support = foundInfo.Support;
                        if (support == null)
                        {
                            return;
                        }
                        // Entries are split on commas with no trimming, so a name in the cell must
                        // match an entry exactly, spaces included.
                        string[] supportArray = support.Split(',');
                        if (supportArray.Length == 0)
                        {
                            return;
                        }
                        object protocol = this.dgv[this.colProtocol.Index, this.dgv.CurrentCell.RowIndex].Value;
                        combox.Items.AddRange(supportArray);

                        // Contains compares the cell value with each entry by string equality. A
                        // value outside the supported list falls back to the type's default.
                        combox.Text = supportArray.Contains(protocol) ? protocol.ToString() : foundInfo.DefaultProtocol;

                        // The chosen text is written back so the cell value matches what the
                        // editor shows.
                        this.dgv[this.colProtocol.Index, this.dgv.CurrentCell.RowIndex].Value = combox.Text;
                    }
                }
                catch (Exception ex)
                {
                    // Non-critical errors are only logged so the grid keeps working; critical ones
                    // are rethrown.
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }
                }
            }

        }
        /// <summary>
        /// type selection change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnInstrumentTypeSelectionChanged(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only when the user commits a pick, not when code sets
            // the value, so this runs only for user changes of the type.
            ComboBox combox = sender as ComboBox;
            combox.Leave += new EventHandler(OnCombox_leave);
            if (combox != null)
            {
                try
                {
                    if (this.dgv.CurrentCell != null && this.dgv.CurrentCell.RowIndex >= 0)
                    {
                        // The new type is read from the editor text, because the cell value may
                        // not be committed yet.
                        string curInstrument = combox.Text;
                        AnalyzerSetInfo foundInfo = analyzerProtocolCfgInfo.Analyzers.FirstOrDefault(item => item.Name == curInstrument);
                        string support = foundInfo.Support;
                        if (support == null)
                        {
                            return;
                        }
                        string[] supportArray = support.Split(',');
                        if (supportArray.Length == 0)
                        {
                            return;
                        }
                        // Resets the row's data channel to the new type's default, so a channel
                        // picked for the old type doesn't stay. When the type has no Support list,
                        // the old channel is kept.
                        this.dgv[this.colProtocol.Index, this.dgv.CurrentCell.RowIndex].Value = foundInfo.DefaultProtocol;
                    }
                }
                catch (Exception ex)
                {
                    // Same policy as the drop-down handler: log, and rethrow only critical
                    // exceptions.
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    if (ExceptionHelper.IsCritialException(ex))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the handler for whichever column holds the current cell when focus leaves, so
        /// the shared editing control doesn't keep firing it for other cells.
        /// </summary>
        private void OnCombox_leave(object sender, EventArgs e)
        {
            if (this.dgv.CurrentCell.ColumnIndex == this.colProtocol.Index && this.dgv.CurrentCell.RowIndex != -1)
            {
                ComboBox combox = sender as ComboBox;
                if (combox != null)
                {
                    combox.DropDown -= new EventHandler(OnProtocolSelectionDropDown);
                }
            }
            else if (this.dgv.CurrentCell.ColumnIndex == this.colType.Index && this.dgv.CurrentCell.RowIndex != -1)
            {
                ComboBox combox = sender as ComboBox;
                if (combox != null)
                {
                    combox.SelectionChangeCommitted -= new EventHandler(OnInstrumentTypeSelectionChanged);
                }
            }
        }

        /// <summary>
        /// whether it is OK to leave the current page or not
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            // calRes becomes true as soon as any save fails. The finally block uses it to decide
            // whether to log the outcome.
            bool calRes = false;
            bool isAnalyzerConnectionChangedOrAnalyzerConfigedChanged = false;
            bool isAnalyzerConnectionChanged = false;
            bool isCellaVisionCommSetupChanged = false;
            bool isCellaVisionOrderSetupChanged = false;
            bool saveAnalyzerSetRes = false;
            bool saveCellaVisionCommSetupRes = false;
            bool saveCellaVisionOrderSetupRes = false;

            try
            {
                // Invalid input keeps the user on the page with no prompt and no log entry, since
                // calRes is still false.
                if (!ValidateInput())
                {
                    return false;
                }

                // Three sections are checked separately: instrument connections, scanner
                // communication and scanner order setup.
                isAnalyzerConnectionChanged = IsAnalyzerSetChanged();
                isCellaVisionCommSetupChanged = IsCellaVisionCommunicationConfigChanged();
                isCellaVisionOrderSetupChanged = IsCellaVisionOrderSetupChanged();
                // Only the instrument-connection flag is passed on to SaveAnalyzerSet, even when
                // that save is triggered by a communication change.
                isAnalyzerConnectionChangedOrAnalyzerConfigedChanged = isAnalyzerConnectionChanged;
                if (isAnalyzerConnectionChanged || isCellaVisionCommSetupChanged || isCellaVisionOrderSetupChanged)
                {
                    // Yes saves, No leaves without saving, and any other result (Cancel or closing
                    // the box) keeps the page open.
                    DialogResult dlgRes = MRMessageBox.Show(this, ResManager.GetString("IDS_SET_SAVE_CURRENT_SETTRING"), ResManager.GetString("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNoCancel);
                    switch (dlgRes)
                    {
                        case DialogResult.Yes:

                            // Communication settings are saved first, before the instrument set
                            // that is also saved when they change.
                            if (isCellaVisionCommSetupChanged)
                            {
                                saveCellaVisionCommSetupRes = SaveCellaVisionCommunicationConfig();
                                // Each changed section is still saved after an earlier failure,
                                // because the save call runs before its result is folded into
                                // calRes. Example: communication save fails and instrument save
                                // succeeds, so calRes is true and the page stays open.
                                calRes = calRes || !saveCellaVisionCommSetupRes;
                            }
                            // A communication change also triggers the instrument-set save, so
                            // both are written together.
                            if (isAnalyzerConnectionChanged || isCellaVisionCommSetupChanged)
                            {
                                saveAnalyzerSetRes = this.SaveAnalyzerSet(isAnalyzerConnectionChangedOrAnalyzerConfigedChanged);
                                calRes = calRes || !saveAnalyzerSetRes;
                            }
                            if (isCellaVisionOrderSetupChanged)
                            {
                                saveCellaVisionOrderSetupRes = SaveCellaVisionOrderSetup();
                                calRes = calRes || !saveCellaVisionOrderSetupRes;
                            }

                            // Leaving is allowed only if every save that was attempted succeeded.
                            return !calRes;
                        case DialogResult.No:
                            return true;
                        default:
                            return false;
                    }
                }
                // With nothing changed, the base class decides.
                return base.CanLeave();
            }
            finally
            {
                // Logs all change flags and save results, but only when some save failed.
                GenericLogger<TraceLogger>.RecordInfoIf(calRes, "AnalyzerSetPanel.CanLeave: fail, isAnalyzerConnectionChanged is {0}, isCellaVisionCommSetupChanged is {1}, isCellaVisionOrderSetupChanged is {2}, saveAnalyzerSetRes is {3}, saveCellaVisionCommSetupRes is {4}, saveCellaVisionOrderSetupRes is {5}", isAnalyzerConnectionChanged, isCellaVisionCommSetupChanged, isCellaVisionOrderSetupChanged, saveAnalyzerSetRes, saveCellaVisionCommSetupRes, saveCellaVisionOrderSetupRes);
            }
        }
        #endregion

        /// <summary>
        /// Each handler added here has a matching removal in OnDetachApp, so repeated attach/detach
        /// cycles don't stack handlers.
        /// </summary>
        protected override void OnAttachApp()
        {
            this.btnAddLine.Click += new EventHandler(OnbtnAddLine_Click);
            this.btnAddInstrument.Click += new EventHandler(OnbtnAddInstrument_Click);
            this.btnSearch.Click += new EventHandler(OnbtnSearch_Click);
            this.btnDelete.Click += new EventHandler(OnbtnDelete_Click);
            this.btnConvert.Click += new EventHandler(OnbtnConvert_Click);
            this.btnAddSamllLine.Click += new EventHandler(OnbtnAddSamllLine_Click);

            // Group data grid view
            this.dgv.ExpandCollapseChanged += new EventHandler<ExpandCollapseChangedEventArgs>(Ondgv_ExpandCollapseChanged);
            // Selection, value and current-cell changes on the instrument grid are handled while
            // the app is attached.
            this.dgv.SelectionChanged += new EventHandler(Ondgv_SelectionChanged);
            this.dgv.CellValueChanged += new DataGridViewCellEventHandler(Ondgv_CellValueChanged);
            this.dgv.CurrentCellChanged += new EventHandler(Ondgv_CurrentCellChanged);
            // Both IP address controls share the one LostFocus handler; the second is wired below.
            this.ipAddrCtrl.LostFocus += new EventHandler(OnipAddrCtrl_LostFocus);
            // The context menu reacts when the mouse leaves it.
            this.contextMenu.MouseLeave += new EventHandler(OncontextMenu_MouseLeave);

            this.btnAddLis.Click += new EventHandler(OnbtnAddLis_Click);
            this.btnDeleteLis.Click += new EventHandler(OnbtnDeleteLis_Click);
            // The second grid gets its own selection and current-cell handlers.
            this.dgvLis.SelectionChanged += new EventHandler(OndgvLis_SelectionChanged);
            this.dgvLis.CurrentCellChanged += new EventHandler(OndgvLis_CurrentCellChanged);
            this.btnMore.Click += new EventHandler(OnbtnMore_Click);
            // Same LostFocus handler as the first IP control.
            this.ipAddrCtrlLis.LostFocus += new EventHandler(OnipAddrCtrl_LostFocus);

            this.btnAuthorize.Click += new EventHandler(OnbtnAuthorize_Click);

            // The scanner grid and its add/delete buttons are wired here; its selection changes
            // are handled too.
            this.btnAddHemaScanner.Click += new EventHandler(OnBtnAddHemaScannerClick);
            this.btnDeleteHemaScanner.Click += new EventHandler(OnBtnDeleteHemaScannerClick);
            this.setupHemaScanner.SelectionChanged += new EventHandler(OnDgvSetupHemaScannerSelectionChanged);

            // The connect-scanner button click is wired last.
            this.btnConnectScanner.Click += new EventHandler(OnBtnConnectScannerClick);
        }

        /// <summary>
        /// Mirrors OnAttachApp one for one. The editing-control handler added in the constructor is
        /// not removed here.
        /// </summary>
        protected override void OnDetachApp()
        {
            // Removal uses new delegate instances, which works because delegates compare equal by
            // target and method.
            this.btnAddLine.Click -= new EventHandler(OnbtnAddLine_Click);
            this.btnAddInstrument.Click -= new EventHandler(OnbtnAddInstrument_Click);
            this.btnSearch.Click -= new EventHandler(OnbtnSearch_Click);
            this.btnDelete.Click -= new EventHandler(OnbtnDelete_Click);
            this.btnConvert.Click -= new EventHandler(OnbtnConvert_Click);
            this.btnAddSamllLine.Click -= new EventHandler(OnbtnAddSamllLine_Click);

            // Group data grid view
            this.dgv.ExpandCollapseChanged -= new EventHandler<ExpandCollapseChangedEventArgs>(Ondgv_ExpandCollapseChanged);
            // The instrument grid handlers come off in the same set they were added.
            this.dgv.SelectionChanged -= new EventHandler(Ondgv_SelectionChanged);
            this.dgv.CellValueChanged -= new DataGridViewCellEventHandler(Ondgv_CellValueChanged);
            this.dgv.CurrentCellChanged -= new EventHandler(Ondgv_CurrentCellChanged);
            this.ipAddrCtrl.LostFocus -= new EventHandler(OnipAddrCtrl_LostFocus);
            this.contextMenu.MouseLeave -= new EventHandler(OncontextMenu_MouseLeave);

            // The second grid and its buttons are unwired next.
            this.btnAddLis.Click -= new EventHandler(OnbtnAddLis_Click);
            this.btnDeleteLis.Click -= new EventHandler(OnbtnDeleteLis_Click);
            this.dgvLis.SelectionChanged -= new EventHandler(OndgvLis_SelectionChanged);
            this.dgvLis.CurrentCellChanged -= new EventHandler(OndgvLis_CurrentCellChanged);
            this.btnMore.Click -= new EventHandler(OnbtnMore_Click);
            // The shared LostFocus handler is removed from the second IP control as well.
            this.ipAddrCtrlLis.LostFocus -= new EventHandler(OnipAddrCtrl_LostFocus);

            this.btnAuthorize.Click -= new EventHandler(OnbtnAuthorize_Click);

            // Scanner add/delete buttons come off.
            this.btnAddHemaScanner.Click -= new EventHandler(OnBtnAddHemaScannerClick);
            this.btnDeleteHemaScanner.Click -= new EventHandler(OnBtnDeleteHemaScannerClick);
            
            // The scanner grid selection handler comes off.
            this.setupHemaScanner.SelectionChanged -= new EventHandler(OnDgvSetupHemaScannerSelectionChanged);

            // The connect-scanner click handler is removed last, matching its addition.
            this.btnConnectScanner.Click -= new EventHandler(OnBtnConnectScannerClick);
        }
        
    }
}
