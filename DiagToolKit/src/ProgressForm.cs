/*
 * Runs a caller's job on a background worker while a modal progress dialog with a marquee bar is
 * shown. The constructor creates the worker and hooks its DoWork and RunWorkerCompleted callbacks
 * to private handlers, which re-raise this form's public events of the same names. A caller
 * subscribes to DoWork and then calls ShowProgress, which blocks in ShowDialog; the worker starts
 * once the form is shown. The methods that take a Control can set the tip text, set the title or
 * close the form from the worker thread, by posting to that control's thread.
 */
using Quavito.Hematology.Utility;

namespace DiagToolKit
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ProgressForm : Quavito.Hematology.PublicControls.MRFormFoundation
    {
        #region Fields
        // Background work
        private MRBackgroundWorker worker;

        // We need to do background work asynchronously
        public event EventHandler<DoWorkEventArgs> DoWork;
        /// <summary>
        /// Raised when the worker finishes, forwarded the same way as DoWork.
        /// </summary>
        public event EventHandler<RunWorkerCompletedEventArgs> RunWorkerCompleted;
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// 是否显示提示文字
        /// </summary>
        public void ShowTips(string tips)
        {
            this.labelTips.Text = tips;
            this.labelTips.Visible = true;
        }

        /// <summary>
        /// Unlike ShowTips, this can be called from the worker thread: the update is queued with
        /// BeginInvoke and the call returns before the label changes. Refresh repaints at once.
        /// </summary>
        public void InvokeShowTips(string tips, Control ctl)
        {
            if (ctl.InvokeRequired)
            {
                ctl.BeginInvoke((MethodInvoker)(() =>
                {
                    this.labelTips.Text = tips;
                    this.labelTips.Visible = true;
                    this.Refresh();
                }));
            }
            else
            {
                this.labelTips.Text = tips;
                this.labelTips.Visible = true;
                this.Refresh();
            }
        }

        /// <summary>
        /// Call to Show the Dialog 
        /// </summary>
        public void ShowProgress(string title)
        {
            this.Text = title;
            // Blocks the caller until the form closes; the work itself starts in OnShown.
            this.ShowDialog();
        }

        public void SetTitle(string title, Control ctl)
        {
            if (ctl.InvokeRequired)
            {
                ctl.BeginInvoke((MethodInvoker)(() =>
                {
                    this.Text = title;
                    this.Refresh();
                }));
            }
            else
            {
                this.Text = title;
                this.Refresh();
            }
        }
        /// <summary>
        /// Close 
        /// </summary>
        public void CloseProgress(Control ctl)
        {
            // Off the UI thread this returns before the form has closed.
            if (ctl.InvokeRequired)
            {
                ctl.BeginInvoke((MethodInvoker)(() =>
                {
                    this.Close();
                    this.worker = null;
                }));
            }
            else
            {
                this.Close();
                this.worker = null;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Starting here means DoWork handlers run only after the dialog is visible.
        /// </summary>
        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);

            // 异步开始后台任务
            worker.RunWorkerAsync();
        }

        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            // The sender passed on is the worker, not this form.
            DelegateHelper.RaiseEvent(DoWork, sender, e);
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            DelegateHelper.RaiseEvent(RunWorkerCompleted, sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // Release the background worker. 
            if (disposing && this.worker != null)
            { 
                // Skipped if CloseProgress has already set worker to null.
                this.worker.Dispose();
                this.worker = null;
            }

            base.Dispose(disposing);
        }
        #endregion

        public ProgressForm()
        {
            this.InitializeComponent();

            // Create our background worker and supply it with our
            // two delegates.
            this.worker = new MRBackgroundWorker();
            this.worker.DoWork += this.OnDoWork;
            this.worker.RunWorkerCompleted += this.OnRunWorkerCompleted;
        }

        private void InitializeComponent()
        {
            this.mrProgressBar1 = new Quavito.Hematology.PublicControls.MRProgressBar();
            this.labelTips = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mrProgressBar1
            // 
            this.mrProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mrProgressBar1.Location = new System.Drawing.Point(27, 47);
            this.mrProgressBar1.MarqueeAnimationSpeed = 20;
            this.mrProgressBar1.Name = "mrProgressBar1";
            this.mrProgressBar1.Size = new System.Drawing.Size(500, 23);
            this.mrProgressBar1.Step = 2;
            this.mrProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.mrProgressBar1.TabIndex = 2;
            // 
            // labelTips
            // 
            this.labelTips.AutoSize = true;
            this.labelTips.BackColor = System.Drawing.Color.Transparent;
            this.labelTips.Location = new System.Drawing.Point(32, 80);
            this.labelTips.Name = "labelTips";
            this.labelTips.Size = new System.Drawing.Size(37, 21);
            this.labelTips.TabIndex = 3;
            this.labelTips.Text = "tips";
            this.labelTips.Visible = false;
            // 
            // ProgressForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(556, 120);
            this.ControlBox = false;
            this.Controls.Add(this.labelTips);
            this.Controls.Add(this.mrProgressBar1);
            this.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(556, 120);
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ProgressForm";
            this.Controls.SetChildIndex(this.mrProgressBar1, 0);
            this.Controls.SetChildIndex(this.labelTips, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private Quavito.Hematology.PublicControls.MRProgressBar mrProgressBar1;
        private System.Windows.Forms.Label labelTips;
    }
}
