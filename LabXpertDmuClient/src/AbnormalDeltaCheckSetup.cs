/*
 * Provides a settings page for delta checks that places two child editors side by side, one for
 * parameters in mrGroupBox1 (left column, 55%) and one for alerts in mrGroupBox2 (right column,
 * 45%). It forwards every SetupBase operation to both children. The constructor builds the layout,
 * parents each child into its group box and hands it the supported parameter or alert list.
 * SetData splits a DeltaCheckModels object between the two children, and GetData rebuilds one from
 * their arrays.
 */
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Quavito.Hematology.PublicControls;
    using System.Windows.Forms;

    using Quavito.Hematology.LabXpertServices;

    /// <summary>
    /// 异常DeltaCheck设置
    /// </summary>
    public class AbnormalDeltaCheckSetup : SetupBase
    {
        /// <summary>
        /// 声明用到的设置页面
        /// </summary>
        private ParamDeltaCheckSetup paramDeltaCheckSetup;
        /// <summary>
        /// Docked into mrGroupBox2, the right-hand column of the table layout, while
        /// paramDeltaCheckSetup fills mrGroupBox1 on the left.
        /// </summary>
        private AlertDeltaCheckSetup alertDeltaCheckSetup;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;
        private MRTableLayoutPanel mrTableLayoutPanel1;
        private MRGroupBox mrGroupBox2;
        private MRGroupBox mrGroupBox1;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="srcSupportParameters"> 原始参数列表</param>
        /// <param name="srcSupportAlerts">原始报警信息列表</param>
        public AbnormalDeltaCheckSetup(Dictionary<RuleParamGroup, string[]> srcSupportParameters, Dictionary<RuleAlertGroup, AbnormalAlert[]> srcSupportAlerts)
        {
            // Must run first, because the group boxes and table layout used as parents and styled
            // below are created here.
            this.InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;

            // 实例化各控件
            paramDeltaCheckSetup = new ParamDeltaCheckSetup();
            paramDeltaCheckSetup.Parent = mrGroupBox1;
            paramDeltaCheckSetup.Dock = DockStyle.Fill;

            alertDeltaCheckSetup = new AlertDeltaCheckSetup();
            alertDeltaCheckSetup.Dock = DockStyle.Fill;
            alertDeltaCheckSetup.Parent = mrGroupBox2;

            // Replaces the SystemColors.Control background set in InitializeComponent with this
            // control's own background colour.
            mrTableLayoutPanel1.BackColor = this.BackColor;

            // 初始化功能参数
            this.paramDeltaCheckSetup.SetSupportParamters(srcSupportParameters);
            // The supported lists are given once, at construction; the saved models come later
            // through SetData.
            this.alertDeltaCheckSetup.SetSupportAlerts(srcSupportAlerts);
        }

        /// <summary>
        /// 按钮事件
        /// </summary>
        public EventHandler OnBtnCfg { get; set; }

        /// <summary>
        /// 加载控件文本
        /// </summary>
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();            
            
            this.mrGroupBox1.Text = ResManager.GetStrOrId("IDS_SET_PARAM_DELTACHECK");
            this.mrGroupBox2.Text = ResManager.GetStrOrId("IDS_SET_ALERT_DELTACHECK");
        }

        /// <summary>
        /// 离开
        /// </summary>
        /// <returns></returns>
        public override bool CanLeave()
        {
            // The && stops early: if the parameter page refuses to leave, the alert page's
            // CanLeave is not called at all.
            if (this.paramDeltaCheckSetup.CanLeave()
                && this.alertDeltaCheckSetup.CanLeave())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// The argument is cast to DeltaCheckModels twice. Any other type throws
        /// InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        public override void SetData(object data)
        {
            this.paramDeltaCheckSetup.SetData(((DeltaCheckModels)data).ParamDeltaCheckModels);
            this.alertDeltaCheckSetup.SetData(((DeltaCheckModels)data).AlertDeltaCheckModels);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        public override object GetData()
        {
            // 功能获取数据前触发更改数据完成事件,使详细配置的数据更改已经被及时更新；
            this.alertDeltaCheckSetup.SaveDataGridViewData();
            // Each child's GetData result is cast to a typed array and copied into a new List. A
            // null result would make the List constructor throw.
            return new DeltaCheckModels
            {
                ParamDeltaCheckModels = new List<ParamDeltaCheckModel>((ParamDeltaCheckModel[])this.paramDeltaCheckSetup.GetData()),
                AlertDeltaCheckModels = new List<AlertDeltaCheckModel>((AlertDeltaCheckModel[])this.alertDeltaCheckSetup.GetData())
            };
        }

        public override void SetReadonly(bool isReadonly)
        {
           // The same flag goes to both children, so the two halves of the page are never in
           // different read-only states.
           this.paramDeltaCheckSetup.SetReadonly(isReadonly);
           this.alertDeltaCheckSetup.SetReadonly(isReadonly);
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.mrTableLayoutPanel1 = new Quavito.Hematology.PublicControls.MRTableLayoutPanel();
            this.mrGroupBox2 = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.mrGroupBox1 = new Quavito.Hematology.PublicControls.MRGroupBox();
            this.mrTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mrTableLayoutPanel1
            // 
            this.mrTableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.mrTableLayoutPanel1.ColumnCount = 2;
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.mrTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.mrTableLayoutPanel1.Controls.Add(mrGroupBox2, 1, 0);
            this.mrTableLayoutPanel1.Controls.Add(mrGroupBox1, 0, 0);
            this.mrTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.mrTableLayoutPanel1.Name = "mrTableLayoutPanel1";
            this.mrTableLayoutPanel1.RowCount = 1;
            this.mrTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mrTableLayoutPanel1.Size = new System.Drawing.Size(849, 658);
            this.mrTableLayoutPanel1.TabIndex = 0;
            // 
            // mrGroupBox2
            // 
            this.mrGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.mrGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrGroupBox2.Location = new System.Drawing.Point(469, 3);
            this.mrGroupBox2.Name = "mrGroupBox2";
            this.mrGroupBox2.Size = new System.Drawing.Size(377, 612);
            this.mrGroupBox2.TabIndex = 5;
            this.mrGroupBox2.TabStop = false;
            this.mrGroupBox2.Text = "报警DeltaCheck";
            // 
            // mrGroupBox1
            // 
            this.mrGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.mrGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrGroupBox1.Location = new System.Drawing.Point(3, 3);
            this.mrGroupBox1.Name = "mrGroupBox1";
            this.mrGroupBox1.Size = new System.Drawing.Size(460, 612);
            this.mrGroupBox1.TabIndex = 4;
            this.mrGroupBox1.TabStop = false;
            this.mrGroupBox1.Text = "参数DeltaCheck";
            // 
            // AbnormalDeltaCheckSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.mrTableLayoutPanel1);
            this.Name = "AbnormalDeltaCheckSetup";
            this.Size = new System.Drawing.Size(849, 658);
            this.mrTableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
