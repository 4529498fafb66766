using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// History source used when a rule runs without one: there is never any history.
    /// </summary>
    internal class EmptyHistoryAdapter : IHistoryAdapter
    {
        public bool ExistsHistoryAdapter(IRuleProcessDataAccessor adapter, ReportType reportType, int range)
        {
            return false;
        }

        public List<IRuleProcessDataAccessor> GetsHistoryAdapters(IRuleProcessDataAccessor adapter, ReportType reportType, int range, int maxCount, bool isFirstTime = false)
        {
            return new List<IRuleProcessDataAccessor>();
        }
    }
}
