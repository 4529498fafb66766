/*
 * Sets up a result grid control that, on construction, passes a fixed list of six columns to the
 * base class, reports no editable columns, and does nothing on cell double-clicks.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public class ReferenceResultControl : ResultControlbase
    {
        #region Constructor

        public ReferenceResultControl()
        {
            // LoadTestParam is virtual, so a subclass override runs here, before that subclass's
            // own constructor body.
            LoadTestParam();
        }

        #endregion

        protected override List<string> EditableColumns
        {
            // A new empty list on each call means no column is listed as editable.
            get { return new List<string>(); }
        }

        protected virtual void LoadTestParam()
        {
            // Hands the six column names, in this order, to the base class's AdjustColumns.
            AdjustColumns(new List<string>(new[]
                                                       {
                                                           ColParamName,
                                                           ColFlag,
                                                           ColResult,
                                                           ColRefFlag,
                                                           ColRefResult,
                                                           ColUnit,
                                                       }));
        }

        /// <summary>
        /// Empty body with no base call, so the base implementation never runs for this control.
        /// </summary>
        protected override void OnResultDgvCellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }
    }
}
