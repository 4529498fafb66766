/*
 * Design-time support for MRFlowCaptionBar, built on the MRToolBarDesigner behaviour. The
 * inherited add-button verb creates MRFlowCaptionBarTab items in Items. An extra "Add Assist
 * Button" verb creates MRToolItem components in AssistItems, placed to the right of every existing
 * item. HitTest checks assist items before the base items. When a component is removed, the
 * handler also drops it from AssistItems, clears the selection and repaints.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Quavito.Hematology.PublicControls
{
    internal class MRFlowCaptionBarDesigner : MRToolBarDesigner
    {
         /// <summary>
        /// 获取本设计器提供的动词列表.
        /// </summary>
        public override DesignerVerbCollection Verbs
        {
            get
            {
                DesignerVerbCollection verbs = base.Verbs;
                verbs.Add(new DesignerVerb("Add Assist Button",
                    new EventHandler(AddAssistButtonVerb)));
                return verbs;
            }
        }

        /// <summary>
        /// Right edge of the farthest item, used as the x position for a new assist item. For
        /// example, if ItemsBounds.Right is 200 and the assist items end at 240 and 310, the result
        /// is 310. With no toolbar it is 0.
        /// </summary>
        private int ItemLeft
        {
            get
            {
                MRFlowCaptionBar toolbar = Control as MRFlowCaptionBar;
                if (toolbar == null)
                {
                    return 0;
                }
                else if (toolbar.AssistItems == null || toolbar.AssistItems.Count <= 0)
                {
                    return toolbar.ItemsBounds.Right;
                }                
                else
                {
                    int r = toolbar.ItemsBounds.Right;
                    foreach (MRToolItem item in toolbar.AssistItems)
                    {
                        r = r < item.Bounds.Right ? item.Bounds.Right : r;
                    }
                    return r;
                }
            }
        }
        
        /// <summary>
        /// 处理添加导航按钮的动词.
        /// </summary>
        /// <param name="sender">事件的发送者.</param>
        /// <param name="e">事件参数.</param>
        protected override void AddButtonVerb(object sender, EventArgs e)
        {
            MRToolBar toolbar = Control as MRToolBar;
            if (toolbar != null)
            {
                // Tabs go into the regular Items collection, unlike assist buttons.
                CreateItem(toolbar.Items, typeof(MRFlowCaptionBarTab));
            }
        }
        
        protected void AddAssistButtonVerb(object sender, EventArgs e)
        {
            MRFlowCaptionBar toolbar = Control as MRFlowCaptionBar;
            if (toolbar != null)
            {
                CreateAssistItem(toolbar.AssistItems, typeof(MRToolItem));
            }
        }

        protected void CreateAssistItem(MRToolItemCollection collection, Type type)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
            if (host != null)
            {
                // Groups the component creation and the collection change into one undoable
                // designer transaction.
                DesignerTransaction transaction = host.CreateTransaction("AddAssitItem_" + Component.Site.Name);

                // Changing and changed notifications are raised against the "Items" property
                // descriptor, even though the item is added to AssistItems.
                MemberDescriptor member = TypeDescriptor.GetProperties(Component)["Items"];

                // Must pair with RaiseComponentChanged below, after the collection has been
                // modified.
                RaiseComponentChanging(member);

                MRToolItem newItem = host.CreateComponent(type) as MRToolItem;
                // AutoLayout is switched off before the item is positioned by an explicit
                // Location.
                newItem.AutoLayout = false;
                newItem.Text = newItem.Site.Name;
                // Placed at the top edge, directly after the rightmost existing item.
                newItem.Location = new System.Drawing.Point(ItemLeft, 0);
                newItem.Size = newItem.Bounds.Size;
                collection.Add(newItem);

                RaiseComponentChanged(member, null, null);
                // Commit comes last, so the creation and the add are recorded as a single step.
                transaction.Commit();
            }
        }

        /// <summary>
        /// Assist items are tested first, so where one overlaps a regular item, the assist item is
        /// picked.
        /// </summary>
        protected override MRToolItem HitTest(Point point)
        {
            MRFlowCaptionBar toolbar = Control as MRFlowCaptionBar;
            if (toolbar != null)
            {
                foreach (MRToolItem item in toolbar.AssistItems)
                {
                    if (item.Bounds.Contains(point))
                    {
                        return item;
                    }
                }
            }

            return base.HitTest(point);
        }

        /// <summary>
        /// 处理删除组件事件.
        /// </summary>
        /// <param name="sender">事件发送者.</param>
        /// <param name="e">事件参数.</param>
        protected override void OnChangeServiceComponentRemoved(object sender, ComponentEventArgs e)
        {
            // The base handler runs first; this override only adds cleanup for AssistItems.
            base.OnChangeServiceComponentRemoved(sender, e);

            MRToolItem item = e.Component as MRToolItem;
            MRFlowCaptionBar toolbar = Control as MRFlowCaptionBar;
            if (item == null || toolbar == null)
            {
                return;
            }

            if (toolbar.AssistItems.Contains(item))
            {
                toolbar.AssistItems.Remove(item);

                // Clears the selection, since the removed item may have been the selected one, and
                // repaints the toolbar without it.
                this.SelectedItem = null;
                toolbar.Refresh();
            }
        }
    }
}
