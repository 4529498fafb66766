/*
 * A navigation menu item whose background color, background image and text color change with its
 * interaction state, and which draws its own text, shortening it with an ellipsis when it does not
 * fit. Mouse, focus, enabled and check events update the press and mouse-over flags and call
 * RefreshBackGround. RefreshBackGround asks GetMenuItemState for one of six states and copies that
 * state's entries from three per-state dictionaries onto BackColor, BackgroundImage and ForeColor.
 * The public Background...Image and Background...Color properties write into those dictionaries
 * and refresh at once. OnPaint lets the base class paint first, then OnTextPaint fits Text inside
 * the margin-reduced client area and moves the full text into the tool tip when it had to be
 * shortened.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient.CustomControls.NavigationBarControl
{
    /// <summary>
    /// Uses the inherited Checked flag and OnSetCheck hook. The look is not painted here but pushed
    /// into the inherited BackColor, BackgroundImage and ForeColor, which the base class paints.
    /// </summary>
    public class NavigationBackColorMenuItem : NavigationMenuItemBase
    {
        #region property
        /// <summary>
        /// 背景图的相关属性
        /// </summary>
        public Image BackgroundNormalImage
        {
            get
            {
                // The Normal key exists because the dictionary is created with all six states,
                // unless SetBackgroundImages has swapped in a dictionary that lacks it.
                return backgroundImages[MenuItemState.Normal];
                
            }
            set {
                backgroundImages[MenuItemState.Normal] = value;
                // Storing the image alone would not show it. RefreshBackGround reapplies the
                // current state's entries, so the new image appears at once if Normal is the
                // current state, and otherwise at the next state change.
                RefreshBackGround();
            }
        }
        public Image BackgroundFloatImage
        {
            get
            {
                return backgroundImages[MenuItemState.Float];
                
            }
            set
            {
                backgroundImages[MenuItemState.Float] = value;
                RefreshBackGround();
            }
        }
        public Image BackgroundFocusImage
        {
            get
            {
                return backgroundImages[MenuItemState.Focus];
                
            }
            set
            {
                backgroundImages[MenuItemState.Focus] = value;
                RefreshBackGround();
            }
        }
        public Image BackgroundPressImage
        {
            get
            {
               return backgroundImages[MenuItemState.Press];
                
            }
            set
            {
                backgroundImages[MenuItemState.Press] = value;
                RefreshBackGround();
            }
        }
        public Image BackgroundCheckImage
        {
            get
            {
                return backgroundImages[MenuItemState.Check];
                
            }
            set
            {
                backgroundImages[MenuItemState.Check] = value;
                RefreshBackGround();
            }
        }
        public Image BackgroundDisableImage
        {
            get
            {
                return backgroundImages[MenuItemState.Disable];
                
            }
            set
            {
                backgroundImages[MenuItemState.Disable] = value;
                RefreshBackGround();
            }
        }
        /// <summary>
        /// 背景色图的相关属性
        /// </summary>
        public Color BackgroundNormalColor
        {
            get
            {
                return backgroundColors[MenuItemState.Normal];
            }
            set
            {
                // Every state starts as Color.Transparent, and the refresh makes a change visible
                // at once when Normal is the current state.
                backgroundColors[MenuItemState.Normal] = value;
                RefreshBackGround();
            }
        }
        public Color BackgroundFloatColor
        {
            get
            {
                return backgroundColors[MenuItemState.Float];
            }
            set
            {
                backgroundColors[MenuItemState.Float] = value;
                RefreshBackGround();
            }
        }
        public Color BackgroundFocusColor
        {
            get
            {
                return backgroundColors[MenuItemState.Focus];
            }
            set
            {
                backgroundColors[MenuItemState.Focus] = value;
                RefreshBackGround();
            }
        }
        public Color BackgroundPressColor
        {
            get
            {
                return backgroundColors[MenuItemState.Press];
            }
            set
            {
                backgroundColors[MenuItemState.Press] = value;
                RefreshBackGround();
            }
        }
        public Color BackgroundCheckColor
        {
            get
            {
               return backgroundColors[MenuItemState.Check];
                
            }
            set
            {
                backgroundColors[MenuItemState.Check] = value;
                RefreshBackGround();
            }
        }
        public Color BackgroundDisableColor
        {
            get
            {
                return backgroundColors[MenuItemState.Disable];
            }
            set
            {
                backgroundColors[MenuItemState.Disable] = value;
                RefreshBackGround();
            }
        }
        /// <summary>
        /// 随右边的控件的失去焦点,控件的焦点状态
        /// </summary>
        public bool NoFocusState
        {
            get
            {
                return noFocusState;
            }
            set
            {
                // While true, which is the default, GetMenuItemState treats the control as never
                // focused, so neither the Focus state nor the focused Float cases can occur. Set
                // it to false to let keyboard focus change the look.
                noFocusState = value;
                RefreshBackGround();
            }
        }
        /// <summary>
        /// 控件的文本
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public override string Text
        {
            get
            {
                // Returns the private field rather than base.Text. The setter goes through
                // SetText, which stores the value and repaints without calling the base setter.
                return text;
            }
            set
            {
               this.SetText(value);
            }
        }
        /// <summary>
        /// 文本相关的属性
        /// </summary>
        public virtual ContentAlignment TextAlign
        {
            get
            {
                return textAlign;

            }
            set
            {
                textAlign = value;
                // Alignment only affects OnTextPaint, so a repaint is enough and the background
                // state is left alone.
                this.Invalidate();
            }
        }
        public virtual Padding TextMargin
        {
            get
            {
                return textMargin;
            }
            set
            {
                textMargin = value;
                this.Invalidate();
            }
        }
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
                
            }
            set
            {
                // RefreshBackGround also assigns ForeColor from foreColors, so a value set here
                // lasts only until the next state change. The Invalidate call repaints the text in
                // the new color.
                base.ForeColor = value;
                this.Invalidate();
            }
        }

        public bool HasMLine
        {
            get
            {
                return hasMLine;
            }
            set
            {
                // When false, OnTextPaint limits the allowed text height to one measured line plus
                // 2 pixels, so text that wraps is cut with an ellipsis. When true, the whole
                // margin-reduced height is allowed.
                hasMLine = value;
                this.Invalidate();
            }
        }
        #endregion
       
        #region 字段
        private Padding textMargin = Padding.Empty;
        private ContentAlignment textAlign = ContentAlignment.MiddleLeft;
        private string text = string.Empty;
        private bool noFocusState = true;
        /// <summary>
        /// 背景图片
        /// </summary>
        protected Dictionary<MenuItemState, Image> backgroundImages = new Dictionary<MenuItemState, Image>() 
                { { MenuItemState.Normal, null }, 
                  { MenuItemState.Float, null },
                  { MenuItemState.Focus,  null },
                  { MenuItemState.Press,  null },
                  { MenuItemState.Check,  null },
                  { MenuItemState.Disable,  null }
                };
        /// <summary>
        /// 背景色
        /// </summary>
        protected Dictionary<MenuItemState, Color> backgroundColors = new Dictionary<MenuItemState, Color>() 
                { { MenuItemState.Normal, Color.Transparent }, 
                  { MenuItemState.Float, Color.Transparent },
                  { MenuItemState.Focus,  Color.Transparent },
                  { MenuItemState.Press,  Color.Transparent },
                  { MenuItemState.Check,  Color.Transparent },
                  { MenuItemState.Disable,  Color.Transparent }
                };
        /// <summary>
        /// Text color per state. Every entry is white and no member here writes to this dictionary,
        /// so RefreshBackGround sets ForeColor to white in every state unless a derived class
        /// changes it. All three dictionaries are prefilled with every state so the indexer lookups
        /// in the properties and in RefreshBackGround find their key.
        /// </summary>
        protected Dictionary<MenuItemState, Color> foreColors = new Dictionary<MenuItemState, Color>() 
                { { MenuItemState.Normal, Color.White }, 
                  { MenuItemState.Float, Color.White },
                  { MenuItemState.Focus,  Color.White },
                  { MenuItemState.Press,  Color.White },
                  { MenuItemState.Check,  Color.White },
                  { MenuItemState.Disable,  Color.White }
                };
        /// <summary>
        /// 鼠标状态的枚举
        /// </summary>
        protected enum MenuItemState { Normal, Float,Focus, Press, Check, Disable }
        /// <summary>
        /// Set by OnMouseDown for any mouse button and cleared by OnMouseUp.
        /// </summary>
        private bool press = false;
        /// <summary>
        /// Set on mouse enter and when a move lands inside the client rectangle. Cleared on mouse
        /// leave and when a move lands outside it.
        /// </summary>
        private bool mouseOn = false;
        /// <summary>
        /// GetMenuItemState reads the press and mouseOn fields directly, so overriding Press or
        /// MouseOn in a derived class does not change which state is chosen.
        /// </summary>
        protected virtual bool Press
        {
            get { return press; }
        }
        protected virtual bool MouseOn
        {
            get { return mouseOn; }
        }
        private bool hasMLine = false;
        /// <summary>
        /// Set to true by OnTextPaint when the drawn text differs from Text.
        /// </summary>
        private bool hasEllipsis;
        #endregion

        #region 构造函数
        public NavigationBackColorMenuItem()
        {
            // Sets the default 100x100 size and font-based autoscaling.
            InitializeComponent();
        }
        #endregion
        #region 事件
        /// <summary>
        /// 鼠标进入
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.mouseOn = true;
            RefreshBackGround();
        }
        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.mouseOn = false;
            RefreshBackGround();
        }
        /// <summary>
        /// 鼠标按下去
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The flag is set after base.OnMouseDown, so handlers of the MouseDown event raised by
            // that call still see the previous colors.
            this.press = true;
            RefreshBackGround();
        }
        /// <summary>
        /// 鼠标抬起来
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Cleared wherever the button is released. If the pointer was dragged off, mouseOn is
            // already false from OnMouseMove, so the state falls back to Check or Normal.
            this.press = false;
            RefreshBackGround();
        }
        /// <summary>
        /// 控件获得焦点
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus changes the look only when NoFocusState is false. The refresh is made either
            // way so that this case takes effect.
            RefreshBackGround();
        }

        /// <summary>
        /// 控件失去焦点
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
           
            this.RefreshBackGround();
        }

        /// <summary>
        /// 鼠标移动(增加一些额外的处理,解决鼠标移动到父控件上时,当前控件的鼠标状态不会及时刷新的问题)
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e != null)
            {
                Rectangle clientRectangle = this.ClientRectangle;
                // Moves can arrive with the pointer outside the client area, for example while a
                // button is held. This check flips mouseOn during such a drag, switching between
                // the Press look and the fallback state.
                if (clientRectangle.Contains(e.Location))
                {
                    // Refresh only when the flag actually changes, so ordinary moves inside the
                    // control do not reassign the colors and image.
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
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.RefreshBackGround();
        }

        /// <summary>
        /// 刷新背景图
        /// </summary>
        protected virtual void RefreshBackGround()
        {
            // Each lookup uses the dictionary indexer, so every dictionary must contain the chosen
            // state or a KeyNotFoundException is thrown. This matters after SetBackgroundImages or
            // SetBackgroundColors swap in a caller's dictionary.
            MenuItemState state = GetMenuItemState();

            this.BackColor = backgroundColors[state];
            this.BackgroundImage = backgroundImages[state];
            this.ForeColor = foreColors[state];

        }

        /// <summary>
        /// 根据当前的状态返回具体的状态
        /// </summary>
        /// <returns></returns>
        protected MenuItemState GetMenuItemState()
        {
            // Disabled takes precedence over every other flag, including Checked.
            if (!this.Enabled)
            {
                return MenuItemState.Disable;
            }
            bool focused = !this.NoFocusState && this.Focused;
            // Float covers hovering without a press, focused or not, and a focused press with the
            // pointer dragged off. An unfocused press with the pointer dragged off matches none of
            // these branches and falls through to Check or Normal.
            if (!focused &&  !this.press && this.mouseOn
            || focused && !this.press && this.mouseOn
            || focused && this.press && !this.mouseOn)
            {
                return MenuItemState.Float;
            }
            else if (focused && !this.press && !this.mouseOn)
            {
                return MenuItemState.Focus;
            }
            else if (this.press && this.mouseOn)
            {
                return MenuItemState.Press;
            }
            else if (this.Checked)
            {
                return MenuItemState.Check;
            }
            return MenuItemState.Normal;
         
        }
        /// <summary>
        /// 设置控件的文本
        /// </summary>
        /// <param name="text"></param>
        protected void SetText(string text)
        {
            // Only stores and repaints. The background state does not depend on the text.
            this.text = text;
            this.Invalidate();
        }
        /// <summary>
        /// 控件的绘制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paint comes first so the text is drawn on top of the background color and
            // image.
            base.OnPaint(e);
            this.OnTextPaint(e);
        }

        /// <summary>
        /// 控件的大小发送变化
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // Only forwards to the base class. OnTextPaint reads Size, margins and Font afresh on
            // each paint, so nothing cached here needs updating.
            base.OnSizeChanged(e);
        }
        
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
        }

        /// <summary>
        /// 将背景图片设置为指定的图片
        /// </summary>
        /// <param name="images"></param>
        protected void SetBackgroundImages(Dictionary<MenuItemState,Image> images)
        {
            // The dictionary is kept by reference, so later edits by the caller change this
            // control's images. It must hold all six states, because RefreshBackGround, called
            // right after, indexes it by the current state.
            this.backgroundImages = images;
            this.RefreshBackGround();
            this.Invalidate();
        }
        /// <summary>
        /// 将背景色设置为指定的颜色
        /// </summary>
        /// <param name="colors"></param>
        protected void SetBackgroundColors(Dictionary<MenuItemState, Color> colors)
        {
            // Unlike SetBackgroundImages, this does not call RefreshBackGround, so BackColor keeps
            // the old color until the next state change or refreshing setter. The same all-states
            // requirement applies.
            this.backgroundColors = colors;
            this.Invalidate();
        }

        /// <summary>
        /// 当控件的checked属性发生变化时
        /// </summary>
        /// <param name="hasChecked"></param>
        protected override void OnSetCheck(bool hasChecked)
        {
            // Refresh after the base call so GetMenuItemState reads Checked once the base has
            // handled the change.
            base.OnSetCheck(hasChecked);
            this.RefreshBackGround();
        }

        #endregion

        #region 私有方法
        /// <summary>
        ///根据Menu的大小边框大小计算出文本显示的大小 
        /// </summary>
        /// <returns></returns>
        private Size GetTextShowSize()
        {
            Size size = Size.Empty;
            // For example, a 100x100 control with TextMargin 8,4,8,4 gives 84x92. Margins larger
            // than the control clamp to zero rather than giving a negative size.
            size.Width = this.Size.Width - this.textMargin.Left - this.textMargin.Right;
            size.Height = this.Height - this.textMargin.Top - this.textMargin.Bottom;
            if (size.Width < 0)
            {
                size.Width = 0;
            }
            if (size.Height < 0)
            {
                size.Height = 0;
            }
            return size;
        }

        /// <summary>
        /// 获取文本应该显示的大小
        /// </summary>
        /// <returns></returns>
        private Size ComputeTextSize()
        {
            Font textFont = this.Font;
            using (Graphics g = this.CreateGraphics())
            {
                // Measures on a temporary Graphics that the using block disposes. The float size
                // is rounded to whole pixels, so 57.6x13.2 becomes 58x13.
                SizeF textSize = g.MeasureString(this.Text, textFont);
                return Size.Round(textSize);
            }

        }

        /// <summary>
        /// 文本绘制
        /// </summary>
        /// <param name="e"></param>
        private void OnTextPaint(PaintEventArgs e)
        {
            Size textSize = this.GetTextShowSize();
            using (SolidBrush brush = new SolidBrush(this.ForeColor))
            {
                using (StringFormat strFormat = new StringFormat())
                { 
                    string textShowed = this.Text;
                    // This first measure does not wrap, so its height is that of a single line,
                    // used for the single-line limit below.
                    SizeF size = e.Graphics.MeasureString(textShowed, this.Font);
                    ContentAlignmentHelper.SetStringFormatAlign(strFormat, this.TextAlign);
                    // textRect is where the text is drawn, while textH only sets the height the
                    // text may occupy. In single-line mode the alignment still uses the full
                    // textRect.
                    Rectangle textRect = new Rectangle(this.TextMargin.Left, this.TextMargin.Top, textSize.Width, textSize.Height);
                    Rectangle textH = textRect;
                    if (!this.hasMLine)
                    {
                        textH.Height = (int)size.Height + 2;
                    }
                    // Remeasure with wrapping at the available width and with the alignment
                    // format. Text taller than textH needs shortening.
                    size = e.Graphics.MeasureString(textShowed, this.Font, textH.Width, strFormat);
                    if (size.Height > textH.Height && !string.IsNullOrEmpty(this.Text))
                    {
                        string strTemp = Text;
                        // Grows the prefix one character at a time with "..." appended until the
                        // wrapped height exceeds textH.Height + 2, then keeps the last prefix that
                        // fitted. If "ABCDE..." is the first to overflow, "ABCD..." is drawn. If
                        // even "A..." overflows, only "..." is drawn. If no prefix overflows, the
                        // loop ends with the whole text plus "...".
                        for (int i = 0; i < strTemp.Length; i++)
                        {
                            textShowed = strTemp.Substring(0, i + 1) + "...";
                            SizeF sLen = e.Graphics.MeasureString(textShowed, this.Font, textH.Width, strFormat);
                            if (sLen.Height > textH.Height + 2 )
                            {
                                textShowed = i > 0 ? strTemp.Substring(0, i) + "..." : "...";
                                break;
                            }
                        }
                    }
                    // Any difference from Text, including the case where the whole text plus "..."
                    // is drawn, puts the full text in the tool tip. Otherwise the tip is cleared
                    // on each paint, so it follows the current text.
                    if (textShowed != Text)
                    {
                        hasEllipsis = true;
                        ToolTip.SetToolTip(this, Text);
                    }
                    else
                    {
                        ToolTip.SetToolTip(this, string.Empty);
                    }
                    // The container saves the graphics settings, so the smoothing and ClearType
                    // hints apply only to this DrawString and are restored for any later drawing
                    // on the same Graphics.
                    GraphicsContainer container = e.Graphics.BeginContainer();
                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                    e.Graphics.DrawString(textShowed, this.Font, brush, textRect, strFormat);
                    e.Graphics.EndContainer(container);
                }
            }
            #endregion
        }
        #region 自动生成代码
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on the disposing path, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region 设计器生成的代码
               private System.ComponentModel.IContainer components;
               /// <summary>
               /// Suspends layout while setting autoscaling from a 7x12 design font, the name and a
               /// 100x100 default size, then resumes without forcing a layout pass.
               /// </summary>
               private void InitializeComponent()
               {
                   this.SuspendLayout();
                   // 
                   // NavigationBackColorMenuItem
                   // 
                   this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
                   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                   this.Name = "NavigationBackColorMenuItem";
                   this.Size = new System.Drawing.Size(100, 100);
                   this.ResumeLayout(false);

               }
        #endregion
    }
}
