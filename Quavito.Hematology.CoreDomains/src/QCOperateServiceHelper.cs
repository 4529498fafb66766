using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// Lookups shared by the QC operations.
    /// </summary>
    internal static class QCOperateServiceHelper
    {
        /// <summary>
        /// One entry per QC channel of each QC capable IVD of the active analyzers.
        /// </summary>
        internal static List<QCDetailInstrumentInfo> GetQCSupportIvdInfo()
        {
            return InstrumentService.Instance.GetQCSupportInstrumentInfo(AnalyzerActivateService.Instance.Analyzers);
        }
    }
}
