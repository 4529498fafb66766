using System.Collections.Generic;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.CommonTypes;

namespace LabXpertDmuClient
{
    public class A1cResultControl : ParamResultControl
    {
        /// <summary>
        /// A1c views keep only the status, name, flag, result and unit columns, and show the
        /// reported parameters.
        /// </summary>
        protected override void LoadTestParam()
        {
            this.AdjustColumns(new List<string>() { ColStatus, ColParamName, ColFlag, ColResult, ColUnit });
            this.displyParamTypes = new List<ParamUseType>() { ParamUseType.RePort };
        }
    }
}
