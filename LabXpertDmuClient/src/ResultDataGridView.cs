/*
 * Extends DataGridView with custom painting and keyboard navigation. OnPaint adds column separator
 * lines, plus section bands and split lines for rows tagged with ParamDisplayDescription, and an
 * outer border; OnCellPainting replaces the drawing of the header row. ProcessCmdKey moves the
 * current cell to the next or previous editable cell in display order. validatingCancel, set by
 * OnCellValidating, lets a move refused after a cancelled validation be logged instead of thrown.
 * A resize while the top-level form is minimized sets resettingLayoutWhenMaximize, and a later
 * NotifyControlSizeChanged from that form once maximized posts a bounds nudge that makes the grid
 * lay itself out again.
 */
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public class ResultDataGridView : DataGridView, IControlSizeChangedNotifyTarget
    {
        /// <summary>
        /// These drawing objects are static and shared by all instances; none is disposed here.
        /// </summary>
        private static SolidBrush headerBrush = new SolidBrush(Color.FromArgb(234, 241, 247));
        private static Pen headerHPen = new Pen(Color.FromArgb(211, 216, 222));
        private static Pen vpen = new Pen(Color.FromArgb(211, 216, 222));
        private static Pen borderPen = new Pen(LabXpertColorTable.Instance.DgvBorderColor);
        public const string DgvSortBar2 = "SortBar2";
        public const int DefaultColumnHeaderHeight = 25;
        /// <summary>
        /// Set by MarkResettingLayoutWhenResize while the form is minimized, and cleared by
        /// ResetLayoutWhenTopLevelWindowMaximize.
        /// </summary>
        private bool resettingLayoutWhenMaximize;
        /// <summary>
        /// Cancel state of the most recent cell validation, read by ChangeToNextEditableCell when
        /// setting CurrentCell throws.
        /// </summary>
        private bool validatingCancel;
        private Color groupLineColor = Color.DarkGray;

        public ResultDataGridView()
        {
            DoubleBuffered = true;
            // Lets the header cell styles apply instead of the system visual style.
            this.EnableHeadersVisualStyles = false;
            //不允许改变header的height
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // With resizing disabled, the header height stays at 25. The row-line and column-line
            // painting measures from ColumnHeadersHeight.
            ColumnHeadersHeight = DefaultColumnHeaderHeight;
        }

        [System.ComponentModel.DefaultValue(typeof(Color), "DarkGray")]
        public Color GroupLineColor
        {
            get { return this.groupLineColor; }
            set { this.groupLineColor = value; }
        }

        /// <summary>
        /// Returning false hides the focus rectangle on the current cell.
        /// </summary>
        protected override bool ShowFocusCues
        {
            get { return false; }
        }

        #region IControlSizeChangedNotifyTarget impl

        /// <summary>
        /// Only a maximized top-level Form of this grid, after a marked resize, leads to a layout
        /// reset.
        /// </summary>
        public void NotifyControlSizeChanged(Control source)
        {
            this.BeginResetLayoutWhenTopLevelWindowMaximize(source);
        }

        #endregion

        #region override method
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Called after the base handler so the flag records resizes that happen while the form
            // is minimized.
            this.MarkResettingLayoutWhenResize();
        }

        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);
            if (e != null)
            {
                // Check box clicks are committed at once, so the new check state reaches the cell
                // value without leaving the cell. Header clicks, with index -1, are skipped.
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0
                    && this[e.ColumnIndex, e.RowIndex] is DataGridViewCheckBoxCell)
                {
                    CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }

        /// <summary>
        /// Builds a fresh list on each call, holding every column, visible or not, ordered by
        /// DisplayIndex. DisplayIndex values are distinct among a grid's columns, so SortedList.Add
        /// gets no duplicate keys.
        /// </summary>
        private List<DataGridViewColumn> SortedColumns
        {
            get
            {
                var sortedList = new SortedList<int, DataGridViewColumn>();
                foreach (DataGridViewColumn col in this.Columns)
                {
                    sortedList.Add(col.DisplayIndex, col);
                }

                return new List<DataGridViewColumn>(sortedList.Values);
            }
        }

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);
            // The editing control takes the grid's IME mode.
            this.EditingControl.ImeMode = this.ImeMode;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Keys is a flags enum: LButton|Back equals Tab and LButton|MButton|Back equals
            // Return, so the two combined cases are Shift+Tab and Shift+Return. Those and Up step
            // backward; Tab, Down and Return step forward. Returning true consumes the key;
            // otherwise the base grid handles it.
            switch (keyData)
            {
                case Keys.Tab:
                case Keys.Down:
                    if (this.ChangeToNextEditableCell(true))
                    {
                        return true;
                    }
                    break;
                case Keys.Up:
                case Keys.LButton | Keys.Back | Keys.Shift:

                case Keys.LButton | Keys.MButton | Keys.Back | Keys.Shift:
                    if (this.ChangeToNextEditableCell(false))
                    {
                        return true;
                    }
                    break;
                case Keys.Return:
                    if (this.ChangeToNextEditableCell(true))
                    {
                        return true;
                    }
                    break;
                default:
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            base.OnCellValidating(e);
            // Read after the base raises CellValidating, so the Cancel value set by handlers is
            // the one kept.
            this.validatingCancel = e.Cancel;
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
            // The separator lines depend on the scroll offsets and are drawn only in OnPaint, so
            // the whole control is repainted.
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.PaintColumnSepLine(e);
            this.PaintRowSepLine(e);
            // Width-1 and Height-1 keep the right and bottom edges of the border inside the
            // control.
            e.Graphics.DrawRectangle(borderPen, new Rectangle(0, 0, Width - 1, Height - 1));
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (null == e)
            {
                base.OnCellPainting(e);
                return;
            }
            // Row -1 is the header row, including the top-left cell, whose ColumnIndex is also -1.
            // The base still runs afterwards and raises CellPainting with Handled already set.
            if (-1 == e.RowIndex)
            {
                this.OnCustomPaintColumnHeader(e);
            }
            base.OnCellPainting(e);
        }

        /// <summary>
        /// For rows whose Tag is a ParamDisplayDescription, Section rows get a filled band with the
        /// name, and Split rows get a line along their bottom edge. Other rows are left alone.
        /// </summary>
        private void PaintRowSepLine(PaintEventArgs e)
        {
            if (null == e)
            {
                return;
            }

            // currentTop tracks the bottom of each visible row in unscrolled coordinates. Example:
            // with a header of 25 and rows 22 high, the first bottom is 47 and the second 69.
            int currentTop = ColumnHeadersHeight;
            int left = this.RowHeadersVisible ? this.RowHeadersWidth : 0;
            foreach (DataGridViewRow row in Rows)
            {
                if (!row.Visible)
                {
                    continue;
                }
                currentTop += row.Height;
                int top = currentTop - VerticalScrollingOffset;
                // Section is tested first, so a row with both flags is painted as a section.
                if (row.Tag is ParamDisplayDescription)
                {
                    ParamDisplayDescription pdd = (ParamDisplayDescription)row.Tag;

                    if (pdd.Section)
                    {
                        // Moves from the row's bottom to its top so the band covers the row
                        // itself. Bands starting above the headers or below the control are
                        // skipped.
                        top -= row.Height;
                        if (top >= ColumnHeadersHeight && top < Height)
                        {
                            var rect = new Rectangle(left, top, Width, row.Height);
                            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(212, 216, 217)), rect);
                            using (StringFormat format = new StringFormat())
                            {
                                format.Alignment = StringAlignment.Near;
                                format.LineAlignment = StringAlignment.Center;
                                var gc = e.Graphics.BeginContainer();
                                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                                e.Graphics.DrawString(pdd.Name, this.Font, Brushes.Black, rect, format);
                                e.Graphics.EndContainer(gc);
                            }
                        }
                    }
                    else if (pdd.Split)
                    {
                        // The strict comparisons skip a line that would fall on the header's
                        // bottom edge.
                        if (top > ColumnHeadersHeight && top < Height)
                        {
                            e.Graphics.DrawLine(vpen, new Point(left, top), new Point(Width, top));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a vertical line at the right edge of each visible column, in display order, from
        /// below the headers to the bottom of the clip rectangle.
        /// </summary>
        private void PaintColumnSepLine(PaintEventArgs e)
        {
            int visibleCount = 0;
            int currentRight = this.RowHeadersVisible ? this.RowHeadersWidth : 0;
            int currentRight2 = 0;
            int left = this.RowHeadersVisible ? this.RowHeadersWidth : 0;
            // realLeft ends as the right edge of the frozen area: the row header width plus the
            // widths of the visible frozen columns.
            int realLeft = left;
            int realTop = ColumnHeadersHeight;
            var sortedList = new SortedList<int, DataGridViewColumn>();
            foreach (DataGridViewColumn col in Columns)
            {
                sortedList.Add(col.DisplayIndex, col);
                if (!col.Visible)
                {
                    continue;
                }
                visibleCount++;
                realLeft += (col.Frozen) ? col.Width : 0;
            }
            foreach (var item in sortedList)
            {
                DataGridViewColumn col = item.Value;
                if (!col.Visible)
                {
                    continue;
                }
                currentRight += col.Width;
                // Frozen columns don't scroll. Example: a row header of 40, a frozen column of 60,
                // a next column of 100 and a scroll of 30 give realLeft 100, a frozen line at 100,
                // and the next line at 40+60+100-30 = 170.
                int right = currentRight - (col.Frozen ? 0 : HorizontalScrollingOffset);
                currentRight2++;
                if (currentRight2 > visibleCount)
                {
                    continue;
                }
                // The last visible column's line is dropped when it would sit on or next to the
                // outer border.
                if (currentRight2 == visibleCount && right >= Width - 2)
                {
                    continue;
                }
                // A scrolled column's line is drawn only if it is not hidden under the frozen
                // area.
                if (col.Frozen || right >= realLeft)
                {
                    e.Graphics.DrawLine(vpen, new Point(right, realTop), new Point(right, e.ClipRectangle.Bottom));
                }
            }
        }

        /// <summary>
        /// Paints the background, a line along the right and bottom edges, then the default
        /// content. Handled then stops the default header drawing. Cells with empty bounds fall
        /// through to default painting.
        /// </summary>
        private void OnCustomPaintColumnHeader(DataGridViewCellPaintingEventArgs e)
        {
            if (null == e)
            {
                return;
            }
            Rectangle bounds = e.CellBounds;

            if (bounds.Width > 0 && bounds.Height > 0)
            {
                e.Graphics.FillRectangle(headerBrush, bounds);
                e.Graphics.DrawLine(vpen, new Point(bounds.Right - 1, bounds.Top), new Point(bounds.Right - 1, bounds.Bottom));
                e.Graphics.DrawLine(headerHPen, new Point(bounds.Left, bounds.Bottom - 1), new Point(bounds.Right, bounds.Bottom - 1));
                e.PaintContent(bounds);
                e.Handled = true;
            }
        }
        #endregion

        #region property change

        #endregion
        #region private method
        /// <summary>
        /// Returns true when the key is consumed. Because the forward and backward searches wrap,
        /// finding no target means no visible editable cell exists. In that case the current cell
        /// moves to the last (forward) or first (backward) visible cell, and false still lets the
        /// base handle the key.
        /// </summary>
        private bool ChangeToNextEditableCell(bool forward)
        {
            var cell = forward ? this.GetNextEditableCellForward() : this.GetNextEditableCellBackward();
            if (cell != null)
            {
                try
                {
                    this.CurrentCell = cell;
                }
                catch (InvalidOperationException ex)
                {
                    // When setting CurrentCell throws InvalidOperationException after a cancelled
                    // validation, the exception is logged and the key consumed, so the cell stays
                    // where it is. Any other such exception is rethrown.
                    if (this.validatingCancel)
                    {
                        GenericLogger<ExceptionLogger>.RecordInfo(ex);
                        return true;
                    }
                    throw;
                }
                return true;
            }
            else
            {
                cell = forward ? this.GetLastVisiableCell() : this.GetFirstVisiableCell();
                // Nothing moves when there is no visible cell or that cell is already current.
                if (cell == null || this.CurrentCell == cell)
                {
                    return false;
                }
                try
                {
                    this.CurrentCell = cell;
                }
                catch (InvalidOperationException ex)
                {
                    if (this.validatingCancel)
                    {
                        GenericLogger<ExceptionLogger>.RecordInfo(ex);
                        return true;
                    }
                    throw;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans from the current row in display order, skipping every column at or before the
        /// current one on that row, and returns the first visible, non-read-only cell. With none
        /// found, it wraps to the first editable cell, which may be the current cell itself; with
        /// no current cell it starts there.
        /// </summary>
        private DataGridViewCell GetNextEditableCellForward()
        {
            if (this.CurrentCell == null)
            {
                return this.GetFirstEditableCell();
            }

            var scols = this.SortedColumns;
            int row = CurrentCellAddress.Y;
            int col = CurrentCellAddress.X;
            // Compares display positions, not column indexes, so reordered columns are followed as
            // they are shown.
            int dIdx = Columns[col].DisplayIndex;
            for (int i = row; i < this.RowCount; i++)
            {
                for (int j = 0; j < scols.Count; j++)
                {
                    if (i == row && scols[j].DisplayIndex <= dIdx)
                    {
                        continue;
                    }
                    DataGridViewCell cell = this[scols[j].Index, i];
                    if (!cell.ReadOnly && cell.Visible)
                    {
                        return cell;
                    }
                }
            }
            return this.GetFirstEditableCell();
        }

        /// <summary>
        /// Mirror of the forward search: scans backward from the current cell and wraps to the last
        /// editable cell.
        /// </summary>
        private DataGridViewCell GetNextEditableCellBackward()
        {
            if (this.CurrentCell == null)
            {
                return this.GetLastEditableCell();
            }

            var scols = this.SortedColumns;
            int row = CurrentCellAddress.Y;
            int col = CurrentCellAddress.X;
            int dIdx = Columns[col].DisplayIndex;
            for (int i = row; i >= 0; i--)
            {
                for (int j = scols.Count - 1; j >= 0; j--)
                {
                    if (i == row && scols[j].DisplayIndex >= dIdx)
                    {
                        continue;
                    }
                    DataGridViewCell cell = this[scols[j].Index, i];
                    if (!cell.ReadOnly && cell.Visible)
                    {
                        return cell;
                    }
                }
            }
            return this.GetLastEditableCell();
        }

        /// <summary>
        /// Returns null only when no cell is both visible and not read-only.
        /// </summary>
        private DataGridViewCell GetFirstEditableCell()
        {
            var scols = this.SortedColumns;
            for (int i = 0; i < this.RowCount; i++)
            {
                for (int j = 0; j < scols.Count; j++)
                {
                    DataGridViewCell cell = this[scols[j].Index, i];
                    if (!cell.ReadOnly && cell.Visible)
                    {
                        return cell;
                    }
                }
            }
            return null;
        }

        private DataGridViewCell GetLastEditableCell()
        {
            var scols = this.SortedColumns;
            for (int i = this.RowCount - 1; i >= 0; i--)
            {
                for (int j = scols.Count - 1; j >= 0; j--)
                {
                    DataGridViewCell cell = this[scols[j].Index, i];
                    if (!cell.ReadOnly && cell.Visible)
                    {
                        return cell;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Ignores ReadOnly and returns null only when no cell is visible.
        /// </summary>
        private DataGridViewCell GetFirstVisiableCell()
        {
            var scols = this.SortedColumns;
            for (int i = 0; i < this.RowCount; i++)
            {
                for (int j = 0; j < scols.Count; j++)
                {
                    DataGridViewCell cell = this[scols[j].Index, i];
                    if (cell.Visible)
                    {
                        return cell;
                    }
                }
            }
            return null;
        }

        private DataGridViewCell GetLastVisiableCell()
        {
            var scols = this.SortedColumns;
            for (int i = this.RowCount - 1; i >= 0; i--)
            {
                for (int j = scols.Count - 1; j >= 0; j--)
                {
                    DataGridViewCell cell = this[scols[j].Index, i];
                    if (cell.Visible)
                    {
                        return cell;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing unless the source is a Form that is this grid's own top-level control, that
        /// form is maximized, and a resize while minimized marked the grid.
        /// </summary>
        private void BeginResetLayoutWhenTopLevelWindowMaximize(Control control)
        {
            try
            {
                Form form = control as Form;
                if (form == null)
                {
                    return;
                }

                Control topLevelControl = this.TopLevelControl;
                var isSecondWindow = !object.ReferenceEquals(form, topLevelControl);
                if (isSecondWindow)
                {
                    return;
                }

                FormWindowState state = form.WindowState;
                if (state != FormWindowState.Maximized)
                {
                    return;
                }

                if (!this.resettingLayoutWhenMaximize)
                {
                    return;
                }

                // BeginInvoke posts the reset to the UI thread's message queue, so it runs after
                // the current notification returns.
                Action action = this.ResetLayoutWhenTopLevelWindowMaximize;
                this.BeginInvoke(action);
            }
            catch (Exception e)
            {
                //Nothing to do;
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
        }

        private void MarkResettingLayoutWhenResize()
        {
            // Only a resize while the top-level Form is minimized sets the flag; other resizes
            // leave it as it is.
            Form form = this.TopLevelControl as Form;
            bool isMin = form != null && form.WindowState == FormWindowState.Minimized;
            if (!isMin)
            {
                return;
            }
            this.resettingLayoutWhenMaximize = true;
        }

        private void ResetLayoutWhenTopLevelWindowMaximize()
        {
            // Cleared first, so one marked minimize leads to one reset.
            this.resettingLayoutWhenMaximize = false;
            this.ResetDataGridViewInternalLayout();
        }

        private void ResetDataGridViewInternalLayout()
        {
            try
            {
                //Bug:DataGridView没有重新布局问题导致后面的表格也没有重新布局，这边连续微调DataGridView的大小，调整宽度触发重新布局
                Rectangle originalBounds = this.Bounds;
                Rectangle newBounds = originalBounds;
                // Inflate(1, 0) widens the bounds by 2 and moves them left by 1; restoring the
                // original bounds right after makes two width changes. Example: (10, 10, 200, 100)
                // becomes (9, 10, 202, 100), then goes back.
                newBounds.Inflate(1, 0);
                this.Bounds = newBounds;
                this.Bounds = originalBounds;
            }
            catch (Exception e)
            {
                // Every exception is logged; only critical ones are rethrown.
                GenericLogger<ExceptionLogger>.RecordInfo(e);
                if (ExceptionHelper.IsCritialException(e))
                {
                    throw;
                }
            }
        }
        #endregion
    }
}
