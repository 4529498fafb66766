/*
 * Manages the two scroll buttons of a command bar. InitializeComponents asks the bar to create
 * them, hides them, wires their clicks and adds them to the bar's controls. Each layout pass then
 * places or hides both through LayoutWithVariableLayoutStyle, and clicks are passed back to the
 * bar as BackwardStartItem or ForwardStartItem calls. InitializeComponents has to run before
 * layout; until then both buttons are null and layout leaves them alone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// The backward and forward scroll buttons of an MRCommandBar. They sit in the area the bar
    /// reserves after its items: ScrollerWidth at the right end when items run left to right,
    /// ScrollerHeight at the bottom when they run top to bottom, split between the two buttons.
    /// </summary>
    public class MRCommandBarScroller
    {
        private MRCommandBar owner;
        private Control backwardScroller;
        private Control forwardScroller;
        /// <summary>
        /// Both default to 25 pixels, and the setters clamp negative values to 0.
        /// </summary>
        private int scrollerWidth = 25;
        private int scrollerHeight = 25;

        public MRCommandBarScroller(MRCommandBar owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }
            this.owner = owner;
        }

        public int ScrollerWidth
        {
            get { return this.scrollerWidth; }
            set { this.scrollerWidth = Math.Max(0, value); }
        }

        public int ScrollerHeight
        {
            get { return this.scrollerHeight; }
            set { this.scrollerHeight = Math.Max(0, value); }
        }

        /// <summary>
        /// Creates both buttons through the bar, hidden until a layout needs them.
        /// </summary>
        public void InitializeComponents()
        {
            // The bar picks the concrete control type and may return null for either button; the
            // null checks below then skip that button here, and PlaceScroller skips it later.
            this.backwardScroller = this.owner.CreateScrollerInternal(MRCommandBarScrollerControlType.Backward);
            this.forwardScroller = this.owner.CreateScrollerInternal(MRCommandBarScrollerControlType.Forward);

            if (this.backwardScroller != null)
            {
                // The button stays hidden until a layout pass asks for it.
                this.backwardScroller.Visible = false;
                this.backwardScroller.Click += OnBackwardClick;
                this.owner.Controls.Add(this.backwardScroller);
            }

            if (this.forwardScroller != null)
            {
                this.forwardScroller.Visible = false;
                this.forwardScroller.Click += OnForwardClick;
                this.owner.Controls.Add(this.forwardScroller);
            }
        }

        public TControl GetBackwardScroller<TControl>() where TControl : Control
        {
            // Null when the button was never created or is not a TControl.
            return this.backwardScroller as TControl;
        }

        public TControl GetForwardScroller<TControl>() where TControl : Control
        {
            return this.forwardScroller as TControl;
        }

        /// <summary>
        /// Shows and places both buttons, or hides them.
        /// </summary>
        public void LayoutWithVariableLayoutStyle(bool showScroller)
        {
            Rectangle client = this.owner.ClientRectangle;
            Rectangle backward;
            Rectangle forward;
            if (this.owner.LayoutStyle == MRCommandBarItemLayoutStyle.LeftToRight)
            {
                // Example: with client right 500, CommandItemsStopOffset 10 and width 25, left is
                // 465 and half is 12. Backward then spans 465 to 477 and forward spans 477 to 490,
                // so the odd pixel goes to the forward button.
                int left = client.Right - this.owner.CommandItemsStopOffset - this.scrollerWidth;
                int half = this.scrollerWidth / 2;
                backward = new Rectangle(left, client.Top, half, client.Height);
                forward = new Rectangle(left + half, client.Top, this.scrollerWidth - half, client.Height);
            }
            else
            {
                // This is the same split along the vertical axis, measured up from the bottom
                // minus CommandItemsBottomStopOffset, and forward gets the odd pixel here too.
                int top = client.Bottom - this.owner.CommandItemsBottomStopOffset - this.scrollerHeight;
                int half = this.scrollerHeight / 2;
                backward = new Rectangle(client.Left, top, client.Width, half);
                forward = new Rectangle(client.Left, top + half, client.Width, this.scrollerHeight - half);
            }

            // Both buttons follow the same flag, so they are always shown or hidden together.
            PlaceScroller(this.backwardScroller, showScroller, backward);
            PlaceScroller(this.forwardScroller, showScroller, forward);
        }

        private static void PlaceScroller(Control scroller, bool show, Rectangle bounds)
        {
            if (scroller == null)
            {
                return;
            }

            if (show)
            {
                scroller.Bounds = bounds;
                // This raises the button above the bar's other child controls, so an item reaching
                // into the reserved area cannot cover it.
                scroller.BringToFront();
            }
            // Bounds are set before the button becomes visible, so it first appears at its new
            // place. A hidden button keeps its old bounds.
            scroller.Visible = show;
        }

        private void OnBackwardClick(object sender, EventArgs e)
        {
            this.owner.BackwardStartItem();
        }

        private void OnForwardClick(object sender, EventArgs e)
        {
            this.owner.ForwardStartItem();
        }
    }
}
