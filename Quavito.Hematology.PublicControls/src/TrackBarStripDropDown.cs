/*
 * Drops down a slider (a CombinationTrackBar in a ToolStripControlHost) that mirrors an
 * MRNumericUpDown. Decimal values are scaled to integers by 10 to the power of the updown's
 * DecimalPlaces: updown changes move the slider, and slider changes are raised as ValueChanged
 * with the value scaled back to a decimal. The drop-down closes on Escape, on any key combined
 * with Alt, or when focus leaves both the slider and the updown, and it tells the updown when a
 * drag ends.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class TrackBarStripDropDown : MRToolStripDropDown
    {
        private const int Floor = 10;

        /// <summary>
        /// The hosted slider; it lives as long as the drop-down and is added to its items by
        /// InitDropDown.
        /// </summary>
        private CombinationTrackBar combinationTrackBar = new CombinationTrackBar();

        private MRNumericUpDown numericUpDown;

        public TrackBarStripDropDown(MRNumericUpDown updown)
        {
            if (updown == null)
            {
                throw new ArgumentNullException("updown");
            }

            // Stored before InitNumericUpDown and UpdateRange, which both read it.
            this.numericUpDown = updown;

            InitNumericUpDown();

            this.BackColor = Color.FromArgb(44, 58, 75);
            this.DropShadowEnabled = false;

            this.CausesValidation = false;
            this.SetStyle(ControlStyles.Selectable, false);


            this.combinationTrackBar.TrackBar.ValueChanged += OnTrackBarValueChanged;
            this.combinationTrackBar.TrackBar.LostFocus += OnTrackBarLostFocus;

            this.combinationTrackBar.TrackBar.EndTrack += OnTrackBarEndTrack;

            // Runs after the slider handlers are attached, so the range already comes from the
            // updown's limits when the drop-down is first shown.
            UpdateRange();

            InitDropDown();
        }

        #region Track-related

        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public int TrackBarHeight { get { return this.combinationTrackBar.Height; } }

        public int TrackBarWidth { get { return this.combinationTrackBar.Width; } set { this.combinationTrackBar.Width = value; } }

        #endregion

        public int TickFrequency { get { return this.combinationTrackBar.TrackBar.TickFrequency; }
                                   set { this.combinationTrackBar.TrackBar.TickFrequency = value; } }

        public int LargeChange { get { return this.combinationTrackBar.TrackBar.LargeChange; }
                                 set { this.combinationTrackBar.TrackBar.LargeChange = value; } }

        public int SmallChange { get { return this.combinationTrackBar.TrackBar.SmallChange; }
                                 set { this.combinationTrackBar.TrackBar.SmallChange = value; } }

        private int MagnifyTimes
        {
            // E.g. DecimalPlaces 2 gives 100, so an updown value of 1.25 maps to slider position
            // 125.
            get { return (int)Math.Pow(10.0, this.numericUpDown.DecimalPlaces); }
        }

        public void SetMagnifyPow(int pow)
        {
            // Passed straight to the CombinationTrackBar; it does not affect MagnifyTimes, which
            // follows DecimalPlaces.
            this.combinationTrackBar.MagTimesPow = pow;
        }

        public void UpdateRange()
        {
            // The scaled maximum is truncated, e.g. 100.05 with one decimal place becomes 1000.
            this.combinationTrackBar.TrackBar.Maximum = (int)(this.numericUpDown.Maximum * this.MagnifyTimes);
            // A fractional minimum is moved up to the next whole number before scaling, e.g. 2.5
            // with one decimal place gives 3 and then a slider minimum of 30.
            int integerMinimum = this.numericUpDown.Minimum == (int)this.numericUpDown.Minimum ?
                    (int)this.numericUpDown.Minimum : (int)(this.numericUpDown.Minimum) + 1;
            this.combinationTrackBar.TrackBar.Minimum = integerMinimum * this.MagnifyTimes;
        }

        #region events

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Any key pressed with Alt closes the drop-down; the key is still passed to the base
            // handling below.
            if ((int)Keys.Alt == ((int)keyData & (int)Keys.Alt))
            {
                this.Close();
            }
            else if ((keyData & (Keys.Control | Keys.Alt)) == 0)
            {
                Keys keys = keyData & Keys.KeyCode;

                switch (keys)
                {
                    case Keys.Escape:
                        this.Close();
                        break;
                }
            }

            return base.ProcessDialogKey(keyData);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (this.Visible)
            {
                // Each time the drop-down opens, the slider is synced to the updown's current
                // value; the handler ignores its arguments, so nulls are passed.
                this.OnNumericUpDownValueChanged(null, null);
            }
        }

        protected virtual void OnValueChanged(ValueChangedEventArgs args)
        {
            if (this.ValueChanged != null)
            {
                // The sender is the inner TrackBar, not this drop-down.
                this.ValueChanged(this.combinationTrackBar.TrackBar, args);
            }
        }

        #endregion

        #region painting & styles

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Clips the drop-down to a rounded shape inset 1 pixel left and right and 2 pixels top
            // and bottom, with 7 as the rounding argument; it is rebuilt on every resize to match
            // the new size.
            using (var path = GraphicsPathHelper.CreatePath(
                new Rectangle(1, 2, Width - 2, Height - 4), 7, RoundStyle.All))
            {
            	Region = new Region(path);
            }
        }

        #endregion

        private void InitNumericUpDown()
        {
            this.numericUpDown.ValueChanged += this.OnNumericUpDownValueChanged;
        }

        private void OnNumericUpDownValueChanged(object sender, EventArgs e)
        {
            // Adding 0.5 before the int cast rounds half up, e.g. 2.5 with no decimal places gives
            // 3.
            int val = (int)(this.numericUpDown.Value * this.MagnifyTimes + 0.5m);
            // Clamped to the slider range because TrackBar.Value throws for out-of-range values;
            // setting it raises the slider's ValueChanged, which in turn raises this drop-down's
            // ValueChanged.
            val = val > this.combinationTrackBar.TrackBar.Maximum ? this.combinationTrackBar.TrackBar.Maximum : val;
            val = val < this.combinationTrackBar.TrackBar.Minimum ? this.combinationTrackBar.TrackBar.Minimum : val;
            this.combinationTrackBar.TrackBar.Value = val;
        }

        private void InitDropDown()
        {
            System.Windows.Forms.ToolStripControlHost host
                = new ToolStripControlHost(this.combinationTrackBar);
            // No padding or margin, so the hosted slider fills the drop-down.
            host.Padding = host.Margin = Padding.Empty;
            this.Items.Add(host);
        }

        private void OnTrackBarValueChanged(object sender, EventArgs e)
        {
            // Divides back by the same factor, e.g. position 125 with two decimal places gives
            // 1.25m.
            this.OnValueChanged(new ValueChangedEventArgs(
                (decimal)this.combinationTrackBar.TrackBar.Value / this.MagnifyTimes));
        }
        private void OnTrackBarLostFocus(object sender, EventArgs e)
        {
            // Focus moving into the updown keeps the drop-down open, so the user can type while
            // the slider stays visible.
            if (!(this.ContainsFocus || this.numericUpDown.ContainsFocus))
            {
                this.Close();
            }
        }

        private void OnTrackBarEndTrack(object sender, EventArgs e)
        {
            this.numericUpDown.NotifyTrackBarEndTrack();
        }
    }

    /// <summary>
    /// Carries the slider value, already scaled back to a decimal, for
    /// TrackBarStripDropDown.ValueChanged; it is fixed when the event args are built.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        private decimal trackValue;

        public ValueChangedEventArgs(decimal srcValue)
        {
            this.trackValue = srcValue;
        }

        public decimal TrackValue { get { return this.trackValue; } }
    }
}
