/*
 * Defines a combo box grid column whose cell template is an MRDataGridViewComboBoxCell and which
 * exposes that cell's DrawMode. Setting DrawMode updates the template and every cell of this
 * column already in the grid, so new and existing rows agree. Clone copies DrawMode, which the
 * base clone does not know about.
 */
using System;
using System.Windows.Forms;
namespace Quavito.Hematology.PublicControls
{
    public class MRDataGridViewComboBoxColumn : DataGridViewComboBoxColumn
    {
        public MRDataGridViewComboBoxColumn()
        {
            this.CellTemplate = new MRDataGridViewComboBoxCell();
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // A null template passes through; otherwise the runtime type is checked against
                // MRDataGridViewComboBoxCell with IsAssignableFrom, and a failing check throws
                // before the base template changes.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(MRDataGridViewComboBoxCell)))
                {
                    throw new InvalidCastException("Must be a MRDataGridViewComboBoxCell");
                }
                base.CellTemplate = value;
            }
        }

        public DrawMode DrawMode
        {
            get
            {
                // With no template there is no DrawMode to report, so reading throws instead of
                // returning a default.
                if (this.MRDataGridViewComboBoxCellTemplate == null)
                {
                    throw new InvalidOperationException();
                }
                return this.MRDataGridViewComboBoxCellTemplate.DrawMode;
            }
            set
            {
                
                // The template is updated first so rows added afterwards get the new mode when
                // they clone it.
                this.MRDataGridViewComboBoxCellTemplate.DrawMode = value;
                if (this.DataGridView != null)
                {
                    DataGridViewRowCollection rows = this.DataGridView.Rows;
                    int rowCount = rows.Count;
                    for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        // SharedRow reads the cell without unsharing the row; the as-cast skips
                        // cells of other types in this column.
                        MRDataGridViewComboBoxCell cell = rows.SharedRow(rowIndex).Cells[this.Index] as MRDataGridViewComboBoxCell;
                        if (cell != null)
                        {
                            cell.DrawMode = value;
                        }
                    }
                }
            }
        }

        private MRDataGridViewComboBoxCell MRDataGridViewComboBoxCellTemplate
        {
            get
            {
                return (MRDataGridViewComboBoxCell)this.CellTemplate;
            }
        }

        public override object Clone()
        {
            MRDataGridViewComboBoxColumn column = (MRDataGridViewComboBoxColumn)base.Clone();
            column.DrawMode = this.DrawMode;
            return column;
        }
    }
}
