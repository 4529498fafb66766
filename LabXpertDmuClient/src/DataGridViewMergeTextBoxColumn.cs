/*
 * Text box column whose cells are created from a DataGridViewMergeTextBoxCell template. The
 * CellTemplate setter throws InvalidCastException for a non-null template whose type is not
 * assignable from DataGridViewMergeTextBoxCell.
 */
using System;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public class DataGridViewMergeTextBoxColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewMergeTextBoxColumn()
        {
            this.CellTemplate = new DataGridViewMergeTextBoxCell();
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                if (value != null && !value.GetType().IsAssignableFrom(typeof(DataGridViewMergeTextBoxCell)))
                {
                    throw new InvalidCastException("Must be a DataGridViewMergeTextBoxCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
