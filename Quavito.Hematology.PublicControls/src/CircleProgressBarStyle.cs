using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 风格类型
    /// </summary>
    public enum CircleProgressBarStyle
    {
        /// <summary>
        /// Mac OS X 风格
        /// </summary>
        MacOsx,

        /// <summary>
        /// Firefox 3.5 风格
        /// </summary>
        Firefox,

        /// <summary>
        /// IE7 风格
        /// </summary>
        IE7,

        /// <summary>
        /// 自定义
        /// </summary>
        Custom,

        /// <summary>
        /// 默认;拉条
        /// </summary>
        Circle
    }
}
