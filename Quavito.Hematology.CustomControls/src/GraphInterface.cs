using System.Drawing.Imaging;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// Contract shared by 2D graph controls: image export, a data check, clearing, and
    /// coordinate-system setup.
    /// </summary>
    public interface IVntGraph2D
    {
        /// <summary>
        /// 保存
        /// </summary>
        bool Save(string fileName);

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="fmtStyle">储存格式</param>
        bool Save(string fileName, ImageFormat fmtStyle);

        /// <summary>
        /// 数据不为空，且与图形结构数据相一致
        /// </summary>
        bool IsDataValid();
        /// <summary>
        /// 数据清除
        /// </summary>
        void ClearData();
        /// <summary>
        /// 初始化图形坐标系
        /// </summary>
        void Initialize();
    }
}

namespace Quavito.Hematology.CustomControls.Common
{
    public interface IVntGraph3D
    {
        /// <summary>
        /// Unlike the 2D contract, this Save returns no result.
        /// </summary>
        void Save(string fileName);
    }
}
