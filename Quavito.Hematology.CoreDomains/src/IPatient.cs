/*
 * Declares a patient entity that returns history samples for a given sample and report type,
 * limited by maxCount.
 */
using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public interface IPatient : IEntityObjectRoot<string>, IHistoryAdapter
    {
        List<ISample> GetHistorySamples(ISample sample,ReportType reportType,int maxCount);
    }
}
