/*
 * Implements a themed button whose height is pinned to a theme-defined value and whose look is
 * painted into a bitmap it owns. Mouse, focus, enable and size events update the press and hover
 * flags, then RefreshBackGround picks one of five image sets (normal, float, focus, pressed,
 * invalid) and draws its three named pieces across the whole control into that bitmap, which
 * becomes BackgroundImage. The constructor switches the base button to flat style with transparent
 * colors, so only this background shows. On every resize the bitmap is recreated at the new size
 * before it is redrawn.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// MRButton类，主题按钮主类
    /// </summary>
    public class MRButton : Button
    {
        #region 静态变量定义
        /// <summary>
        /// 使用时显示的图片名称1
        /// </summary>
        public const string ImgBtnNormalStr01 = "BtnAvailableLeft";
        /// <summary>
        /// 使用时显示的图片名称2
        /// </summary>
        public const string ImgBtnNormalStr02 = "BtnAvailableMiddle";
        /// <summary>
        /// 使用时显示的图片名称3
        /// </summary>
        public const string ImgBtnNormalStr03 = "BtnAvailableRight";
        /// <summary>
        /// 浮动时显示的图片名称1
        /// </summary>
        public const string ImgBtnFloatStr01 = "BtnFloatLeft";
        /// <summary>
        /// 浮动时显示的图片名称2
        /// </summary>
        public const string ImgBtnFloatStr02 = "BtnFloatMiddle";
        /// <summary>
        /// 浮动时显示的图片名称3
        /// </summary>
        public const string ImgBtnFloatStr03 = "BtnFloatRight";
        /// <summary>
        /// 焦点显示时的图片名称1
        /// </summary>
        public const string ImgBtnFocusStr01 = "BtnFocusLeft";
        /// <summary>
        /// 焦点显示时的图片名称2
        /// </summary>
        public const string ImgBtnFocusStr02 = "BtnFocusMiddle";
        /// <summary>
        /// 焦点显示时的图片名称3
        /// </summary>
        public const string ImgBtnFocusStr03 = "BtnFocusRight";
        /// <summary>
        /// 按下时显示的图片名称1
        /// </summary>
        public const string ImgBtnPressStr01 = "BtnPressLeft";
        /// <summary>
        /// 按下时显示的图片名称2
        /// </summary>
        public const string ImgBtnPressStr02 = "BtnPressMiddle";
        /// <summary>
        /// 按下时显示的图片名称3
        /// </summary>
        public const string ImgBtnPressStr03 = "BtnPressRight";
        /// <summary>
        /// 失效时显示的图片名称1
        /// </summary>
        public const string ImgBtnInvalidStr01 = "BtnInvalidLeft";
        /// <summary>
        /// 失效时显示的图片名称2
        /// </summary>
        public const string ImgBtnInvalidStr02 = "BtnInvalidMiddle";
        /// <summary>
        /// 失效时显示的图片名称3
        /// </summary>
        public const string ImgBtnInvalidStr03 = "BtnInvalidRight";
        #endregion


        #region 私有变量，
        /// <summary>
        /// 按下状态，
        /// </summary>
        private bool press;
        /// <summary>
        /// 鼠标所在状态
        /// </summary>
        private bool mouseOn;
        /// <summary>
        /// 背景图片在控件大小改变时改变，不使用图片方法，保持示样不变形
        /// </summary>
        private Bitmap bmp;
        /// <summary>
        /// 定义按钮常规高度，通过主题工具确定，此高度恒定不变
        /// </summary>
        private int constHeight = ThemeManager.Instance.ImageTable.GetSize("BtnHeight");
        #endregion

        public MRButton()
        {
            // Height is set before UpdateBmp so the first bitmap is created at the theme height
            // rather than the default button height.
            base.Height = constHeight;//  使用时必须使控件高度等于主题中设定的常规高度
            this.UpdateBmp();//  拉伸使用背景的图片绘制函数
            //  使用以下超类属性是为了使绘制的未按下选中的图片显示正常化
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.FlatAppearance.MouseOverBackColor = Color.Transparent;
            // OnBackColorChanged also forces this back to Transparent whenever it is changed
            // later.
            this.BackColor = Color.Transparent;
            this.BackgroundImageLayout = ImageLayout.Center;//  对于此类的背景需要自画，
        }

        #region 属性。
        /// <summary>
        /// Hidden from the designer and IntelliSense because RefreshBackGround overwrites it with
        /// the drawn bitmap on every state change.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }
        /// <summary>
        /// 按钮的Image屏蔽
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Image Image
        {
            get { return base.Image; }
            set { base.Image = value; }
        }
        /// <summary>
        /// 用于绘制背景的Image
        /// </summary>
        protected Bitmap Bmp
        {
            get { return bmp; }
            set { bmp = value; }
        }
        /// <summary>
        /// 按下标记
        /// </summary>
        protected bool Press
        {
            get { return press; }
        }
        /// <summary>
        /// 鼠标是否在控件上的标记
        /// </summary>
        protected bool MouseOn
        {
            get { return mouseOn; }
        }
        /// <summary>
        /// 重写为不显示焦点
        /// </summary>
        protected override bool ShowFocusCues
        {
            get { return false; }
        }

        /// <summary>
        /// 控件常规高度
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public int ConstHeight
        {
            get { return constHeight; }
            // The new height is applied at once; when it differs, OnSizeChanged then rebuilds and
            // redraws the bitmap at that height.
            set
            {
                constHeight = value;
                base.Height = constHeight;
            }
        }

        /// <summary>
        /// 控件高度属性屏蔽
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new int Height
        {
            get { return base.Height; }
            // Writes through this property are ignored; the height changes only through
            // ConstHeight.
            set { }
        }

        /// <summary>
        /// 控件大小属性屏蔽
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Size Size
        {
            get { return base.Size; }
            // Keeps the requested width but replaces the height with ConstHeight, e.g. setting
            // 120x40 yields 120 by ConstHeight.
            set { base.Size = new Size(value.Width, this.ConstHeight); }
        }
        #endregion

        #region 覆盖的事件
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // Any back color set from outside is reset to Transparent straight away, so the drawn
            // background always shows through.
            this.BackColor = Color.Transparent;
            this.RefreshBackGround();
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            // The flag is set before the redraw so RefreshBackGround sees the new hover state; the
            // other mouse handlers keep the same order.
            mouseOn = true;
            this.RefreshBackGround();
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            mouseOn = false;
            this.RefreshBackGround();
            base.OnMouseLeave(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            press = true;
            this.RefreshBackGround();
            base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            press = false;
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
            if (e != null)
            {
                // Hover is also derived from each move event's position rather than from
                // MouseEnter and MouseLeave alone, refreshing only when the flag actually flips.
                if (this.ClientRectangle.Contains(e.Location))//获取光标在客户端的位置，确定鼠标是否在控件上
                {
                    //以此防止不必要的刷新
                    if (!mouseOn)
                    {
                        mouseOn = true;
                        RefreshBackGround();
                    }
                }
                else
                {
                    //以此防止不必要的刷新
                    if (mouseOn)
                    {
                        mouseOn = false;
                        RefreshBackGround();
                    }
                }
            }

        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Size can still change through base-typed references, docking or layout, so the
            // height is forced back to constHeight on every resize.
            base.Height = constHeight;
            // Example: a 100x30 button gets region (1, 1, 98, 28), trimming one pixel from each
            // edge.
            this.Region = new Region(new Rectangle(1, 1, this.Width - 2, this.Height - 2));//  确定圆弧边缘颜色去除，不显示锯齿
            // The bitmap is recreated first because RefreshBackGround draws into it and then
            // assigns it as BackgroundImage, replacing the disposed one.
            this.UpdateBmp();//  根据控件大小重新设定绘制背景的图片
            this.RefreshBackGround();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.RefreshBackGround();
            this.Invalidate();
        }



        #endregion 覆盖的事件

        #region 公共方法，清除大小，创建新的，截取特定的背景，刷新背景

        #region 刷新背景函数
        /// <summary>
        /// 刷新背景函数
        /// </summary>
        protected virtual void RefreshBackGround()
        {
            // Redraws the owned bitmap in place: clear to transparent, then draw the image set for
            // the current state. When Bmp is null (zero-size control) nothing is drawn and
            // BackgroundImage becomes null.
            if (!object.ReferenceEquals(Bmp, null))
            {
                Rectangle drawnRect = new Rectangle(0, 0, this.Width, this.Height);
                Graphics endG = Graphics.FromImage(Bmp);
                endG.Clear(Color.Transparent);
                if (this.Enabled)
                {
                    // Float set: hovering while not pressed, focused or not, or focused and
                    // pressed with the cursor off the control. Other cases: focused idle gives
                    // focus; pressed with hover gives pressed; unfocused, pressed, cursor off
                    // gives normal.
                    if ((!this.Focused && !this.Press && this.MouseOn) || (this.Focused && !this.Press && this.MouseOn) || (this.Focused && this.Press && !this.MouseOn))
                    {
                        DrawHelper.Draw3Combination(endG, MRButton.ImgBtnFloatStr01, MRButton.ImgBtnFloatStr02, MRButton.ImgBtnFloatStr03, drawnRect);
                    }
                    else if (this.Focused && !this.Press && !this.MouseOn)
                    {
                        DrawHelper.Draw3Combination(endG, MRButton.ImgBtnFocusStr01, MRButton.ImgBtnFocusStr02, MRButton.ImgBtnFocusStr03, drawnRect);
                    }
                    else if (this.Press && this.MouseOn)
                    {
                        DrawHelper.Draw3Combination(endG, MRButton.ImgBtnPressStr01, MRButton.ImgBtnPressStr02, MRButton.ImgBtnPressStr03, drawnRect);
                    }
                    else
                    {
                        DrawHelper.Draw3Combination(endG, MRButton.ImgBtnNormalStr01, MRButton.ImgBtnNormalStr02, MRButton.ImgBtnNormalStr03, drawnRect);
                    }
                }
                else
                {
                    // The disabled state overrides every flag.
                    DrawHelper.Draw3Combination(endG, MRButton.ImgBtnInvalidStr01, MRButton.ImgBtnInvalidStr02, MRButton.ImgBtnInvalidStr03, drawnRect);
                }
                endG.Dispose();
            }
            // Assigned even when nothing changed, since the same bitmap instance was redrawn
            // above.
            this.BackgroundImage = Bmp;

        }
        #endregion

        #region UpdateBmp方法
        /// <summary>
        /// 更新图片
        /// </summary>
        private void UpdateBmp()
        {
            // The old bitmap is disposed before it is replaced; because it may still be the
            // current BackgroundImage, a RefreshBackGround call has to follow.
            if (!object.ReferenceEquals(Bmp, null))
            {
                Bmp.Dispose();
            }
            // A Bitmap cannot be created with a zero width or height, so a collapsed control keeps
            // Bmp null.
            if (this.Width > 0 && this.Height > 0)
            {
                Bmp = new Bitmap(this.Width, this.Height);
                return;
            }
            Bmp = null;
        }
        #endregion

        #endregion 公共方法
    }
}
