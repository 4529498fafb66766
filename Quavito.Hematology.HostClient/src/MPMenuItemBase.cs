/*
 * A label-based menu item that shows one of several assignable pictures in its Image according to
 * whether it is enabled, focused, pressed and hovered. The mouse, focus and enabled-state
 * overrides update the press and mouseOn flags and then call RefreshBackGround, which maps the
 * current combination to one picture. Each image setter also calls it, so a newly assigned picture
 * appears at once if its state is active. Subclasses can read the flags through Press and MouseOn
 * and override RefreshBackGround to change the mapping.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Quavito.Hematology.PublicControls;
using System.Windows.Forms;

namespace Quavito.Hematology.HostClient
{
    public partial class MPMenuItemBase : MRLabel
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public MPMenuItemBase()
        {
            // InitializeComponent only creates the components container; double buffering limits
            // flicker, since the Image is swapped on every hover and press change.
            this.InitializeComponent();
            this.DoubleBuffered = true;
            this.BackgroundImageLayout = ImageLayout.Center;
         }
        #endregion

        #region public propery

        /// <summary>
        /// 是否可用时的图像。
        /// </summary>
        public Image AvaiableImg
        {
            get { return this.availableImg; }
            // Setting any image calls RefreshBackGround, so if the item is already in that state
            // the new picture replaces the old one immediately.
            set
            {
                this.availableImg = value;
                this.RefreshBackGround();
            }
        }

        /// <summary>
        /// 浮着时的图像。
        /// </summary>
        public Image FloatImg
        {
            get { return this.floatImg; }
            set
            {
                this.floatImg = value;
                this.RefreshBackGround();
            }
        }

        /// <summary>
        /// 获得焦点时的图像。
        /// </summary>
        public Image FocusImg
        {
            get { return this.focusImg; }
            set
            {
                this.focusImg = value;
                this.RefreshBackGround();
            }
        }

        /// <summary>
        /// 按下时的图像。
        /// </summary>
        public Image PressImg
        {
            get { return this.pressImg; }
            set
            {
                this.pressImg = value;
                this.RefreshBackGround();
            }
        }

        /// <summary>
        /// 冻结时的图像。
        /// </summary>
        public Image InvalidImg
        {
            get { return this.invalidImg; }
            set
            {
                this.invalidImg = value;
                this.RefreshBackGround();
            }
        }

        /// <summary>
        /// 选中的图片
        /// </summary>
        public Image SelectImg 
        {
            
            get{return this.selectImg;}
            set 
            {
                this.selectImg  = value;
                this.RefreshBackGround();
            
            }
        }


        /// <summary>
        /// Hidden from the designer and the code editor; the setter ignores its value and always
        /// writes false, so the item keeps the size it is given rather than sizing to its content.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = false; }
        }

        /// <summary>
        /// Read-only views of the flags for subclasses; only the mouse overrides in this class
        /// change them.
        /// </summary>
        protected bool Press
        {
            get
            {
                return press;
            }
        }

        protected bool MouseOn
        {
            get
            {
                return mouseOn;
            }
        }

        #endregion

        #region protected method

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
        /// press is set for any mouse button, not only the left one, and OnMouseUp clears it again.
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
        /// base runs first, and RefreshBackGround then reads Focused to choose between the float
        /// and focus pictures.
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

        /// <summary>
        /// While a button is held the control still receives moves outside its bounds, so mouseOn
        /// follows the client rectangle here, and a refresh happens only when the flag flips.
        /// Example: press while focused, then drag off; mouseOn turns false and floatImg replaces
        /// pressImg.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e == null)
            {
                return;
            }

            if (this.ClientRectangle.Contains(e.Location))
            {
                if (!this.mouseOn)
                {
                    this.mouseOn = true;
                    this.RefreshBackGround();
                }
            }
            else if (this.mouseOn)
            {
                this.mouseOn = false;
                this.RefreshBackGround();
            }
        }

        /// <summary>
        /// Invalidate forces a repaint after switching to or from invalidImg.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.RefreshBackGround();
            this.Invalidate();
        }

        #endregion

        #region protected virtual method

        /// <summary>
        /// 刷新显示的图像。
        /// </summary>
        protected virtual void RefreshBackGround()
        {
            if (this.Enabled)
            {
                // With F = Focused, P = press and M = mouseOn: float covers hovering without a
                // press, and a focused press with the mouse dragged off; focus covers focused,
                // idle and not hovered; press covers P with M, focused or not. Everything else
                // falls to available, which includes not focused, P true and M false. Example: an
                // unfocused item pressed and then left by the mouse shows availableImg.
                if ((!this.Focused && !this.press && this.mouseOn)
                    || (this.Focused && !this.press && this.mouseOn)
                    || (this.Focused && this.press && !this.mouseOn))
                {
                    //浮着状态－－鼠标在上面
                    this.Image = this.floatImg;
                }
                else if (this.Focused && !this.press && !this.mouseOn)
                {
                    //焦点状态--键盘输入焦点，获得焦点窗口
                    this.Image = this.focusImg;
                }
                else if (this.press && this.mouseOn)
                {
                    //按下状态--鼠标左键按下后的状态
                    this.Image = this.pressImg;
                }
                else
                {
                    //缺省状态--非获得焦点，非按下控件，且鼠标不在控件上
                    this.Image = this.availableImg;
                }
            }
            else
            {
                // Disabled overrides every other flag and always shows invalidImg.
                this.Image = this.invalidImg;
            }
        }

        #endregion

        #region private field

        /// <summary>
        /// 可用设置
        /// </summary>
        private Image availableImg = null;

        /// <summary>
        /// 浮动设置
        /// </summary>
        private Image floatImg = null;

        /// <summary>
        /// 焦点设置
        /// </summary>
        private Image focusImg = null;

        /// <summary>
        /// 按下设置
        /// </summary>
        private Image pressImg = null;

        /// <summary>
        /// 不可用设置
        /// </summary>
        private Image invalidImg = null;

        /// <summary>
        /// 选中设置
        /// </summary>
        private Image selectImg = null;

        /// <summary>
        /// 按下
        /// </summary>
        private bool press = false;

        /// <summary>
        /// 鼠标在上面
        /// </summary>
        private bool mouseOn = false;

        #endregion

    }
}
