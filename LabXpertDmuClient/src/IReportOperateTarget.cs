/*
 * Exposes the list of report types a target can operate on.
 */
using System.Collections.Generic;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public interface IReportOperateTarget
    {
        List<ReportType> Reports { get; }
    }
}
