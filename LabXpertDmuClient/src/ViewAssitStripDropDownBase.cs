/*
 * A dropdown that shows LabXpertMenuItem controls. Callers fill MenuItems, then InitDropDown
 * styles each item the same way and wraps it in a ToolStripControlHost. A click on any item hides
 * the dropdown and then raises ItemClick with that item as the sender. A ViewDropDownMenuTag
 * stored in an item's Tag carries an ids string, which GetIds reads back. ItemClick subscriptions
 * use the same compare-and-swap loop as the other events here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Quavito.Hematology.PublicControls;
using System.Globalization;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 工具栏提供的下滑选单。
    /// </summary>
    public class ViewAssitStripDropDownBase : MRToolStripDropDown
    {
        /// <summary>
        /// 代表工具栏下滑菜单的设置
        /// </summary>
        protected class ViewDropDownMenuTag
        {
            /// <summary>
            /// Defaults to empty so ToString and GetIds never hand back a null ids unless one is
            /// assigned.
            /// </summary>
            private string ids = string.Empty;
            /// <summary>
            /// 下滑菜单项标签的ids。
            /// </summary>
            public string Ids
            {
                get { return this.ids; }
                set
                {
                    ids = value;
                }
            }

            /// <summary>
            /// 打印输出类
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // The label reads LisDropDownMenuTag even though the class has another name.
                return string.Format(CultureInfo.CurrentCulture, "LisDropDownMenuTag(ids={0})", ids);
            }
        }

        /// <summary>
        /// Only read when InitDropDown runs, so items added afterwards aren't shown until it runs
        /// again.
        /// </summary>
        private List<LabXpertMenuItem> menuItems = new List<LabXpertMenuItem>();
        /// <summary>
        /// 下滑菜单项包含的菜单子项列表，子菜单项可以使用LabXpertMenuItem或其子类。
        /// </summary>
        public List<LabXpertMenuItem> MenuItems
        {
            get { return menuItems; }
        }

        /// <summary>
        /// Every item gets this fixed 150 by 50 size as both Size and MinimumSize.
        /// </summary>
        private Size itemSize = new Size(150, 50);

        private EventHandler itemClick; //事件代理

        /// <summary>
        /// 菜单选项点击事件
        /// </summary>
        public event EventHandler ItemClick
        {
            add
            {
                // Retries until CompareExchange installs the combined delegate over an unchanged
                // field.
                EventHandler delegates = itemClick;
                EventHandler deleg;
                do
                {
                    deleg = delegates;
                    EventHandler local = (EventHandler)Delegate.Combine(deleg, value); 
                    delegates =
                        System.Threading.Interlocked.CompareExchange(ref itemClick, local, deleg);
                } while (delegates != deleg);
            }
            remove
            {
                EventHandler delegates = itemClick;
                EventHandler deleg;
                do
                {
                    deleg = delegates;
                    EventHandler local = (EventHandler)Delegate.Remove(deleg, value);
                    delegates =
                        System.Threading.Interlocked.CompareExchange(ref itemClick, local, deleg);
                } while (delegates != deleg);
            }
        }

        /// <summary>
        /// 获取菜单项的ids。
        /// </summary>
        /// <param name="item">MenuItem的菜单项。</param>
        /// <returns>返回菜单项的ids。</returns>
        internal string GetIds(LabXpertMenuItem item)
        {
            // An item with no Tag, or a Tag of another type, yields an empty string.
            ViewDropDownMenuTag controlTag =  item.Tag as ViewDropDownMenuTag;
            if (controlTag != null)
            {
                return controlTag.Ids;
            }
            return string.Empty;
        }

        /// <summary>
        /// 初始化工具条菜单项。
        /// </summary>
        protected virtual void InitDropDown()
        {
            ToolStripControlHost host;
            foreach (LabXpertMenuItem item in menuItems)
            {
                // Assigning both values keeps the item from shrinking below the fixed size.
                item.MinimumSize = item.Size = itemSize;
                item.BackColor = Color.FromArgb(57, 94, 133);
                item.CheckedBackColor = Color.FromArgb(70, 116, 166);
                item.ForeColor = Color.White;              
                item.UnCheckedForeColor = Color.White;
                item.HasCount = false;
                item.TextAlign = ContentAlignment.MiddleLeft;
                // Each item is routed through OnMenuItemClick, so subclasses can override the
                // click handling.
                item.Click += new EventHandler(OnMenuItemClick);
                host = new ToolStripControlHost(item);
                // Zero padding and margin let the hosted items sit flush against each other.
                host.Padding = host.Margin = Padding.Empty;
                this.Items.Add(host);
            }
        }

        /// <summary>
        /// 菜单选项点击事件方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnMenuItemClick(object sender, EventArgs e)
        {
            // The dropdown closes before handlers run; the sender passed on is the clicked
            // LabXpertMenuItem, not its host.
            Hide();
            EventHandler handler = itemClick;
            if (handler != null)
            {
                handler(sender, e);
            }
        }   
    }
}
