/*
 * Supplies a grid column, its cell type and an editing control that work together. The column
 * holds the allowed range and uses DateTimePickerCell as its template. The cell declares DateTime
 * values and opens DateTimePickerEditingControl, which reports changes back to the grid. On each
 * edit the cell copies the column's range and the stored value into the picker, and the grid reads
 * the result back as a short date string.
 */
using System;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Grid column whose cells hold a DateTime value and are edited with a date time picker.
    /// </summary>
    public class DateTimePickerColumn : DataGridViewColumn
    {
        public DateTimePickerColumn()
            : base(new DateTimePickerCell())
        {
        }

        /// <summary>
        /// The latest and earliest time the column's picker offers.
        /// </summary>
        public DateTime MaxDateTime { get; set; } = DateTimePicker.MaximumDateTime;

        public DateTime MinDateTime { get; set; } = DateTimePicker.MinimumDateTime;

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                // Null is passed through to the base; a template of any other cell type is
                // refused.
                if (value != null && !(value is DateTimePickerCell))
                {
                    throw new InvalidCastException("DateTimePickerCell");
                }
                base.CellTemplate = value;
            }
        }
    }

    public class DateTimePickerCell : DataGridViewTextBoxCell
    {
        public DateTimePickerCell()
        {
            // Outside editing, stored values display as short dates in the current culture.
            Style.Format = "d";
        }

        public override Type EditType
        {
            get { return typeof(DateTimePickerEditingControl); }
        }

        public override Type ValueType
        {
            get { return typeof(DateTime); }
        }

        public override object DefaultNewRowValue
        {
            get { return DateTime.Now; }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var picker = DataGridView.EditingControl as DateTimePickerEditingControl;
            if (picker == null)
            {
                return;
            }
            var column = OwningColumn as DateTimePickerColumn;
            if (column != null)
            {
                // The range is applied before Value because DateTimePicker refuses a Value outside
                // MinDate to MaxDate. Stored dates therefore have to lie inside the column's
                // range.
                picker.MinDate = column.MinDateTime;
                picker.MaxDate = column.MaxDateTime;
            }
            object value = GetValue(rowIndex);
            // A null, DBNull or other non-DateTime value opens the picker at the current time.
            picker.Value = value is DateTime ? (DateTime)value : (DateTime)DefaultNewRowValue;
        }
    }

    public class DateTimePickerEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        private bool valueChanged;

        public DateTimePickerEditingControl()
        {
            Format = DateTimePickerFormat.Short;
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public int EditingControlRowIndex { get; set; }

        public object EditingControlFormattedValue
        {
            // The time part is dropped. A picked value returns only its short date in the current
            // culture, and the setter parses that back to the same date at midnight.
            get { return Value.ToShortDateString(); }
            set
            {
                var text = value as string;
                DateTime date;
                // Input that is not a string, or does not parse, is ignored and the picker keeps
                // its value.
                if (text != null && DateTime.TryParse(text, out date))
                {
                    Value = date;
                }
            }
        }

        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            CalendarForeColor = dataGridViewCellStyle.ForeColor;
            CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Navigation keys always stay with the picker so the user can move between date parts.
            // Any other key goes to the picker only when the grid does not claim it.
            switch (key & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            // Marking the cell dirty tells the grid a new value is pending, so leaving the cell
            // commits it. The base then raises ValueChanged.
            valueChanged = true;
            if (EditingControlDataGridView != null)
            {
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }
            base.OnValueChanged(eventargs);
        }
    }
}
