/*
 * Declares lookups of IRuleProcessDataAccessor records for an accessor, ReportType and int range,
 * as a bool check or a list capped by maxCount.
 */
using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public interface IHistoryAdapter
    {
        bool ExistsHistoryAdapter(IRuleProcessDataAccessor adapter, ReportType reportType, int range);

        /// <summary>
        /// isFirstTime defaults to false.
        /// </summary>
        List<IRuleProcessDataAccessor> GetsHistoryAdapters(IRuleProcessDataAccessor adapter, ReportType reportType, int range, int maxCount, bool isFirstTime = false);
    }
}
