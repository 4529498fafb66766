/*
 * Lays out a row or a column of command item controls inside a panel, starting at a movable start
 * item and hiding items that come before it or do not fit, while a scroller object holds the
 * backward and forward scroll controls. Every layout pass, real or measure-only, walks all items
 * in list order and gives each visible item from the start item onward bounds placed end to end.
 * It then tests those bounds against the usable area twice, once with and once without room
 * reserved for the scroller. The resulting flags decide whether the scroller shows, which controls
 * are visible, where a page scroll lands and whether the scroll controls are enabled. Changes to
 * items, offsets, scroller size or item size methods call PerformLayout, which reaches OnLayout
 * and then DoLayout, while ForwardStartItem and BackwardStartItem move the start item and re-place
 * the controls directly. The start item is shared state that EnsureStartItemValid repairs before
 * most reads, falling back to the first visible item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Shows visible items from the start item onward, in list order, up to the first one that does
    /// not fit; earlier items and items past the fit are hidden.
    /// </summary>
    public class MRCommandBar : MRPanel
    {
        /// <summary>
        /// Holds the backward and forward scroll controls; its ScrollerWidth or ScrollerHeight is
        /// subtracted from the usable area when overflow is measured with the scroller shown.
        /// </summary>
        protected MRCommandBarScroller scroller;

        /// <summary>
        /// Items in display order; each add path either creates a new item or skips one already
        /// present, so an item appears at most once.
        /// </summary>
        protected List<MRCommandBarItem> commandItems = new List<MRCommandBarItem>();
        /// <summary>
        /// First item to lay out; when it is null or hidden, EnsureStartItemValid replaces it with
        /// the first visible item, and it stays null only when no item is visible.
        /// </summary>
        private MRCommandBarItem startItem;
        /// <summary>
        /// The start and stop offsets pad the left and right ends in left-to-right layout, and the
        /// top and bottom offsets below do the same in top-to-bottom layout.
        /// </summary>
        private int commandItemsStartOffset;
        private int commandItemsStopOffset;
        private int commandItemsTopStartOffset;
        private int commandItemsBottomStopOffset;

        /// <summary>
        /// When off, the scroller is never shown and every overflow test uses the area without
        /// scroller room.
        /// </summary>
        private bool useScroller = true;

        /// <summary>
        /// The height method is read only by left-to-right layout and the width method only by
        /// top-to-bottom layout.
        /// </summary>
        private MRCommandBarItemHeightLayoutMethod commandItemHeightLayoutMethod;
        private MRCommandBarItemWidthLayoutMethod commandItemWidthLayoutMethod;
        private MRCommandBarScrollStyle scrollStyle;
        private MRCommandBarItemLayoutStyle layoutStyle;

        public MRCommandBar()
        {
            // The scroller is created and initialized here, so the scroll control accessors and
            // the scroller size properties work right after construction.
            this.scroller = new MRCommandBarScroller(this);
            this.scroller.InitializeComponents();
        }

        /// <summary>
        /// Layouting is raised before each DoLayout pass and Layouted after it, the latter even
        /// when the pass throws; measure-only passes and the direct re-placement done by scrolling
        /// raise neither.
        /// </summary>
        public event EventHandler<MRCommandBarItemsLayoutEventArgs> CommandBarItemsLayouting;
        public event EventHandler<MRCommandBarItemsLayoutEventArgs> CommandBarItemsLayouted;

        /// <summary>
        /// Returns the live list typed as a sequence, so it reflects later adds and clears.
        /// </summary>
        public IEnumerable<MRCommandBarItem> CommandItems
        {
            get { return this.commandItems; }
        }

        /// <summary>
        /// LeftToRight lays items out left to right; every other value lays them out top to bottom.
        /// Setting this does not relayout.
        /// </summary>
        public MRCommandBarItemLayoutStyle LayoutStyle
        {
            get { return this.layoutStyle; }
            set
            {
                this.layoutStyle = value;
            }
        }

        /// <summary>
        /// Each offset setter relayouts only when the value actually changes; the Set methods with
        /// performLayout false let several offsets change before a single layout.
        /// </summary>
        public int CommandItemsStartOffset
        {
            get { return commandItemsStartOffset; }
            set { SetCommandItemsStartOffset(value, true); }
        }

        public int CommandItemsStopOffset
        {
            get { return commandItemsStopOffset; }
            set { SetCommandItemsStopOffset(value, true); }
        }

        public int CommandItemsTopStartOffset
        {
            get { return commandItemsTopStartOffset; }
            set { SetCommandItemsTopStartOffset(value, true); }
        }

        public int CommandItemsBottomStopOffset
        {
            get { return commandItemsBottomStopOffset; }
            set { SetCommandItemsBottomStopOffset(value, true); }
        }

        /// <summary>
        /// Changing the scroller size relayouts because it changes the area used for the
        /// with-scroller overflow test.
        /// </summary>
        public int ScrollerWidth
        {
            get { return scroller.ScrollerWidth; }
            set
            {
                scroller.ScrollerWidth = value;
                PerformLayout(null, null);
            }
        }

        public int ScrollerHeight
        {
            get { return scroller.ScrollerHeight; }
            set
            {
                scroller.ScrollerHeight = value;
                PerformLayout(null, null);
            }
        }

        /// <summary>
        /// Unlike the size properties, setting this does not relayout; the new value takes effect
        /// at the next layout pass or scroll.
        /// </summary>
        public virtual bool UseScroller
        {
            get { return useScroller; }
            set
            {
                useScroller = value;
            }
        }

        public virtual MRCommandBarItemHeightLayoutMethod CommandItemHeightLayoutMethod
        {
            get
            {
                return this.commandItemHeightLayoutMethod;
            }
            set
            {
                this.commandItemHeightLayoutMethod = value;
                PerformLayout(null, null);
            }
        }

        public virtual MRCommandBarItemWidthLayoutMethod CommandItemWidthLayoutMethod
        {
            get
            {
                return this.commandItemWidthLayoutMethod;
            }
            set
            {
                this.commandItemWidthLayoutMethod = value;
                PerformLayout(null, null);
            }
        }

        /// <summary>
        /// SingleStep moves the start by one visible item and Page by a page; any other value
        /// leaves the start in place when scrolling. Setting it does not relayout.
        /// </summary>
        public virtual MRCommandBarScrollStyle ScrollStyle
        {
            get { return scrollStyle; }
            set { this.scrollStyle = value; }
        }

        /// <summary>
        /// Returns true when the offset changed and false when it already had that value, in which
        /// case nothing is laid out; the other three Set methods follow the same rule.
        /// </summary>
        public bool SetCommandItemsStartOffset(int offset, bool performLayout)
        {
            if (this.commandItemsStartOffset == offset) { return false; }

            this.commandItemsStartOffset = offset;

            if (performLayout)
            {
                PerformLayout(null, null);
            }

            return true;
        }

        public bool SetCommandItemsStopOffset(int offset, bool performLayout)
        {
            if (this.commandItemsStopOffset == offset) { return false; }

            this.commandItemsStopOffset = offset;

            if (performLayout)
            {
                PerformLayout(null, null);
            }

            return true;
        }

        public bool SetCommandItemsTopStartOffset(int offset, bool performLayout)
        {
            if (this.commandItemsTopStartOffset == offset) { return false; }

            this.commandItemsTopStartOffset = offset;

            if (performLayout)
            {
                PerformLayout(null, null);
            }

            return true;
        }

        public bool SetCommandItemsBottomStopOffset(int offset, bool performLayout)
        {
            if (this.commandItemsBottomStopOffset == offset) { return false; }

            this.commandItemsBottomStopOffset = offset;

            if (performLayout)
            {
                PerformLayout(null, null);
            }

            return true;
        }

        public TControl GetBackwardScroller<TControl>() where TControl : Control
        {
            return scroller.GetBackwardScroller<TControl>();
        }

        public TControl GetForwardScroller<TControl>() where TControl : Control
        {
            return scroller.GetForwardScroller<TControl>();
        }

        /// <summary>
        /// the start command item to be first displayed
        /// </summary>
        public TCommandItem GetStartCommandItem<TCommandItem>() where TCommandItem : MRCommandBarItem
        {
            // Repairs the start first, so a hidden start is replaced by the first visible item
            // before it is returned; the as-cast yields null when the start is not a TCommandItem.
            EnsureStartItemValid();
            return startItem as TCommandItem;
        }

        public void SetStartCommandItem(MRCommandBarItem item)
        {
            // Null is accepted and, after the repair below, resets the start to the first visible
            // item; an item not in the list is logged and ignored without relayout.
            bool itemInCommandItems = item == null || commandItems.Contains(item);
            if (!itemInCommandItems)
            {
                Logging.Source.TraceInformation("MRCommandBar.SetStartCommandItem:fail, invalid item {0}.", item);
                return;
            }

            startItem = item;

            // A hidden item passed in is replaced here by the first visible item.
            EnsureStartItemValid();
            PerformLayout(null, null);

        }

        public void AddCommandItem<TCommandBarItem>(TCommandBarItem item) where TCommandBarItem : MRCommandBarItem
        {
            // Null and items already in the list are ignored, so adding the same item twice
            // attaches it only once.
            if (item != null && !commandItems.Contains(item))
            {
                DoAddCommandItem(item);
            }
        }

        public TCommandBarItem AddCommandItem<TCommandBarItem>() where TCommandBarItem : MRCommandBarItem
        {
            // The overridable factory builds the item, and it is added even when it is not a
            // TCommandBarItem, in which case null is returned although the item is in the bar.
            MRCommandBarItem item = CreateCommandBarItem();
            DoAddCommandItem(item);
            return item as TCommandBarItem;
        }

        public TCommandBarItem AddCommandItem<TCommandBarItem, TControl>(TControl control)
            where TCommandBarItem : MRCommandBarItem
            where TControl : Control
        {
            // A null control throws before any item is created or added.
            if (control == null) { throw new ArgumentNullException("control"); }

            MRCommandBarItem item = CreateCommandBarItem(control);
            DoAddCommandItem(item);
            return item as TCommandBarItem;
        }

        public void ClearCommandItems()
        {
            // Detaching runs over a snapshot after the list is emptied, so nothing Detach does to
            // commandItems can disturb the iteration; the start is cleared so it does not keep
            // pointing at a detached item.
            var removeItems = commandItems.ToList();
            commandItems.Clear();

            removeItems.ForEach(i => i.Detach());
            startItem = null;
            PerformLayout(null, null);
        }

        public void LayoutCommandBarItems()
        {
            // Lays out at once with the Application reason, unlike the setters, which go through
            // PerformLayout and OnLayout.
            DoLayout(MRCommandBarItemLayoutReason.Application);
        }

        /// <summary>
        /// Picks a start item so the given item is shown, scrolling as little as possible; hidden
        /// items, items not in the list and the current start itself leave the start unchanged.
        /// </summary>
        public void EnsureCommandBarItemVisible(MRCommandBarItem commandBarItem)
        {
            if (commandBarItem == null) { return; }
            if (!commandBarItem.Visible) { return; }

            this.EnsureStartItemValid();

            int currentStartItemIndex = this.startItem == null ? -1 : this.commandItems.IndexOf(this.startItem);
            int commandBarItemIndex = this.commandItems.IndexOf(commandBarItem);

            if (currentStartItemIndex < 0 || commandBarItemIndex < 0) { return; }

            if (currentStartItemIndex == commandBarItemIndex) { return; }
            bool isCurrentStartItemBeforeCommandBarItem = commandBarItemIndex > currentStartItemIndex;

            MRCommandBarItem expectedStartItem = null;
            // An item before the start simply becomes the new start, which puts it first on
            // screen.
            if (!isCurrentStartItemBeforeCommandBarItem)
            {
                expectedStartItem = commandBarItem;
            }
            else
            {
                bool useScroller = this.UseScroller;
                Rectangle clientRectangle = this.ClientRectangle;

                // Each visible candidate from the current start toward the target is measured as a
                // start, and the first one from which the target fits wins. Example: widths 60,
                // client width 200, scroller width 30, start at index 0, target at index 3; from
                // index 0 the target sits at 180-240, from index 1 at 120-180, both past 170, and
                // from index 2 at 60-120, so index 2 becomes the start.
                for (int i = currentStartItemIndex; i <= commandBarItemIndex; i++)
                {
                    var item = commandItems[i];
                    if (!item.Visible) { continue; }

                    bool hasOutOfBoundItem = false;
                    bool willBeFullWhenLayoutWithoutScroller = false;
                    bool willBeFullWhenLayoutWithScroller = false;

                    var results = DoLayoutCommandBarItemsWithVariableLayoutStyle(item, clientRectangle, true,
                        out hasOutOfBoundItem, out willBeFullWhenLayoutWithoutScroller, out willBeFullWhenLayoutWithScroller);
                    var result = results == null ? null : results.FirstOrDefault(p => p.Item == commandBarItem);

                    // Leaves the start unchanged when the measurement produced no result for the
                    // target.
                    if (result == null) { return; }

                    // The scroller decision is redone for each candidate because any candidate
                    // past the first visible item puts items before the start, which turns the
                    // scroller on when UseScroller is set.
                    bool showScroller = IsShowScroller(useScroller, hasOutOfBoundItem, willBeFullWhenLayoutWithoutScroller);

                    if (!result.IsOverFlow(showScroller))
                    {
                        expectedStartItem = item;
                        break;
                    }
                }
            }

            // If no candidate fit, expectedStartItem is still null and SetStartCommandItem falls
            // back to the first visible item.
            SetStartCommandItem(expectedStartItem);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "MRCommandBar(Name={0})", this.Name);
        }

        internal void ResetStartItem()
        {
            // Clears the start without repair or relayout; the next EnsureStartItemValid picks the
            // first visible item.
            this.startItem = null;
        }

        internal Control CreateScrollerInternal(MRCommandBarScrollerControlType type)
        {
            // Gives the scroller access to the protected factory.
            return CreateScroller(type);
        }

        internal void ForwardStartItem()
        {
            // The enabled state of the scroll controls is refreshed afterwards, even when the
            // style is neither SingleStep nor Page and the start did not move.
            switch (this.ScrollStyle)
            {
                case MRCommandBarScrollStyle.SingleStep:
                    {
                        SingleForwardStartItem();
                        break;
                    }
                case MRCommandBarScrollStyle.Page:
                    {
                        PageForwardStartItem();
                        break;
                    }
                default:
                    break;
            }
            this.UpdateScrollerControlEnableState();
        }

        internal void BackwardStartItem()
        {
            switch (this.ScrollStyle)
            {
                case MRCommandBarScrollStyle.SingleStep:
                    {
                        SingleBackwardStartItem();
                        break;
                    }
                case MRCommandBarScrollStyle.Page:
                    {
                        PageBackwardStartItem();
                        break;
                    }
                default:
                    break;
            }
            this.UpdateScrollerControlEnableState();
        }

        /// <summary>
        /// Steps the start back to the nearest visible item before it; when the start is already
        /// the first visible item, or no item is visible, nothing changes.
        /// </summary>
        internal void SingleBackwardStartItem()
        {
            EnsureStartItemValid();

            MRCommandBarItem backwardItem = null;

            int index = this.startItem == null ? -1 : this.commandItems.IndexOf(this.startItem);

            for (int i = index - 1; i >= 0; i--)
            {
                var item = commandItems[i];

                if (item.Visible)
                {
                    backwardItem = item;
                    break;
                }
            }

            CheckAndBackwardStartItem(backwardItem);
        }

        /// <summary>
        /// Finds the first visible item after the current start in list order, the flag staying set
        /// once the start is met so later items qualify; with a null start no item matches and
        /// nothing moves. CheckAndForwardStartItem then refuses the step when everything from the
        /// current start already fits.
        /// </summary>
        internal void SingleForwardStartItem()
        {
            EnsureStartItemValid();

            MRCommandBarItem forwardItem = null;

            bool foundCurrentStartItem = false;
            foreach (var item in commandItems)
            {
                bool isCurrentStartItem = object.ReferenceEquals(item, startItem);
                foundCurrentStartItem = foundCurrentStartItem || isCurrentStartItem;
                if (foundCurrentStartItem && !isCurrentStartItem && item.Visible)
                {
                    forwardItem = item;
                    break;
                }
            }

            CheckAndForwardStartItem(forwardItem);
        }

        /// <summary>
        /// Looks for the start of the page that ends just before the current start, measuring each
        /// visible predecessor, nearest first, as a candidate start. Example: widths 60, usable
        /// width 170 with scroller room, old start at index 4; from index 3 the first overflow is
        /// index 5, from index 2 it is index 4, so index 2 becomes the start and shows indexes 2
        /// and 3.
        /// </summary>
        internal void PageBackwardStartItem()
        {
            EnsureStartItemValid();

            Rectangle clientRectangle = this.ClientRectangle;
            var oldStartItem = this.startItem;

            int index = this.startItem == null ? -1 : this.commandItems.IndexOf(this.startItem);
            MRCommandBarItem expectedStartItem = null;
            for (int i = index - 1; i >= 0; i--)
            {
                var item = commandItems[i];
                if (!item.Visible) { continue; }

                bool hasOutOfBoundItem = false;
                bool willBeFullWhenLayoutWithoutScroller = false;
                bool willBeFullWhenLayoutWithScroller = false;
                var results = DoLayoutCommandBarItemsWithVariableLayoutStyle(item, clientRectangle, true,
                    out hasOutOfBoundItem, out willBeFullWhenLayoutWithoutScroller, out willBeFullWhenLayoutWithScroller);

                // The first result that overflows with scroller room reserved marks where this
                // candidate's page would end; items before the candidate have no bounds and never
                // match.
                MRCommandBarItemLayoutResult lastResult = results == null ? null : results.FirstOrDefault(r => r.IsOverFlow(true));
                MRCommandBarItem lastItem = lastResult == null ? null : lastResult.Item;

                bool isBackwardFromStartItem = object.ReferenceEquals(lastItem, oldStartItem);
                if (isBackwardFromStartItem)
                {
                    expectedStartItem = item;
                    break;
                }

            }

            // When no candidate's page ends exactly at the old start, for example when the old
            // start and all its predecessors fit together, or when one step back pushes an earlier
            // item out, the first visible item becomes the start.
            if (expectedStartItem == null)
            {
                expectedStartItem = commandItems.FirstOrDefault(i => i.Visible);
            }

            CheckAndBackwardStartItem(expectedStartItem);
        }

        /// <summary>
        /// Moves the start to the first item that does not fit with scroller room reserved, so the
        /// next page begins where the current one is cut off. With widths 60 and usable width 170
        /// from index 0, index 2 at 120-180 is the first to overflow and becomes the start; when
        /// nothing overflows, nothing moves.
        /// </summary>
        internal void PageForwardStartItem()
        {
            EnsureStartItemValid();

            Rectangle clientRectangle = this.ClientRectangle;

            bool hasOutOfBoundItem = false;
            bool willBeFullWhenLayoutWithoutScroller = false;
            bool willBeFullWhenLayoutWithScroller = false;
            var results = DoLayoutCommandBarItems(clientRectangle, true,
                out hasOutOfBoundItem, out willBeFullWhenLayoutWithoutScroller, out willBeFullWhenLayoutWithScroller);

            MRCommandBarItemLayoutResult lastFullResult = results == null ? null : results.FirstOrDefault(r => r.IsOverFlow(true));
            MRCommandBarItem lastItem = lastFullResult == null ? null : lastFullResult.Item;
            MRCommandBarItem forwardItem = lastItem;

            CheckAndForwardStartItem(forwardItem);
        }

        protected virtual Control CreateScroller(MRCommandBarScrollerControlType type)
        {
            // The default scroll control for either direction is an MRLabel; subclasses can return
            // other controls per type.
            return new MRLabel();
        }

        protected virtual MRCommandBarItem CreateCommandBarItem()
        {
            // Item factories used by the add overloads; subclasses can supply derived item types.
            return new MRCommandBarItem();
        }

        protected virtual MRCommandBarItem CreateCommandBarItem(Control control)
        {
            return new MRCommandBarItem(control);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            Control affectedControl = levent.AffectedControl;
            string affectedProperty = levent.AffectedProperty;

            // Items are laid out only when the request names no control, as PerformLayout(null,
            // null) does, or names the bar itself; a request naming a child control skips item
            // layout and the enabled-state refresh.
            bool needDoLayout = affectedControl == null || affectedControl == this;
            if (affectedControl != null)
            {
                base.OnLayout(levent);
            }

            if (needDoLayout)
            {
                DoLayout(MRCommandBarItemLayoutReason.PerformLayout);
                UpdateScrollerControlEnableState();
            }

            base.OnLayout(levent);
        }

        protected virtual void OnCommandBarItemsLayouting(MRCommandBarItemsLayoutEventArgs e)
        {
            // The handler is copied to a local before the null check so an unsubscribe between the
            // check and the call cannot cause a call on null.
            var handler = this.CommandBarItemsLayouting;
            if (handler != null) { handler(this, e); }
        }

        protected virtual void OnCommandBarItemsLayouted(MRCommandBarItemsLayoutEventArgs e)
        {
            var handler = this.CommandBarItemsLayouted;
            if (handler != null) { handler(this, e); }
        }

        private void DoAddCommandItem(MRCommandBarItem item)
        {
            // The item is attached before it joins the list, and the relayout that follows places
            // it.
            item.Attach(this);

            commandItems.Add(item);
            PerformLayout(null, null);
        }

        /// <summary>
        /// Measures from the current start without moving anything: the backward control is enabled
        /// unless the start is the first visible item, and the forward control is enabled while any
        /// item overflows with or without scroller room. Example: three items 60 wide, client width
        /// 200, scroller width 30; nothing overflows without the scroller but the third does with
        /// it, so forward stays enabled.
        /// </summary>
        private void UpdateScrollerControlEnableState()
        {
            EnsureStartItemValid();

            Rectangle clientRectangle = this.ClientRectangle;

            bool hasOutOfBoundItem = false;
            bool willBeFullWhenLayoutWithoutScroller = false;
            bool willBeFullWhenLayoutWithScroller = false;
            DoLayoutCommandBarItems(clientRectangle, true,
                out hasOutOfBoundItem, out willBeFullWhenLayoutWithoutScroller, out willBeFullWhenLayoutWithScroller);

            bool isStartItemTheFirstVisibleItem = object.ReferenceEquals(commandItems.FirstOrDefault(i => i.Visible), startItem);

            bool showScroller = IsShowScroller(UseScroller,
                hasOutOfBoundItem, willBeFullWhenLayoutWithoutScroller);
            bool isEndItemTheLastVisibleItem = !willBeFullWhenLayoutWithoutScroller && !willBeFullWhenLayoutWithScroller;


            Control backwardScroller = scroller.GetBackwardScroller<Control>();
            Control forwardScroller = scroller.GetForwardScroller<Control>();

            // Either scroll control may be missing, so each is checked for null before its state
            // is set.
            if (backwardScroller != null)
            {
                backwardScroller.Enabled = !isStartItemTheFirstVisibleItem;
            }

            if (forwardScroller != null)
            {
                forwardScroller.Enabled = !isEndItemTheLastVisibleItem;
            }
        }

        /// <summary>
        /// Sets the start unconditionally when a target exists and re-places the controls at once,
        /// without raising the layout events or laying out the scroller itself.
        /// </summary>
        private void CheckAndBackwardStartItem(MRCommandBarItem backwardItem)
        {
            if (backwardItem == null) { return; }

            this.startItem = backwardItem;

            bool hasOutOfBoundItem = false;
            bool willBeFullWhenLayoutWithoutScroller = false;
            bool willBeFullWhenLayoutWithScroller = false;
            DoLayoutCommandBarItems(this.ClientRectangle, false,
                out hasOutOfBoundItem, out willBeFullWhenLayoutWithoutScroller, out willBeFullWhenLayoutWithScroller);
        }

        private void CheckAndForwardStartItem(MRCommandBarItem forwardItem)
        {
            // A null target changes nothing.
            if (forwardItem == null) { return; }

            Rectangle clientRectangle = this.ClientRectangle;

            bool hasOutOfBoundItem = false;
            bool willBeFullWhenLayoutWithoutScroller = false;
            bool willBeFullWhenLayoutWithScroller = false;
            DoLayoutCommandBarItems(clientRectangle, true,
                out hasOutOfBoundItem, out willBeFullWhenLayoutWithoutScroller, out willBeFullWhenLayoutWithScroller);

            // The step is taken only when something overflows from the current start with scroller
            // room reserved; the new start is then applied the same way as a backward step.
            if (!willBeFullWhenLayoutWithScroller)
            {
                return;
            }

            this.startItem = forwardItem;
            DoLayoutCommandBarItems(clientRectangle, false,
                out hasOutOfBoundItem, out willBeFullWhenLayoutWithoutScroller, out willBeFullWhenLayoutWithScroller);
        }

        /// <summary>
        /// Width needed to show every visible item at once: control widths plus both horizontal
        /// offsets, the scroller width and one more. Example: widths 40 and 60, offsets 4 and 4,
        /// scroller width 20 give 129; hidden items and the vertical offsets are not counted.
        /// </summary>
        public int CalculateVisibleFullWidth()
        {
            int width = 0;
            foreach (var item in commandItems)
            {
                if (!item.Visible) { continue; }

                var control = item.Control;
                width += control.Width;
            }

            return width
                + commandItemsStartOffset
                + commandItemsStopOffset
                + this.scroller.ScrollerWidth
                + 1;
        }

        /// <summary>
        /// Vertical counterpart of the width sum. Example: heights 30 and 30, offsets 2 and 3,
        /// scroller height 15 give 81.
        /// </summary>
        public int CalculateVisibleFullHeight()
        {
            int height = 0;
            foreach (var item in commandItems)
            {
                if (!item.Visible) { continue; }

                var control = item.Control;
                height += control.Height;
            }

            return height
                + commandItemsTopStartOffset
                + commandItemsBottomStopOffset
                + this.scroller.ScrollerHeight
                + 1;
        }

        /// <summary>
        /// An item fits when it starts at or after the area's left edge and its right edge does not
        /// pass the area's right edge, so touching the edge still fits; only horizontal extents are
        /// compared. Example: in area 0-170, bounds 120-170 fit and 120-180 overflow.
        /// </summary>
        private bool IsCommandBarItemOverflow(Rectangle commandBarWholeRectangle, Rectangle commandBarItemRectangle)
        {
            bool fit = commandBarItemRectangle.Left >= commandBarWholeRectangle.Left
               && !(commandBarItemRectangle.Right > commandBarWholeRectangle.Right);
            return !fit;
        }

        /// <summary>
        /// Same rule on the top and bottom edges, for top-to-bottom layout.
        /// </summary>
        private bool IsCommandBarItemVerticallyOverflow(Rectangle commandBarWholeRectangle, Rectangle commandBarItemRectangle)
        {
            bool fit = commandBarItemRectangle.Top >= commandBarWholeRectangle.Top
               && !(commandBarItemRectangle.Bottom > commandBarWholeRectangle.Bottom);
            return !fit;
        }

        /// <summary>
        /// Full layout pass: repairs the start, sizes, shows or hides every control, then lays out
        /// the scroller with the same show decision the item pass used.
        /// </summary>
        private void DoLayout(MRCommandBarItemLayoutReason reason)
        {
            try
            {
                OnCommandBarItemsLayouting(new MRCommandBarItemsLayoutEventArgs(reason));


                Rectangle clientRectangle = this.ClientRectangle;

                EnsureStartItemValid();

                bool hasOutOfBoundItem = false;
                bool willBeFullWhenLayoutWithoutScroller = false;
                bool willBeFullWhenLayoutWithScroller = false;
                var results = DoLayoutCommandBarItems(clientRectangle, false,
                    out hasOutOfBoundItem, out willBeFullWhenLayoutWithoutScroller, out willBeFullWhenLayoutWithScroller);

                bool currentUseScroller = UseScroller;
                bool showScroller = IsShowScroller(currentUseScroller,
                        hasOutOfBoundItem, willBeFullWhenLayoutWithoutScroller);

                this.scroller.LayoutWithVariableLayoutStyle(showScroller);
            }
            finally
            {
                OnCommandBarItemsLayouted(new MRCommandBarItemsLayoutEventArgs(reason));
            }
        }

        private List<MRCommandBarItemLayoutResult> DoLayoutCommandBarItems(Rectangle clientRectangle, bool measureOnly,
            out bool hasOutOfBoundItem, out bool willBeFullWhenLayoutWithoutScroller, out bool willBeFullWhenLayoutWithScroller)
        {
            // Lays out from the shared start item.
            return DoLayoutCommandBarItemsWithVariableLayoutStyle(startItem, clientRectangle, measureOnly,
                out hasOutOfBoundItem, out willBeFullWhenLayoutWithoutScroller, out willBeFullWhenLayoutWithScroller);
        }

        /// <summary>
        /// Lets callers measure from a candidate start other than the shared one, as the scrolling
        /// methods do.
        /// </summary>
        private List<MRCommandBarItemLayoutResult> DoLayoutCommandBarItemsWithVariableLayoutStyle(MRCommandBarItem specifiedStartItem, Rectangle clientRectangle, bool measureOnly,
            out bool hasOutOfBoundItem, out bool willBeFullWhenLayoutWithoutScroller, out bool willBeFullWhenLayoutWithScroller)
        {
            var results = new List<MRCommandBarItemLayoutResult>();
            if (this.layoutStyle == MRCommandBarItemLayoutStyle.LeftToRight)
            {
                results = DoLayoutCommandBarItems(specifiedStartItem, clientRectangle, measureOnly,
                   out hasOutOfBoundItem, out willBeFullWhenLayoutWithoutScroller, out willBeFullWhenLayoutWithScroller);
            }
            else
            {
                results = DoLayoutCommandBarItemsFromTopToBottom(specifiedStartItem, clientRectangle, measureOnly,
                   out hasOutOfBoundItem, out willBeFullWhenLayoutWithoutScroller, out willBeFullWhenLayoutWithScroller);
            }

            return results;
        }

        /// <summary>
        /// Works in three passes over all items. The first gives each visible item from the
        /// specified start onward bounds placed end to end, marks earlier items BeyondStart and
        /// leaves bounds null for them and for hidden items. The second tests those bounds against
        /// the usable width with and without the scroller width. The third sets visibility and
        /// positions, and those changes are skipped for measure-only calls.
        /// </summary>
        private List<MRCommandBarItemLayoutResult> DoLayoutCommandBarItems(MRCommandBarItem specifiedStartItem, Rectangle clientRectangle, bool measureOnly,
            out bool hasOutOfBoundItem, out bool willBeFullWhenLayoutWithoutScroller, out bool willBeFullWhenLayoutWithScroller)
        {
            willBeFullWhenLayoutWithoutScroller = false;
            hasOutOfBoundItem = false;
            willBeFullWhenLayoutWithScroller = false;

            MRCommandBarItemHeightLayoutMethod heightLayoutMethod = this.CommandItemHeightLayoutMethod;
            bool fillingHeight = heightLayoutMethod == MRCommandBarItemHeightLayoutMethod.Filling;
            var results = new List<MRCommandBarItemLayoutResult>();
            int left = clientRectangle.Left + commandItemsStartOffset;
            Point nextLocation = new Point(left, clientRectangle.Top);
            int singleCommandItemHeight = clientRectangle.Height;
            bool foundStartItem = false;

            MRCommandBarItemLayoutResult result = null;
            bool visible = false;
            Control control = null;
            int controlHeight = 0;
            int yOffset = 0;
            Size controlSize = Size.Empty;
            Rectangle controlWholeRectangle = Rectangle.Empty;
            Point controlLocation = Point.Empty;

            foreach (var item in commandItems)
            {
                result = new MRCommandBarItemLayoutResult() { Item = item };
                results.Add(result);

                visible = item.Visible;
                control = item.Control;

                // When the specified start is null or not in the list, every item stays
                // BeyondStart and none gets bounds.
                foundStartItem = foundStartItem || object.ReferenceEquals(item, specifiedStartItem);
                result.BeyondStart = !foundStartItem;

                if (foundStartItem)
                {
                    if (visible)
                    {
                        // Filling stretches each control to the client height; other methods keep
                        // its height and shift it down. Example: client height 40, control height
                        // 24, Middle shifts by 8 and Bottom by 16.
                        controlHeight = fillingHeight ? singleCommandItemHeight : control.Height;
                        yOffset = CalculateCommandControlYOffset(heightLayoutMethod, singleCommandItemHeight, controlHeight);
                        controlSize = new Size(control.Width, controlHeight);
                        controlWholeRectangle = new Rectangle(nextLocation, controlSize);

                        controlLocation = nextLocation;
                        controlLocation.Y = controlLocation.Y + yOffset;

                        result.Bounds = new Rectangle(controlLocation, controlSize);

                        // Items are placed whether or not they fit; bounds may run past the client
                        // area and are judged in the next pass.
                        nextLocation.Offset(controlSize.Width, 0);
                    }
                }
            }

            // Example: client width 200, offsets 5 and 5, scroller width 30 give a usable width of
            // 190, or 160 with scroller room, both measured from the client left edge plus 5.
            int clientRectangleWidth = clientRectangle.Width - this.commandItemsStartOffset - this.commandItemsStopOffset;
            int clientRectangleWidthWithScroller = clientRectangleWidth - this.ScrollerWidth;

            var visibleCommandItemsWholeRectangle
                = Rectangle.FromLTRB(left, clientRectangle.Top, left + clientRectangleWidth, clientRectangle.Bottom);
            var visibleCommandItemsWholeRectangleWithScroller
                = Rectangle.FromLTRB(left, clientRectangle.Top, left + clientRectangleWidthWithScroller, clientRectangle.Bottom);

            Rectangle commandItemRectangle = Rectangle.Empty;
            foreach (var r in results)
            {
                if (r.Bounds == null) { continue; }
                commandItemRectangle = r.Bounds.Value;

                r.OverflowWithoutScroller = IsCommandBarItemOverflow(visibleCommandItemsWholeRectangle, commandItemRectangle);
                r.OverflowWithScroller = IsCommandBarItemOverflow(visibleCommandItemsWholeRectangleWithScroller, commandItemRectangle);
            }

            // hasOutOfBoundItem means a visible item lies before the start, so there is something
            // to scroll back to; the two full flags record whether any item overflows each area.
            hasOutOfBoundItem = results.Any(r => r.BeyondStart && r.Item.Visible);
            willBeFullWhenLayoutWithoutScroller = results.Any(r => r.OverflowWithoutScroller);
            willBeFullWhenLayoutWithScroller = results.Any(r => r.OverflowWithScroller);

            var currentUseScroller = UseScroller;
            var showScroller = IsShowScroller(currentUseScroller,
                    hasOutOfBoundItem, willBeFullWhenLayoutWithoutScroller);

            MRCommandBarItem cmdItem = null;
            Control cmdControl = null;
            Rectangle? cmdBounds = null;
            bool visibleControl = false;
            Rectangle cmdControlRectangle = Rectangle.Empty;
            foreach (var r in results)
            {
                cmdItem = r.Item;
                cmdControl = cmdItem.Control;
                cmdBounds = r.Bounds;

                // Items before the start, hidden items and items past the fit are hidden; which
                // overflow flag counts depends on whether the scroller will show.
                visibleControl = cmdItem.Visible && !r.BeyondStart && !r.IsOverFlow(showScroller);

                SetCommandBarItemControlVisibleWhenLayout(cmdControl, measureOnly, visibleControl);

                if (cmdBounds != null)
                {
                    cmdControlRectangle = cmdBounds.Value;
                    // Controls with bounds are moved and sized even when the previous step hid
                    // them for overflowing.
                    SetCommandBarItemPositionWhenLayout(cmdControl, measureOnly, cmdControlRectangle.Location, cmdControlRectangle.Size);
                }
            }

            return results;
        }

        /// <summary>
        /// Top-to-bottom counterpart of the horizontal layout: items stack downward from the top
        /// offset, the width method sizes and shifts them across, and overflow compares only top
        /// and bottom edges.
        /// </summary>
        private List<MRCommandBarItemLayoutResult> DoLayoutCommandBarItemsFromTopToBottom(MRCommandBarItem specifiedStartItem, Rectangle clientRectangle, bool measureOnly,
            out bool hasOutOfBoundItem, out bool willBeFullWhenLayoutWithoutScroller, out bool willBeFullWhenLayoutWithScroller)
        {
            willBeFullWhenLayoutWithoutScroller = false;
            hasOutOfBoundItem = false;
            willBeFullWhenLayoutWithScroller = false;

            MRCommandBarItemWidthLayoutMethod widthLayoutMethod = this.CommandItemWidthLayoutMethod;
            bool fillingWidth = widthLayoutMethod == MRCommandBarItemWidthLayoutMethod.Filling;
            var results = new List<MRCommandBarItemLayoutResult>();
            int top = clientRectangle.Top + commandItemsTopStartOffset;
            Point nextLocation = new Point(clientRectangle.Left, top);
            int singleCommandItemWidth = clientRectangle.Width;
            bool foundStartItem = false;

            MRCommandBarItemLayoutResult result = null;
            bool visible = false;
            Control control = null;
            int controlWidth = 0;
            int xOffset = 0;
            Size controlSize = Size.Empty;
            Rectangle controlWholeRectangle = Rectangle.Empty;
            Point controlLocation = Point.Empty;

            foreach (var item in commandItems)
            {
                result = new MRCommandBarItemLayoutResult() { Item = item };
                results.Add(result);

                visible = item.Visible;
                control = item.Control;

                foundStartItem = foundStartItem || object.ReferenceEquals(item, specifiedStartItem);
                result.BeyondStart = !foundStartItem;

                if (foundStartItem)
                {
                    if (visible)
                    {
                        // Example: client width 120, control width 80; Middle shifts by 20, Right
                        // by 40, and Filling makes it 120 wide with no shift.
                        controlWidth = fillingWidth ? singleCommandItemWidth : control.Width;
                        xOffset = CalculateCommandControlXOffset(widthLayoutMethod, singleCommandItemWidth, controlWidth);
                        controlSize = new Size(controlWidth, control.Height);
                        controlWholeRectangle = new Rectangle(nextLocation, controlSize);

                        controlLocation = nextLocation;
                        controlLocation.X = controlLocation.X + xOffset;

                        result.Bounds = new Rectangle(controlLocation, controlSize);

                        nextLocation.Offset(0, controlSize.Height);
                    }
                }
            }

            // Example: client height 100, offsets 10 and 10, scroller height 15 give a usable
            // height of 80, or 65 with scroller room, starting 10 below the client top.
            int clientRectangleHeight = clientRectangle.Height - this.commandItemsTopStartOffset - this.commandItemsBottomStopOffset;
            int clientRectangleHeightWithScroller = clientRectangleHeight - this.ScrollerHeight;

            var visibleCommandItemsWholeRectangle
                = Rectangle.FromLTRB(clientRectangle.Left, top, clientRectangle.Right, top + clientRectangleHeight);
            var visibleCommandItemsWholeRectangleWithScroller
                = Rectangle.FromLTRB(clientRectangle.Left, top, clientRectangle.Right, top + clientRectangleHeightWithScroller);

            Rectangle commandItemRectangle = Rectangle.Empty;
            foreach (var r in results)
            {
                if (r.Bounds == null) { continue; }
                commandItemRectangle = r.Bounds.Value;

                r.OverflowWithoutScroller = IsCommandBarItemVerticallyOverflow(visibleCommandItemsWholeRectangle, commandItemRectangle);
                r.OverflowWithScroller = IsCommandBarItemVerticallyOverflow(visibleCommandItemsWholeRectangleWithScroller, commandItemRectangle);
            }

            hasOutOfBoundItem = results.Any(r => r.BeyondStart && r.Item.Visible);
            willBeFullWhenLayoutWithoutScroller = results.Any(r => r.OverflowWithoutScroller);
            willBeFullWhenLayoutWithScroller = results.Any(r => r.OverflowWithScroller);

            var currentUseScroller = UseScroller;
            var showScroller = IsShowScroller(currentUseScroller,
                    hasOutOfBoundItem, willBeFullWhenLayoutWithoutScroller);

            MRCommandBarItem cmdItem = null;
            Control cmdControl = null;
            Rectangle? cmdBounds = null;
            bool visibleControl = false;
            Rectangle cmdControlRectangle = Rectangle.Empty;
            foreach (var r in results)
            {
                cmdItem = r.Item;
                cmdControl = cmdItem.Control;
                cmdBounds = r.Bounds;

                visibleControl = cmdItem.Visible && !r.BeyondStart && !r.IsOverFlow(showScroller);

                SetCommandBarItemControlVisibleWhenLayout(cmdControl, measureOnly, visibleControl);

                if (cmdBounds != null)
                {
                    cmdControlRectangle = cmdBounds.Value;
                    SetCommandBarItemPositionWhenLayout(cmdControl, measureOnly, cmdControlRectangle.Location, cmdControlRectangle.Size);
                }
            }

            return results;
        }

        /// <summary>
        /// The offset never goes negative, so a control taller than the slot stays at the top;
        /// methods other than Middle and Bottom yield zero, and integer division rounds down, so a
        /// gap of 7 centers with an offset of 3.
        /// </summary>
        int CalculateCommandControlYOffset(MRCommandBarItemHeightLayoutMethod heightLayoutMethod, int singleCommandItemHeight, int controlHeight)
        {
            MRCommandBarItemHeightLayoutMethod method = heightLayoutMethod;
            switch (method)
            {
                case MRCommandBarItemHeightLayoutMethod.Middle:
                    {
                        return Math.Max(0, (singleCommandItemHeight - controlHeight) / 2);
                    }
                case MRCommandBarItemHeightLayoutMethod.Bottom:
                    {
                        return Math.Max(0, singleCommandItemHeight - controlHeight);
                    }
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Same rule across the width: a control wider than the slot stays at the left, and methods
        /// other than Middle and Right yield zero.
        /// </summary>
        int CalculateCommandControlXOffset(MRCommandBarItemWidthLayoutMethod widthLayoutMethod, int singleCommandItemWidth, int controlWidth)
        {
            MRCommandBarItemWidthLayoutMethod method = widthLayoutMethod;
            switch (method)
            {
                case MRCommandBarItemWidthLayoutMethod.Middle:
                    {
                        return Math.Max(0, (singleCommandItemWidth - controlWidth) / 2);
                    }
                case MRCommandBarItemWidthLayoutMethod.Right:
                    {
                        return Math.Max(0, singleCommandItemWidth - controlWidth);
                    }
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The scroller shows only when enabled and either a visible item lies before the start or
        /// something overflows the full usable area; overflow that appears only once scroller room
        /// is reserved does not by itself show it.
        /// </summary>
        private bool IsShowScroller(bool currentUseScroller, bool byondStart, bool overflow)
        {
            return currentUseScroller && (byondStart || overflow);
        }

        private void SetCommandBarItemControlVisibleWhenLayout(Control control, bool measureOnly, bool visible)
        {
            // Measure-only passes leave every control untouched, so candidate starts can be tried
            // without changing what is on screen.
            if (measureOnly) { return; }

            control.Visible = visible;
        }

        private void SetCommandBarItemPositionWhenLayout(Control control, bool measureOnly, Point location, Size size)
        {
            if (measureOnly) { return; }

            control.Location = location;
            control.Size = size;
        }

        /// <summary>
        /// A hidden start is dropped first so the fallback covers it too; the start stays null only
        /// when no item is visible.
        /// </summary>
        private void EnsureStartItemValid()
        {
            if (startItem != null && !startItem.Visible)
            {
                startItem = null;
            }

            if (startItem == null)
            {
                startItem = commandItems.FirstOrDefault(i => i.Visible);
            }
        }

        /// <summary>
        /// Per-item record of one layout pass; bounds are null for items before the start and for
        /// hidden items, whose overflow flags then stay false.
        /// </summary>
        private class MRCommandBarItemLayoutResult
        {
            private MRCommandBarItem item;
            private Rectangle? bounds;

            private bool beyondStart;
            private bool overflowWithoutScroller;
            private bool overflowWithScroller;

            public MRCommandBarItem Item
            {
                get { return item; }
                set { item = value; }
            }

            public bool BeyondStart
            {
                get { return this.beyondStart; }
                set { this.beyondStart = value; }
            }

            public bool OverflowWithoutScroller
            {
                get { return this.overflowWithoutScroller; }
                set { this.overflowWithoutScroller = value; }
            }

            public bool OverflowWithScroller
            {
                get { return this.overflowWithScroller; }
                set { this.overflowWithScroller = value; }
            }

            public Rectangle? Bounds
            {
                get { return this.bounds; }
                set { this.bounds = value; }
            }

            /// <summary>
            /// Returns the flag for the area that matches the scroller state, the narrower area
            /// when the scroller shows.
            /// </summary>
            public bool IsOverFlow(bool showScroller)
            {
                if (showScroller)
                {
                    return this.overflowWithScroller;
                }
                return this.overflowWithoutScroller;
            }

            public override string ToString()
            {
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "MRCommandBarItemLayoutResult(item={0}, bounds={1}, beyondStart={2}, overflowWithoutScroller={3}, overflowWithScroller={4})",
                    item, bounds, beyondStart, overflowWithoutScroller, overflowWithScroller);
            }
        }
    }
}
