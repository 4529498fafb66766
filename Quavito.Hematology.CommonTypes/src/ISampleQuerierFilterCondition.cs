using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{ 
    /// <summary>
    /// represent the single/batch entry's query condition 
    /// </summary>
    public interface ISampleQuerierFilterCondition
    {
        /// <summary>
        /// Gets the report type
        /// </summary>
        List<ReportType> ReportTypes { get; }
    }
}
