/*
 * Builds a grid column that stores check-box style values but paints each cell as a centred
 * radio-button glyph. The column only installs the custom cell as its template. The cell adds an
 * Enabled flag, copies it when cloned, and replaces painting so the background is the style's back
 * colour and the glyph shows either a bool or a SelectedStatus value.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.CustomControls
{
    public class MRDataGridViewRadiobuttonColumn : DataGridViewCheckBoxColumn
    {
        public MRDataGridViewRadiobuttonColumn()
        {
            // Every new cell in this column is cloned from this template, so each one gets the
            // radio-button painting.
            CellTemplate = new MRDataGridViewRadiobuttonCell();
        }
    }

    public class MRDataGridViewRadiobuttonCell : DataGridViewCheckBoxCell
    {
        #region 重写的属性/方法

        /// <summary>
        /// 表示 DataGridViewCell 或从中继承的类是否可以被选定且可以编辑。 用户无法修改表示只读单元格的单元格的值；
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// 克隆当前的单元格
        /// </summary>
        /// <returns>当前单元格的拷贝</returns>
        public override object Clone()
        {
            var cell = (MRDataGridViewRadiobuttonCell)base.Clone();
            // The base clone copies only the base cell's own properties, so the added flag is
            // copied here; without this line a clone would fall back to the constructor's true.
            cell.Enabled = Enabled;
            return cell;
        }

        /// <summary>
        /// 默认可用
        /// </summary>
        public MRDataGridViewRadiobuttonCell()
        {
            Enabled = true;
        }

        /// <summary>
        /// 在DataGridView 进行绘图的过程中发生的事件
        /// </summary>
        /// <param name="graphics">进行绘图过程中的图形背景</param>
        /// <param name="clipBounds">剪切边框</param>
        /// <param name="cellBounds">单元格边框</param>
        /// <param name="rowIndex">行索引</param>
        /// <param name="elementState">DataGridView这个按钮单元格的状态</param>
        /// <param name="value">单元格的值</param>
        /// <param name="formattedValue">单元格显示的值</param>
        /// <param name="errorText">该单元格的错误信息</param>
        /// <param name="cellStyle">单元格风格</param>
        /// <param name="advancedBorderStyle">单元格边框</param>
        /// <param name="paintParts">单元格的哪一部分需要绘制</param>
        protected override void Paint(
            Graphics graphics,
            Rectangle clipBounds,
            Rectangle cellBounds,
            int rowIndex,
            DataGridViewElementStates elementState,
            object value,
            object formattedValue,
            string errorText,
            DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            // The plain back colour is used even for a selected cell, since no selection colour is
            // consulted here.
            if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
            {
                //背景色始终不变
                var cellBackground = new SolidBrush(cellStyle.BackColor);
                graphics.FillRectangle(cellBackground, cellBounds);
                cellBackground.Dispose();
            }

            if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
            {
                // Border drawing is left to the base implementation with the border style passed
                // in.
                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            }

            System.Windows.Forms.VisualStyles.RadioButtonState state;

            // A null or database null value paints as unchecked, and a bool paints as checked when
            // true. Any other boxed type that cannot be unboxed to SelectedStatus throws InvalidCastException.
            if (value is bool
                ? (bool)value
                : value != null && !(value is System.DBNull) && (SelectedStatus)value == SelectedStatus.Selected)
            {
                state = System.Windows.Forms.VisualStyles.RadioButtonState.CheckedNormal;
            }
            else
            {
                state = System.Windows.Forms.VisualStyles.RadioButtonState.UncheckedNormal;
            }

            // The glyph size is asked from the renderer for the chosen state, so centring fits the
            // current visual style.
            var size = RadioButtonRenderer.GetGlyphSize(graphics, state);

            var p = new Point(cellBounds.X, cellBounds.Y);
            // Integer division centres the glyph; for a 100-pixel-wide cell and a 13-pixel glyph,
            // X moves in by 43.
            p.X = p.X + (cellBounds.Width - size.Width) / 2;
            p.Y = p.Y + (cellBounds.Height - size.Height) / 2;

            // The glyph is drawn whatever paint parts were requested, and always in a normal
            // state, never hot, pressed or disabled.
            RadioButtonRenderer.DrawRadioButton(graphics, p, state);
        }

        #endregion
    }
}
