/*
 * Produces daily sample statistics from a database. The connection string is given through
 * Initialize, which is paired with Uninitialize. The IVD list passed in limits which instruments
 * are counted.
 */
using Quavito.Hematology.CommonTypes;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// simple info query for sample statistics
    /// </summary>
    public interface ISampleStatisticQuerier
    {
        bool Initialize(string dbConnectionString);
        void Uninitialize();

        DailySampleStatisticsDto ExecuteSampleStatistic(SampleStatisticOption statisticOption, List<IVDInfo> activeIvds);
        List<IVDInfo> GetSupportStatisticIvds(List<IAnalyzer> analyzers);
    }
}
