/*
 * A white panel that paints a fixed-height title strip across its top, with optional bold title
 * text, and a one-pixel border around its whole area. Setting Title stores the text and asks for a
 * repaint; OnPaint then draws the strip through DrawTitleBackground and the border over it. The
 * strip brush, border pen and 25-pixel height are static and shared by every instance, while the
 * bold title font is built per instance from the theme's content font.
 */
using System;
using System.Drawing;
using Quavito.Hematology.PublicControls;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// TitleContainer类
    /// </summary>
    public class TitleContainer : MRPanel
    {
        private Font titleContainerTitleFont;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TitleContainer()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            titleContainerTitleFont = new Font(ThemeManager.Instance.ContentFont, FontStyle.Bold);
        }

        /// <summary>
        /// 获取或设置控件的背景色
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // The assigned value is ignored, so the background stays white whatever a caller
                // sets.
                base.BackColor = Color.White;
            }
        }

        string title;

        public string Title
        {
            get { return title; }

            set
            {
                title = value;
                // Passing false repaints this control without its child controls, so the new title
                // shows on the next paint.
                base.Invalidate(false);
            }
        }

        /// <summary>
        /// OnPaint
        /// </summary>
        /// <param name="e">PaintEventArgs</param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // The base paint runs first so the strip and border are drawn on top of it.
            base.OnPaint(e);

            //绘制Title条带背景颜色
            DrawTitleBackground(new Rectangle(0, 0, Width, titleHeight), e.Graphics);

            //绘制边框
            e.Graphics.DrawRectangle(borderPen, new Rectangle(0, 0, Width - 1, Height - 1));
        }

        private void DrawTitleBackground(Rectangle rect, Graphics graphics)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException("g");
            }

            // A control with zero width, for example, gives an empty strip, so nothing is drawn.
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }

            //关闭抗锯齿能力以解决水平线条出现颜色等
            SmoothingMode oldMode = graphics.SmoothingMode;
            // Anti-aliasing is turned off so the one-pixel separator line stays crisp, and it is
            // restored before the text is drawn.
            graphics.SmoothingMode = SmoothingMode.None;

            //绘制背景
            graphics.FillRectangle(brush, rect);
            using (Pen pen = new Pen(Color.FromArgb(211, 216, 222)))
            {
                // The line lies at rect.Bottom, y = 25, just below the filled rows 0 to 24.
                graphics.DrawLine(pen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));
            }

            //抗锯齿
            graphics.SmoothingMode = oldMode;


            if (!string.IsNullOrEmpty(title))
            {
                using (SolidBrush briTitle = new SolidBrush(Color.FromArgb(18, 40, 65)))
                {
                    using (StringFormat sfTitle = new StringFormat())
                    {
                        sfTitle.Alignment = StringAlignment.Near;
                        sfTitle.LineAlignment = StringAlignment.Center;

                        // The container scopes the quality and ClearType settings, so they are
                        // undone at EndContainer and do not affect the border drawn afterwards.
                        GraphicsContainer gc = graphics.BeginContainer();
                        graphics.SmoothingMode = SmoothingMode.HighQuality;
                        graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                        // For a width of 200 the text box is 190 by 23, starting at (6, 2), with
                        // the text left-aligned and centred vertically.
                        graphics.DrawString(title, titleContainerTitleFont, briTitle, new Rectangle(6, 2, rect.Width - 10, rect.Height - 2), sfTitle);
                        graphics.EndContainer(gc);
                    }
                }
            }
        }

        private static Pen borderPen = new Pen(Color.FromArgb(174, 179, 198));
        private static SolidBrush brush = new SolidBrush(Color.FromArgb(234, 241, 247));
        private static int titleHeight = 25;
    }
}
