/*
 * Borderless floating window that shows the last handled sample, the next sample number and its
 * analysis mode. In its taller mini mode it also offers a text box for entering a new next sample
 * number. OnLoad adds HotKeyManager as a message filter, subscribes to NextSampleApp's view model,
 * reporter and command-finished events, refreshes the view and registers the hotkey; Dispose
 * removes the filter and releases the hotkey. Reporter work events for ChangingNextSampleNo swap
 * the labels for a spinner, and Save sends typed numbers through NextSampleApp.ChangeNextSample.
 * ModifyRegion cuts the window to a custom outline, and UpdateNextSample resizes and recenters it
 * so the widest label fits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Quavito.Hematology.PublicControls;

namespace Quavito.Hematology.HostClient
{
    public class NextSampleForm : Form
    {
        #region Define
        /// <summary>
        /// Horizontal inset, in pixels, of the outline's top and bottom edges and of the workClient
        /// area.
        /// </summary>
        private const int WidthOffset = 20;
        private const int HeightOffset = 6;
        /// <summary>
        /// Window heights are 106 in mini mode with the text box and 70 otherwise; 70 also fixes
        /// where the outline's side points sit.
        /// </summary>
        private const int MiniMinHeight = 106;
        private const int NormMinHeight = 70;
        #endregion

        #region Private property
        /// <summary>
        /// True from a WorkPrepare until the matching ChangingNextSampleNo WorkEnd. It gates the
        /// spinner and keeps the text box disabled when mini mode opens.
        /// </summary>
        bool isquerying = false;
        private bool isMiniShow;
        #endregion

        #region Private Icon
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblSampleNo;
        private System.Windows.Forms.Label lblAnalyzeModel;
        private CircleProgressBar circleProgress;
        private System.Windows.Forms.Label lblPreSample;
        private MRTextBox txtSampleNo;
        #endregion

        #region Private Field
        /// <summary>
        /// Inner area the labels are centered in, recomputed by ModifyRegion from the current size.
        /// </summary>
        private Rectangle workClient = Rectangle.Empty;
        #endregion

        #region Constructor
        public NextSampleForm()
        {
            InitializeComponent();
            // Height is set before ModifyRegion because the outline is built from the current
            // size.
            this.Height = NormMinHeight;
            ModifyRegion(true);
        }
        #endregion

        #region Property
        public bool IsMiniShow
        {
            get { return this.isMiniShow; }
            set
            {
                // Setting the same value again does nothing, so the text box keeps its content.
                if (isMiniShow == value)
                {
                    return;
                }
                isMiniShow = value;
                txtSampleNo.Visible = value;
                // The text box is editable only when no number change is running and the app
                // reports itself usable; its text is cleared on every switch.
                txtSampleNo.Enabled = (!isquerying) && NextSampleApp.Intstance.ViewModel.CanAppUsed;
                txtSampleNo.Text = string.Empty;
                Height = value ? MiniMinHeight : NormMinHeight;
                // The outline must be rebuilt after the height changes, otherwise the old shape
                // keeps clipping the window.
                ModifyRegion(false);
                Validate();
                if (isMiniShow)
                {
                    txtSampleNo.Focus();
                }
            }
        }
        public string SampleNo
        {
            get
            {
                // Outside mini mode the box is hidden, so reads give an empty string and writes
                // clear it.
                return this.IsMiniShow ? this.txtSampleNo.Text : string.Empty;
            }
            set
            {
                this.txtSampleNo.Text = this.IsMiniShow ? value : String.Empty;
            }
        }
        #endregion

        #region Public Method
        public void AttachApp()
        {
            this.OnAttachApp();
        }

        public void DetachApp()
        {
            this.OnDetachApp();
        }
        #endregion

        #region Override Method
        protected void OnAttachApp()
        {
            Application.AddMessageFilter(HotKeyManager.Instance);
            this.RegisteEvents();
        }

        protected void OnDetachApp()
        {
            Application.RemoveMessageFilter(HotKeyManager.Instance);
            this.UnregisteEvents();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer no NextSampleApp wiring or hotkey registration takes place;
            // DesignerHelper reports design time until RunInRuntime is called.
            if (DesignerHelper.IsDesignTime)
            {
                return;
            }
            this.AttachApp();
            this.InitView();
            // The hotkey is registered after the filter is added, so its WM_HOTKEY messages are
            // caught from the start.
            HotKeyManager.Instance.RegisteHotKey();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Keys.F2 through Keys.F11 are consecutive values. Any keyData containing all bits of
            // one of them is reported as handled and not passed to base processing.
            for (Keys i = Keys.F2; i <= Keys.F11; i++)
            {
                if ((keyData & i) == i)
                {
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Enter saves only in mini mode; other keys, or Enter in normal mode, go to the base
            // handler.
            if (Keys.Return != e.KeyCode || !this.IsMiniShow)
            {
                base.OnKeyDown(e);
                return;
            }
            e.Handled = true;
            this.Save();
        }
        #endregion

        #region Private Method
        private void RegisteEvents()
        {
            // Removing the handlers first keeps a repeated AttachApp from subscribing each one
            // twice.
            this.UnregisteEvents();
            var viewmodel = NextSampleApp.Intstance.ViewModel;

            viewmodel.CanAppUsedChanged += OnCanAppUsedChanged;
            viewmodel.NextSampleChanged += OnNextSampleChanged;
            NextSampleApp.Intstance.Reporter.WorkPrepare += OnReporter_WorkPrepare;
            NextSampleApp.Intstance.Reporter.WorkBegin += OnReporter_WorkBegin;
            NextSampleApp.Intstance.Reporter.WorkEnd += OnReporter_WorkEnd;
            NextSampleApp.Intstance.ChangeNextSampleNoFinished += OnChangeNextSampleNoFinished;
        }

        private void UnregisteEvents()
        {
            var viewmodel = NextSampleApp.Intstance.ViewModel;

            viewmodel.CanAppUsedChanged -= OnCanAppUsedChanged;
            viewmodel.NextSampleChanged -= OnNextSampleChanged;
            NextSampleApp.Intstance.Reporter.WorkPrepare -= OnReporter_WorkPrepare;
            NextSampleApp.Intstance.Reporter.WorkBegin -= OnReporter_WorkBegin;
            NextSampleApp.Intstance.Reporter.WorkEnd -= OnReporter_WorkEnd;
            NextSampleApp.Intstance.ChangeNextSampleNoFinished -= OnChangeNextSampleNoFinished;
        }

        private void InitView()
        {
            var viewmodel = NextSampleApp.Intstance.ViewModel;
            // Green marks a usable app and gray an unusable one.
            BackColor = viewmodel.CanAppUsed ? Color.MediumSeaGreen : Color.DarkGray;
            txtSampleNo.Enabled = viewmodel.CanAppUsed;
            // If the app becomes unusable during a number change, the spinner is dropped, the
            // labels come back and isquerying is cleared, so a later WorkEnd no longer acts.
            if (!viewmodel.CanAppUsed && isquerying)
            {
                this.lblSampleNo.Visible = true;
                this.lblAnalyzeModel.Visible = true;
                circleProgress.Visible = false;
                circleProgress.Active = false;
            }
            isquerying = viewmodel.CanAppUsed ? isquerying : false;
            UpdateNextSample();
        }

        private void ModifyRegion(bool isInit)
        {
            int width = this.Width;
            int height = this.Height;
            int widthOffset = WidthOffset;
            int heightOffset = HeightOffset;
            int radius = 3;

            GraphicsPath path = new GraphicsPath();
            Point start = new Point(0, 0);
            // The outline starts with a small arc on the left edge at y = 70 - 6 - 3 = 61, then a
            // top edge from x 20 to width - 20, then the mirrored arc on the right. GraphicsPath
            // joins consecutive segments, so the sides slope between them.
            path.AddArc(start.X, start.Y + NormMinHeight - heightOffset - radius, radius, radius, 135, 90);
            path.AddLine(new Point(start.X + widthOffset, start.Y),
                new Point(start.X + width - widthOffset, start.Y));
            path.AddArc(start.X + width - radius, start.Y + NormMinHeight - heightOffset - radius, radius, radius, 315, 90);

            // Normal mode closes with a bottom edge at the full height, inset 20 on each side.
            // Mini mode drops straight down from y 70 at the same insets, giving a narrower lower
            // block around the text box.
            if (!this.isMiniShow)
            {
                path.AddLine(new Point(start.X + width - widthOffset, start.Y + height),
                    new Point(start.X + widthOffset, start.Y + height));
            }
            else
            {
                path.AddLine(new Point(start.X + width - widthOffset, start.Y + NormMinHeight),
                    new Point(start.X + width - widthOffset, start.Y + height));
                path.AddLine(new Point(start.X + widthOffset, start.Y + height),
                    new Point(start.X + widthOffset, start.Y + NormMinHeight));
            }
            path.CloseFigure();

            this.workClient.Location = new Point(start.X + widthOffset, start.Y);
            // The work area is the width minus 37 and the height minus 6; at the 276 px minimum
            // width it is 239 px wide.
            this.workClient.Size = new Size(Width - (WidthOffset + 20 - 3), Height - HeightOffset);
            this.Region = new Region(path);
        }

        private void UpdateNextSample()
        {
            var viewmodel = NextSampleApp.Intstance.ViewModel;
            var nextsample = viewmodel.NextSampleInfo;
            SuspendLayout();

            // Each label gets its resource prefix, or stays empty when its value is empty.
            var preTag = Utility.ResManager.GetString("IDS_NEXT_SAMPLE");
            var nextTag = Utility.ResManager.GetString("IDS_HANDLED_SAMPLE");
            lblPreSample.Text = string.IsNullOrEmpty(nextsample.LastHandledSample) ? string.Empty : nextTag + nextsample.LastHandledSample;
            lblSampleNo.Text = string.IsNullOrEmpty(nextsample.SampleNo) ? string.Empty : preTag + nextsample.SampleNo;
            lblAnalyzeModel.Text = nextsample.AnalyzeModel;

            var maxWidth = Math.Max(lblAnalyzeModel.Width, lblSampleNo.Width);
            maxWidth = Math.Max(maxWidth, lblPreSample.Width);
            // Width changes by the gap between the widest label and the work area: a 260 px label
            // with a 239 px area grows the form from 276 to 297.
            int widthoffset = maxWidth - workClient.Width;
            int oldwidth = Width;
            Point ptl = Point.Empty;

            Width = Width + widthoffset;
            if (Width != oldwidth)
            {
                ptl = Location;
                // Shifting left by half the growth keeps the center fixed; in that example X moves
                // by 21 / 2 = 10. The region is then rebuilt for the new width.
                ptl.X = ptl.X - (Width - oldwidth) / 2;
                Location = ptl;
                ModifyRegion(false);
            }

            // Each label is centered in the work area that ModifyRegion has just updated.
            ptl = lblPreSample.Location;
            ptl.X = workClient.X + (workClient.Width - lblPreSample.Width) / 2;
            lblPreSample.Location = ptl;

            ptl = lblSampleNo.Location;
            ptl.X = workClient.X + (workClient.Width - lblSampleNo.Width) / 2;
            lblSampleNo.Location = ptl;

            ptl = lblAnalyzeModel.Location;
            ptl.X = workClient.X + (workClient.Width - lblAnalyzeModel.Width) / 2;
            lblAnalyzeModel.Location = ptl;

            ResumeLayout();
        }

        private void Save()
        {
            // A disabled box means the app is unusable, a change is running or a previous save
            // awaits its result, so Enter does nothing.
            if (!txtSampleNo.Enabled)
            {
                return;
            }
            bool result = false;

            var nextSample = txtSampleNo.Text;
            if (string.IsNullOrEmpty(nextSample))
            {
                MsgTipsHelp.Instance.ShowTips(txtSampleNo, "IDS_SET_NOTE_EMPTY_ENTRY");
                txtSampleNo.Focus();
                return;
            }

            // The box stays disabled until OnChangeNextSampleNoFinished re-enables it, which
            // blocks a second submit.
            this.txtSampleNo.Enabled = false;
            result = NextSampleApp.Intstance.ChangeNextSample(nextSample);
            if (!result)
            {
                // An immediate failure re-enables the box at once and shows NextSampleApp's last
                // error message.
                txtSampleNo.Enabled = NextSampleApp.Intstance.ViewModel.CanAppUsed;
                MsgTipsHelp.Instance.ShowTips(txtSampleNo, NextSampleApp.Intstance.LastErrorMsg);
                txtSampleNo.Focus();
            }
            return;
        }
        #endregion

        #region Private Handler

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Left-dragging any label or the form itself moves the borderless window through
                // the system move loop.
                WindowsNativeMethods.MoveWindow(this.Handle);
            }
        }
        private void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            NextSampleApp.Intstance.ChangeShowModel(false);
        }

        private void OnCanAppUsedChanged(object sender, EventArgs e)
        {
            this.InitView();
        }

        private void OnReporter_WorkPrepare(object sender, PrepareWorkEventArgs e)
        {
            isquerying = true;
        }

        private void OnReporter_WorkBegin(object sender, BeginWorkEventArgs e)
        {
            // Only ChangingNextSampleNo progress is shown, and only after a WorkPrepare has set
            // isquerying.
            if (e.ProgressID != ProgressIDType.ChangingNextSampleNo)
            {
                return;
            }
            if (!isquerying)
            {
                return;
            }
            this.lblSampleNo.Visible = false;
            this.lblAnalyzeModel.Visible = false;
            circleProgress.Visible = true;
            circleProgress.Active = true;
        }

        private void OnReporter_WorkEnd(object sender, WorkEndEventArgs e)
        {
            if (e.ProgressID != ProgressIDType.ChangingNextSampleNo)
            {
                return;
            }
            if (!isquerying)
            {
                return;
            }
            // Clearing isquerying makes a duplicate WorkEnd a no-op.
            isquerying = false;
            this.lblSampleNo.Visible = true;
            this.lblAnalyzeModel.Visible = true;
            circleProgress.Visible = false;
            circleProgress.Active = false;
        }

        private void OnNextSampleChanged(object sender, EventArgs e)
        {
            UpdateNextSample();
        }

        private void OnChangeNextSampleNoFinished(object sender, CmdResultEventArgs e)
        {
            // Whatever the outcome, the box is re-enabled when the app is usable.
            txtSampleNo.Enabled = NextSampleApp.Intstance.ViewModel.CanAppUsed;
            if (!e.Result)
            {
                // In mini mode a failure shows the error at the box and calls
                // ChangeShowModel(false); in normal mode nothing is shown.
                if (this.IsMiniShow)
                {
                    MsgTipsHelp.Instance.ShowTips(txtSampleNo, e.ErrorMsg);
                    NextSampleApp.Intstance.ChangeShowModel(false);
                }

                return;
            }
            // Success clears the entry so the next number can be typed.
            txtSampleNo.Text = string.Empty;
            if (this.IsMiniShow)
            {
                txtSampleNo.Focus();
            }
        }

        private void OnSampleNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Return != e.KeyCode)
            {
                return;
            }
            // Enter in the text box is marked handled and submits the number.
            e.Handled = true;
            Save();
        }
        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Removing the filter and releasing the hotkey frees the system-wide combination
                // when the window goes away.
                Application.RemoveMessageFilter(HotKeyManager.Instance);
                HotKeyManager.Instance.UnregisteHotKey();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NextSampleForm));
            this.lblSampleNo = new System.Windows.Forms.Label();
            this.lblAnalyzeModel = new System.Windows.Forms.Label();
            this.lblPreSample = new System.Windows.Forms.Label();
            this.txtSampleNo = new Quavito.Hematology.PublicControls.MRTextBox();
            this.circleProgress = new Quavito.Hematology.PublicControls.CircleProgressBar();
            this.SuspendLayout();
            // 
            // lblSampleNo
            // 
            this.lblSampleNo.AutoSize = true;
            this.lblSampleNo.Font = new System.Drawing.Font("微软雅黑", 11.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSampleNo.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblSampleNo.Location = new System.Drawing.Point(12, 24);
            this.lblSampleNo.Name = "lblSampleNo";
            this.lblSampleNo.Size = new System.Drawing.Size(79, 22);
            this.lblSampleNo.TabIndex = 0;
            this.lblSampleNo.Text = "下一样本:";
            this.lblSampleNo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
            this.lblSampleNo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            // 
            // lblAnalyzeModel
            // 
            this.lblAnalyzeModel.AutoSize = true;
            this.lblAnalyzeModel.Font = new System.Drawing.Font("微软雅黑", 13.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblAnalyzeModel.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblAnalyzeModel.Location = new System.Drawing.Point(12, 44);
            this.lblAnalyzeModel.Name = "lblAnalyzeModel";
            this.lblAnalyzeModel.Size = new System.Drawing.Size(70, 25);
            this.lblAnalyzeModel.TabIndex = 1;
            this.lblAnalyzeModel.Text = "Model";
            this.lblAnalyzeModel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
            this.lblAnalyzeModel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            // 
            // lblPreSample
            // 
            this.lblPreSample.AutoSize = true;
            this.lblPreSample.Font = new System.Drawing.Font("微软雅黑", 11.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblPreSample.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.lblPreSample.Location = new System.Drawing.Point(12, 2);
            this.lblPreSample.Name = "lblPreSample";
            this.lblPreSample.Size = new System.Drawing.Size(63, 22);
            this.lblPreSample.TabIndex = 3;
            this.lblPreSample.Text = "已处理:";
            this.lblPreSample.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
            this.lblPreSample.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            // 
            // txtSampleNo
            // 
            this.txtSampleNo.AdvancedProperty.InputType = Quavito.Hematology.PublicControls.InputControl.AcsiiOnly;
            this.txtSampleNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSampleNo.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSampleNo.Identifier = null;
            this.txtSampleNo.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSampleNo.Location = new System.Drawing.Point(23, 70);
            this.txtSampleNo.MaxLength = 127;
            this.txtSampleNo.Name = "txtSampleNo";
            this.txtSampleNo.PageRepeatPrint = false;
            this.txtSampleNo.PrintForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSampleNo.PrintId = null;
            this.txtSampleNo.Size = new System.Drawing.Size(230, 33);
            this.txtSampleNo.TabIndex = 4;
            this.txtSampleNo.Visible = false;
            this.txtSampleNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSampleNo_KeyDown);
            // 
            // circleProgress
            // 
            this.circleProgress.Active = false;
            this.circleProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.circleProgress.BackColor = System.Drawing.Color.Transparent;
            this.circleProgress.InnerCircleRadius = 5;
            this.circleProgress.Location = new System.Drawing.Point(88, 29);
            this.circleProgress.Name = "circleProgress";
            this.circleProgress.NumberSpoke = 12;
            this.circleProgress.OuterCircleRadius = 11;
            this.circleProgress.ProgressBarStyle = Quavito.Hematology.PublicControls.CircleProgressBarStyle.Custom;
            this.circleProgress.RotationSpeed = 100;
            this.circleProgress.Size = new System.Drawing.Size(91, 23);
            this.circleProgress.SpokeColor = System.Drawing.Color.White;
            this.circleProgress.SpokeThickness = 4;
            this.circleProgress.TabIndex = 2;
            this.circleProgress.Text = "circleProgressBar1";
            this.circleProgress.Visible = false;
            this.circleProgress.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
            this.circleProgress.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            // 
            // NextSampleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Highlight;
            this.ClientSize = new System.Drawing.Size(276, 106);
            this.Controls.Add(this.txtSampleNo);
            this.Controls.Add(this.lblPreSample);
            this.Controls.Add(this.circleProgress);
            this.Controls.Add(this.lblAnalyzeModel);
            this.Controls.Add(this.lblSampleNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(276, 70);
            this.Name = "NextSampleForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "NextSampleForm";
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
