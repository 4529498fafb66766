/*
 * A SplitContainer that raises SpliterLableManualMoved after every key release and every mouse
 * release on the container. This lets listeners refresh their state after the user may have moved
 * the splitter. It fires whether or not the splitter actually moved. The event's add and remove
 * use a compare-and-swap loop so concurrent subscriptions aren't lost.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public class LabXpertSplitContainer : SplitContainer
    {
        private EventHandler spliterLableManualMovedEvent;

        public event EventHandler SpliterLableManualMoved
        {
            add
            {
                // Retries until CompareExchange installs the combined delegate over an unchanged
                // field.
                EventHandler delegates = spliterLableManualMovedEvent;
                EventHandler deleg;
                do
                {
                    deleg = delegates;
                    EventHandler local = (EventHandler)Delegate.Combine(deleg, value);

                    delegates =
                        System.Threading.Interlocked.CompareExchange(ref spliterLableManualMovedEvent, local, deleg);
                } while (delegates != deleg);
            }
            remove
            {
                EventHandler delegates = spliterLableManualMovedEvent;
                EventHandler deleg;
                do
                {
                    deleg = delegates;
                    EventHandler local = (EventHandler)Delegate.Remove(deleg, value);
                    delegates =
                        System.Threading.Interlocked.CompareExchange(ref spliterLableManualMovedEvent, local, deleg);
                } while (delegates != deleg);
            }
        }



        /// <summary>
        /// 截获键盘按键抬起，此方法是为了滑动滚动条后更改箭头状态
        /// </summary>
        /// <param name="e">键盘事件</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // The base handler runs first, so listeners see the container after its own key
            // handling; the field is copied locally before the null check.
            EventHandler spliterLableManulEvent = this.spliterLableManualMovedEvent;
            if (spliterLableManulEvent != null)
            {
                spliterLableManulEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// 释放鼠标按键
        /// </summary>
        /// <param name="e">传入的事件参数</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Raised after base mouse-up handling, so a splitter drag has ended before listeners
            // run.
            EventHandler spliterLableManulEvent = this.spliterLableManualMovedEvent;
            if (spliterLableManulEvent != null)
            {
                spliterLableManulEvent(this, new EventArgs());
            }
        }
    }
}
