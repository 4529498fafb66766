/*
 * Grid column whose default cell template is FarAlignDataGridViewCell, so new cells it creates use
 * the far-aligned painting.
 */
using System;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public class FarAlignDataGridViewColumn : DataGridViewTextBoxColumn
    {
        public FarAlignDataGridViewColumn()
        {
            CellTemplate = new FarAlignDataGridViewCell();
        }
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // IsAssignableFrom is called on the given type, so FarAlignDataGridViewCell and
                // its base types such as DataGridViewTextBoxCell are accepted, subclasses throw,
                // and null passes through.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(FarAlignDataGridViewCell)))
                {
                    throw new InvalidCastException("Must be a FarAlignDataGridViewCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
