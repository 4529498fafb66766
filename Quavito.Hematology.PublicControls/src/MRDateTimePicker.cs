using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// The customized DateTimePicker which supports an empty value.
    /// </summary>
    public class MRDateTimePicker : DateTimePicker, IControlEditing
    {
        /// <summary>
        /// Win32 WM_CHAR message id. It is filtered together with WM_KEYDOWN in WndProc.
        /// </summary>
        private const int WmChar = 0x0102;

        /// <summary>
        /// oldFormat and oldCustomFormat hold the display format while the control shows no value.
        /// They are put back once a real date is assigned.
        /// </summary>
        private DateTimePickerFormat oldFormat = DateTimePickerFormat.Long;

        private string oldCustomFormat;

        private bool allowUserClearValue = true;

        private bool isNull;

        /// <summary>
        /// Occurs when the content of the control is ready to be edited.
        /// </summary>
        public event EventHandler<CancelEventArgs> ControlContentEditing;

        /// <summary>
        /// Gets or sets the whether allow user clear the value to tell that the value is not set.
        /// </summary>
        [DefaultValue(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public bool AllowUserClearValue
        {
            get { return allowUserClearValue; }
            set { allowUserClearValue = value; }
        }

        /// <summary>
        /// Gets whether the value is null.
        /// </summary>
        public bool IsNull
        {
            get { return isNull; }
        }

        /// <summary>
        /// Hides the BackgroundImage property from the Visual Studio Properties window at design time.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// Gets or sets the currently selected value.
        /// </summary>
        /// <returns>The <see cref="T:System.DateTime"/> value assigned to the control.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new DateTime Value
        {
            // DateTime.MinValue is the "no value" marker in both directions. The getter returns it
            // while isNull is set, whatever base.Value holds.
            get { return isNull ? DateTime.MinValue : base.Value; }
            set
            {
                try
                {
                    if (value == DateTime.MinValue)
                    {
                        // set to null
                        if (!isNull)
                        {
                            oldFormat = Format;
                            oldCustomFormat = CustomFormat;
                            isNull = true;
                        }
                        Format = DateTimePickerFormat.Custom;
                        // A custom format of a single space shows blank text while the underlying
                        // base.Value is kept.
                        CustomFormat = " ";
                    }
                    else
                    {
                        // set to non-null
                        if (isNull)
                        {
                            Format = oldFormat;
                            CustomFormat = oldCustomFormat;
                            isNull = false;
                        }
                        base.Value = value;
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    // set to null
                    if (!isNull)
                    {
                        oldFormat = Format;
                        oldCustomFormat = CustomFormat;
                        isNull = true;
                    }
                    Format = DateTimePickerFormat.Custom;
                    CustomFormat = " ";
                }
            }
        }

        /// <summary>
        /// Raises the CloseUp event.
        /// </summary>
        /// <param name="eventargs">
        /// E.
        /// </param>
        protected override void OnCloseUp(EventArgs eventargs)
        {
            // calendar closed but nothing was selected
            if (MouseButtons == MouseButtons.None && isNull)
            {
                Format = oldFormat;
                CustomFormat = oldCustomFormat;
                isNull = false;
            }
            base.OnCloseUp(eventargs);
        }

        /// <summary>
        /// Hanldes the delete key.
        /// </summary>
        /// <param name="e">
        /// The KeyEventArg.
        /// </param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (null == e)
            {
                base.OnKeyDown(e);
                return;
            }
            // The base handler runs before the clear, so Delete still reaches it and key handlers
            // see the previous value.
            base.OnKeyDown(e);
            if ((Keys.Delete == e.KeyCode) && allowUserClearValue)
            {
                Value = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Raises the <see cref="DateTimePicker.DropDown"/> event.
        /// </summary>
        /// <param name="eventargs">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnDropDown(EventArgs eventargs)
        {
            if (IsNull)
            {
                // Opens the calendar on today. isNull stays true until OnCloseUp.
                base.Value = DateTime.Now;
            }
            base.OnDropDown(eventargs);
        }

        /// <summary>
        /// Handles the mouse message.
        /// </summary>
        /// <param name="m">
        /// The received message.
        /// </param>
        protected override void WndProc(ref Message m)
        {
            // Key and character messages are raised through ControlContentEditing first. A handler
            // that sets Cancel swallows the message, so the value cannot be typed.
            switch (m.Msg)
            {
                // bypass the default WM_KEYDOWN handler
                case NativeMethods.WM_KEYDOWN:
                case WmChar:
                    if (ControlContentEditing != null)
                    {
                        CancelEventArgs e = new CancelEventArgs();
                        ControlContentEditing(this, e);
                        if (e.Cancel)
                        {
                            break;
                        }
                    }
                    base.WndProc(ref m);
                    break;
                // bypass the default WM_LBUTTONDOWN handler
                case NativeMethods.WM_LBUTTONDOWN:
                    // Uses the current cursor position, not the message's lParam. Only a press
                    // inside the drop-down button asks ControlContentEditing; presses elsewhere
                    // pass straight through.
                    Point clickLocation = PointToClient(MousePosition);
                    NativeMethods.DATETIMEPICKERINFO dtInfo = NativeMethods.DATETIMEPICKERINFO.Empty;
                    NativeMethods.SendMessage(Handle, NativeMethods.DTM_GETDATETIMEPICKERINFO, IntPtr.Zero, ref dtInfo);
                    bool dropDownRectangleClicked = dtInfo.RCButton.Rect.Contains(clickLocation);
                    if (dropDownRectangleClicked && ControlContentEditing != null)
                    {
                        CancelEventArgs clickArgs = new CancelEventArgs();
                        ControlContentEditing(this, clickArgs);
                        if (clickArgs.Cancel)
                        {
                            break;
                        }
                    }
                    base.WndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
    }
}
