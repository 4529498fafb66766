/*
 * Event payload sent after each save attempt: the entry, whether storage succeeded, whether
 * listeners should refresh, and the count that the trim call returned.
 */
using System;
namespace Quavito.Hematology.UserLogService
{
    public class LogSavedResultArgs:EventArgs
    {
        private int deleteRedundantLogs;
        public LogSavedResultArgs(ILogInfo log, bool ret, bool needRefresh,int srcDeleteRedundantLogs)
        {
            Data = log;
            Result = ret;
            NeedRefresh = needRefresh;
            deleteRedundantLogs=srcDeleteRedundantLogs;
        }

        public bool NeedRefresh { get; private set; }
        public ILogInfo Data { get; private set; }
        public bool Result { get; private set; }

        public int DeleteRedundantLogs
        {
            get { return deleteRedundantLogs; }
        }
    }
}
