using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 逻辑绘制接口
    /// </summary>
    public interface ILogicGraphics
    {
        /// <summary>
        /// 填充矩形
        /// </summary>
        void FillRectangle(Color color, Rectangle rect);

        /// <summary>
        /// 绘制矩形
        /// </summary>
        void DrawRectangle(Pen pen, Rectangle rect);

        /// <summary>
        /// 绘制文本
        /// </summary>
        void DrawString(string str, Font font, Color color, RectangleF layoutRectangle, StringFormat format);

        /// <summary>
        /// 绘制线条
        /// </summary>
        void DrawLine(Pen pen, PointF pt1, PointF pt2);

        /// <summary>
        /// 绘制图片
        /// </summary>
        void DrawImage(Image image, RectangleF destRect, GraphicsUnit srcUnit);
    }
}
