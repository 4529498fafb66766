/*
 * Default ILogInfo implementation whose constructor starts every string field as empty rather than
 * null. IsSame counts two entries as repeats when type, source, summary and detail match and both
 * fall on the same calendar date.
 */
using System;
namespace Quavito.Hematology.UserLogService
{
    [CLSCompliant(true)]
    public class LogInfo : ILogInfo
    {
        public LogInfo()
        {
            Source = string.Empty;
            OptName = string.Empty;
            Summary = string.Empty;
            Detail = string.Empty;
        }
        #region IUserLogInfo 成员

        public int Id { get; set; }

        public LogType Type { get; set; }

        public string Source { get; set; }

        public string OptName { get; set; }

        public int Level { get; set; }

        public DateTime RecordTime { get; set; }

        public string Summary { get; set; }

        public string Detail { get; set; }

        public int ContinueTime { get; set; }

        #endregion

        public bool IsSame(ILogInfo log)
        {
            if (log != null
                && Type == log.Type
                && Source == log.Source
                && Summary == log.Summary
                && Detail == log.Detail)
            {
                // Time of day is ignored, e.g. entries at 08:00 and 23:59 on one date count as the
                // same, and OptName, Level and ContinueTime are not compared.
                if(RecordTime.Year==log.RecordTime.Year
                    && RecordTime.Day == log.RecordTime.Day
                    && RecordTime.Month == log.RecordTime.Month)
                {
                       return true;
                }
            }
            return false;
        }

        public bool IsLog(string summary)
        {
            if(string.IsNullOrEmpty(summary))
            {
                return false;
            }
            // An ordinal comparison against this entry's Summary; a null or empty argument returns
            // false.
            return Summary.Equals(summary);
        }
    }
}
