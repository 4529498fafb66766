/*
 * Form base that, once loaded, shrinks its client area so it fits inside the primary screen's
 * working area. OnLoad runs the inherited load handling first and then AdjustDisplaySize.
 * AdjustDisplaySize clamps width and height separately and writes a trace message whenever the
 * adjustment does not complete.
 */
using System;
using System.Drawing;
using Quavito.Hematology.Logger;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 自动滚动FORM
    /// </summary>
    public class AutoScrollableForm : SizeSensoryForm
    {
        /// <summary>
        /// 处理窗体加载事件
        /// </summary>
        /// <remarks>
        /// 由于AutoScrollableForm被大量若继承，且它们都增加了OnLoad方法
        /// 且未显示调OnLoad的基类方法，导致AdjustDisplaySize方法一直没有被调用
        /// 这超出了一般的覆盖OnLoad方法的行为预期，太坑爹了。
        /// 为了解决该问题，OnLoad中增加对基类离OnLoad的调用，以保证所有引用类的正确。
        /// 也可以从SizeHelper事件队列按FIFO先序调用基类的OnSizeHelperAdjustSizeChanged方法来
        /// 解决此问题，但考虑到用户并不知道需要如此操作，因此直接做此修改是更合理的选择。
        /// </remarks>
        /// <param name="e">事件参数</param>
        protected override void OnLoad(EventArgs e)
        {
            // 调用基类OnLoad的方法
            base.OnLoad(e);

            // Runs only after base.OnLoad has finished, so the Load event has already been raised
            // when the size is clamped.
            this.AdjustDisplaySize();
        }

        /// <summary>
        /// 调整显示的大小
        /// </summary>
        private void AdjustDisplaySize()
        {
            Rectangle? screenWorkingArea = null;
            var currentClientSize = Size.Empty;
            var bSucceeded = false;
            try
            {
                // When no working area is available the method returns with bSucceeded still
                // false, so the finally block logs that case.
                screenWorkingArea = LayoutHelper.GetPrimaryScreenWorkingArea();
                if (screenWorkingArea == null)
                {
                    return;
                }

                var workingArea = screenWorkingArea.Value;
                currentClientSize = this.ClientSize;
                var needAdjust = false;
                // A client area that already fits in both dimensions is left unchanged and counts
                // as a success.
                if (currentClientSize.Width > workingArea.Width || currentClientSize.Height > workingArea.Height)
                {
                    needAdjust = true;
                }

                if (!needAdjust)
                {
                    bSucceeded = true;
                    return;
                }

                // Each dimension is clamped on its own. A 1400x900 client on a 1366x728 working
                // area becomes 1366x728, while a 1000x900 client becomes 1000x728.
                var newClientSize = new Size
                {
                    Width = Math.Min(workingArea.Width, currentClientSize.Width),
                    Height = Math.Min(workingArea.Height, currentClientSize.Height)
                };

                this.ClientSize = newClientSize;
                bSucceeded = true;
            }
            finally
            {
                // Logs only when the method left early on a null working area or when an exception
                // escaped the try block. Any such exception still propagates after the message is
                // written.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !bSucceeded,
                    "AutoScrollableForm.AdjustDisplaySize:fail, screenWorkingArea is {0}, currentClientSize is {1}.",
                    screenWorkingArea,
                    currentClientSize
                    );
            }
        }
    }
}
