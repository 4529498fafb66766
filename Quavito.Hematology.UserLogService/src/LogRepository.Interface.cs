/*
 * Log kinds, the column flags that choose which fields a query returns, and the storage contract
 * that UserLogger saves to, updates, queries and trims.
 */
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.UserLogService
{
    [CLSCompliant(true)]
    public enum LogType
    {
        None = 0,
        ModifyParam = 1,
        OtherLog = 2,
        FaultLog = 3,
        TimeSeq = 4,
    }
    [Flags]
    public enum LogColumn
    {
        Id = 1,
        RecordTime = 1 << 1,
        Type = 1 << 2,
        Source = 1 << 3,
        OptName = 1 << 4,
        Level = 1 << 5,
        Summary = 1 << 6,
        Detail = 1 << 7,
        ContinueTime=1<<8,
        /// <summary>
        /// Combined masks: Index selects four columns for list views, while Data adds the content
        /// columns but not Level.
        /// </summary>
        Index =Id | RecordTime | Type | Source,
        Data = Id | RecordTime | Type | Source | OptName | Summary | Detail | ContinueTime,
    }
    public interface ILogRepository
    {
        bool Save(ILogInfo log);
        bool Update(ILogInfo log);
        LogContainer Query(int id, LogType type, DateTime start, DateTime ending,LogColumn columns,int level,string source);
        LogContainer Query(int id,LogColumn columns);
        ILogInfo QueryLastRecord(string source);
        IEnumerable<string> QueryAllSource {get;}
        int DeleteRedundantLog(int capcity);
     }
}
