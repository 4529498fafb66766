/*
 * Static helpers for the sample display classes: joining auditor names with a localized separator,
 * and reading a per-report-type flag from a shared dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    internal static class SampleDisplayHelper
    {
        public static string GetAllReportAuditers(IEnumerable<string> auditers)
        {
            if (auditers == null) return string.Empty;
            string comma = ResManager.GetString("IDS_COMMA");
            // Nulls, empty strings and repeats are dropped before joining, so A, empty, A, B
            // yields A and B with one separator.
            return string.Join(comma, auditers.Where(a => !string.IsNullOrEmpty(a)).Distinct());
        }
        public static bool IsReportConcernDanger(ReportType reportType)
        { 
            var typeConcernDangers=DictionaryServiceOP.IsReportTypesConcernDanger;
            return typeConcernDangers.ContainsKey(reportType) && typeConcernDangers[reportType];
        }
    }
}
