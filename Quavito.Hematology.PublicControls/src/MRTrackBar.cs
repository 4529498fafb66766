using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// None is 0, so an unset field of this type reads as None.
    /// </summary>
    internal enum ActionStyle
    {
        None = 0,
        Trim = 1,
        Begin = 2,
        End = 3,
    }

    internal enum DirectionStyle
    {
        Forward = 0,
        Reverse = 1,
    }

    /// <summary>
    /// Track bar that reports where its ticks lie and raises EndTrack when the user lets go of
    /// the thumb or finishes a keyboard or mouse step.
    /// </summary>
    public class MRTrackBar : TrackBar
    {
        /// <summary>
        /// Distance from each end of the control to the first and last tick: half the thumb
        /// plus the channel border.
        /// </summary>
        private const int TickMargin = 13;

        private const int WmReflectHScroll = 0x2114;
        private const int WmReflectVScroll = 0x2115;

        public event EventHandler EndTrack;

        /// <summary>
        /// Tick offsets in pixels along the track, measured from the top (or left) edge and
        /// ordered from that edge, one per TickFrequency step from Maximum down to Minimum.
        /// </summary>
        public List<float> Ticks
        {
            get
            {
                List<float> ticks = new List<float>();
                int range = this.Maximum - this.Minimum;
                int frequency = Math.Max(1, this.TickFrequency);
                if (range <= 0 || this.TickStyle == TickStyle.None)
                {
                    return ticks;
                }

                int length = this.Orientation == Orientation.Vertical ? this.Height : this.Width;
                float track = Math.Max(0, length - 2 * TickMargin);
                for (int step = 0; step < range; step += frequency)
                {
                    ticks.Add(TickMargin + track * step / range);
                }
                ticks.Add(TickMargin + track);
                return ticks;
            }
        }

        protected virtual void OnEndTrack(EventArgs e)
        {
            EventHandler handler = this.EndTrack;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if ((m.Msg == WmReflectHScroll || m.Msg == WmReflectVScroll)
                && (m.WParam.ToInt64() & 0xFFFF) == TBScrollNotifyCode.TBEndTrack)
            {
                this.OnEndTrack(EventArgs.Empty);
            }
        }
    }
}
