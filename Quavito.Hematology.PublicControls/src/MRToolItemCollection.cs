/*
 * Keeps each tool item's Parent in step with its membership. After every insert, replacement,
 * removal or clear, it asks the owner to catch up: an MRToolBar recalculates its item panel size,
 * and any other owner is invalidated. Null items are allowed and are skipped when parents are set.
 */
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Items of an MRToolBar (or an MRFlowCaptionBar's assist items). An item added here gets the
    /// owner as its parent and loses it again when removed; the owner is relaid out and redrawn
    /// on every change.
    /// </summary>
    public class MRToolItemCollection : Collection<MRToolItem>
    {
        private Control owner;

        public MRToolItemCollection(Control owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, MRToolItem item)
        {
            base.InsertItem(index, item);
            if (item != null)
            {
                // The parent is set after the base insert, so the item is already in the list when
                // its Parent changes.
                item.Parent = this.owner;
            }
            this.OnChanged();
        }

        protected override void SetItem(int index, MRToolItem item)
        {
            MRToolItem old = this[index];
            // Replacing an item with itself keeps its parent; the old item loses its parent only
            // when it differs from the new one.
            if (old != null && old != item)
            {
                old.Parent = null;
            }
            base.SetItem(index, item);
            if (item != null)
            {
                item.Parent = this.owner;
            }
            this.OnChanged();
        }

        protected override void RemoveItem(int index)
        {
            MRToolItem old = this[index];
            base.RemoveItem(index);
            if (old != null)
            {
                old.Parent = null;
            }
            this.OnChanged();
        }

        protected override void ClearItems()
        {
            // Parents are cleared before the base clear, while the items can still be enumerated.
            foreach (MRToolItem item in this)
            {
                if (item != null)
                {
                    item.Parent = null;
                }
            }
            base.ClearItems();
            this.OnChanged();
        }

        private void OnChanged()
        {
            // With a null owner, neither branch runs and a change triggers nothing.
            MRToolBar toolbar = this.owner as MRToolBar;
            if (toolbar != null)
            {
                toolbar.CalcButtonItemPanelSize();
            }
            else if (this.owner != null)
            {
                this.owner.Invalidate();
            }
        }
    }
}
