/*
 * Contract for one log entry as stored and compared by the logging service: each logged property
 * carries a ColumnEnum tag naming its LogColumn flag, and IsSame decides whether a new entry
 * repeats the previous one.
 */
using System;
namespace Quavito.Hematology.UserLogService
{
    [CLSCompliant(true)]
    public interface ILogInfo
    {
        int Id { get; set; }
        [ColumnEnum(LogColumn.Type)]
        LogType Type { get; set; }
        [ColumnEnum(LogColumn.Source)]
        string Source { get; set; }
        [ColumnEnum(LogColumn.OptName)]
        string OptName { get; set; }
        [ColumnEnum(LogColumn.Level)]
        int Level { get; set; }
        [ColumnEnum(LogColumn.RecordTime)]
        DateTime RecordTime { get; set; }
        [ColumnEnum(LogColumn.Summary)]
        string Summary { get; set; }
        [ColumnEnum(LogColumn.Detail)]
        string Detail { get; set; }
        [ColumnEnum(LogColumn.ContinueTime)]
        int ContinueTime { get; set; }
        bool IsSame(ILogInfo log);
    }
}
