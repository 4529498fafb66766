/*
 * A user control that hosts a borderless text box filling its client area and paints a one-pixel
 * border only on the sides chosen in DrawBorderStyle. The constructor adds a one-pixel padding
 * ring around the docked text box, and OnPaint draws the border lines into that ring. Text,
 * ReadOnly and Multiline forward to the inner text box. Once Dispose has released the inner box,
 * these properties return an empty string or false, and setting them does nothing.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 用于绘制有部分边框的文本框
    /// </summary>
    public class CustomBorderTextBox : MRUserControl
    {
        /// <summary>
        /// 默认边框颜色
        /// </summary>
        private static Color DefaultBorderColor = LabXpertColorTable.Instance.DgvBorderColor;
        /// <summary>
        /// 用户控件上的文本框
        /// </summary>
        private MRTextBox textBox;

        /// <summary>
        /// 文本框自定义边框
        /// </summary>
        public CustomBorderTextBox()
        {
            textBox = new MRTextBox();
            textBox.BorderStyle = BorderStyle.None;
            textBox.Dock = DockStyle.Fill;
            Controls.Add(textBox);
            // The one-pixel padding on each side keeps the docked text box off the outer pixels,
            // so lines drawn at 0 and at Width - 1 or Height - 1 are not covered by it.
            Padding = new Padding(1, 1, 1, 1);
        }

        public override string Text
        {
            get
            {
                // textBox is null after Dispose, so the getter returns an empty string there
                // instead of failing.
                if (textBox != null)
                {
                    return textBox.Text;
                }
                return string.Empty;
            }
            set
            {
                if (textBox == null)
                {
                    return;
                }
                textBox.Text = value;
            }
        }

        /// <summary>
        /// 绘制边框样式
        /// </summary>
        public AnchorStyles DrawBorderStyle
        {
            // The default value is None, and with no flags set OnPaint draws only the background
            // and no edges.
            get;
            set;
        }

        /// <summary>
        /// 绘制边框颜色
        /// </summary>
        public Color BorderColor { get; set; }

        /// <summary>
        /// 文本框只读属性
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                if (textBox == null)
                {
                    return false;
                }
                return textBox.ReadOnly;
            }
            set
            {
                if (textBox == null)
                {
                    return;
                }
                textBox.ReadOnly = value;
            }
        }

        /// <summary>
        /// 文本框多行属性
        /// </summary>
        public bool Multiline
        {
            get
            {
                if (textBox == null)
                {
                    return false;
                }
                return textBox.Multiline;
            }
            set
            {
                if (textBox == null)
                {
                    return;
                }
                textBox.Multiline = value;
            }
        }

        /// <summary>
        /// 重绘
        /// </summary>
        /// <param name="e">Paint事件参数</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            //绘制背景
            using (SolidBrush brush = new SolidBrush(textBox.BackColor))
            {
                // Filling the whole client area with the text box's back color makes the padding
                // ring match the text box, so the sides without a border line look seamless.
                e.Graphics.FillRectangle(brush, 0, 0, Width, Height);
            }

            //绘制边框
            using (Pen p = new Pen(Color.Empty == this.BorderColor ? DefaultBorderColor : this.BorderColor))
            {
                // Each flag is tested on its own, so for example Left | Bottom draws two edges,
                // and the pen falls back to DefaultBorderColor while BorderColor is still
                // Color.Empty.
                if ((this.DrawBorderStyle & AnchorStyles.Left) == AnchorStyles.Left)
                {
                    // The far edges use Width - 1 and Height - 1 because those are the last
                    // visible pixels; on a 100 by 20 control the right line is at x = 99 and the
                    // bottom line at y = 19.
                    e.Graphics.DrawLine(p, 0, 0, 0, Height - 1);
                }
                if ((this.DrawBorderStyle & AnchorStyles.Top) == AnchorStyles.Top)
                {
                    e.Graphics.DrawLine(p, 0, 0, Width - 1, 0);
                }
                if ((this.DrawBorderStyle & AnchorStyles.Right) == AnchorStyles.Right)
                {
                    e.Graphics.DrawLine(p, Width - 1, 0, Width - 1, Height - 1);
                }
                if ((this.DrawBorderStyle & AnchorStyles.Bottom) == AnchorStyles.Bottom)
                {
                    e.Graphics.DrawLine(p, 0, Height - 1, Width - 1, Height - 1);
                }
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        /// <param name="disposing">是否由正在释放的资源调用</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (textBox != null)
                {
                    textBox.Dispose();
                    // Setting the field to null is what makes the forwarding properties fall back
                    // to their defaults afterwards.
                    textBox = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
