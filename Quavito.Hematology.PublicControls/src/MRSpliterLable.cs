/*
 * Turns a label into a draggable splitter that moves itself along one axis. A single left press
 * records the pointer position, and mouse moves update the latest position, both in the label's
 * client coordinates. On release the label computes a new Left (when Horizontal) or Top from the
 * offset between the two points. It first gives SpliterLableMoving handlers a chance to change
 * SplitterPos, then moves to that position and raises SpliterLableMoved. An Escape key-down
 * received during a drag ends it without moving, and the drag state is reset in both cases.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Quavito.Hematology.PublicControls
{
    public class SplitterLableEventArgs : EventArgs
    {
        Point anchor;
        Point targetAnchor;
        Point splitterPos;

        /// <summary>
        /// This constructor leaves SplitterPos at Point.Empty, while the single-point constructor
        /// leaves Anchor and TargetAnchor empty, so readers must know which form they received.
        /// </summary>
        public SplitterLableEventArgs(Point anchor, Point targetAnchor)
        {
            this.anchor = anchor;
            this.targetAnchor = targetAnchor;
        }

        public SplitterLableEventArgs(Point pos)
        {
            this.splitterPos = pos;
        }

        public Point Anchor
        {
            get { return anchor; }
            set { anchor = value; }
        }
        public Point TargetAnchor
        {
            get { return targetAnchor; }
            set { targetAnchor = value; }
        }
        public Point SplitterPos
        {
            get { return splitterPos; }
            set { splitterPos = value; }
        }
    }

    public class MRSpliterLable : Label
    {
        private bool isMouseDown = false;
        private bool horizontal;
        /// <summary>
        /// The MinSize and MinExtra setters clamp these values to zero or more.
        /// </summary>
        private int minSize = 25;
        private int minExtra = 25;

        private Point anchor = Point.Empty;
        private Point targetAnchor = Point.Empty;

        public delegate void SplitterLableEventHandler(object sender, SplitterLableEventArgs e);
        public event SplitterLableEventHandler SpliterLableMoved;
        public event SplitterLableEventHandler SpliterLableMoving;

        public MRSpliterLable()
        {
            // The splitter cannot be selected and is skipped by Tab, so keyboard focus does not
            // land on it through navigation.
            this.SetStyle(ControlStyles.Selectable, false);
            this.TabStop = false;
            minSize = 25;
            minExtra = 25;
        }

        /// <summary>
        /// Always reports false and ignores assignments, so the label keeps whatever size its
        /// container gives it.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DefaultValue(false)]
        public override bool AutoSize
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Always empty and ignores assignments, so the splitter never draws text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override string Text
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        protected override Cursor DefaultCursor
        {
            get
            {
                // A Horizontal splitter moves along X, so it shows the left-right split cursor;
                // otherwise it shows the up-down one.
                if (horizontal)
                {
                    return Cursors.VSplit;
                }
                return Cursors.HSplit;
            }
        }

        [DefaultValue(false), Localizable(true)]
        public bool Horizontal
        {
            get
            {
                return horizontal;
            }
            set
            {
                horizontal = value;
            }
        }

        [Localizable(true), DefaultValue(25)]
        public int MinExtra
        {
            get
            {
                return minExtra;
            }
            set
            {
                // Negative values are stored as 0, so assigning -5 gives 0.
                if (value < 0)
                {
                    value = 0;
                }
                minExtra = value;
            }
        }

        [DefaultValue(25), Localizable(true)]
        public int MinSize
        {
            get
            {
                return minSize;
            }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                minSize = value;
            }
        }

        protected virtual void OnSplitterMoved(SplitterLableEventArgs sevent)
        {
            if (SpliterLableMoved != null)
            {
                SpliterLableMoved(this, sevent);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // The Escape key is acted on only while a drag is in progress.
            if (isMouseDown && e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                SplitEnd(false);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left)
            {
                // Requiring Clicks == 1 keeps the second press of a double-click from starting a
                // drag.
                if (e.Clicks == 1)
                {
                    SplitBegin(e.X, e.Y);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // A release with no drag in progress does nothing.
            if (isMouseDown)
            {
                SplitEnd(true);
            }

        }

        private void SplitEnd(bool accept)
        {
            if (accept)
            {
                Point targetPosition;

                if (horizontal)
                {
                    // Example: Left 100, press at X 3, last move at X 53 gives a new Left of 150.
                    // If the mouse never moved after the press, targetAnchor equals the press point
                    // and the offset is zero.
                    targetPosition = new Point(this.Left + targetAnchor.X - anchor.X, this.Top);
                }
                else
                {
                    // Vertical counterpart: Top 200 with a press at Y 2 and a last move at Y -18
                    // gives a new Top of 180, and X is unchanged.
                    targetPosition = new Point(this.Left, this.Top + targetAnchor.Y - anchor.Y);
                }

                SplitterLableEventArgs sevent = new SplitterLableEventArgs(targetPosition);
                // Handlers may overwrite SplitterPos; with no handler it stays equal to
                // targetPosition.
                if (SpliterLableMoving != null)
                {
                    SpliterLableMoving(this, sevent);
                }
                // The label moves to the possibly adjusted SplitterPos, but SpliterLableMoved
                // receives fresh args built from the unadjusted targetPosition.
                UpdateSplitPosition(sevent.SplitterPos);
                OnSplitterMoved(new SplitterLableEventArgs(targetPosition));
            }

            // This reset runs for both accepted and cancelled drags, so a later stray release
            // raises nothing.
            isMouseDown = false;
            anchor = Point.Empty;
            targetAnchor = Point.Empty;
        }

        private void UpdateSplitPosition(Point updatedsplitPos)
        {
            this.Left = updatedsplitPos.X;
            this.Top = updatedsplitPos.Y;
        }

        /// <summary>
        /// Moves the label by the recorded offset without raising SpliterLableMoving, and reports
        /// the anchor pair instead of a single position.
        /// </summary>
        private void ApplySplitPosition()
        {
            if (horizontal)
            {
                this.Left = this.Left + targetAnchor.X - anchor.X;
            }
            else
            {
                this.Top = this.Top + targetAnchor.Y - anchor.Y;
            }
            OnSplitterMoved(new SplitterLableEventArgs(anchor, targetAnchor));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (isMouseDown)
            {
                // Since the label does not move during the drag, each position stays relative to
                // its original place, and only the last one counts.
                targetAnchor = new Point(e.X, e.Y);
            }
        }

        private void SplitBegin(int x, int y)
        {
            isMouseDown = true;
            anchor = new Point(x, y);
            // Both points are in the label's client coordinates at the moment of the press.
            targetAnchor = anchor;
        }
    }
}
