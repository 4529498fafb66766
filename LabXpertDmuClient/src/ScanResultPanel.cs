/*
 * Shows one of two sample-result views, WBC or Other, inside modulePanel, switched by the two menu
 * items. The constructor hands the host panel, the item list and an item-to-panel-type map to a
 * SwitchHelper, then selects WBC. SetModel stores the sample model and passes it to every panel
 * the helper already holds. Panels reported later through PanelCreated get the stored model from
 * the event handler. That subscription exists only while the window handle exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;


namespace LabXpertDmuClient
{
    public partial class ScanResultPanel : ModulePanel
    {
        /// <summary>
        /// Shared by the constructor, SetModel, detach and the click handler; all reach the child
        /// panels only through it.
        /// </summary>
        SwitchHelper switchHelper;

        /// <summary>
        /// Stays null until SetModel runs, and SetModuleModel passes it on even when null.
        /// </summary>
        ISampleViewModel sampleModel = null;

        public ScanResultPanel()
        {
            InitializeComponent();

            switchHelper = new SwitchHelper(
                    this.modulePanel,
                    this.CreateToolItemList(),
                    this.CreateItemToModuleTypeDict());

            // WBC is the view shown first.
            this.switchHelper.SetCurrentModule(this.lxmWbc);
        }

        #region overrided ModulePanel methods

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            // Replaces the "#WBC" and "#Other" placeholder texts set at design time with resource
            // strings.
            this.lxmWbc.Text = ResManager.GetStrOrId("IDS_PARAMETER_WBC");
            this.lxmOther.Text = ResManager.GetStrOrId("IDS_COMMON_OTHER");
        }

        #endregion

        public void SetModel(ISampleViewModel model)
        {
            this.sampleModel = model;
            // Only panels present in the dictionary now are updated here; later ones are covered
            // by OnSwitchHelperPanelCreated.
            foreach (KeyValuePair<LabXpertMenuItem, ModulePanel> item in this.switchHelper.ItemToModuleDict)
            {
                SetModuleModel(item.Value);
            }
        }

        #region OnHandleCreated/OnHandleDestroyed/OnDetachApp methods

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            this.RegisterEvents();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            this.UnRegisterEvents();
        }

        protected override void OnDetachApp()
        {
            base.OnDetachApp();

            // Each child is detached before Clear, while the dictionary still lists it.
            foreach (ModulePanel modulePanel in this.switchHelper.ItemToModuleDict.Values)
            {
                modulePanel.DetachApp();
            }

            this.switchHelper.Clear();
        }

        #endregion

        #region Private methods

        private List<LabXpertMenuItem> CreateToolItemList()
        {
            List<LabXpertMenuItem> toolItemList =
                new List<LabXpertMenuItem>()
                {
                    this.lxmWbc,
                    this.lxmOther
                };

            return toolItemList;
        }

        private Dictionary<LabXpertMenuItem, ModulePanelTypeData> CreateItemToModuleTypeDict()
        {
            Dictionary<LabXpertMenuItem, ModulePanelTypeData> itemToModuleDict =
                new Dictionary<LabXpertMenuItem, ModulePanelTypeData>()
                {
                    {this.lxmWbc, new ModulePanelTypeData(typeof(ScanWbcResultPanel)) },
                    {this.lxmOther, new ModulePanelTypeData(typeof(ScanOtherResultPanel)) }
                };

            return itemToModuleDict;
        }
        

        private void SetModuleModel(ModulePanel panel)
        {
            // Null or disposed panels are skipped, and a panel of any other type matches neither
            // cast below.
            if (panel != null && !panel.IsDisposed)
            {
                ScanWbcResultPanel scanWbcPanel = panel as ScanWbcResultPanel;
                ScanOtherResultPanel scanOtherPanel = panel as ScanOtherResultPanel;

                if (scanWbcPanel != null)
                {
                    scanWbcPanel.SetModel(this.sampleModel);
                }

                if (scanOtherPanel != null)
                {
                    scanOtherPanel.SetModel(this.sampleModel);
                }
            }
        }

        #region RegisterEvents/UnregisterEvents/HandleEvents

        private void RegisterEvents()
        {
            // Removing first keeps the handler attached at most once when the handle is recreated.
            this.UnRegisterEvents();
            this.switchHelper.PanelCreated += OnSwitchHelperPanelCreated;
        }

        private void UnRegisterEvents()
        {
            this.switchHelper.PanelCreated -= OnSwitchHelperPanelCreated;
        }

        private void OnSwitchHelperPanelCreated(object sender, PanelCreatedEventArgs e)
        {
            SetModuleModel(e.Panel);
        }

        private void OnMenuClick(object sender, EventArgs e)
        {
            // Both menu items share this handler; the sender tells which view to switch to.
            LabXpertMenuItem menuItem = sender as LabXpertMenuItem;
            this.switchHelper.SetCurrentModule(menuItem);
        }

        #endregion

        #endregion
    }
}
