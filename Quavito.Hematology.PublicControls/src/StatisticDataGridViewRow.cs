/*
 * Gives a DataGridView row tree-node behavior: each row knows its owning StatisticDataGridView,
 * its parent and a lazily created collection of child rows. Adding or inserting a child sets its
 * parent and grid and passes the grid down its whole subtree. When the parent is the root or is
 * itself sited, the child is handed to the grid's SiteNode. Removing a child unsites it under the
 * same condition, then clears its grid and parent. Sited and UnSited set the flag and pass the
 * change on to every StatisticTreeGridCell in the row.
 */
namespace Quavito.Hematology.PublicControls
{
    using System;
    using System.ComponentModel;
    using System.Text;
    using System.Windows.Forms;

    #region TreeGridNode

    public class StatisticDataGridViewRow : DataGridViewRow
    {
        private StatisticDataGridView grid;
        private StatisticDataGridViewRow parent;
        private StatisticDataGridViewRowCollection childrenNodes;
        private bool isRoot;
        /// <summary>
        /// True while the row is sited; AddChildNode reads it so an already sited node is not sited
        /// again.
        /// </summary>
        bool isSited;
        private string identifier;

        /// <summary>
        /// Set once cells have been created for a row that is not in a DataGridView yet, so they
        /// are not created twice.
        /// </summary>
        private bool childCellsCreated;

        public StatisticDataGridViewRow()
            : base()
        {
            isSited = false;
        }

        internal StatisticDataGridViewRow(StatisticDataGridView owner)
            : this()
        {
            this.Grid = owner;
        }

        public string Identifier
        {
            get { return identifier; }
            set { identifier = value; }
        }

        /// <summary>
        /// The row's position in the grid, from the base DataGridViewRow, as opposed to Index
        /// below.
        /// </summary>
        [Description("Represents the index of this row in the Grid. Advanced usage."), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced)]
        public int RowIndex
        {

            get
            {
                return base.Index;
            }
        }

        /// <summary>
        /// Position among the parent's children; it needs a Parent to work.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new int Index
        {
            get
            {
                return this.Parent.Nodes.IndexOf(this);
            }
        }

        /// <summary>
        /// Created on first read, so a row that never reads Nodes keeps a null collection;
        /// HasChildren checks the field directly to avoid creating it.
        /// </summary>
        [Description("The collection of root nodes in the treelist."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("Data")]
        public StatisticDataGridViewRowCollection Nodes
        {
            get
            {
                if (this.childrenNodes == null)
                {
                    this.childrenNodes = new StatisticDataGridViewRowCollection(this);
                }
                return this.childrenNodes;
            }
        }


        /// <summary>
        /// A row not yet in a DataGridView builds its cells from the owning Grid's columns on first
        /// read. With no Grid it returns null instead of an empty collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public new DataGridViewCellCollection Cells
        {
            get
            {

                if (!childCellsCreated && DataGridView == null)
                {
                    if (Grid == null)
                    {
                        return null;
                    }
                    CreateCells(Grid);
                    childCellsCreated = true;
                }
                return base.Cells;
            }
        }

        /// <summary>
        /// Counts ancestors: a row whose parent has no parent is at level 1, and one level further
        /// down is level 2.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Level
        {
            get
            {
                int iLevel = 0;
                for (StatisticDataGridViewRow r = this.Parent; r != null; r = r.Parent)
                {
                    iLevel++;
                }
                return iLevel;
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public StatisticDataGridViewRow Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool HasChildren
        {
            get
            {
                return childrenNodes != null && childrenNodes.Count > 0;
            }
        }

        [Browsable(false)]
        public bool IsSited
        {
            get
            {
                return isSited;
            }
            set
            {
                isSited = value;
            }
        }

        /// <summary>
        /// True when there is no parent, when the parent has no children, or when this row is the
        /// last in the parent's Nodes.
        /// </summary>
        [Browsable(false)]
        public bool IsLastSibling
        {
            get
            {
                if ((Parent == null) || (!Parent.HasChildren) || (Index == Parent.Nodes.Count - 1))
                {
                    return true;
                }
                return false;

            }
        }

        internal StatisticDataGridView Grid
        {
            get { return grid; }
            set
            {
                grid = value;
            }
        }

        internal bool IsRoot
        {
            get
            {
                return isRoot;
            }
            set
            {
                isRoot = value;
            }
        }

        /// <summary>
        /// Uses the grid position, for example "TreeGridNode { Index=3 }".
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder(36);
            str.Append("TreeGridNode { Index=");
            str.Append(RowIndex.ToString(System.Globalization.CultureInfo.CurrentCulture));
            str.Append(" }");
            return str.ToString();
        }

        /// <summary>
        /// Copies the grid and parent references onto the clone, but not the children or the sited
        /// state.
        /// </summary>
        public override object Clone()
        {
            StatisticDataGridViewRow node = (StatisticDataGridViewRow)base.Clone();
            node.Grid = this.Grid;
            node.parent = this.Parent;
            return node;
        }

        internal virtual void UnSited()
        {
            foreach (DataGridViewCell cell in Cells)
            {
                StatisticTreeGridCell tcell = cell as StatisticTreeGridCell;
                if (tcell != null)
                {
                    tcell.UNSited();
                }
            }
            isSited = false;
        }

        /// <summary>
        /// The flag is set before Cells is enumerated so that the Cells getter does not build a
        /// separate set of cells.
        /// </summary>
        internal virtual void Sited()
        {
            isSited = true;
            childCellsCreated = true;
            foreach (DataGridViewCell cell in Cells)
            {
                StatisticTreeGridCell tcell = cell as StatisticTreeGridCell;
                if (tcell != null)
                {
                    tcell.Sited();
                }
            }
        }


        /// <summary>
        /// Same steps as AddChildNode, except that it sites the node without first checking whether
        /// it is already sited.
        /// </summary>
        internal virtual bool InsertChildNode(int childIndex, StatisticDataGridViewRow node)
        {
            node.parent = this;
            node.Grid = this.Grid;
            if (Grid != null)
            {
                UpdateChildNodes(node);
            }

            // Children are sited only under the root or under a parent that is already sited, so a
            // detached subtree is sited all at once when it is attached.
            if ((isSited || IsRoot))
            {
                Grid.SiteNode(node);
            }
            return true;
        }

        internal virtual bool AddChildNode(StatisticDataGridViewRow node)
        {
            node.parent = this;
            node.Grid = this.Grid;
            if (Grid != null)
            {
                UpdateChildNodes(node);
            }

            if ((isSited || IsRoot))
            {
                if (node.isSited == false)
                {
                    Grid.SiteNode(node);
                }
            }
            return true;
        }

        internal virtual bool AddChildNodes(params StatisticDataGridViewRow[] nodes)
        {
            foreach (StatisticDataGridViewRow node in nodes)
            {
                AddChildNode(node);
            }
            return true;
        }

        /// <summary>
        /// Unsites only when this parent is the root or sited, matching the rule used when adding;
        /// the node then keeps no link to the grid or this parent.
        /// </summary>
        internal virtual bool RemoveChildNode(StatisticDataGridViewRow node)
        {
            if (IsRoot || isSited)
            {
                Grid.UnSiteNode(node);
            }
            node.Grid = null;
            node.parent = null;
            return true;
        }

        /// <summary>
        /// Removes children from the last to the first so the indexes still to be visited do not
        /// shift.
        /// </summary>
        internal virtual bool ClearNodes()
        {
            if (HasChildren)
            {
                for (int i = Nodes.Count - 1; i >= 0; i--)
                {
                    Nodes.RemoveAt(i);
                }
            }
            return true;
        }

        /// <summary>
        /// Recursive, depth first: each descendant takes its own parent's grid, which the caller
        /// has already set on node.
        /// </summary>
        private void UpdateChildNodes(StatisticDataGridViewRow node)
        {
            if (node.HasChildren)
            {
                foreach (StatisticDataGridViewRow childNode in node.Nodes)
                {
                    childNode.Grid = node.Grid;
                    UpdateChildNodes(childNode);
                }
            }
        }
    }
    #endregion
}
