/*
 * Shows one progress model as a label, a progress bar and a link. The constructor reads the
 * model's caption, range and current value. It subscribes to the model's ValueChanged event, and
 * the handler moves each update onto the control's thread before refreshing the bar value and
 * tooltips. The link starts out calling MsgReporter to cancel the model's work. After
 * EnableUserConfirm it raises UserConfirmClosed instead. The subscription is removed both when the
 * window handle is destroyed and in Dispose, and AdjustLocationLayout keeps the link at the right
 * edge with the bar filling the space to its left.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Summary description for ContainerProgressItem.
    /// </summary>
    [ToolboxItem(false)]
    public class ContainerProgressItem : MRPanel
    {
        /// <summary>
        /// Assigned once in the constructor after the null check, so it is non-null for the
        /// control's whole life.
        /// </summary>
        private IMsgProgressModel model;
        /// <summary>
        /// One tooltip serves both the label and the bar. Dispose sets it to null, which is how
        /// SetProgressMsg detects that the control is torn down.
        /// </summary>
        private ToolTip tip = new ToolTip();

        /// <summary>
        /// Initializes a new instance of the <see cref="ContainerProgressItem"/> class.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <exception cref="System.ArgumentNullException">task</exception>
        public ContainerProgressItem(IMsgProgressModel task)
        {
            // Checked before InitializeComponent, so invalid input creates no child controls.
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }
            InitializeComponent();
            model = task;
            // The IsDisposed test and the subscription run under model.SyncObj, so they form one
            // step for any other code that locks the same object. A model that is already disposed
            // gets no handler, and the item then only shows the values read in this constructor.
            lock (model.SyncObj)
            {
                if (!model.IsDisposed)
                {
                    model.ValueChanged += OnModelValueChanged;
                }
            }
            lkblCancel.Text = ControlResManager.GetStrOrId("IDS_DEBUG_CONT_CANNEL");
            // The link is enabled only if the model allows cancelling. EnableUserConfirm later
            // enables it regardless of that setting.
            lkblCancel.Enabled = model.UserCanCancel;
            this.Text = model.Caption;
            lblTaskName.ForeColor = NormalColor;

            // Runs after Text is set from the caption, so an empty caption can fall back to the
            // formatted message.
            this.SetProgressMsg();

            this.pgbTaskCtrl.Step = 1;
            this.pgbTaskCtrl.Maximum = task.MaxValue;
            this.pgbTaskCtrl.Minimum = task.MinValue;
            // ProgressBar rejects a Value outside Minimum..Maximum with
            // ArgumentOutOfRangeException, so the range is assigned first.
            this.pgbTaskCtrl.Value = task.CurValue;
            // Without a valid range the bar runs as a marquee and the assigned value is not
            // displayed.
            this.PrgrsBarStyle= model.IsRangeValid ? ProgressBarStyle.Blocks : ProgressBarStyle.Marquee;            
        }

        

        /// <summary>
        /// Occurs when a user confirms user.
        /// </summary>
        /// <remarks>
        /// Some actions may be tracked by users especially in exceptions, this operation means:
        /// in the mean time we will not concern about the exceptions, and thus we will remove/close
        /// corresponding UI representations.
        /// </remarks>
        public event EventHandler UserConfirmClosed;

        /// <summary>
        /// Gets the error show control.
        /// </summary>
        /// <value>The error show control.</value>
        public Control ErrorShowCtrl { get { return this.lblTaskName; } }

        /// <summary>
        /// Gets the model.
        /// </summary>
        /// <value>The model.</value>
        public IMsgProgressModel Model { get { return this.model; } }

        /// <summary>
        /// Gets or sets the text associated with this control.
        /// </summary>
        /// <returns>
        /// The text associated with this control.
        /// </returns>
        public override string Text
        {
            // Text is routed to lblTaskName, so every write to this.Text, including those in the
            // constructor and in SetProgressMsg, changes the visible task label.
            get
            {
                return lblTaskName.Text;
            }
            set
            {
                lblTaskName.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the PrgrsBarStyle.
        /// </summary>
        /// <value>The PrgrsBarStyle.</value>
        public ProgressBarStyle PrgrsBarStyle
        {
            get { return this.pgbTaskCtrl.Style; }
            set { this.pgbTaskCtrl.Style = value; }
        }

        /// <summary>
        /// 开启一次用户确认交互.
        /// In this operation, the user cancel icon will be cleared, and a 
        /// new user confirm options:OK will be enabled.
        /// </summary>
        public void EnableUserConfirm()
        {
            // Red text marks the item as waiting for the user to acknowledge it. The link is
            // enabled even if the model did not allow cancelling.
            lblTaskName.ForeColor = ExceptionColor;
            lkblCancel.Enabled = true;
            lkblCancel.Text = ControlResManager.GetStrOrId("IDS_DEBUG_CONT_OK");
            // Removing the cancel handler means clicks stop cancelling the work and only raise
            // UserConfirmClosed from now on.
            lkblCancel.LinkClicked -= OnCancel_LinkClicked;
            lkblCancel.LinkClicked += OnSureClose_LinkClicked;
            // The new link text changes the AutoSize width of the link, so the link and bar are
            // repositioned.
            AdjustLocationLayout();

        }

        /// <summary>
        /// Label colour for the normal state; ExceptionColor replaces it once EnableUserConfirm
        /// runs.
        /// </summary>
        static readonly Color NormalColor = SystemColors.ControlText;
        static readonly Color ExceptionColor = Color.Red;

        #region overrides

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Layout is first done here, because OnSizeChanged skips layout until a handle exists.
            AdjustLocationLayout();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            if (IsHandleCreated)
            {
                AdjustLocationLayout();
            }
            base.OnSizeChanged(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Unhooks from the model so updates no longer reach a control without a handle.
            // Dispose does the same, and removing a handler that is not attached has no effect.
            UnregisteEvents();
        }
        #endregion

        /// <summary>
        /// 设置提示信息
        /// </summary>
        private void SetProgressMsg()
        {
            // After Dispose, tip is null, so a late model update makes no changes.
            if (!IsDisposed && tip != null)
            {
                // The label falls back to FmtMsg only when there is no caption. Both tooltips
                // always carry FmtMsg, so text cut off by AutoEllipsis can still be read.
                if (string.IsNullOrEmpty(model.Caption))
                {
                    this.Text = model.FmtMsg;
                }
                tip.SetToolTip(lblTaskName, model.FmtMsg);
                tip.SetToolTip(pgbTaskCtrl, model.FmtMsg);
            }
        }

        private void UnregisteEvents()
        {
            var m = this.model;
            if (m != null)
            {
                m.ValueChanged -= OnModelValueChanged;
            }
        }

        /// <summary>
        /// Lays out the children first so that the sizes and positions read below are current.
        /// </summary>
        private void AdjustLocationLayout()
        {
            this.PerformLayout();
            Point location = lkblCancel.Location;
            // Right-aligns the link 3 px from the edge, but never left of the label. For example,
            // with a client width of 275 and a link width of 34, X = 275 - 3 - 34 = 238.
            location.X = (ClientSize.Width - 3) - lkblCancel.Width;
            location.X = (location.X < lblTaskName.Left) ? lblTaskName.Left : location.X;
            this.lkblCancel.Location = location;

            //process bar
            Int32 width = lkblCancel.Left - pgbTaskCtrl.Left - 6;
            //Assure width should not lee zero
            width = (width <= 0) ? (1) : (width);
            // The bar stretches to 6 px short of the link; with the link at 238 and the bar at 3,
            // the width is 229. A width that is zero or less becomes 1.
            this.pgbTaskCtrl.Width = width;

        }

        private void OnModelValueChanged(Object sender, EventArgs e)
        {
            // ValueChanged can arrive on another thread. The same call is posted through
            // SwitchThreadWrapper.TryBeginInvoke and this invocation returns, so the body below
            // only runs on the control's thread.
            if (this.InvokeRequired)
            {
                SwitchThreadWrapper.TryBeginInvoke(this, () => this.OnModelValueChanged(sender, e));
                return;
            }
            // Only Value is refreshed. Minimum, Maximum and the bar style keep the values set in
            // the constructor.
            this.pgbTaskCtrl.Value = model.CurValue;
            SetProgressMsg();
        }

        private void OnSureClose_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The delegate is copied to a local first, so the null test and the call use the same
            // handler list.
            var closed = UserConfirmClosed;
            if (closed != null)
            {
                closed(this, EventArgs.Empty);
            }
        }

        private void OnCancel_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (model != null)
            {
                // Cancelling is handed to MsgReporter.Instance together with this item's model.
                MsgReporter.Instance.CancelWork(model);
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(Boolean disposing)
        {
            // Runs whether or not disposing is true, so the model drops its reference to this
            // control in both paths.
            UnregisteEvents();
            if (disposing)
            {
                if (tip != null)
                {
                    // The tooltip is cleared, disposed and set to null; the null value then stops
                    // SetProgressMsg from using it again.
                    tip.RemoveAll();
                    tip.Dispose();
                    tip = null;
                }
            }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region windows form generated

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblTaskName;
        private System.Windows.Forms.ProgressBar pgbTaskCtrl;
        private System.Windows.Forms.LinkLabel lkblCancel;

        /// <summary>
        /// Designer layout for a 275x41 item. The link is anchored top-right, and
        /// OnCancel_LinkClicked is attached as its initial click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTaskName = new System.Windows.Forms.Label();
            this.pgbTaskCtrl = new System.Windows.Forms.ProgressBar();
            this.lkblCancel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // lblTaskName
            // 
            this.lblTaskName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTaskName.AutoEllipsis = true;
            this.lblTaskName.Font = new System.Drawing.Font("Microsoft YaHei UI", 9.75F);
            this.lblTaskName.Location = new System.Drawing.Point(3, 2);
            this.lblTaskName.Name = "lblTaskName";
            this.lblTaskName.Size = new System.Drawing.Size(243, 17);
            this.lblTaskName.TabIndex = 0;
            // 
            // pgbTaskCtrl
            // 
            this.pgbTaskCtrl.Location = new System.Drawing.Point(3, 21);
            this.pgbTaskCtrl.Name = "pgbTaskCtrl";
            this.pgbTaskCtrl.Size = new System.Drawing.Size(215, 18);
            this.pgbTaskCtrl.TabIndex = 1;
            // 
            // lkblCancel
            // 
            this.lkblCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lkblCancel.AutoSize = true;
            this.lkblCancel.Font = new System.Drawing.Font("Microsoft YaHei UI", 9.75F);
            this.lkblCancel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lkblCancel.Location = new System.Drawing.Point(232, 22);
            this.lkblCancel.Name = "lkblCancel";
            this.lkblCancel.Size = new System.Drawing.Size(34, 17);
            this.lkblCancel.TabIndex = 2;
            this.lkblCancel.TabStop = true;
            this.lkblCancel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnCancel_LinkClicked);
            // 
            // ContainerProgressItem
            // 
            this.Controls.Add(this.lkblCancel);
            this.Controls.Add(this.pgbTaskCtrl);
            this.Controls.Add(this.lblTaskName);
            this.Name = "ContainerProgressItem";
            this.Size = new System.Drawing.Size(275, 41);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
