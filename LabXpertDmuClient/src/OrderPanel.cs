/*
 * Hosts the order sub-panels (RackOrders and TubekOrders) inside modulePanel, letting SwitchHelper
 * swap them when a menu item is chosen. The toolbar's add, delete, save, clear-all and batch-add
 * buttons forward to whichever sub-panel is current through IOrderView, while copy, paste, redo
 * and the two combo boxes go through the shared OrderViewModel instance. OnEnter refills the day
 * and instrument combos from the view model with its EventSwitch off, then re-enters the current
 * sub-panel. Analyzer-change notifications are subscribed only while the window handle exists;
 * when the panel is hidden they set delayAdjust, and OnEnter later applies the tab adjustment.
 * Because isOnlyTubeOrder is true, the tube module is selected, both tabs are hidden and
 * AdjustTabs does nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using LabXpertDmuClient.Properties;
using LabXpertDmuClient.ViewModel;
using Quavito.Hematology.Logger;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class OrderPanel : ModulePanel
    {
        #region 字段
        /// <summary>
        /// Built in the constructor from the two menu items and their item-to-type map; every
        /// button handler and CanLeave reach the active sub-panel through its CurrentPanel.
        /// </summary>
        private SwitchHelper switchHelper = null;

        /// <summary>
        /// 标志如果当前不可见状态下，触发了OnAnalyzerChanged，则需要延时自适应菜单
        /// </summary>
        private bool delayAdjust = false;
        /// <summary>
        /// Always true in this class, so the rack branch of the constructor and the body of
        /// AdjustTabs never run.
        /// </summary>
        private bool isOnlyTubeOrder = true;

        /// <summary>
        /// Shared instance, not owned by this panel; the combo values, copy data and paste/redo
        /// state live here rather than in the sub-panels.
        /// </summary>
        OrderViewModel orderViewModel = OrderViewModelManager.Instance;
        #endregion

        #region 属性
        /// <summary>
        /// Lower bound for panelTop's height when OnSizeChanged recomputes it from the button rows.
        /// </summary>
        private readonly int topPanelMinHeigh = 54;
        /// <summary>
        /// Same colour as panelTop's designer background, so clearing the whole control with it
        /// blends the top strip into the margins.
        /// </summary>
        private Color formBkColor = Color.FromArgb(57, 94, 133);
        #endregion

        #region 方法
        /// <summary>
        /// The controls must exist before the font and styles are applied, and the
        /// CurrentPanelChanged handler is attached before the first SetCurrentModule so a change
        /// raised by that call already updates the batch-add and clear-all buttons.
        /// </summary>
        public OrderPanel()
        {
            InitializeComponent();
            panelTop.Font = LabXpertThemeManager.GetLanguageFont(9F, FontStyle.Bold, GraphicsUnit.Point);
            this.AutoScaleMode = AutoScaleMode.None;
            InitSytle();
            switchHelper = new SwitchHelper(modulePanel, CreateToolItemList(), CreateItemToModuleTypeDict());
            switchHelper.CurrentPanelChanged += new EventHandler<PanelChangedEventArgs>(OnSwitchHelperCurrentPanelChanged);
            //只有试管模式，屏蔽管架
            if (isOnlyTubeOrder)
            {   //试管
                switchHelper.SetCurrentModule(lxmTube);
                lxmRack.Visible = false;
                lxmTube.Visible = false;
            }
            else
            {   //管架
                switchHelper.SetCurrentModule(lxmRack);
            }
            // Paste stays disabled until a copy leaves CopyTubeOrderData non-null.
            btnPaste.Enabled = false;

        }

        /// <summary>
        /// The argument is ignored; construction is identical to the parameterless constructor.
        /// </summary>
        public OrderPanel(object data)
            : this()
        { }

        /// <summary>
        /// Replaces the designer placeholder texts with resource strings, then repositions the menu
        /// items only after their new texts are set.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            lxmRack.Text = ResManager.GetStrOrId("IDS_SAMPLE_RACK_ORDER");
            lxmTube.Text = ResManager.GetStrOrId("IDS_SAMPLE_SINGLE_ORDER");
            btnAdd.Text = ResManager.GetStrOrId("IDS_NEW");
            btnDelete.Text = ResManager.GetStrOrId("IDS_DELETE");
            btnSave.Text = ResManager.GetStrOrId("IDS_SAVE");
            btnBatchAdd.Text = ResManager.GetStrOrId("IDS_WKC_BATCH_ADD_TUBE_WORKLIST");
            btnClearAll.Text = ResManager.GetStrOrId("IDS_OKR_ALL_DELETE");
            btnCopy.Text = ResManager.GetStrOrId("IDS_BUTTONTEXT_DUPLICATE");
            btnPaste.Text = ResManager.GetStrOrId("IDS_PASTE");
            btnRedo.Text = ResManager.GetStrOrId("IDS_REDO");
            lblInstrumentName.Text = ResManager.GetStrOrId("IDS_SAMPLE_ANALYSIS_INSTRUMENT");
            lblDisplayDay.Text = ResManager.GetStrOrId("IDS_WORKLIST_DISPLAY_DAY");
            UIHelper.SetMenuPostion(new MenuItemBase[] { lxmRack, lxmTube }, true, 0);
        }

        /// <summary>
        /// Refuses to leave while a live (non-disposed) current sub-panel vetoes leaving; otherwise
        /// the base class decides.
        /// </summary>
        public override bool CanLeave()
        {
            if (switchHelper.CurrentPanel != null &&
                !switchHelper.CurrentPanel.IsDisposed &&
                !switchHelper.CurrentPanel.CanLeave())
            {
                return false;
            }
            return base.CanLeave();
        }

        protected override void OnDetachApp()
        {
            base.OnDetachApp();
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            #region cmbDaysToDisplayWorklist
            // Turned off while the combos are refilled and selected, and turned back on as the
            // last step of OnEnter.
            this.orderViewModel.EventSwitch = false;
            this.orderViewModel.Init();
            this.cmbDaysToDisplayWorklist.Items.Clear();
            int minDisplayDay = this.orderViewModel.MinDisplayDay;
            int maxDisplayDay = this.orderViewModel.MaxDisplayDay;
            int displayDayTmp = minDisplayDay;
            // Builds max-min+1 consecutive integers: with min 1 and max 7, seven placeholder slots
            // map to items 1 through 7.
            this.cmbDaysToDisplayWorklist.Items.AddRange((from object c in new object[maxDisplayDay - minDisplayDay + 1]
                                                          select (object)(displayDayTmp++)).ToArray());
            int curDisplayDay = this.orderViewModel.CurDisplayDay;
            try
            {
                // The index is the offset from the minimum, e.g. current day 3 with minimum 1
                // selects index 2, the item 3; an out-of-range result throws and is handled below.
                this.cmbDaysToDisplayWorklist.SelectedIndex = curDisplayDay - minDisplayDay;
            }
            catch (Exception ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo("displayWorklist:\r\n daysworklist's count is:" + cmbDaysToDisplayWorklist.Items.Count + "\r\ncurDisplayDay is:" + curDisplayDay + "\r\nminDisplayDay is:" + minDisplayDay + "\r\nmaxDisplayDay is:" + maxDisplayDay + "\r\n" + ex.Message);
                // After logging the counts and days, falls back to the second entry.
                this.cmbDaysToDisplayWorklist.SelectedIndex = 1;
            }
            #endregion
            #region cmbIntrument
            this.cmbInstrument.Items.Clear();
            if (this.orderViewModel.AllInstrumentNodes.Count > 0)
            {
                this.cmbInstrument.Items.AddRange(this.orderViewModel.AllInstrumentNodes.ToArray());
                // IndexOf returns -1 when the view model's selected node is not among the listed
                // nodes, and the first instrument is then chosen.
                int indexOfInstrument = this.cmbInstrument.Items.IndexOf(this.orderViewModel.SelectInstrumentNode);
                try
                {
                    this.cmbInstrument.SelectedIndex = indexOfInstrument == -1 ? 0 : indexOfInstrument;
                }
                catch (Exception ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo("instrument select:\r\nInstrument's count is:" + cmbInstrument.Items.Count + "\r\nselect index is:" + indexOfInstrument + "\r\ninstrument name is:" + this.orderViewModel.SelectInstrumentNode.AnalyzerName + "\r\n" + ex.Message);
                    this.cmbInstrument.SelectedIndex = 0;
                }
                this.Enabled = true;
            }
            else
            {
                this.cmbInstrument.SelectedIndex = -1;
                // With no instruments the selection is cleared and the whole panel is disabled; it
                // is re-enabled on a later entry once nodes exist.
                this.Enabled = false;
            }
            #endregion
            // Applies a tab adjustment that OnAnalyzerChanged postponed while the panel was not
            // visible.
            if (this.delayAdjust)
            {
                this.AdjustTabs();
                this.delayAdjust = false;
            }
            if (this.switchHelper.CurrentPanel != null)
            {
                // Runs after both combos are set so the sub-panel enters with the current day and
                // instrument.
                this.switchHelper.CurrentPanel.EnterModule();
            }
            this.orderViewModel.EventSwitch = true;
        }

        /// <summary>
        /// Border rectangle from modulePanel bounds: (6,114,1340,594) inflated by 1 gives
        /// (5,113,1342,596), offset down 1 gives (5,114,...), and height minus 1 gives
        /// (5,114,1342,595).
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(formBkColor);
            Rectangle rect = modulePanel.Bounds;
            rect.Inflate(1, 1);
            rect.Offset(0, 1);
            rect.Height -= 1;
            OperatorRenderHelper.DrawDgvBorder(e.Graphics, rect);
        }

        /// <summary>
        /// Tabs are adjusted once the handle exists, and the singleton's event is subscribed here
        /// and removed in OnHandleDestroyed so a destroyed panel is not kept referenced by it.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.AdjustTabs();
            AnalyzerCfgModel.Instance.AnalyzerChanged += OnAnalyzerChanged;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            AnalyzerCfgModel.Instance.AnalyzerChanged -= OnAnalyzerChanged;
        }

        /// <summary>
        /// Adjusts immediately when visible; otherwise records that OnEnter must do it, and a
        /// visible call clears any pending flag.
        /// </summary>
        private void OnAnalyzerChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.AdjustTabs();
            }
            this.delayAdjust = !this.Visible;
        }
        /// <summary>
        /// 不支持管架时，隐藏管架页签
        /// </summary>
        private void AdjustTabs()
        {
            // The rack tab is shown only when the enabled analyzer supports racks; the menus are
            // repositioned and the first visible item, rack before tube, becomes current.
            if (!this.isOnlyTubeOrder)
            {
                AnalyzerInfo instr = AnalyzerCfgModel.Instance.EnableAnalyzer;
                this.lxmRack.Visible = IsSupportRackOder(instr);
                //重算管架和试管Tab的位置
                LabXpertMenuItem[] menuItems = new LabXpertMenuItem[] { this.lxmRack, this.lxmTube };
                UIHelper.SetMenuPostion(menuItems, true, 0);
                switchHelper.SetCurrentModule(menuItems.FirstOrDefault(m => m.Visible));
            }
        }

        /// <summary>
        /// 调整控件风格，颜色字体
        /// </summary>
        private void InitSytle()
        {
            // Makes these two buttons unable to take focus.
            ControlStyleHelper.SetStyle(btnDelete, ControlStyles.Selectable, false);
            ControlStyleHelper.SetStyle(btnClearAll, ControlStyles.Selectable, false);
            this.BackColor = LabXpertColorTable.Instance.OperatorContentBackColor;
            OperatorRenderHelper.SetLxmStyle(lxmRack);
            OperatorRenderHelper.SetLxmStyle(lxmTube);
            // Only MRPlainButton children are recoloured; other controls in the button row keep
            // their colours.
            foreach (Control c in this.flowLayoutPanelButtons.Controls)
            {
                MRPlainButton btn = c as MRPlainButton;
                if (btn != null)
                {
                    btn.ForeColor = LabXpertColorTable.Instance.OperatorForeColorLight;
                }
            }
        }

        /// <summary>
        /// Must hold the same items used as keys in CreateItemToModuleTypeDict.
        /// </summary>
        private List<LabXpertMenuItem> CreateToolItemList()
        {
            return new List<LabXpertMenuItem> { lxmRack, lxmTube };
        }

        private Dictionary<LabXpertMenuItem, ModulePanelTypeData> CreateItemToModuleTypeDict()
        {
            // Rack menu item maps to RackOrders, tube menu item to TubekOrders.
            return new Dictionary<LabXpertMenuItem, ModulePanelTypeData>
            {
                {lxmRack,new ModulePanelTypeData(typeof(RackOrders))},
                {lxmTube,new ModulePanelTypeData(typeof(TubekOrders))}
            };
        }

        private void OnMenuClick(object sender, EventArgs e)
        {
            // Both menu items share this handler; the sender decides which sub-panel becomes
            // current.
            LabXpertMenuItem item = sender as LabXpertMenuItem;
            switchHelper.SetCurrentModule(item);
        }

        private void OnBtnBatchAddClick(object sender, EventArgs e)
        {
            // This and the add, delete, save and clear-all handlers below forward to the current
            // sub-panel and do nothing when it is null or not an IOrderView.
            IOrderView currentPanel = switchHelper.CurrentPanel as IOrderView;
            if (currentPanel != null)
            {
                currentPanel.OnBtnBatchAddClick(sender, e);
            }
        }

        private void OnBtnAddClick(object sender, EventArgs e)
        {
            IOrderView currentPanel = switchHelper.CurrentPanel as IOrderView;
            if (currentPanel != null)
            {
                currentPanel.OnBtnAddClick(sender, e);
            }
        }
        private void OnBtnDeleteClick(object sender, EventArgs e)
        {
            IOrderView currentPanel = switchHelper.CurrentPanel as IOrderView;
            if (currentPanel != null)
            {
                currentPanel.OnBtnDeleteClick(sender, e);
            }
        }
        private void OnBtnSaveClick(object sender, EventArgs e)
        {
            IOrderView currentPanel = switchHelper.CurrentPanel as IOrderView;
            if (currentPanel != null)
            {
                currentPanel.OnBtnSaveClick(sender, e);
            }
        }
        private void OnBtnClearAllClick(object sender, EventArgs e)
        {
            IOrderView currentPanel = switchHelper.CurrentPanel as IOrderView;
            if (currentPanel != null)
            {
                currentPanel.OnBtnClearAllClick(sender, e);
            }
        }
        private void OnBtnCopyClick(object sender, EventArgs e)
        {
            // The copy itself is done by the view model; paste is enabled only if that produced
            // copy data.
            orderViewModel.OnBtnCopyClick(sender, e);
            if (orderViewModel.CopyTubeOrderData != null)
            {
                btnPaste.Enabled = true;
            }
            else
            {
                btnPaste.Enabled = false;
            }
        }
        private void OnBtnPasteClick(object sender, EventArgs e)
        {
            // Paste and redo act on the shared view model, not on the current sub-panel directly.
            orderViewModel.OnBtnPasteClick(sender, e);
        }
        private void OnBtnRedoClick(object sender, EventArgs e)
        {
            orderViewModel.OnBtnRedoClick(sender, e);
        }
        private void OnSwitchHelperCurrentPanelChanged(object sender, EventArgs e)
        {
            IOrderView currentPanel = switchHelper.CurrentPanel as IOrderView;
            // Batch add and clear all appear only for the tube sub-panel; for the rack panel or no
            // panel both are hidden.
            this.btnBatchAdd.Visible = currentPanel is TubekOrders;
            this.btnClearAll.Visible = currentPanel is TubekOrders;
        }
        /// <summary>
        /// 是否支持管架功能的判断依据是通道
        /// 只有传统通道才支持管架直接进样
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private bool IsSupportRackOder(AnalyzerInfo info)
        {
            // Only the CommportChannel type supports racks; a null analyzer counts as unsupported.
            if (info == null || info.Channel != Quavito.Hematology.CommonTypes.AnalyzerChannelType.CommportChannel)
            {
                return false;
            }
            return true;
        }
        private void cmbDaysToDisplayWorklist_SelectedIndexChanged(object sender, EventArgs e)
        {
            int value = this.orderViewModel.CurDisplayDay;
            // The item text is the day number, e.g. "5" stores 5 into the view model.
            int.TryParse(this.cmbDaysToDisplayWorklist.Text, out value);
            this.orderViewModel.CurDisplayDay = value;
        }
        /// <summary>
        /// 更改仪器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbInstrument_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The as-cast yields null when nothing is selected or the item is not an
            // AnalyzerNavigationNode.
            this.orderViewModel.SelectInstrumentNode = (this.cmbInstrument.SelectedItem as AnalyzerNavigationNode);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // With panelTop 1340 wide, setup panel right edge 407 and its default right margin 3,
            // the button row's minimum width is 1340-407-3-50 = 880.
            this.flowLayoutPanelButtons.MinimumSize = new Size(this.panelTop.Width - this.flowLayoutPanelSetup.Right - this.flowLayoutPanelSetup.Margin.Right - 50, 0);

            // Height follows the bottom of the last button (btnCopy) plus top padding, e.g.
            // 52+36+7 = 95, never below topPanelMinHeigh.
            this.panelTop.Height = Math.Max(topPanelMinHeigh, this.flowLayoutPanelButtons.Controls[this.flowLayoutPanelButtons.Controls.Count - 1].Bounds.Bottom + this.flowLayoutPanelButtons.Padding.Top);
            this.modulePanel.Location = new Point(this.Padding.Left, panelTop.Bottom + this.Padding.Top + this.Padding.Bottom);
            Size size = this.Size;
            // The bottom padding is subtracted twice: with size 1352x714, panelTop ending at 108
            // and padding (6,0,6,6), modulePanel becomes 1340 wide and 714-(108+0+12) = 594 high.
            size.Height = size.Height - (panelTop.Bottom + this.Padding.Top + this.Padding.Bottom * 2);
            size.Width = size.Width - (this.Padding.Left + this.Padding.Right);
            this.modulePanel.Size = size;
        }

        private void cmbInstrument_SelectedIndexChanging(object sender, CancelEventArgs e)
        {
            // Both combos ask the view model before changing; OnCanChange can set e.Cancel to keep
            // the old selection.
            this.orderViewModel.OnCanChange(sender, e);
        }
        private void cmbDaysToDisplayWorklist_SelectedIndexChanging(object sender, CancelEventArgs e)
        {
            this.orderViewModel.OnCanChange(sender, e);
        }
        #endregion
    }
}
