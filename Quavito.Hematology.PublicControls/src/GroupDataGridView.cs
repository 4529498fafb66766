/*
 * Extends a data grid so that its rows form groups: each group row is followed by its child rows
 * up to the next group row, and every row carries a Group object whose Expanded flag is toggled
 * from the grid. A left click in the icon area of the group column raises cancellable
 * ExpandCollapseChanging and ExpandCollapseChanged events around the toggle. A click in the
 * right-hand strip of the drop-down column raises DropDownClicked. With AllowDrop set, a Ctrl+left
 * drag moves a whole group or a single child row: OnCellMouseDown records the candidate,
 * OnCellMouseMove starts DoDragDrop, and GetInsertPos computes the target for feedback, painting
 * and the drop, while a timer scrolls near the edges. The Delete key removes selected rows, and
 * whole groups, between cancellable deleting and deleted events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class GroupDataGridView : MRDataGridView
    {
        /// <summary>
        /// Width in pixels, from the left of a group-column cell, that counts as the
        /// expand/collapse icon area (e.X &lt;= groupIdentent in OnCellMouseClick).
        /// </summary>
        private int groupIdentent = 20;

        private int leafIdentent = 30;

        private int iconLeftMargin = 6;

        /// <summary>
        /// Width in pixels of the strip at the right edge of a drop-down-column cell that counts as
        /// the drop-down button; for example, a 120-pixel cell with the default 18 is hit for X
        /// &gt;= 102.
        /// </summary>
        private int dropDownWidth = 18;

        /// <summary>
        /// Column whose cells hold the expand/collapse icon; while null, no click counts as an icon
        /// hit.
        /// </summary>
        private DataGridViewColumn groupColumn;

        /// <summary>
        /// Column whose group-row cells have a drop-down strip; while null, hover tracking and
        /// DropDownClicked are disabled.
        /// </summary>
        private DataGridViewColumn dropDownColumn;

        /// <summary>
        /// Cleared during OnCellMouseClick when the click lands on an icon or drop-down strip, so
        /// BeginEdit refuses to open an editor; the finally block there restores it.
        /// </summary>
        private bool canMouseBeginEdit = true;

        /// <summary>
        /// Column/row address of the drop-down cell under the mouse, or the sentinel (-2, -2) when
        /// none is hovered; compared so that a cell is invalidated only when this changes.
        /// </summary>
        private Point lastHittedDropDownCellAddress = new Point(-2, -2);

        private IGridGroup groupTemplate;

        /// <summary>
        /// Row chosen on mouse down as the drag candidate, or null when the last press could not
        /// start a drag.
        /// </summary>
        private GroupDataGridViewRow dragRow;

        /// <summary>
        /// Cell-relative box of SystemInformation.DragSize centred on the mouse-down point; a drag
        /// starts only once the pointer leaves it, and Rectangle.Empty means no pending drag.
        /// </summary>
        private Rectangle dragBoxFromMouseDown = Rectangle.Empty;

        /// <summary>
        /// Last insert target handed to UpdateRelativeRow, kept with lastInsertBefore so the grid
        /// repaints only when the target or its side changes.
        /// </summary>
        private GroupDataGridViewRow lastRelativeRow;

        private bool lastInsertBefore = false;

        /// <summary>
        /// True only while the blocking DoDragDrop call runs; OnPaint, OnDragDrop and ScrollView
        /// act only when it is set.
        /// </summary>
        private bool beingDrag = false;

        /// <summary>
        /// Column of the current cell when the drag began, used to put the current cell back on a
        /// moved group row; -1 outside a drag.
        /// </summary>
        private int currentColumnIndex = -1;

        /// <summary>
        /// When false, only group rows can be dragged (see CanRowDrag).
        /// </summary>
        private bool allowDragDropChildRow = true;

        private bool allowChangeGroup = true;

        private bool displayGroupLine = false;

        /// <summary>
        /// Ticks every 200 ms while AllowDrop is true and calls ScrollView.
        /// </summary>
        private Timer scrollTimer = new Timer();

        public event EventHandler<ExpandCollapseChangingEventArgs> ExpandCollapseChanging;

        public event EventHandler<ExpandCollapseChangedEventArgs> ExpandCollapseChanged;

        public event EventHandler<DataGridViewCellMouseEventArgs> DropDownClicked;

        /// <summary>
        /// Raised before a drop moves any rows; setting Cancel leaves the rows where they are.
        /// </summary>
        public event EventHandler<DataGridViewRowDragDropingEventArgs> RowDragDroping;

        public event EventHandler<DataGridViewRowDragDroppedEventArgs> RowDragDropped;

        /// <summary>
        /// Raised when the drag gesture is recognised; setting Cancel prevents DoDragDrop from
        /// being called.
        /// </summary>
        public event EventHandler<CancelEventArgs> DragDropBegin;

        /// <summary>
        /// Raised after DoDragDrop returns, whether or not rows were moved.
        /// </summary>
        public event EventHandler DragDropEnd;

        /// <summary>
        /// Raised before the Delete key removes the selection; setting Cancel keeps the rows, but
        /// the key is still reported as handled.
        /// </summary>
        public event CancelEventHandler UserDeletingGroupRows;

        /// <summary>
        /// Raised after a Delete key pass, with the rows for which DeleteRow returned true.
        /// </summary>
        public event EventHandler<UserDeletedGroupRowsEventArgs> UserDeletedGroupRows;

        /// <summary>
        /// Replaces the row template so that new rows are GroupDataGridViewRow instances, which the
        /// casts throughout this class expect; the scroll timer is wired here but starts only when
        /// AllowDrop is set to true.
        /// </summary>
        public GroupDataGridView()
        {
            // Assigned through base because the RowTemplate property declared here has only a
            // getter.
            base.RowTemplate = new GroupDataGridViewRow();
            this.RowTemplate.Height = 27;
            this.groupTemplate = new GridGroup();
            this.scrollTimer.Tick += new System.EventHandler(this.OnScrollTimerTick);
            scrollTimer.Interval = 200;
        }

        /// <summary>
        /// Ties the scroll timer to drag support: setting true starts the 200 ms ticks and setting
        /// false stops them.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AllowDrop
        {
            get
            {
                return base.AllowDrop;
            }

            set
            {
                base.AllowDrop = value;
                if (value)
                {
                    this.scrollTimer.Start();
                }
                else
                {
                    this.scrollTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Hides the base property with a getter only, so callers cannot replace the
        /// GroupDataGridViewRow template.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewRow RowTemplate
        {
            get
            {
                return base.RowTemplate;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IGridGroup GroupTemplate
        {
            get
            {
                return groupTemplate;
            }

            set
            {
                groupTemplate = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataGridViewColumn GroupColumn
        {
            get
            {
                return groupColumn;
            }

            set
            {
                if (value != this.groupColumn)
                {
                    this.groupColumn = value;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataGridViewColumn DropDownColumn
        {
            get
            {
                return dropDownColumn;
            }

            set
            {
                if (value != this.dropDownColumn)
                {
                    this.dropDownColumn = value;
                }
            }
        }

        /// <summary>
        /// Changing this widens or narrows the icon hit area from the next click on; nothing is
        /// repainted.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int GroupIdentent
        {
            get
            {
                return this.groupIdentent;
            }

            set
            {
                if (value != this.groupIdentent)
                {
                    this.groupIdentent = value;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int LeafIdentent
        {
            get
            {
                return this.leafIdentent;
            }

            set
            {
                if (value != this.leafIdentent)
                {
                    this.leafIdentent = value;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int IconLeftMargin
        {
            get
            {
                return iconLeftMargin;
            }

            set
            {
                if (value != this.iconLeftMargin)
                {
                    this.iconLeftMargin = value;
                }
            }
        }

        /// <summary>
        /// Read on each mouse move and click to place the drop-down strip, so a change takes effect
        /// immediately for hit testing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DropDownWidth
        {
            get
            {
                return dropDownWidth;
            }

            set
            {
                if (value != this.dropDownWidth)
                {
                    this.dropDownWidth = value;
                }
            }
        }

        [Browsable(false)]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDragDropChildRow
        {
            get
            {
                return allowDragDropChildRow;
            }
            set
            {
                allowDragDropChildRow = value;
            }
        }

        [DefaultValue(true)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowChangeGroup
        {
            get
            {
                return allowChangeGroup;
            }

            set
            {
                allowChangeGroup = value;
            }
        }

        public bool DisplayGroupLine
        {
            get
            {
                return displayGroupLine;
            }
            set
            {
                // Invalidate makes the whole grid repaint with the new setting.
                displayGroupLine = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// return -1 if mouse position isn't on any row
        /// return row index if mouse position is valid
        /// </summary>
        private int MouseRowIndex
        {
            // Hit-tests the live cursor position. When the cursor is over empty space below the
            // last row, it maps to that last row, so that drops beneath the rows target the end.
            // For example, with 5 rows and the cursor in the blank area under them, it returns 4.
            get
            {
                Point mouseClientCoords = this.PointToClient(Control.MousePosition);
                DataGridView.HitTestInfo hittedTestInfo = this.HitTest(mouseClientCoords.X, mouseClientCoords.Y);
                int mouseRow = hittedTestInfo.RowIndex;

                if (hittedTestInfo.Type == DataGridViewHitTestType.None && this.RowCount > 0)
                {
                    Rectangle lastRowDispRect = this.GetRowDisplayRectangle(this.RowCount - 1, false);
                    if (mouseClientCoords.Y > lastRowDispRect.Bottom)
                    {
                        mouseRow = this.RowCount - 1;
                    }
                }

                return mouseRow;
            }
        }

        /// <summary>
        /// Returns the parent row of the given row.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public GroupDataGridViewRow GetParentRow(GroupDataGridViewRow row)
        {
            // A group row is its own parent. For a child row the method scans upward to the
            // nearest group row, relying on group rows preceding their children; a child with no
            // group row above it yields null.
            if (row == null)
            {
                return null;
            }

            if (row.IsgroupRow)
            {
                return row;
            }
            else
            {
                for (int i = row.Index - 1; i >= 0; i--)// find the front of the row corresponding to the parent group.
                {
                    if ((this.Rows[i] as GroupDataGridViewRow).IsgroupRow)
                    {
                        return this.Rows[i] as GroupDataGridViewRow;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Deletes the specified row. If it's a group row, then remove the group row and all his child rows. 
        /// Else, if is a child row, then remove the child row. Return value indicates whether the row is deleted or not.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool DeleteRow(GroupDataGridViewRow row)
        {
            // A null row counts as nothing to delete and returns true; a child row is removed only
            // if this grid holds it.
            if (row == null)
            {
                return true;
            }

            if (!row.IsgroupRow)
            {
                if (this.Rows.Contains(row))
                {
                    this.Rows.Remove(row);
                    return true;
                }

                return false;
            }
            else
            {
                // The group's extent runs from its own row up to the row before the next group
                // row, or to the last row; for rows G0, c1, c2, G3, deleting G0 gives groupEnd 2.
                int groupStart = row.Index;
                int groupEnd = row.Index;

                for (int i = groupStart + 1; i < this.RowCount; i++)
                {
                    if ((this.Rows[i] as GroupDataGridViewRow).IsgroupRow)
                    {
                        break;
                    }

                    groupEnd = i;
                }

                // remove the group rows
                for (int i = groupEnd; i >= groupStart; i--)
                {
                    this.Rows.RemoveAt(i);
                }

                return true;
            }
        }

        public override bool BeginEdit(bool selectAll)
        {
            // False only while OnCellMouseClick handles a click on an icon or a drop-down strip,
            // so those clicks never open an editor.
            if (!canMouseBeginEdit)
            {
                return false;
            }

            return base.BeginEdit(selectAll);
        }

        protected override void OnColumnSortModeChanged(DataGridViewColumnEventArgs e)
        {
            // Forces every column back to Programmatic whenever its sort mode changes, so a header
            // click never triggers the grid's automatic sort, which would reorder rows regardless
            // of their groups; the reassignment raises this event again, but the condition is then
            // false, so there is no loop.
            if (null != e && DataGridViewColumnSortMode.Programmatic != e.Column.SortMode)
            {
                e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }

            base.OnColumnSortModeChanged(e);
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            // Columns added later get the same Programmatic sort mode.
            if (null != e)
            {
                // force the sort mode to programmatic
                e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }

            base.OnColumnAdded(e);
        }

        protected void OnExpandCollpaseChanging(ExpandCollapseChangingEventArgs args)
        {
            if (null != this.ExpandCollapseChanging)
            {
                this.ExpandCollapseChanging(this, args);
            }
        }

        protected void OnExpandCollpaseChanged(ExpandCollapseChangedEventArgs args)
        {
            if (null != this.ExpandCollapseChanged)
            {
                this.ExpandCollapseChanged(this, args);
            }
        }

        protected void OnDropDownClicked(DataGridViewCellMouseEventArgs args)
        {
            if (null != this.DropDownClicked)
            {
                this.DropDownClicked(this, args);
            }
        }

        protected void OnRowDragDroping(DataGridViewRowDragDropingEventArgs args)
        {
            if (null != this.RowDragDroping)
            {
                this.RowDragDroping(this, args);
            }
        }

        protected void OnRowDragDropped(DataGridViewRowDragDroppedEventArgs args)
        {
            if (null != this.RowDragDropped)
            {
                this.RowDragDropped(this, args);
            }
        }

        protected void OnDragDropBegin(CancelEventArgs args)
        {
            if (null != this.DragDropBegin)
            {
                this.DragDropBegin(this, args);
            }
        }

        protected void OnDragDropEnd(EventArgs args)
        {
            if (null != this.DragDropEnd)
            {
                this.DragDropEnd(this, args);
            }
        }

        /// <summary>
        /// After the base painting, and only while a drag is running with the left button held,
        /// draws a 2-pixel line across the target row's displayed rectangle: at its top for an
        /// insert before, at its bottom for an insert after, inset by 2 pixels on each side. The
        /// target is recomputed from the current mouse position instead of read from
        /// lastRelativeRow.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (e == null)
            {
                return;
            }

            if (this.AllowDrop && this.beingDrag && MouseButtons.Left == Control.MouseButtons)
            {
                GroupDataGridViewRow relativeRow;
                bool insertBefore;
                this.GetInsertPos(out relativeRow, out insertBefore);

                if (relativeRow == null)
                {
                    return;
                }

                Rectangle rectInsertAt = this.GetRowDisplayRectangle(relativeRow.Index, true);
                Point leftPoint = new Point(rectInsertAt.Left + 2, insertBefore ? rectInsertAt.Top : rectInsertAt.Bottom);
                Point rightPoint = new Point(rectInsertAt.Right - 2, insertBefore ? rectInsertAt.Top : rectInsertAt.Bottom);
                using (Pen bluePen = new Pen(Color.Black, 2))
                {
                    bluePen.StartCap = System.Drawing.Drawing2D.LineCap.SquareAnchor;
                    bluePen.EndCap = System.Drawing.Drawing2D.LineCap.SquareAnchor;
                    e.Graphics.DrawLine(bluePen, leftPoint, rightPoint);
                }
            }
        }

        /// <summary>
        /// On a left press with AllowDrop set, records the pressed row as the drag candidate if
        /// CanRowDrag accepts it, which needs Ctrl; in every other case the state is cleared, so a
        /// candidate from an earlier press cannot start a drag.
        /// </summary>
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDown(e);

            if (e != null && this.AllowDrop && MouseButtons.Left == e.Button)
            {
                if (e.RowIndex >= 0 && e.RowIndex < this.RowCount)
                {
                    GroupDataGridViewRow row = this.Rows[e.RowIndex] as GroupDataGridViewRow;

                    if (this.CanRowDrag(row))
                    {
                        Size dragSize = SystemInformation.DragSize;
                        // For example, a 4x4 DragSize and a press at cell-relative (100, 10) give
                        // the box (98, 8, 4, 4).
                        this.dragBoxFromMouseDown = new Rectangle(
                                                new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)),
                                                dragSize);
                        this.dragRow = row;
                    }
                    else// remove the old value
                    {
                        this.dragBoxFromMouseDown = Rectangle.Empty;
                        this.dragRow = null;
                    }
                }
                else// remove the old value
                {
                    this.dragBoxFromMouseDown = Rectangle.Empty;
                    this.dragRow = null;
                }
            }
        }

        protected override void OnCellMouseMove(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseMove(e);

            // cell being hitted
            if (null != e
                && e.RowIndex >= 0
                && e.ColumnIndex >= 0
                && !this[e.ColumnIndex, e.RowIndex].ReadOnly
                && null != this.dropDownColumn
                && e.ColumnIndex == this.dropDownColumn.Index)
            {
                GroupDataGridViewRow row = (GroupDataGridViewRow)this.Rows[e.RowIndex];
                if (row.IsgroupRow)
                {
                    // With a cell width of 100 and dropDownWidth 18, X >= 82 makes this cell the
                    // hovered one; any other X yields the sentinel.
                    int cellWidthWithoubtBorder = this[e.ColumnIndex, e.RowIndex].Size.Width;
                    Point newValue = e.X >= cellWidthWithoubtBorder - this.dropDownWidth ?
                        new Point(e.ColumnIndex, e.RowIndex) : new Point(-2, -2);

                    // only hitted cell changed
                    if (newValue != this.lastHittedDropDownCellAddress)
                    {
                        this.lastHittedDropDownCellAddress = newValue;
                        this.InvalidateCell(e.ColumnIndex, e.RowIndex);
                    }
                }
            }

            // A drag begins only when all of these hold: the left button is down, the pointer is
            // over the recorded dragRow, no cell is being edited, the current row is that same
            // draggable row, and the pointer has moved outside the drag box.
            if (null != e && this.AllowDrop && (e.Button & MouseButtons.Left) == MouseButtons.Left
                && e.RowIndex > -1 && null != this.dragRow && e.RowIndex == this.dragRow.Index
                && !this.IsCurrentCellInEditMode
                && null != this.CurrentRow && this.CanRowDrag(this.CurrentRow as GroupDataGridViewRow)
                && e.RowIndex == this.CurrentRow.Index
                && this.dragBoxFromMouseDown != Rectangle.Empty && !this.dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                // fire the drag drop begin event
                CancelEventArgs args = new CancelEventArgs();
                this.OnDragDropBegin(args);
                if (args.Cancel)
                {
                    return;
                }

                // DoDragDrop blocks until the drop or cancellation ends. beingDrag is set around
                // it so that feedback, painting, dropping and timer scrolling act during the drag,
                // and the state is reset afterward.
                this.beingDrag = true;
                // CurrentCell cannot be null here, because the condition above requires a non-null
                // CurrentRow.
                this.currentColumnIndex = this.CurrentCell.ColumnIndex;
                this.DoDragDrop(this.Rows[e.RowIndex], DragDropEffects.Move);
                this.currentColumnIndex = -1;
                this.beingDrag = false;
                this.dragBoxFromMouseDown = Rectangle.Empty;
                this.dragRow = null;

                // Passing null clears the remembered target; if a target had been shown, the
                // resulting Invalidate erases the insertion line.
                this.UpdateRelativeRow(null, false);
                this.OnDragDropEnd(EventArgs.Empty);
            }
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            // Accepts the drag over the grid whenever AllowDrop is set; the source offers only
            // Move.
            if (null != drgevent && this.AllowDrop)
            {
                drgevent.Effect = DragDropEffects.Copy | DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Called repeatedly in the drag source while the drag runs. It recomputes the target,
        /// repaints when the target changes, and shows the NoMove cursor wherever GetInsertPos
        /// finds no valid position.
        /// </summary>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
        {
            base.OnGiveFeedback(gfbevent);
            if (null != gfbevent && this.AllowDrop)
            {
                GroupDataGridViewRow relativeRow;
                bool insertBefore;
                this.GetInsertPos(out relativeRow, out insertBefore);
                this.UpdateRelativeRow(relativeRow, insertBefore);

                if (relativeRow == null)
                {
                    gfbevent.UseDefaultCursors = false;
                    Cursor.Current = NoMove;
                }
            }
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);

            // Only drops that come from this grid's own drag are handled; other drops get just the
            // base behaviour.
            if (!this.beingDrag)
            {
                return;
            }

            int mouseRow = this.MouseRowIndex;
            if (mouseRow < 0)
            {
                return;
            }

            GroupDataGridViewRow relativeRow;
            bool insertBefore;
            // The target is recomputed at drop time, so it matches the line last painted at this
            // mouse position.
            this.GetInsertPos(out relativeRow, out insertBefore);
            if (relativeRow == null)
            {
                return;
            }

            int insertAt = -1;
            if (this.dragRow.IsgroupRow)
            {
                DataGridViewRowDragDropingEventArgs eventArgs = new DataGridViewRowDragDropingEventArgs(
                        this.dragRow, relativeRow, insertBefore);
                this.OnRowDragDroping(eventArgs);

                if (eventArgs.Cancel)
                {
                    return;
                }

                // Collects every row, from the dragged group row to the end of the grid, whose
                // Group is the same object as the dragged row's.
                List<GroupDataGridViewRow> rows = new List<GroupDataGridViewRow>();
                GroupDataGridViewRow currentRow = null;
                for (int i = this.dragRow.Index; i < this.RowCount; i++)
                {
                    currentRow = this.Rows[i] as GroupDataGridViewRow;
                    if (currentRow.Group == this.dragRow.Group)
                    {
                        rows.Add(currentRow);
                    }
                }

                // GetInsertPos never returns a target in the dragged group, so this current cell
                // stays valid while the group's rows are removed.
                this.CurrentCell = relativeRow.Cells[0]; // shift the current cell to the first column of the row, otherwise the program will crash!

                foreach (GroupDataGridViewRow row in rows)
                {
                    this.Rows.Remove(row);
                }

                // The index is read after the removal, so it reflects the shift. For example, with
                // G0, c1, c2, G3, c4, c5, dropping G0 below c5 moves c5 from index 5 to 2,
                // insertAt becomes 3, and the result is G3, c4, c5, G0, c1, c2.
                insertAt = insertBefore ? relativeRow.Index : relativeRow.Index + 1;
                insertAt = insertAt < 0 ? 0 : insertAt;

                this.Rows.InsertRange(insertAt, rows.ToArray());
                rows.Clear();

                // Puts the current cell on the moved group row in the column that was current when
                // the drag began.
                this.CurrentCell = this.Rows[insertAt].Cells[this.currentColumnIndex];

                DataGridViewRowDragDroppedEventArgs args = new DataGridViewRowDragDroppedEventArgs(
                        this.dragRow, relativeRow, insertBefore);
                this.OnRowDragDropped(args);
            }
            else// drag a child row
            {
                DataGridViewRowDragDropingEventArgs eventArgs = new DataGridViewRowDragDropingEventArgs(
                        this.dragRow, relativeRow, insertBefore);
                this.OnRowDragDroping(eventArgs);

                if (eventArgs.Cancel)
                {
                    return;
                }

                // The new group is the one of the row just above the target when inserting before
                // it; otherwise it is the target's own group, which is the header's group when the
                // drop lands after a group row. Insert-before happens only over child rows
                // (GetInsertPos forces after on group rows), so the row above exists.
                IGridGroup group = insertBefore ?
                    (this.Rows[relativeRow.Index - 1] as GroupDataGridViewRow).Group : relativeRow.Group;

                this.Rows.Remove(this.dragRow);
                // The index is read after the removal; if the dragged row lay above the target,
                // the target's index has already dropped by one.
                insertAt = insertBefore ? relativeRow.Index : relativeRow.Index + 1;
                // The moved row takes the visibility of its new group, so a row dropped into a
                // collapsed group stays hidden, and only a visible row is made current.
                this.dragRow.Visible = group.Expanded;
                this.dragRow.Group = group;

                this.Rows.Insert(insertAt, this.dragRow);
                if (this.dragRow.Visible)
                {
                    this.CurrentCell = this.dragRow.Cells[0];
                }

                DataGridViewRowDragDroppedEventArgs args = new DataGridViewRowDragDroppedEventArgs(
                                this.dragRow, relativeRow, insertBefore);
                this.OnRowDragDropped(args);
            }
        }

        /// <summary>
        /// If the grid manage selections with 'DataBound SelectionManager', the cell which user just leaved maybe 
        ///  the datatbound cell, if the data bound cell is sorting, the cell "object" maybe invalid, and exception is thrown.
        /// For that reason, I reander the before hitted cell , however, the position of sequence is syncroized in data bound cell.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnCellMouseLeave(DataGridViewCellEventArgs e)
        {
            // Leaving an editable drop-down cell of a group row resets the hover address to the
            // sentinel and repaints that cell.
            base.OnCellMouseLeave(e);

            // cell being hitted
            if (null != e
                && e.RowIndex >= 0
                && e.ColumnIndex >= 0
                && !this[e.ColumnIndex, e.RowIndex].ReadOnly
                && null != this.dropDownColumn
                && e.ColumnIndex == this.dropDownColumn.Index)
            {
                GroupDataGridViewRow row = (GroupDataGridViewRow)this.Rows[e.RowIndex];
                if (row.IsgroupRow)
                {
                    Point newValue = new Point(-2, -2);
                    // only hitted cell changed
                    if (newValue != this.lastHittedDropDownCellAddress)
                    {
                        this.lastHittedDropDownCellAddress = newValue;
                        this.InvalidateCell(e.ColumnIndex, e.RowIndex);
                    }
                }
            }
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Header and row-header clicks (negative indices) get just the base handling.
            if (null == e || e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                base.OnCellMouseClick(e);
                return;
            }

            // Both hit tests are worked out before base.OnCellMouseClick runs, from the row and
            // cell as they were when clicked.
            GroupDataGridViewRow row = (GroupDataGridViewRow)this.Rows[e.RowIndex];
            int cellWidthWithoubtBorder = this[e.ColumnIndex, e.RowIndex].Size.Width;
            bool dropDownHit = row.IsgroupRow
                                && null != this.dropDownColumn
                                && e.ColumnIndex == this.dropDownColumn.Index
                                && e.X >= cellWidthWithoubtBorder - this.dropDownWidth;
            bool iconHit = null != this.groupColumn
                            && e.ColumnIndex == this.groupColumn.Index
                            && e.X <= this.groupIdentent;

            try
            {
                // Blocks BeginEdit for the base click handling when the click is on the icon or
                // the drop-down strip.
                this.canMouseBeginEdit = !dropDownHit && !iconHit;
                base.OnCellMouseClick(e);

                // The base handling or its handlers may have removed the row, moved it or removed
                // columns; in any of those cases the click is dropped.
                if (null == row.DataGridView)
                {
                    return;
                }

                if (e.RowIndex != row.Index || e.ColumnIndex >= this.ColumnCount)
                {
                    return;
                }

                // Drop-down and expand/collapse actions apply only to left clicks on group rows.
                if (!row.IsgroupRow || MouseButtons.Left != e.Button)
                {
                    return;
                }

                if (dropDownHit && !this[e.ColumnIndex, row.Index].ReadOnly)
                {
                    this.OnDropDownClicked(e);
                }

                // Both the coarse icon area test and the row's own IsiconHit check must pass.
                if (iconHit && row.IsiconHit(e))
                {
                    bool changeCurrentCell = false;
                    int curCellColIndex = -1;
                    // Before the toggle, finds whether the current cell sits in a child of this
                    // group while the group is expanded, that is, whether it is about to be
                    // collapsed out of view.
                    this.GetCurrentHiddingCell(row.Index, ref changeCurrentCell, ref curCellColIndex);

                    ExpandCollapseChangingEventArgs eventArgs = new ExpandCollapseChangingEventArgs(row.Index, !row.Group.Expanded);
                    this.OnExpandCollpaseChanging(eventArgs);
                    if (!eventArgs.Cancel)
                    {
                        // The toggle runs only if no ExpandCollapseChanging handler set Cancel;
                        // the Changed event then reports the new state.
                        row.Group.Expanded = !row.Group.Expanded;
                        this.OnExpandCollpaseChanged(new ExpandCollapseChangedEventArgs(row.Index, row.Group.Expanded));

                        if (changeCurrentCell)
                        {
                            // Moves the current cell onto the group row, keeping the column it had
                            // in the child row.
                            this.CurrentCell = this[curCellColIndex, row.Index];// force the child row to be invisible.
                        }
                    }
                }
            }
            finally
            {
                // Runs even if a handler throws, so that later clicks can start editing again.
                this.canMouseBeginEdit = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is released only on explicit disposal, through StopTimer.
            if (disposing)
            {
                this.StopTimer();
            }

            base.Dispose(disposing);
        }

        protected virtual void OnUserDeletingGroupRows(CancelEventArgs e)
        {
            if (null != this.UserDeletingGroupRows)
            {
                this.UserDeletingGroupRows(this, e);
            }
        }

        protected virtual void OnUserDeletedGroupRows(UserDeletedGroupRowsEventArgs e)
        {
            if (this.UserDeletedGroupRows != null)
            {
                this.UserDeletedGroupRows(this, e);
            }
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            // Delete is handled entirely by ProcessDeleteKeyInternal, so the base grid's own row
            // deletion never runs for it.
            Keys keyCode = e.KeyCode;

            if (keyCode == Keys.Delete)
            {
                return ProcessDeleteKeyInternal();
            }// delete

            return base.ProcessDataGridViewKey(e);
        }

        private bool ProcessDeleteKeyInternal()
        {
            // When CheckProcessDeleteKey returns false, the key is reported unhandled.
            if (!CheckProcessDeleteKey())
            {
                return false;
            }

            DataGridViewSelectedRowCollection rows = SelectedRows;
            int rowCount = rows.Count;

            if (rowCount <= 0)
            {
                return false;
            }

            CancelEventArgs e = new CancelEventArgs(false);

            this.OnUserDeletingGroupRows(e);

            bool isCanceled = e.Cancel;

            // A cancelled delete still returns true, so the key counts as processed and nothing is
            // removed.
            if (isCanceled)
            {
                return true;
            }

            List<GroupDataGridViewRow> deletedRows = new List<GroupDataGridViewRow>();

            GroupDataGridViewRow row;

            foreach (DataGridViewRow r in rows)
            {
                row = r as GroupDataGridViewRow;

                // The Contains check skips rows already removed as part of a group deleted earlier
                // in this loop; for example, if group row G0 and its child c1 are both selected
                // and G0 comes first, c1 is already gone when its turn comes.
                if (Rows.Contains(row))
                {
                    if (DeleteRow(row))
                    {
                        deletedRows.Add(row);
                    }
                }
            }

            // Raised even when no row was deleted, with an empty list.
            OnUserDeletedGroupRows(new UserDeletedGroupRowsEventArgs(deletedRows));

            return true;
        }

        /// <summary>
        /// get the first cell which is not hidden under the given row.
        /// </summary>
        /// <param name="groupRowIndex"></param>
        private void GetCurrentHiddingCell(int groupRowIndex, ref bool changeCurrentCell, ref int curCellColIndex)
        {
            // Runs only when the group is expanded, so that the click will collapse it, and a
            // current cell exists. The scan covers this group's children up to the next group row;
            // only a current cell among them sets the out values, which otherwise keep the
            // caller's defaults.
            GroupDataGridViewRow row = (GroupDataGridViewRow)this.Rows[groupRowIndex];
            if (row.Group.Expanded && null != this.CurrentCell)
            {
                for (int curRowIndex = groupRowIndex + 1; curRowIndex < this.RowCount; curRowIndex++)
                {
                    GroupDataGridViewRow curRow = this.Rows[curRowIndex] as GroupDataGridViewRow;
                    if (curRow.IsgroupRow)// another group is hitted, the loop ends
                    {
                        return;
                    }
                    if (curRowIndex == this.CurrentCell.RowIndex)
                    {
                        changeCurrentCell = true;
                        curCellColIndex = this.CurrentCell.ColumnIndex;
                        return;
                    }
                }
            }
        }

        private void UpdateRelativeRow(GroupDataGridViewRow relativeRow, bool insertBefore)
        {
            // Compares by reference and side, so repeated feedback calls with the same target
            // cause no repaint.
            bool refreshRequired = (relativeRow != this.lastRelativeRow || insertBefore != this.lastInsertBefore);
            this.lastRelativeRow = relativeRow;
            this.lastInsertBefore = insertBefore;
            if (refreshRequired)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Returns (null, false) whenever there is no valid drop position: no drag candidate, no
        /// row under the mouse, the mouse on the dragged row itself, or a drop that would leave the
        /// order unchanged.
        /// </summary>
        private void GetInsertPos(out GroupDataGridViewRow relativeRow, out bool insertBefore)
        {
            relativeRow = null;
            insertBefore = false;

            if (null == this.dragRow)
            {
                return;
            }

            int mouseRow = this.MouseRowIndex;
            if (mouseRow < 0)
            {
                return;
            }

            GroupDataGridViewRow mouseAtRow = this.Rows[mouseRow] as GroupDataGridViewRow;
            if (this.dragRow.Index == mouseAtRow.Index)
            {
                return;
            }

            Rectangle mouseAtRowRect = this.GetRowDisplayRectangle(mouseAtRow.Index, true);
            Point mouseClientCoords = this.PointToClient(Control.MousePosition);

            if (this.dragRow.IsgroupRow)// insert group rows.
            {
                GroupDataGridViewRow lastRow = null;

                if (mouseAtRow.IsgroupRow)
                {
                    // The midpoint splits the row; with Top 40 and Bottom 67 the midpoint is 53,
                    // so Y 50 means before and Y 60 means after.
                    insertBefore = (mouseClientCoords.Y < (mouseAtRowRect.Top + mouseAtRowRect.Bottom) / 2) ? true : false;
                }
                else
                {
                    // Over a child row a dragged group always goes after the group that row
                    // belongs to, never between its children.
                    insertBefore = false;
                }

                relativeRow = mouseAtRow;
                if (!insertBefore)
                {
                    // locate the last row in current group.
                    for (int i = this.RowCount - 1; i >= mouseAtRow.Index; i--)
                    {
                        lastRow = this.Rows[i] as GroupDataGridViewRow;
                        if (lastRow.Group == mouseAtRow.Group)
                        {
                            relativeRow = lastRow;
                            break;
                        }
                    }
                }

                if (insertBefore)
                {
                    // The && binds tighter than ||: the target is rejected when it belongs to the
                    // dragged group, or when the row above it does, because inserting there would
                    // not change the order.
                    if (relativeRow.Group == dragRow.Group || relativeRow.Index > 0
                        && (this.Rows[relativeRow.Index - 1] as GroupDataGridViewRow).Group == dragRow.Group)
                    {
                        relativeRow = null;
                        insertBefore = false;
                    }
                }
                else
                {
                    // The same test applies after the target: the target is rejected when it
                    // belongs to the dragged group or when the row below it does.
                    if (relativeRow.Group == dragRow.Group || relativeRow.Index < this.RowCount - 1
                        && (this.Rows[relativeRow.Index + 1] as GroupDataGridViewRow).Group == dragRow.Group)
                    {
                        relativeRow = null;
                        insertBefore = false;
                    }
                }
            }
            else// insert child rows.
            {
                relativeRow = mouseAtRow;
                insertBefore = (mouseClientCoords.Y < (mouseAtRowRect.Top + mouseAtRowRect.Bottom) / 2) ? true : false;

                // A child row is never placed above a group header; over a group row it goes
                // directly after the header, into that group.
                if (mouseAtRow.IsgroupRow)
                {
                    insertBefore = false;
                }
                if (this.dragRow == relativeRow)
                {
                    relativeRow = null;
                    insertBefore = false;
                }
                else
                {
                    if (insertBefore)
                    {
                        // Dropping before the row directly below the dragged row is a no-op; for
                        // example, a child at index 4 over the upper half of row 5 yields no
                        // target.
                        if (this.dragRow.Index + 1 == relativeRow.Index)
                        {
                            relativeRow = null;
                            insertBefore = false;
                        }
                    }
                    else
                    {
                        // Likewise, dropping after the row directly above the dragged row is a
                        // no-op.
                        if (relativeRow.Index + 1 == this.dragRow.Index)
                        {
                            relativeRow = null;
                            insertBefore = false;
                        }
                    }
                }
            }
        }

        private bool CanRowDrag(GroupDataGridViewRow row)
        {
            if (null == row)
            {
                return false;
            }

            // Ctrl must be the only modifier, since this is an equality test, so Ctrl+Shift does
            // not start a drag. Group rows are always draggable, while child rows also need
            // AllowDragDropChildRow.
            return Keys.Control == Control.ModifierKeys && (row.IsgroupRow || (!row.IsgroupRow && this.allowDragDropChildRow));
        }

        private void ScrollView()
        {

            // Runs on each timer tick but acts only during a drag; each tick scrolls by at most
            // one visible row.
            if (this.AllowDrop && this.beingDrag)
            {
                //Visableable rect for cells
                Rectangle visableRect = new Rectangle(
                    this.RowHeadersVisible ? this.RowHeadersWidth : 0,
                    this.ColumnHeadersVisible ? this.ColumnHeadersHeight : 0,
                    this.Width - (this.RowHeadersVisible ? this.RowHeadersWidth : 0) -
                    (this.VerticalScrollBar.Visible ? this.VerticalScrollBar.Width : 0),
                    this.Height - (this.ColumnHeadersVisible ? this.ColumnHeadersHeight : 0) - (this.HorizontalScrollBar.Visible ? this.HorizontalScrollBar.Height : 0));
                int curPos = this.FirstDisplayedScrollingRowIndex;
                bool needScrolled = false;

                Point mouseClientCoords = this.PointToClient(Control.MousePosition);
                // Y becomes relative to the top of the cell area; for example, with a 23-pixel
                // header, client Y 30 becomes 7, which is within the top 15 pixels, so the view
                // scrolls up.
                mouseClientCoords.Y = mouseClientCoords.Y - (this.ColumnHeadersVisible ? this.ColumnHeadersHeight : 0);
                if (mouseClientCoords.Y >= 0 && mouseClientCoords.Y <= 15)
                {
                    curPos = this.Rows.GetPreviousRow(curPos, DataGridViewElementStates.Visible);
                    needScrolled = true;
                }
                else if (mouseClientCoords.Y <= visableRect.Height && mouseClientCoords.Y >= visableRect.Height - 15)
                {
                    curPos = this.Rows.GetNextRow(curPos, DataGridViewElementStates.Visible);
                    needScrolled = true;
                }

                // GetPreviousRow and GetNextRow return -1 when no visible row exists in that
                // direction, so the range check stops scrolling at either end.
                if (needScrolled && curPos >= 0 && curPos <= this.RowCount - 1)
                {
                    this.FirstDisplayedScrollingRowIndex = curPos;
                    this.Invalidate();
                }
            }
        }

        private void OnScrollTimerTick(object sender, EventArgs e)
        {
            this.ScrollView();
        }

        /// <summary>
        /// Unhooks, stops and disposes the timer, then nulls the field, so a second call does
        /// nothing.
        /// </summary>
        private void StopTimer()
        {
            if (null != this.scrollTimer)
            {
                scrollTimer.Tick -= this.OnScrollTimerTick;
                this.scrollTimer.Stop();
                this.scrollTimer.Dispose();
                this.scrollTimer = null;
            }
        }
        /// <summary>
        /// Static, so one cursor, created from the resource by CommonHelper.CreateCursor, is shared
        /// by every grid and shown over positions where a drop is not allowed.
        /// </summary>
        private static Cursor NoMove = CommonHelper.CreateCursor(Quavito.Hematology.PublicControls.Properties.Resources.NoMove);
    }
}
