/*
 * Flat button that shows one of five background images, chosen from its enabled, focused, pressed
 * and mouse-over state, and draws an optional rounded border over the base painting. Changing an
 * image property re-runs the image choice at once, while changing the border color, visibility or
 * corner radius only triggers a repaint. Press and MouseOn come from the base button, and
 * RefreshBackGround reads them together with Focused and Enabled.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 扁平化按钮
    /// </summary>
    public class MRPlainButton : MRButton
    {
        public MRPlainButton()
        {
            // Any Image set on the button is aligned to the middle of its left edge.
            this.ImageAlign = ContentAlignment.MiddleLeft;
        }
        private Image normalImg;//未选中、未聚焦状态的图片
        private Image floatImg;//未选中、但获得聚焦的图片          
        private Image focusImg;//选中未获得焦点的图片        
        private Image pressedImg;//鼠标按下的图片      
        private Image invalidImg;//失效的时候的状态

        public Image NormalImg
        {
            get { return normalImg; }
            // The check compares references, so assigning the same image again does nothing; a
            // different image re-selects the background right away so the shown state picks it up.
            // The other four image setters behave the same way.
            set
            {
                if (normalImg != value)
                {
                    normalImg = value;
                    RefreshBackGround();
                }
            }
        }

        public Image FloatImg
        {
            get { return floatImg; }
            set
            {
                if (floatImg != value)
                {
                    floatImg = value;
                    RefreshBackGround();
                }
            }
        }

        public Image FocusImg
        {
            get { return focusImg; }
            set
            {
                if (focusImg != value)
                {
                    focusImg = value;
                    RefreshBackGround();
                }
            }
        }

        public Image PressedImg
        {
            get { return pressedImg; }
            set
            {
                if (pressedImg != value)
                {
                    pressedImg = value;
                    RefreshBackGround();
                }
            }
        }

        public Image InvalidImg
        {
            get { return invalidImg; }
            set
            {
                if (invalidImg != value)
                {
                    invalidImg = value;
                    RefreshBackGround();
                }
            }
        }

        /// <summary>
        /// The default comes from the shared color table; while the button is disabled, OnPaint
        /// draws with the table's NoOperateHintColor and ignores this value.
        /// </summary>
        private Color borderColor = LabXpertColorTable.Instance.OperateHintColor;
        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                if (value != borderColor)
                {
                    borderColor = value;
                    // Only a repaint is needed, because the border is drawn in OnPaint and is not
                    // part of the background image.
                    Invalidate();
                }
            }
        }

        private bool showBorder = true;
        /// <summary>
        /// 是否显示边框
        /// </summary>
        public bool ShowBorder
        {
            get
            {
                return showBorder;
            }
            set
            {
                if (value != showBorder)
                {
                    showBorder = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Passed unchanged to DrawHelper.RoundRectangle when the border path is built.
        /// </summary>
        private int cornerRadius = 1;
        /// <summary>
        /// 角的弧度系数
        /// </summary>
        [DefaultValue(1)]
        public int CornerRadius
        {
            get
            {
                return cornerRadius;
            }
            set
            {
                if (value != cornerRadius)
                {
                    cornerRadius = value;
                    Invalidate();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            //绘制面板的边框
            base.OnPaint(pevent);
            // The base paints first, so the border lies on top of the background image and text.
            if (showBorder)
            {
                // The container keeps the SmoothingMode change local; EndContainer restores the
                // earlier graphics state for anything painted afterwards.
                System.Drawing.Drawing2D.GraphicsContainer gc = pevent.Graphics.BeginContainer();
                Color borderUsingColor = this.Enabled ? borderColor : LabXpertColorTable.Instance.NoOperateHintColor;
                // A focused button gets a 2-pixel border and an unfocused one gets 1 pixel.
                int penWidth = this.Focused ? 2 : 1;
                using (Pen p = new Pen(borderUsingColor, penWidth))
                {
                    // The rectangle is inset so the pen stays inside the control: a 100x30 button
                    // gives (1,1,97,27), with the right edge at x=98.
                    using (System.Drawing.Drawing2D.GraphicsPath path = DrawHelper.RoundRectangle(new Rectangle(1, 1, Width - 3, Height - 3), cornerRadius, Corners.All))
                    {
                        pevent.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        pevent.Graphics.DrawPath(p, path);
                    }
                }
                pevent.Graphics.EndContainer(gc);
            }
        }

        protected override void RefreshBackGround()
        {
            // A disabled button always shows InvalidImg, whatever its focus, press or hover state.
            if (this.Enabled)
            {
                // Hovering without pressing gives FloatImg whether focused or not; a focused
                // button that is pressed while the pointer has moved off also stays on FloatImg.
                if (((!this.Focused && !Press && MouseOn) || (Focused && !Press && MouseOn))
                    || (Focused && Press && !MouseOn))
                {
                    this.BackgroundImage = FloatImg;
                }
                else if (Focused && !Press && !MouseOn)
                {
                    this.BackgroundImage = FocusImg;
                }
                else if (Press && MouseOn)
                {
                    this.BackgroundImage = PressedImg;
                }
                else
                {
                    // The remaining cases are unfocused with the pointer off, including pressed
                    // with the pointer off. A null image here simply leaves the button without a
                    // background image.
                    this.BackgroundImage = NormalImg;
                }
            }
            else
            {
                this.BackgroundImage = InvalidImg;
            }
        }
    }
}
