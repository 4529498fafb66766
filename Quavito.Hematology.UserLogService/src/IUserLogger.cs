/*
 * Instance-level logging contract that UserLogger implements: record entries, query index or full
 * rows, and observe save results.
 */
using System;
namespace Quavito.Hematology.UserLogService
{
   public interface IUserLogger
    {
        event EventHandler<LogSavedResultArgs> EvtLogSavedResult;
       void RecordInfo(ILogInfo info);
       LogContainer QueryIndex(DateTime start,DateTime ending, int level, string source);
       LogContainer QueryData(int id);

    }
}
