using System.Windows.Forms;

namespace LabXpertDmuClient
{
    /// <summary>
    /// Check box column of the order grids. Cells show their box centred in the cell.
    /// </summary>
    public class MRDataGridViewCheckBoxColumn : DataGridViewCheckBoxColumn
    {
        public MRDataGridViewCheckBoxColumn()
        {
            DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }
    }
}
