/*
 * Base label for menu entries that tracks hover, press, focus and enabled state and shows one of
 * five images to match. It also calculates the width needed to fit the item's text and image.
 * Mouse and focus handlers update the press and mouseOn flags and then call RefreshBackGround.
 * Subclasses can override RefreshBackGround and the Press and MouseOn properties to apply their
 * own state rules. AutoSize is pinned off, so callers size the item from NeedWidth or
 * CalNeedWidth.
 */
using Quavito.Hematology.PublicControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public class MenuItemBase : MRLabel
    {
        // 图片
        private Image availableImg;
        /// <summary>
        /// One image per state; RefreshBackGround assigns the matching one to the label's Image.
        /// </summary>
        private Image floatImg;
        private Image focusImg;
        private Image pressImg;
        private Image invalidImg;
        

        // 状态变量
        bool press = false;
        bool mouseOn = false;

        /// <summary>
        /// Lower bound applied to the calculated width.
        /// </summary>
        int minWith;

        /// <summary>
        /// When non-empty, the width is computed from its widest entry instead of from Text.
        /// </summary>
        List<String> textCollection = new List<string>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public MenuItemBase()
        {
            this.DoubleBuffered = true;
            this.BackgroundImageLayout = ImageLayout.Center;
        }
        public Image AvaiableImg
        {
            get { return availableImg; }
            // Each image setter refreshes at once, so a new image shows without waiting for a
            // state change.
            set
            {
                availableImg = value;
                RefreshBackGround();
            }
        }
        public Image FloatImg
        {
            get { return floatImg; }
            set
            {
                floatImg = value;
                RefreshBackGround();
            }
        }
        public Image FocusImg
        {
            get { return this.focusImg; }
            set
            {
                this.focusImg = value;
                RefreshBackGround();
            }
        }
        public Image PressImg
        {
            get { return this.pressImg; }
            set
            {
                this.pressImg = value;
                RefreshBackGround();
        }
        }

        public Image InvalidImg
        {
            get { return this.invalidImg; }
            set
            {
                this.invalidImg = value;
                RefreshBackGround();
        }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override  bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                // The assigned value is ignored, and AutoSize is always set to false.
                base.AutoSize = false;
            }
        }

        /// <summary>
        /// 需要的宽度
        /// </summary>
        public int NeedWidth
        {
            // Goes through the virtual CalNeedWidth(), so a subclass override changes what
            // NeedWidth reports.
            get { return this.CalNeedWidth(); }
        }

        /// <summary>
        /// 最小宽度
        /// </summary>
        public int MinWith
        {
            get { return this.minWith; }
            set { this.minWith = value; }
        }

        public List<string> TextCollection
        {
            get { return textCollection; }
            set { textCollection = value; }
        }

        protected virtual bool Press
        {
            get { return this.press; }
        }

        protected virtual bool MouseOn
        {
            get { return this.mouseOn; }
        }
        /// <summary>
        /// 计算宽度
        /// </summary>
        public int CalNeedWidth(int space)
        {
            // Lets a caller choose the margin instead of the default of 4.
            return this.DefaultCalNeedWidth(space);
        }

        #region 重写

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

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (null != e)
            {
                // Keeps mouseOn in step with the pointer position, including moves reported
                // outside the client area while the mouse is captured. It refreshes only when the
                // flag changes.
                if (this.ClientRectangle.Contains(e.Location))
                {
                    if (!this.mouseOn)
                    {
                        this.mouseOn = true;
                        this.RefreshBackGround();
                    }
                }
                else
                {
                    if (this.mouseOn)
                    {
                        this.mouseOn = false;
                        this.RefreshBackGround();
                    }
                }
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // The refresh switches to or from the invalid image, and Invalidate forces the
            // repaint.
            this.RefreshBackGround();
            this.Invalidate();
        }

        #endregion

        /// <summary>
        /// 设置不同的的背景状态
        /// </summary>
        protected virtual void RefreshBackGround()
        {
            // Reads the private flags directly rather than the virtual Press and MouseOn. Hover
            // without press, or a focused press with the pointer off the item, shows the float
            // image; focused and idle shows focus; pressed with the pointer on it shows press. All
            // other enabled cases show the available image, and disabled shows the invalid image.
            if (this.Enabled)
            {
                // 浮动状态
                if ((!this.Focused && !this.press && this.mouseOn)
                   || (this.Focused && !this.press && this.mouseOn)
                   || (this.Focused && this.press && !this.mouseOn))
                {

                    this.Image = this.floatImg;
                }
                else if (this.Focused && !this.press && !this.mouseOn)
                {
                    this.Image = this.focusImg;
                }
                // 按下状态
                else if (this.press && this.mouseOn)
                {
                    this.Image = this.pressImg;
                }
                // 可用状态
                else
                {
                    this.Image = this.availableImg;
                }
            }
            else
            {
                this.Image = invalidImg;
            }
        }

        /// <summary>
        /// 计算宽度
        /// </summary>
        protected virtual int CalNeedWidth()
        {
            // Default margin placed before and after the content.
            int space = 4;

            return this.DefaultCalNeedWidth(space);
        }

        /// <summary>
        /// 计算宽度
        /// </summary>
        protected int DefaultCalNeedWidth(int space)
        {
            int width = space;
            // Horizontally centered images are left out. Otherwise the image width replaces the
            // starting value, giving space plus image width.
            if (null != this.Image
                && this.ImageAlign != ContentAlignment.TopCenter
                && this.ImageAlign != ContentAlignment.MiddleCenter
                && this.ImageAlign != ContentAlignment.BottomCenter)
            {
                width = this.Image.Width + space;
            }

            using (Graphics g = this.CreateGraphics())
            {
                // 测量文本宽度
                int textWidth = 0;
                // A null or empty TextCollection falls back to measuring Text. Every measured
                // width is rounded up to whole pixels.
                if (null == textCollection || textCollection.Count <= 0)
                {
                    SizeF textSize = g.MeasureString(this.Text, this.Font);
                    textWidth = (int)Math.Ceiling(textSize.Width);
                }
                else
                {

                    for (int i = 0; i < textCollection.Count; ++i)
                    {
                        string item = textCollection[i];
                        int temp = (int)Math.Ceiling(g.MeasureString(item, this.Font).Width);
                        textWidth = Math.Max(textWidth, temp);
                    }
                }


                width += textWidth;
            }
            // Example with a 16 px left-aligned image, space 4, widest text 49.3 px, Padding 3 and
            // 3, and MinWith 80: 16+4=20, +50=70, +4=74, +6=80, result 80. Without the image:
            // 4+50+4+6=64, raised to 80 by MinWith.
            width += space;
            width += this.Padding.Horizontal;
            return Math.Max(width, this.minWith);
        }
    }
}
