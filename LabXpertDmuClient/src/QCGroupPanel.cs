/*
 * Hosts the QC group statistics view: a menu bar with SDI and PI chart items above modulePanel,
 * where SwitchHelper shows the module panel mapped to the clicked item. The constructor must run
 * InitializeComponent before building the helper, because the item list and the item-to-type
 * dictionary read designer fields. Instrument changes, module entry and exit, and app detach are
 * passed on to the shown module or to all mapped modules through the helper.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ClientCommonTypes;


namespace LabXpertDmuClient
{
    public partial class QCGroupPanel : QCPanelBase
    {
        /// <summary>
        /// Links the menu items to their module panels; it is emptied by Clear on detach.
        /// </summary>
        SwitchHelper switchHelper;

        public QCGroupPanel()
        {
            InitializeComponent();
            switchHelper = new SwitchHelper(
                this.modulePanel,
                CreateMenuItem(),
                CreateItemToModuleTypeDict());
        }

        public override void LoadCtrlsText()
        {
            lxmSdiChart.Text = ResManager.GetStrOrId("IDS_QC_HCP_SDI_GRAPH");
            lxmPiChart.Text=ResManager.GetStrOrId("IDS_QC_HCP_PI_GRAPH");
        }

        protected override void OnInstrumentChanged()
        {
            base.OnInstrumentChanged();
            // CRP IVD instruments and A1c QC channels hide the whole layout and return early, so
            // the view models keep their previous instrument and no panel is refreshed.
            if (this.IsCrpIVD || QCHelper.IsA1cQChannel(this.instrumentQCChannelType))
            {
                this.mainTableLayoutPanel.Visible = false;
                return;
            }
            else
            {
                this.mainTableLayoutPanel.Visible = true;
            }

            // Both view models get the new serial number before the refresh below, so the
            // refreshed panel reads this instrument's data.
            GroupStatSdiViewModel.Instance.SetCurrentInstrument(this.SerialNo);
            GroupStatPreciseViewModel.Instance.SetCurrentInstrument(this.SerialNo);

            // Only a shown panel implementing IQCGroupRefresh is refreshed.
            if (this.switchHelper.CurrentPanel != null && this.switchHelper.CurrentPanel is IQCGroupRefresh)
            {
                ((IQCGroupRefresh)this.switchHelper.CurrentPanel).RefreshAll();
            }
        }



        /// <summary>
        /// 当QC模块页面打开时进行触发
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            var PanelTmp = this.switchHelper.CurrentPanel;
            if (PanelTmp != null)
            {
                PanelTmp.EnterModule();
            }
        }

        /// <summary>
        /// 当QC模块页面关闭时进行触发
        /// </summary>
        protected override void OnLeave()
        {
            base.OnLeave();
            var PanelTmp = this.switchHelper.CurrentPanel;
            if (PanelTmp !=null)
            {
                PanelTmp.LeaveModule();
            }
        }

        protected override void OnDetachApp()
        {
            base.OnDetachApp();
            // Every mapped module is detached, not only the shown one, before Clear empties the
            // helper.
            foreach (var item in this.switchHelper.ItemToModuleDict.Values)
            {
                item.DetachApp();
            }
            this.switchHelper.Clear();
        }


        private List<LabXpertMenuItem> CreateMenuItem()
        {
            List<LabXpertMenuItem> searchItemList = new List<LabXpertMenuItem>() 
            { 
                this.lxmSdiChart,
                this.lxmPiChart 
            };
            return searchItemList;
        }

        private Dictionary<LabXpertMenuItem, ModulePanelTypeData> CreateItemToModuleTypeDict()
        {
            // Maps each menu item to the panel type SwitchHelper uses when that item is selected.
            Dictionary<LabXpertMenuItem, ModulePanelTypeData> dict = new Dictionary<LabXpertMenuItem, ModulePanelTypeData>()
            {
                {this.lxmSdiChart,new ModulePanelTypeData(typeof(SdiChartPanel))},
                {this.lxmPiChart,new ModulePanelTypeData(typeof(PiChartPanel))}
            };

            return dict;
        }
        /// <summary>
        /// 菜单项点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMenuItemClick(object sender, EventArgs e)
        {
            // Both menu items share this handler; the as cast passes null for any other sender.
            this.switchHelper.SetCurrentModule(sender as LabXpertMenuItem);
        }
    }
}
