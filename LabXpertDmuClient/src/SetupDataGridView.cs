/*
 * Grid control for the parameter setup screens that replaces keyboard navigation so the cursor
 * walks the editable cells in reading order. ProcessCmdKey routes Tab and Enter with their Shift
 * forms, Left and Right at the ends of the edited text, and optionally Up and Down, into
 * ChangeToNextEditableCell or ChangeCellUpDown. Cells are ordered row by row and, within a row, by
 * column display index. Read-only and hidden cells are skipped, and the walk wraps from the last
 * editable cell to the first, raising NextEditableCellLooping at that wrap. The latest validation
 * result is kept so that a refused move can be logged instead of rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 参数设置界面中代替DataGridView的自定义控件
    /// </summary>
    public class SetupDataGridView : MRDataGridView
    {
        /// <summary>
        /// 记录EndEdit的Cancel信息
        /// </summary>
        private bool validatingCancel;

        /// <summary>
        /// 编辑时是否允许编辑单元格向上向下切换
        /// </summary>
        private bool allowChangeCurrentCellUpDownInEditing;

        /// <summary>
        /// 光标在序列中循环事件
        /// </summary>
        public event EventHandler NextEditableCellLooping;

        public SetupDataGridView()
        {
            //设置为不可删除行
            AllowUserToDeleteRows = false;
        }

        /// <summary>
        /// 获取或设置编辑时是否允许编辑单元格向上向下切换
        /// </summary>
        [DefaultValue(false)]
        public bool AllowChangeCurrentCellUpDownInEditing
        {
            // Read by ProcessCmdKey; while false, Up and Down keep the base grid behaviour even
            // when a cell is being edited.
            get { return allowChangeCurrentCellUpDownInEditing; }
            set { allowChangeCurrentCellUpDownInEditing = value; }
        }


        /// <summary>
        /// 设置验证信息
        /// </summary>
        /// <param name="cancel"></param>
        public void SetValidating(bool cancel)
        {
            // Writes the same flag that OnCellValidating sets. With cancel true, the next refused
            // cell change is logged; with false, it is rethrown.
            validatingCancel = cancel;
        }

        /// <summary>
        /// Builds a new list on every read, ordered by DisplayIndex rather than by column index, so
        /// navigation follows the on-screen column order. Hidden columns are included, and callers
        /// skip them through cell.Visible.
        /// </summary>
        private List<DataGridViewColumn> SortedColumns
        {
            get
            {
                SortedList<int, DataGridViewColumn> sortedColumnList = new SortedList<int, DataGridViewColumn>();

                foreach (DataGridViewColumn column in Columns)
                {
                    sortedColumnList.Add(column.DisplayIndex, column);
                }

                return new List<DataGridViewColumn>(sortedColumnList.Values);
            }
        }

        /// <summary>
        /// 处理<see cref="DataGridView" />的快捷键向上、向下、向前和向后
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Key combinations are matched exactly, so Ctrl+Tab or Alt+Enter fall through to the
            // base class. Returning true marks the key as consumed and skips base handling.
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                    //单元格处于编辑状态并且允许通过Up和Down切换单元格时
                    if (AllowChangeCurrentCellUpDownInEditing && IsCurrentCellInEditMode)
                    {
                        // Only text-box editors take part; other editing controls leave Up and
                        // Down to the base grid. At the first or last row ChangeCellUpDown returns
                        // false, and the key also falls through.
                        TextBox tb = EditingControl as TextBox;

                        if (tb != null && ChangeCellUpDown(Keys.Down == keyData))  // 切换到同列相邻行信元格
                        {
                            return true;
                        }
                    }

                    break;
                case Keys.Right:
                    if (IsCurrentCellInEditMode)
                    {
                        TextBox tb = EditingControl as TextBox;

                        // The cell changes only when nothing is selected and the caret sits after
                        // the last character, for example text "12" with SelectionStart 2.
                        // Otherwise Right moves the caret inside the text as usual.
                        if (tb != null
                            && tb.SelectionLength == 0 && tb.TextLength == tb.SelectionStart    // 光标在文本末尾
                            && ChangeToNextEditableCell(true))                                  // 切换到新单元格正向序列的下一个单元格
                        {
                            return true;
                        }
                    }

                    break;
                case Keys.Tab:
                case Keys.Enter:
                    // Tab and Enter move whether or not a cell is being edited; base handling runs
                    // only when ChangeToNextEditableCell reports false.
                    if (ChangeToNextEditableCell(true))
                    {
                        return true;
                    }

                    break;
                case Keys.Left:
                    if (IsCurrentCellInEditMode)
                    {
                        TextBox tb = EditingControl as TextBox;

                        // Mirror of Right: with the caret at position 0 and nothing selected, the
                        // key moves to the previous editable cell.
                        if (tb != null
                            && tb.SelectionLength == 0 && tb.SelectionStart == 0    // 光标在文本首
                            && ChangeToNextEditableCell(false))                               // 切换到新单元格反向序列的下一个单元格
                        {
                            return true;
                        }
                    }

                    break;
                case Keys.Shift | Keys.Tab:
                case Keys.Shift | Keys.Enter:
                    if (ChangeToNextEditableCell(false))
                    {
                        return true;
                    }

                    break;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            base.OnCellValidating(e);

            // Read after base handling so the flag reflects Cancel as left by the base call and
            // any CellValidating handlers it ran.
            validatingCancel = e.Cancel;            // 保存验证Cancel
        }

        #region

        /// <summary>
        /// 改变当前单元格为同列相邻行的单元格
        /// </summary>
        /// <param name="down">向下切换为真，否则为假</param>
        /// <returns></returns>
        bool ChangeCellUpDown(bool down)
        {
            // Returns false at the grid edges so the caller passes the key on to the base grid.
            // With RowCount 5, going down from row 4 gives 4 + 1 >= 5 and stops.
            if (CurrentCell == null)
                return false;

            if (down && CurrentCell.RowIndex + 1 >= RowCount)
            {
                return false;   // 已经是最后一行
            }

            if (!down && CurrentCell.RowIndex <= 0)
            {
                return false;   // 已经一行
            }

            DataGridViewCell cell = down ? this[CurrentCell.ColumnIndex, CurrentCell.RowIndex + 1] : this[CurrentCell.ColumnIndex, CurrentCell.RowIndex - 1];

            // Setting CurrentCell ends the edit of the old cell, and the grid throws
            // InvalidOperationException when that cannot be completed. If the last validation was
            // cancelled, the exception is only logged and the current cell stays where it was.
            try
            {
                CurrentCell = cell;
            }
            catch (InvalidOperationException ex)
            {
                if (!validatingCancel)                  // 如果EndEdit没有Cancel必须抛出异常
                {
                    throw;
                }
                else                                    // 否则记录下来Cancel的异常
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                }
            }

            // True is returned even when the move was refused and logged, so the key still counts
            // as handled.
            return true;
        }

        /// <summary>
        /// 改变当前单元格为下一个允许编辑的单元格
        /// </summary>
        /// <param name="forward"></param>
        /// <returns></returns>
        bool ChangeToNextEditableCell(bool forward)
        {
            // 只有在向前切换时才判断是否循环并触发事件
            if (forward)
            {
                // Looping is detected before moving. Going forward from the last editable cell
                // raises NextEditableCellLooping, and the search below then wraps to the first
                // editable cell.
                DataGridViewCell lastCell = GetLastEditableCell();

                if (lastCell != null
                    && lastCell.RowIndex == CurrentCellAddress.Y && lastCell.ColumnIndex == CurrentCellAddress.X)
                {
                    // Copying the delegate to a local keeps the null check and the call on the
                    // same handler list.
                    EventHandler ne = NextEditableCellLooping;
                    
                    //判断事件知道是否循环到了最后一个单元并触发事件
                    if (ne != null)
                    {
                        ne(this, EventArgs.Empty);
                    }
                }
            }

            // Both searches fall back to the first or last editable cell, so null here means the
            // grid has no visible writable cell at all.
            DataGridViewCell cell = forward ? GetNextEditableCellForward() : GetNextEditableCellBackward();

            if (cell != null)
            {
                try
                {
                    CurrentCell = cell;
                }
                catch (InvalidOperationException ex)
                {
                    if (!validatingCancel)      // 如果EndEdit没有Cancel必须抛出异常
                    {
                        throw;
                    }
                    else							// 否则记录下来Cancel的异常
                    {
                        GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    }
                }

                return true;
            }
            else
            {
                // With nothing editable, the cursor goes to the last visible cell when moving
                // forward or the first when moving backward. The method still returns false after
                // that move, so the base grid also processes the key. It returns true only when
                // the move failed under a cancelled validation.
                DataGridViewCell visibleCell = forward ? GetLastVisiableCell() : GetFirstVisiableCell();

                if (visibleCell != null && CurrentCell != visibleCell)
                {
                    try
                    {
                        CurrentCell = visibleCell;
                    }
                    catch (InvalidOperationException ex)
                    {
                        if (!validatingCancel)      // 如果EndEdit没有Cancel必须抛出异常
                        {
                            throw;
                        }
                        else							// 否则记录下来Cancel的异常
                        {
                            GenericLogger<ExceptionLogger>.RecordInfo(ex);
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// 得到当前单元格序列中的下一个可写单元格信息
        /// </summary>
        /// <returns></returns>
        DataGridViewCell GetNextEditableCellForward()
        {
            // With no current cell, forward navigation starts at the first editable cell.
            if (CurrentCell == null)
            {
                return GetFirstEditableCell();
            }

            List<DataGridViewColumn> sortedColumnList = SortedColumns;

            int row, startRow = CurrentCellAddress.Y;
            int colIndex = CurrentCellAddress.X;
            int displayIndex = Columns[colIndex].DisplayIndex;

            for (row = startRow; row < RowCount; row++)
            {
                for (int i = 0; i < sortedColumnList.Count; i++)
                {
                    // On the starting row, only columns displayed after the current one qualify;
                    // later rows check every column. With display order A, B, C and the cursor on
                    // B in row 0, the search tries C in row 0, then A, B, C in row 1, and so on.
                    if (row != startRow || sortedColumnList[i].DisplayIndex > displayIndex)
                    {
                        DataGridViewCell cell = this[sortedColumnList[i].Index, row];

                        if (!cell.ReadOnly && cell.Visible)
                        {
                            return cell;
                        }
                    }
                }
            }

            // Nothing editable after the current cell: wrap to the first editable cell, which may
            // be the current cell itself if it is the only one.
            return GetFirstEditableCell();
        }

        /// <summary>
        /// 得到当前单元格序列中的上一个可写单元格信息
        /// </summary>
        /// <returns></returns>
        DataGridViewCell GetNextEditableCellBackward()
        {
            if (CurrentCell == null)
            {
                return GetLastEditableCell();
            }

            List<DataGridViewColumn> sortedColumnList = SortedColumns;

            int row, startRow = CurrentCellAddress.Y;
            int colIndex = CurrentCellAddress.X;
            int displayIndex = Columns[colIndex].DisplayIndex;

            for (row = startRow; row >= 0; row--)
            {
                for (int i = sortedColumnList.Count - 1; i >= 0; i--)
                {
                    // Mirrors the forward search. On the starting row only columns displayed
                    // before the current one qualify, and earlier rows are scanned from their last
                    // displayed column.
                    if (row != startRow || sortedColumnList[i].DisplayIndex < displayIndex)
                    {
                        DataGridViewCell cell = this[sortedColumnList[i].Index, row];

                        if (!cell.ReadOnly && cell.Visible)
                        {
                            return cell;
                        }
                    }
                }
            }

            // Nothing editable before the current cell: wrap to the last editable cell.
            return GetLastEditableCell();
        }

        /// <summary>
        /// 得到第一个可写单元格信息
        /// </summary>
        /// <returns></returns>
        DataGridViewCell GetFirstEditableCell()
        {
            // Returns null for a grid with no rows or no visible writable cell; the forward search
            // and ChangeToNextEditableCell rely on that null.
            List<DataGridViewColumn> sortedColumnList = SortedColumns;

            for (int row = 0; row < RowCount; row++)
            {
                for (int i = 0; i < sortedColumnList.Count; i++)
                {
                    DataGridViewCell cell = this[sortedColumnList[i].Index, row];

                    if (!cell.ReadOnly && cell.Visible)
                    {
                        return cell;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 得到最后一个可写单元格信息
        /// </summary>
        /// <returns></returns>
        DataGridViewCell GetLastEditableCell()
        {
            // Scans from the bottom row and the right-most displayed column. The result is the
            // backward wrap target and the cell that the looping check compares against.
            List<DataGridViewColumn> sortedColumnList = SortedColumns;

            for (int row = RowCount - 1; row >= 0; row--)
            {
                for (int i = sortedColumnList.Count - 1; i >= 0; i--)
                {
                    DataGridViewCell cell = this[sortedColumnList[i].Index, row];

                    if (!cell.ReadOnly && cell.Visible)
                    {
                        return cell;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 得到第一个可见单元格信息
        /// </summary>
        /// <returns></returns>
        DataGridViewCell GetFirstVisiableCell()
        {
            // Unlike the editable searches, read-only cells count here; this cell is used only as
            // a fallback target when no cell can be edited.
            List<DataGridViewColumn> sortedColumnList = SortedColumns;

            for (int row = 0; row < RowCount; row++)
            {
                for (int i = 0; i < sortedColumnList.Count; i++)
                {
                    DataGridViewCell cell = this[sortedColumnList[i].Index, row];

                    if (cell.Visible)
                    {
                        return cell;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 得到最后一个可见单元格信息
        /// </summary>
        /// <returns></returns>
        DataGridViewCell GetLastVisiableCell()
        {
            // Last visible cell in display order, read-only or not; the forward fallback in
            // ChangeToNextEditableCell moves here.
            List<DataGridViewColumn> sortedColumnList = SortedColumns;

            for (int row = RowCount - 1; row >= 0; row--)
            {
                for (int i = sortedColumnList.Count - 1; i >= 0; i--)
                {
                    DataGridViewCell cell = this[sortedColumnList[i].Index, row];

                    if (cell.Visible)
                    {
                        return cell;
                    }
                }
            }

            return null;
        }

        #endregion
    }
}
