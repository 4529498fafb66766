/*
 * Draws a check box inside a grid column header and lets a left click on it toggle a header-wide
 * state that listeners receive through OnCheckBoxClicked. Paint records where the glyph sits, and
 * OnMouseClick hit-tests clicks against that stored geometry, so a click can only land after the
 * header has been painted. FreshState puts the box back to the mixed state and decides whether
 * clicks are honoured at all.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace LabXpertDmuClient
{
    public class DataGridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
    {
        /// <summary>
        /// Receives the header's state after a click has toggled it.
        /// </summary>
        public delegate void CheckBoxClickedHandler(CheckBoxState cbState);
        public event CheckBoxClickedHandler OnCheckBoxClicked;
        private Point checkBoxLocation;
        private Size checkBoxSize;
        private Point cellLocation = new Point();
        private CheckBoxState cbxState = CheckBoxState.MixedNormal;

        // When edit finish , disable editing mode
        private bool editting = false;

        public DataGridViewCheckBoxHeaderCell()
        {
        }

        /// <summary>
        /// The cell must already belong to a grid, since it invalidates through DataGridView;
        /// passing false makes later clicks be ignored.
        /// </summary>
        public void FreshState(bool isEdit)
        {
            editting = isEdit;
            this.cbxState= CheckBoxState.MixedNormal;
            this.DataGridView.InvalidateCell(this);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            int offsetY = 3;
            checkBoxSize = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
            checkBoxLocation.X = cellBounds.Location.X + 2;
            // Centres the glyph vertically, then shifts it down by offsetY; cell top 0, height 24
            // and glyph height 13 give 0 + 12 - 6 + 3 = 9.
            checkBoxLocation.Y = cellBounds.Location.Y + (cellBounds.Height / 2) - (checkBoxSize.Height / 2) + offsetY;
            cellLocation = cellBounds.Location;
            CheckBoxRenderer.DrawCheckBox(
                graphics, checkBoxLocation, new Rectangle(checkBoxLocation.X + 5, offsetY, cellBounds.Width, cellBounds.Height), formattedValue.ToString(), cellStyle.Font, false, cbxState);
        }
        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (!editting)
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                // e.X and e.Y are relative to the cell, so adding the origin saved by Paint
                // matches checkBoxLocation's coordinates; a cell at X 50 clicked at e.X 5 gives
                // 55, inside a glyph spanning 52 to 65.
                Point cellPosition = new Point(e.X + cellLocation.X, e.Y + cellLocation.Y);

                if (cellPosition.X >= checkBoxLocation.X && 
                    cellPosition.X <= (checkBoxLocation.X + checkBoxSize.Width) && 
                    cellPosition.Y >= checkBoxLocation.Y && 
                    cellPosition.Y <= (checkBoxLocation.Y + checkBoxSize.Height)) 
                {
                    // Mixed and unchecked both become checked and checked becomes unchecked,
                    // before listeners are told, so they get the new state.
                    if (cbxState == System.Windows.Forms.VisualStyles.CheckBoxState.MixedNormal ||
                        cbxState == System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal)
                    {
                        cbxState = System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal;
                    }
                    else if (cbxState == System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal)
                    {
                        cbxState = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
                    }
                    
                    if (OnCheckBoxClicked != null)
                        OnCheckBoxClicked(this.cbxState);
                    this.DataGridView.InvalidateCell(this);
                }
                base.OnMouseClick(e);
            }
        }
    }
}
