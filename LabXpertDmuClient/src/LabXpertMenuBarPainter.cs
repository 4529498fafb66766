/*
 * Keeps a bar's border-line style, corner style and corner radius, and applies them to a control.
 * UpdateRound replaces the control's Region with a rounded rectangle of its current size, which
 * clips the corners. Paint draws the chosen edges as one-pixel lines in a fixed gray. The setters
 * only store values, so the owning control must call UpdateRound or invalidate itself for a change
 * to show.
 */
using System.Drawing;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 可滚动菜单栏的帮助类，用于画菜单条的背景样式。
    /// </summary>
    public class LabXpertMenuBarPainter
    {
        /// <summary>
        /// The single fixed color used for every border edge.
        /// </summary>
        private Color borderLineColor = Color.FromArgb(181, 181, 189);
        /// <summary>
        /// 快速查看条边框的线型
        /// </summary>
        public enum LineStyle
        {
            /// <summary>
            /// 没有任何边框线
            /// </summary>
            None,
            /// <summary>
            /// 只包含左侧边框线
            /// </summary>
            LeftLine,
            /// <summary>
            /// 只包含右侧的边框线
            /// </summary>
            RightLine,
            /// <summary>
            /// 只包含上部边框线
            /// </summary>
            TopLine,
            /// <summary>
            /// 只包含底部边框线
            /// </summary>
            BottomLine,
            /// <summary>
            /// 包含水平方向的边框线
            /// </summary>
            HorizontalLine,
            /// <summary>
            /// 包含垂直方向的边框线
            /// </summary>
            VerticalLine,
            /// <summary>
            /// 包含所有边框线
            /// </summary>
            AllLine,
        }

        /// <summary>
        /// Starts as None, the enum's default, so no edges are drawn until a style is set.
        /// </summary>
        private LineStyle borderLineStyle;

        /// <summary>
        /// 菜单栏边框线外形
        /// </summary>
        public LineStyle BorderLineStyle
        {
            get { return borderLineStyle; }
            set
            {
                if (value != borderLineStyle)
                {
                    borderLineStyle = value;
                }
            }
        }

        private Corners roundStyle;
        /// <summary>
        /// 可滚动菜单栏圆角样式
        /// </summary>   
        public Corners RoundStyle
        {
            get { return roundStyle; }
            set
            {
                if (value != roundStyle)
                {
                    roundStyle = value;
                }
            }
        }

        /// <summary>
        /// Passed to DrawHelper.RoundRectangle together with the corner style.
        /// </summary>
        private int radius = 8;//设置默认菜单栏的圆角半径
        /// <summary>
        /// 设置菜单栏的圆角半径
        /// </summary>
        public int Radius
        {
            get { return radius; }
            set
            {
                if (value != radius)
                {
                    radius = value;
                }
            }
        }

        /// <summary>
        /// 给菜单栏添加圆角的样式
        /// </summary>
        /// <param name="bar"></param>
        internal void UpdateRound(Control bar)
        {
            //裁剪圆角
            Rectangle rect = new Rectangle(0, 0, bar.Width, bar.Height);
            // The path is built from the control's current Width and Height, so it has to be
            // rebuilt after every resize.
            System.Drawing.Drawing2D.GraphicsPath region = Quavito.Hematology.PublicControls.DrawHelper.RoundRectangle(rect, radius, roundStyle);
            // Replaces any earlier region, so only the latest size and corner settings apply.
            bar.Region = new Region(region);
        }

        /// <summary>
        /// 绘制菜单栏的路径
        /// </summary>
        /// <param name="bar"></param>
        /// <param name="graphics"></param>
        internal void Paint(Control bar, Graphics graphics)
        {
            using (Pen borderPen = new Pen(borderLineColor))
            {
                Point startPoint = Point.Empty;
                Point endPoint = Point.Empty;
                // The four edge tests are independent: HorizontalLine draws top and bottom,
                // VerticalLine draws left and right, and AllLine draws all four.
                if (LineStyle.TopLine == borderLineStyle || LineStyle.HorizontalLine == borderLineStyle
                    || LineStyle.AllLine == borderLineStyle)
                {
                    startPoint = Point.Empty;
                    endPoint = new Point(bar.Width, 0);
                    graphics.DrawLine(borderPen, startPoint, endPoint);
                }

                if (LineStyle.BottomLine == borderLineStyle || LineStyle.HorizontalLine == borderLineStyle
                    || LineStyle.AllLine == borderLineStyle)
                {
                    // Bottom and right edges sit at Height - 1 and Width - 1 so they fall inside
                    // the control; e.g. a 40-pixel-high bar gets its bottom line at y 39.
                    startPoint = new Point(0, bar.Height - 1);
                    endPoint = new Point(bar.Width, bar.Height - 1);
                    graphics.DrawLine(borderPen, startPoint, endPoint);
                }

                if (LineStyle.LeftLine == borderLineStyle || LineStyle.VerticalLine == borderLineStyle
                    || LineStyle.AllLine == borderLineStyle)
                {
                    startPoint = Point.Empty;
                    endPoint = new Point(0, bar.Height);
                    graphics.DrawLine(borderPen, startPoint, endPoint);
                }

                if (LineStyle.RightLine == borderLineStyle || LineStyle.VerticalLine == borderLineStyle
                    || LineStyle.AllLine == borderLineStyle)
                {
                    startPoint = new Point(bar.Width - 1, 0);
                    endPoint = new Point(bar.Width - 1, bar.Height);
                    graphics.DrawLine(borderPen, startPoint, endPoint);
                }
            }
        }
    }
}
