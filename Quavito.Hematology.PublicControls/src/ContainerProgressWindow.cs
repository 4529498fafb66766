/*
 * Shows one ContainerProgressItem per non-blocking task reported by the current MsgReportView
 * instance, inside a scrolling panel that a ToolStripControlHost places in the float window. When
 * the reporter raises NoBlockStarted, the handler moves to the UI thread and stacks a new item
 * below the last one. It then resizes the float window and places it above the related
 * ContainerProgressBar. When a model raises Closed, its item is removed at once, or, if the model
 * carries an exception message, kept with an error tip until the user confirms. After each change
 * the related bar is visible only while items exist, and the float window is hidden when none
 * remain.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Quavito.Hematology.PublicControls
{
    [ToolboxItem(false)]
    public class ContainerProgressWindow : MRUserControl
    {
        #region Fields

        /// <summary>
        /// Gap in pixels used as the first item's top, each item's left offset and bottom margin,
        /// and extra height in the computed window size.
        /// </summary>
        private readonly int BorderWidth = 3; //放置进度条的画布，留出的空白
        private ErrorProvider errortip = new ErrorProvider();

        /// <summary>
        /// Source of NoBlockStarted events; it is changed only through Reporter, which moves the
        /// subscription.
        /// </summary>
        private ICustomMsgReportView reporter;
        /// <summary>
        /// Host that puts this control into the float window's items; AdjustTaskShow keeps its size
        /// equal to the float window.
        /// </summary>
        private ToolStripControlHost ownerStrip;
        private ContainerProgressFloatWindow floatWind;

        private System.ComponentModel.IContainer components;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Both arguments are required. If any step after the host is created throws, the host is
        /// disposed and the exception rethrown. InstanceChanged is subscribed before Instance is
        /// read, so a change between the two is not missed.
        /// </summary>
        internal ContainerProgressWindow(
            ContainerProgressFloatWindow containerFloatWindow, 
            ContainerProgressBar relatedOwnerCtrl)
        {
            if (containerFloatWindow == null)
            {
                throw new ArgumentNullException("containerFloatWindow");
            }

            if (relatedOwnerCtrl == null)
            {
                throw new ArgumentNullException("relatedOwnerCtrl");
            }                     

            this.InitializeComponent();

            // Lets the control take focus, which DelTaskCtrl requests after removing an item.
            this.SetStyle(ControlStyles.Selectable, true);
            this.DoubleBuffered = true;
            this.Dock = DockStyle.Fill;
            this.AutoScroll = true;

            ToolStripControlHost host= new ToolStripControlHost(this);
            try
            {
                host.Margin = host.Padding = Padding.Empty;
                host.AutoSize = false;
                // Starts at the designer size of 340 by 160; AdjustTaskShow sets the real size
                // once items exist.
                host.Size = this.Size;

                containerFloatWindow.Items.Add(host);

                this.ownerStrip = host;
                this.floatWind = containerFloatWindow;
                this.RelatedCtrl = relatedOwnerCtrl;

                this.errortip.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;

                MsgReportView.InstanceChanged += OnMsgReportView_InstanceChanged;
                this.Reporter = MsgReportView.Instance;
            }
            catch (Exception)
            {
                host.Dispose();
                throw;
            }
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Counts every child control, not only progress items.
        /// </summary>
        internal int TaskCount
        {
            get
            {
                return this.Controls.Count;
            }
        }

        internal ICustomMsgReportView Reporter
        {
            get
            {
                return this.reporter;
            }

            // Detaches from the current reporter and clears all items, then attaches to the new
            // reporter if it is not null. The related bar's display is refreshed either way.
            set
            {
                ICustomMsgReportView curReporter = this.reporter;
                if (curReporter != null)
                {
                    curReporter.NoBlockStarted -= this.OnModelNoBlockStarted;
                    this.ClearTasks();
                }

                if (value != null)
                {
                    this.reporter = value;
                    this.reporter.NoBlockStarted += OnModelNoBlockStarted;
                }

                this.UpdateRelatedCtrlDisplay();
            }
        }

        internal ContainerProgressBar RelatedCtrl
        {
            get;
            private set;
        }

        #endregion  Properties

        #region Methods

        /// <summary>
        /// Returns a screen point that centres the float window horizontally over RelatedCtrl and
        /// puts it just above it. For example, with RelatedCtrl at screen (500, 700) and 100 wide
        /// and the window 340 by 160: X = 500 - (340 - 100) / 2 = 380, Y = 700 - 160 = 540.
        /// </summary>
        public Point PerformFloatWindLocation()
        {
            // A hidden window is laid out first so its Width and Height are current.
            if (!floatWind.Visible)
            {
                floatWind.PerformLayout();
            }

            Point point = new Point(0, 0);
            point = this.RelatedCtrl.PointToScreen(point);
            point.X -= (floatWind.Width - this.RelatedCtrl.Width) / 2;
            point.Y -= this.floatWind.Height;

            return point;
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            // Redraws the whole panel after scrolling, which double buffering keeps from
            // flickering.
            this.Refresh();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            // The static event would otherwise keep this control referenced; clearing Reporter
            // also removes all items.
            MsgReportView.InstanceChanged -= OnMsgReportView_InstanceChanged;
            this.Reporter = null;
        }

        #endregion Methods

        #region Event handling

        private void OnMsgReportView_InstanceChanged(object sender, EventArgs e)
        {
            this.Reporter = MsgReportView.Instance;
        }

        private void OnModelNoBlockStarted(object sender, MsgProgressEventArgs e)
        {
            // Off the UI thread, the handler re-queues itself there and returns. If the invoke
            // cannot be started, it falls through and handles the event on the current thread.
            if (this.InvokeRequired 
                && Quavito.Hematology.Utility.SwitchThreadWrapper.TryBeginInvoke(this, ()=>OnModelNoBlockStarted(sender, e)))
            {
                return;
            }
            else if(e != null && e.Model != null && !this.IsDisposed)
            {
                this.ShowTask(e.Model);
            }
        }

        private void OnModelNoBlockClosed(object sender, EventArgs e)
        {
            if (this.InvokeRequired 
                && Quavito.Hematology.Utility.SwitchThreadWrapper.TryBeginInvoke(this, ()=>OnModelNoBlockClosed(sender, e)))
            {
                return;
            }
            else
            {
                Quavito.Hematology.Utility.IMsgProgressModel model = sender as Quavito.Hematology.Utility.IMsgProgressModel;
                if (model == null)
                {
                    return;
                }

                // Unsubscribing first means each model's close is handled only once.
                model.Closed -= OnModelNoBlockClosed;
                this.DelTask(model);
                this.UpdateRelatedCtrlDisplay();
            }
        }

        private void OnUserConfirmClosed(object sender, EventArgs e)
        {
            // Raised by an item whose error the user has confirmed; the item is removed and the
            // display refreshed.
            ContainerProgressItem progBar = sender as ContainerProgressItem;
            if (progBar != null)
            {
                this.DelTaskCtrl(progBar);
            }

            this.UpdateRelatedCtrlDisplay();
        }        
        #endregion Event handling

        #region Private Methods

        private void ClearTasks()
        {
            int count = this.Controls.Count;
            // Walks backwards because Remove shifts the indices of later controls.
            for (int i = count - 1; i >= 0; i--)
            {
                ContainerProgressItem progBar =  this.Controls[i] as ContainerProgressItem;
                if (progBar != null)
                {
                    progBar.Model.Closed -= OnModelNoBlockClosed;

                    // Clears the item's error tip before it is removed and disposed.
                    this.errortip.SetError(progBar.ErrorShowCtrl, string.Empty);
                    this.Controls.Remove(progBar);
                    progBar.Dispose();
                }
            }
        }

        private void ShowTask(Quavito.Hematology.Utility.IMsgProgressModel model)
        {
            // The disposed checks, item creation and Closed subscription all run under the model's
            // SyncObj lock.
            lock (model.SyncObj)
            {
                if (model.IsDisposed || this.IsDisposed)
                {
                    return;
                }

                this.AddTaskCtrl(model);
                this.UpdateRelatedCtrlDisplay();   

                // Removing before adding leaves exactly one subscription even if the same model is
                // shown twice.
                model.Closed -= this.OnModelNoBlockClosed;
                model.Closed += this.OnModelNoBlockClosed;
            }            
        }

        private void DelTask(Quavito.Hematology.Utility.IMsgProgressModel item)
        {
            ContainerProgressItem progBar = this.GetPrgsBarItem(item);
            if (progBar == null)
            {
                return;
            }

            // Without an exception message the item goes at once. Otherwise the error is shown on
            // the item and the related bar, and the item stays until it raises UserConfirmClosed.
            if (string.IsNullOrEmpty(progBar.Model.ExceptionEndTipMsg))
            {
                this.DelTaskCtrl(progBar);
            }
            else //wait for user confirm and hand off
            {
                this.errortip.SetError(progBar.ErrorShowCtrl, progBar.Model.ExceptionEndTipMsg);               
                this.ShowErrorTip(item);

                progBar.UserConfirmClosed += OnUserConfirmClosed;
                progBar.EnableUserConfirm();
            }
        }

        private void AdjustTaskShow()
        {
            // Nothing to size when the panel is empty.
            int count = this.Controls.Count;
            if(count <= 0)
            {
                return;
            }
            
            //计算窗口示长度
            int height = BorderWidth
                         + this.Controls[count - 1].Bottom
                         - this.Controls[0].Top
                         + this.Controls[count - 1].Margin.Bottom;

            Size curSize = this.floatWind.Size;
            Size size = new Size(this.Size.Width, height);
            Point oldPoint = this.floatWind.Location;
            // Moves the window up by its growth so the bottom edge stays put, clamped at zero. The
            // final position is then recomputed by PerformFloatWindLocation after layout.
            oldPoint.Y -= (size.Height - curSize.Height);
            oldPoint.Y = oldPoint.Y < 0 ? 0 : oldPoint.Y;
            this.floatWind.Location = oldPoint;
            this.floatWind.Size = size;
            this.ownerStrip.Size = this.floatWind.Size;
            this.floatWind.PerformLayout();            
            this.floatWind.Location = this.PerformFloatWindLocation();
        }        

        private void AddTaskCtrl(Quavito.Hematology.Utility.IMsgProgressModel model)
        {
            int count = this.Controls.Count;
            // First item starts at BorderWidth; later items start below the last control plus its
            // margin, e.g. top 3, height 40, margin 3 gives 46.
            int top = BorderWidth;

            if(count > 0)
            {
                Control ctrl = this.Controls[count - 1];
                top = ctrl.Top + ctrl.Height + ctrl.Margin.Bottom;
            }

            ContainerProgressItem progBar = new ContainerProgressItem(model);
            try
            {
                progBar.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                progBar.BackColor = Color.Transparent;
                progBar.Location = new Point(BorderWidth, top);
                progBar.Margin = new Padding(0, 0, 0, BorderWidth);
                // Leaves BorderWidth free on both sides; the anchors keep that when the panel
                // width changes.
                progBar.Width = this.ClientSize.Width - 2 * BorderWidth;
                this.Controls.Add(progBar);

                this.AdjustTaskShow();
            }
            catch (Exception)
            {
                // Disposes the item if adding it fails, then rethrows.
                progBar.Dispose();
                throw;
            }
        }

        private void DelTaskCtrl(ContainerProgressItem cur)
        {
            // Layout is suspended while the tops of later items shift.
            this.SuspendLayout();

            // Each item below the removed one moves up by the removed item's height and gap, so gaps
            // stay correct when heights differ.
            foreach(Control item in this.Controls)
            {
                if (item.Top > cur.Top)
                {
                    item.Top = item.Top - cur.Height - cur.Margin.Bottom;
                }
            }

            this.errortip.SetError(cur.ErrorShowCtrl, string.Empty);
            this.Controls.Remove(cur);
            cur.Dispose();            

            this.AdjustTaskShow();
            this.ResumeLayout();            

            // Focus is requested only while the float window is shown.
            if (this.floatWind.Visible)
            {
                this.Focus();
            }
        }        

        private ContainerProgressItem GetPrgsBarItem(Quavito.Hematology.Utility.IMsgProgressModel model)
        {
            // Linear search by reference equality on the model; returns null if no item holds it.
            for(int i = 0 ; i < this.Controls.Count; i++)
            {
                ContainerProgressItem item = this.Controls[i] as ContainerProgressItem;
                if (item != null && item.Model == model)
                {
                    return item;
                }
            }

            return null;
        }

        private void UpdateRelatedCtrlDisplay()
        {
            if (this.RelatedCtrl == null || this.RelatedCtrl.IsDisposed)
            {
                return;
            }

            bool hasErrTip = false;            
            bool shouldVisible = false;
            // Any progress item makes the bar visible; the loop stops at the first item with an
            // exception message.
            foreach(Control item in this.Controls)
            {
                ContainerProgressItem prgs = item as ContainerProgressItem;
                if (prgs != null)
                {
                    shouldVisible = true;
                    if (!string.IsNullOrEmpty(prgs.Model.ExceptionEndTipMsg))
                    {
                        hasErrTip = true;
                        break;
                    }
                }
            }

            this.RelatedCtrl.Visible = shouldVisible;
            if (!shouldVisible && this.floatWind != null)
            {
                this.floatWind.Visible = false;
            }

            // Error tips are cleared only when no remaining item has an exception message.
            if (!hasErrTip && this.errortip != null)
            {
                this.errortip.Clear();
            }            
        }

        private void ShowErrorTip(Quavito.Hematology.Utility.IMsgProgressModel model)
        {
            if (model == null || string.IsNullOrEmpty(model.ExceptionEndTipMsg))
            {
                return;
            }

            // Setting the error on the related bar puts the error icon next to it, where the user
            // can see it while the float window is closed.
            if (this.errortip != null 
                && this.RelatedCtrl != null 
                && !this.RelatedCtrl.IsDisposed)
            {
                this.errortip.SetError(this.RelatedCtrl, model.ExceptionEndTipMsg);                
            }            
        }

        protected override void Dispose(bool disposing)
        {
            // Runs whether or not disposing is true: the static event is detached and clearing
            // Reporter removes all items.
            MsgReportView.InstanceChanged -= OnMsgReportView_InstanceChanged;
            this.Reporter = null;

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && this.errortip != null)
            {
                this.errortip.Clear();
                this.errortip.Dispose();
                this.errortip = null;
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.Margin = new Padding(0);
            this.Name = "ContainerProgressWindow";
            this.Size = new Size(340, 160);
            this.ResumeLayout(false);
        }

        #endregion Designer generated code

        #endregion Private Methods
    }
}
