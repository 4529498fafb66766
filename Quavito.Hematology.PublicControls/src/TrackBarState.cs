using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 滚动条状态;状态线条颜色。
    /// </summary>
    public enum TrackBarState
    {
        /// <summary>
        /// 默认状态,拉条;实线
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 悬浮状态,拉条;实线
        /// </summary>
        Hover = 1,

        /// <summary>
        /// 按压状态,拉条
        /// </summary>
        Pressed = 2,

        /// <summary>
        /// 焦点;虚线
        /// </summary>
        Focused = 3,

        /// <summary>
        /// 失效状态,拉条;实线
        /// </summary>
        Disabled = 4
    }
}
