/*
 * Process-wide logging front end reached through one static instance; the static RecordEvent
 * overloads fill in the default source, operator and level, build a LogInfo and pass it to Record.
 * Init must run first: it stores the repository, loads the latest stored entry and, in async mode,
 * starts a task that drains a BlockQueue; otherwise entries are written on the caller's thread.
 * Each write adjusts a timestamp that collides within the same second, saves a new row or updates
 * the previous one, trims storage and raises EvtLogSavedResult.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using System.Diagnostics;

namespace Quavito.Hematology.UserLogService
{
    public class UserLogger :IUserLogger,IDisposable
    {
        #region Member Variables

        /// <summary>
        /// Entry count passed to DeleteRedundantLog after each successful write, unless LogCapcity
        /// changes it.
        /// </summary>
        const int DefaultLogCapcity = 1000000;
        readonly object SyncObj = new object();
        bool isDisposed;
        int logCapcity = DefaultLogCapcity;
        ILogRepository manager;
        BlockQueue<ILogInfo> logQueue;
        Task logTask;
        bool isAsync;
        string defaultOperator = "Operator";
        string defaultSource = "Source";
        /// <summary>
        /// Latest entry written, or loaded at Init; it decides save versus update and is the base
        /// for timestamp adjustment. HandleLogData reads and replaces it, on the worker task in
        /// async mode or on the caller's thread otherwise.
        /// </summary>
        ILogInfo lastRecord;
        CancellationTokenSource tokenSource;
        int defaultLevel;
        /// <summary>
        /// Counts successful writes since the last refresh signal.
        /// </summary>
        int logcount;
        #endregion

        #region Constructor
        /// <summary>
        /// Private, so the static field below holds the instance; it starts marked disposed so that
        /// Init performs setup, and the queue is unbounded because -1 disables trimming.
        /// </summary>
        UserLogger()
        {
            this.isDisposed = true;
            this.logQueue = new BlockQueue<ILogInfo>(-1);
            this.tokenSource = null;
        }
        #endregion

        #region Event

        public event EventHandler<LogSavedResultArgs> EvtLogSavedResult;

        #endregion
        #region Properties
        public static UserLogger Instance { get { return instance; } }
        public static int AccessLevel
        {
            get
            {
                return instance.defaultLevel;
            }
            set
            {
                instance.defaultLevel = value;
            }
        }
        public static string OperatorName
        {
            get
            {
                return instance.defaultOperator;
            }
            set
            {
                instance.defaultOperator = value;
            }
        }
        public static string Source
        {
            get
            {
                return instance.defaultSource;
            }
            set
            {
                instance.defaultSource = value;
            }
        }
        public static IEnumerable<string> AllSource
        {
            get
            {
                // Delegates to the repository, so it needs Init to have supplied one.
                return instance.QuerySource();
            }
        }
        public static int LogCapcity
        {
            get
            {
                return instance.logCapcity;
            }
            set
            {
                // Read on each successful write, so a change takes effect at the next save.
                instance.logCapcity = value;
            }
        }
        public bool IsDisposed
        {
            get
            {
                lock (SyncObj)
                {
                    return isDisposed;
                }
            }
        }
        #endregion

        #region PublicMethods
        public static void RecordEvent(ILogInfo info)
        {
            instance.Record(info);
        }
        /// <summary>
        /// These convenience overloads each substitute the instance's current defaults for the
        /// source, operator name or level they omit, and all funnel into the six-argument overload.
        /// </summary>
        public static void RecordEvent(LogType type,string summary,string detail)
        {
            RecordEvent(instance.defaultSource, instance.defaultOperator, type, summary, detail, instance.defaultLevel);
        }
        public static void RecordEvent(LogType type, string summary, string detail, int level)
        {
            RecordEvent(instance.defaultSource, instance.defaultOperator, type, summary, detail, level);
        }
        public static void RecordEvent(LogType type, string summary, string detail,string optname)
        {
            RecordEvent(instance.defaultSource, optname, type, summary, detail, instance.defaultLevel);
        }
        public static void RecordEvent(string source,LogType type, string summary, string detail)
        {
            RecordEvent(source, instance.defaultOperator, type, summary, detail, instance.defaultLevel);
        }
        public static void RecordEvent(string source,LogType type, string summary, string detail,int level)
        {
            RecordEvent(source, instance.defaultOperator, type, summary, detail, level);
        }
        public static void RecordEvent(string source,string optname, LogType type, string summary, string detail)
        {
            RecordEvent(source, optname, type, summary, detail, instance.defaultLevel);
        }
        public static void RecordEvent(string source, string optname, LogType type, string summary, string detail,int level)
        {
            // ContinueTime starts at 1, and the timestamp is local time with its Kind set to
            // Unspecified.
            ILogInfo log = new LogInfo
            {
                ContinueTime = 1,
                Detail = detail,
                Level = level,
                OptName = optname,
                RecordTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified),
                Source = source,
                Summary = summary,
                Type = type
            };
            RecordEvent(log);
        }
        public static void Init(ILogRepository manager,bool isAsync)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }
            // Repeated Init calls are ignored until Uninit marks the instance disposed again, so
            // the first repository and mode stay in effect.
            lock (instance.SyncObj)
            {
                if (!instance.isDisposed)
                {
                    return;
                }
                instance.isDisposed = false;
                instance.manager = manager;
                instance.isAsync = isAsync;
                // Seeding lastRecord lets the first write after startup be merged with, or
                // timestamp-adjusted against, the latest stored entry.
                instance.lastRecord = manager.QueryLastRecord(string.Empty);
                if (instance.isAsync)
                {
                    instance.tokenSource = new CancellationTokenSource();
                    // The worker runs LogThreadMainEntry until Dispose cancels this token.
                    instance.logTask = new Task(instance.LogThreadMainEntry, instance.tokenSource.Token);
                    instance.logTask.Start();
                }
            }
        }
        public static void Uninit()
        {
            lock (instance.SyncObj)
            {
                // Dispose stops and drains the worker first; setting isDisposed afterwards lets a
                // later Init run again, and the queue object is kept for reuse.
                instance.Dispose();
                instance.isDisposed = true;
            }
        }
        public static LogContainer GetIndexContainer(DateTime start, DateTime end,int level)
        {
            return instance.QueryIndex(start, end, level,null);
        }
        public static LogContainer GetTopIndexContainer(int id, DateTime start, DateTime end, int level)
        {
            // Goes straight to the repository with the caller's id and no source filter, where
            // GetIndexContainer passes -1.
            return instance.manager.Query(id, LogType.None, start, end, LogColumn.Index,level,null);
        }
        public static LogContainer GetDataIndexContainer(DateTime start, DateTime end,int level)
        {
            // Same query shape as GetIndexContainer, but it requests the wider Data column set.
            return instance.manager.Query(-1, LogType.None, start, end, LogColumn.Data,level,null);
        }
        public static LogContainer GetDataContainer(int id)
        {
            return instance.QueryData(id);
        }

        /// <summary>
        /// Returns true only when time falls in the same wall-clock second as lastLogTime and is
        /// not later than it, e.g. with last 10:00:05.300, 10:00:05.200 gives true, 10:00:05.400
        /// gives false and 10:00:06.000 gives false.
        /// </summary>
        public static bool NeedAdjustTime(DateTime time, DateTime lastLogTime)
        {
            //相同秒钟记录
            if (time.Year != lastLogTime.Year
                || time.Month != lastLogTime.Month
                || time.Day != lastLogTime.Day
                || time.Hour != lastLogTime.Hour
                || time.Minute != lastLogTime.Minute
                || time.Second != lastLogTime.Second)
            {
                return false;
            }
            //后来时间戳相等，或者时间比之前时间还早(时间调整),微调时间，重新记录
            int cmp = time.CompareTo(lastLogTime);
            return cmp <= 0;
         }
        #endregion

        #region Private Methods
        private IEnumerable<string> QuerySource()
        {
            return this.manager.QueryAllSource;
        }
        private void Record(ILogInfo log)
        {
            // Copied to a local so that the null check and the cancellation check read the same
            // object, even if Dispose clears the field meanwhile.
            var source = tokenSource;
            if (isAsync && source != null && !source.IsCancellationRequested)
            {
                logQueue.Enqueue(log);
            }
            else
            {
                // Writes synchronously when not in async mode or once shutdown has begun, so
                // entries recorded during or after Uninit are still written on the calling thread.
                HandleLogData(log);
            }
        }
        private void LogThreadMainEntry()
        {
            ILogInfo log = null;
            // Dequeue blocks until an item arrives or Flush opens the event, so cancellation is
            // noticed after the next item or after the Flush issued by Dispose.
            while (!tokenSource.IsCancellationRequested)
            {
                logQueue.Dequeue(out log);
                if (log != null)
                {
                    HandleLogData(log);
                }
            }
            // After cancellation, entries that are still queued are written before the task ends.
            while (logQueue.Count > 0)
            {
                logQueue.Dequeue(out log);
                if (log != null)
                {
                    HandleLogData(log);
                }
            }
        }
        /// <summary>
        /// 处理日志 
        /// </summary>
        private bool HandleLogData(ILogInfo log)
        {
            int deleteRedundantLogs =0;
            var ret = false;
            if (log != null)
            {
                //调整记录时间
                AdjustRecordTime(log);
                // Both exception branches trace the message and report failure; lastRecord is left
                // unchanged when storage throws.
                try
                {
                    //记录日志
                    if (!log.IsSame(lastRecord))
                    {
                        ret = manager.Save(log);
                    }
                    else
                    {
                        ret = manager.Update(log);
                    }
                    // Trimming runs only after a successful write, and its count is forwarded to
                    // listeners.
                    deleteRedundantLogs=ret ? manager.DeleteRedundantLog(logCapcity) : 0;
                    // Replaced even when Save or Update returned false, as long as neither threw.
                    lastRecord = log;
                }
                catch (System.Data.DataException e)
                {
                    Trace.TraceError(e.Message);
                    ret = false;
                }
                catch (Exception e)
                {
                    Trace.TraceError(e.Message);
                    ret = false;
                }
                bool needRefresh = false;
                if (ret)
                {
                    logcount++;
                    // Refresh is flagged on the 11th successful write since the last flag, or
                    // whenever the queue is empty; in sync mode the queue stays empty, so every
                    // successful write is flagged.
                    if (logcount > 10 || logQueue.Count == 0)
                    {
                        needRefresh = true;
                        logcount = 0;
                    }
                }
                // Raised for failures too, with ret and needRefresh both false.
                RaiseLogSavedEvent(log, ret, needRefresh,deleteRedundantLogs);
            }
            return ret;
        }
        private void RaiseLogSavedEvent(ILogInfo log, bool ret, bool needRefresh,int deleteRedundantLogs)
        {
            var handler = EvtLogSavedResult;
            if (handler != null)
            {
                // The sender is null, so handlers take everything from the args; they run on the
                // thread that performed the write, which is the worker task in async mode.
                handler(null, new LogSavedResultArgs(log, ret, needRefresh, deleteRedundantLogs));
            }
        }
        private void AdjustRecordTime(ILogInfo log)
        {
            if (log != null && lastRecord != null)
            {
                var shouldadjust = NeedAdjustTime(log.RecordTime,lastRecord.RecordTime);
                if (shouldadjust)
                {
                    // Moves the entry 10 ms past the previous one so it sorts after it, e.g.
                    // previous 10:00:05.300 and new 10:00:05.250 becomes 10:00:05.310.
                    log.RecordTime = lastRecord.RecordTime.AddMilliseconds(10);
                }
            }
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Order matters: cancel so the loop exits, Flush to release a Dequeue blocked on an
            // empty queue, then Wait for the final drain before disposing the task and token.
            if (logTask != null && tokenSource != null && isAsync)
            {
                tokenSource.Cancel();
                logQueue.Flush();
                logTask.Wait();
            }
            if (logTask != null)
            {
                logTask.Dispose();
                logTask = null;
            }
            if (tokenSource != null)
            {
                tokenSource.Dispose();
                tokenSource = null;
            }
        }
        #endregion

        #region Inner object
        /// <summary>
        /// Created during type initialization; every static member goes through this object.
        /// </summary>
        static UserLogger instance = new UserLogger();
        #endregion

        #region IUserLogger
        public void RecordInfo(ILogInfo info)
        {
             Record(info);
        }

        public LogContainer QueryIndex(DateTime start,DateTime ending, int level, string source)
        {
            // Passes -1 as the id and LogType.None as the type, the same values
            // GetDataIndexContainer uses, with the Index columns and the given source.
            return manager.Query(-1, LogType.None, start, ending, LogColumn.Index, level, source);
        }

        public LogContainer QueryData(int id)
        {
            return manager.Query(id, LogColumn.Data);
        }

        #endregion

    }
}
