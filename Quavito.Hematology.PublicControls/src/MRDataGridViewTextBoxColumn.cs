/*
 * Defines a DataGridView column whose cells are MRDataGridViewTextBoxCell and exposes the cell's
 * advanced property and IME flag at column level for the designer. Each setter writes the value to
 * the cell template, which new rows copy, and then to the matching cell of every existing row. The
 * getters read back from the template.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// DataGridView文本框列
    /// </summary>
    public sealed class MRDataGridViewTextBoxColumn : DataGridViewTextBoxColumn
    {
        public MRDataGridViewTextBoxColumn()
        {
            // 初始化单元格模型
            this.CellTemplate = new MRDataGridViewTextBoxCell();
            // The template must be set first, because the base constructor installs a plain text
            // cell as the template and the AdvancedProperty setter casts the template to this cell
            // type.
            this.AdvancedProperty = new MRTextBoxAdvancedProperty();
        }

        /// <summary>
        /// 单元格模型
        /// </summary>
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Ensure that the cell used for the template is a MRDataGridViewTextBoxCell.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(MRDataGridViewTextBoxCell)))
                {
                    throw new InvalidCastException("Must be a MRDataGridViewTextBoxCell");
                }
                // A null value passes the check, and the column-level getters then throw
                // InvalidOperationException.
                base.CellTemplate = value;
            }
        }

        #region AdvancedProperty

        /// <summary>
        /// 行列高级属性
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [NotifyParentProperty(true)]
        [Category("AdvancedTextBox")]
        [Description("TextBox高级属性.")]
        public MRTextBoxAdvancedProperty AdvancedProperty
        {
            get
            {
                if (this.MRDataGridViewTextBoxCellTemplate == null)
                {
                    throw new InvalidOperationException();
                }
                return this.MRDataGridViewTextBoxCellTemplate.AdvancedProperty;
            }
            set
            {
                // Rows added later get a copy of the value through the template, since cloning a
                // cell also clones its advanced property.
                this.MRDataGridViewTextBoxCellTemplate.AdvancedProperty = value;
                if (this.DataGridView != null)
                {
                    DataGridViewRowCollection dataGridViewRows = this.DataGridView.Rows;
                    int rowCount = dataGridViewRows.Count;
                    for (int rowIndex = 0; rowIndex < rowCount; ++rowIndex)
                    {
                        // SharedRow reads a row without unsharing it, and a cell in a shared row
                        // serves every row that shares it, so one write covers them all. Every
                        // existing cell is handed the same instance, not a copy.
                        MRDataGridViewTextBoxCell cell = dataGridViewRows.SharedRow(rowIndex).Cells[this.Index] as MRDataGridViewTextBoxCell;
                        if (cell != null)
                        {
                            cell.AdvancedProperty = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 禁用IME
        /// </summary>
        [DefaultValue(false)]
        public Boolean DisableImeMode
        {
            get
            {
                if (this.MRDataGridViewTextBoxCellTemplate == null)
                {
                    throw new InvalidOperationException();
                }
                return this.MRDataGridViewTextBoxCellTemplate.DisableImeMode;
            }
            set
            {
                // This follows the same pattern as AdvancedProperty: the template is set first,
                // then the cell at this column's Index in each existing row.
                this.MRDataGridViewTextBoxCellTemplate.DisableImeMode = value;
                if (this.DataGridView != null)
                {
                    DataGridViewRowCollection dataGridViewRows = this.DataGridView.Rows;
                    int rowCount = dataGridViewRows.Count;
                    for (int rowIndex = 0; rowIndex < rowCount; ++rowIndex)
                    {
                        MRDataGridViewTextBoxCell cell = dataGridViewRows.SharedRow(rowIndex).Cells[this.Index] as MRDataGridViewTextBoxCell;
                        if (cell != null)
                        {
                            cell.DisableImeMode = value;
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 强制转换单元格模型
        /// </summary>
        private MRDataGridViewTextBoxCell MRDataGridViewTextBoxCellTemplate
        {
            get
            {
                // This is a direct cast, so a template of another cell type throws
                // InvalidCastException here.
                return (MRDataGridViewTextBoxCell)this.CellTemplate;
            }
        }

        public override object Clone()
        {
            MRDataGridViewTextBoxColumn dataGridViewColumn = (MRDataGridViewTextBoxColumn)base.Clone();

            // Reassigning through the setter gives the copy its own instance instead of one shared
            // with this column.
            dataGridViewColumn.AdvancedProperty = this.AdvancedProperty == null ? null : (MRTextBoxAdvancedProperty)this.AdvancedProperty.Clone();

            return dataGridViewColumn;
        }
    }
}
