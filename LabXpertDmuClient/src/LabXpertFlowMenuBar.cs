/*
 * Panel that lays out child controls in a flow, paints a dark background and draws selected border
 * edges in a fixed gray. Its visible shape is clipped to a rounded outline. Changes to the radius,
 * the corner style or the size all go through UpdateRound, which rebuilds the control's Region
 * from a path built by DrawHelper. Border edges are drawn on every paint according to
 * BorderLineStyle, whose setter forces a repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 自定义FlowLayoutPanel面板
    /// </summary>
    public class LabXpertFlowMenuBar : FlowLayoutPanel
    {
        // 整体边框样式
        private LineStyle borderLineStyle;
        // 矩形边框颜色
        private Color borderLineColor = Color.FromArgb(0xb5, 0xb5, 0xbd);
        // 半径
        private int radius = 8;
        // 边角样式
        private Corners roundStyle;


        /// <summary>
        /// Double buffering reduces flicker when the border lines are redrawn over the background.
        /// The rounded region is not built here, so it first appears once the size, radius or
        /// corner style changes.
        /// </summary>
        public LabXpertFlowMenuBar()
        {
            this.DoubleBuffered = true;
            this.BackColor = Color.FromArgb(45, 45, 45);
        }

        // 写一个相框的线条样式，用来格式化线条
        public enum LineStyle
        {
            /// <summary>
            /// In OnPaint, HorizontalLine draws the top and bottom edges together, VerticalLine
            /// draws left and right, and AllLine draws all four.
            /// </summary>
            None = 0,
            LeftLine = 1,
            RightLine = 2,
            TopLine = 3,
            BottomLine = 4,
            HorizontalLine = 5,
            VerticalLine = 6,
            AllLine = 7
        }

        #region 属性(set;get;重写)
        //边框线条样式属性
        public LabXpertFlowMenuBar.LineStyle BorderLineStyle
        {
            get
            {
                return borderLineStyle;
            }
            set
            {
                // Setting the same value again triggers no repaint; a new value calls Invalidate
                // so OnPaint redraws the edges.
                if (value != borderLineStyle)
                {
                    borderLineStyle = value;
                    this.Invalidate();
                }
            }
        }

        //四角样式属性
        public Corners RoundStyle
        {
            get
            {
                return roundStyle;
            }
            set
            {
                // Corner style and radius do not invalidate directly; they rebuild the clip Region
                // instead.
                if (value != roundStyle)
                {
                    roundStyle = value;
                    UpdateRound();
                }
            }
        }

        //半径属性
        public int Radius
        {
            get
            {
                return this.radius;
            }
            set
            {
                if (value != radius)
                {
                    radius = value;
                    UpdateRound();
                }
            }
        }

        //重写OnSizeChanged事件
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The Region is built from Width and Height, so it has to be rebuilt after every
            // resize or the clip would keep the old size.
            UpdateRound();
        }

        /// <summary>
        /// 重新绘制边框的方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen borderlinepen = new Pen(this.borderLineColor))
            {
                Point p1 = Point.Empty, p2 = Point.Empty;
                if (LineStyle.TopLine == borderLineStyle
                    || LineStyle.HorizontalLine == borderLineStyle
                    || LineStyle.AllLine == borderLineStyle)
                {
                    p1 = Point.Empty;
                    p2 = new Point(this.Width, 0);
                    e.Graphics.DrawLine(borderlinepen, p1, p2);
                }
                if (LineStyle.BottomLine == borderLineStyle
                    || LineStyle.HorizontalLine == borderLineStyle
                    || LineStyle.AllLine == borderLineStyle)
                {
                    // Bottom and right edges use Height - 1 and Width - 1 because pixel
                    // coordinates run from 0 to size minus one. A 100-pixel-high panel draws its
                    // bottom line at y = 99; at y = 100 it would fall outside the control.
                    p1 = new Point(0, this.Height - 1);
                    p2 = new Point(this.Width, this.Height - 1);
                    e.Graphics.DrawLine(borderlinepen, p1, p2);
                }
                if (LineStyle.LeftLine == borderLineStyle
                    || LineStyle.VerticalLine == borderLineStyle
                    || LineStyle.AllLine == borderLineStyle)
                {
                    p1 = Point.Empty;
                    p2 = new Point(0, this.Height);
                    e.Graphics.DrawLine(borderlinepen, p1, p2);
                }
                if (LineStyle.RightLine == borderLineStyle
                    || LineStyle.VerticalLine == borderLineStyle
                    || LineStyle.AllLine == borderLineStyle)
                {
                    p1 = new Point(this.Width - 1, 0);
                    p2 = new Point(this.Width - 1, this.Height);
                    e.Graphics.DrawLine(borderlinepen, p1, p2);
                }
            }
        }
        #endregion


        #region 私有方法
        /// <summary>
        /// 更新区域的方法
        /// </summary>
        private void UpdateRound()
        {
            // UpdateRound is reached from OnSizeChanged and from the property setters; a disposed
            // control is left without a new region.
            if (this.IsDisposed)
            {
                return;
            }

            // The path spans the whole control from the origin, so anything outside the rounded
            // outline, child controls included, is clipped away.
            var blankRect = new Rectangle(0, 0, Width, Height);
            GraphicsPath path = DrawHelper.RoundRectangle(blankRect, radius, roundStyle);
            this.Region = new Region(path);
        }

        #endregion
    }
}
