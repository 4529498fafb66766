/*
 * Hosts a parameter result grid inside a table with fixed margins and keeps it in step with a
 * sample view model. The constructor builds the layout, stores the report target and then calls
 * the virtual LoadResultControl, so subclasses can replace the result control and add their own
 * children. SetModel moves the change and state event subscriptions from the old model to the new
 * one. Model changes refresh the grid and the overridable UpdateGraphic only while the panel is
 * active, and OnEnter refreshes regardless, so an inactive panel catches up when it is entered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.LabXpertServices;


namespace LabXpertDmuClient
{
    public class ListViewReportResultPanel : ModulePanel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ListViewReportResultPanel()
            : this(null)
        { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcReportTarget">报告页面类型</param>
        public ListViewReportResultPanel(IReportOperateTarget srcReportTarget)
        {
            // InitializeComponent has to run first because LoadResultControl adds its control to
            // mainLayoutPanel, which exists only afterwards; LoadResultControl is virtual and
            // called from here, so an override runs before a subclass constructor body.
            this.InitializeComponent();
            this.reportTarget = srcReportTarget;
            this.LoadResultControl();
        }

        protected ParamResultControl ParamResult { get; set; }

        protected ISampleViewModel SampleModel
        {
            get { return this.sampleModel; }            
        }

        /// <summary>
        /// Removing a newly created delegate works because it compares equal to the one added for
        /// the same method and target. Passing null detaches the old model and leaves the panel
        /// without one, and the result control receives the same value either way.
        /// </summary>
        public void SetModel(ISampleViewModel model)
        {
          
            if (this.sampleModel != null)
            {
                this.sampleModel.ViewModelChanged -= new EventHandler(this.OnSampleModelChanged);
                this.sampleModel.SampleStateChanged -= new EventHandler(this.OnSampleStateChanged);
            }
            this.sampleModel = model;
            if (model != null)
            {
                this.sampleModel.ViewModelChanged +=new EventHandler(this.OnSampleModelChanged);
                this.sampleModel.SampleStateChanged += new EventHandler(this.OnSampleStateChanged);
            }
            this.ParamResult.SetModel(model);
        }

        protected virtual void LoadResultControl()
        {
            this.ParamResult = new ParamResultControl();
            // The target is the constructor argument, which is null when the parameterless
            // constructor is used.
            this.ParamResult.ReportTarget = this.reportTarget;
            List<string> noEditParams = DictionaryServiceOP.NoCanEditParams;
            this.ParamResult.SetNoEditableParams(noEditParams);
            // Cell (1,1) is the centre of the 3x3 table, inside the 8-pixel and 7-pixel margin
            // rows and columns set up in InitializeComponent.
            this.mainLayoutPanel.Controls.Add(this.ParamResult, 1, 1);
            this.ParamResult.Dock = DockStyle.Fill;
        }

        protected override void OnAttachApp()
        {
            base.OnAttachApp();
            this.ParamResult.NeedTipWbcSeriesPercent += new EventHandler(OnNeedTipWbcSeriesPercent);
        }

        protected override void OnDetachApp()
        {
            base.OnDetachApp();
            if (this.sampleModel != null)
            {
                this.sampleModel.ViewModelChanged -= new EventHandler(this.OnSampleModelChanged);
                this.sampleModel.SampleStateChanged -= new EventHandler(this.OnSampleStateChanged);
            }
            // The model handlers are removed but sampleModel keeps its reference; a later SetModel
            // removes them again, which does nothing for delegates that are no longer subscribed.
            this.ParamResult.NeedTipWbcSeriesPercent -= new EventHandler(OnNeedTipWbcSeriesPercent);  

        }

        /// <summary>
        /// Empty hook called after every grid refresh; subclasses override it to redraw their
        /// graphs.
        /// </summary>
        protected virtual void UpdateGraphic()
        {
       
        }

        protected override void OnEnter()
        {
            base.OnEnter();
            this.DirectRefresh();
        }

        private void DirectRefresh()
        {
            this.ParamResult.RefreshParams();
            this.ReFreshData();
        }


        private void OnSampleModelChanged(object sender, EventArgs e)
        {
            // Changes raised while the panel is inactive are dropped; DirectRefresh from OnEnter
            // makes up for them.
            if (!this.Isactive)
            {
                return;
            }
            this.ParamResult.RefreshParams();
            this.ReFreshData();       
        }

        private void OnSampleStateChanged(object sender, EventArgs e)
        {
            // The null check covers a state change arriving after SetModel(null) has cleared the
            // model.
            if(this.sampleModel != null)
                this.sampleModel.ReFreshViewModel();
        }

        private void OnNeedTipWbcSeriesPercent(object sender, EventArgs e)
        {
            if (!this.Isactive)
            {
                return;
            }
            this.ParamResult.TipWbcSeriesPercent();
        }

        private void ReFreshData()
        {           
            this.UpdateGraphic();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.mainLayoutPanel = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.SuspendLayout();
            // 
            // mainLayoutPanel
            // 
            this.mainLayoutPanel.ColumnCount = 3;
            this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainLayoutPanel.Name = "mainLayoutPanel";
            this.mainLayoutPanel.RowCount = 3;
            this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.mainLayoutPanel.Size = new System.Drawing.Size(496, 683);
            this.mainLayoutPanel.TabIndex = 0;
            // 
            // SimpleReportResultPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mainLayoutPanel);
            this.Name = "SimpleReportResultPanel";
            this.Size = new System.Drawing.Size(496, 683);
            this.ResumeLayout(false);

        }

        #endregion

        protected Quavito.Hematology.PublicControls.MRTableLayoutPanel mainLayoutPanel;
        /// <summary>
        /// 报告页面类型
        /// </summary>
        private IReportOperateTarget reportTarget;
        private ISampleViewModel sampleModel;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;



    }
}
