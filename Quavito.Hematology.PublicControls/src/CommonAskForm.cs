/*
 * Shows a modal question dialog driven by an IMsgAskModel and returns the AskResult the user
 * picks. Show fills the caption, message, icon and one to three buttons from the model, subscribes
 * to the model's TimeOutChanged and Closed events, and then blocks in ShowDialog. OnLoad sizes the
 * form around the message, and OnShown focuses the button that matches the current answer. A
 * button click stores its value in askResult and then closes the form the same way a model close
 * does. Show therefore returns whatever askResult holds when the dialog ends, which starts as the
 * model's default option.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.PublicControls
{
    public partial class CommonAskForm : MRFormFoundation
    {
        public CommonAskForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The model being shown, kept so its event handlers can be detached on a repeated Show, on
        /// close and on Dispose.
        /// </summary>
        private IMsgAskModel model;
        /// <summary>
        /// The answer Show returns: it starts as the model's default option and a button click
        /// overwrites it.
        /// </summary>
        private AskResult askResult;
        /// <summary>
        /// InitBtn binds these options to the buttons; a hidden button's field keeps any earlier
        /// value, so OnShown checks visibility before comparing.
        /// </summary>
        private AskResult leftValue;
        private AskResult midValue;
        private AskResult rightValue;
        public AskResult Show(IWin32Window owner, IMsgAskModel srcmodel)
        {
            if (srcmodel == null)
            {
                throw new ArgumentNullException("srcmodel");
            }

            UnregisteEvents();

            model = srcmodel;
            // DefaultOption is used as an index into Optionals, so it picks a position in that
            // list rather than naming a value.
            askResult = model.Optionals[(int)model.DefaultOption];
            // The disposed checks, the setup and the subscriptions all run under the model's
            // SyncObj lock; if either side is already disposed, the default answer comes back
            // without showing anything.
            lock (model.SyncObj)
            {
                if (IsDisposed || model.IsDisposed)
                {
                    return askResult;
                }

                if (!IsHandleCreated)
                {
                    // Creates the handle up front so InvokeRequired in the event handlers refers
                    // to this form's own thread.
                    this.CreateControl();
                }

                Text = model.Caption;
                UpdateCountDown();
                InitBtn();
                InitIcon();
                PerformLayout();
                // Detaching first means a repeated Show on the same model never attaches the
                // handlers twice.
                UnregisteEvents();
                model.TimeOutChanged += OnModelTimeOutChanged;
                model.Closed += OnModelClosed;
            }

            try
            {
                // Blocks until the dialog closes; askResult then holds the clicked button's value,
                // or the default if the model closed it.
                this.ShowDialog(owner);
                return askResult;
            }
            catch (ObjectDisposedException)
            {
                // If the form is disposed while opening, the handlers are detached and the current
                // answer is returned in place of the exception.
                UnregisteEvents();
                return askResult;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after Show has set the texts, so the auto-sized label and buttons already have
            // their final sizes.
            ResizeForm();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Focus goes to the visible button whose value equals the current answer, falling back
            // to the right button, which is visible for every option count.
            if (btnLeft.Visible && leftValue == askResult)
            {
                btnLeft.Focus();
            }
            else if (btnMid.Visible && midValue == askResult)
            {
                btnMid.Focus();
            }
            else
            {
                btnRight.Focus();
            }
        }

        /// <summary>
        /// Maps a result to its localized caption; any value without a case gets an empty string.
        /// </summary>
        private static string GetString(AskResult askResult)
        {
            switch (askResult)
            {
                case AskResult.Ok:
                    return ControlResManager.GetStrOrId("IDS_DEBUG_CONT_OK");

                case AskResult.Cancel:
                    return ControlResManager.GetStrOrId("IDS_DEBUG_CONT_CANNEL");

                case AskResult.Yes:
                    return ControlResManager.GetStrOrId("IDS_DEBUG_CONT_YES");

                case AskResult.No:
                    return ControlResManager.GetStrOrId("IDS_DEBUG_CONT_NO");

                case AskResult.Retry:
                    return ControlResManager.GetStrOrId("IDS_DEBUG_CONT_RETRY");

                case AskResult.Ignore:
                    return ControlResManager.GetStrOrId("IDS_DEBUG_CONT_IGNORE");

                case AskResult.Abort:
                    return ControlResManager.GetStrOrId("IDS_DEBUG_CONT_ABORT");
            }
            return string.Empty;
        }

        private void InitIcon()
        {
            // A single option uses the information image, and two or more use the question image.
            if (1 == model.Optionals.Count)
            {
                picWarn.Image = Properties.Resources.AskInfo;
            }
            else
            {
                picWarn.Image = Properties.Resources.Ask;
            }
        }

        private void InitBtn()
        {
            // Buttons fill from the right: one option uses only the right button, two use the
            // middle and right buttons, and a larger count shows all three with Optionals[0..2]
            // and ignores any further entries.
            if (1 == model.Optionals.Count)
            {
                btnLeft.Visible = false;
                btnMid.Visible = false;
                btnRight.Visible = true;
                rightValue = model.Optionals[0];
                btnRight.Text = GetString(rightValue);
            }
            else if (2 == model.Optionals.Count)
            {
                btnLeft.Visible = false;
                btnMid.Visible = true;
                btnRight.Visible = true;
                midValue = model.Optionals[0];
                rightValue = model.Optionals[1];
                btnMid.Text = GetString(midValue);
                btnRight.Text = GetString(rightValue);
            }
            else
            {
                btnLeft.Visible = true;
                btnMid.Visible = true;
                btnRight.Visible = true;
                leftValue = model.Optionals[0];
                midValue = model.Optionals[1];
                rightValue = model.Optionals[2];
                btnLeft.Text = GetString(leftValue);
                btnMid.Text = GetString(midValue);
                btnRight.Text = GetString(rightValue);
            }
        }

        private void UpdateCountDown()
        {
            lblContent.Text = model.FmtMsg;
            // Refresh forces an immediate repaint rather than waiting for the next paint message.
            Refresh();
        }

        private void UnregisteEvents()
        {
            // Called from Dispose and before each subscription; it does nothing before a model has
            // been assigned.
            if (null != model)
            {
                model.TimeOutChanged -= OnModelTimeOutChanged;
                model.Closed -= OnModelClosed;
            }
        }

        private void OnModelClosed(object sender, EventArgs e)
        {
            // Off the UI thread, the call is re-queued onto it; if queuing fails, closing
            // continues on the calling thread.
            if (InvokeRequired && SwitchThreadWrapper.TryBeginInvoke(this, () => OnModelClosed(sender, e)))
            {
                return;
            }
            UnregisteEvents();
            // Close is skipped once the form is disposed, because a button click and a model close
            // can both arrive.
            if (!IsDisposed)
            {
                Close();
            }
        }

        private void OnModelTimeOutChanged(object sender, EventArgs e)
        {
            // Only the UI thread updates the label; an update from another thread that cannot be
            // queued is dropped.
            if (InvokeRequired)
            {
                SwitchThreadWrapper.TryBeginInvoke(this, () => OnModelTimeOutChanged(sender, e));
            }
            else
            {
                UpdateCountDown();
            }
        }

        private void OnBtnLeft_Click(object sender, EventArgs e)
        {
            // The answer is set before closing so ShowDialog returns it; the click then follows
            // the model-close path.
            askResult = leftValue;
            OnModelClosed(model, EventArgs.Empty);
        }

        private void OnBtnMid_Click(object sender, EventArgs e)
        {
            askResult = midValue;
            OnModelClosed(model, EventArgs.Empty);
        }

        private void OnBtnRight_Click(object sender, EventArgs e)
        {
            askResult = rightValue;
            OnModelClosed(model, EventArgs.Empty);
        }

        private void ResizeForm()
        {
            const int GAP = 6;
            const int MARGIN = 15;

            // Positive when the auto-sized label reaches past the right button, meaning the
            // message must wrap and the form must widen.
            int widthGap = lblContent.Right - btnRight.Right;
            if (widthGap > 0)
            {
                // Estimates the text's length as one line: label width times line count, with at
                // least one line.
                int lineCount = lblContent.Height / lblContent.Font.Height;
                lineCount = lineCount <= 0 ? 1 : lineCount;
                int wChar = lblContent.Width * lineCount;
                // A width of sqrt(3.5 × length × lineHeight) gives a text block about 3.5 times
                // wider than it is tall; for example, one 1000-px line at font height 21 gives
                // sqrt(73500) ≈ 271.
                int width = (int)(Math.Sqrt(3.5 * wChar * lblContent.Font.Height));

                int tmp = btnRight.Right - lblContent.Left;
                // The width is never less than the span from the label to the right button (366 −
                // 71 = 295 in the designer layout), so 271 becomes 295.
                width = Math.Max(width, tmp);

                Rectangle workingArea = Screen.GetWorkingArea(this);
                // The working-area sizes are raised to at least this span and the form height
                // before 100 and 70 pixels are taken off for the width and height caps.
                workingArea.Width = workingArea.Width < tmp ? tmp : workingArea.Width;
                workingArea.Height = workingArea.Height < Height ? Height : workingArea.Height;
                width = Math.Min(width, workingArea.Width - 100);

                lblContent.MaximumSize = new Size(width, workingArea.Height - 70);
                // Measured again after wrapping; the form grows by any remaining overflow and
                // shifts left by half of it to stay centred.
                widthGap = lblContent.Right - btnRight.Right;
                widthGap = widthGap < 0 ? 0 : widthGap;
                Left -= widthGap / 2;
                Width += widthGap;
            }

            int margin = GAP;

            // mid button
            Point ptMid = btnMid.Location;
            // The right button is anchored right, so the middle and left buttons are placed 6 px
            // apart to its left; hidden buttons are positioned too.
            ptMid.X = btnRight.Left - btnMid.Width - margin;
            btnMid.Location = ptMid;

            // left button
            Point ptLeft = btnLeft.Location;
            ptLeft.X = btnMid.Left - btnLeft.Width - margin;
            btnLeft.Location = ptLeft;

            // If the left button would start left of the icon, the form widens by the overlap, and
            // the right anchors move all three buttons along with it.
            widthGap = picWarn.Left - ptLeft.X;
            if (widthGap > 0)
            {
                Width += widthGap;
            }

            PerformLayout();

            // The buttons are anchored to the bottom, so changing Height by heightGap puts them 15
            // px under the label; with the designer's 21-px line at y 44, tail is 80 and heightGap
            // is −14, so the form shrinks by 14 and moves down 7.
            int tail = lblContent.Bottom + MARGIN;
            int heightGap = tail - btnRight.Top;
            Top -= heightGap / 2;
            // Top is clamped so a tall message never moves the form above screen coordinate 0.
            Top = Top < 0 ? 0 : Top;
            Height += heightGap;
        }

    }
}
