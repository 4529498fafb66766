using System.Windows.Forms;
using System.Reflection;
namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 公共控件帮助类，如可以通过反射设置控件的Style
    /// 的可见性
    /// </summary>
    public sealed class ControlStyleHelper
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        private ControlStyleHelper()
        {
        }

        /// <summary>
        /// 设置控件Style的状态
        /// </summary>
        /// <param name="ctrl">控件</param>
        /// <param name="style">Style</param>
        /// <param name="state">是否允许</param>
        public static void SetStyle(Control ctrl, ControlStyles style, bool state)
        {
           // Control.SetStyle is protected, so it is reached through reflection to change styles
           // on any control from outside. A null ctrl makes Invoke throw.
           MethodInfo method = typeof(Control).GetMethod("SetStyle",BindingFlags.Instance | BindingFlags.NonPublic);
           method.Invoke(ctrl, new object[] { style, state });
        }
    }
}
