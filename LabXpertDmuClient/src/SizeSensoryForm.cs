/*
 * Form base that listens to the shared SizeHelper instance's AdjustSizeChanged event for as long
 * as its window handle exists. It subscribes after the handle is created and unsubscribes after
 * the handle is destroyed. Subclasses react by overriding OnSizeHelperAdjustSizeChanged, which
 * does nothing by default.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 支持缩放的Form，当显示器发生变化时，Form会随之变化大小及位置(字体间比例关系保持不变)
    /// </summary>
    public class SizeSensoryForm : MRFormFoundation
    {
        /// <summary>
        /// 处理窗体句柄已创建事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // 注册相关事件处理函数
            this.RegisterSizeHelperEvents();
        }

        /// <summary>
        /// 处理窗体句柄销毁事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            // 反注册相关事件处理函数
            this.UnregisterSizeHelperEvents();
        }

        /// <summary>
        /// 处理SizeHelper的调整字体事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        protected virtual void OnSizeHelperAdjustSizeChanged(object sender, SizeEventArgs e)
        {
        }
        
        /// <summary>
        /// 注册
        /// </summary>
        private void RegisterSizeHelperEvents()
        {
            // Removing the handler first keeps exactly one subscription even when the handle is
            // created again. Removing a handler that is not attached has no effect.
            this.UnregisterSizeHelperEvents();
            SizeHelper.Instance.AdjustSizeChanged += this.OnSizeHelperAdjustSizeChanged;
        }

        /// <summary>
        /// 反注册
        /// </summary>
        private void UnregisterSizeHelperEvents()
        {
            // Detaching when the handle is destroyed stops the long-lived singleton from keeping a
            // reference to this form through its event.
            SizeHelper.Instance.AdjustSizeChanged -= this.OnSizeHelperAdjustSizeChanged;
        }
    }
}
