/*
 * Shows two stacked, expandable text boxes separated by a draggable splitter: the top box shows
 * the specialist prompt and the bottom box shows the rule history. The prompt text comes from a
 * sample view model via UIHelper.GetSpecialistPrompt, and the history comes from a route view
 * model via UIHelper.FormatRouteRuleHistory. Both models are attached through the SetModel
 * overloads, which move the change-event subscriptions from the old model to the new one. The top
 * box's height is saved in ListViewLayoutConfig.ExpertHintSplitHeight when the splitter is
 * released, and it is applied again on entry and on config updates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quavito.Hematology.Utility;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.PublicControls;

using RouteDataModel = Quavito.Hematology.Applications.RouteDataModel;
namespace LabXpertDmuClient
{
    /// <summary>
    /// 页面 实验室Expert 信息
    /// </summary>
    public class RuleRecordPanel : Quavito.Hematology.PublicControls.ModulePanel
    {
        private System.ComponentModel.IContainer components;
        private Quavito.Hematology.PublicControls.MRTableLayoutPanel mainTableLayoutPanel;
        private Quavito.Hematology.PublicControls.MRPanel hintPanel;
        private Quavito.Hematology.PublicControls.MRSpliterLable expertHintSplitter;
        private ExpandBox expandBoxRecord;
        private ExpandBox expandBoxSpecialistPrompt;

        /// <summary>
        /// 构造方法
        /// </summary>
        public RuleRecordPanel()
        {
            // The ConfigUpdated subscription made here is removed in Dispose, so a disposed panel
            // stops receiving config callbacks.
            InitializeComponent();

            //注册配置更新事件
            ConfigProvider.ConfigUpdated += OnListViewConfigChanged;
        }

        /// <summary>
        /// Replaces the designer's placeholder titles with localized strings after the base class
        /// has loaded its own texts.
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            expandBoxRecord.Title = ResManager.GetString("IDS_TITLE_RULE_HISTORY");
            expandBoxSpecialistPrompt.Title = ResManager.GetString("IDS_TITLE_SPECILIST_TIPS");
        }

        private ISampleViewModel sampleModel;
        private IRouteDataViewModel routeModel;
        /// <summary>
        /// Unsubscribes from the old model before replacing it, so that model no longer drives this
        /// panel. A non-null model does not refresh the text at once; the text updates on its next
        /// change while the panel is active, or on OnEnter. A null model clears the prompt.
        /// </summary>
        public void SetModel(ISampleViewModel model)
        {
            if (this.sampleModel != null)
            {
                this.sampleModel.ViewModelChanged -= OnSampleModelChanged;
                this.sampleModel.SampleStateChanged -= OnSampleStateChanged;
            }

            this.sampleModel = model;

            if (model != null)
            {
                this.sampleModel.ViewModelChanged += OnSampleModelChanged;
                this.sampleModel.SampleStateChanged += OnSampleStateChanged;
            }
            else
            {
                this.UpdateSpecialistPrompt(string.Empty);
            }
        }

        /// <summary>
        /// Unlike the sample overload, this one always refreshes the history immediately; with a
        /// null model the history ends up empty.
        /// </summary>
        public void SetModel(IRouteDataViewModel model)
        {
            if (this.routeModel != null)
            {
                this.routeModel.ViewModelChanged -= OnRouteModelChanged;
            }

            if (model != null)
            {
                this.routeModel = model;
                this.routeModel.ViewModelChanged += OnRouteModelChanged;
            }
            else
            {
                this.routeModel = null;
                this.UpdateRuleRecord(string.Empty);
            }

            this.RefreshRouteModel();
        }

        /// <summary>
        /// 布局面板控件
        /// </summary>
        public void LayoutPanel()
        {
            // Only the top box gets a fixed height, taken from the saved config; the splitter and
            // the history box are passed without sizes in the layout call below.
            ListViewLayoutConfig cfg = ConfigProvider.ReadConfig<ListViewLayoutConfig>();
            int specialistHintSplitHeight = cfg.ExpertHintSplitHeight;

            Dictionary<Control, int> ruleRecordRegionCtrlSizesList = new Dictionary<Control, int>()
            {
                { expandBoxSpecialistPrompt, specialistHintSplitHeight },
            };

            LayoutHintRegionPanel(ruleRecordRegionCtrlSizesList);
        }

        protected override void OnEnter()
        {
            base.OnEnter();

            // The data is refreshed before the layout is applied.
            DirectRefresh();

            LayoutPanel();
        }

        private void DirectRefresh()
        {
            this.ReFreshData();
        }

        private void OnSampleModelChanged(object sender, EventArgs e)
        {
            // While the panel is inactive, changes are skipped; OnEnter catches up through
            // DirectRefresh.
            if (this.Isactive)
            {
                this.ReFreshData();
            }
        }

        private void OnSampleStateChanged(object sender, EventArgs e)
        {
            if (sampleModel != null)
            {
                // Only asks the model to rebuild its data; the prompt text itself changes only
                // through ReFreshData.
                sampleModel.ReFreshViewModel();
            }
        }

        private void OnRouteModelChanged(object sender, EventArgs e)
        {
            // Runs whether or not the panel is active, unlike the sample-model handler.
            this.RefreshRouteModel();
        }

        /// <summary>
        /// 布局提示区域面板
        /// </summary>
        /// <param name="ruleRecordRegionCtrlSizesList"></param>
        public void LayoutHintRegionPanel(Dictionary<Control, int> ruleRecordRegionCtrlSizesList)
        {
            // Top-to-bottom order, matching the designer positions: prompt at y 0, splitter at
            // 371, history at 379.
            List<Control> ctrlOrders = new List<Control>()
            {
                this.expandBoxSpecialistPrompt,
                this.expertHintSplitter,
                this.expandBoxRecord,
            };

            LayoutHelper.LayoutVeritalSplitLablePanel(this.hintPanel, ctrlOrders, ruleRecordRegionCtrlSizesList);
        }

        private void ReFreshData()
        {
            // Stays empty when there is no model or view model, so stale text from an earlier
            // sample is cleared.
            string specialistPrompt = string.Empty;
            if (this.sampleModel != null && sampleModel.ViewModel != null)
            {
                SampleModelDto sample = sampleModel.ViewModel;
                specialistPrompt = UIHelper.GetSpecialistPrompt(sample);
            }
            this.UpdateSpecialistPrompt(specialistPrompt);
        }

        private void UpdateSpecialistPrompt(string specialistPrompt)
        {
            expandBoxSpecialistPrompt.Msg = specialistPrompt;
        }

        private void UpdateRuleRecord(string ruleRecord)
        {
            expandBoxRecord.Msg = ruleRecord;
        }

        private void RefreshRouteModel()
        {
            StringBuilder ruleRecord = new StringBuilder();
            if (routeModel != null && routeModel.ViewModel != null)
            {
                RouteDataModel data = routeModel.ViewModel;
                ruleRecord.Append(UIHelper.FormatRouteRuleHistory(data));
            }

            this.UpdateRuleRecord(ruleRecord.ToString());
        }

        /// <summary>
        /// 上下滑动窗口中的分隔条事件，用于改变上下两部分区域的高度
        /// 松开鼠标按键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void expertHintSplitter_SpliterLableMoved(object sender, Quavito.Hematology.PublicControls.SplitterLableEventArgs e)
        {
            // An empty size map gives no fixed heights, unlike LayoutPanel; the top box's height
            // after this layout is what gets saved.
            Dictionary<Control, int> ruleRecordRegionCtrlSizesList = new Dictionary<Control, int>();

            //重新布局
            LayoutHintRegionPanel(ruleRecordRegionCtrlSizesList);

            //保存新布局
            ListViewLayoutConfig cfg = ConfigProvider.ReadConfig<ListViewLayoutConfig>();
            cfg.ExpertHintSplitHeight = this.expandBoxSpecialistPrompt.Height;
            cfg.UpdateConfig(false);
        }

        /// <summary>
        /// 上下滑动窗口中的分隔条事件，用于改变上下两部分区域的高度
        /// 按下鼠标按键并移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void expertHintSplitter_SpliterLableMoving(object sender, Quavito.Hematology.PublicControls.SplitterLableEventArgs e)
        {
            // The position returned by the helper replaces the proposed drag position.
            e.SplitterPos = LayoutHelper.AdjustVeritalSplitLable(this.hintPanel, this.expandBoxSpecialistPrompt, this.expandBoxRecord, this.expertHintSplitter, e.SplitterPos);
        }

        private void OnListViewConfigChanged(object sender, ConfigEventArgs e)
        {
            // The event may arrive on a non-UI thread, so the same handler is re-posted
            // asynchronously to the control's thread.
            if (base.InvokeRequired)
            {
                base.BeginInvoke(new EventHandler<ConfigEventArgs>(OnListViewConfigChanged), sender, e);
            }
            else
            {
                // Only SampleListViews config data triggers a relayout; other config updates are
                // ignored.
                if (e.ConfigData is SampleListViews)
                {
                    LayoutPanel();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            //释放挂接的事件
            ConfigProvider.ConfigUpdated -= OnListViewConfigChanged;

            base.Dispose(disposing);
        }

        /// <summary>
        /// A 3-by-3 table puts the hint panel in the centre cell, with 8-pixel borders except for a
        /// 7-pixel bottom row; inside it, the heights 371 + 8 + 452 add up to the hint panel's 831.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTableLayoutPanel = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.hintPanel = new Quavito.Hematology.PublicControls.MRPanel();
            this.expandBoxSpecialistPrompt = new LabXpertDmuClient.ExpandBox();
            this.expandBoxRecord = new LabXpertDmuClient.ExpandBox();
            this.expertHintSplitter = new Quavito.Hematology.PublicControls.MRSpliterLable();
            this.mainTableLayoutPanel.SuspendLayout();
            this.hintPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.ColumnCount = 3;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayoutPanel.Controls.Add(this.hintPanel, 1, 1);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 3;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(480, 846);
            this.mainTableLayoutPanel.TabIndex = 0;
            // 
            // hintPanel
            // 
            this.hintPanel.Controls.Add(this.expandBoxSpecialistPrompt);
            this.hintPanel.Controls.Add(this.expandBoxRecord);
            this.hintPanel.Controls.Add(this.expertHintSplitter);
            this.hintPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hintPanel.Location = new System.Drawing.Point(8, 8);
            this.hintPanel.Margin = new System.Windows.Forms.Padding(0);
            this.hintPanel.Name = "hintPanel";
            this.hintPanel.Size = new System.Drawing.Size(464, 831);
            this.hintPanel.TabIndex = 1;
            // 
            // expandBoxSpecialistPrompt
            // 
            this.expandBoxSpecialistPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.expandBoxSpecialistPrompt.BackColor = System.Drawing.Color.Transparent;
            this.expandBoxSpecialistPrompt.IsShowEdit = false;
            this.expandBoxSpecialistPrompt.Location = new System.Drawing.Point(0, 0);
            this.expandBoxSpecialistPrompt.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxSpecialistPrompt.Msg = "";
            this.expandBoxSpecialistPrompt.Name = "expandBoxSpecialistPrompt";
            this.expandBoxSpecialistPrompt.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxSpecialistPrompt.Size = new System.Drawing.Size(462, 371);
            this.expandBoxSpecialistPrompt.TabIndex = 7;
            this.expandBoxSpecialistPrompt.Title = "#专家提示";
            // 
            // expandBoxRecord
            // 
            this.expandBoxRecord.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expandBoxRecord.BackColor = System.Drawing.Color.Transparent;
            this.expandBoxRecord.IsShowEdit = false;
            this.expandBoxRecord.Location = new System.Drawing.Point(0, 379);
            this.expandBoxRecord.Margin = new System.Windows.Forms.Padding(0);
            this.expandBoxRecord.Msg = "";
            this.expandBoxRecord.Name = "expandBoxRecord";
            this.expandBoxRecord.Padding = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.expandBoxRecord.Size = new System.Drawing.Size(464, 452);
            this.expandBoxRecord.TabIndex = 6;
            this.expandBoxRecord.Title = "#规则记录";
            // 
            // expertHintSplitter
            // 
            this.expertHintSplitter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.expertHintSplitter.Location = new System.Drawing.Point(0, 371);
            this.expertHintSplitter.Margin = new System.Windows.Forms.Padding(0);
            this.expertHintSplitter.Name = "expertHintSplitter";
            this.expertHintSplitter.Size = new System.Drawing.Size(464, 8);
            this.expertHintSplitter.TabIndex = 1;
            this.expertHintSplitter.SpliterLableMoved += new Quavito.Hematology.PublicControls.MRSpliterLable.SplitterLableEventHandler(this.expertHintSplitter_SpliterLableMoved);
            this.expertHintSplitter.SpliterLableMoving += new Quavito.Hematology.PublicControls.MRSpliterLable.SplitterLableEventHandler(this.expertHintSplitter_SpliterLableMoving);
            // 
            // RuleRecordPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "RuleRecordPanel";
            this.Size = new System.Drawing.Size(480, 846);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.hintPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
