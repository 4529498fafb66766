/*
 * Wraps the ReportType list passed to its constructor and exposes it through a get-only property.
 * The reference is kept as given, with no copy and no null check.
 */
using System.Collections.Generic;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class SampleListPlateTabShowCondition
    {
        private List<ReportType> reportTypes;

        public SampleListPlateTabShowCondition(List<ReportType> srcReportTypes)
        {
            reportTypes = srcReportTypes;
        }

        public List<ReportType> ReportTypes
        {
            get
            {
                return reportTypes;
            }
        }
    }
}
