/*
 * An MRTextBox that a DataGridView hosts while a cell is edited. The grid supplies itself, the row
 * and the value through the IDataGridViewEditingControl members, applies the cell style and calls
 * PrepareEditingControlForEdit. The first text change after valueChanged is cleared marks the
 * current cell dirty. EditingControlWantsInputKey decides which arrow and editing keys stay in the
 * text and which go to the grid.
 */
using System;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// MRTextBox used as the editing control of MRDataGridViewTextBoxCell, so grid edits get the
    /// same input checks as the text box.
    /// </summary>
    public class MRTextBoxEditingControl : MRTextBox, IDataGridViewEditingControl
    {
        private DataGridView dataGridView;
        private bool valueChanged;
        private int rowIndex;

        public MRTextBoxEditingControl()
        {
            this.TabStop = false;
        }

        /// <summary>
        /// When true the grid turns the IME off while this control edits.
        /// </summary>
        public bool DisableImeMode { get; set; }

        public DataGridView EditingControlDataGridView
        {
            get { return this.dataGridView; }
            set { this.dataGridView = value; }
        }

        public object EditingControlFormattedValue
        {
            get { return this.Text; }
            // A value that is not a string sets the text to null, which the text box shows as
            // empty.
            set { this.Text = value as string; }
        }

        public int EditingControlRowIndex
        {
            get { return this.rowIndex; }
            set { this.rowIndex = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return this.valueChanged; }
            set { this.valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.IBeam; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            // A text box does not accept a transparent back color, so the alpha is forced to 255
            // and the red, green and blue parts of the cell color are kept.
            if (dataGridViewCellStyle.BackColor.A < 255)
            {
                this.BackColor = System.Drawing.Color.FromArgb(255, dataGridViewCellStyle.BackColor);
            }
            else
            {
                this.BackColor = dataGridViewCellStyle.BackColor;
            }
        }

        /// <summary>
        /// Keys that move the caret inside the text stay with this control; the rest go to the
        /// grid.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                    // Example: in "abc" with the caret at 0 and nothing selected, Left returns
                    // false and the grid moves to the previous cell. Anywhere else, Left moves the
                    // caret.
                    return this.SelectionLength != 0 || this.SelectionStart != 0;
                case Keys.Right:
                    return this.SelectionLength != 0 || this.SelectionStart != this.TextLength;
                case Keys.Home:
                case Keys.End:
                    // Home and End stay here unless the whole text is already selected.
                    return this.SelectionLength != this.TextLength;
                case Keys.Delete:
                    // Delete stays here while there is a selection or a character right of the
                    // caret.
                    return this.SelectionLength > 0 || this.SelectionStart < this.TextLength;
            }
            // Any other key stays here only when the grid does not want it.
            return !dataGridViewWantsInputKey;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                this.SelectAll();
            }
            else
            {
                // The caret goes to the end with nothing selected.
                this.SelectionStart = this.TextLength;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Only the first change notifies the grid. Later changes notify again only after
            // EditingControlValueChanged is set back to false. With no grid attached, nothing is
            // reported.
            if (this.dataGridView != null && !this.valueChanged)
            {
                this.valueChanged = true;
                this.dataGridView.NotifyCurrentCellDirty(true);
            }
        }
    }
}
