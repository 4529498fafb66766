using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// A miss is reported by a value, Color.Empty or 0, not by an exception. A genuine size of 0
    /// therefore looks the same as a missing one.
    /// </summary>
    public interface IImageTable
    {
        /// <summary>
        /// 获取全局图片集
        /// </summary>
        /// <param name="name">全局图片的名称</param>
        /// <returns>返回图片</returns>
        Image GetImage(string name);

        /// <summary>
        /// 获取指定图片资源的颜色
        /// </summary>
        /// <param name="name">命名空间+资源名称</param>
        /// <returns>正常返回指定颜色或Color.Empty</returns>
        Color GetColor(string name);

        /// <summary>
        /// 指定指定图片资源的尺寸
        /// </summary>
        /// <param name="name">命名空间+资源名称</param>
        /// <returns>返回指定尺寸或0</returns>
        int GetSize(string name);
    }
}
