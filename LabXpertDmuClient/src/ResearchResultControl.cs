/*
 * Result grid for research-use parameters, showing the shared result and history columns but no
 * selection or scale column, so no review check boxes appear.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Utility;


using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    public class ResearchResultControl : ParamResultControl
    {
        protected override void LoadTestParam()
        {
            AdjustColumns(new List<string>() { ColStatus, ColParamName, ColFlag, ColResult, ColDeltaCheckA, ColHistory1, ColHistory2, ColUnit });
            displyParamTypes = new List<ParamUseType>() { ParamUseType.Research };
        }
    }
}
