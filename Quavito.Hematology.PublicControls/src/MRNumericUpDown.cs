/*
 * A NumericUpDown that paints its own up/down button images and can pop up a track-bar drop-down
 * beside itself for picking the value. While the control's handle exists, the button pair is
 * subclassed through UpDownButtonNativeWindow, whose WM_PAINT handling calls back into
 * OnPaintUpDown. OnPaintUpDown picks images from the press and hover state recorded by the mouse
 * overrides. The drop-down works in integers, so step sizes are pushed to it multiplied by 10 to
 * the power of DecimalPlaces, and its value changes are clamped and written back to Value. A press
 * on the buttons that ends by mouse-up or focus loss raises EndMouseUpDown, and closing the
 * drop-down refills an empty Text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class MRNumericUpDown : NumericUpDown
    {
        /// <summary>
        /// Image names passed to DrawHelper.DrawImageScale for each half of the button pair, chosen
        /// per state in OnPaintUpDown.
        /// </summary>
        private const string StrNextAvailable = "NextAvailable";
        private const string StrNextFloat = "NextFloat";
        private const string StrNextInvalid = "NextInvalid";
        private const string StrNextPress = "NextPress";
        private const string StrPreviousAvailable = "PreviousAvailable";
        private const string StrPreviousFloat = "PreviousFloat";
        private const string StrPreviousInvalid = "PreviousInvalid";
        private const string StrPreviousPress = "PreviousPress";

        private const int Floor = 10;

        #region Fields
        /// <summary>
        /// Subclass of the button pair's window; it exists only between OnHandleCreated and
        /// OnHandleDestroyed.
        /// </summary>
        private UpDownButtonNativeWindow updownButtonNativeWindow;
        /// <summary>
        /// Created lazily on the first ShowDropDown. While it is null, the property setters below
        /// only store their values.
        /// </summary>
        private TrackBarStripDropDown trackBarDropDown;

        private bool hasDropDown;
        /// <summary>
        /// Which half of the button pair a press was recorded on. OnMouseDown sets these, OnMouseUp
        /// clears them, and painting reads them.
        /// </summary>
        private bool isupMouseDown;
        private bool isdownMouseDown;

        private decimal tickFrequency = 1;
        private decimal largeChange = 5;
        private decimal smallChange = 1;

        private int dropDownWidth = 60;

        private bool isUpdateText = true;

        /// <summary>
        /// True from a left press inside the button pair until mouse-up, a move with the left
        /// button released, or focus loss. It gates EndMouseUpDown so the event fires once per
        /// press.
        /// </summary>
        private bool isUpdownButtonPressing;

        /// <summary>
        /// Raised when a press on the buttons ends, by mouse-up or by focus loss; Reason says
        /// which.
        /// </summary>
        public event EventHandler<MRNumericUpDownEndMouseUpDownEventArgs> EndMouseUpDown;
        public event EventHandler TrackBarEndTrack;
        #endregion

        #region Properties
        /// <summary>
        /// When true, entering the control or a left click with focus inside shows the drop-down;
        /// setting it to false does not close one that is already open.
        /// </summary>
        [DefaultValue(false)]
        public bool HasDropDown
        {
            get { return this.hasDropDown; }
            set
            {
                this.hasDropDown = value;
            }
        }

        [DefaultValue(1)]
        public decimal TickFrequency
        {
            get
            {
                return this.tickFrequency;
            }
            set
            {
                this.tickFrequency = value;
                if (this.trackBarDropDown != null)
                {
                    // Converted to the drop-down's integer units: with DecimalPlaces 2, a
                    // TickFrequency of 0.5 becomes 50. The cast truncates, so 0.004 becomes 0.
                    this.trackBarDropDown.TickFrequency = (int)(this.tickFrequency * MagnifyTimes);
                }
            }
        }

        [DefaultValue(5)]
        public decimal LargeChange
        {
            get { return this.largeChange; }
            set
            {
                // Negative steps are rejected before the value is stored; zero is allowed.
                if (value < 0)
                {
                    throw new ArgumentException("LargeChange must not be less than 0.");
                }
                this.largeChange = value;
                if (this.trackBarDropDown != null)
                {
                    this.trackBarDropDown.LargeChange = (int)(this.largeChange * MagnifyTimes);
                }
            }
        }

        [DefaultValue(1)]
        public decimal SmallChange
        {
            get { return this.smallChange; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("SmallChange must not be less than 0.");
                }
                this.smallChange = value;
                if (this.trackBarDropDown != null)
                {
                    this.trackBarDropDown.SmallChange = (int)(this.smallChange * MagnifyTimes);
                }
            }
        }

        [DefaultValue(60)]
        public int DropDownWidth
        {
            get { return this.dropDownWidth; }
            set
            {
                this.dropDownWidth = value;
                if (this.trackBarDropDown != null)
                {
                    this.trackBarDropDown.TrackBarWidth = this.dropDownWidth;
                }
            }
        }

        /// <summary>
        /// This hides the base Maximum so the drop-down's range follows it. Assignments made
        /// through a NumericUpDown-typed reference reach base.Maximum directly and skip
        /// UpdateRange.
        /// </summary>
        public new decimal Maximum
        {
            get { return base.Maximum; }
            set
            {
                base.Maximum = value;
                if (this.trackBarDropDown != null)
                {
                    this.trackBarDropDown.UpdateRange();
                }
            }
        }

        public new decimal Minimum
        {
            get { return base.Minimum; }
            set
            {
                base.Minimum = value;
                if (this.trackBarDropDown != null)
                {
                    this.trackBarDropDown.UpdateRange();
                }
            }
        }

        public new int DecimalPlaces
        {
            get
            {
                return base.DecimalPlaces;
            }
            set
            {
                base.DecimalPlaces = value;
                if (this.trackBarDropDown != null)
                {
                    this.trackBarDropDown.SetMagnifyPow(base.DecimalPlaces);
                    this.trackBarDropDown.UpdateRange();
                }
                //保存 DecimalPlaces 后相应转变 TickFrequency、LargeChange 与 SmallChange
                TickFrequency = tickFrequency;
                // Reassigning the stored values runs each setter again and re-pushes the steps
                // with the new MagnifyTimes. The negative checks cannot throw here because the
                // stored values already passed them.
                LargeChange = largeChange;
                SmallChange = smallChange;
            }
        }

        internal System.Windows.Forms.Control UpDownButton
        {
            get
            {
                // Treats the first child control as the button pair; every hover, rectangle and
                // paint helper below relies on this.
                return this.Controls[0];
            }
        }

        /// <summary>
        /// Reads the live global mouse state, not an event's buttons, so it is true even when the
        /// press started outside this control.
        /// </summary>
        protected static bool LeftKeyPressed
        {
            get
            {
                //判定LButton是否在按压
                return ((int)MouseButtons.Left == (int)(Control.MouseButtons & MouseButtons.Left));
            }
        }

        protected static bool RightKeyPressed
        {
            get
            {
                return (int)MouseButtons.Right == (int)(Control.MouseButtons & MouseButtons.Right);
            }
        }

        /// <summary>
        /// Tested against the live cursor: the point must be inside the button bounds and at or
        /// above their vertical midpoint. For example, Top 2 and Bottom 22 give a midpoint of 12,
        /// so Y 12 is the up half and Y 13 the down half.
        /// </summary>
        protected bool UpButtonMouseHover
        {
            get
            {
                Point posInClient = Control.MousePosition;
                posInClient = this.PointToClient(posInClient);
                //注意posInClient相对于this的client，但UpDownButton相对于this控件
                return UpDownButton.Bounds.Contains(posInClient) && posInClient.Y <= (UpDownButton.Top + UpDownButton.Bottom) / 2;
            }
        }

        protected bool DownButtonMouseHover
        {
            get
            {
                Point posInClient = Control.MousePosition;
                posInClient = this.PointToClient(posInClient);
                //注意posInClient相对于this的client，但UpDownButton相对于this控件
                return UpDownButton.Bounds.Contains(posInClient) && posInClient.Y > (UpDownButton.Top + UpDownButton.Bottom) / 2;
            }
        }

        protected Rectangle UpDownRect
        {
            get { return this.UpDownButton.Bounds; }
        }

        /// <summary>
        /// Rectangles in the button's own coordinates, used for painting into its device context; a
        /// height of 20 gives up (0,0,w,10) and down (0,10,w,10).
        /// </summary>
        protected Rectangle UpDownUpRect
        {
            get
            {
                return new Rectangle(0, 0, this.UpDownButton.Width, this.UpDownButton.Height / 2);
            }
        }

        protected Rectangle UpDownDownRect
        {
            get
            {
                return new Rectangle(0, this.UpDownButton.Height / 2, this.UpDownButton.Width, this.UpDownButton.Height / 2);
            }
        }

        /// <summary>
        /// When false, UpdateText does nothing, so derived classes can turn off the Text refill
        /// that follows closing the drop-down.
        /// </summary>
        [DefaultValue(true)]
        protected bool IsUpdateText
        {
            get { return isUpdateText; }
            set { isUpdateText = value; }
        }

        /// <summary>
        /// Factor between control values and the drop-down's integers: 1 with no decimals, 100 with
        /// DecimalPlaces 2.
        /// </summary>
        private int MagnifyTimes
        {
            get
            {
                return (int)Math.Pow(10, this.DecimalPlaces);
            }
        }
        #endregion

        #region internal实现
        internal void NotifyTrackBarEndTrack()
        {
            OnTrackBarEndTrack(EventArgs.Empty);
        }

        /// <summary>
        /// Closes an open drop-down on request from outside the control. With isappClicked true, it
        /// closes only when the cursor is outside both this control and the drop-down, compared in
        /// screen coordinates. With false, it always closes. Both paths refill Text afterwards.
        /// </summary>
        internal void DismissDropDown(bool isappClicked)
        {
            // A call that arrives before the handle exists or after disposal does nothing.
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                if (this.trackBarDropDown != null && this.trackBarDropDown.Visible)
                {
                    if (isappClicked)
                    {
                        Point curMouseInScreen = Control.MousePosition;
                        Rectangle numericBounds = this.RectangleToScreen(new Rectangle(0, 0, this.Width, this.Height));
                        Rectangle dropdownBounds = this.trackBarDropDown.RectangleToScreen(new Rectangle(Point.Empty, this.trackBarDropDown.Size));
                        //防止点击numericbox（焦点已经转移，自动drawdrop）
                        if (!numericBounds.Contains(curMouseInScreen) && !dropdownBounds.Contains(curMouseInScreen))
                        { //注意相对于屏幕坐标系
                            this.trackBarDropDown.Close();
                            UpdateText();
                        }
                    }
                    else
                    {
                        this.trackBarDropDown.Close();
                        UpdateText();
                    }
                }
            }
        }
        #endregion

        #region Inherits
        /// <summary>
        /// Lets the internal native window reach the protected virtual painter, so overrides of
        /// OnPaintUpDown in derived classes take effect.
        /// </summary>
        internal void PaintUpDownInternal(PaintEventArgs e)
        {
            OnPaintUpDown(e);
        }

        #region OnXxxx

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Paired with Remove in OnHandleDestroyed, so a handle that is recreated later is
            // registered again.
            MRNumericUpDownManager.Add(this);
            if (this.updownButtonNativeWindow == null)
            {
                // Attaches to the button pair's handle. A new one is made after each handle
                // recreation, because OnHandleDestroyed disposes it and sets the field to null.
                this.updownButtonNativeWindow = new UpDownButtonNativeWindow(this);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            MRNumericUpDownManager.Remove(this);
            if (this.updownButtonNativeWindow != null)
            {
                this.updownButtonNativeWindow.Dispose();
                this.updownButtonNativeWindow = null;
            }
        }

        /// <summary>
        /// NumericUpDown
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e == null)
            {
                return;
            }

            // Midpoint of the button pair in this control's coordinates; a Y at or above it counts
            // as the up half.
            int floor = (UpDownButton.Top + UpDownButton.Bottom) / 2;
            // While a half is already recorded, a further left press picks the half from Y even
            // outside the buttons. Otherwise a half is recorded only for presses inside the button
            // bounds.
            if ((isupMouseDown || isdownMouseDown) && MouseButtons.Left == e.Button)
            {
                //已经按下，鼠标左键按下鼠标继续在区域内移动或外面往里面移，记录描述
                isupMouseDown = e.Y <= floor;
                isdownMouseDown = e.Y > floor;
            }
            else
            {
                //判定是否在区域内按下鼠标，记录描述状态
                Rectangle updownArea = UpDownButton.Bounds;
                if (updownArea.Contains(e.X, e.Y))
                {
                    isupMouseDown = e.Y <= floor;
                    isdownMouseDown = e.Y > floor;
                }
            }

            bool isleftDown = ((e.Button & MouseButtons.Left) != 0);
            if (isleftDown)
            {
                //确认是否是有效区域按下
                if (this.UpDownRect.Contains(e.X, e.Y))
                {
                    isUpdownButtonPressing = true;
                }
            }

            // A left click while focus is inside shows the drop-down; ShowDropDown does nothing if
            // it is already visible.
            if ((e != null) && (MouseButtons.Left == e.Button) && hasDropDown && this.ContainsFocus)
            {
                ShowDropDown();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            base.OnMouseMove(e);
            // A move with the left button released ends the press silently, so a later mouse-up
            // raises no EndMouseUpDown.
            if (isUpdownButtonPressing)
            {
                bool isValidPressed = ((e.Button & MouseButtons.Left) != 0);
                if (!isValidPressed)
                {
                    isUpdownButtonPressing = false;
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (mevent == null)
            {
                throw new ArgumentNullException("mevent");
            }

            base.OnMouseUp(mevent);
            //注意按下时OnMouseUp与OnLostFocus赋值isUpdownButtonPressing=false
            //OnMouseUp时检查isUpdownButtonPressing是否为true判定是否出发OnEndMouseUpDown方法
            //OnLostFocus时仅归零复位isUpdownButtonPressing变量，只有Mouse一次点击完业务事件才会触发
            bool isValidPressed = ((mevent.Button & System.Windows.Forms.MouseButtons.Left) != 0);
            if (isUpdownButtonPressing)
            {
                if (isValidPressed)
                {
                    // Fires only when the released buttons include Left; a right-button release
                    // just clears the flags below.
                    OnEndMouseUpDown(new MRNumericUpDownEndMouseUpDownEventArgs(MRNumericUpDownEndMouseUpDownReason.MouseUp));
                }
            }
            //排除左键已经松开，右键由按住到松开UpdateDownAction传播进来时再发isUpdownButtonPressing重复事件
            isUpdownButtonPressing = false;
            this.isupMouseDown = false;
            this.isdownMouseDown = false;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Derived classes can replace the action taken on entering by overriding
            // ShowDropDownOnEnter.
            if (this.Visible && this.ContainsFocus && this.hasDropDown)
            {
                ShowDropDownOnEnter();
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // CloseDropDown leaves the drop-down open if focus moved into it.
            this.CloseDropDown();
            //处理按住LostFocus时右键的isUpdownButtonPressing便意问题
            if (isUpdownButtonPressing)
            {
                // Reports LostFocus once and clears the flag, so the later mouse-up does not
                // report the same press again.
                OnEndMouseUpDown(new MRNumericUpDownEndMouseUpDownEventArgs(MRNumericUpDownEndMouseUpDownReason.LostFocus));
                isUpdownButtonPressing = false;
            }
        }
        #endregion

        #region Virtual Methods
        protected virtual void ShowDropDownOnEnter()
        {
            ShowDropDown();
        }

        /// <summary>
        /// Clears to white, then paints both halves, with cases checked in this order. Disabled
        /// gives the Invalid pair. A recorded half with the left button held shows Press on that
        /// half only while the cursor is over it (Float otherwise), and Float on the other half. A
        /// recorded half with no left button gives both Float. With nothing recorded, any held
        /// button gives both Available; otherwise both are Float when hovering either half and
        /// Available when not.
        /// </summary>
        protected virtual void OnPaintUpDown(PaintEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            e.Graphics.Clear(Color.White);
            if (!this.Enabled)
            {
                //invalid state
                DrawHelper.DrawImageScale(e.Graphics, StrPreviousInvalid, this.UpDownUpRect, false);
                DrawHelper.DrawImageScale(e.Graphics, StrNextInvalid, this.UpDownDownRect, false);
                return;
            }

            if (isupMouseDown || isdownMouseDown)
            {
                if (LeftKeyPressed)
                {
                    if (isupMouseDown)
                    {
                        //press state
                        DrawHelper.DrawImageScale(e.Graphics, this.UpButtonMouseHover ? StrPreviousPress : StrPreviousFloat, this.UpDownUpRect, false);
                        DrawHelper.DrawImageScale(e.Graphics, StrNextFloat, this.UpDownDownRect, false);
                    }
                    else
                    {
                        //press state
                        DrawHelper.DrawImageScale(e.Graphics, StrPreviousFloat, this.UpDownUpRect, false);
                        DrawHelper.DrawImageScale(e.Graphics, this.DownButtonMouseHover ? StrNextPress : StrNextFloat, this.UpDownDownRect, false);
                    }
                }
                else
                {
                    DrawHelper.DrawImageScale(e.Graphics, StrPreviousFloat, this.UpDownUpRect, false);
                    DrawHelper.DrawImageScale(e.Graphics, StrNextFloat, this.UpDownDownRect, false);
                    return;
                }
            }
            else
            {
                if (LeftKeyPressed || MRNumericUpDown.RightKeyPressed)
                {
                    //available state
                    DrawHelper.DrawImageScale(e.Graphics, StrPreviousAvailable, this.UpDownUpRect, false);
                    DrawHelper.DrawImageScale(e.Graphics, StrNextAvailable, this.UpDownDownRect, false);
                }
                else
                {
                    DrawHelper.DrawImageScale(e.Graphics, ((this.UpButtonMouseHover || this.DownButtonMouseHover) ? StrPreviousFloat : StrPreviousAvailable), this.UpDownUpRect, false);
                    DrawHelper.DrawImageScale(e.Graphics, ((this.UpButtonMouseHover || this.DownButtonMouseHover) ? StrNextFloat : StrNextAvailable), this.UpDownDownRect, false);
                }
            }
        }

        /// <summary>
        /// Overrides must call this base method, or EndMouseUpDown subscribers are not told.
        /// </summary>
        protected virtual void OnEndMouseUpDown(MRNumericUpDownEndMouseUpDownEventArgs e)
        {
            if (this.EndMouseUpDown != null)
            {
                this.EndMouseUpDown(this, e);
            }
        }

        protected virtual void OnTrackBarEndTrack(EventArgs e)
        {
            if (this.TrackBarEndTrack != null)
            {
                this.TrackBarEndTrack(this, e);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills Text from Value only when Text is empty and IsUpdateText is set. In hexadecimal
        /// mode the value is truncated to long, so 255.9 gives "FF". Otherwise the format is N or F
        /// followed by DecimalPlaces in the current culture; for example, 1234.5 with DecimalPlaces
        /// 2 and ThousandsSeparator gives "1,234.50" under en-US.
        /// </summary>
        protected virtual void UpdateText()
        {
            if (!IsUpdateText)
            {
                return;
            }

            if (!string.IsNullOrEmpty(this.Text))
            {
                return;
            }

            decimal value = Value;
            if (this.Hexadecimal)
            {
                this.Text = ((long)value).ToString("X");
            }
            else
            {
                this.Text = value.ToString((ThousandsSeparator ? "N" : "F") + (DecimalPlaces).ToString(CultureInfo.InvariantCulture));
            }
        }
        #endregion
        #endregion

        #region Private实现
        /// <summary>
        /// Builds the drop-down only once. AutoClose is turned off, so closing it is left to
        /// DismissDropDown and CloseDropDown.
        /// </summary>
        private void CreateTrackBarDropDown()
        {
            if (this.trackBarDropDown == null)
            {
                this.trackBarDropDown = new TrackBarStripDropDown(this);
                this.trackBarDropDown.AutoClose = false;

                // Runs the DecimalPlaces setter now that the field is set, which pushes the power,
                // the range refresh and the scaled steps into the new drop-down. It must follow
                // the assignment above, or the setter would skip the drop-down.
                this.DecimalPlaces = base.DecimalPlaces;
                this.trackBarDropDown.TrackBarWidth = this.dropDownWidth;

                this.trackBarDropDown.ValueChanged += this.OnTrackBarDropDownValueChanged;
            }
        }

        private void ShowDropDown()
        {
            if (this.trackBarDropDown == null)
            {
                CreateTrackBarDropDown();
            }

            if (!this.trackBarDropDown.Visible)
            {
                int dropDownHeight = this.trackBarDropDown.TrackBarHeight;
                // Placed at this control's right edge and centred vertically: a drop-down height
                // of 40 against a control height of 20 gives a Y offset of -10.
                this.trackBarDropDown.Show(this, this.Width, -(dropDownHeight - this.Height) / 2);
            }
        }

        private void CloseDropDown()
        {
            //click button时该事件在MouseDown之前发生，检测ContainsFocus防止闪烁
            if (this.trackBarDropDown != null && this.trackBarDropDown.Visible && !this.ContainsFocus && !this.trackBarDropDown.ContainsFocus)
            {
                this.trackBarDropDown.Close();
                UpdateText();
            }
        }

        private void OnTrackBarDropDownValueChanged(object sender, ValueChangedEventArgs e)
        {
            decimal trackValue = e.TrackValue;

            // Clamped before assigning, because NumericUpDown.Value throws
            // ArgumentOutOfRangeException outside Minimum..Maximum. For example, a range of 0..10
            // with a track value of 12.5 stores 10.
            trackValue = (trackValue > this.Maximum) ? this.Maximum : trackValue;
            trackValue = (trackValue < this.Minimum) ? this.Minimum : trackValue;

            this.Value = trackValue;
        }
        #endregion
    }
}
