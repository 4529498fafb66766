/*
 * Shows a vertical navigation bar of instrument categories and analyzers taken from an
 * AnalyzerNavigationModel, plus a separate SuspendForm window that acts as a handle for showing
 * and hiding the bar. Init builds one menu item per node, checks the selected ones, applies each
 * category's expanded or collapsed state, and only then subscribes to the model's events. Those
 * events later update checks, network states or grouping, or rebuild the whole list. Clicking an
 * item sends the node stored in its Tag back to the model through SubmitAnalyzerNode. The handle
 * window is placed in screen coordinates beside this control and follows its owner form's
 * visibility.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LabXpertDmuClient.CustomControls.NavigationBarControl;
using LabXpertDmuClient.ViewModel;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

using NetState = Quavito.Hematology.CommonTypes.NetState;
namespace LabXpertDmuClient.View.NavigationBar
{
    public class AnalyzerNavigationBar : UserControl
    {
        private AnalyzerNavigationModel model;
        private List<Color> netStateColors = new List<Color>() { Color.Gray, Color.LightGreen, Color.Gray, Color.Red };
        /// <summary>
        /// Created once in the constructor and disposed along with this control. Its IsExtend flag
        /// decides where it is placed and whether this control is visible.
        /// </summary>
        private SuspendForm suspendForm;
        /// <summary>
        /// Bottom gap under a category item. That item's top gap is derived from its centred left
        /// padding minus this value.
        /// </summary>
        private readonly int menuItemCategoryGapBottom = 2;
        /// <summary>
        /// Bottom and top gaps for analyzer items, which are fixed rather than derived from the
        /// padding.
        /// </summary>
        private readonly int menuItemInstrumentGapBottom = 1;
        private readonly int menuItemInstrumentGapTop = 1;

        /// <summary>
        /// Raised after a click on the handle, once the handle has been moved and this control's
        /// visibility updated, so handlers see the new state.
        /// </summary>
        public event EventHandler NavigationBarExtendChanged;

        public AnalyzerNavigationBar()
        {
            InitializeComponent();
            // The handle form is a separate top-level window, so it is positioned manually in
            // screen coordinates rather than laid out as a child control.
            this.suspendForm = new SuspendForm();
            this.suspendForm.StartPosition = FormStartPosition.Manual;
            // At this point the control has only its designer size (91 x 333), and the point is
            // not yet converted to screen coordinates. UpdateSuspendFormLocation recomputes the
            // position before every show.
            this.suspendForm.Location = new Point(this.Right, this.Top + this.Height / 2);
        }

        public bool SuspendVisible
        {
            get
            {
                // The null check keeps this property usable if it is read during construction or
                // teardown.
                return this.suspendForm != null && this.suspendForm.Visible;
            }
        }

        /// <summary>
        /// Can be called again with another model. The previous model's handlers are removed first,
        /// so the old model no longer drives this control.
        /// </summary>
        public void Init(AnalyzerNavigationModel analyzerNavigationModel)
        {
            navigationBar.Font = this.Font;
            if (this.model != null)
            {
                // Also removes the handle's Click handler. BindEvents adds it back below, so
                // repeated Init calls leave exactly one subscription.
                UnbindEvents();
            }

            this.model = analyzerNavigationModel;
            // With a null model the bar is emptied and nothing is bound, so later events from any
            // model are ignored until Init runs again.
            if (model == null)
            {
                this.navigationBar.ClearMenu();
                return;
            }

            List<AnalyzerNavigationNode> nodes = model.AllAnalyzerAndGroupNodes;
            List<AnalyzerNavigationNode> selectedNodes = model.SelectedAnalyzers;
            List<NavigationMenuItemBase> items = new List<NavigationMenuItemBase>();
            foreach (AnalyzerNavigationNode node in nodes)
            {
                NavigationMenuItemBase item = CreateMenuItem(node);
                if (item == null)
                {
                    continue;
                }
                // List.Contains compares with the node's Equals, so a selected node matches even
                // when it is a different instance.
                if (selectedNodes.Contains(node))
                {
                    item.Checked = true;
                }
                else
                {
                    item.Checked = false;
                }

                items.Add(item);
            }

            // Items must already be in the bar before the expand and collapse passes, because
            // SetExtendInstrument finds items by scanning navigationBar.MenuItems.
            this.navigationBar.ClearMenu();
            this.navigationBar.AddItems(items);

            List<AnalyzerNavigationNode> extendInstrumentGroups = this.model.ExtendInstrumentGroups;
            foreach (AnalyzerNavigationNode node in extendInstrumentGroups)
            {
                SetExtendInstrument(node, true);
            }

            // Collapsed groups are applied after expanded ones. A category listed in both
            // therefore ends up collapsed.
            List<AnalyzerNavigationNode> shrinkInstrumentGroups = this.model.ShrinkInstrumentGroups;
            foreach (AnalyzerNavigationNode node in shrinkInstrumentGroups)
            {
                SetExtendInstrument(node, false);
            }

            // Subscribing last means no model event can reach a half-built list.
            BindEvents();

        }

        /// <summary>
        /// Repositions the handle even when it is already visible, so each visibility change of
        /// this control moves it to the correct edge.
        /// </summary>
        protected void ShowSuspend(IWin32Window owner)
        {
            this.UpdateSuspendFormLocation();
            if (suspendForm.Visible || suspendForm.IsDisposed)
            {
                return;
            }

            // Without an explicit owner, the process's main window is used when it is a WinForms
            // control. Otherwise this control becomes the owner.
            if (owner == null)
            {
                IWin32Window ownerWindow = null;
                try
                {
                    Process process = Process.GetCurrentProcess();
                    IntPtr mainWndHandle = process.MainWindowHandle;
                    ownerWindow = Control.FromHandle(mainWndHandle);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.RecordInfo(ex);
                    ownerWindow = null;
                }
                finally
                {
                    if (ownerWindow == null)
                    {
                        ownerWindow = this;
                    }
                }
                this.suspendForm.Show(ownerWindow);
            }
            else
            {
                this.suspendForm.Show(owner);
            }

            // When the shown form has an owner Form, the handle follows that form's visibility
            // from then on.
            Form form = this.suspendForm.Owner;
            if (form != null)
            {
                form.VisibleChanged += new EventHandler(OnSuspendOwnerFormVisableChanged);
            }
        }

        /// <summary>
        /// Only hides the handle. The owner's VisibleChanged handler stays attached and can show
        /// the handle again.
        /// </summary>
        public void HideSuspend()
        {
            if (!this.suspendForm.Visible)
            {
                return;
            }

            this.suspendForm.Visible = false;
        }

        /// <summary>
        /// Returns null for a null node, and Init and OnAnalyzersChanged skip such entries. The Tag
        /// holds a clone of the node, so lookups compare nodes with Equals rather than by
        /// reference.
        /// </summary>
        private NavigationMenuItemBase CreateMenuItem(AnalyzerNavigationNode node)
        {
            if (node == null)
            {
                return null;
            }
            NavigationMenuItemBase item = null;
            if (node.NodeType == AnalyzerNavigationNode.AnalyzerNodeType.Category)
            {
                NavigationCategoryMenuItem categoryItem = new NavigationCategoryMenuItem();
                categoryItem.InstrumentCategory = node.InstrumentCategory;
                // The category caption comes from a resource lookup on the category's id, so its
                // text follows the loaded language.
                categoryItem.Text = ResManager.GetStrOrId(AnalyzerHelper.GetInstrumentCategoryIds((Quavito.Hematology.CommonTypes.InstrumentCategory)node.InstrumentCategory));
                item = categoryItem;

                // Centres the item in the panel. With a panel width of 91 and an item width of 60,
                // the left padding is 15 (31 / 2 rounded down) and the right padding is 16. The
                // top gap is then 15 - 2 = 13.
                int paddingLeft = (this.navigationBar.MenuItemsPanel.Size.Width - categoryItem.Width) / 2;
                int paddingRight = this.navigationBar.MenuItemsPanel.Size.Width - categoryItem.Width - paddingLeft;
                int gapBottom = this.menuItemCategoryGapBottom;
                int gapTop = paddingLeft - gapBottom;
                categoryItem.Margin = new Padding(paddingLeft, gapTop, paddingRight, gapBottom);
            }
            else
            {
                NavigationInstrumentMenuItem instrumentItem = new NavigationInstrumentMenuItem();
                instrumentItem.Text = node.AnalyzerName;
                // An item's initial network state comes from the model. Later changes arrive
                // through OnNetStateChanged.
                instrumentItem.NetState = this.model.GetNetState(node);
                item = instrumentItem;

                int paddingLeft = (this.navigationBar.MenuItemsPanel.Size.Width - instrumentItem.Width) / 2;
                int paddingRight = this.navigationBar.MenuItemsPanel.Size.Width - instrumentItem.Width - paddingLeft;
                int gapBottom = this.menuItemInstrumentGapBottom;
                int gapTop = this.menuItemInstrumentGapTop;
                instrumentItem.Margin = new Padding(paddingLeft, gapTop, paddingRight, gapBottom);
            }

            item.Font = this.Font;
            item.Tag = node.Clone();
            return item;
        }

        /// <summary>
        /// Linear scan that returns the first item whose Tag node equals the given node. Returns
        /// null for a null node or when no item matches.
        /// </summary>
        private NavigationMenuItemBase FindItem(AnalyzerNavigationNode node)
        {
            if (node == null)
            {
                return null;
            }
            foreach (Control control in this.navigationBar.MenuItems)
            {
                NavigationMenuItemBase item = control as NavigationMenuItemBase;
                if (item == null)
                {
                    continue;
                }

                AnalyzerNavigationNode itemNode = item.Tag as AnalyzerNavigationNode;
                if (itemNode == null)
                {
                    continue;
                }

                if (itemNode.Equals(node))
                {
                    return item;
                }
            }
            return null;
        }

        private List<NavigationMenuItemBase> FindMenuItems(string instrumentType)
        {
            List<NavigationMenuItemBase> result = new List<NavigationMenuItemBase>();
            // An empty type returns no items. Any other string is compared with each item node's
            // InstrummentType.
            if (instrumentType == string.Empty)
            {
                return result;
            }

            foreach (Control control in this.navigationBar.MenuItems)
            {
                NavigationMenuItemBase item = control as NavigationMenuItemBase;
                if (item == null)
                {
                    continue;
                }

                AnalyzerNavigationNode itemNode = item.Tag as AnalyzerNavigationNode;
                if (itemNode == null)
                {
                    continue;
                }

                if (itemNode.InstrummentType == instrumentType)
                {
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns both the category's own item and all of its analyzer items, since every item's
        /// node carries a category.
        /// </summary>
        private List<NavigationMenuItemBase> FindMenuItems(InstrumentCategory instrumentCategory)
        {
            List<NavigationMenuItemBase> result = new List<NavigationMenuItemBase>();
            foreach (Control control in this.navigationBar.MenuItems)
            {
                NavigationMenuItemBase item = control as NavigationMenuItemBase;
                if (item == null)
                {
                    continue;
                }

                AnalyzerNavigationNode itemNode = item.Tag as AnalyzerNavigationNode;
                if (itemNode == null)
                {
                    continue;
                }

                if (itemNode.InstrumentCategory == instrumentCategory)
                {
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// The group must be non-null because its category is read directly. Analyzer items are
        /// shown or hidden, and the category item's Checked flag mirrors whether it is expanded.
        /// </summary>
        private void SetExtendInstrument(AnalyzerNavigationNode instrumentGroup, bool isExtend)
        {
            List<NavigationMenuItemBase> items = this.FindMenuItems(instrumentGroup.InstrumentCategory);
            foreach (NavigationMenuItemBase item in items)
            {
                NavigationInstrumentMenuItem instrumentItem = item as NavigationInstrumentMenuItem;
                if (instrumentItem != null)
                {
                    instrumentItem.Visible = isExtend;
                    continue;
                }

                NavigationCategoryMenuItem categoryItem = item as NavigationCategoryMenuItem;
                if (categoryItem != null)
                {
                    categoryItem.Checked = isExtend;
                }
            }
        }

        /// <summary>
        /// Must stay paired with UnbindEvents. Each handler added here is removed there.
        /// </summary>
        private void BindEvents()
        {
            this.model.NetStateChanged += new EventHandler(OnNetStateChanged);
            this.model.SelectedAnalyzersChanged += new EventHandler(OnSelectedAnalyzersChanged);
            this.model.ExtendInstrumentGroupChanged += new EventHandler(OnExtendInstrumentChanged);
            this.model.AnalyzersChanged += new EventHandler(OnAnalyzersChanged);
            this.suspendForm.Click += SuspendForm_Click;
        }

        private void UnbindEvents()
        {
            // Removing works with a new delegate instance because delegates compare equal when
            // they have the same target and method.
            this.model.NetStateChanged -= new EventHandler(OnNetStateChanged);
            this.model.SelectedAnalyzersChanged -= new EventHandler(OnSelectedAnalyzersChanged);
            this.model.ExtendInstrumentGroupChanged -= new EventHandler(OnExtendInstrumentChanged);
            this.model.AnalyzersChanged -= new EventHandler(OnAnalyzersChanged);
            this.suspendForm.Click -= SuspendForm_Click;
        }

        /// <summary>
        /// When extended, the handle sits at this control's right edge, halfway down, and the bar
        /// is shown. When collapsed, it sits at the left edge and the bar is hidden. With Top 0 and
        /// Height 333, the handle's y is 166 in the parent's coordinates, converted to screen
        /// coordinates when a parent exists.
        /// </summary>
        private void UpdateSuspendFormLocation()
        {
            if (this.suspendForm.IsExtend)
            {
                this.suspendForm.Location = this.ToSuspendScreenPoint(new Point(this.Right, this.Top + this.Height / 2));
                // Changing Visible raises OnVisibleChanged, which calls ShowSuspend and then this
                // method again. The second assignment sets the same value, so the re-entry stops
                // after one round.
                this.Visible = true;
            }
            else
            {
                this.suspendForm.Location = this.ToSuspendScreenPoint(new Point(this.Left, this.Top + this.Height / 2));
                this.Visible = false;
            }
        }

        /// <summary>
        /// this.Right and this.Top are in the parent's client coordinates, so the parent converts
        /// them to screen coordinates. Without a parent, the point is returned unchanged.
        /// </summary>
        private Point ToSuspendScreenPoint(Point parentPoint)
        {
            return this.Parent != null ? this.Parent.PointToScreen(parentPoint) : parentPoint;
        }
        
        private void OnMenuItemClick(object sender, EventArgs e)
        {
            NavigationMenuItemBase menuItem = sender as NavigationMenuItemBase;
            if (menuItem == null)
            {
                return;
            }

            AnalyzerNavigationNode node = menuItem.Tag as AnalyzerNavigationNode;
            if (node == null)
            {
                return;
            }

            // The model receives the cloned node from the Tag, not the instance it originally
            // supplied.
            this.model.SubmitAnalyzerNode(node);
        }

        private void OnExtendInstrumentChanged(object sender, EventArgs e)
        {
            ExtendInstrumentEventArgs eventArgs = e as ExtendInstrumentEventArgs;
            if (eventArgs == null)
            {
                return;
            }

            this.SetExtendInstrument(eventArgs.Node, eventArgs.IsExtend);
        }

        private void OnNetStateChanged(object sender, EventArgs e)
        {
            NetChangeEventArgs net = e as NetChangeEventArgs;
            if (net == null)
            {
                return;
            }
            // The model's periodic check is stopped while items are updated and restarted
            // afterwards.
            this.model.StopNetStateCheck();
            List<KeyValuePair<AnalyzerNavigationNode, NetState>> analyzerNodeNetStates = net.NetStates;
            foreach (KeyValuePair<AnalyzerNavigationNode, NetState> analyzerNodeNetState in analyzerNodeNetStates)
            {
                // Nodes with no matching item, or whose item is a category, are skipped.
                NavigationMenuItemBase item = this.FindItem(analyzerNodeNetState.Key);
                NavigationInstrumentMenuItem navigationMenuInstrumentItem = item as NavigationInstrumentMenuItem;
                if (navigationMenuInstrumentItem != null)
                {
                    navigationMenuInstrumentItem.NetState = analyzerNodeNetState.Value;
                }
            }
            this.model.StartNetStateCheck();
        }

        private void OnSelectedAnalyzersChanged(object sender, EventArgs e)
        {
            AnalyzerNodeListEventArgs eventArgs = e as AnalyzerNodeListEventArgs;
            if (eventArgs == null)
            {
                return;
            }

            // Selections are applied before deselections. A node listed in both ends up unchecked.
            foreach (AnalyzerNavigationNode node in eventArgs.SelectNodes)
            {
                NavigationMenuItemBase item = this.FindItem(node);
                if (item != null)
                {
                    item.Checked = true;
                }
            }

            foreach (AnalyzerNavigationNode node in eventArgs.CancelSelectNodes)
            {
                NavigationMenuItemBase item = this.FindItem(node);
                if (item != null)
                {
                    item.Checked = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the items in the same way as Init but through ResetItems, and keeps the
        /// existing event subscriptions.
        /// </summary>
        private void OnAnalyzersChanged(object sender, EventArgs e)
        {
            if (model == null)
            {
                return;
            }

            List<AnalyzerNavigationNode> nodes = model.AllAnalyzerAndGroupNodes;
            List<AnalyzerNavigationNode> selectedNodes = model.SelectedAnalyzers;
            List<NavigationMenuItemBase> items = new List<NavigationMenuItemBase>();
            foreach (AnalyzerNavigationNode node in nodes)
            {
                NavigationMenuItemBase item = CreateMenuItem(node);
                if (item == null)
                {
                    continue;
                }
                if (selectedNodes.Contains(node))
                {
                    item.Checked = true;
                }
                else
                {
                    item.Checked = false;
                }

                items.Add(item);
            }

            this.navigationBar.ResetItems(items);

            List<AnalyzerNavigationNode> extendInstrumentGroups = this.model.ExtendInstrumentGroups;
            foreach (AnalyzerNavigationNode node in extendInstrumentGroups)
            {
                SetExtendInstrument(node, true);
            }

            List<AnalyzerNavigationNode> shrinkInstrumentGroups = this.model.ShrinkInstrumentGroups;
            foreach (AnalyzerNavigationNode node in shrinkInstrumentGroups)
            {
                SetExtendInstrument(node, false);
            }
        }

        private void SuspendForm_Click(object sender, EventArgs e)
        {
            // Position and visibility are updated before listeners are notified.
            this.UpdateSuspendFormLocation();
            if (this.NavigationBarExtendChanged != null)
            {
                this.NavigationBarExtendChanged(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:Load"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Loads the localized title once the base load has run.
            this.LoadCtrlsText();
        }

        /// <summary>
        /// Raises the <see cref="E:VisibleChanged"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Runs on every visibility change, including the hide in UpdateSuspendFormLocation.
            // The handle therefore stays on screen at the left edge while the bar is collapsed, so
            // the bar can be expanded again.
            this.ShowSuspend(null);
        }

        /// <summary>
        /// 释放 System.ComponentModel.Component 占用的非托管资源，还可以另外再释放托管资源。
        /// </summary>
        /// <param name="disposing">如果要释放托管资源和非托管资源，则为 true；如果仅释放非托管资源，则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Detaches from the owner form before disposing the handle, so the owner no longer
                // calls back into this control after disposal.
                if (!this.suspendForm.IsDisposed)
                {
                    Form owner = this.suspendForm.Owner;
                    if (owner != null)
                    {
                        owner.VisibleChanged -= new EventHandler(OnSuspendOwnerFormVisableChanged);
                    }
                }

                this.suspendForm.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Keeps the handle visible only while its owner form is visible.
        /// </summary>
        protected void OnSuspendOwnerFormVisableChanged(object sender, EventArgs e)
        {
            Form owner = this.suspendForm.Owner;
            if (owner != null)
            {
                suspendForm.Visible = owner.Visible;
            }
        }

        /// <summary>
        /// Virtual, so derived bars can set other text. The resource string replaces the
        /// placeholder title set in InitializeComponent.
        /// </summary>
        public virtual void LoadCtrlsText()
        {
            this.navigationBar.Title = ResManager.GetStrOrId("IDS_CONSISTENCY_INSTRUMENT");
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Fills this control and carries the menu items. Its ItemClick event is wired to
        /// OnMenuItemClick in InitializeComponent.
        /// </summary>
        private LabXpertDmuClient.CustomControls.NavigationBarControl.NavigationBar navigationBar;

        #region WinForm设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.navigationBar = new LabXpertDmuClient.CustomControls.NavigationBarControl.NavigationBar();
            this.SuspendLayout();
            // 
            // navigationBar
            // 
            this.navigationBar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.navigationBar.BackColor = System.Drawing.Color.Transparent;
            this.navigationBar.Direction = System.Windows.Forms.FlowDirection.TopDown;
            this.navigationBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navigationBar.Location = new System.Drawing.Point(0, 0);
            this.navigationBar.Margin = new System.Windows.Forms.Padding(0);
            this.navigationBar.MenuItemsPanelMargin = new System.Windows.Forms.Padding(0);
            this.navigationBar.MenuItemsPanelPadding = new System.Windows.Forms.Padding(0);
            this.navigationBar.Name = "navigationBar";
            this.navigationBar.Size = new System.Drawing.Size(91, 333);
            this.navigationBar.TabIndex = 0;
            this.navigationBar.Title = "#仪器";
            this.navigationBar.ItemClick += new System.EventHandler(this.OnMenuItemClick);
            // 
            // AnalyzerNavigationBar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(32, 55, 79);
            this.Controls.Add(this.navigationBar);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AnalyzerNavigationBar";
            this.Size = new System.Drawing.Size(91, 333);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
