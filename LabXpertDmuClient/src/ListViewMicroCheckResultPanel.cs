/*
 * Shows a microscopy check result screen: a parameter result control on top, and below it a
 * white-cell panel and a morphology panel side by side, all given the same sample model. SetModel
 * moves the change and state subscriptions to the new model and passes that model to all three
 * children. A model change refreshes the parameters only while the panel is active, and OnEnter
 * catches up on entry. Leaving requires child validation and both lower panels to agree. Attach
 * and detach pair up the subscription for the white-cell tip event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 显微镜检模块界面
    /// </summary>
    public class ListViewMicroCheckResultPanel : ModulePanel
    {
        #region 成员变量
        /// <summary>
        /// Model whose events this panel is subscribed to; null until SetModel receives one.
        /// </summary>
        ISampleViewModel sampleModel = null;
        private IContainer components = null;
        private MRTableLayoutPanel paramTableLayout;
        private MicroResultControl paramResult;
        private MRTableLayoutPanel wbcTableLayout;
        private MorphologyResultPanel morphologyResultPanel;
        private MicroWbcPanel microWbcPanel;
        #endregion

        #region 构造
        /// <summary>
        /// 构造显微镜检模块界面
        /// </summary>
        public ListViewMicroCheckResultPanel()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because paramResult is created there.
            this.paramResult.ReportTarget = SimpleReportOperateTarget.BloodRoutine;
        }
        #endregion

        #region 公有方法
        /// <summary>
        /// 设置模块界面的Model
        /// </summary>
        /// <param name="model">模块界面的Model</param>
        public void SetModel(ISampleViewModel model)
        {
            // Unsubscribe from the old model first, so replacing it, or passing the same model
            // again, never leaves duplicate or stale handlers.
            if (this.sampleModel != null)
            {
                this.sampleModel.ViewModelChanged -= this.OnSampleModelChanged;
                this.sampleModel.SampleStateChanged -= this.OnSampleStateChanged;
            }
            this.sampleModel = model;
            if (model != null)
            {
                this.sampleModel.ViewModelChanged += this.OnSampleModelChanged;
                this.sampleModel.SampleStateChanged += this.OnSampleStateChanged;
            }
            // Children receive the same value as the panel, null included.
            this.paramResult.SetModel(model);
            this.microWbcPanel.SetModel(model);
            this.morphologyResultPanel.SetModel(model);
        }

        /// <summary>
        /// 判断模块界面是否可以离开
        /// </summary>
        /// <returns>是否可以离开</returns>
        public override bool CanLeave()
        {
            // The checks short-circuit in this order, so a panel's CanLeave is not called once an
            // earlier check fails.
            if (this.ValidateChildren()
                && this.microWbcPanel.CanLeave()
                && this.morphologyResultPanel.CanLeave() )
                return true;
            else
                return false;
        }
        #endregion

        #region 重载
        /// <summary>
        /// 在附加到程序以后执行
        /// </summary>
        protected override void OnAttachApp()
        {
            base.OnAttachApp();
            // Removed again in OnDetachApp; the two must stay paired.
            this.paramResult.NeedTipWbcSeriesPercent += OnNeedTipWbcSeriesPercent;
        }

        /// <summary>
        /// 在从程序中移出以后执行
        /// </summary>
        protected override void OnDetachApp()
        {
            base.OnDetachApp();
            if (this.sampleModel != null)
            {
                this.sampleModel.ViewModelChanged -= this.OnSampleModelChanged;
                this.sampleModel.SampleStateChanged -= this.OnSampleStateChanged;
            }
            this.paramResult.NeedTipWbcSeriesPercent -= OnNeedTipWbcSeriesPercent;
            this.microWbcPanel.UnRegisterEvents();
            this.morphologyResultPanel.UnRegisterEvents();

        }

        /// <summary>
        /// 在显示该用户控件时执行
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            // Changes that arrive while the panel is inactive are skipped in OnSampleModelChanged,
            // so parameters are reloaded here on entry.
            this.paramResult.RefreshParams();
        }
        #endregion

        #region 事件
        /// <summary>
        /// 提示WBC缺少分类细则
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">事件参数</param>
        private void OnNeedTipWbcSeriesPercent(object sender, EventArgs e)
        {
            // Only the visible panel shows the tip.
            if (this.Isactive)
            {
                this.paramResult.TipWbcSeriesPercent();
            }
        }

        /// <summary>
        /// 样本状态发生变化时执行
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">事件参数</param>
        private void OnSampleStateChanged(object sender, EventArgs e)
        {
            if (this.sampleModel != null)
            {
                // A state change is answered by asking the model to rebuild its view data rather
                // than by touching controls here.
                this.sampleModel.ReFreshViewModel();
            }
        }

        /// <summary>
        /// 在模型数据发生改变时执行
        /// </summary>
        /// <param name="sender">调用者</param>
        /// <param name="e">事件参数</param>
        private void OnSampleModelChanged(object sender, EventArgs e)
        {
            if (this.Isactive)
            {
                this.paramResult.RefreshParams();
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing">是否disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 组件设计器生成的代码
        /// <summary>
        /// The outer table gives row 0 a fixed 480 px for paramResult, row 1 a 4 px gap, and row 2
        /// the remaining height for the lower table. In the lower table, microWbcPanel takes column
        /// 0 and morphologyResultPanel column 1, each at 50% width.
        /// </summary>
        private void InitializeComponent()
        {
            this.paramTableLayout = new MRTableLayoutPanel();
            this.paramResult = new MicroResultControl();
            this.wbcTableLayout = new MRTableLayoutPanel();
            this.morphologyResultPanel = new MorphologyResultPanel();
            this.microWbcPanel = new MicroWbcPanel();
            this.paramTableLayout.SuspendLayout();
            this.wbcTableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // paramTableLayout
            // 
            this.paramTableLayout.ColumnCount = 1;
            this.paramTableLayout.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.paramTableLayout.Controls.Add(this.paramResult, 0, 0);
            this.paramTableLayout.Controls.Add(this.wbcTableLayout, 0, 2);
            this.paramTableLayout.Dock = DockStyle.Fill;
            this.paramTableLayout.Location = new Point(3, 0);
            this.paramTableLayout.Padding = new Padding(8);
            this.paramTableLayout.Name = "paramTableLayout";
            this.paramTableLayout.RowCount = 3;
            this.paramTableLayout.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 480F));
            this.paramTableLayout.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
            this.paramTableLayout.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.paramTableLayout.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.paramTableLayout.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.paramTableLayout.Size = new Size(481, 805);
            this.paramTableLayout.TabIndex = 6;
            // 
            // paramResult
            // 
            this.paramResult.BackColor = Color.Transparent;
            this.paramResult.Dock = DockStyle.Fill;
            this.paramResult.Location = new Point(0, 0);
            this.paramResult.Margin = new Padding(0);
            this.paramResult.Name = "paramResult";
            this.paramResult.Size = new Size(481, 480);
            this.paramResult.TabIndex = 5;
            // 
            // wbcTableLayout
            // 
            this.wbcTableLayout.ColumnCount = 2;
            this.wbcTableLayout.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.wbcTableLayout.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.wbcTableLayout.Controls.Add(this.morphologyResultPanel, 1, 0);
            this.wbcTableLayout.Controls.Add(this.microWbcPanel, 0, 0);
            this.wbcTableLayout.Dock = DockStyle.Fill;
            this.wbcTableLayout.Location = new Point(0, 484);
            this.wbcTableLayout.Margin = new Padding(0);
            this.wbcTableLayout.Name = "wbcTableLayout";
            this.wbcTableLayout.RowCount = 1;
            this.wbcTableLayout.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.wbcTableLayout.Size = new Size(481, 321);
            this.wbcTableLayout.TabIndex = 4;
            // 
            // morphologyResultPanel
            // 
            this.morphologyResultPanel.Dock = DockStyle.Fill;
            this.morphologyResultPanel.Location = new Point(242, 2);
            this.morphologyResultPanel.Margin = new Padding(2, 2, 0, 0);
            this.morphologyResultPanel.Name = "morphologyResultPanel";
            this.morphologyResultPanel.Size = new Size(239, 319);
            this.morphologyResultPanel.TabIndex = 2;
            // 
            // microWbcPanel
            // 
            this.microWbcPanel.Dock = DockStyle.Fill;
            this.microWbcPanel.Location = new Point(0, 2);
            this.microWbcPanel.Margin = new Padding(0, 2, 2, 0);
            this.microWbcPanel.Name = "microWbcPanel";
            this.microWbcPanel.Size = new Size(238, 319);
            this.microWbcPanel.TabIndex = 1;
            // 
            // ListViewMicroCheckResultPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.paramTableLayout);
            this.Name = "ListViewMicroCheckResultPanel";
            this.Size = new Size(1200, 820);
            this.paramTableLayout.ResumeLayout(false);
            this.wbcTableLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
