/*
 * Shows a vertical list of NavigationMenuItemBase items under a title, displays only the run of
 * items that fits the panel height, and scrolls that run one item at a time with the up and down
 * buttons. FirstShowIndex is the shared state: the run's exclusive end is recomputed from it on
 * each update by summing item heights. UpdateMenuItems then flags items inside the run as
 * ScrollIn, and UpdateScrollButton enables each button only when items lie beyond that side.
 * Adding, resetting, loading, scrolling and an item's visibility change rerun those two steps in
 * that order. Item clicks are forwarded through ItemClick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LabXpertDmuClient.CustomControls.NavigationBarControl
{
    public partial class NavigationBar : UserControl
    {
        #region Fields(8)

        /// <summary>
        /// Index into menuItemsPanel.Controls of the first shown item; reset to 0 after a clear and
        /// whenever it reaches or passes the item count.
        /// </summary>
        private int firstShowIndex = 0;

        #endregion Fields

        #region Events(1)

        /// <summary>
        /// Raised for a click on any item hooked by AttachEvents; the sender is the clicked item,
        /// not this bar.
        /// </summary>
        public event EventHandler ItemClick;

        #endregion Events

        #region Constructors(1)

        public NavigationBar()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties(8)

        public FlowDirection Direction
        {
            get
            {
                return menuItemsPanel.FlowDirection;
            }
            set
            {
                menuItemsPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            }
        }

        public int FirstShowIndex
        {
            get
            {
                return firstShowIndex;
            }
            // Settable from derived classes; the scroll button handlers move it by exactly one.
            protected set
            {
                firstShowIndex = value;
            }
        }

        /// <summary>
        /// Returns the live panel collection: controls added through it get the VisibleChanged hook
        /// from menuItemsPanel_ControlAdded, but not click forwarding, which only AttachEvents sets
        /// up.
        /// </summary>
        public Control.ControlCollection MenuItems
        {
            get
            {
                return this.menuItemsPanel.Controls;
            }
        }

        public Padding MenuItemsPanelMargin
        {
            get
            {
                return this.menuItemsPanel.Margin;
            }
            set
            {
                this.menuItemsPanel.Margin = value;
            }
        }

        public Padding MenuItemsPanelPadding
        {
            get
            {
                return this.menuItemsPanel.Padding;
            }
            set
            {
                this.menuItemsPanel.Padding = value;
            }
        }

        public Panel MenuItemsPanel
        {
            get
            {
                return menuItemsPanel;
            }
        }

        public string Title
        {
            get
            {
                return navigationBarTitle.Text;
            }
            set
            {
                navigationBarTitle.Text = value;
            }
        }

        /// <summary>
        /// Recomputed on every read from the current FirstShowIndex and item heights; it is the
        /// exclusive end of the shown run.
        /// </summary>
        protected int EndShowIndex
        {
            get
            {
                return this.CalcuEndShowIndex();
            }
        }

        #endregion Properties

        #region Methods(27)

        // Public Methods (4) 

        public void ClearMenu()
        {
            // Only detaches, clears and resets the index; ScrollIn flags and button states are not
            // recomputed here but on the next call that runs the update steps.
            menuItemsPanel.SuspendLayout();
            this.ClearMenuNoLayout();
            menuItemsPanel.ResumeLayout(true);
        }

        public void AddItem(NavigationMenuItemBase item)
        {
            menuItemsPanel.SuspendLayout();
            menuItemsPanel.Controls.Add(item);
            AttachEvents(item);
            menuItemsPanel.ResumeLayout(true);
            this.UpdateMenuItems();
            this.UpdateScrollButton();
        }

        public void AddItems(List<NavigationMenuItemBase> items)
        {
            menuItemsPanel.SuspendLayout();
            AddItemsNoLayout(items);
            menuItemsPanel.ResumeLayout(true);
            this.UpdateMenuItems();
            this.UpdateScrollButton();
        }

        public void ResetItems(List<NavigationMenuItemBase> items)
        {
            // Clear and add share one suspended layout pass, and the shown run is recomputed
            // before layout resumes.
            menuItemsPanel.SuspendLayout();
            this.ClearMenuNoLayout();
            this.AddItemsNoLayout(items);
            this.UpdateMenuItems();
            this.UpdateScrollButton();
            menuItemsPanel.ResumeLayout(true);
        }

        // Protected Methods (12) 

        protected void ClearMenuNoLayout()
        {
            // Detaching each Click before the clear keeps removed items from still raising
            // ItemClick.
            foreach(NavigationMenuItemBase menuItemBase in menuItemsPanel.Controls)
            {
                this.DetachEvents(menuItemBase);
            }
            menuItemsPanel.Controls.Clear();
            this.FirstShowIndex = 0;
        }

        protected void AddItemsNoLayout(List<NavigationMenuItemBase> items)
        {
            // Items are added before their clicks are attached; each addition also passes through
            // menuItemsPanel_ControlAdded.
            menuItemsPanel.Controls.AddRange(items.ToArray());
            foreach (var item in items)
            {
                AttachEvents(item);
            }
        }

        protected int CalcuEndShowIndex()
        {
            if (this.Direction == FlowDirection.BottomUp || this.Direction == FlowDirection.TopDown)
            {
                return this.calcuEndShowIndexByHeigh();
            }
            else
            {
                return this.calcuEndShowIndexByWidth();
            }
        }

        protected int calcuEndShowIndexByHeigh()
        {
            int count = menuItemsPanel.Controls.Count;
            if (this.FirstShowIndex >= count)
            {
                this.FirstShowIndex = 0;
            }
            if (count <= 0)
            {
                return 0;
            }
            int index = this.FirstShowIndex;
            int endIndex = 0;
            // Sums each visible item's height, its top and bottom margins, and this bar's own top
            // and bottom padding; hidden items add nothing but still advance index.
            for (int i = this.FirstShowIndex; i < count; i++ )
            {
                NavigationMenuItemBase menuItem = menuItemsPanel.Controls[i] as NavigationMenuItemBase;
                if ( menuItem != null && menuItem.Visible == true )
                {
                    endIndex += menuItem.Height + menuItem.Margin.Top + menuItem.Margin.Bottom + this.Padding.Top + this.Padding.Bottom;
                }
                // The item that brings the sum to or past the panel height is left out. Example:
                // panel height 100, five items 40 high with no margins or padding, FirstShowIndex
                // 0: sums 40, 80, then 120 breaks at i = 2, returning 2, so items 0 and 1 are
                // shown.
                if (endIndex >= menuItemsPanel.Height)
                {
                    break;
                }
                index++;
            }
            // Keeps at least one item in the run even when the first item alone is taller than the
            // panel.
            if ( index == this.FirstShowIndex)
            {
                index++;
            }
            // Equals the item count when every remaining item fits.
            return index;
        }

        protected int calcuEndShowIndexByWidth()
        {
            return 0;
        }

        protected void UpdateMenuItems()
        {
            //Invisible状态下不需要刷新界面,避免出现问题
            if (!this.Visible)
            {
                return;
            }
            // Pulls a stale index, for example after items were removed, back to the top.
            if (this.FirstShowIndex >= menuItemsPanel.Controls.Count)
            {
                this.FirstShowIndex = 0;
            }
            // Items with index in [FirstShowIndex, endIndex) get ScrollIn true; all others get
            // false.
            int endIndex = this.CalcuEndShowIndex();
            for (int i = 0; i < menuItemsPanel.Controls.Count; i++)
            {
                NavigationMenuItemBase menuItemBase = menuItemsPanel.Controls[i] as NavigationMenuItemBase;
                if ( i >= this.FirstShowIndex && i < endIndex)
                {
                    menuItemBase.ScrollIn = true;
                }
                else
                {
                    menuItemBase.ScrollIn = false;
                }
            }
        }

        protected void UpdateScrollButton()
        {
            // Up is enabled only when items lie before the run; down only when the run ends before
            // the last item.
            if ( this.FirstShowIndex > 0)
            {
                scrollUpButton.Enabled = true;
            }
            else
            {
                scrollUpButton.Enabled = false;
            }
            if ( this.EndShowIndex < menuItemsPanel.Controls.Count)
            {
                scrollDownButton.Enabled = true;
            }
            else
            {
                scrollDownButton.Enabled = false;
            }
        }

        // Private Methods (11) 

        private void scrollUpButton_Click(object sender, EventArgs e)
        {
            // At the top the index stays 0, but items and buttons are still refreshed.
            if(this.FirstShowIndex > 0)
            {
                this.FirstShowIndex--;
            }
            UpdateMenuItems();
            UpdateScrollButton();
        }

        private void scrollDownButton_Click(object sender, EventArgs e)
        {
            // Advances only while items lie past the current run's end.
            int endIndex = this.CalcuEndShowIndex();
            if ( endIndex < menuItemsPanel.Controls.Count )
            {
                this.FirstShowIndex++;
            }
            UpdateMenuItems();
            UpdateScrollButton();
        }

        private void NavigationBar_Load(object sender, EventArgs e)
        {
            // First calculation of the shown run once the control has loaded.
            this.UpdateMenuItems();
            this.UpdateScrollButton();
        }

        private void menuItemsPanel_Resize(object sender, EventArgs e)
        {
            // With a top-down or bottom-up flow each item is stretched to the panel width,
            // otherwise to its height; the shown run is not recomputed here.
            if (this.Direction == FlowDirection.BottomUp || this.Direction == FlowDirection.TopDown)
            {
                foreach(Control control in menuItemsPanel.Controls)
                {
                    control.Width = menuItemsPanel.Width;
                }
            }
            else
            {
                foreach (Control control in menuItemsPanel.Controls)
                {
                    control.Height = menuItemsPanel.Height;
                }
            }
        }

        protected void AttachEvents( NavigationMenuItemBase item )
        {
            // The matching removal in DetachEvents works with a new delegate instance because
            // delegate equality compares target and method.
            item.Click += new EventHandler(SubItemsClick);
        }

        protected void DetachEvents(NavigationMenuItemBase item)
        {
            item.Click -= new EventHandler(SubItemsClick);
        }

        void SubItemsClick(object sender, EventArgs e)
        {
            // Forwards the item's click unchanged; nothing is raised when no handler is
            // subscribed.
            if (ItemClick != null)
            {
                ItemClick(sender, e);
            }
        }

        /// <summary>
        /// 显示状态更改时,刷新界面的显示内容
        /// </summary>
        void MenuItemVisibleChanged(object sender, EventArgs e)
        {
            //UserControl不显示，不需要刷新界面
            if (!this.Visible)
            {
                return;
            }
            // A visibility change alters which items take up height, so the run end and both
            // buttons are recomputed.
            UpdateMenuItems();
            UpdateScrollButton();
        } 



        private void menuItemsPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            // Hooks VisibleChanged on every NavigationMenuItemBase entering the panel by any path;
            // other control types are ignored.
            NavigationMenuItemBase item = e.Control as NavigationMenuItemBase;
            if (item != null)
            {
                item.VisibleChanged += MenuItemVisibleChanged;
            }
        }

        private void menuItemsPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            NavigationMenuItemBase item = e.Control as NavigationMenuItemBase;
            if (item != null)
            {
                // Unhooks the handler when the item leaves so a removed item no longer triggers
                // updates.
                item.VisibleChanged -= MenuItemVisibleChanged;
            }
        }
         #endregion Methods
    }
}
