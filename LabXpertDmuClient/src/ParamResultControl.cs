/*
 * Result grid that sets its columns on construction by calling the virtual LoadTestParam, which
 * subclasses override to choose other columns.
 */
using System.Collections.Generic;
using Quavito.Hematology.LabXpertServices;

namespace LabXpertDmuClient
{
    public class ParamResultControl : ResultControlbase
    {
        public ParamResultControl()
            : base()
        {
            this.LoadTestParam();
        }

        protected virtual void LoadTestParam()
        {
            this.AdjustColumns(new List<string>() { ColStatus, ColParamName, ColFlag, ColResult, ColDeltaCheckA, ColHistory1, ColHistory2, ColUnit, ColScale });
        }
    }
}
