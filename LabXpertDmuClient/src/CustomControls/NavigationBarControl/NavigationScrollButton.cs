/*
 * A flat, borderless Button that swaps its background color and image among five sets, disabled,
 * normal, press, focus and float, as its mouse, focus and enabled state change. Mouse enter,
 * leave, move, down and up update the mouseOn and press flags; each of these handlers, the focus
 * handlers and OnEnabledChanged then call RefreshBackGround, which picks the set from Enabled,
 * Focused, press and mouseOn.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace LabXpertDmuClient.CustomControls.NavigationBarControl
{
    public class NavigationScrollButton : Button
    {
        /// <summary>
        /// Set on mouse down and cleared on mouse up; together with mouseOn it chooses between the
        /// press and float sets.
        /// </summary>
        private bool press;
        /// <summary>
        /// Whether the pointer is over the client area, kept current by enter, leave and move.
        /// </summary>
        private bool mouseOn;
        public Image BkDisableImg { get; set; }
        public Image BkNormalImg { get; set; }
        public Image BkPressImg { get; set; }
        public Image BkFocusImg { get; set; }
        public Image BkFloatImg { get; set; }
        public Color BkDisableColor { get; set; }
        public Color BkNormalColor { get; set; }
        public Color BkFloatColor { get; set; }
        public Color BkPressColor { get; set; }
        public Color BkFocusColor { get; set; }

        /// <summary>
        /// The Bk*Color properties start transparent while the Bk*Img properties start null, so a
        /// state with no image assigned shows no background image.
        /// </summary>
        public NavigationScrollButton()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.BackColor = Color.Transparent;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.BkDisableColor = Color.Transparent;
            this.BkNormalColor = Color.Transparent;
            this.BkFloatColor = Color.Transparent;
            this.BkPressColor = Color.Transparent;
            this.BkFocusColor = Color.Transparent;
        }

        protected bool Press 
        {
            get { return press; }
        }
        protected bool MouseOn
        {
            get { return mouseOn; }
        }
        /// <summary>
        /// Suppresses the focus rectangle, so focus shows only through the focus color and image.
        /// </summary>
        protected override bool ShowFocusCues
        {
            get
            {
                return false;
            }
        }


        protected override void OnMouseEnter(EventArgs e)
        {
            // Flags change and the background is refreshed before base raises the event to
            // subscribers.
            mouseOn = true;
            RefreshBackGround();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            mouseOn = false;
            RefreshBackGround();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            press = true;
            RefreshBackGround();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            press = false;
            RefreshBackGround();
            base.OnMouseUp(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // base runs first and the refresh then reads Focused; the mouse flags are left
            // unchanged.
            base.OnGotFocus(e);
            RefreshBackGround();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            RefreshBackGround();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Checked on every move so mouseOn follows the pointer in and out, for example while
            // dragging with the button held; RefreshBackGround runs only when the flag flips.
            if (e != null)
            {
                if (this.ClientRectangle.Contains(e.Location))
                {
                    if (!this.mouseOn)
                    {
                        this.mouseOn = true;
                        RefreshBackGround();
                    }
                }
                else
                {
                    if (this.mouseOn)
                    {
                        this.mouseOn = false;
                        RefreshBackGround();
                    }
                }
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.RefreshBackGround();
            // Forces a repaint with the newly chosen set.
            this.Invalidate();
        }

        protected virtual void RefreshBackGround()
        {
            // A disabled button always gets the disabled set, whatever the flags.
            if (this.Enabled == true)
            {
                // Float covers hover without press, whatever the focus, and a focused press
                // dragged off the button.
                if ((this.Focused == false && this.Press == false && this.MouseOn == true) ||
                        (this.Focused == true && this.Press == false && this.MouseOn == true) ||
                        (this.Focused == true && this.Press == true && this.MouseOn == false))
                {
                    base.BackColor = this.BkFloatColor;
                    this.BackgroundImage = BkFloatImg;
                    return;
                }
                // Focus applies only when focused, not pressed and not hovered.
                if (this.Focused == true && this.Press == false && this.MouseOn == false)
                {
                    base.BackColor = this.BkFocusColor;
                    this.BackgroundImage = BkFocusImg;
                    return;
                }
                // Press needs both the button held down and the pointer inside.
                if (this.Press == true && this.MouseOn == true)
                {
                    base.BackColor = this.BkPressColor;
                    this.BackgroundImage = BkPressImg;
                    return;
                }
                // Normal takes the rest, such as no flags set, or an unfocused press with the
                // pointer outside.
                base.BackColor = this.BkNormalColor;
                this.BackgroundImage = this.BkNormalImg;
                return;
            }
            base.BackColor = this.BkDisableColor;
            this.BackgroundImage = this.BkDisableImg;
        }
    }
}
