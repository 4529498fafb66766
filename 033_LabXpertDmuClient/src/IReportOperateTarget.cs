using Quavito.Hematology.LabXpertServices;
using System.Collections.Generic;

namespace LabXpertDmuClient
{
    public interface IReportOperateTarget
    {
        /// <summary>
        /// Getter only, but callers can still change the returned list's contents.
        /// </summary>
        List<ReportType> Reports { get; }
    }
}
