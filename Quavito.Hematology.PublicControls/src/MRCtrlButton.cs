/*
 * Specializes the themed button to show four caller-supplied whole images instead of drawing theme
 * pieces into a bitmap, at a fixed height of 49 pixels. Its RefreshBackGround override is what the
 * base class's mouse, focus, size and enable handlers call, so state changes now just swap
 * BackgroundImage among NormalImg, FloatImg, PressedImg and InvalidImg. Each image setter
 * refreshes only when a different instance is assigned, and Text is forced empty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    public class MRCtrlButton : MRButton
    {
        /// <summary>
        /// 按键类实现,，覆盖了控件方法，未处理按钮背景色问题
        /// </summary>
        public MRCtrlButton()
        {
            // Runs after the base constructor, so the theme height is replaced; the height change
            // goes through OnSizeChanged, which calls this class's RefreshBackGround.
            ConstHeight = 49;
        }

        #region 私有变量，用于储存类型属性，并控制刷新。
        /// <summary>
        /// 正常状态下背景图片变量，
        /// </summary>
        private Image normalImg;
        /// <summary>
        /// 浮动状态下背景图片变量，
        /// </summary>
        private Image floatImg;
        /// <summary>
        /// 按下状态下背景图片变量，
        /// </summary>
        private Image pressedImg;
        /// <summary>
        /// 失效状态下背景图片变量，
        /// </summary>
        private Image invalidImg;
        #endregion

        #region 属性
        /// <summary>
        /// 正常状态下背景图片属性，
        /// </summary>
        public Image NormalImg
        {
            get
            {
                return this.normalImg;
            }
            set
            {
                // Assigning the same instance again skips the refresh; the other three image
                // setters follow the same rule.
                if (!object.ReferenceEquals(this.normalImg, value))
                {
                    this.normalImg = value;
                    this.RefreshBackGround();
                }

            }
        }
        /// <summary>
        /// 浮动状态下背景图片属性，
        /// </summary>
        public Image FloatImg
        {
            get
            {
                return this.floatImg;
            }
            set
            {
                if (!object.ReferenceEquals(this.floatImg, value))
                {
                    this.floatImg = value;
                    this.RefreshBackGround();
                }
            }
        }

        /// <summary>
        /// 按下状态下背景图片属性，
        /// </summary>
        public Image PressedImg
        {
            get
            {
                return this.pressedImg;
            }
            set
            {
                if (!object.ReferenceEquals(this.pressedImg, value))
                {
                    this.pressedImg = value;
                    this.RefreshBackGround();
                }
            }
        }
        /// <summary>
        /// 失效状态下背景图片属性，
        /// </summary>
        public Image InvalidImg
        {
            get
            {
                return this.invalidImg;
            }
            set
            {
                if (!object.ReferenceEquals(this.invalidImg, value))
                {
                    this.invalidImg = value;
                    this.RefreshBackGround();
                }
            }
        }
        /// <summary>
        /// 用于显示文字提示，
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new String Text
        {
            get
            {
                return base.Text;
            }
            // The incoming value is discarded and base.Text becomes an empty string; this applies
            // only when Text is set through an MRCtrlButton reference, since the property hides
            // rather than overrides the base one.
            set
            {
                //此控件无文字显示功能
                base.Text = String.Empty;
            }
        }
        #endregion 属性

        /// <summary>
        /// 确定背景刷新时机，
        /// 未使用图片拉伸方法，通过将不同的图片赋值给背景图片标记实现
        /// </summary>
        protected override void RefreshBackGround()
        {

            // Same state test as the base class, but the focused idle case also uses FloatImg, so
            // there is no separate focus image. A state whose image is null shows no background
            // image.
            if (this.Enabled)
            {
                if ((!this.Focused && !this.Press && this.MouseOn) || (this.Focused && !this.Press && this.MouseOn) || (this.Focused && this.Press && !this.MouseOn))
                {
                    this.BackgroundImage = this.FloatImg;
                }
                else if (this.Focused && !this.Press && !this.MouseOn)
                {
                    this.BackgroundImage = this.FloatImg;
                }
                else if (this.Press && this.MouseOn)
                {
                    this.BackgroundImage = this.PressedImg;
                }
                else
                {
                    this.BackgroundImage = this.NormalImg;
                }
            }
            else
            {
                // The disabled state overrides every flag.
                BackgroundImage = this.InvalidImg;
            }
        }
    }
}
