/*
 * A modal dialog shows the progress of an IMsgProgressModel. Show subscribes to the model's
 * ValueChanged and Closed events under the model's SyncObj lock. It then copies the range, current
 * value, message and caption into the controls and blocks in ShowDialog. ValueChanged refreshes
 * the bar and label on the UI thread, and Closed unsubscribes and disposes the form, which ends
 * the dialog. The cancel button is visible only when the model allows it, and it forwards to
 * MsgReporter.Instance.CancelWork. Subscriptions are dropped on a repeat Show, on close, on
 * ObjectDisposedException and in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 通用进度显示窗口 
    /// </summary>
    public class CommonProgressForm : MRFormFoundation
    {
        #region 成员/属性

        private System.ComponentModel.IContainer components;
        private MRProgressBar pgsProgress;
        private MRButton btnCancel;
        private MRLabel lbInfo;
        private IMsgProgressModel model;
        #endregion
        #region 重写成员

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing before the components are disposed stops the model from raising events
            // into a form whose controls are gone.
            UnregisteEvents();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region "控件事件"

        /// <summary>
        /// This does not close the form. The form is disposed only through OnModelClosed or
        /// Dispose.
        /// </summary>
        private void OnBtnCancel_Click(object sender, EventArgs e)
        {
            if (model != null)
            {
                MsgReporter.Instance.CancelWork(model);
            }
        }
        #endregion

        #region 普通函数

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonProgressForm));
            this.pgsProgress = new Quavito.Hematology.PublicControls.MRProgressBar();
            this.btnCancel = new Quavito.Hematology.PublicControls.MRButton();
            this.lbInfo = new Quavito.Hematology.PublicControls.MRLabel();
            this.SuspendLayout();
            // 
            // pgsProgress
            // 
            this.pgsProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pgsProgress.Location = new System.Drawing.Point(12, 66);
            this.pgsProgress.Name = "pgsProgress";
            this.pgsProgress.Size = new System.Drawing.Size(457, 23);
            this.pgsProgress.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.AutoSize = true;
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnCancel.ConstHeight = 34;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Image = null;
            this.btnCancel.Location = new System.Drawing.Point(373, 79);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(97, 34);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.OnBtnCancel_Click);
            // 
            // lbInfo
            // 
            this.lbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbInfo.AutoEllipsis = true;
            this.lbInfo.BackColor = System.Drawing.Color.Transparent;
            this.lbInfo.Identifier = null;
            this.lbInfo.Image = null;
            this.lbInfo.Location = new System.Drawing.Point(15, 39);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.PageRepeatPrint = false;
            this.lbInfo.PrintId = null;
            this.lbInfo.Size = new System.Drawing.Size(454, 21);
            this.lbInfo.TabIndex = 4;
            this.lbInfo.UseMnemonic = false;
            // 
            // CommonProgressForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(481, 120);
            this.ControlBox = false;
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pgsProgress);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommonProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Controls.SetChildIndex(this.pgsProgress, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lbInfo, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 通用进度显示窗口的新实例
        /// </summary>
        public CommonProgressForm()
        {
            InitializeComponent();
        }
        #endregion

        #region 公共方法
        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();

            // The button text is set after base localization, and ResizeForm runs afterwards so
            // the height is computed from the final layout.
            this.btnCancel.Text = ControlResManager.GetStrOrId("IDS_DEBUG_CONT_CANNEL");

            ResizeForm();
        }

        /// <summary>
        /// 根据指定的消息模型显示进度条
        /// </summary>
        /// <param name="owner">窗口关联的所有者控制</param>
        /// <param name="srcmodel">消息模型</param>
        /// <remarks>srcmodel不能为null</remarks>
        public void Show(IWin32Window owner, IMsgProgressModel srcmodel)
        {
            if (srcmodel == null)
            {
                throw new ArgumentNullException("srcmodel");
            }

            #region "注销事件"
            // If the same form is shown again, the previous model's handlers are removed first, so
            // the form never listens to two models.
            UnregisteEvents();
            #endregion

            this.model = srcmodel;
            #region "注册接收"
            // Holding model.SyncObj makes the disposal check and the subscription one step with
            // respect to any other code holding that lock.
            lock (model.SyncObj)
            {
                // 确保窗体已经创建,以便UI能够收到更新消息
                if (this.IsDisposed || model.IsDisposed)
                {
                    // The dialog is not shown, but the model field still refers to the disposed
                    // model.
                    return;
                }
                if (!this.IsHandleCreated)
                {
                    // InvokeRequired and BeginInvoke in the handlers depend on a window handle
                    // existing, even for events that arrive before ShowDialog.
                    this.CreateControl();
                }
                // 订阅数据改变事件,当有新的数据或状态产生且自己还未接收时接收
                model.ValueChanged += OnModelValueChanged;
                model.Closed += OnModelClosed;
            }
            #endregion
            
            #region "显示"
            try
            {
                // These values are copied only once. Later updates refresh only CurValue and
                // FmtMsg.
                this.btnCancel.Visible = model.UserCanCancel;
                this.pgsProgress.Step = 1;
                this.pgsProgress.Maximum = model.MaxValue;
                this.pgsProgress.Minimum = model.MinValue;
                this.pgsProgress.Value = model.CurValue;
                // Marquee style is used when the model reports no valid range, so the bar animates
                // instead of showing a value.
                this.pgsProgress.Style = model.IsRangeValid ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee;
                this.lbInfo.Visible = true;
                this.lbInfo.Text = model.FmtMsg;
                this.Text = model.Caption;

                // This blocks until the form closes. OnModelClosed disposing the form is what ends
                // it.
                ShowDialog(owner);
            } 
            catch (ObjectDisposedException)
            {
                // The form or model was disposed before or during display, so the subscriptions
                // are dropped and Show returns quietly.
                UnregisteEvents();
            }
            #endregion
        }

        #endregion

        #region 辅助数

        /// <summary>
        /// 重新调整窗口的布局
        /// </summary>
        /// <remarks>
        /// 目前实现为，仅调整窗口的高度以适应控件内容
        /// </remarks>
        private void ResizeForm()
        {
            // Layout is forced first so that the anchored controls report current positions.
            PerformLayout();

            // With the designer sizes, the bar bottom is 66+23=89, so the target is 95. The button
            // top is 79, so the height grows by 16. Because the button is bottom-anchored, it
            // moves down 16 to sit 6 pixels under the bar.
            int heightControl = pgsProgress.Bottom + 6;
            int deltaHeight = heightControl - this.btnCancel.Top;
            this.Height += deltaHeight;
        }

        #endregion

        #region 辅助函数

        private void UnregisteEvents()
        {
            if (model != null)
            {
                model.ValueChanged -= OnModelValueChanged;
                model.Closed -= OnModelClosed;
            }
        }
        private void OnModelClosed(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // The handler re-posts itself to the UI thread. If posting fails, it falls through
                // and closes on the calling thread.
                if (SwitchThreadWrapper.TryBeginInvoke(this, 
                    () => OnModelClosed(sender, e)))
                {
                    return;
                }
            }

            UnregisteEvents();
            if (!IsDisposed)
            {
                // Disposing the form ends ShowDialog in Show.
                Dispose();
            }
        }
        private void OnModelValueChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Unlike OnModelClosed, a failed post here simply drops the update.
                SwitchThreadWrapper.TryBeginInvoke(this, () => OnModelValueChanged(sender, e));
                return;
            }

            // Values are read from the model when the post runs, so several queued posts all show
            // the latest state.
            pgsProgress.Value = model.CurValue;
            lbInfo.Text = model.FmtMsg;
            // Refresh repaints immediately instead of waiting for the next idle paint.
            this.Refresh();
        }

        #endregion

    }
}
