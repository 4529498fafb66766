/*
 * A tab control of the library with no behavior beyond TabControl.
 */
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 选项卡控件
    /// </summary>
    public class MRTabControl : TabControl
    {
        public MRTabControl()
            : base()
        {
        }
    }
}
