/*
 * Grid column whose cells are DataGridViewResultCell by default and which cannot be sorted by
 * clicking its header.
 */
using System;
using Quavito.Hematology.ClientCommonTypes;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using Quavito.Hematology.CustomControls;

namespace LabXpertDmuClient
{
    /// <summary>
    /// DataGridViewColumn derivative that works with the DataGridViewResultCell cell type.
    /// </summary>
    public class ResultColumn : DataGridViewColumn
    {
        public ResultColumn()
            : base()
        {
            this.CellTemplate = new DataGridViewResultCell();
            this.SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        public override DataGridViewCell CellTemplate
        {
           get 
            {
                return base.CellTemplate;
            }
            set 
            {
                // Accepts null or a template whose type DataGridViewResultCell can be assigned to,
                // meaning DataGridViewResultCell itself or one of its base types; anything else
                // throws InvalidCastException.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(DataGridViewResultCell)))
                    throw new InvalidCastException();   

                base.CellTemplate = value; 
            } 
        } 

        public override object Clone()
        {
            return (ResultColumn)base.Clone();
        }

        public override string ToString()
        {
            // Produces text such as "ResultColumn { Name=Result, Index=3 }", with the index
            // formatted for the current culture.
            StringBuilder buf = new StringBuilder(64);
            buf.Append("ResultColumn { Name=");
            buf.Append(Name);
            buf.Append(", Index=");
            buf.Append(Index.ToString(CultureInfo.CurrentCulture));
            buf.Append(" }");
            return buf.ToString();
        }
    }
}
