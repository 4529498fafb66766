using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 制作打印元素的集合
    /// </summary>
    public interface IPrint
    {
        /// <summary>
        ///  获取一个打印元素标识
        /// </summary>
        string Identifier
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置一个打印控件编号
        /// </summary>
        string PrintId
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置一个是否打印边框
        /// </summary>
        bool IsPrintBorderLine
        {
            get;
            set;
        }

        /// <summary>
        /// 是否写入资源影响绘制值
        /// </summary>
        bool HasSetData
        {
            // HasSetData is settable by callers and sits alongside SetDrawData, which supplies the
            // data an element draws.
            get;
            set;
        }

        /// <summary>
        /// 获取或设置如果跨页打印时，是否进行重复打印，主要针对GridView和PrintGrid控件
        /// </summary>
        bool PageRepeatPrint
        {
            get;
            set;
        }

        /// <summary>
        /// 获取一个元素的Rect区域
        /// </summary>
        Rectangle Rect
        {
            // Rect is get-only, so each element reports its own area, while Draw receives a
            // separate rectangle to paint into.
            get;
        }

        /// <summary>
        /// 绘制打印元素方式
        /// </summary>
        /// <param name="gphs">绘制接口的实现集合</param>
        /// <param name="rect">绘制范围</param>
        void Draw(ILogicGraphics gphs, Rectangle rect);

        /// <summary>
        /// 设置绘制对象的数据值
        /// </summary>
        /// <param name="data">给GridView赋值的数据集合</param>
        void SetDrawData(object data);
    }
}
