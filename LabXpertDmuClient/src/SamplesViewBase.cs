using LabXpertDmuClient.Properties;
using LabXpertDmuClient.Util.SearchUtil;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    #region Base

    /// <summary>
    /// Base View of Samples
    /// </summary>
    public class SamplesViewBase : ModulePanel, IReportOperateTarget
    {
        /// <summary>
        /// Menu type
        /// </summary>
        public enum MenuItemType
        {
            None,
            Refresh,
            Delete,
            Import,
            Export,
            Print,
            Edit,
            Restore,
            Audit,
            Unaudit,
            Comm,
            Font,
            ModifySampleID,
            ReView,
            Reexam,
            ReQueryLis,
            PerformanceVerify,
			PartialAudit,
            Traceback,
            PrintResultSummary,
            SampleViewType,
            ViewCustom,
        }

        private class CommandBarItemTag
        {
            public MenuItemType Type
            {
                get { return type; }
                set { type = value; }
            }

            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            public string IDS
            {
                get { return ids; }
                set { ids = value; }
            }

            public EventHandler<ItemClickEventArgs> ClickHandler
            {
                get { return clickHandler; }
                set { clickHandler = value; }
            }

            public bool Visible
            {
                get { return visible; }
                set { visible = value; }
            }

            public ButtonImageSuit Images
            {
                get
                {
                    return new ButtonImageSuit { AvailableImg = availableImg, FloatImg = floatImg, FocusImg = focusImg, InvalidImg = invalidImg, PressImg = pressImg };
                }
                set
                {
                    availableImg = value == null ? null : value.AvailableImg;
                    floatImg = value == null ? null : value.FloatImg;
                    focusImg = value == null ? null : value.FocusImg;
                    invalidImg = value == null ? null : value.InvalidImg;
                    pressImg = value == null ? null : value.PressImg;
                }
            }

            public Image AvailableImg
            {
                get { return availableImg; }
                set { availableImg = value; }
            }

            public Image FloatImg
            {
                get { return floatImg; }
                set { floatImg = value; }
            }

            public Image FocusImg
            {
                get { return focusImg; }
                set { focusImg = value; }
            }

            public Image InvalidImg
            {
                get { return invalidImg; }
                set { invalidImg = value; }
            }

            public Image PressImg
            {
                get { return pressImg; }
                set { pressImg = value; }
            }
            public bool IsShowAssitStripDropDown
            {
                get { return isShowAssitStripDropDown; }
                set { isShowAssitStripDropDown = value; }
            }

            public List<string> TextCollection
            {
                get { return textCollection; }
                set { textCollection = value; }
            }

            public override string ToString()
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "CommandItemTag(type={0}, name={1})", type, name);
            }
            private MenuItemType type;
            private EventHandler<ItemClickEventArgs> clickHandler;
            private string name = string.Empty;
            private string ids = string.Empty;
            private bool visible = true;

            private List<string> textCollection = new List<string>();
            #region ButtonImageSuit Fields
            private Image availableImg;
            private Image floatImg;
            private Image focusImg;
            private Image invalidImg;
            private Image pressImg;
            private bool isShowAssitStripDropDown;
            #endregion ButtonImageSuit Fields
        }

        /// <summary>
        /// loaded flag
        /// </summary>
        protected bool loaded;

        /// <summary>
        /// sample sheet plate
        /// </summary>
        protected SampleCollectionPlateBase samplesSheetPlate;

        /// <summary>
        /// sample detail plate
        /// </summary>
        protected SampleDetailPlateBase sampleDetailPlate;

        /// <summary>
        /// mouse hook
        /// </summary>
        private GlobalHook mouseHook;
        /// <summary>
        /// locate to today sample request
        /// </summary>
        private static EventHandler<LocateToTodaySampleEventArgs> locateToTodaySample;
        /// <summary>
        /// Sample Detail View Customization Request
        /// </summary>
        private static EventHandler sampleDetailViewCustomizationRequest;

        /// <summary>
        /// sample search condition changed
        /// </summary>
        private static EventHandler<DBQueryConditionArgs> simpleSearchRequest;
        /// <summary>
        /// advanced search request handler
        /// </summary>
        private static EventHandler advancedSearchRequest;
        /// <summary>
        /// samle retraceback search request.
        /// </summary>
        private static EventHandler sampleTracebackSearchRequest;

        private IContainer components;
        private LabXpertScrollableCommandBar sampleCommandBar;
        private LabXpertMenuBar lxmbMenuContainer;
        private MRPlainButton lblAdvancedSearch;
        private WaterMarkControl simpleSearchCtrl;
        private MRPanel topPanel;
        protected System.Windows.Forms.SplitContainer splitContainer;
        private ViewTypeStripDropDown SampleViewDropDown;
        private ViewCustomStripDropDown SampleViewCustomDropDown;
        private ReportTypeStripDropDown reportTypeStripDropDown;
        private PrintTypeStripDropDown PrintTypeStripDropDown;
        private CommTypeStripDropDown CommTypeStripDropDown;

        /// <summary>
        /// tool tip of command items
        /// </summary>
        private MRToolTip tip = new MRToolTip();

        /// <summary>
        /// constructor
        /// </summary>
        public SamplesViewBase(object sampleSpecification)
        {
            InitializeComponent();
            InitializeCommandBar();
            SampleTabSpecification specification = SampleTabConfigManager.Instance.SampleTabViewModel.GetSampleTabSpecification(((SampleTabSpecification)sampleSpecification).CusSampleTabType);
            Manager = CreateDataManager(specification);
            samplesSheetPlate = CreateSampleCollectionPlate(specification);
            sampleDetailPlate = CreateSampleDetailPlate(specification);
            AjustMenusInternal(ReportsInternal);
            splitContainer.Panel1.Controls.Add(samplesSheetPlate);
            splitContainer.Panel2.Controls.Add(sampleDetailPlate);
            SampleViewDropDown.ListViewItemClick += OnListMenuClick;
            SampleViewDropDown.DetailViewItemClick += OnDetailMenuClick;
            SampleViewCustomDropDown.CustomizeDetailViewItemClick += OnCustomizeDetailViewClick;
            SampleViewCustomDropDown.RecoverDefaultDetailViewItemClick += OnRecoverDefaultDetailViewCLick;
            this.PrintTypeStripDropDown.PrintAllItemClick += this.OnPrintAllClick;
            this.PrintTypeStripDropDown.PrintCustomItemClick += this.OnPrintCustomClick;
            this.CommTypeStripDropDown.CommAllItemClick += this.OnCommAllItemClick;
            this.CommTypeStripDropDown.CommCvResultItemClick += this.OnCommCvResultItemClick;
            DisplayExtraHelper.Instance.WidthConfigChanged += OnWidthConfigChanged;
            DisplayConfigHelper.Instance.DisplayMenuChanged += OnDisplayMenuChanged;
            ConfigProvider.ConfigUpdated += OnSampleViewConfigChanged;
            simpleSearchCtrl.InitSearchSet(new List<UserSearchSetEntry>(UIHelper.GetSearchSetEntries().Values));
        }

        /// <summary>
        /// Supported search set types
        /// </summary>
        public virtual UserSearchSetType[] SupportSearchSetTypes { get; private set; }

        /// <summary>
        /// Reports
        /// </summary>
        public virtual List<ReportType> Reports
        {
            get { return ReportsInternal; }
        }

        /// <summary>
        /// Reports
        /// </summary>
        private List<ReportType> ReportsInternal
        {
            get
            {
                var ds = this.Manager;
                var st = ds == null ? null : ds.SampleSpecification;
                var reports = st == null ? new List<ReportType>() : st.ReportTypes.ToList();
                if (reports.Count > 0)
                {
                    return reports;
                }

                return SampleModelDto.ValidReportTypes;
            }
        }

        /// <summary>
        /// 是不是在样本编辑状态
        /// </summary>
        /// <returns>true: 是在编辑状态</returns>
        public bool IsSampleModelEditing
        {
            get
            {
                return Manager.SampleModel.IsEditing;
            }
        }

        /// <summary>
        /// Menu List
        /// </summary>
        protected virtual List<MenuItemType> Menus
        {
            get
            {
                IList<MenuItemType> menus = new List<MenuItemType>();
                foreach (MRCommandBarItem tmpItem in this.sampleCommandBar.CommandItems)
                {
                    bool visible = tmpItem.Visible;
                    if (visible)
                    {
                        CommandBarItemTag tag = tmpItem.GetTag<CommandBarItemTag>();
                        menus.Add(tag.Type);
                    }
                }

                return menus as List<MenuItemType>;
            }
        }

        /// <summary>
        /// View Manager Service
        /// </summary>
        protected DataManager Manager { get; set; }

        /// <summary>
        /// refresh command item
        /// </summary>
        protected CommandMenuItem RefreshCommandItem
        {
            get { return GetCommandItem(MenuItemType.Refresh); }
        }

        /// <summary>
        /// delete command item
        /// </summary>
        protected CommandMenuItem DeleteCommandItem
        {
            get { return GetCommandItem(MenuItemType.Delete); }
        }

        /// <summary>
        /// import command item
        /// </summary>
        protected CommandMenuItem ImportCommandItem
        {
            get { return GetCommandItem(MenuItemType.Import); }
        }


        /// <summary>
        /// export command item
        /// </summary>
        protected CommandMenuItem ExportCommandItem
        {
            get { return GetCommandItem(MenuItemType.Export); }
        }

        /// <summary>
        /// print command item
        /// </summary>
        protected CommandMenuItem PrintCommandItem
        {
            get { return GetCommandItem(MenuItemType.Print); }
        }

        /// <summary>
        /// edit command item
        /// </summary>
        protected CommandMenuItem EditCommandItem
        {
            get { return GetCommandItem(MenuItemType.Edit); }
        }

        /// <summary>
        /// restore command item
        /// </summary>
        protected CommandMenuItem RestoreCommandItem
        {
            get { return GetCommandItem(MenuItemType.Restore); }
        }

		/// <summary>
		/// PartailAudit command Item.
		/// </summary>
		protected CommandMenuItem PartialAuditCommandItem
		{
			get { return GetCommandItem(MenuItemType.PartialAudit); }
		}
        /// <summary>
        /// Audit command item
        /// </summary>
        protected CommandMenuItem AuditCommandItem
        {
            get { return GetCommandItem(MenuItemType.Audit); }
        }
        /// <summary>
        /// un audit command item
        /// </summary>
        protected CommandMenuItem UnauditCommandItem
        {
            get { return GetCommandItem(MenuItemType.Unaudit); }
        }
        /// <summary>
        /// comm command item
        /// </summary>
        protected CommandMenuItem CommCommandItem
        {
            get { return GetCommandItem(MenuItemType.Comm); }
        }

        /// <summary>
        /// modify sample id
        /// </summary>
        protected CommandMenuItem ModifySampleIDCommandItem
        {
            get { return GetCommandItem(MenuItemType.ModifySampleID); }

        }
        /// <summary>
        /// ReQuery lis
        /// </summary>
        protected CommandMenuItem RequeryLisCommandItem
        {
            get { return GetCommandItem(MenuItemType.ReQueryLis); }
        }

        /// <summary>
        /// Performance Verify
        /// </summary>
        protected CommandMenuItem PerformanceVerifyCommandItem
        {
            get { return GetCommandItem(MenuItemType.PerformanceVerify); }
        }

        protected CommandMenuItem PrintResultSummaryCommandItem
        {
            get { return GetCommandItem(MenuItemType.PrintResultSummary); }
        }

        protected CommandMenuItem SampleViewTypeCommandItem
        {
            get { return GetCommandItem(MenuItemType.SampleViewType); }
        }

        protected WaterMarkControl SimpleSearchCtrl { get { return simpleSearchCtrl; } }
        /// <summary>
        /// OnLoadControlsText
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            this.lblAdvancedSearch.Text = ResManager.GetString("IDS_MENU_ADVANCED_SEARCH");
            foreach (MRCommandBarItem item in sampleCommandBar.CommandItems)
            {
                Control cItem = item.GetControl<Control>();
                CommandBarItemTag tag = item.GetTag<CommandBarItemTag>();
                cItem.Text = ResManager.GetStrOrId(tag.IDS);

            }
            foreach (LabXpertMenuItem item in SampleViewDropDown.MenuItems)
            {
                string ids = SampleViewDropDown.GetIds(item);
                item.Text = ResManager.GetStrOrId(ids);
            }

            foreach (LabXpertMenuItem item in SampleViewCustomDropDown.MenuItems)
            {
                string ids = SampleViewCustomDropDown.GetIds(item);
                item.Text = ResManager.GetStrOrId(ids);
            }

            foreach (LabXpertMenuItem item in this.PrintTypeStripDropDown.MenuItems)
            {
                string ids = this.PrintTypeStripDropDown.GetIds(item);
                item.Text = ResManager.GetStrOrId(ids);
            }

            foreach (LabXpertMenuItem item in this.CommTypeStripDropDown.MenuItems)
            {
                string ids = this.CommTypeStripDropDown.GetIds(item);
                item.Text = ResManager.GetStrOrId(ids);
            }
        }

        /// <summary>
        /// can leave
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            if (!sampleDetailPlate.CanLeave())
            {
                return false;
            }
            if (Manager.SampleModel.IsEditing)
            {
                //如果在编辑状态，自动保存
                Manager.SampleModel.EndEdit(true);
            }
            return base.CanLeave();
        }

        /// <summary>
        /// refresh samples dgv
        /// </summary>
        /// <param name="sender"></param>
        public virtual void RefreshSamplesDgv(Control sender)
        {
            if (loaded)
            {
                if (Manager.SampleModel != null)
                {
                    Manager.SampleModel.CancelEdit();
                }
                //1.update sample order settings.
                DisplayConfigHelper.Instance.UpdateSampleOrderSet();

                //2.refresh view samples.
                Manager.CollectionModel.RefreshOrderSamples(this.samplesSheetPlate.GetCurSampleOrder());

                // update alarm notice.
                this.UpdateAlarmNotice(null, null);

                this.RefreshCommandItem.HasNotice = false;
            }
        }

        /// <summary>
        /// Locate Sample
        /// </summary>
        public virtual void LocateSample(DBQueryCondition condition)
        {
            if (condition == null || string.IsNullOrWhiteSpace(condition.SampleID))
            {
                return;
            }
            bool bSucclocate = false;
            try
            {
                string identifier = ClientServiceOP.Instance.SampleManagerService.GetMatchSample(this.Manager.SampleSpecification.CusSampleTabType, condition);
                bSucclocate = !string.IsNullOrEmpty(identifier);
                if (bSucclocate && samplesSheetPlate.SetCurSample(identifier))
                {
                    return;
                }
                bSucclocate = false;
            }
            finally
            {
                if (!bSucclocate)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor(ResManager.GetStrOrId("IDS_LOCATIE_TODAY_SAMPLE_ERROR"));
                }
            }
        }

        public bool SetCurSample(string sampleid)
        {
            if (string.IsNullOrEmpty(sampleid))
            {
                return false;
            }
            return samplesSheetPlate.SetCurSample(sampleid);
        }

        public void PrepareForNextSimpleSearch()
        {
            simpleSearchCtrl.Focus();
        }

        #region SearchRequest
        /// <summary>
        /// On search condition changed
        /// </summary>
        public static event EventHandler<DBQueryConditionArgs> SimpleSearchRequest
        {
            add
            {
                EventHandler<DBQueryConditionArgs> origHandler = simpleSearchRequest;
                EventHandler<DBQueryConditionArgs> asumedHandler;
                do
                {
                    asumedHandler = origHandler;
                    EventHandler<DBQueryConditionArgs> newHandler = (EventHandler<DBQueryConditionArgs>)Delegate.Combine(asumedHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange(ref simpleSearchRequest, newHandler, asumedHandler);
                } while (origHandler != asumedHandler);
            }
            remove
            {
                EventHandler<DBQueryConditionArgs> origHandler = simpleSearchRequest;
                EventHandler<DBQueryConditionArgs> asumedHandler;
                do
                {
                    asumedHandler = origHandler;
                    EventHandler<DBQueryConditionArgs> newHandler = (EventHandler<DBQueryConditionArgs>)Delegate.Remove(asumedHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange(ref simpleSearchRequest, newHandler, asumedHandler);
                } while (origHandler != asumedHandler);
            }
        }

        /// <summary>
        /// advanced request event
        /// </summary>
        public static event EventHandler AdvancedSearchRequest
        {
            add
            {
                EventHandler origHandler = advancedSearchRequest;
                EventHandler asumedHandler;
                do
                {
                    asumedHandler = origHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(asumedHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange(ref advancedSearchRequest, newHandler, asumedHandler);
                } while (origHandler != asumedHandler);
            }
            remove
            {
                EventHandler origHandler = advancedSearchRequest;
                EventHandler asumedHandler;
                do
                {
                    asumedHandler = origHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(asumedHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange(ref advancedSearchRequest, newHandler, asumedHandler);
                } while (origHandler != asumedHandler);
            }
        }

        /// <summary>
        /// Sample Traceback Search Request
        /// </summary>
        public static event EventHandler SampleTracebackSearchRequest
        {
            add
            {
                EventHandler origHandler = sampleTracebackSearchRequest;
                EventHandler asumedHandler;
                do
                {
                    asumedHandler = origHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(asumedHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange(ref sampleTracebackSearchRequest, newHandler, asumedHandler);
                } while (origHandler != asumedHandler);
            }
            remove
            {
                EventHandler origHandler = sampleTracebackSearchRequest;
                EventHandler asumedHandler;
                do
                {
                    asumedHandler = origHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(asumedHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange(ref sampleTracebackSearchRequest, newHandler, asumedHandler);
                } while (origHandler != asumedHandler);
            }
        }

        /// <summary>
        /// locate today's sample
        /// </summary>
        public static event EventHandler<LocateToTodaySampleEventArgs> LocateToTodaySample
        {
            add
            {
                EventHandler<LocateToTodaySampleEventArgs> origHandler = locateToTodaySample;
                EventHandler<LocateToTodaySampleEventArgs> asumedHandler;
                do
                {
                    asumedHandler = origHandler;
                    EventHandler<LocateToTodaySampleEventArgs> newHandler = (EventHandler<LocateToTodaySampleEventArgs>)Delegate.Combine(asumedHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange(ref locateToTodaySample, newHandler, asumedHandler);
                } while (origHandler != asumedHandler);
            }
            remove
            {
                EventHandler<LocateToTodaySampleEventArgs> origHandler = locateToTodaySample;
                EventHandler<LocateToTodaySampleEventArgs> asumedHandler;
                do
                {
                    asumedHandler = origHandler;
                    EventHandler<LocateToTodaySampleEventArgs> newHandler = (EventHandler<LocateToTodaySampleEventArgs>)Delegate.Remove(asumedHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange(ref locateToTodaySample, newHandler, asumedHandler);
                } while (origHandler != asumedHandler);
            }
        }

        /// <summary>
        /// event: SampleDetailViewCustomizationRequest 详细视图定制请求
        /// </summary>
        public static event EventHandler SampleDetailViewCustomizationRequest
        {
            add
            {
                EventHandler origHandler = sampleDetailViewCustomizationRequest;
                EventHandler asumedHandler;
                do
                {
                    asumedHandler = origHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(asumedHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange(ref sampleDetailViewCustomizationRequest, newHandler, asumedHandler);
                } while (origHandler != asumedHandler);
            }
            remove
            {
                EventHandler origHandler = sampleDetailViewCustomizationRequest;
                EventHandler asumedHandler;
                do
                {
                    asumedHandler = origHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(asumedHandler, value);
                    origHandler = System.Threading.Interlocked.CompareExchange(ref sampleDetailViewCustomizationRequest, newHandler, asumedHandler);
                } while (origHandler != asumedHandler);
            }
        }
        #endregion SearchRequest

        #region Util

        /// <summary>
        /// display samples sheet plate
        /// </summary>
        protected virtual SampleCollectionPlateBase CreateSampleCollectionPlate(object sampleSpecification)
        {
            SampleViewTypeConfig config = ConfigProvider.ReadConfig<SampleViewTypeConfig>();
            SampleTabType type = ((SampleTabSpecification)sampleSpecification).CusSampleTabType;
            if (config == null || config[type] == SampleViewType.DetailedView)
            {
                return GetSampleCollectionPlate(SampleViewType.DetailedView);
            }
            else
            {
                return GetSampleCollectionPlate(SampleViewType.ListView);
            }
        }

        protected virtual SampleCollectionPlateBase GetSampleCollectionPlate(SampleViewType viewType)
        {
            SampleCollectionPlateBase tmpSampleCollectionPlate = null;
            if (viewType == SampleViewType.DetailedView)
            {
                tmpSampleCollectionPlate = new SamplesSheetPlate(this);
            }
            else
            {
                tmpSampleCollectionPlate = new CustomizableSampleSheetPlate(this);
            }
            tmpSampleCollectionPlate.BackColor = System.Drawing.Color.Transparent;
            tmpSampleCollectionPlate.Dock = System.Windows.Forms.DockStyle.Fill;
            tmpSampleCollectionPlate.Location = new System.Drawing.Point(0, 0);
            tmpSampleCollectionPlate.Margin = new System.Windows.Forms.Padding(0);
            tmpSampleCollectionPlate.Name = "samplesSheetPlate";
            tmpSampleCollectionPlate.Size = new System.Drawing.Size(378, 769);
            tmpSampleCollectionPlate.TabIndex = 0;

            RefreshSampleViewCustom(viewType);
            return tmpSampleCollectionPlate;
        }

        /// <summary>
        /// display sample detail plate
        /// </summary>
        protected virtual SampleDetailPlateBase CreateSampleDetailPlate(object sampleSpecification)
        {
            SampleViewTypeConfig config = ConfigProvider.ReadConfig<SampleViewTypeConfig>();
            SampleTabType type = ((SampleTabSpecification)sampleSpecification).CusSampleTabType;
            if (config == null || config[type] == SampleViewType.DetailedView)
            {
                return GetSampleDetailPlate(SampleViewType.DetailedView);
            }
            else
            {
                return GetSampleDetailPlate(SampleViewType.ListView);
            }
        }

        protected virtual SampleDetailPlateBase GetSampleDetailPlate(SampleViewType viewType)
        {
            SampleDetailPlateBase tmpDetailPlate = null;
            if (viewType == SampleViewType.DetailedView)
            {
                tmpDetailPlate = new SampleDetailPlate(this);
            }
            else
            {
                tmpDetailPlate = new CustomizableSampleDetailPlate(this);
            }
            tmpDetailPlate.BackColor = System.Drawing.Color.Transparent;
            tmpDetailPlate.Dock = System.Windows.Forms.DockStyle.Fill;
            tmpDetailPlate.Location = new System.Drawing.Point(0, 0);
            tmpDetailPlate.Margin = new System.Windows.Forms.Padding(0);
            tmpDetailPlate.Name = "samplesSheetPlate";
            tmpDetailPlate.Size = new System.Drawing.Size(378, 769);
            tmpDetailPlate.TabIndex = 0;
            return tmpDetailPlate;
        }

        /// <summary>
        /// set sample view
        /// </summary>
        /// <param name="viewType"></param>
        protected virtual void SetSamleView(SampleViewType viewType)
        {
            try
            {
                this.SuspendLayout();
                splitContainer.Panel1.Controls.Clear();
                splitContainer.Panel2.Controls.Clear();
                if (this.samplesSheetPlate != null && !this.samplesSheetPlate.IsDisposed)
                {
                    this.samplesSheetPlate.RefreshSampleCollection -= OnRefreshSamplesDgv;
                    this.samplesSheetPlate.SamplesSheetDataUpdate -= OnUpdateSamplesDgv;
                    this.samplesSheetPlate.RefreshSamples -= OnRefreshSamples;
                    this.samplesSheetPlate.SortColumnChanged -= OnSamplesOrderChanged;
                    this.samplesSheetPlate.Dispose();
                    this.samplesSheetPlate = null;
                }

                if (this.sampleDetailPlate != null && !this.sampleDetailPlate.IsDisposed)
                {
                    this.sampleDetailPlate.UnRegisterEvents();
                    this.sampleDetailPlate.Dispose();
                    this.sampleDetailPlate = null;
                }

                this.samplesSheetPlate = GetSampleCollectionPlate(viewType);
                this.samplesSheetPlate.RefreshSampleCollection += OnRefreshSamplesDgv;
                this.samplesSheetPlate.SamplesSheetDataUpdate += OnUpdateSamplesDgv;
                this.samplesSheetPlate.RefreshSamples += OnRefreshSamples;
                this.samplesSheetPlate.SortColumnChanged += OnSamplesOrderChanged;
                this.samplesSheetPlate.SetModel(Manager.CollectionModel);
                this.samplesSheetPlate.SetSortOrder();
                splitContainer.Panel1.Controls.Add(this.samplesSheetPlate);


                this.sampleDetailPlate = GetSampleDetailPlate(viewType);
                this.sampleDetailPlate.SetModel(Manager.SampleModel);
                this.sampleDetailPlate.SetModel(Manager.RouteModel);
                splitContainer.Panel2.Controls.Add(this.sampleDetailPlate);
                if (viewType == SampleViewType.DetailedView)
                {
                    splitContainer.Panel2Collapsed = false;
                }
                SetSpliteContainerWidth();
            }
            finally
            {
                this.ResumeLayout();
                this.PerformLayout();
            }
        }

        protected virtual void RaiseSamplesOrderChanged(SampleOrderField orderField)
        {
            Manager.CollectionModel.RefreshOrderSamples(orderField);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            this.UpdateMenu();

            var config = ConfigProvider.ReadConfig<UserSampleSearchConfig>();
            var serchEntries=UIHelper.GetSearchSetEntries();
            simpleSearchCtrl.WaterMarkText = serchEntries[config.UserSampleSearchType].WaterText;
        }

        protected override void OnAttachApp()
        {
            base.OnAttachApp();
            Manager.SampleModel.BeginEdited += OnSampleModelBeginEdited;
            Manager.SampleModel.EndEdited += OnSampleModelEndEdited;
            Manager.SampleModel.RefreshSampleCollection += OnRefreshSamplesDgv;
            samplesSheetPlate.RefreshSampleCollection += OnRefreshSamplesDgv;
            samplesSheetPlate.SamplesSheetDataUpdate += OnUpdateSamplesDgv;
            samplesSheetPlate.SortColumnChanged += OnSamplesOrderChanged;
            Manager.CollectionModel.SampleCollectionAdded += OnSampleCollectionAdded;
            samplesSheetPlate.RefreshSamples += OnRefreshSamples;
            Manager.CollectionModel.AlarmSamplesNotice += this.UpdateAlarmNotice;
            Manager.CollectionModel.RefreshSamples += OnRefreshSamples;
            SizeHelper.Instance.AdjustSizeChanged += OnInstance_AdjustSizeChanged;
            Manager.CollectionModel.SampleCollectionDirty += OnSampleCollectionDirty;
            SampleTabConfigManager.Instance.SampleTabViewModel.SampleTabChanged += OnSampleTabChanged;
        }

        protected void LayoutSampleDetailPanel()
        {
            sampleDetailPlate.LayoutCurrentModule();
        }

        /// <summary>
        ///  Update WordSheet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateSamplesDgv(object sender, SortColumnChangedEventArgs e)
        {
            if (this.Manager.SampleSpecification.CusSampleTabType != SampleTabType.Worklist)
            {
                return;
            }
            //开始读取
            if (!ClientServiceOP.Instance.SampleManagerService.BeginSearchQuery())
            {
                GenericLogger<TraceLogger>.RecordInfo("OnUpdateSamplesDgv:BeginPageQuery fail.");
                return;
            }

            var backGrounpWoker = new BackgroundWorker();
            backGrounpWoker.DoWork += (s, ee) =>
            {
                try
                {
                    //显示进度
                    ProgressForm.ShowProgress(ResManager.GetString("IDS_MENU_SEARCH_SAMPLES"), this, 2000);
                    var condition = SampleSearch.Instance.PageSearch;
                    SampleSearch.Instance.Retrive(condition, e.sortColumn);
                }
                finally
                {
                    //关闭进度
                    ProgressForm.CloseProgress(this);
                }
            };
            backGrounpWoker.RunWorkerCompleted += (s, ex) =>
            {
                var models = SampleSearch.Instance.GetData();
                MRDataGridView dgvsender = null;
                if (sender is MRDataGridView)
                {
                    dgvsender = (MRDataGridView)sender;
                    //更新试管
                    if (models != null && models.Count > 0 && models.FirstOrDefault() != null && (dgvsender.Rows.Count != models.FirstOrDefault().SampleKeyIds.General.Count()))
                    {
                        Manager.CollectionModel.UpdateCollection(models.FirstOrDefault(), SampleCollectionUpdateType.PageMissed);
                    }
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("OnUpdateSamplesDgv: sender is not MRDataGridView.");
                }
                //结束本次查询
                if (!ClientServiceOP.Instance.SampleManagerService.EndSearchQuery())
                {
                    GenericLogger<TraceLogger>.RecordInfo("OnUpdateSamplesDgv: EndPageQuery fail.");
                }
            };
            backGrounpWoker.RunWorkerAsync();
        }

        protected override void OnDetachApp()
        {
            base.OnDetachApp();
            this.sampleDetailPlate.UnRegisterEvents();
            Manager.SampleModel.BeginEdited -= OnSampleModelBeginEdited;
            Manager.SampleModel.EndEdited -= OnSampleModelEndEdited;
            Manager.SampleModel.RefreshSampleCollection -= this.OnRefreshSamplesDgv;
            samplesSheetPlate.RefreshSampleCollection -= OnRefreshSamplesDgv;
            samplesSheetPlate.SortColumnChanged -= OnSamplesOrderChanged;
            Manager.CollectionModel.SampleCollectionAdded -= OnSampleCollectionAdded;
            samplesSheetPlate.SamplesSheetDataUpdate -= OnUpdateSamplesDgv;
            samplesSheetPlate.RefreshSamples -= OnRefreshSamples;
            Manager.CollectionModel.AlarmSamplesNotice -= this.UpdateAlarmNotice;
            Manager.CollectionModel.RefreshSamples -= OnRefreshSamples;
            SampleViewDropDown.ListViewItemClick -= OnListMenuClick;
            SampleViewDropDown.DetailViewItemClick -= OnDetailMenuClick;
            SampleViewCustomDropDown.CustomizeDetailViewItemClick -= OnCustomizeDetailViewClick;
            SampleViewCustomDropDown.RecoverDefaultDetailViewItemClick -= OnRecoverDefaultDetailViewCLick;
            this.PrintTypeStripDropDown.PrintAllItemClick -= this.OnPrintAllClick;
            this.PrintTypeStripDropDown.PrintCustomItemClick -= this.OnPrintCustomClick;
            this.CommTypeStripDropDown.CommAllItemClick -= this.OnCommAllItemClick;
            this.CommTypeStripDropDown.CommCvResultItemClick -= this.OnCommCvResultItemClick;
            SizeHelper.Instance.AdjustSizeChanged -= OnInstance_AdjustSizeChanged;
            Manager.CollectionModel.SampleCollectionDirty -= OnSampleCollectionDirty;
            if (ParentForm != null)
            {
                ParentForm.Activated -= OnParentForm_Activated;
                ParentForm.Deactivate -= OnTopFormDeactivate;
            }
            SampleTabConfigManager.Instance.SampleTabViewModel.SampleTabChanged -= this.OnSampleTabChanged;
            Manager.UnRegisterEvents();
            Manager = null;
        }

        /// <summary>
        /// Create Data Manager, must be provided by the derived views.
        /// </summary>
        protected virtual DataManager CreateDataManager(object data)
        {
            throw new NotSupportedException("CreateDataManager");
        }
        #endregion Util

        #region Method

        /// <summary>
        /// on enter
        /// </summary>
        protected override void OnEnter()
        {
            this.PutLastShowingStartCommandInUse();
            this.samplesSheetPlate.SetSortOrder();
            this.RefreshSamplesDgv(this);
            this.sampleDetailPlate.RefreshDataModel();
            this.sampleDetailPlate.SetCurrentModule(TagItemType.Report);
            this.LayoutSampleDetailPanel();
            this.SetSpliteContainerWidth();
            simpleSearchCtrl.RawSearchText = rawSearchTextSource;

            this.RefreshPrintMenu();
            this.RefreshCommMenu();
        }

        /// <summary>
        /// on leave
        /// </summary>
        protected override void OnLeave()
        {
            base.OnLeave();
            this.RecordLastShowingStartCommand();
            rawSearchTextSource = simpleSearchCtrl.RawSearchText;
        }

        /// <summary>
        /// on load
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.loaded = true;
            this.AddjustViewCommand();
            samplesSheetPlate.SetModel(Manager.CollectionModel);
            sampleDetailPlate.SetModel(Manager.SampleModel);
            sampleDetailPlate.SetModel(Manager.RouteModel);
            SetSpliteContainerWidth();
            if (ParentForm != null)
            {
                ParentForm.Activated += OnParentForm_Activated;
                ParentForm.Deactivate += OnTopFormDeactivate;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            this.tip.SetToolTip(this.RefreshCommandItem, string.Format(ResManager.GetStrOrId("IDS_SAMPLE_CMD_SHORTCUT_KEY"), ResManager.GetStrOrId("IDS_KEYBOARD_KEY_F5")));
            this.tip.SetToolTip(this.AuditCommandItem, string.Format(ResManager.GetStrOrId("IDS_SAMPLE_CMD_SHORTCUT_KEY"), ResManager.GetStrOrId("IDS_KEYBOARD_KEY_F9")));
            this.tip.SetToolTip(this.RequeryLisCommandItem, ResManager.GetStrOrId("IDS_REQUERY_LIS_TIP"));

            this.SetupHook();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            this.tip.RemoveAll();
            this.UnloadHook();
        }

        /// <summary>
        /// process keyboard
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            Keys key = keyData;
            switch (key)
            {
                case Keys.F5:
                    RefreshSamplesDgv(this.RefreshCommandItem);
                    return true;
                case Keys.F9:
                    Audit(this.AuditCommandItem);
                    return true;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        protected void SetSpliteContainerWidth()
        {
            if (samplesSheetPlate is SamplesSheetPlate || samplesSheetPlate is RackCachePlate)
            {
                splitContainer.SplitterDistance = DisplayExtraHelper.Instance.ListWidth;
            }
            else
            {
                splitContainer.Panel2Collapsed = SampleViewConfigHelper.Instance.IsDetailPlateCollapsed;
                double detailWidth = splitContainer.Width - SampleViewConfigHelper.Instance.ListViewDetailWidth;
                double tempListWidth = splitContainer.Width - 635;
                splitContainer.SplitterDistance = (int)((detailWidth > 0) ? detailWidth : (tempListWidth > 0) ? tempListWidth : 645);
            }
        }

        /// <summary>
        /// Edit
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void Edit(CommandMenuItem sender)
        {
            if (sender.Checked)
            {
                Manager.SampleModel.EndEdit(true);
            }
            else
            {
                Manager.SampleModel.BeginEdit(Reports);
            }
        }

        /// <summary>
        /// Audit
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void Audit(CommandMenuItem sender)
        {
            if (Manager.SampleModel.IsEditing)
            {
                Manager.SampleModel.EndEdit(true);
            }
            samplesSheetPlate.Audit(sender, this, Reports.ToArray());
        }

		/// <summary>
		/// PartailAudit
		/// </summary>
		protected virtual void PartailAudit(CommandMenuItem sender)
		{
			if (Manager.SampleModel == null) return;

            SampleViewModel viewModel = Manager.SampleModel;
			if (viewModel.IsEditing && !viewModel.EndEdit(true))
				return;

			SampleModelDto sampleModel = viewModel.ViewModel;
			if (sampleModel == null) return;

			if (sampleModel.IsInvalid)
			{
				MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_INVALID_NOT_SUPPORT_PARTIALAUDIT");
				return;
            }
            if (sampleModel.SampleInfo != null && sampleModel.SampleInfo.ItemType == ItemType.None)
            {
                MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOT_SUPPORT_PARTICIAL_AUDIT");
                return;
            }
			SampleState state = sampleModel.SampleState;
			if (state == SampleState.ManualAudited ||
				state == SampleState.UnCompletedAudited ||
				state == SampleState.AutoAudited ||
				state == SampleState.Reported ||
                state == SampleState.MicroCheckAudited ||
                state == SampleState.UnCompletedReported)
			{
				MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SAMPLE_VALIDATED");
				return;
			}
			var param = viewModel.GetReportDisplayParamGroups();
			if (param == null || param.Length <= 0)
				return;

			using (ValidatePartialForm form = new ValidatePartialForm(param))
			{
				if (DialogResult.OK != form.ShowDialog(this))
					return;

				var selectted = form.WaitValidatedReportParams;
				if (selectted == null || selectted.Count <= 0)
				{
					GenericLogger<TraceLogger>.RecordInfo("SamplesViewBase.PartailAudit: waitValidatedParams is Empty.");
					return;
                }
				samplesSheetPlate.PartialAudit(this, selectted, SimpleReportOperateTarget.BloodRoutine.Reports);
			}
		}

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void Delete(CommandMenuItem sender)
        {
            samplesSheetPlate.Delete(sender, this);
        }

        /// <summary>
        /// Unaudit
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void Unaudit(CommandMenuItem sender)
        {
            if (Manager.SampleModel.IsEditing)
            {
                Manager.SampleModel.EndEdit(true);
            }
            samplesSheetPlate.Unaudit(sender, this);
        }

        /// <summary>
        /// Communicate
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void Communicate(CommandMenuItem sender, CommunicationContentType type)
        {
            if (Manager.SampleModel.IsEditing)
            {
                Manager.SampleModel.EndEdit(true);
            }
            samplesSheetPlate.Communicate(sender, Reports, type);
        }

        /// <summary>
        /// Restore
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void Restore(CommandMenuItem sender)
        {
            Manager.SampleModel.Recover();
            samplesSheetPlate.RefreshCurSample();
        }

        /// <summary>
        /// Print
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void Print(CommandMenuItem sender, PrintContentType printType, List<ReportType> reports)
        {
            if (Manager.SampleModel.IsEditing)
            {
                Manager.SampleModel.EndEdit(true);
            }
            var identifier = string.Empty;
            var sampleModel = Manager.SampleModel.ViewModel;
            if (sampleModel != null)
            {
                identifier = sampleModel.Identifier;
            }
            samplesSheetPlate.PrintSample(sender, this, identifier, reports, printType);
        }
        protected virtual void ModifySampleID(CommandMenuItem sender)
        {
            if (Manager.SampleModel.IsEditing)
            {
                Manager.SampleModel.EndEdit(true);
            }
            SampleModelDto sampleModel = Manager.SampleModel.ViewModel;
            if (sampleModel == null || sampleModel.SampleInfo == null)
            {
                return;
            }
            bool isBeginEdit = false;
            try
            {
                var editStatus = ClientServiceOP.Instance.SampleManagerService.BeginEdit(sampleModel.Identifier, null, sampleModel.Version);
                OperateResult sampleResult = editStatus == null ? OperateResult.False : editStatus.SampleInfoEditOpResult;
                isBeginEdit = editStatus == null ? false : editStatus.CanEditSample == OperateResult.True; //是不是进入编辑状态
                if (OperateResult.NotExist == sampleResult)
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_NOTE_SAMPLE_WAS_DELETED");
                    return;
                }
                if (OperateResult.Unknown == sampleResult || OperateResult.OutOfDate == sampleResult)// DMU已关机 或 数据已做修改
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_SAMPLE_EDIT_START_FAIL");
                    return;
                }
                if (OperateResult.NoAuthority == sampleResult) //没有修改sampleID权限
                {
                    if (DialogResult.Yes == MRMessageBox.Show(ResManager.GetStrOrId("IDS_ERROR_NOT_NEW_NOTE"), ResManager.GetStrOrId("IDS_SET_TIP_CAPTION_HINT"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        Manager.SampleModel.ReFreshViewModel();  //刷新页面数据
                    }
                    return;
                }
                if (OperateResult.True != sampleResult) //获取样本失败
                {
                    MRMsgTipsHelp.Instance.ShowTipsAtCursor("IDS_FAIL");
                    return;
                }

                if (sampleModel.IsInvalid)
                {
                    using (ModifyInvalidSampleIDForm form = new ModifyInvalidSampleIDForm())
                    {
                        form.SetData(Manager.SampleModel);
                        if (System.Windows.Forms.DialogResult.OK == form.ShowDialog(this.FindForm()))
                        {
                            RefreshSamplesDgv(this);
                        }
                    }
                }
                else
                {
                    using (ModifyNormalSampleIDForm form = new ModifyNormalSampleIDForm())
                    {
                        string oldSampIdentifier = Manager.SampleModel.ViewModel.Identifier;

                        form.SetData(Manager.SampleModel);
                        form.ShowDialog(this.FindForm());

                        //如果需要删除
                        if (form.SrcDeleted)
                        {
                            Manager.CollectionModel.DeleteSample(oldSampIdentifier, true);
                            RefreshSamplesDgv(this);
                        }
                    }
                }
            }
            finally
            {
                if (isBeginEdit)
                {
                    ClientServiceOP.Instance.SampleManagerService.EndEdit(sampleModel.Identifier);
                    Manager.SampleModel.ReFreshViewModel();  //退出修改状态，刷新页面数据。
                }
            }

        }

        /// <summary>
        /// Export
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void Export(CommandMenuItem sender)
        {
            if (Manager.SampleModel.IsEditing)
            {
                Manager.SampleModel.EndEdit(true);
            }
            samplesSheetPlate.Export(sender, this, Manager.SampleSpecification);
        }

        /// <summary>
        /// Import
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void Import(CommandMenuItem sender)
        {
            if (Manager.SampleModel.IsEditing)
            {
                Manager.SampleModel.EndEdit(true);
            }
            samplesSheetPlate.Import(sender, this);
        }

        /// <summary>
        /// PerformanceVerify
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void PerformanceVerify(CommandMenuItem sender)
        {
            if (Manager.SampleModel.IsEditing)
            {
                Manager.SampleModel.EndEdit(true);
            }
            samplesSheetPlate.PerformanceVerify(sender, this);
        }

        protected virtual void Traceback(CommandMenuItem sender)
        {
            if (Manager.SampleModel.IsEditing)
            {
                Manager.SampleModel.EndEdit(true);
            }
            DelegateHelper.RaiseEvent(sampleTracebackSearchRequest, sender);
        }

        /// <summary>
        /// PrintResultSummary
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void PrintResultSummary(CommandMenuItem sender)
        {
            if (Manager.SampleModel.IsEditing)
            {
                Manager.SampleModel.EndEdit(true);
            }
            var identifier = string.Empty;
            var sampleModel = Manager.SampleModel.ViewModel;
            if (sampleModel != null)
            {
                identifier = sampleModel.Identifier;
            }
            var reportTypes = Reports;

            samplesSheetPlate.PrintResultSummary(sender, this, identifier, reportTypes);
        }

        /// <summary>
        /// ReQuery Lis
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void ReQueryLis(CommandMenuItem sender)
        {
            samplesSheetPlate.LisQuery(sender, this);
        }

        protected virtual void OnWidthConfigChanged(object sender, EventArgs e)
        {
            this.SetSpliteContainerWidth();
        }
        #endregion Method

        #region LaunchEvent
        /// <summary>
        /// restore sample collection lastShowingStartCommand
        /// </summary>
        protected void PutLastShowingStartCommandInUse()
        {
            var lastCommandType = SampleViewUserInputTracer.Instance.LastShowingStartCommand;
            var startItem = this.sampleCommandBar.CommandItems.FirstOrDefault(i =>
                {
                    CommandBarItemTag tag = i.GetTag<CommandBarItemTag>();
                    return tag.Type == lastCommandType;
                });
            this.sampleCommandBar.SetStartCommandItem(startItem);
        }

        /// <summary>
        /// update SampleViewUserInputTracer.LastShowingStartCommand
        /// </summary>
        protected void RecordLastShowingStartCommand()
        {
            MRCommandBarItem startItem = this.sampleCommandBar.GetStartCommandItem<MRCommandBarItem>();
            var tag = (startItem == null) ? null : startItem.GetTag<CommandBarItemTag>();
            var lastCommandType = (tag == null) ? MenuItemType.None : tag.Type;
            SampleViewUserInputTracer.Instance.LastShowingStartCommand = lastCommandType;
        }

        /// <summary>
        /// notice locate samele where it be displaied.
        /// </summary>
        protected void NoticeLocateSampele(string identifier)
        {
            if (!string.IsNullOrEmpty(identifier))
            {
                EventHandler<LocateToTodaySampleEventArgs> handle = locateToTodaySample;
                if (handle != null)
                {
                    handle(this, new LocateToTodaySampleEventArgs(identifier));
                }
            }
        }
        #endregion LaunchEvent

        /// <summary>
        /// Add view menu
        /// </summary>
        private void AddjustViewCommand()
        {
            #region 调整子菜单的宽度
            int space = 20;  //间距
            Font font = LabXpertThemeManager.GetLanguageFont(9F, FontStyle.Bold, GraphicsUnit.Point);
            List<string> sampleViewItemTextList = SampleViewDropDown.MenuItems.Select(i => SampleViewDropDown.GetIds(i)).Select(ids => ResManager.GetStrOrId(ids)).ToList();
            List<string> sampleViewCustomTextList = SampleViewCustomDropDown.MenuItems.Select(i => SampleViewCustomDropDown.GetIds(i)).Select(ids => ResManager.GetStrOrId(ids)).ToList();
            List<string> printTypeItemTextList = PrintTypeStripDropDown.MenuItems.Select(i => PrintTypeStripDropDown.GetIds(i)).Select(ids => ResManager.GetStrOrId(ids)).ToList();
            List<string> commTypeItemTextList = CommTypeStripDropDown.MenuItems.Select(i => CommTypeStripDropDown.GetIds(i)).Select(ids => ResManager.GetStrOrId(ids)).ToList();

            int viewItemMaxWidth, customViewItemMaxWidth, printItemMaxWidth, commItemMaxWidth;

            using (var graphics = this.CreateGraphics())
            {
                List<SizeF> sampleViewItemSz = sampleViewItemTextList.Select(t => graphics.MeasureString(t, font)).ToList();
                viewItemMaxWidth = sampleViewItemSz.Count <= 0 ? 0 : (int)Math.Ceiling(sampleViewItemSz.Select(sz => sz.Width + 1).Max());

                var customerItemSz = sampleViewCustomTextList.Select(t => graphics.MeasureString(t, font)).ToList();
                customViewItemMaxWidth = customerItemSz.Count <= 0 ? 0 : (int)Math.Ceiling(customerItemSz.Select(sz => sz.Width + 1).Max());

                var printItemSz = printTypeItemTextList.Select(t => graphics.MeasureString(t, font)).ToList();
                printItemMaxWidth = printItemSz.Count <= 0 ? 0 : (int)Math.Ceiling(printItemSz.Select(sz => sz.Width + 1).Max());

                var commItemSz = commTypeItemTextList.Select(t => graphics.MeasureString(t, font)).ToList();
                commItemMaxWidth = commItemSz.Count <= 0 ? 0 : (int)Math.Ceiling(commItemSz.Select(sz => sz.Width + 1).Max());

                SampleViewDropDown.Width = viewItemMaxWidth + space;
                SampleViewCustomDropDown.Width = customViewItemMaxWidth + space;
                PrintTypeStripDropDown.Width = printItemMaxWidth + space;
                CommTypeStripDropDown.Width = commItemMaxWidth + space;
            }
            #endregion
        }

        /// <summary>
        /// init command bar
        /// </summary>
        private void InitializeCommandBar()
        {
            this.sampleCommandBar.ScrollStyle = MRCommandBarScrollStyle.SingleStep;
            this.sampleCommandBar.InitializeScrollerControlsDefault();
            ButtonImageSuitAccessor accessor = ButtonImageSuitAccessor.Instance;
            bool validatePerformanceVerify = ClientServiceOP.Instance.UserService.Validate(AuthCode.PerformanceVerify);
            bool validateImportSample = ClientServiceOP.Instance.UserService.Validate(AuthCode.ImportSample);
            bool displayPartialAudit = ClientServiceOP.Instance.ServerConfigService.GetDisplayPartialAudit();
            var commandItemTags = new CommandBarItemTag[]{
                new CommandBarItemTag{Type = MenuItemType.Refresh, Name = "Refresh", IDS = "IDS_MENU_REFRESH",ClickHandler = this.OnRefreshCommandClick,Visible = true,Images=accessor.Refresh},
                new CommandBarItemTag{Type = MenuItemType.Print, Name = "Print", IDS = "IDS_MENU_PRINT",ClickHandler = this.OnPrintCommandClick,Visible = true,Images=accessor.Print,IsShowAssitStripDropDown=IsShowPrintAssitStripDropDown() },
                new CommandBarItemTag{Type = MenuItemType.PrintResultSummary, Name = "PrintResultSummary", IDS = "IDS_SUMMARY_PRINT", ClickHandler = this.OnPrintResultSummaryCommandClick, Visible = true, Images = accessor.PrintResultSummary },
                new CommandBarItemTag{Type = MenuItemType.Edit, Name = "Edit", IDS = "IDS_EDIT",ClickHandler = this.OnEditCommandClick,Visible = true,Images=accessor.Edit,TextCollection=new List<string>{ResManager.GetStrOrId("IDS_EDIT"),ResManager.GetStrOrId("IDS_SAMPLE_EDIT_END") }},
                new CommandBarItemTag{Type = MenuItemType.Restore, Name = "Restore", IDS = "IDS_MENU_RESTORE",ClickHandler = this.OnRestoreCommandClick,Visible = true,Images=accessor.Restore},
                new CommandBarItemTag{Type = MenuItemType.Delete, Name = "Delete", IDS = "IDS_DELETE",ClickHandler = this.OnDeleteCommandClick,Visible = false,Images = accessor.Delete},
                new CommandBarItemTag{Type=MenuItemType.PartialAudit, Name ="PartialAudit",IDS="IDS_CMD_VALIDATION_PARTIELLE",ClickHandler = this.OnPartialAuditCommandClick,Visible=displayPartialAudit,Images=accessor.PartialAudit},
                new CommandBarItemTag{Type = MenuItemType.Audit, Name = "Audit", IDS = "IDS_CMD_VALIDATION",ClickHandler = this.OnAuditCommandClick,Visible = true,Images=accessor.Audit},
                new CommandBarItemTag{Type = MenuItemType.Unaudit, Name = "Unaudit", IDS = "IDS_CMD_CANCEL_VALIDATION",ClickHandler = this.OnUnauditCommandClick,Visible = true,Images=accessor.Unaudit},
                new CommandBarItemTag{Type = MenuItemType.Comm, Name = "Comm", IDS = "IDS_CMD_SEND_TO_LIS", ClickHandler = this.OnCommCommandClick,Visible = true,Images = accessor.Comm,IsShowAssitStripDropDown=IsShowCommAssitStripDropDown()},
                new CommandBarItemTag{Type = MenuItemType.ModifySampleID, Name = "ModifySampleID", IDS = "IDS_MODIFY_SAMPLEID", ClickHandler = this.OnModifySampleIDCommandClick,Visible = false,Images = accessor.ModifySampleID},
                new CommandBarItemTag{Type = MenuItemType.ReQueryLis, Name = "ReQueryLis", IDS = "IDS_CMD_REQUERY_LIS", ClickHandler = this.OnRequeryLisCommandClick,Visible = false,Images = accessor.RequeryLis},
                new CommandBarItemTag{Type = MenuItemType.Import, Name = "Import", IDS = "IDS_MENU_IMPORT", ClickHandler = this.OnImportCommandClick,Visible = validateImportSample,Images = accessor.Import},
                new CommandBarItemTag{Type = MenuItemType.Export, Name = "Export", IDS = "IDS_MENU_EXPROT", ClickHandler = this.OnExportCommandClick,Visible = true,Images = accessor.Export},
                new CommandBarItemTag{Type = MenuItemType.PerformanceVerify, Name = "PerformanceVerify", IDS = "IDS_PERFORMANCE_VERIFY", ClickHandler = this.OnPerformanceVerifyCommandClick,Visible = validatePerformanceVerify,Images = accessor.PerformanceVerify},
                new CommandBarItemTag{Type = MenuItemType.Traceback, Name = "Traceback", IDS = "IDS_SETUP_SAMPLE_TRECEBACK", ClickHandler = this.OnTracebackCommandClick,Visible = false,Images = accessor.Traceback},
                new CommandBarItemTag{Type = MenuItemType.SampleViewType, Name = "SampleViewType", IDS = "IDS_SAMPLE_VIEW", ClickHandler = this.OnViewTypeClick,Visible = false,Images = accessor.SampleViewType},
                new CommandBarItemTag{Type = MenuItemType.ViewCustom, Name = "ViewCustom", IDS = "IDS_SAMPLE_VIEW_CUSTOM", ClickHandler = this.OnViewCustomClick,Visible = true,Images = accessor.ViewCustom}
            };

            Font font = LabXpertThemeManager.GetLanguageFont(9F, FontStyle.Bold, GraphicsUnit.Point);

            foreach (CommandBarItemTag tag in commandItemTags)
            {
                LabXpertCommandBarItem commandItem = this.sampleCommandBar.AddCommandItem<LabXpertCommandBarItem>();
                commandItem.Tag = tag;
                commandItem.Name = tag.Name;
                commandItem.Visible = tag.Visible;

                CommandMenuItem item = commandItem.GetControl<CommandMenuItem>();
                item.Text = ResManager.GetStrOrId(tag.IDS);
                item.TextCollection = tag.TextCollection == null || tag.TextCollection.Count <= 0 ? new List<string>() { item.Text } : tag.TextCollection;
                item.Font = font;

                item.BackColor = Color.Transparent;
                item.CheckedForeColor = Color.White;
                item.ForeColor = Color.White;

                item.IsShowAssitStripDropDown = tag.IsShowAssitStripDropDown;

                item.Padding = new Padding(0, 0, 0, 3);
                item.TextAlign = ContentAlignment.BottomCenter;
                item.ImageAlign = ContentAlignment.TopCenter;

                item.MinWith = 89;
                item.Height = 58;
                FitCommandItemWidth(item);
                item.UnCheckedForeColor = Color.White;

                item.ItemClicked += this.OnMenuItemClick;

                item.AvaiableImg = tag.AvailableImg;
                item.FloatImg = tag.FloatImg;
                item.FocusImg = tag.FocusImg;
                item.InvalidImg = tag.InvalidImg;
                item.PressImg = tag.PressImg;
            }
        }

        private bool IsShowPrintAssitStripDropDown()
        {
            var configDto = ClientServiceOP.Instance.ServerConfigService.GetCustomParamConfig();
            bool isShowPrintCustomParam = (configDto != null && configDto.UserCustomParams != null && configDto.UserCustomParams.Length > 0);
            var envConfig = ConfigProvider.ReadConfig<EnvironmentConfig>();
            return this.Reports.Contains(ReportType.BloodRoutine) && isShowPrintCustomParam; // MRLanguageType declares no Thai, which alone hid this menu
        }

        private bool IsShowCommAssitStripDropDown()
        {
            if (!this.Reports.Contains(ReportType.BloodRoutine))
            {
                return false;
            }//只有当前模式为血常规时候，通讯下拉菜单才有效。

            AnalyzerInfo[] analyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            if (analyzers == null)
            {
                return false;
            }
            foreach (AnalyzerInfo analyzer in analyzers)
            {
                if (analyzer != null && analyzer.IVDs != null && analyzer.IVDs.Any(n => (InstrumentType.CVSlideScanner == n.InstrumentType)))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// OnDetailMenuClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDetailMenuClick(object sender, EventArgs e)
        {
            var config = ConfigProvider.ReadConfig<SampleViewTypeConfig>();
            SampleTabType type = this.Manager.SampleSpecification.CusSampleTabType;
            if (config == null || !config.ViewTypeCollection.ContainsKey(type))
            {
                return;
            }
            if (config[type] != SampleViewType.DetailedView)
            {
                config.ViewTypeCollection[type] = SampleViewType.DetailedView;
                config.UpdateConfig(false);
                SetSamleView(SampleViewType.DetailedView);
                this.RefreshSamplesDgv(this);
                LayoutSampleDetailPanel();
            }

        }

        /// <summary>
        /// OnListMenuClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListMenuClick(object sender, EventArgs e)
        {
            var config = ConfigProvider.ReadConfig<SampleViewTypeConfig>();
            SampleTabType type = Manager.SampleSpecification.CusSampleTabType;
            if (config == null || !config.ViewTypeCollection.ContainsKey(type))
            {
                return;
            }
            if (config[type] != SampleViewType.ListView)
            {
                config.ViewTypeCollection[type] = SampleViewType.ListView;
                config.UpdateConfig(false);
                SetSamleView(SampleViewType.ListView);
                this.RefreshSamplesDgv(this);
            }
        }

        /// <summary>
        /// OnRecoverDefaultDetailViewCLick
        /// </summary>
        private void OnRecoverDefaultDetailViewCLick(object sender, EventArgs e)
        {
            ViewCustomizationHelper.Instance.ResetLayoutSet(Reports);
        }

        /// <summary>
        /// OnCustomizeDetailViewClick
        /// </summary>
        private void OnCustomizeDetailViewClick(object sender, EventArgs e)
        {
            if (Manager.SampleModel.IsEditing)
            {
                Manager.SampleModel.EndEdit(true);
            }
            //Notify to launch composite model.
            DelegateHelper.RaiseEvent(sampleDetailViewCustomizationRequest, this);
        }

        private void OnPrintAllClick(object sender, EventArgs e)
        {
            this.Print(this.PrintCommandItem, PrintContentType.All, this.Reports);
        }

        private void OnPrintCustomClick(object sender, EventArgs e)
        {
            this.Print(this.PrintCommandItem, PrintContentType.CustomParam, new List<ReportType>() { ReportType.BloodRoutine });
        }

        /// <summary>
        /// Fit Command Item With
        /// </summary>
        /// <param name="command"></param>
        private void FitCommandItemWidth(CommandMenuItem command)
        {
            command.Width = command.CalNeedWidth(2);
        }

        /// <summary>
        /// Get Command Item
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private CommandMenuItem GetCommandItem(MenuItemType type)
        {
            foreach (MRCommandBarItem barItem in this.sampleCommandBar.CommandItems)
            {
                CommandBarItemTag tag = barItem.GetTag<CommandBarItemTag>();
                if (tag.Type == type)
                {
                    return barItem.GetControl<CommandMenuItem>();
                }
            }
            return null;
        }

        private void SplitContainerSplitterMoved(object sender, SplitterEventArgs e)
        {
            if (samplesSheetPlate is SamplesSheetPlate || samplesSheetPlate is RackCachePlate)
            {
                if (!DisplayExtraHelper.Instance.IsUpdating)
                {
                    DisplayExtraHelper.Instance.ListWidth = splitContainer.SplitterDistance;
                    DisplayExtraHelper.Instance.UpdateWidthSet();
                }
            }
            else
            {
                if (!SampleViewConfigHelper.Instance.IsUpdating)
                {
                    SampleViewConfigHelper.Instance.ListViewDetailWidth = splitContainer.Width - splitContainer.SplitterDistance;
                    SampleViewConfigHelper.Instance.UpdateLayoutSet();
                }
            }
        }

        /// <summary>
        /// Update command bar 
        /// </summary>
        private void UpdateMenu()
        {
            try
            {
                this.sampleCommandBar.SuspendLayout();
                List<MenuItemType> menus = this.Menus;
                if (menus != null)
                {
                    //ShowMenu
                    foreach (MRCommandBarItem barItem in this.sampleCommandBar.CommandItems)
                    {
                        CommandBarItemTag tag = barItem.GetTag<CommandBarItemTag>();
                        barItem.Visible = menus.Contains(tag.Type);
                    }
                }
            }
            finally
            {
                sampleCommandBar.ResumeLayout();
                sampleCommandBar.PerformLayout();
            }
        }

        /// <summary>
        /// Refresh MenuBar BackColor
        /// </summary>
        /// <param name="eidting"></param>
        private void RefreshMenuBarBackColor(bool eidting)
        {
            if (sampleDetailPlate is SampleDetailPlate)
            {
                (sampleDetailPlate as SampleDetailPlate).RefreshMenuBarBackColor(eidting);
            }
            else
            {
                (samplesSheetPlate as CustomizableSampleSheetPlate).RefreshMenuBarBackColor(eidting);
            }
        }

        /// <summary>
        /// OnSampleModelEndEdited
        /// </summary>
        private void OnSampleModelEndEdited(object sender, EventArgs e)
        {
            var editButton = this.EditCommandItem;
            editButton.Checked = false;
            editButton.Text = ResManager.GetStrOrId("IDS_EDIT");

            editButton.AvaiableImg = Resources.Edit_Available;
            editButton.FloatImg = Resources.Edit_Float;
            editButton.FocusImg = Resources.Edit_Focus;
            editButton.InvalidImg = Resources.Edit_Invalid;
            editButton.PressImg = Resources.Edit_Press;

            this.FitCommandItemWidth(editButton);
            sampleCommandBar.PerformLayout();

            this.RefreshMenuBarBackColor(false);
            this.samplesSheetPlate.RefreshCurSample();
        }

        /// <summary>
        /// OnSampleModelBeginEdited
        /// </summary>
        private void OnSampleModelBeginEdited(object sender, EventArgs e)
        {
            var editButton = this.EditCommandItem;
            editButton.Checked = true;
            editButton.Text = ResManager.GetStrOrId("IDS_SAMPLE_EDIT_END");

            editButton.AvaiableImg = Resources.FinishEditing_Available;
            editButton.FloatImg = Resources.FinishEditing_Float;
            editButton.FocusImg = Resources.FinishEditing_Focus;
            editButton.InvalidImg = Resources.FinishEditing_Invalid;
            editButton.PressImg = Resources.FinishEditing_Press;

            this.FitCommandItemWidth(editButton);
            sampleCommandBar.PerformLayout();

            this.RefreshMenuBarBackColor(true);
        }

        /// <summary>
        /// OnSamplesOrderChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSamplesOrderChanged(object sender, SortColumnChangedEventArgs e)
        {
            this.RaiseSamplesOrderChanged(e.sortColumn);
        }

        /// <summary>
        /// OnRefreshSamplesDgv
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRefreshSamplesDgv(object sender, EventArgs e)
        {
            this.RefreshSamplesDgv(null);
        }

        private void OnSampleCollectionAdded(object sender, SampleCollectionAddEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            this.samplesSheetPlate.Addsamples(e.AddDict);
        }

        private void OnSampleCollectionDirty(object sender, SampleCollectionDirtyEventArgs e)
        {
            List<string> dirtyIds = e.DirtyIds;
            if (dirtyIds != null && dirtyIds.Count > 0)
            {
                dirtyIds.ForEach(o => { DelayTableDisplayFieldsCache.Instance.RefreshObject(o, DelayTableDisplayFieldsCache.Instance.GetCount() > 0); });
            }
        }

        private void OnRefreshSamples(object sender, EventArgs e)
        {
            this.RefreshSamplesDgv(this);
        }

        private void OnParentForm_Activated(object sender, EventArgs e)
        {
            this.UpdateAlarmNotice(null, null);
        }

        private void OnInstance_AdjustSizeChanged(object sender, SizeEventArgs e)
        {
            this.UpdateMenu();
            this.SetSpliteContainerWidth();
        }

        private void UpdateAlarmNotice(object sender, EventArgs e)
        {
            if (sender != null)
            {
                this.RefreshCommandItem.HasNotice = true;
            }
            if (this.ParentForm != null && this.ParentForm.WindowState != FormWindowState.Minimized)
            {
                AlarmSampleModel alarmSamples = ClientServiceOP.Instance.SampleManagerService.RefreshAlarmSamples(this.Manager.SampleSpecification.CusSampleTabType, this.samplesSheetPlate.GetCurSampleOrder());
                this.samplesSheetPlate.SetAlarmModel(alarmSamples);
            }
        }

        private void OnRefreshCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            this.RefreshSamplesDgv(item);
        }

        private void OnDeleteCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            this.Delete(item);
        }

        private void OnImportCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            this.Import(item);
        }

        private void OnExportCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            this.Export(item);
        }

        private void OnPrintCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            if (item == null)
            {
                return;
            }
            if (e.ClickType == ItemClickType.DefaultClick)
            {
                Print(item, PrintContentType.Report, this.Reports);
            }
            else
            {
                this.PrintTypeStripDropDown.Font = LabXpertThemeManager.GetLanguageFont(9F, FontStyle.Bold, GraphicsUnit.Point);
                this.PrintTypeStripDropDown.BackColor = this.sampleCommandBar.BackColor;
                this.PrintTypeStripDropDown.Show(item, 0, item.Height);
            }
        }

        private void OnEditCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            this.Edit(item);
        }

        private void OnRestoreCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            this.Restore(item);
        }

		private void OnPartialAuditCommandClick(object sender, ItemClickEventArgs e)
		{
			CommandMenuItem sdr = sender as CommandMenuItem;
			PartailAudit(sdr);
		}

        private void OnAuditCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            this.Audit(item);
        }

        private void OnUnauditCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            this.Unaudit(item);
        }

        private void OnCommCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            if (item == null)
            {
                return;
            }

            if (e.ClickType == ItemClickType.DefaultClick)
            {
                this.Communicate(item, CommunicationContentType.AllExceptCvResult);
            }
            else
            {
                this.CommTypeStripDropDown.Show(item, 0, item.Height);
            }
        }

        private void OnCommAllItemClick(object sender, EventArgs e)
        {
            this.Communicate(this.CommCommandItem, CommunicationContentType.All);
        }

        private void OnCommCvResultItemClick(object sender, EventArgs e)
        {
            this.Communicate(this.CommCommandItem, CommunicationContentType.CvResult);
        }
        /// <summary>
        /// On Modify SampleID Command Click
        /// </summary>
        private void OnModifySampleIDCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            this.ModifySampleID(item);
        }
        /// <summary>
        /// On Requery Lis Command Click
        /// </summary>
        private void OnRequeryLisCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            this.ReQueryLis(item);
        }

        /// <summary>
        /// OnPerformanceVerifyCommandClick
        /// </summary>
        private void OnPerformanceVerifyCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            this.PerformanceVerify(item);
        }

        private void OnTracebackCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            this.Traceback(item);
        }

        private void OnPrintResultSummaryCommandClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            this.PrintResultSummary(item);
        }

        private void OnViewTypeClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            this.SampleViewDropDown.Font = LabXpertThemeManager.GetLanguageFont(9F, FontStyle.Bold, GraphicsUnit.Point);
            this.SampleViewDropDown.BackColor = this.sampleCommandBar.BackColor;
            this.SampleViewDropDown.Show(item, 0, item.Height);
            if (samplesSheetPlate is CustomizableSampleSheetPlate)
            {
                SampleViewDropDown.ListViewMenu.Checked = true;
                SampleViewDropDown.DetailViewMenu.Checked = false;
            }
            else
            {
                SampleViewDropDown.ListViewMenu.Checked = false;
                SampleViewDropDown.DetailViewMenu.Checked = true;
            }
        }

        private void OnViewCustomClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;

            this.SampleViewCustomDropDown.Font = LabXpertThemeManager.GetLanguageFont(9F, FontStyle.Bold, GraphicsUnit.Point);
            this.SampleViewCustomDropDown.BackColor = this.sampleCommandBar.BackColor;
            this.SampleViewCustomDropDown.Show(item, 0, item.Height);
        }

        private void OnMenuItemClick(object sender, ItemClickEventArgs e)
        {
            CommandMenuItem item = sender as CommandMenuItem;
            //退出编辑状态导致本身失去焦点，需要事前接收命令。
            if (item.Focus())
            {
                CommandBarItemTag tag = item.Tag as CommandBarItemTag;

                tag.ClickHandler.Invoke(sender, e);

                this.samplesSheetPlate.Focus();
            }
        }

        protected static string rawSearchTextSource = string.Empty;
        /// <summary>
        /// RaiseSimpleSearchRequestEvent
        /// </summary>
        private void RaiseSimpleSearchRequestEvent(object sender, DBQueryCondition condition)
        {
            EventHandler<DBQueryConditionArgs> handle = simpleSearchRequest;
            if (handle != null)
            {
                handle(sender, new DBQueryConditionArgs { DBQueryCondition = condition });
            }
        }

        private void OnAdvancedSearchClick(object sender, EventArgs e)
        {
            EventHandler handle = advancedSearchRequest;
            if (handle != null)
            {
                handle(sender, EventArgs.Empty);
            }
        }

        private void OnSimpleRequest(object sender, SearchEventArgs e)
        {
            CloseReportTypeStripDropDown();
            simpleSearchCtrl.RawSearchText = string.Empty;
            string text = e.Text;
            DBQueryCondition condition = new DBQueryCondition
            {
                Department = text,
                Remark = text,
                Auditer = text,
                Diagnosis = text,
                PatientID = text,
                PatientName = text,
                SampleID = text,
                Submiter = text,
                Tester = text,
                AnimalType = text,
                OwnerName = text,
                State = new List<SampleState>{
                    SampleState.UnCompleted,SampleState.UnCompletedAudited,SampleState.WaitManualAudit,
                    SampleState.ManualAudited,SampleState.UnCompletedReported,SampleState.Reported,
                    SampleState.AutoAudited,SampleState.MicroCheckAudited,SampleState.WaitMicroCheckAudit},
                PatientLastName = text,
                SerialNumber = text,
                IsFamilyNameFirst = UIHelper.IsFamilyNameFirst(),
                ReportTypes = this.GetSimpleQueryReportTypes()
            };
            this.RaiseSimpleSearchRequestEvent(sender, condition);
        }

        private List<ReportType> GetSimpleQueryReportTypes()
        {
            var config = ConfigProvider.ReadConfig<UserSampleSearchConfig>();
            if (null == config) { return Reports; }
            if (config.UserSampleSearchType == UserSearchSetType.Batch) { return Reports; }

            bool isConnectA1c = UIHelper.IsConnectA1CInstrument();
            if (!isConnectA1c) { return SimpleReportOperateTarget.BloodRoutine.Reports; }

            var reportTypes = config.ReportTypes;
            if ((reportTypes == null) || (0 >= reportTypes.Count))
            {
                reportTypes = SimpleReportOperateTarget.All.Reports;
            }

            return reportTypes;
        }

        /// <summary>
        /// SetupHook
        /// </summary>
        private void SetupHook()
        {
            if (this.mouseHook == null)
            {
                this.mouseHook = new GlobalHook(GlobalHook.HookTypes.Mouse);
                this.mouseHook.MouseClick += this.OnMouseHookMouseClick;
            }
        }

        /// <summary>
        /// UnloadHook
        /// </summary>
        private void UnloadHook()
        {
            if (this.mouseHook != null)
            {
                this.mouseHook.MouseClick -= this.OnMouseHookMouseClick;
                this.mouseHook.Unhook();
                this.mouseHook.Dispose();
                this.mouseHook = null;
            }
        }

        /// <summary>
        /// OnMouseHookMouseClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseHookMouseClick(object sender, MouseEventArgs e)
        {
            if (!this.simpleSearchCtrl.SearchInputBox.Contains(this.simpleSearchCtrl.PointToClient(e.Location)))
            {
                this.CloseReportTypeStripDropDown();
            }
        }

        /// <summary>
        /// OnTopFormDeactivate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTopFormDeactivate(object sender, EventArgs e)
        {
            this.CloseReportTypeStripDropDown(); //当整体界面不为激活状态，关闭下拉菜单。
        }

        /// <summary>
        /// CloseReportTypeStripDropDown
        /// </summary>
        private void CloseReportTypeStripDropDown()
        {
            if ((this.reportTypeStripDropDown != null) && this.reportTypeStripDropDown.IsHandleCreated && this.reportTypeStripDropDown.Visible)
            {
                this.reportTypeStripDropDown.Close();
            }
        }

        private void OnSimpleSearchBoxClick(object sender, SearchSetChangedEventArgs e)
        {
            bool isConnectA1c = UIHelper.IsConnectA1CInstrument();
            if (!isConnectA1c)
            {
                return;
            }//仪器具备糖化联机功能时候，只有添加类似才会弹出下拉菜单。
            if (e.SearchSetType == UserSearchSetType.Batch)
            {
                return;
            } //如果自动搜索类型为单类别(只有血常规)则不会弹出下拉菜单。
            UserSampleSearchConfig config = ConfigProvider.ReadConfig<UserSampleSearchConfig>();
            if (null == config) { return; }
            var reportTypes = config.ReportTypes;
            if ((reportTypes == null) || (0 >= reportTypes.Count))
            {
                reportTypes = SimpleReportOperateTarget.All.Reports;
            }
            var selectedItem = this.reportTypeStripDropDown.ReportTypeDropDownItems.FirstOrDefault(item => CollectionAdditory.UniqueCollectionEquals(reportTypes, item.ReportTypes));
            if (selectedItem == null) { return; }
            this.reportTypeStripDropDown.Show(this.simpleSearchCtrl, 0, this.simpleSearchCtrl.Height, selectedItem, this.simpleSearchCtrl.Width);
        }

        private void OnReportTypeNotifySelectedSave(object sender, EventArgs e)
        {
            UserSampleSearchConfig config = ConfigProvider.ReadConfig<UserSampleSearchConfig>();
            if (null == config) { return; }
            var selectItem = this.reportTypeStripDropDown.CurSearchSet;
            if (selectItem == null) { return; }
            var selectedReportTypes = selectItem.ReportTypes;
            config.ReportTypes = selectedReportTypes;
            if (!config.UpdateConfig(false))
            {
                GenericLogger<TraceLogger>.RecordInfo("SamplesViewBase.OnReportTypeNotifySelectedSave: UpdateConfig failed. ReportTypes is {0}.", selectedReportTypes != null ? string.Join(",", selectedReportTypes) : string.Empty);
            }
        }

        private void OnSearchSetChanged(object sender, SearchSetChangedEventArgs e)
        {
            var config = ConfigProvider.ReadConfig<UserSampleSearchConfig>();
            if (null == config || config.UserSampleSearchType==e.SearchSetType)
            {//没有修改情况下退出保存进程。
                return; 
            }

            var oldSerchType= config.UserSampleSearchType;//表示变化前的搜索类型
            
            config.UserSampleSearchType = e.SearchSetType;
            if (!config.UpdateConfig(false))
            {
                GenericLogger<TraceLogger>.RecordInfo("SamplesViewBase.OnSearchSetChanged: UpdateConfig failed. type is {0}.", e.SearchSetType);
                return;
            }
            var entries = UIHelper.GetSearchSetEntries();
            //修改智能搜索类型操作为
            string paramValue =string.Format("{0}->{1}",entries[oldSerchType].WaterText,entries[e.SearchSetType].WaterText);//"旧类型->新类型"
            ClientServiceOP.Instance.LogService.RecordUserOtherLog(ResManager.GetStrOrId("IDS_INTELLIGENTLY_SEARCH_SET_MODIFY"), paramValue);
        }

        private void OnDisplayMenuChanged(object sender, EventArgs e)
        {
            this.RefreshPartialAudit();
        }
        /// <summary>
        /// 刷新“部分审核”菜单项。
        /// </summary>
        private void RefreshPartialAudit()
        {
            if (sampleCommandBar.CommandItems == null) { return; }

            var item = this.sampleCommandBar.CommandItems.FirstOrDefault(p => p.GetTag<CommandBarItemTag>().Type == MenuItemType.PartialAudit);
            if (item != null) { item.Visible = IsShowPartialAuditMenu(this.ReportsInternal); }
        }
        /// <summary>
        /// 刷新“视图定制”菜单项
        /// </summary>
        /// <param name="curViewType"></param>
        private void RefreshSampleViewCustom(SampleViewType curViewType)
        {
            if (sampleCommandBar.CommandItems == null) { return; }

            var item = this.sampleCommandBar.CommandItems.FirstOrDefault(p => p.GetTag<CommandBarItemTag>().Type == MenuItemType.ViewCustom);
            if (item != null)
            {
                item.Visible = curViewType == SampleViewType.DetailedView ? true : false;
            }
        }

        #region SampleViewConfigChanged
        /// <summary>
        /// On Sample detail view config changed
        /// </summary>
        private void OnSampleViewConfigChanged(object sender, ConfigEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler<ConfigEventArgs>(this.OnSampleViewConfigChanged), sender, e);
                return;
            }

            if (e.ConfigData is ListViewLayoutConfig)
            {
                SetSpliteContainerWidth();
            }
        }
        #endregion SampleViewConfigChanged

        #region SampleTabViewModel
        /// <summary>
        /// 在主界面切换的时候，用户自定义界面和详细界面的样式发生变化.
        /// </summary>
        protected virtual void OnSampleTabChanged(object sender, SampleTabChangedArgs e)
        {
            if (!e.TabChangedTypes.Contains(TabChangedType.Content))
            {
                return;
            }
            this.AjustMenus(this.Reports);
            this.RefreshSamplePlatePanel();
            this.RefreshPrintMenu();
        }
        /// <summary>
        /// 刷新当前的视图面板。
        /// </summary>
        private void RefreshSamplePlatePanel()
        {
            var viewTypeConfig = ConfigProvider.ReadConfig<SampleViewTypeConfig>();
            SampleTabType type = this.Manager.SampleSpecification.CusSampleTabType;
            if (viewTypeConfig == null || !viewTypeConfig.ViewTypeCollection.ContainsKey(type))
            {
                return;
            }
            this.SetSamleView(viewTypeConfig[type] == SampleViewType.DetailedView ? SampleViewType.DetailedView : SampleViewType.ListView);
            this.RefreshSamplesDgv(this);
        }

        private void AjustMenusInternal(List<ReportType> effectiveReports)
        {
            this.AjustMenus(effectiveReports);
        }

        protected virtual void AjustMenus(List<ReportType> effectiveReports)
        {
            if (sampleCommandBar.CommandItems == null || effectiveReports == null)
            {
                return;
            }

            //在追溯界面不支持部分审核
            var partialAuditItem = this.sampleCommandBar.CommandItems.FirstOrDefault(p => p.GetTag<CommandBarItemTag>().Type == MenuItemType.PartialAudit);
            if (partialAuditItem != null)
            {
                partialAuditItem.Visible = IsShowPartialAuditMenu(effectiveReports);
            }

            bool isShowCommonMenu = effectiveReports.Contains(ReportType.BloodRoutine);
            //Show Menu
            var importItem = this.sampleCommandBar.CommandItems.FirstOrDefault(p => p.GetTag<CommandBarItemTag>().Type == MenuItemType.Import);
            if (importItem != null)
            {
                importItem.Visible = isShowCommonMenu && ClientServiceOP.Instance.UserService.Validate(AuthCode.ImportSample);
            }
            var exportItem = this.sampleCommandBar.CommandItems.FirstOrDefault(p => p.GetTag<CommandBarItemTag>().Type == MenuItemType.Export);
            if (exportItem != null)
            {
                exportItem.Visible = isShowCommonMenu;
            }
            var pecformInspectionItem = this.sampleCommandBar.CommandItems.FirstOrDefault(p => p.GetTag<CommandBarItemTag>().Type == MenuItemType.PerformanceVerify);
            if (pecformInspectionItem != null)
            {
                pecformInspectionItem.Visible = isShowCommonMenu && ClientServiceOP.Instance.UserService.Validate(AuthCode.PerformanceVerify);
            }
        }
        /// <summary>
        /// 刷新打印菜单，应用于柜测试信息打印存在与否变化
        /// </summary>
        protected void RefreshPrintMenu()
        {
            if (this.sampleCommandBar.CommandItems == null) { return; }

            var item = this.sampleCommandBar.CommandItems.FirstOrDefault(f => f.GetTag<CommandBarItemTag>().Type == MenuItemType.Print);
            if (item != null)
            {
                CommandMenuItem removeCtrl = item.GetControl<CommandMenuItem>();
                removeCtrl.IsShowAssitStripDropDown = this.IsShowPrintAssitStripDropDown();
            }
        }
        /// <summary>
        /// 刷新通讯菜单，应用于反应类型变化而柜类型无变化
        /// </summary>
        protected void RefreshCommMenu()
        {
            if (this.sampleCommandBar.CommandItems == null) { return; }
            var item = this.sampleCommandBar.CommandItems.FirstOrDefault(f => f.GetTag<CommandBarItemTag>().Type == MenuItemType.Comm);
            if (item != null)
            {
                CommandMenuItem removeCtrl = item.GetControl<CommandMenuItem>();
                removeCtrl.IsShowAssitStripDropDown = this.IsShowCommAssitStripDropDown();
            }
        }
        /// <summary>
        /// 是不是可以效显示“部分审核”菜单。
        /// </summary>
        /// <param name="effectiveReports">有效的报告类型。</param>
        /// <returns></returns>
        private bool IsShowPartialAuditMenu(List<ReportType> effectiveReports)
        {
            bool isShowPartialAudit = false;
            var reportTests = DictionaryServiceOP.ReportTypeTests;
            if (reportTests == null) { return false; }

            foreach (var rType in effectiveReports)
            {
                if (reportTests.ContainsKey(rType) && reportTests[rType].Length > 1)
                {
                    isShowPartialAudit = ClientServiceOP.Instance.ServerConfigService.GetDisplayPartialAudit();
                    break;
                }
            }
            return isShowPartialAudit;
        }
        #endregion SampleViewModel

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            DisplayExtraHelper.Instance.WidthConfigChanged -= OnWidthConfigChanged;
            DisplayConfigHelper.Instance.DisplayMenuChanged -= OnDisplayMenuChanged;
            ConfigProvider.ConfigUpdated -= OnSampleViewConfigChanged;
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.sampleCommandBar = new LabXpertScrollableCommandBar();
            this.topPanel = new MRPanel();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.SampleViewDropDown = new ViewTypeStripDropDown();
            this.SampleViewCustomDropDown = new ViewCustomStripDropDown();
            this.PrintTypeStripDropDown = new PrintTypeStripDropDown();
            this.CommTypeStripDropDown = new CommTypeStripDropDown();
            this.reportTypeStripDropDown = new ReportTypeStripDropDown();
            this.lxmbMenuContainer = new LabXpertMenuBar();
            this.lblAdvancedSearch = new MRPlainButton();
            this.simpleSearchCtrl = new WaterMarkControl();
            this.topPanel.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SampleViewDropDown.SuspendLayout();
            this.SampleViewCustomDropDown.SuspendLayout();
            this.reportTypeStripDropDown.SuspendLayout();
            this.PrintTypeStripDropDown.SuspendLayout();
            this.CommTypeStripDropDown.SuspendLayout();
            this.lxmbMenuContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // sampleCommandBar
            // 
            this.sampleCommandBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.sampleCommandBar.BackColor = Color.FromArgb(57, 94, 133);
            this.sampleCommandBar.Location = new Point(0, 0);
            this.sampleCommandBar.Name = "panelMenu";
            this.sampleCommandBar.Size = new Size(1264, 58);
            this.sampleCommandBar.TabIndex = 9;
            // 
            // topPanel
            // 
            this.topPanel.BackColor = Color.FromArgb(57, 94, 133);
            this.topPanel.Controls.Add(this.sampleCommandBar);
            this.topPanel.Controls.Add(this.lxmbMenuContainer);
            this.topPanel.Dock = DockStyle.Top;
            this.topPanel.Location = new Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new Size(1680, 58);
            this.topPanel.TabIndex = 10;
            // 
            // splitContainer
            // 
            this.splitContainer.FixedPanel = FixedPanel.Panel1;
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new Point(0, 58);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Size = new Size(1680, 769);
            this.splitContainer.SplitterDistance = 395;
            this.splitContainer.TabIndex = 11;
            this.splitContainer.SplitterMoved += new SplitterEventHandler(this.SplitContainerSplitterMoved);
            this.splitContainer.BackColor = Color.FromArgb(57, 94, 133);
            this.splitContainer.SplitterWidth = 2;
            // 
            // SampleViewDropDown
            // 
            this.SampleViewDropDown.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.SampleViewDropDown.Name = "mrContextMenu";
            this.SampleViewDropDown.Size = new Size(118, 150);
            // 
            // SampleViewCustomDropDown
            // 
            this.SampleViewCustomDropDown.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.SampleViewCustomDropDown.Name = "mrContextMenu1";
            this.SampleViewCustomDropDown.Size = new Size(118, 150);
            // 
            // reportTypeStripDropDown
            // 
            this.reportTypeStripDropDown.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.reportTypeStripDropDown.Name = "reportTypeStripDropDown";
            this.reportTypeStripDropDown.Size = new Size(118, 150);
            this.reportTypeStripDropDown.AutoClose = false;
            this.reportTypeStripDropDown.NotifySelectFinished += this.OnReportTypeNotifySelectedSave;
            // 
            // PrintTypeStripDropDown
            // 
            this.PrintTypeStripDropDown.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.PrintTypeStripDropDown.Name = "PrintTypeStripDropDown";
            this.PrintTypeStripDropDown.Size = new Size(118, 150);
            // 
            // CommTypeStripDropDown
            // 
            this.CommTypeStripDropDown.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.CommTypeStripDropDown.Name = "CommTypeStripDropDown";
            this.CommTypeStripDropDown.Size = new Size(118, 150);
            this.CommTypeStripDropDown.BackColor = this.sampleCommandBar.BackColor;
            // 
            // lxmbMenuContainer
            // 
            this.lxmbMenuContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.lxmbMenuContainer.BackColor = Color.FromArgb(94, 138, 184);
            this.lxmbMenuContainer.BorderLineStyle = LabXpertMenuBarPainter.LineStyle.None;
            this.lxmbMenuContainer.Controls.Add(this.lblAdvancedSearch);
            this.lxmbMenuContainer.Controls.Add(this.simpleSearchCtrl);
            this.lxmbMenuContainer.Location = new Point(1270, 0);
            this.lxmbMenuContainer.Name = "lxmbMenuContainer";
            this.lxmbMenuContainer.Radius = 8;
            this.lxmbMenuContainer.RoundStyle = Corners.None;
            this.lxmbMenuContainer.Size = new Size(410, 54);
            this.lxmbMenuContainer.TabIndex = 7;
            // 
            // lblAdvancedSearch
            // 
            this.lblAdvancedSearch.BackColor = Color.Transparent;
            this.lblAdvancedSearch.BackgroundImage = FrequentUseImages.AdvSearchAvaiable;
            this.lblAdvancedSearch.BackgroundImageLayout = ImageLayout.Center;
            this.lblAdvancedSearch.BorderColor = Color.FromArgb(56, 176, 38);
            this.lblAdvancedSearch.ConstHeight = 34;
            this.lblAdvancedSearch.FlatStyle = FlatStyle.Flat;
            this.lblAdvancedSearch.FloatImg = FrequentUseImages.AdvSearchFloat;
            this.lblAdvancedSearch.FocusImg = FrequentUseImages.AdvSearchFocus;
            this.lblAdvancedSearch.Image = null;
            this.lblAdvancedSearch.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblAdvancedSearch.InvalidImg = FrequentUseImages.AdvSearchInvalid;
            this.lblAdvancedSearch.Location = new Point(308, 12);
            this.lblAdvancedSearch.Name = "lblAdvancedSearch";
            this.lblAdvancedSearch.NormalImg = FrequentUseImages.AdvSearchAvaiable;
            this.lblAdvancedSearch.PressedImg = FrequentUseImages.AdvSearchPress;
            this.lblAdvancedSearch.ShowBorder = false;
            this.lblAdvancedSearch.Size = new Size(102, 34);
            this.lblAdvancedSearch.TabIndex = 7;
            this.lblAdvancedSearch.Text = "高级";
            this.lblAdvancedSearch.UseMnemonic = false;
            this.lblAdvancedSearch.UseVisualStyleBackColor = false;
            this.lblAdvancedSearch.Click += new EventHandler(this.OnAdvancedSearchClick);
            // 
            // simpleSearchCtrl
            // 
            this.simpleSearchCtrl.AvaiableImg = FrequentUseImages.SearchTextBox_Available;
            this.simpleSearchCtrl.BackColor = Color.Transparent;
            this.simpleSearchCtrl.BackgroundImage = FrequentUseImages.SearchTextBox_Available;
            this.simpleSearchCtrl.FloatImg = FrequentUseImages.SearchTextBox_Float;
            this.simpleSearchCtrl.FocusImg = FrequentUseImages.SearchTextBox_Focus;
            this.simpleSearchCtrl.InvalidImg = FrequentUseImages.SearchTextBox_Invalid;
            this.simpleSearchCtrl.Location = new Point(1, 12);
            this.simpleSearchCtrl.MaximumSize = new Size(307, 32);
            this.simpleSearchCtrl.MinimumSize = new Size(307, 32);
            this.simpleSearchCtrl.Name = "simpleSearchCtrl";
            this.simpleSearchCtrl.PressImg = FrequentUseImages.SearchTextBox_Press;
            this.simpleSearchCtrl.Size = new Size(307, 32);
            this.simpleSearchCtrl.TabIndex = 9;
            this.simpleSearchCtrl.SearchRequest += new EventHandler<SearchEventArgs>(this.OnSimpleRequest);
            this.simpleSearchCtrl.SearchSetChanged += new EventHandler<SearchSetChangedEventArgs>(this.OnSearchSetChanged);
            this.simpleSearchCtrl.SearchInputBoxClick += new EventHandler<SearchSetChangedEventArgs>(this.OnSimpleSearchBoxClick);
            // 
            // SamplesViewBase
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.topPanel);
            this.Name = "SamplesViewBase";
            this.Size = new Size(1680, 827);
            this.topPanel.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.SampleViewDropDown.ResumeLayout(false);
            this.SampleViewCustomDropDown.ResumeLayout(false);
            this.reportTypeStripDropDown.ResumeLayout(false);
            this.PrintTypeStripDropDown.ResumeLayout(false);
            this.CommTypeStripDropDown.ResumeLayout(false);
            this.lxmbMenuContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
    #endregion Base
}
