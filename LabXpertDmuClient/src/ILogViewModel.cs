/*
 * Log view contract: GetIndex lists ids per log type, GetData fetches one column value by id, and
 * Update takes a time range.
 */
using Quavito.Hematology.LabXpertServices;
using System;
using System.Collections.Generic;

namespace LabXpertDmuClient
{
    public interface ILogViewModel
    {
        List<long> GetIndex(LogType type);
        object GetData(long id, LogColumn column);
        bool Update(DateTime start, DateTime end);
    }
}
