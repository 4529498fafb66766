/*
 * Static helpers that apply the operator theme by taking colors from the LabXpertColorTable
 * singleton and fonts and sizes from LabXpertThemeManager, then painting a rounded grid border or
 * styling a grid or menu item.
 */
using System.Drawing;
using Quavito.Hematology.PublicControls;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    /// <summary>
    /// LabXpert 用户界面绘制助手
    /// </summary>
    public class OperatorRenderHelper
    {
        /// <summary>
        /// Corner radius passed to DrawHelper.RoundRectangle for the border path.
        /// </summary>
        private const int DgvBorderRadius = 3;
        private const int DgvBorderWidth = 2;

        /// <summary>
        /// 绘制报表特殊边框
        /// </summary>
        public static void DrawDgvBorder(Graphics graph, Rectangle rect)
        {
            // The container saves the caller's Graphics state, so the quality settings changed
            // below are undone at EndContainer.
            GraphicsContainer container = graph.BeginContainer();
            graph.SmoothingMode = SmoothingMode.Default;
            graph.CompositingQuality = CompositingQuality.Default;
            graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            using (Pen pen = new Pen(LabXpertColorTable.Instance.OperatorDgvBorderColor, DgvBorderWidth))
            {
                // Only the two bottom corners are rounded; the top edge stays square.
                using (GraphicsPath gPath = DrawHelper.RoundRectangle(rect, OperatorRenderHelper.DgvBorderRadius, Corners.SouthWest | Corners.SouthEast))
                {
                    graph.DrawPath(pen, gPath);
                }
            }
            graph.EndContainer(container);
        }

        /// <summary>
        /// 设置 DataGridView 的通用样式
        /// </summary>
        public static void SetDgvStyle(MRDataGridView dgv)
        {
            // Header visual styles must be off, or WinForms ignores the header BackColor set
            // below.
            dgv.EnableHeadersVisualStyles = false;
            // Disabling header resizing keeps the ColumnHeadersHeight assigned later from being
            // overridden by automatic sizing.
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgv.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            dgv.ColumnHeadersDefaultCellStyle.BackColor = LabXpertColorTable.Instance.OperatorDgvHeaderColor;
            dgv.ColumnHeadersDefaultCellStyle.ForeColor = LabXpertColorTable.Instance.OperatorForeColorDark;
            // Headers use a 16 px font and cells an 18 px font; pixel units keep these sizes
            // independent of point conversion.
            dgv.ColumnHeadersDefaultCellStyle.Font = LabXpertThemeManager.GetLanguageFont(16, FontStyle.Regular, GraphicsUnit.Pixel);
            dgv.AlternatingRowsDefaultCellStyle.BackColor = LabXpertColorTable.Instance.OperatorDgvAltRowBackColor;
            dgv.AlternatingRowsDefaultCellStyle.ForeColor = LabXpertColorTable.Instance.OperatorForeColorDark;
            dgv.DefaultCellStyle.ForeColor = LabXpertColorTable.Instance.OperatorForeColorDark;
            dgv.DefaultCellStyle.SelectionBackColor = LabXpertColorTable.Instance.OperatorDgvRowSelectedBackColor;
            dgv.DefaultCellStyle.SelectionForeColor = LabXpertColorTable.Instance.OperatorForeColorDark;
            dgv.GridColor = LabXpertColorTable.Instance.OperatorDgvGridColor;
            dgv.DefaultCellStyle.Font = LabXpertThemeManager.GetLanguageFont(18, FontStyle.Regular, GraphicsUnit.Pixel);
            dgv.ColumnHeadersHeight = LabXpertThemeManager.OperatorDgvHeaderHeight;
            // RowTemplate height applies only to rows created after this call, so style the grid
            // before filling it.
            dgv.RowTemplate.Height = LabXpertThemeManager.OperatorDgvRowHeight;
        }

        /// <summary>
        /// 设置 MenuItem 的通用样式
        /// </summary>
        public static void SetLxmStyle(LabXpertMenuItem item)
        {
            // Checked items swap to the bookmark background and dark text; unchecked items use the
            // content background with lighter text.
            item.Font = LabXpertThemeManager.GetLanguageFont(18, FontStyle.Regular, GraphicsUnit.Pixel);
            item.UncheckedBackColor = LabXpertColorTable.Instance.OperatorContentBackColor;
            item.CheckedBackColor = LabXpertColorTable.Instance.BookMarkCheckedBackColor;
            item.CheckedForeColor = LabXpertColorTable.Instance.OperatorForeColorDark;
            item.UnCheckedForeColor = LabXpertColorTable.Instance.OperatorForColorLightDark;
        }


    }
}
