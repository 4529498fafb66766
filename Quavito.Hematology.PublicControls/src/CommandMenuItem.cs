/*
 * Mouse and focus overrides update the press and mouseOn flags, then call RefreshBackGround, which
 * recomputes the label's whole look from those flags plus Enabled, Focused and Checked. Every
 * appearance property setter calls it too, so a new image or colour shows at once if its state is
 * the current one. No appearance is cached; each call overwrites BackgroundImage, BackColor and
 * ForeColor together.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Label-based command button. Its background image and colour follow its state: disabled,
    /// pressed, hovered, focused or idle; the text colour follows Checked.
    /// </summary>
    public class CommandMenuItem : MRLabel
    {
        /// <summary>
        /// One image per state, applied as BackgroundImage; a null image leaves that state with no
        /// background picture.
        /// </summary>
        private Image avaiableImg;
        private Image floatImg;
        private Image focusImg;
        private Image pressImg;
        private Image invalidImg;

        /// <summary>
        /// All back colours start Transparent, so a state keeps that fill until its colour is set.
        /// </summary>
        private Color avaiableBackColor = Color.Transparent;
        private Color floatBackColor = Color.Transparent;
        private Color focusBackColor = Color.Transparent;
        private Color pressBackColor = Color.Transparent;
        private Color invalidBackColor = Color.Transparent;
        private Color checkedBackColor = Color.Transparent;
        /// <summary>
        /// Both fore colours start White, so toggling Checked changes no text colour until one of
        /// them is set.
        /// </summary>
        private Color checkedForeColor = Color.White;
        private Color unCheckedForeColor = Color.White;

        /// <summary>
        /// Only press and mouseOn are tracked here; Enabled and Focused are read from the control
        /// on each refresh.
        /// </summary>
        private bool isChecked;
        private bool press;
        private bool mouseOn;

        public CommandMenuItem()
        {
            this.AutoSize = false;
            this.DoubleBuffered = true;
            this.BackgroundImageLayout = ImageLayout.Center;
            // Making the label selectable lets it take focus, which the focus appearance depends
            // on.
            this.SetStyle(ControlStyles.Selectable, true);
        }

        /// <summary>
        /// Each setter refreshes even when the value is unchanged.
        /// </summary>
        public Image AvaiableImg { get { return avaiableImg; } set { avaiableImg = value; RefreshBackGround(); } }
        public Image FloatImg { get { return floatImg; } set { floatImg = value; RefreshBackGround(); } }
        public Image FocusImg { get { return focusImg; } set { focusImg = value; RefreshBackGround(); } }
        public Image PressImg { get { return pressImg; } set { pressImg = value; RefreshBackGround(); } }
        public Image InvalidImg { get { return invalidImg; } set { invalidImg = value; RefreshBackGround(); } }

        public Color AvaiableBackColor { get { return avaiableBackColor; } set { avaiableBackColor = value; RefreshBackGround(); } }
        public Color FloatBackColor { get { return floatBackColor; } set { floatBackColor = value; RefreshBackGround(); } }
        public Color FocusBackColor { get { return focusBackColor; } set { focusBackColor = value; RefreshBackGround(); } }
        public Color PressBackColor { get { return pressBackColor; } set { pressBackColor = value; RefreshBackGround(); } }
        public Color InvalidBackColor { get { return invalidBackColor; } set { invalidBackColor = value; RefreshBackGround(); } }
        public Color CheckedBackColor { get { return checkedBackColor; } set { checkedBackColor = value; RefreshBackGround(); } }
        public Color CheckedForeColor { get { return checkedForeColor; } set { checkedForeColor = value; RefreshBackGround(); } }
        public Color UnCheckedForeColor { get { return unCheckedForeColor; } set { unCheckedForeColor = value; RefreshBackGround(); } }

        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; RefreshBackGround(); }
        }

        /// <summary>
        /// The flag is set and the look refreshed before the base call, so MouseEnter handlers
        /// already see the hover appearance.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            this.mouseOn = true;
            this.RefreshBackGround();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.mouseOn = false;
            this.RefreshBackGround();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// press is cleared only in OnMouseUp, so the pressed look lasts until the button is
        /// released.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.press = true;
            this.RefreshBackGround();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.press = false;
            this.RefreshBackGround();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Focus is not stored; RefreshBackGround reads Focused after the base handler has run.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.RefreshBackGround();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.RefreshBackGround();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.RefreshBackGround();
        }

        /// <summary>
        /// The first matching branch wins: a hovered button that is also pressed shows pressImg,
        /// and a disabled one shows invalidImg whatever its other flags.
        /// </summary>
        private void RefreshBackGround()
        {
            if (!this.Enabled)
            {
                this.BackgroundImage = this.invalidImg;
                this.BackColor = this.invalidBackColor;
            }
            else if (this.press)
            {
                this.BackgroundImage = this.pressImg;
                this.BackColor = this.pressBackColor;
            }
            else if (this.mouseOn)
            {
                this.BackgroundImage = this.floatImg;
                this.BackColor = this.floatBackColor;
            }
            else if (this.Focused)
            {
                this.BackgroundImage = this.focusImg;
                this.BackColor = this.focusBackColor;
            }
            else
            {
                this.BackgroundImage = this.avaiableImg;
                // CheckedBackColor applies only in the idle branch; a checked button under the
                // mouse uses FloatBackColor instead.
                this.BackColor = this.isChecked ? this.checkedBackColor : this.avaiableBackColor;
            }

            // Set outside the branches, so the checked text colour holds in every state, disabled
            // included.
            this.ForeColor = this.isChecked ? this.checkedForeColor : this.unCheckedForeColor;
        }
    }
}
