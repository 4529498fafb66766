/*
 * Defines a combo box grid cell with an extra DrawMode setting; when it is OwnerDrawFixed, the
 * grid's shared editing combo is switched to owner drawing while this cell is edited. The draw
 * handler is attached in InitializeEditingControl and removed in DetachEditingControl, and the
 * combo is reset to Normal, so the next cell that uses the shared control starts from defaults.
 * SetValue also refreshes the open combo's text when code writes to the cell being edited.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
namespace Quavito.Hematology.PublicControls
{
    public class MRDataGridViewComboBoxCell : DataGridViewComboBoxCell
    {
        /// <summary>
        /// Per-cell draw mode; cells created from the column's template get it from Clone.
        /// </summary>
        private DrawMode drawMode;

        public DrawMode DrawMode
        {
            get
            {
                return drawMode;
            }
            set
            {
                drawMode = value;
            }
        }

        public override object Clone()
        {
            // The base clone does not know about DrawMode, so it is copied by hand; without this,
            // rows added from the template would fall back to the default draw mode.
            MRDataGridViewComboBoxCell cell = (MRDataGridViewComboBoxCell)base.Clone();
            cell.DrawMode = this.DrawMode;
            return cell;
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue,
                                          dataGridViewCellStyle);
            ComboBox comboBox = this.DataGridView.EditingControl as ComboBox;
            if (comboBox != null && DrawMode.OwnerDrawFixed == this.DrawMode)
            {
                comboBox.DrawMode = this.DrawMode;
                // Fits items to the row, e.g. a 30-pixel row gives 24-pixel items, leaving 3
                // pixels above and below.
                comboBox.ItemHeight = this.DataGridView.Rows[rowIndex].Height - 6;
                // Must be paired with the removal in DetachEditingControl, or handlers would pile
                // up on the shared editing control with every edit.
                comboBox.DrawItem += this.OnEditingCtrlDrawItem;
            }
        }

        public override void DetachEditingControl()
        {
            ComboBox comboBox = this.DataGridView.EditingControl as ComboBox;
            if (comboBox != null && DrawMode.OwnerDrawFixed == this.DrawMode)
            {
                comboBox.DrawItem -= this.OnEditingCtrlDrawItem;
                // Restores the shared editing control so a later cell without owner drawing is not
                // drawn by this cell's style.
                comboBox.DrawMode = DrawMode.Normal;
            }
            base.DetachEditingControl();
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            bool result = base.SetValue(rowIndex, value);
            DataGridViewComboBoxEditingControl ctrl = this.DataGridView == null
                ? null : this.DataGridView.EditingControl as DataGridViewComboBoxEditingControl;
            // A value set in code for the cell being edited would not show in the open combo, so
            // its text is refreshed.
            if (ctrl != null && -1 != rowIndex && rowIndex == ctrl.EditingControlRowIndex
                && this.ColumnIndex == this.DataGridView.CurrentCellAddress.X)
            {
                // Marks the editing control as holding no pending user change before the text is
                // replaced.
                ctrl.EditingControlValueChanged = false;
                DataGridViewCellStyle style = this.GetInheritedStyle(null, rowIndex, false);
                // A combo cell's formatted value is a string, which makes the cast valid.
                ctrl.Text = (string)this.GetFormattedValue(this.GetValue(rowIndex), rowIndex,
                    ref style, null, null, DataGridViewDataErrorContexts.Formatting);
            }
            return result;
        }

        private void OnEditingCtrlDrawItem(object sender, DrawItemEventArgs e)
        {
            // Paints the highlight for the selected item or the normal background for the others.
            e.DrawBackground();
            using (StringFormat sf = new StringFormat())
            using (SolidBrush fontDarkBrush = new SolidBrush(e.ForeColor))
            {
                // The container saves the current rendering settings so the quality changes below
                // are undone by EndContainer and do not affect later drawing in the combo.
                System.Drawing.Drawing2D.GraphicsContainer cc = e.Graphics.BeginContainer();
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Near;
                
                // An index outside Items (for example -1 when nothing is selected) or a null item
                // draws as empty text; otherwise the item's ToString is shown.
                string text = e.Index >= 0 && e.Index < this.Items.Count ?
                    this.Items[e.Index] == null ? string.Empty
                  : this.Items[e.Index].ToString() : string.Empty;

                e.Graphics.DrawString(text, e.Font, fontDarkBrush, e.Bounds, sf);

                e.Graphics.EndContainer(cc);
            }
            // Called after EndContainer, so the focus rectangle is drawn with the restored
            // graphics settings.
            e.DrawFocusRectangle();
        }
    }
}
