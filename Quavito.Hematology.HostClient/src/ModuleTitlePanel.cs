/*
 * Module panel with a settable title text and a helper that gives keyboard focus back to its
 * active child control, doing nothing when no child is active.
 */
using Quavito.Hematology.PublicControls;
using System.Windows.Forms;

namespace Quavito.Hematology.HostClient
{
    public class ModuleTitlePanel : ModulePanel
    {
        /// <summary>
        /// 标题文本
        /// </summary>
        public virtual string TitleText
        {
            get;
            set;
        }

        /// <summary>
        /// 激活焦点
        /// </summary>
        public virtual void ActiveFocus()
        {
            Control activeCtrl = base.ActiveControl;

            if (activeCtrl != null)
            {
                activeCtrl.Focus();
            }
        }
    }
}
