/*
 * Defines a DataGridView text cell that edits through MRTextBoxEditingControl and, for digit-only
 * input with truncation turned on, clamps and rounds numbers before they are stored. The cell
 * holds an advanced-property object and an IME flag. The owning column writes them, Clone carries
 * them to new cells, and InitializeEditingControl pushes them into the grid's shared editing
 * control each time editing starts. SetValue reads the same advanced property to decide whether to
 * reshape a value, and PositionEditingControl lets the base place the control before matching the
 * host panel's color to it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Drawing.Design;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// DataGridView文本框单元格
    /// </summary>
    public class MRDataGridViewTextBoxCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// TextBox高级属性
        /// </summary>
        private MRTextBoxAdvancedProperty advancedProperty;

        /// <summary>
        /// 是否禁用IME
        /// </summary>
        private Boolean disableImeMode;

        public MRDataGridViewTextBoxCell()
        { }

        #region DataGridViewCell member

        /// <summary>
        /// 编辑控件
        /// </summary>
        public override Type EditType
        {
            get
            {
                // While a cell of this class is being edited, the grid creates or reuses one
                // control of this type, and InitializeEditingControl then configures it.
                return typeof(MRTextBoxEditingControl);
            }
        }

        /// <summary>
        /// 单元格值类型
        /// </summary>
        public override Type ValueType
        {
            get
            {
                return typeof(String);
            }
        }

        /// <summary>
        /// 新行默认值
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                // Rows added by the user start with an empty string rather than null.
                return String.Empty;
            }
        }

        #endregion

        #region TextBoxColumn member

        /// <summary>
        /// 高级属性
        /// </summary>
        public MRTextBoxAdvancedProperty AdvancedProperty
        {
            get
            {
                return this.advancedProperty;
            }
            set
            {
                this.advancedProperty = value;
            }
        }

        /// <summary>
        /// 禁用InputMethod.
        /// </summary>
        [DefaultValue(false)]
        public Boolean DisableImeMode
        {
            get
            {
                return this.disableImeMode;
            }
            set
            {
                this.disableImeMode = value;
            }
        }

        #endregion

        #region SetValue

        /// <summary>
        /// 设置值
        /// </summary>
        /// <param name="rowIndex">行号</param>
        /// <param name="value">值</param>
        protected override bool SetValue(Int32 rowIndex, Object value)
        {
            // The steps below run only for a non-null value with truncation turned on for
            // digit-only input; in every other case the value is stored as given.
            if (value == null
                || this.advancedProperty == null
                || this.advancedProperty.IsTruncate == false
                || this.advancedProperty.InputType != InputControl.DigitalOnly)
            {
                return base.SetValue(rowIndex, value);
            }

            Double maxvalue = this.advancedProperty.Maxvalue;
            Double minvalue = this.advancedProperty.Minvalue;
            Double inputValue = 0f;
            // Text that does not parse as a number under the current culture is stored unchanged
            // rather than rejected.
            if (Double.TryParse(value.ToString(), out inputValue) == false)
            {
                return base.SetValue(rowIndex, value);
            }

            // DecimalDigits becomes a fixed-point format; for example, 2 gives "F2". The invariant
            // culture only shapes the format string itself.
            String formatString = String.Format(CultureInfo.InvariantCulture, "F{0}", this.advancedProperty.DecimalDigits);

            if (inputValue < minvalue)
            {
                inputValue = minvalue;
            }
            else if (inputValue > maxvalue)
            {
                // A value above the maximum is shifted one decimal place at a time instead of
                // being capped, as if extra digits had been typed. With Minvalue 0, Maxvalue 100
                // and DecimalDigits 1, input 2340 becomes 234, then 23.4, which is in range and
                // formats as 23.4.
                while (inputValue > maxvalue)
                {
                    inputValue /= 10.0f;
                }
                // Dividing can push the value below the minimum: with Minvalue 50, Maxvalue 100
                // and input 200, one step gives 20, which is then clamped to 50.
                if (inputValue < minvalue)
                {
                    inputValue = minvalue;
                }
            }
            // Formatting and parsing back rounds the value to DecimalDigits places; both steps use
            // the current culture, so the text round-trips.
            inputValue = Double.Parse(inputValue.ToString(formatString));
            
            // The base receives the rounded Double, not the original object.
            return base.SetValue(rowIndex, inputValue);
        }

        #endregion

        public override object Clone()
        {
            // The subclass fields are set on the copy here, and the advanced property is cloned so
            // the copy does not share one object with this cell.
            MRDataGridViewTextBoxCell dataGridViewCell = (MRDataGridViewTextBoxCell)base.Clone();

            dataGridViewCell.advancedProperty = this.advancedProperty == null ? null : (MRTextBoxAdvancedProperty)this.advancedProperty.Clone();
            dataGridViewCell.disableImeMode = this.disableImeMode;

            return dataGridViewCell;
        }

        #region Editing Support

        /// <summary>
        /// 初始化当前编辑控件
        /// </summary>
        /// <param name="rowIndex">当前焦点单元格行号</param>
        /// <param name="initialFormattedValue">单元格格式化</param>
        /// <param name="dataGridViewCellStyle">单元格样式</param>
        public override void InitializeEditingControl(Int32 rowIndex,
                                                    Object initialFormattedValue,
                                                    DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // The grid holds a single editing control, and the as-cast leaves it untouched if it
            // is of another type.
            MRTextBoxEditingControl ctl = this.DataGridView.EditingControl as MRTextBoxEditingControl;
            if (ctl != null)
            {
                // These settings are reapplied on every edit because the same control may have
                // just served a cell with different settings.
                ctl.DisableImeMode = this.disableImeMode;
                ctl.AdvancedProperty = this.advancedProperty;
                ctl.MaxLength = this.MaxInputLength;
                // Selecting all the text lets the first keystroke replace the current value.
                ctl.SelectAll();
            }
        }

        /// <summary>
        /// 定位编辑控件
        /// </summary>
        /// <param name="setLocation">是否用控件单元格样式对其进行初始化.如果为 false 则 cellBounds 为空</param>
        /// <param name="setSize">是否用控件单元格样式对其进行初始化.如果为 false 则 cellClip 为空</param>
        /// <param name="cellBounds">需要定位控件的单元边框</param>
        /// <param name="cellClip">该单元格的裁剪区域(如果填写了该单元格没有显示出来)</param>
        /// <param name="cellStyle">单元格样式.如果 setLocation 和 setSize 都为 false 则不会使用该参数</param>
        /// <param name="singleVerticalBorderAdded">合并垂直单元格边框</param>
        /// <param name="singleHorizontalBorderAdded">合并水平单元格边框</param>
        /// <param name="isFirstDisplayedColumn">该列是否为第一个显示的列</param>
        /// <param name="isFirstDisplayedRow">改行是否为第一个显示的行</param>
        public override void PositionEditingControl(Boolean setLocation,
                                                    Boolean setSize,
                                                    Rectangle cellBounds,
                                                    Rectangle cellClip,
                                                    DataGridViewCellStyle cellStyle,
                                                    Boolean singleVerticalBorderAdded,
                                                    Boolean singleHorizontalBorderAdded,
                                                    Boolean isFirstDisplayedColumn,
                                                    Boolean isFirstDisplayedRow)
        {
            // The base places and sizes the control before the panel color is matched below.
            base.PositionEditingControl(setLocation,
                                        setSize,
                                        cellBounds,
                                        cellClip,
                                        cellStyle,
                                        singleVerticalBorderAdded,
                                        singleHorizontalBorderAdded,
                                        isFirstDisplayedColumn,
                                        isFirstDisplayedRow);

            // These checks skip the recolor when the cell is not in a grid, no edit is active, or
            // the control has no panel as its parent.
            if (this.DataGridView != null
                && this.DataGridView.EditingControl != null
                && this.DataGridView.EditingControl.Parent is Panel)
            {
                // Gives the hosting panel the text box's color, so any panel area around the box
                // shows no different color. The panel is the editing control's parent: Mono has no
                // EditingPanel and hosts the control in the grid itself, which keeps its color.
                this.DataGridView.EditingControl.Parent.BackColor = this.DataGridView.EditingControl.BackColor;
            }
        }
        #endregion
    }
}
