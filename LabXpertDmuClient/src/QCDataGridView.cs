/*
 * Extends MRDataGridView so that a block of columns at the left, set by
 * CannotSelectedColumnsCount, cannot be selected by mouse, Left or Home keys, or full-column
 * selection. Home, Previous, Next and End move a single whole-column selection and the current
 * cell within the current row. They return the 1-based position of the new column counted from the
 * first non-frozen column, or -1 when nothing is selected. GetFrozenColumnIndex gives them the end
 * of the leading run of frozen columns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.PublicControls;
namespace LabXpertDmuClient
{
    public class QCDataGridView : MRDataGridView
    {
        #region cannot selected count
        /// <summary>
        /// When FullColumnSelect is used, this must not exceed Columns.Count, because
        /// OnSelectionChanged indexes Columns for every value below it.
        /// </summary>
        private int cannotSelectedColumnsCount = 0;
        /// <summary>
        /// 不可被选中的列的个数,从左侧开始计算
        /// </summary>
        [DefaultValue(0)]
        public int CannotSelectedColumnsCount
        {
            get
            {
                return cannotSelectedColumnsCount;
            }
            set
            {
                cannotSelectedColumnsCount = value;
            }
        }
        #endregion

        private int CurrentRowIndex
        {
            get
            {
                // Falls back to row 0 when there is no current cell, so the navigation methods
                // need at least one row to set CurrentCell.
                return base.CurrentCellAddress.Y < 0 ? 0 : base.CurrentCellAddress.Y;
            }
        }



        /// <summary>
        /// 鼠标指向是否为不可选列范围
        /// </summary>
        private bool CannotSelected
        {
            get
            {
                //不可选的列区域
                Point mp = PointToClient(MousePosition);
                // The blocked strip starts 10 pixels wide and adds the width of each of the first
                // cannotSelectedColumnsCount columns. With a count of 0, a 10-pixel strip after
                // the row headers is still blocked.
                int left = 10;
                for (int i = 0; i < this.Columns.Count; i++)
                {
                    if (i >= cannotSelectedColumnsCount)
                    {
                        break;
                    }
                    left += this.Columns[i].Width;
                }



                int head = this.RowHeadersVisible ? this.RowHeadersWidth : 0;
                int top = 0;

                // Example: row headers 40 wide, count 2 and column widths 60 and 80 give a blocked
                // rectangle from x=40 to x=190 over the full control height, tested against the
                // current mouse position.
                Rectangle rect = new Rectangle(head, top, left, this.Height);

                return rect.Contains(mp);
            }
        }

        #region Extend Keys

        /// <summary>
        /// Selects the first non-frozen column. It returns -1 after clearing the selection when
        /// every column is frozen, and -1 without clearing anything when there are no columns.
        /// </summary>
        public int Home()
        {
            int retindex = -1;

            int col = this.ColumnCount;
            if (col <= 0)
            {
                return -1;
            }

            int row = this.CurrentRowIndex;

            int frozenIndex = this.GetFrozenColumnIndex();


            this.ClearSelection();
            if (frozenIndex < 0)
            {
                this.Columns[0].Selected = true;
                this.CurrentCell = this[0, row];
                retindex = 1;
            }
            else if (frozenIndex + 1 < col)
            {
                this.Columns[frozenIndex + 1].Selected = true;
                this.CurrentCell = this[frozenIndex + 1, row];
                retindex = 1;
            }

            return retindex;
        }

        public int Previous()
        {
            int retindex = -1;

            int col = this.ColumnCount;

            int row = this.CurrentRowIndex;

            int frozenIndex = this.GetFrozenColumnIndex();

            //最后一列被冻结，返回
            if (col <= 0 || frozenIndex + 1 >= col)
            {
                return retindex;
            }

            // The scan starts past the frozen run only when frozenIndex > 0. With a single frozen
            // column 0, a selected frozen column is found and handled by the prev <= frozenIndex
            // branch.
            int prev = frozenIndex > 0 ? frozenIndex + 1 : 0;
            for (; prev < col; prev++)
            {
                if (this.Columns[prev].Selected)
                {
                    break;
                }
            }

            this.ClearSelection();

            //当前没有冻结的列
            if (frozenIndex < 0)
            {
                //没找到
                if (prev >= col)
                {
                    // With nothing selected, Previous starts from the last column. At column 0,
                    // prev is 0 and the selection stays on column 0 instead of wrapping.
                    this.Columns[col - 1].Selected = true;
                    this.CurrentCell = this[col - 1, row];
                    retindex = col;
                }
                else
                {
                    retindex = prev < 1 ? 1 : prev;
                    this.Columns[retindex - 1].Selected = true;
                    this.CurrentCell = this[retindex - 1, row];
                }
            }
            else if (prev <= frozenIndex)
            {
                if (frozenIndex + 1 < col)
                {
                    this.Columns[col - 1].Selected = true;
                    this.CurrentCell = this[col - 1, row];
                    retindex = col - frozenIndex - 1;
                }
            }
            else
            {
                // Example: frozenIndex 1, 6 columns, column 4 selected: retindex 4 selects column
                // 3 and returns 4-1-1 = 2, its position among the non-frozen columns. At the first
                // non-frozen column the selection stays put and 1 is returned.
                retindex = prev < frozenIndex + 2 ? frozenIndex + 2 : prev;
                this.Columns[retindex - 1].Selected = true;
                this.CurrentCell = this[retindex - 1, row];
                retindex = retindex - frozenIndex - 1;
            }


            return retindex;
        }

        public int Next()
        {
            int retindex = -1;

            int col = this.ColumnCount;

            int row = this.CurrentRowIndex;

            int frozenIndex = this.GetFrozenColumnIndex();

            //最后一列被冻结，返回
            if (col <= 0 || frozenIndex + 1 >= col)
            {
                return retindex;
            }

            // Scans from the right, so with several selected columns Next moves from the rightmost
            // one.
            int next = col - 1;
            for (; next >= 0; next--)
            {
                if (this.Columns[next].Selected)
                {
                    break;
                }
            }

            this.ClearSelection();
            //当前没有冻结的列
            if (frozenIndex < 0)
            {
                if (next < 0)
                {
                    this.Columns[0].Selected = true;
                    this.CurrentCell = this[0, row];
                    retindex = 1;
                }
                else
                {
                    // Selects the column after the selected one, capped at the last column, so
                    // Next never wraps. With nothing selected it goes to column 0.
                    retindex = next + 2 > col ? col : next + 2;
                    this.Columns[retindex - 1].Selected = true;
                    this.CurrentCell = this[retindex - 1, row];
                }
            }
            else if (next <= frozenIndex)
            {
                if (frozenIndex + 1 < col)
                {
                    this.Columns[frozenIndex + 1].Selected = true;
                    this.CurrentCell = this[frozenIndex + 1, row];
                    retindex = 1;
                }
            }
            else
            {
                // Example: frozenIndex 1, 6 columns, column 3 selected: retindex 5 selects column
                // 4 and returns 5-1-1 = 3.
                retindex = next + 2 > col ? col : next + 2;
                this.Columns[retindex - 1].Selected = true;
                this.CurrentCell = this[retindex - 1, row];
                retindex = retindex - frozenIndex - 1;
            }


            return retindex;
        }

        public int End()
        {
            int retindex = -1;

            int col = this.ColumnCount;
            int frozenIndex = this.GetFrozenColumnIndex();

            if (col <= 0)
            {
                return retindex;
            }

            // When the last column is frozen, End returns -1 and leaves the selection alone.
            // Otherwise it returns, for example, 6-1-1 = 4 for 6 columns with frozenIndex 1.
            if (this.Columns[col - 1].Frozen)
            {
                return retindex;
            }

            this.ClearSelection();
            this.Columns[col - 1].Selected = true;
            this.CurrentCell = this[col - 1, this.CurrentRowIndex];

            return frozenIndex < 0 ? col : (col - frozenIndex - 1);

        }

        #endregion

        protected override void OnSelectionChanged(EventArgs e)
        {
            if (DataGridViewSelectionMode.FullColumnSelect == this.SelectionMode)
            {
                // The first blocked column found selected is deselected, and the method returns
                // before the base call, so SelectionChanged handlers are not told of this change.
                for (int i = 0; i < cannotSelectedColumnsCount; i++)
                {
                    if (this.Columns[i].Selected)
                    {
                        this.Columns[i].Selected = false;
                        return;
                    }
                }

            }
            base.OnSelectionChanged(e);
        }

        /// <summary>
        /// 全选时,不要响应默认的Home、Left按键
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Left is swallowed when the current cell is the first selectable column, so the
            // keyboard cannot move into the blocked block.
            if (e.KeyCode == Keys.Left && this.CurrentCell != null && this.CurrentCell.ColumnIndex == cannotSelectedColumnsCount)
            {
                return;
            }

            //处理home键
            if (e.KeyCode == Keys.Home && this.cannotSelectedColumnsCount > 0)
            {
                // The default Home is suppressed whenever blocked columns exist. Only outside edit
                // mode and in FullColumnSelect is it replaced by Home(), which goes to the first
                // non-frozen column.
                if (!this.IsCurrentCellInEditMode && this.SelectionMode == DataGridViewSelectionMode.FullColumnSelect)
                {
                    this.Home();
                }
                return;
            }

            base.OnKeyDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // A left-button drag over the blocked strip is ignored, so a drag selection cannot
            // extend into it.
            if (MouseButtons.Left == e.Button && this.CannotSelected)
            {
                return;
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Any button press over the blocked strip is dropped before the base class can select
            // or focus a cell.
            if (this.CannotSelected)
            {
                return;
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Returns the index of the last column in the leading frozen run. Example: frozen flags
        /// T,T,F,F give 1. An unfrozen first column gives -1, all frozen gives Count-1, and no
        /// columns gives -1.
        /// </summary>
        private int GetFrozenColumnIndex()
        {
            int col = this.ColumnCount;
            int index = col - 1;
            for (int idx = 0; idx < col; idx++)
            {
                if (!this.Columns[idx].Frozen)
                {
                    index = idx - 1;
                    break;
                }
            }
            return index;
        }
    }
}
