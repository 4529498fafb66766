using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 用户搜索设定的方式
    /// </summary>
    public enum UserSearchSetType
    {
        /// <summary>
        /// 批范围
        /// </summary>
        Batch,

        /// <summary>
        /// 定位
        /// </summary>
        Location
    }
}
