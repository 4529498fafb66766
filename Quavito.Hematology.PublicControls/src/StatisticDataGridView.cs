using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// Shows a tree of StatisticDataGridViewRow nodes as flat grid rows. Each node sits directly
    /// after its parent or after its previous sibling's last descendant. A hidden root row owns the
    /// top-level nodes. Databinding and virtual mode are refused, so rows come in only through
    /// Nodes.
    /// </summary>
    public class StatisticDataGridView : MRDataGridView
    {       
        /// <summary>
        /// Never placed in Rows itself. Its Nodes collection holds the top-level nodes.
        /// </summary>
        private StatisticDataGridViewRow root;

        public StatisticDataGridView()
        {
            // The template height also applies to every added row, because OnRowsAdded copies it
            // onto each one.
            RowTemplate = new StatisticDataGridViewRow();
            RowTemplate.Height = 27;
            // User adding and deleting stay off. Delete is handled by ProcessDataGridViewKey
            // instead.
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;           
            root = new StatisticDataGridViewRow(this);
            // IsRoot keeps UnSiteNode from removing this row from Rows while it still unsites the
            // row's children.
            root.IsRoot = true;
            Rows.CollectionChanged += delegate { };
        }

        /// <summary>
        /// 点击StatisticDataGridView的某个StatisticDataGridViewRow的颜色框发生的的事件.
        /// </summary>
        public event EventHandler<DataGridViewCellMouseEventArgs> ColorBlockMouseClick;

        /// <summary>
        /// 双击StatisticDataGridView的某个StatisticDataGridViewRow的颜色框发生的的事件.
        /// </summary>
        public event EventHandler<DataGridViewCellMouseEventArgs> ColorBlockMouseDoubleClick;

        /// <summary>
        /// 删除前发生的事件.
        /// </summary>
        public event EventHandler<StatisticDataGridViewRowCancelEventArgs>
            UserDeletingStatisticRow;

        /// <summary>
        /// 行被删除是发生的事件.
        /// </summary>
        public event EventHandler<StatisticDataGridViewRowEventArgs>
            UserDeletedStatisticRow;

        /// <summary>
        /// Gets or sets a value indicating whether the user can add rows by editing the last row in the tree view.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool AllowUserToAddRows
        {
            get
            {
                return base.AllowUserToAddRows;
            }
            set
            {
                base.AllowUserToAddRows = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user can remove rows in the TreeGridView, except the last row.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool AllowUserToDeleteRows
        {
            get
            {
                return base.AllowUserToDeleteRows;
            }
            set
            {
                base.AllowUserToDeleteRows = value;
            }
        }

        /// <summary>
        /// Gets or sets the source of the data that the control displays. Not meaningful in this control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new object DataSource
        {
            get
            {
                // Always null; the setter always throws NotSupportedException.
                return null;
            }
            set
            {
                throw new NotSupportedException("The TreeGridView does not support databinding");
            }
        }

        /// <summary>
        /// Gets or sets the list of data source names that the TreeGridView control contains. Not meaningful in this control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new object DataMember
        {
            get
            {
                return null;
            }
            set
            {
                throw new NotSupportedException("The TreeGridView does not support databinding");
            }
        }

        /// <summary>
        /// Gets a collection that contains all the rows (the property <see cref="DataGridViewRow"/> objects) in the TreeGridView control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewRowCollection Rows
        {
            get
            {
                return base.Rows;
            }
        }

        /// <summary>
        /// Gets a value indicating whether virtual mode is enabled. Not meaningful in this control.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool VirtualMode
        {
            get
            {
                // Always false; the setter always throws NotSupportedException.
                return false;
            }
            set
            {
                throw new NotSupportedException("The TreeGridView does not support virtual mode");
            }
        }
        /// <summary>
        /// Gets or sets the template used for creating new rows.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewRow RowTemplate
        {
            get
            {
                return base.RowTemplate;
            }
            set
            {
                base.RowTemplate = value;
            }
        }

        /// <summary>
        /// Gets the collection of nodes in the TreeGridView. Each node corresponds to one row (cast as a <see cref="StatisticDataGridViewRow"/>).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("The collection of root nodes in the treelist.")]
        [Category("Data")]
        public StatisticDataGridViewRowCollection Nodes
        {
            get
            {
                return root.Nodes;
            }
        }

        /// <summary>
        /// Gets the current node. You get this by getting node at <see cref="DataGridView.CurrentRow"/>.
        /// </summary>
        public new StatisticDataGridViewRow CurrentRow
        {
            get
            {
                // Null when there is no current row or it is not a StatisticDataGridViewRow.
                return base.CurrentRow as StatisticDataGridViewRow;
            }
        }

        /// <summary>
        /// Gets the current node. You get this by getting node at <see cref="DataGridView.CurrentRow"/>.
        /// </summary>
        public StatisticDataGridViewRow CurrentNode
        {
            get
            {
                return CurrentRow;
            }
        }

        /// <summary>
        /// Returns the number of root nodes.
        /// </summary>
        public new int RowCount
        {
            // Counts top-level nodes only, so it can be smaller than Rows.Count, which also holds
            // children.
            get
            {
                return Nodes.Count;
            }
            // Appends that many empty nodes rather than setting the count. For example, setting 3
            // on a grid with 2 nodes leaves 5. Zero or a negative value adds nothing.
            set
            {
                for (int i = 0; i < value; i++)
                {
                    Nodes.Add(new StatisticDataGridViewRow());
                }
            }
        }

        /// <summary>
        /// Returns the TreeGridNode for the given DataGridViewRow
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public static StatisticDataGridViewRow GetNodeForRow(DataGridViewRow row)
        {
            // Null for rows of any other type.
            return row as StatisticDataGridViewRow;
        }

        /// <summary>
        /// Returns the TreeGridNode for the given DataGridViewRow
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        [Description("Returns the TreeGridNode for the given DataGridViewRow")]
        public StatisticDataGridViewRow GetNodeForRow(int index)
        {
            // The index is into the flat Rows, not into Nodes. An index out of range throws.
            return GetNodeForRow(base.Rows[index]);
        }

        /// <summary>
        /// Cleared only while base mouse and enter handling runs, so any edit started then is
        /// refused. It is set back to true afterwards.
        /// </summary>
        private bool canMouseBeginEdit = true;

        /// <summary>
        /// Starts Edit mode for the current cell.
        /// </summary>
        /// <param name="selectAll">true to select all of the cell's content; otherwise, false.</param>
        /// <returns>true if the cell is already in edit mode or edit mode starts successfully; otherwise, false.</returns>
        public override bool BeginEdit(bool selectAll)
        {
            if (!canMouseBeginEdit)
            {
                return false;
            }
            return base.BeginEdit(selectAll);
        }

        /// <summary>
        /// Removes a node and all of its children from the Table.
        /// </summary>
        /// <param name="node"></param>
        internal virtual void UnSiteNode(StatisticDataGridViewRow node)
        {
            // Children are removed before their parent. A node that is not sited is skipped
            // together with its children.
            if (node.IsSited || node.IsRoot)
            {
                foreach (StatisticDataGridViewRow child in node.Nodes)
                {
                    UnSiteNode(child);
                }
                if (!node.IsRoot)
                {
                    Rows.Remove(node);
                    // UnSited is marked only after the row has left Rows.
                    node.UnSited();

                }
            }
        }

        /// <summary>
        /// Inserts a node and all of its children into the Table.
        /// </summary>
        /// <param name="node"></param>
        internal virtual void SiteNode(StatisticDataGridViewRow node)
        {
            // Finds the flat index for the node, then sites its children after it. The anchor is
            // the previous sibling, or the parent for a first child. A first top-level node goes
            // to index 0.
            int index = -1;
            node.Grid = this;
            StatisticDataGridViewRow previousNode;
            if (node.Parent != null && !node.Parent.IsRoot)
            {
                if (node.Index > 0)
                {
                    previousNode = node.Parent.Nodes[node.Index - 1];
                }
                else
                {
                    previousNode = node.Parent;
                }
            }
            else if (node.Index > 0)
            {
                previousNode = node.Parent.Nodes[node.Index - 1];
            }
            else
            {
                previousNode = null;
            }
            if (previousNode != null)
            {
                // Walks forward past the anchor's deeper descendants. For example, with the anchor
                // at row 4, its children at rows 5 and 6, and a shallower row at 7, the walk stops
                // at 7 and the node is inserted there. Reaching the last row stops the walk, and
                // the node is placed after it.
                while (previousNode.Level >= node.Level)
                {
                    if (previousNode.RowIndex >= Rows.Count - 1)
                    {
                        break;
                    }
                    previousNode = Rows[previousNode.RowIndex + 1] as StatisticDataGridViewRow;
                }
                // A first child goes straight below its parent, since the parent's level is lower
                // and the walk never moves.
                if (previousNode == node.Parent)
                {
                    index = previousNode.RowIndex + 1;
                }
                else if (previousNode.Level < node.Level)
                {
                    index = previousNode.RowIndex;
                }
                else
                {
                    index = previousNode.RowIndex + 1;
                }
            }
            else
            {
                index = 0;
            }

            // The node is sited before its children, so each child finds its parent or previous
            // sibling already in Rows.
            SiteNode(node, index);
            foreach (StatisticDataGridViewRow child in node.Nodes)
            {
                SiteNode(child);
            }
        }

        /// <summary>
        /// Inserts a single node into the Table at the specified index.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="index"></param>
        internal virtual void SiteNode(StatisticDataGridViewRow node, int index)
        {
            // An index at or past the end appends.
            if (index < Rows.Count)
            {
                Rows.Insert(index, node);
            }
            else
            {
                Rows.Add(node);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:ColumnAdded"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:DataGridViewColumnEventArgs"></see> that contains the event data.</param>
        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            if (e != null)
            {
                // Sorting any column would reorder the flat rows and separate children from their
                // parents.
                e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            base.OnColumnAdded(e);
        }

        /// <summary>
        /// Raises the <see cref="E:RowsAdded"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:DataGridViewRowsAddedEventArgs"></see> that contains the event data.</param>
        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            base.OnRowsAdded(e);
            if (e != null)
            {
                // Every added row is marked sited, and rows of other types are skipped.
                for (int i = e.RowCount - 1; i >= 0; i--)
                {
                    StatisticDataGridViewRow addedRow = Rows[e.RowIndex + i] as StatisticDataGridViewRow;
                    if (addedRow != null)
                    {
                        addedRow.Sited();
                        addedRow.Height = RowTemplate.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Raise the ColorBlockMouseClick Event.
        /// </summary>
        /// <param name="e">The EventArgs corresponding to the event.</param>
        protected virtual void OnColorBlockMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (ColorBlockMouseClick != null)
            {
                ColorBlockMouseClick(this, e);
            }
        }

        /// <summary>
        /// Raise the ColorBlockMouseDoubleClick Event.
        /// </summary>
        /// <param name="e">The EventArgs corresponding to the event.</param>
        protected virtual void OnColorBlockMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            if (ColorBlockMouseDoubleClick != null)
            {
                ColorBlockMouseDoubleClick(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:CellMouseDown"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:DataGridViewCellMouseEventArgs"></see> that contains the event data.</param>
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (e == null)
            {
                base.OnCellMouseDown(e);
                return;
            }
            StatisticTreeGridCell cell = null;
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                cell = this[e.ColumnIndex, e.RowIndex] as StatisticTreeGridCell;
            }
            // A press at or left of the cell's LeftPadding must not start editing during base
            // handling.
            if (cell != null && e.X <= cell.LeftPadding)
            {
                canMouseBeginEdit = false;
            }

            base.OnCellMouseDown(e);

            // Restored so later edits from keyboard or code are not blocked.
            canMouseBeginEdit = true;
        }

        /// <summary>
        /// Raises the <see cref="E:CellMouseClick"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:DataGridViewCellMouseEventArgs"></see> that contains the event data.</param>
        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (e == null)
            {
                base.OnCellMouseClick(e);
                return;
            }
            StatisticTreeGridCell cell = null;
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                cell = this[e.ColumnIndex, e.RowIndex] as StatisticTreeGridCell;
            }
            if (cell != null && e.X <= cell.LeftPadding)
            {
                canMouseBeginEdit = false;
            }

            base.OnCellMouseClick(e);
            // The colour block event fires after the normal click handling. e.Location is relative
            // to the cell and is tested against ColorBlockBounds.
            if (cell != null)
            {
                if (cell.ColorBlockBounds.Contains(e.Location))
                {
                    OnColorBlockMouseClick(e);
                }
            }
            canMouseBeginEdit = true;
        }

        /// <summary>
        /// Raises the <see cref="E:Enter"/> event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnEnter(EventArgs e)
        {
            if (e == null)
            {
                base.OnEnter(e);
                return;
            }
            // In EditOnEnter mode, entering the control would otherwise start editing at once.
            if (this.EditMode == DataGridViewEditMode.EditOnEnter)
            {
                canMouseBeginEdit = false;
            }
            base.OnEnter(e);
            canMouseBeginEdit = true;
        }

        /// <summary>
        /// Raises the <see cref="E:CellBeginEdit"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:DataGridViewCellCancelEventArgs"></see> that contains the event data.</param>
        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            if (e == null)
            {
                base.OnCellBeginEdit(e);
                return;
            }
            // Only EditOnEnter is cancelled here. In other modes BeginEdit already refuses while
            // the flag is cleared.
            if (!canMouseBeginEdit && this.EditMode == DataGridViewEditMode.EditOnEnter)
            {
                e.Cancel = true;
                return;
            }
            base.OnCellBeginEdit(e);
        }

        /// <summary>
        /// Raises the <see cref="E:CellMouseDoubleClick"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:DataGridViewCellMouseEventArgs"></see> that contains the event data.</param>
        protected override void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDoubleClick(e);
            if (e != null && e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                StatisticTreeGridCell cell = this[e.ColumnIndex, e.RowIndex] as StatisticTreeGridCell;
                if (cell != null)
                {
                    if (cell.ColorBlockBounds.Contains(e.Location))
                    {
                        OnColorBlockMouseDoubleClick(e);
                    }
                }
            }
        }

        /// <summary>
        /// Processes keys, handling the delete key itself.
        /// </summary>
        /// <param name="e">A <see cref="T:KeyEventArgs"></see> that contains the event data.</param>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            // Only KeyCode is compared, so Delete with a modifier key is handled here too.
            Keys keyData = e.KeyCode;

            if (keyData == Keys.Delete)
            {
                // Delete never reaches the base class, so the grid's own row deletion does not
                // run.
                return ProcessDeleteKeyInternal();
            }
            return base.ProcessDataGridViewKey(e);
        }

        /// <summary>
        /// Raises the UserDeletingStatisticRow event.
        /// </summary>
        /// <param name="e">A <see cref="StatisticDataGridViewRowCancelEventArgs"></see> that contains the event data.</param>
        protected virtual void OnUserDeletingStatisticRow(
            StatisticDataGridViewRowCancelEventArgs e)
        {
            if (UserDeletingStatisticRow != null)
            {
                UserDeletingStatisticRow(this, e);
            }
        }

        /// <summary>
        /// Raises the UserDeletedStatisticRow event.
        /// </summary>
        /// <param name="e">A <see cref="StatisticDataGridViewRowEventArgs"></see> that contains the event data.</param>
        protected virtual void OnUserDeletedStatisticRow(StatisticDataGridViewRowEventArgs e)
        {
            if (UserDeletedStatisticRow != null)
            {
                UserDeletedStatisticRow(this, e);
            }
        }

        private bool ProcessDeleteKeyInternal()
        {
            // Returning false leaves the key unhandled.
            if (!CheckProcessDeleteKey())
            {
                return false;
            }
            DataGridViewSelectedRowCollection rows = SelectedRows;

            // No selected row, or more than one, leaves the key unhandled.
            if (rows.Count != 1)
            {
                return false;
            }

            StatisticDataGridViewRow row = rows[0] as StatisticDataGridViewRow;
            StatisticDataGridViewRow parentNode = row == null ? null : row.Parent;
            // A top-level node has the root as its parent. Only a row outside any tree, or of
            // another type, reaches the throw.
            if (row == null || parentNode == null)
            {
                throw new InvalidOperationException("Invalid DataGridViewRow type.");
            }

            StatisticDataGridViewRowCancelEventArgs userDeletingEventArgs = new StatisticDataGridViewRowCancelEventArgs(row, false);
            OnUserDeletingStatisticRow(userDeletingEventArgs);
            if (userDeletingEventArgs.Cancel)
            {
                // Cancelling still counts the key as handled and keeps the row.
                return true;
            }

            // Removing through the parent's Nodes keeps the tree and the grid rows in step. The
            // deleted event then fires with the same row.
            parentNode.Nodes.Remove(row);

            StatisticDataGridViewRowEventArgs userDeletedEventArgs = new StatisticDataGridViewRowEventArgs(row);
            OnUserDeletedStatisticRow(userDeletedEventArgs);

            return true;
        }
    }
}
