/*
 * Base class for a sample detail view that hosts child module panels through a SwitchHelper and
 * fills each child with the shared sample and route view models as it is created. It also listens
 * for global size-adjust and analyzer-change notifications. RegisterEvents calls UnRegisterEvents
 * first. That second call detaches, removes and disposes every panel in
 * switchHelper.ItemToModuleDict, so switchHelper must be assigned before either method runs.
 * Models, menu items, layout and size reactions come from derived classes through virtual hooks
 * that are empty here. CanLeave asks the current child panel before falling back to the base rule.
 */
using System;
using System.Windows.Forms;
using LabXpertDmuClient.Properties;
using System.Collections.Generic;
using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.ConfigService;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary> 
    /// 样本明细详细列表基类
    /// </summary>
    public class SampleDetailPlateBase : ModulePanel, IReportOperateTarget
    {
        #region fields

        /// <summary> 报告操作目标对象 </summary>
        protected IReportOperateTarget reportOperateTarget;

        /// <summary> 视图模型 </summary>
        protected ISampleViewModel sampleModel;

        /// <summary> 本机模型 </summary>
        protected IRouteDataViewModel routeModel;

        /// <summary> 视图切换对象 </summary>
        protected SwitchHelper switchHelper;
        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Starts at Report, the same value GetDefaultSelectedItemType returns.
        /// </summary>
        protected TagItemType lastItemType = TagItemType.Report;

        /// <summary>
        /// Passed to SetMenuItems, whose default is SampleSheet.
        /// </summary>
        internal enum ShowType
        {
            WorkSheet,
            SampleSheet
        }
        #endregion

        #region c'tor and ddata binding

        /// <summary>
        /// 构造函数
        /// </summary>
        public SampleDetailPlateBase()
        {
            // Sets font-based autoscaling and a default size of 1274 by 828.
            InitializeComponent();
        }

        /// <summary> 报告 </summary>
        public List<ReportType> Reports
        {
            get
            {
                // When no target is set, each read returns a new empty list, so items added to it
                // are kept nowhere.
                if (reportOperateTarget != null)
                {
                    return reportOperateTarget.Reports;
                }
                
                return new List<ReportType>();
            }
        }

        /// <summary> 设置模型 </summary> 
        /// <param name="model">ISampleViewModel</param>
        public virtual void SetModel(ISampleViewModel model)
        {
        }

        /// <summary> 设置模型 </summary> 
        /// <param name="model">IRouteDataViewModel</param>
        public virtual void SetModel(IRouteDataViewModel model)
        {
        }

        /// <summary>
        /// 反注册事件。
        /// </summary>
        public virtual void UnRegisterEvents()
        {
            // For each hosted panel, the app link is detached and the panel leaves the Controls
            // collection before it is disposed, so this container never keeps a disposed child.
            // The entries stay in the dictionary.
            foreach (var panel in switchHelper.ItemToModuleDict.Values)
            {
                panel.DetachApp();
                this.Controls.Remove(panel);
                panel.Parent = null;
                panel.Dispose();
            }
            // Removing with a new delegate instance works because delegates compare by target and
            // method. Removing a handler that was never added does nothing, which lets
            // RegisterEvents call this method safely first.
            switchHelper.PanelCreated -= new EventHandler<PanelCreatedEventArgs>(OnSwitchHelperPanelCreated);

            // Unhooked here so the singletons no longer call into this panel after teardown.
            SizeHelper.Instance.AdjustSizeChanged -= this.OnInstance_AdjustSizeChanged;
            AnalyzerCfgModel.Instance.AnalyzerChanged -= AnalyzerChanged;
        }


        /// <summary>
        /// 根据当前尺寸变化，调整里面控件的大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnInstance_AdjustSizeChanged(object sender, SizeEventArgs e)
        {


        }

        /// <summary>
        /// 根据尺寸类型调整布局
        /// </summary>
        /// <param name="sizeType"></param>
        /// <param name="tableLayoutPanel"></param>
        protected void AdjustSize(SizeType sizeType, MRTableLayoutPanel tableLayoutPanel)
        {
            // With no table, neither AutoScroll nor docking changes.
            if (tableLayoutPanel == null)
            {
                return;
            }
            // In Small mode the table is undocked and keeps its own size while this panel scrolls.
            // Every other size type docks the table to fill the panel and turns scrolling off.
            if (sizeType == SizeType.Small)
            {
                this.AutoScroll = true;
                tableLayoutPanel.Dock = DockStyle.None;
                return;
            }
            this.AutoScroll = false;
            tableLayoutPanel.Dock = DockStyle.Fill;
        }

        public void RefreshDataModel()
        {
            if (routeModel != null)
            {
                // Does nothing when no route model has been set.
                routeModel.RefreshRouteDataModel();
            }
        }

        /// <summary>
        /// 判断能否离开
        /// </summary>
        
        public override bool CanLeave()
        {
            // A missing or already disposed current panel is skipped. A child that refuses returns
            // false at once, without consulting the base rule.
            if (switchHelper.CurrentPanel != null && !switchHelper.CurrentPanel.IsDisposed)
            {
                if (!switchHelper.CurrentPanel.CanLeave())
                {
                    return false;
                }
            }
            
            return base.CanLeave();
        }

        /// <summary>
        /// 设置菜单项
        /// </summary>
        internal virtual void SetMenuItems(List<TagItemType> list = null,
            TagItemType curItemType = TagItemType.Report, ShowType showType = ShowType.SampleSheet)
        { 
        }

        /// <summary>
        /// Empty hook for derived classes to lay out the selected module.
        /// </summary>
        internal virtual void LayoutCurrentModule()
        {
        }

        /// <summary>
        /// 调整

        /// </summary>
        /// <param name="itemType"></param>
        internal virtual void SetCurrentModule(TagItemType itemType)
        {
        }

        /// <summary>
        /// set default selected module
        /// </summary>
        /// <returns></returns>
        public virtual TagItemType GetDefaultSelectedItemType()
        {
            // Derived classes may choose a different tab to select first.
            return TagItemType.Report;
        }

        /// <summary>
        /// set menuItems by AmDetailSetting.Tabs 
        /// AmDetailSetting has loaded before login
        /// </summary>
        public virtual void SetDetailPlateMenuItems()
        {
            
        }

        /// <summary>
        /// 注册事件。 
        /// </summary>
        internal virtual void RegisterEvents()
        {
            // Clears earlier subscriptions so repeated calls do not stack handlers. It also
            // disposes any child panels created so far.
            UnRegisterEvents();

            // Every panel the helper creates from now on gets its models through SetModuleModel.
            switchHelper.PanelCreated += new EventHandler<PanelCreatedEventArgs>(OnSwitchHelperPanelCreated);

            // Size and analyzer changes reach the virtual handlers that derived classes override.
            SizeHelper.Instance.AdjustSizeChanged += new EventHandler<SizeEventArgs>(OnInstance_AdjustSizeChanged);
            AnalyzerCfgModel.Instance.AnalyzerChanged += AnalyzerChanged;
        }

        /// <summary>
        /// 销售模式切换
        /// </summary>
        protected virtual void AnalyzerChanged(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// 设置模块模型
        /// </summary>
        /// <param name="panel"></param>
        protected void SetModuleModel(ModulePanel panel)
        {
            // Null or disposed panels are ignored. Each known panel type is matched with an "as"
            // cast, and the checks are independent ifs, so a panel that is an instance of more
            // than one listed type gets SetModel from each match. Panels of other types receive
            // nothing.
            if (panel != null && !panel.IsDisposed)
            {
                PatientInfoPanel piModule = panel as PatientInfoPanel;
                ReportResultPanel rrModule = panel as ReportResultPanel;
                A1cReportResultPanel arrModule = panel as A1cReportResultPanel;
                RepeatResultPanel repeatResultPanel = panel as RepeatResultPanel;
                HistoryTrendPanel historyTrendPanel = panel as HistoryTrendPanel;
                MicroCheckResultPanel microCheckResultView = panel as MicroCheckResultPanel;
                QFlagPanel qflagModule = panel as QFlagPanel;
                ListViewReportResultPanel listViewReportModule = panel as ListViewReportResultPanel;
                ListViewRepeatResultPanel listViewRepeatModule = panel as ListViewRepeatResultPanel;
                RuleRecordPanel ruleRecordModule = panel as RuleRecordPanel;
                GraphPanel histogramModule = panel as GraphPanel;
                ListViewMicroCheckResultPanel listViewMicroCheckResultPanel = panel as ListViewMicroCheckResultPanel;
                ListViewA1cReportResultPanel listViewA1CReportResultPanel = panel as ListViewA1cReportResultPanel;
                ScanResultPanel scanResultPanel = panel as ScanResultPanel;
                CellaVisionScanResultPanel cellavisionScanResultPanel = panel as CellaVisionScanResultPanel;

                // Only ReportResultPanel, A1cReportResultPanel, MicroCheckResultPanel,
                // RuleRecordPanel and GraphPanel also get routeModel. The rest get sampleModel
                // alone. The current field values are passed as they are, even when null.
                if (piModule != null)
                {
                    piModule.SetModel(sampleModel);
                }
                if (rrModule != null)
                {
                    rrModule.SetModel(sampleModel);
                    rrModule.SetModel(routeModel);
                }
                if (arrModule != null)
                {
                    arrModule.SetModel(sampleModel);
                    arrModule.SetModel(routeModel);
                }
                if (repeatResultPanel != null)
                {
                    repeatResultPanel.SetModel(sampleModel);
                }
                if (historyTrendPanel != null)
                {
                    historyTrendPanel.SetModel(sampleModel);
                }
                if (microCheckResultView != null)
                {
                    microCheckResultView.SetModel(sampleModel);
                    microCheckResultView.SetModel(routeModel);
                }
                if (qflagModule != null)
                {
                    qflagModule.SetModel(sampleModel);
                }
                if (listViewReportModule != null)
                {
                    listViewReportModule.SetModel(sampleModel);
                }
                if (listViewRepeatModule != null)
                {
                    listViewRepeatModule.SetModel(sampleModel);
                }
                if (ruleRecordModule != null)
                {
                    ruleRecordModule.SetModel(sampleModel);
                    ruleRecordModule.SetModel(routeModel);
                }
                if (histogramModule != null)
                {
                    histogramModule.SetModel(sampleModel);
                    histogramModule.SetModel(routeModel);
                }
                if (listViewMicroCheckResultPanel != null)
                {
                    listViewMicroCheckResultPanel.SetModel(sampleModel);
                }
                if (listViewA1CReportResultPanel != null)
                {
                    listViewA1CReportResultPanel.SetModel(sampleModel);
                }
                if (scanResultPanel != null)
                {
                    scanResultPanel.SetModel(sampleModel);
                }
                if (cellavisionScanResultPanel != null)
                {
                    cellavisionScanResultPanel.SetModel(sampleModel);
                }
            }
        }

        #region event

        /// <summary>
        /// Routes each newly created child panel into SetModuleModel.
        /// </summary>
        private void OnSwitchHelperPanelCreated(object sender, PanelCreatedEventArgs e)
        {
            SetModuleModel(e.Panel);
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components, then lets the base class dispose the control tree.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        

        #endregion

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SampleDetailPlateBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SampleDetailPlateBase";
            this.Size = new System.Drawing.Size(1274, 828);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
