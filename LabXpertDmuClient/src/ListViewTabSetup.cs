/*
 * Runs a dialog that edits two parts of a list view's layout: the columns that stay fixed, and the
 * ordered columns of each tab. OnLoad asks SampleViewConfigHelper for the stored layout of the
 * current report types, and RefreshUI copies that layout into fields and fills the tab detail
 * panel and the fixed-column selector. When the user switches tabs, the panel raises
 * SelectedTabChanging, which writes the selector's columns back to the old tab. It then raises
 * SelectedTabChanged, which loads the new tab's columns. OK checks tab titles, collects the
 * controls' state into the fields, and saves only when that state differs from the stored layout.
 * Restore Default reloads the defaults into the controls without saving them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.CommonComponents;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;


using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public partial class ListViewTabSetup : MRFormFoundation
    {
        private IReportOperateTarget reportTarget;
        private const int MaxTabCount = 10;
        private ListViewTabDetailPanel tabDetailPanel;
        /// <summary>
        /// Working copy of the fixed columns. It is cleared and refilled from the fixed selector's
        /// chosen side each time the layout is compared or saved.
        /// </summary>
        List<string> fixedDisplayCols = new List<string>();
        /// <summary>
        /// Working copy of the tabs. It is replaced by the detail panel's tabs whenever the tab
        /// layout is collected.
        /// </summary>
        List<ListViewListPlateTabItem> displayTabs = new List<ListViewListPlateTabItem>();
        /// <summary>
        /// Columns of the tab that is selected now. They come from the panel's event and are
        /// rebuilt from the tab selector before a switch or a save.
        /// </summary>
        List<string> curTabCols = new List<string>();
        string currentSelectedTab = string.Empty;


        /// <summary>
        /// The tab detail panel is built here rather than in the designer, and placed under the tab
        /// selector. With the designer values it sits at x = 6 - 5 = 1 and y = 28 + 546 + 5 = 579,
        /// and its width is 600 + 10 = 610. Both selectors get the same seven add, insert, remove
        /// and move buttons.
        /// </summary>
        public ListViewTabSetup(IReportOperateTarget srcReportTarget)
        {
            this.InitializeComponent();
            reportTarget = srcReportTarget;
            this.fixedColumnsSelection.SetButtonAreaWidth(20);
            this.fixedColumnsSelection.SetButtonItems(new CollectionSelectionControlButtonItem[]{
                CollectionSelectionControl.AddSelectionButtonItem,
                CollectionSelectionControl.InsertSelectionButtonItem,
                CollectionSelectionControl.RemoveSelectionButtonItem,
                CollectionSelectionControl.MoveSelectionToTopButtonItem,CollectionSelectionControl.MoveSelectionUpButtonItem,CollectionSelectionControl.MoveSelectionDownButtonItem,CollectionSelectionControl.MoveSelectionBottomButtonItem 
            });

            this.tabColumnsSelection.SetButtonAreaWidth(20);
            this.tabColumnsSelection.SetButtonItems(new CollectionSelectionControlButtonItem[]{
                CollectionSelectionControl.AddSelectionButtonItem,
                CollectionSelectionControl.InsertSelectionButtonItem,
                CollectionSelectionControl.RemoveSelectionButtonItem,
                 CollectionSelectionControl.MoveSelectionToTopButtonItem,CollectionSelectionControl.MoveSelectionUpButtonItem,CollectionSelectionControl.MoveSelectionDownButtonItem,CollectionSelectionControl.MoveSelectionBottomButtonItem 
            });

            tabDetailPanel = new ListViewTabDetailPanel(srcReportTarget);
            this.gbxTabDisplayCols.Controls.Add(this.tabDetailPanel);
            this.tabDetailPanel.Location = new System.Drawing.Point(this.tabColumnsSelection.Location.X - 5,
                                                                    this.tabColumnsSelection.Location.Y + this.tabColumnsSelection.Height + 5);
            this.tabDetailPanel.Size = new System.Drawing.Size(this.tabColumnsSelection.Size.Width + MaxTabCount, this.tabDetailPanel.Size.Height);
            // Changing must run before the switch so the old tab keeps its edits. Changed then
            // shows the columns of the new tab.
            this.tabDetailPanel.SelectedTabChanging += new EventHandler(this.OnSelectedTabChanging);
            this.tabDetailPanel.SelectedTabChanged += new EventHandler<ListViewSelectedTabChangedEventArgs>(this.OnSelectedTabChanged);
        }

        /// <summary>
        /// With no report target this gives an empty list, so config targets built from it cover no
        /// report types.
        /// </summary>
        List<ReportType> Reports
        {
            get
            {
                if (reportTarget != null)
                {
                    return reportTarget.Reports;
                }
                else
                {
                    return new List<ReportType>();
                }
            }
        }

        /// <summary>
        /// Replaces the designer's "#" placeholder texts with localized strings. Both selectors
        /// share one column header.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.Text = ResManager.GetStrOrId("IDS_LIST_PAGE_CUSTOM");
            this.gbxFixedDisplayCols.Text = ResManager.GetStrOrId("IDS_LIST_FIX_COLUMN_SETTING");
            this.gbxTabDisplayCols.Text = ResManager.GetStrOrId("IDS_LIST_PAGE_SET");
            this.fixedColumnsSelection.SetItemColumnHeaderText(ResManager.GetStrOrId("IDS_TABLEREVIEW_NAME_COLUMN"));
            this.tabColumnsSelection.SetItemColumnHeaderText(ResManager.GetStrOrId("IDS_TABLEREVIEW_NAME_COLUMN"));
            this.btnOK.Text = ResManager.GetStrOrId("IDS_OK");
            this.btnClose.Text = ResManager.GetStrOrId("IDS_CANCEL");
            this.btnRecoverDefault.Text = ResManager.GetStrOrId("IDS_BUTTON_RESTORE_DEFAULT");
        }

        /// <summary>
        /// Reads the stored layout for the current report types and shows it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var target = new ReportListViewConfigTarget(this.Reports);
            this.RefreshUI(SampleViewConfigHelper.Instance.PrepareFixedDisplayCols(target),
                            SampleViewConfigHelper.Instance.PrepareListPlateDisplayTabSet(target));
        }

        /// <summary>
        /// With no tabs the panel is left untouched. Otherwise the panel is refilled and its first
        /// tab is selected by name.
        /// </summary>
        private void InitializeDisplayTabs()
        {
            if (this.displayTabs == null || this.displayTabs.Count <= 0)
            {
                return;
            }
            this.tabDetailPanel.RefreshListView(this.displayTabs);
            tabDetailPanel.SetSelectTab(this.displayTabs[0].TabName);
        }

        /// <summary>
        /// The pool here leaves out reagent names. The left side gets the pool minus the fixed
        /// columns, and Except also removes duplicates from the pool. The right side keeps the
        /// fixed list in its order. Example: pool [A, B, B, C] and fixed [B] give left [A, C] and
        /// right [B]. A fixed column not in the pool still appears on the right.
        /// </summary>
        private void InitializeFixedDisplayColsDgvData()
        {
            string[] displayCols = null;
            bool isSucceed = false;
            try
            {
                displayCols = this.GetDisplayCols(false);
                List<string> unsetCol = displayCols.Except(this.fixedDisplayCols).ToList();
                List<string> setCol = this.fixedDisplayCols;
                List<ICollectionSelectionControlItem> unsetItems = unsetCol.Select(n => new SampleDisplayColumnSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
                List<ICollectionSelectionControlItem> setItems = setCol.Select(n => new SampleDisplayColumnSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
                this.fixedColumnsSelection.SetItems(unsetItems, setItems);
                isSucceed = true;
            }
            finally
            {
                // Logs only when an exception left the try block before isSucceed was set. The
                // exception still propagates.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSucceed, @"ListViewTabSetup.RefreshFixedDisplayColsDgvData:fail, displayCols is {0}.", displayCols);
            }
        }

        /// <summary>
        /// Copies both lists, so later edits never change the caller's lists. The tabs are filled
        /// before the fixed columns.
        /// </summary>
        private void RefreshUI(List<string> fixedCols, List<ListViewListPlateTabItem> tabs)
        {
            this.fixedDisplayCols = new List<string>(fixedCols);
            this.displayTabs = new List<ListViewListPlateTabItem>(tabs);
            // Luminant增加了综合试剂页签，需修改汉字名称
            ListViewListPlateTabItem reagentTab = this.displayTabs.FirstOrDefault(t => ResManager.GetStrOrId(t.TabName) == ResManager.GetStrOrId(SampleViewTabNameIds.Reagent));
            if( reagentTab != null)
            {
                SampleViewConfigHelper.Instance.TryCorrectReagentName(reagentTab);
            }
            this.InitializeDisplayTabs();
            this.InitializeFixedDisplayColsDgvData();
        }

        /// <summary>
        /// Works like the fixed-column fill, but the pool includes reagent names and the right side
        /// is the selected tab's columns.
        /// </summary>
        private void RefreshSelectedTabColsUI()
        {
            string[] displayCols = null;
            bool isSucceed = false;
            try
            {
                displayCols = this.GetDisplayCols(true);
                List<string> unsetCol = displayCols.Except(this.curTabCols).ToList();
                List<string> setCol = this.curTabCols;
 
                List<ICollectionSelectionControlItem> unsetItems = unsetCol.Select(n => new SampleDisplayColumnSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
                List<ICollectionSelectionControlItem> setItems = setCol.Select(n => new SampleDisplayColumnSelectionItem(n)).Cast<ICollectionSelectionControlItem>().ToList();
                this.tabColumnsSelection.SetItems(unsetItems, setItems);
               
                isSucceed = true;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(!isSucceed, @"ListViewTabSetup.RefreshSelectedTabCols:fail, displayCols is {0}.", displayCols);
            }
        }

        /// <summary>
        /// Builds the pool of selectable column names: the base items, then blood routine and
        /// custom parameters, and reagent names only when
        /// isContainReagent is true. Null service results add nothing.
        /// </summary>
        private string[] GetDisplayCols(bool isContainReagent)
        {
            List<string> cols = new List<string>();
            // The base items always come first. Parameters follow only for blood-routine reports,
            // then reagents.
            cols.AddRange(ListColumnNames.NoParameterItems);
            if (this.reportTarget.Reports.Contains(ReportType.BloodRoutine))
            {
                cols.AddRange(this.GetBloodRoutineSupportParameters());
                cols.AddRange(this.GetCustomParameters());
            }

            // Reagent names are fetched in both cases but appended only when asked for.
            List<string> reagentDisplayNames = SampleViewConfigHelper.Instance.GetSupportReagentDisplayNames(false, Reports);
            if (isContainReagent)
            {
                cols.AddRange(reagentDisplayNames);
            }
            return cols.ToArray();
        }

        /// <summary>
        /// Joins three sources in order: display parameters, CRP parameters, then the default CRP
        /// entry. Duplicates are not removed here; the Except calls in the fills drop them from the
        /// left side.
        /// </summary>
        private List<string> GetBloodRoutineSupportParameters()
        {
            List<string> cols = new List<string>();
            string[] bloodRoutineParameters = ClientServiceOP.Instance.ServerConfigService.GetDisplayParams(new ParamUseType[] { ParamUseType.RePort, ParamUseType.Research }, new CellSeriesType[] { CellSeriesType.None}, ItemType.Blood,TestType.BloodRoutine,InstrumentType.None);
            if (bloodRoutineParameters != null)
            {
                cols.AddRange(bloodRoutineParameters.ToList());
            }
            // 如果下位机支持CRP，则CRP直接入库
            string[] crpParam = ClientServiceOP.Instance.ServerConfigService.GetDisplayParamsIncludeCrp(new ParamUseType[] { ParamUseType.RePort, ParamUseType.Research }, new CellSeriesType[] { CellSeriesType.None }, ItemType.Blood);
            if (crpParam != null)
            {
                cols.AddRange(crpParam.ToList());
            }
            // 根据软件设置，入库默认参数。
            bool isDefaultParameterUsed = ServerConfigDataManager.Instance.ServerConfigViewModel.QueryIsSupportDefaultCrpParam();
            if (isDefaultParameterUsed)
            {
                cols.Add(DictionaryServiceOP.ParamNameWords.DefaultCrp);
            }
            return cols;
        }

        /// <summary>
        /// Returns the internal names of enabled custom parameters only. A null result or null list
        /// gives an empty list.
        /// </summary>
        private List<string> GetCustomParameters()
        {
            var customParaDto = ClientServiceOP.Instance.ServerConfigService.GetCustomParamConfig();
            if (customParaDto != null && customParaDto.UserCustomParams != null )
            {
                return customParaDto.UserCustomParams.Where(p => p.IsUse).Select(p => SampleViewConfigHelper.GetCustomInternalName(p.ParamName)).ToList();
            }
            return new List<string>();
        }

        private bool IsChanged()
        {
            return this.IsFixedDisplayColsConfigChanged() || this.IsDisplayTabColsConfigChanged();
        }

        /// <summary>
        /// Uses |= instead of || so both checks always run. Each check also collects the control
        /// state into the fields, so with short-circuiting displayTabs could be stale when saved.
        /// Tabs and fixed columns are then written together.
        /// </summary>
        private void Save()
        {
            bool isChanged = false;
            isChanged |= this.IsFixedDisplayColsConfigChanged();
            isChanged |= this.IsDisplayTabColsConfigChanged();

            if (isChanged)
            {
                SampleViewConfigHelper.Instance.UpdateListPlateTabCollection(this.displayTabs, this.fixedDisplayCols, new ReportListViewConfigTarget(Reports));
            }
        }

        /// <summary>
        /// Refills fixedDisplayCols first, then compares it in order, so [A, B] against a stored
        /// [B, A] counts as a change.
        /// </summary>
        private bool IsFixedDisplayColsConfigChanged()
        {
            this.CollectFixedDisplayColOrderData();
            return !CollectionAdditory.OrderedEquals(this.fixedDisplayCols, SampleViewConfigHelper.Instance.PrepareFixedDisplayCols(new ReportListViewConfigTarget(Reports)));
        }

        /// <summary>
        /// Clears and rebuilds the list in place from the selector's chosen side. Items of any
        /// other type are skipped.
        /// </summary>
        private void CollectFixedDisplayColOrderData()
        {
            this.fixedDisplayCols.Clear();
            var item = this.fixedColumnsSelection.GetSelectedItems();
            foreach (ICollectionSelectionControlItem config in item)
            {
                var selected = config as SampleDisplayColumnSelectionItem;
                if (selected != null)
                {
                    this.fixedDisplayCols.Add(selected.Column);
                }
            }
        }

        /// <summary>
        /// Builds a new list rather than clearing the old one, so the list passed in by the panel's
        /// event is not changed. The result is pushed to the panel as the current tab's columns.
        /// </summary>
        private void UpdateDisplayColOrderData()
        {
            this.curTabCols = new List<string>();
            var dgvRows = this.tabColumnsSelection.GetSelectedItems();
            foreach (ICollectionSelectionControlItem config in dgvRows)
            {
                var selected = config as SampleDisplayColumnSelectionItem;
                if (selected != null)
                {
                    this.curTabCols.Add(selected.Column);
                }
            }
            this.tabDetailPanel.UpdateCurrentTabCols(this.curTabCols);
        }

        private void CollectionDisplayTabOrderData()
        {
            this.displayTabs = this.tabDetailPanel.GetListViewTabs(false);
        }

        /// <summary>
        /// The current tab's columns are pushed into the panel before the tabs are read back, so
        /// displayTabs holds the latest edits. The reference is the stored tab set, filtered to
        /// tabs shown for these reports and with the reagent name corrected as RefreshUI does. The
        /// two sets are compared in order.
        /// </summary>
        private bool IsDisplayTabColsConfigChanged()
        {
            SampleListPlateTabShowCondition tabShowCondition = new SampleListPlateTabShowCondition(this.Reports);
            this.UpdateDisplayColOrderData();
            this.CollectionDisplayTabOrderData();
            var target = new ReportListViewConfigTarget(Reports);
            var tabs = SampleViewConfigHelper.Instance.PrepareListPlateDisplayTabSet(target).Where(t => t.TabIsShow(tabShowCondition)).ToList();
            ListViewListPlateTabItem reagentTab = tabs.FirstOrDefault(t => ResManager.GetStrOrId(t.TabName) == ResManager.GetStrOrId(SampleViewTabNameIds.Reagent));
            if (reagentTab != null)
            {
                SampleViewConfigHelper.Instance.TryCorrectReagentName(reagentTab);
            }
            return !CollectionAdditory.OrderedEquals(this.displayTabs, tabs);
        }

        private void OnSelectedTabChanged(object sender, ListViewSelectedTabChangedEventArgs e)
        {
            // A null column list keeps the previous columns and leaves the selector as it is.
            if (e.Cols == null)
            {
                return;
            }
            this.curTabCols = e.Cols;
            this.RefreshSelectedTabColsUI();
        }

        private void OnSelectedTabChanging(object sender, EventArgs e)
        {
            this.UpdateDisplayColOrderData();
        }

        private void OnBtnCloseClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void OnBtnOKClick(object sender, EventArgs e)
        {
            // Invalid tab titles keep the dialog open and nothing is saved.
            if (this.tabDetailPanel.IsTabTitleValid() == false)
            {
                return;
            }
            // The save runs before DialogResult is set, because setting DialogResult closes the
            // modal dialog.
            this.Save();
            this.DialogResult = DialogResult.OK;
        }

        private void OnBtnRecoverDefaultClick(object sender, EventArgs e)
        {
            DialogResult msgResult = DialogResult.Cancel;
            string msgText = ResManager.GetStrOrId("IDS_CONFIRM_RESTORE_DEFAULT");
            string msgCaption = ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT");
            msgResult = MRMessageBox.Show(this, msgText, msgCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Any answer but Yes leaves the current edits as they are.
            if (DialogResult.Yes != msgResult)
            {
                return;
            }
            // The defaults are only shown here. They are stored only if OK is pressed afterwards
            // and they differ from the stored layout.
            ListViewListPlateTabCollection plateTabCollection = SampleViewConfigHelper.Instance.GetDefaultListPlateTabCollection(new ReportListViewConfigTarget(Reports));
            this.RefreshUI(plateTabCollection.FixedCols, plateTabCollection.DisplayTabs);
        }

        /// <summary>
        /// Holds a column's stored name as a selector item. Column gives back that stored name,
        /// which the collectors read, and ToString maps it to a display name through the helper.
        /// </summary>
        private class SampleDisplayColumnSelectionItem : ICollectionSelectionControlItem
        {
            private string column;

            public SampleDisplayColumnSelectionItem(string srcColumn)
            {
                column = srcColumn;
            }

            public string Column
            {
                get
                {
                    return column;
                }
            }

            public override string ToString()
            {
                return SampleViewConfigHelper.Instance.GetColDisplayName(column);
            }
        }
    }
}
