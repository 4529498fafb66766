/*
 * Describes an object that exposes a control, a collection of MRToolItem entries, and a rectangle
 * used as its sensing bounds. All three members are get-only, but callers can still change the
 * contents of the returned Items collection.
 */
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public interface ISensorableObj
    {
        /// <summary>
        /// 获取悬浮控件
        /// </summary>
        Control Control
        {
            get;
        }

        /// <summary>
        /// 获取浮动窗体中项集合
        /// </summary>
        Collection<MRToolItem> Items
        {
            get;
        }

        /// <summary>
        /// 获取感知边界
        /// </summary>
        Rectangle SensorableBounds
        {
            get;
        }
    }
}
