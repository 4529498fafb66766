/*
 * Grid column whose cells are DataGridViewResultFlagCell. The constructor installs one as the
 * template and turns sorting off. The CellTemplate setter throws InvalidCastException for a value
 * failing its type check and passes null on to the base. ToString gives the name and index, for
 * example "ResultFlagColumn { Name=Flag, Index=3 }".
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public class ResultFlagColumn : DataGridViewColumn
    {
        public ResultFlagColumn() : base(new DataGridViewResultFlagCell())
        {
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
                if (value != null && !(value.GetType().IsAssignableFrom(typeof(DataGridViewResultFlagCell))))
                {
                    throw new InvalidCastException();
                }
                base.CellTemplate = value;
            }
        }

        public override object Clone()
        {
            return (ResultFlagColumn)base.Clone();
        }

        public override string ToString()
        {
            var sb = new StringBuilder(64);
            sb.Append("ResultFlagColumn { Name=");
            sb.Append(this.Name);
            sb.Append(", Index=");
            sb.Append(this.Index.ToString(CultureInfo.CurrentCulture));
            sb.Append(" }");
            return sb.ToString();
        }
    }
}
