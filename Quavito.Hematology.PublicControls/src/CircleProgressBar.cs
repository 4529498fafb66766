/*
 * Draws a spinning busy indicator. While Active, a WinForms Timer fires every RotationSpeed
 * milliseconds; each tick moves progressValue on by one spoke, modulo NumberSpoke, and repaints.
 * OnPaint draws every spoke as a round-capped line from the inner to the outer radius. Its alpha
 * falls with its distance behind the current step, and all spokes use one low alpha when inactive.
 * Setters clamp their values and invalidate, so any change shows on the next paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Busy indicator: NumberSpoke spokes around the centre, from InnerCircleRadius to
    /// OuterCircleRadius, with a bright spoke that moves one step every RotationSpeed
    /// milliseconds while Active. The MacOsx, Firefox and IE7 styles set the spoke geometry;
    /// Custom and Circle keep the values set directly.
    /// </summary>
    public class CircleProgressBar : Control
    {
        /// <summary>
        /// Owned by the control and disposed with it; its Interval is the RotationSpeed value.
        /// </summary>
        private Timer timer = new Timer();
        private bool active;
        private int innerCircleRadius = 8;
        private int outerCircleRadius = 10;
        private int numberSpoke = 10;
        private int spokeThickness = 4;
        private Color spokeColor = Color.DarkGray;
        private CircleProgressBarStyle progressBarStyle = CircleProgressBarStyle.Circle;
        /// <summary>
        /// Index of the brightest spoke, kept in 0..numberSpoke-1 by OnTimerTick.
        /// </summary>
        private int progressValue;

        public CircleProgressBar()
        {
            // Double buffering with all painting in WM_PAINT stops flicker on the repaint at every
            // tick; ResizeRedraw recentres the spokes on resize.
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            this.timer.Interval = 100;
            this.timer.Tick += OnTimerTick;
        }

        [DefaultValue(false)]
        public bool Active
        {
            get { return this.active; }
            set
            {
                // Disabling the timer stops stepping but leaves progressValue, so the spin resumes
                // from the same spoke.
                this.active = value;
                this.timer.Enabled = value;
                Invalidate();
            }
        }

        [DefaultValue(8)]
        public int InnerCircleRadius
        {
            get { return this.innerCircleRadius; }
            set { this.innerCircleRadius = Math.Max(0, value); Invalidate(); }
        }

        [DefaultValue(10)]
        public int OuterCircleRadius
        {
            get { return this.outerCircleRadius; }
            set { this.outerCircleRadius = Math.Max(0, value); Invalidate(); }
        }

        [DefaultValue(10)]
        public int NumberSpoke
        {
            get { return this.numberSpoke; }
            // At least 1, so the modulo in OnPaint and OnTimerTick never divides by zero.
            set { this.numberSpoke = Math.Max(1, value); Invalidate(); }
        }

        [DefaultValue(4)]
        public int SpokeThickness
        {
            get { return this.spokeThickness; }
            set { this.spokeThickness = Math.Max(1, value); Invalidate(); }
        }

        public Color SpokeColor
        {
            get { return this.spokeColor; }
            set { this.spokeColor = value; Invalidate(); }
        }

        /// <summary>
        /// Milliseconds between two steps.
        /// </summary>
        [DefaultValue(100)]
        public int RotationSpeed
        {
            get { return this.timer.Interval; }
            // Clamped to at least 1 ms.
            set { this.timer.Interval = Math.Max(1, value); }
        }

        [DefaultValue(typeof(CircleProgressBarStyle), "Circle")]
        public CircleProgressBarStyle ProgressBarStyle
        {
            get { return this.progressBarStyle; }
            set
            {
                this.progressBarStyle = value;
                switch (value)
                {
                    // SetSpokes writes the fields directly, without the setters' clamps. Custom
                    // and Circle have no case, so the current geometry stays.
                    case CircleProgressBarStyle.MacOsx: SetSpokes(5, 11, 12, 2); break;
                    case CircleProgressBarStyle.Firefox: SetSpokes(6, 7, 9, 4); break;
                    case CircleProgressBarStyle.IE7: SetSpokes(8, 9, 24, 4); break;
                }
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Point center = new Point(this.Width / 2, this.Height / 2);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            for (int i = 0; i < this.numberSpoke; i++)
            {
                // The spoke at the current step is drawn solid; those behind it fade out.
                int age = (this.progressValue - i + this.numberSpoke) % this.numberSpoke;
                // Integer math. Example with 10 spokes and progressValue 3: spoke 3 has age 0 and
                // alpha 255, spoke 2 has age 1 and 235, spoke 4 has age 9 and 255 - 180 = 75.
                // Alpha never drops below 56.
                int alpha = this.active ? 255 - age * 200 / this.numberSpoke : 60;
                // Angle 0 points right of the centre; spokes go clockwise on screen because y
                // grows downward.
                double angle = 2 * Math.PI * i / this.numberSpoke;
                PointF inner = new PointF(center.X + (float)(this.innerCircleRadius * Math.Cos(angle)),
                    center.Y + (float)(this.innerCircleRadius * Math.Sin(angle)));
                PointF outer = new PointF(center.X + (float)(this.outerCircleRadius * Math.Cos(angle)),
                    center.Y + (float)(this.outerCircleRadius * Math.Sin(angle)));
                // A new pen for each spoke carries that spoke's alpha and is disposed right after
                // the line.
                using (Pen pen = new Pen(Color.FromArgb(alpha, this.spokeColor), this.spokeThickness))
                {
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                    e.Graphics.DrawLine(pen, inner, outer);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void SetSpokes(int inner, int outer, int number, int thickness)
        {
            this.innerCircleRadius = inner;
            this.outerCircleRadius = outer;
            this.numberSpoke = number;
            this.spokeThickness = thickness;
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Wraps to 0 after the last spoke; the repaint then shifts the fade by one spoke.
            this.progressValue = (this.progressValue + 1) % this.numberSpoke;
            Invalidate();
        }
    }
}
