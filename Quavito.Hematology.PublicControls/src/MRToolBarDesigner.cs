using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms.Design;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Designer for MRToolBar. It offers an "Add Button" verb, selects the item under a click on
    /// the design surface and takes deleted items out of the bar.
    /// </summary>
    internal class MRToolBarDesigner : ControlDesigner
    {
        private IComponentChangeService changeService;
        private MRToolItem selectedItem;

        /// <summary>
        /// A new collection on each call, so subclasses can add their own verbs to it.
        /// </summary>
        public override DesignerVerbCollection Verbs
        {
            get
            {
                DesignerVerbCollection verbs = new DesignerVerbCollection();
                verbs.Add(new DesignerVerb("Add Button", new EventHandler(AddButtonVerb)));
                return verbs;
            }
        }

        /// <summary>
        /// The item last picked on the design surface; setting it also selects it in the designer.
        /// </summary>
        protected MRToolItem SelectedItem
        {
            get { return this.selectedItem; }
            set
            {
                this.selectedItem = value;
                ISelectionService selection = GetService(typeof(ISelectionService)) as ISelectionService;
                if (selection != null)
                {
                    selection.SetSelectedComponents(new object[] { value == null ? (object)Component : value });
                }
            }
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            this.changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            if (this.changeService != null)
            {
                this.changeService.ComponentRemoved += OnChangeServiceComponentRemoved;
            }
        }

        protected virtual void AddButtonVerb(object sender, EventArgs e)
        {
            MRToolBar toolbar = Control as MRToolBar;
            if (toolbar != null)
            {
                CreateItem(toolbar.Items, typeof(MRToolItem));
            }
        }

        /// <summary>
        /// Creates a sited item of the given type and adds it to the collection as one undoable
        /// step.
        /// </summary>
        protected void CreateItem(MRToolItemCollection collection, Type type)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
            if (host != null)
            {
                DesignerTransaction transaction = host.CreateTransaction("AddItem_" + Component.Site.Name);
                MemberDescriptor member = TypeDescriptor.GetProperties(Component)["Items"];
                RaiseComponentChanging(member);

                MRToolItem newItem = host.CreateComponent(type) as MRToolItem;
                newItem.Text = newItem.Site.Name;
                collection.Add(newItem);

                RaiseComponentChanged(member, null, null);
                transaction.Commit();
                Control.Refresh();
            }
        }

        /// <summary>
        /// The item of the bar containing the point, in client coordinates, or null.
        /// </summary>
        protected virtual MRToolItem HitTest(Point point)
        {
            MRToolBar toolbar = Control as MRToolBar;
            if (toolbar != null)
            {
                foreach (MRToolItem item in toolbar.Items)
                {
                    if (item.Bounds.Contains(point))
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        protected override void OnMouseDragBegin(int x, int y)
        {
            MRToolItem item = HitTest(Control.PointToClient(new Point(x, y)));
            if (item != null)
            {
                this.SelectedItem = item;
                return;
            }
            base.OnMouseDragBegin(x, y);
        }

        protected virtual void OnChangeServiceComponentRemoved(object sender, ComponentEventArgs e)
        {
            MRToolItem item = e.Component as MRToolItem;
            MRToolBar toolbar = Control as MRToolBar;
            if (item == null || toolbar == null)
            {
                return;
            }

            if (toolbar.Items.Contains(item))
            {
                toolbar.Items.Remove(item);
                this.SelectedItem = null;
                toolbar.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.changeService != null)
            {
                this.changeService.ComponentRemoved -= OnChangeServiceComponentRemoved;
                this.changeService = null;
            }
            base.Dispose(disposing);
        }
    }
}
