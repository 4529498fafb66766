/*
 * Button whose background is a bitmap filled with one solid color, chosen from its enabled, focus,
 * press and mouse-over state; it can also draw a rounded border on top. Color setters skip equal
 * values and otherwise rebuild the bitmap, while border settings only repaint. With the border
 * shown, a focused button has its border rectangle filled and its text redrawn in white, and an
 * unfocused one gets an outline. A disabled button uses InvalidColor for both background and
 * border.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Quavito.Hematology.PublicControls;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 带选中状体、移动状态的按钮
    /// </summary>
    public class MRPlainButton : MRButton
    {
        /// <summary>
        /// Created in InitializeComponent and disposed together with the control.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 正常状态时背景颜色
        /// </summary>
        private Color normalColor = Color.White;

        /// <summary>
        /// 鼠标移动的状态颜色
        /// </summary>
        private Color floatColor = Color.FromArgb(55, 0, 0, 0);

        /// <summary>
        /// 选中状态的背景颜色
        /// </summary>
        private Color focusColor = Color.FromArgb(99, 179, 219);

        /// <summary>
        /// 用于展示边框的颜色
        /// </summary>
        private Color borderColor = Color.FromArgb(99, 179, 219);

        /// <summary>
        /// 无效状态的背景颜色
        /// </summary>
        private Color invalidColor = Color.FromArgb(227, 230, 232);

        /// <summary>
        /// 是否显示选中按钮的边框
        /// </summary>
        private bool showBorder = true;

        public MRPlainButton()
        {
            InitializeComponent();
            // Places any image at the left middle of the button.
            ImageAlign = ContentAlignment.MiddleLeft;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 正常状态时背景颜色
        /// </summary>
        [Description("正常状态时背景颜色"), Category("外观")]
        public Color NormalColor
        {
            get
            {
                return normalColor;
            }
            set
            {
                // Equal colors return early, so the background bitmap is not rebuilt without need.
                if (normalColor == value)
                {
                    return;
                }
                normalColor = value;
                RefreshBackGround();
            }
        }

        /// <summary>
        /// 鼠标移动的状态颜色
        /// </summary>
        [Description("鼠标移动的状态颜色"), Category("外观")]
        public Color FloatColor
        {
            get
            {
                return floatColor;
            }
            set
            {
                if (floatColor == value)
                {
                    return;
                }
                floatColor = value;
                RefreshBackGround();
            }
        }

        /// <summary>
        /// 选中状态的背景颜色
        /// </summary>
        [Description("选中状态的背景颜色"), Category("外观")]
        public Color FocusColor
        {
            get
            {
                return focusColor;
            }
            set
            {
                if (focusColor == value)
                {
                    return;
                }
                focusColor = value;
                RefreshBackGround();
            }
        }

        /// <summary>
        /// 无效状态的背景颜色
        /// </summary>
        [Description("无效状态的背景颜色"), Category("外观")]
        public Color InvalidColor
        {
            get
            {
                return invalidColor;
            }
            set
            {
                if (invalidColor == value)
                {
                    return;
                }
                invalidColor = value;
                RefreshBackGround();
            }
        }

        //控件的颜色
        [Description("边框线颜色"), Category("外观设置")]
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                if (value != borderColor)
                {
                    borderColor = value;
                    // Border changes only repaint. The background bitmap stays the same because
                    // OnPaint draws the border on each paint.
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 是否显示选中按钮的边框
        /// </summary>
        [Description("显示选中按钮的边框"), Category("外观设置")]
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
        /// 设置按键宽度
        /// </summary>
        [Description("设置按键宽度"), Category("外观设置")]
        public new int DisplayWidth
        {
            // The new modifier hides the base DisplayWidth. This version reads and writes Width
            // directly, and callers that use the base type reach the base member instead.
            get
            {
                return Width;
            }
            set
            {
                if (value != Width)
                {
                    Width = value;
                    Invalidate();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // A null argument is ignored instead of being passed to the base painter.
            if (pevent == null)
            {
                return;
            }

            // Base painting runs first, so the border and the white text are drawn over it.
            base.OnPaint(pevent);

            if (showBorder)
            {
                // Changes to the smoothing and text hints below stay inside this container and are
                // undone at EndContainer.
                GraphicsContainer cont = pevent.Graphics.BeginContainer();

                // A disabled button draws its border in InvalidColor, matching its disabled
                // background.
                Color innerBorderColor = Enabled ? borderColor : invalidColor;

                //绘制边框
                Rectangle rc = new Rectangle(1, 1, Width - 3, Height - 3);

                // The rectangle is inset 1 pixel and shrunk by 3, so a 100×30 button gets
                // (1,1,97,27) and the path stays inside the control. When focused, the area is
                // filled and the text is drawn again in white so it stays readable on the fill.
                if (Focused)
                {
                    using (Brush br = new SolidBrush(innerBorderColor))
                    {
                        using (GraphicsPath gp = DrawHelper.RoundRectangle(rc, 1, Corners.All))
                        {
                            pevent.Graphics.FillPath(br, gp);
                        }
                    }

                    using (StringFormat sf = new StringFormat())
                    {
                        pevent.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        // NoWrap keeps the text on one line, so long text is clipped instead of
                        // wrapping.
                        sf.FormatFlags = StringFormatFlags.NoWrap;
                        using (Brush br = new SolidBrush(Color.White))
                        {
                            pevent.Graphics.DrawString(Text, Font, br, rc, sf);
                        }
                    }
                }
                else
                {
                    using (Pen pen = new Pen(innerBorderColor, 1))
                    {
                        using (GraphicsPath gp = DrawHelper.RoundRectangle(rc, 1, Corners.All))
                        {
                            // High-quality smoothing applies only to this outline; the focused
                            // fill uses whatever mode the Graphics already had.
                            pevent.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                            pevent.Graphics.DrawPath(pen, gp);
                        }
                    }
                }

                pevent.Graphics.EndContainer(cont);

            }
        }

        /// <summary>
        /// 根据状态刷新背景
        /// </summary>
        protected override void RefreshBackGround()
        {
            // Each refresh makes a new bitmap the size of the control, fills it with a single
            // color and assigns it as the background image.
            Bitmap bmp = null;
            Size sz = base.Size;
            bmp = new Bitmap(sz.Width, sz.Height);

            using (Graphics g = Graphics.FromImage(bmp))
            {
                if (Enabled)
                {
                    // Checked in order, first match wins. The mouse over an unpressed button
                    // (focused or not), or a focused pressed button with the mouse away, gives
                    // FloatColor. A focused unpressed button with the mouse away gives FocusColor,
                    // and so does any pressed button with the mouse over it. All other cases, such
                    // as an unfocused pressed button with the mouse away, give NormalColor.
                    if ((!Focused) && Press == false && MouseOn == true)
                    {
                        g.Clear(FloatColor);
                    }
                    else if (Focused == true && Press == false && MouseOn == true)
                    {
                        //选中未按下并且鼠标移动到上面
                        g.Clear(FloatColor);
                    }
                    else if (Focused == true && Press == true && MouseOn == false)
                    {
                        g.Clear(FloatColor);
                    }
                    else if (Focused == true && Press == false && MouseOn == false)
                    {
                        //背景颜色为FocusColor
                        g.Clear(FocusColor);
                    }
                    else if (Press == true && MouseOn == true)
                    {
                        g.Clear(FocusColor);
                    }
                    else
                    {
                        g.Clear(NormalColor);
                    }
                }
                else
                {
                    //无效状态
                    g.Clear(InvalidColor);
                }
            }
            // The Graphics has already been disposed; the bitmap is kept and drawn as the
            // background by the base painting.
            BackgroundImage = bmp;
        }
    }
}
