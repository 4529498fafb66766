/*
 * Provides a DataGridView text column whose cells carry an MRTextBoxAdvancedProperty that is
 * handed to the MRTextBoxEditingControl while a cell is edited. The column keeps that property on
 * its DGVTextBoxCell template and copies it to every row's cell when it is set. Each cell's
 * SetValue can clamp or shrink numeric input into a range and round it before storing.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// 带高级属性的文本框列
    /// </summary>
    public sealed class DGVTextBoxColumn : DataGridViewTextBoxColumn
    {
        public DGVTextBoxColumn()
        {
            // The template must be a DGVTextBoxCell before AdvancedProperty is assigned. The
            // setter casts the template through MRDataGridViewTextBoxCellTemplate, and the base
            // column's default template would fail that cast.
            this.CellTemplate = new DGVTextBoxCell();
            this.AdvancedProperty = new MRTextBoxAdvancedProperty();
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                // A null template passes to the base; a non-null value passes only when
                // DGVTextBoxCell is assignable to its runtime type.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(DGVTextBoxCell)))
                {
                    throw new InvalidCastException("Must be a MRDataGridViewTextBoxCell");
                }
                base.CellTemplate = value;
            }
        }

        [Category("AdvancedTextBox")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [Description("TextBox高级属性.")]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MRTextBoxAdvancedProperty AdvancedProperty
        {
            get
            {
                // Throws rather than returning null when the column has no template.
                if (this.MRDataGridViewTextBoxCellTemplate == null)
                {
                    throw new InvalidOperationException();
                }
                return this.MRDataGridViewTextBoxCellTemplate.AdvancedProperty;
            }
            set
            {
                this.MRDataGridViewTextBoxCellTemplate.AdvancedProperty = value;
                // A column not yet in a grid only updates its template. Otherwise each existing
                // row's cell in this column also receives the value. SharedRow reads rows without
                // unsharing them.
                if (this.DataGridView != null)
                {
                    DataGridViewRowCollection rows = this.DataGridView.Rows;
                    int rowCount = rows.Count;
                    for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        DGVTextBoxCell cell = rows.SharedRow(rowIndex).Cells[this.Index] as DGVTextBoxCell;
                        if (cell != null)
                        {
                            cell.AdvancedProperty = value;
                        }
                    }
                }
            }
        }

        private DGVTextBoxCell MRDataGridViewTextBoxCellTemplate
        {
            get { return (DGVTextBoxCell)this.CellTemplate; }
        }

        public override object Clone()
        {
            // The base clone copies the template, and the cell's Clone copies its property. The
            // clone is then given its own copy of this column's property, so the two columns do
            // not edit one object.
            DGVTextBoxColumn column = (DGVTextBoxColumn)base.Clone();
            column.AdvancedProperty = this.AdvancedProperty == null ? null : (MRTextBoxAdvancedProperty)this.AdvancedProperty.Clone();
            return column;
        }
    }

    /// <summary>
    /// 带高级属性的文本框单元格
    /// </summary>
    public class DGVTextBoxCell : DataGridViewTextBoxCell
    {
        private MRTextBoxAdvancedProperty advancedProperty;

        public DGVTextBoxCell()
        {
        }

        public override Type EditType
        {
            get { return typeof(MRTextBoxEditingControl); }
        }

        public override Type ValueType
        {
            get { return typeof(string); }
        }

        public override object DefaultNewRowValue
        {
            get { return string.Empty; }
        }

        public MRTextBoxAdvancedProperty AdvancedProperty
        {
            get { return this.advancedProperty; }
            set { this.advancedProperty = value; }
        }

        public override object Clone()
        {
            DGVTextBoxCell cell = (DGVTextBoxCell)base.Clone();
            cell.advancedProperty = this.advancedProperty == null ? null : (MRTextBoxAdvancedProperty)this.advancedProperty.Clone();
            return cell;
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            MRTextBoxEditingControl editingControl = this.DataGridView.EditingControl as MRTextBoxEditingControl;
            if (editingControl != null)
            {
                // Each edit session reapplies the cell's property and length limit to the reused
                // editing control. SelectAll then selects the whole text.
                editingControl.AdvancedProperty = this.advancedProperty;
                editingControl.MaxLength = this.MaxInputLength;
                editingControl.SelectAll();
            }
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            // Other input is stored unchanged: null values, cells with no property, truncation
            // off, or an input type other than DigitalOnly.
            if (value == null || this.advancedProperty == null || !this.advancedProperty.IsTruncate || InputControl.DigitalOnly != this.advancedProperty.InputType)
            {
                return base.SetValue(rowIndex, value);
            }

            double maxValue = this.advancedProperty.Maxvalue;
            double minValue = this.advancedProperty.Minvalue;
            double number = 0d;
            // Text that does not parse as a double under the current culture is stored unchanged.
            if (!double.TryParse(value.ToString(), out number))
            {
                return base.SetValue(rowIndex, value);
            }

            string format = string.Format(CultureInfo.InvariantCulture, "F{0}", this.advancedProperty.DecimalDigits);
            if (number < minValue)
            {
                number = minValue;
            }
            else if (number > maxValue)
            {
                // Values above the range are shifted right by a digit until they fit, not clamped.
                // For example, with Maxvalue 100, 4567 becomes 456.7 and then 45.67.
                while (number > maxValue)
                {
                    number /= 10d;
                }
            }
            // Rounds to DecimalDigits through invariant "F" formatting and stores the result as a
            // double. With DecimalDigits 1, 45.67 becomes 45.7.
            number = double.Parse(number.ToString(format, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            return base.SetValue(rowIndex, number);
        }
    }
}
