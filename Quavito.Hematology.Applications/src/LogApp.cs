/*
 * Serves the user-operation log: the constructor resolves the log repository once, and the methods
 * then read entries back by time range or by id, or write a new entry through UserLogger. Queries
 * pass the current user's access level from LogHelper, so what the repository returns depends on
 * the logged-in user's role, and a missing user counts as level 0.
 */
using System.Collections.Generic;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.UserLogService;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Log应用
    /// </summary>
    internal class LogApp : ServiceProviderBase, ILogApp     
    {
        private readonly ILogRepository repository;

        public LogApp(ClientServiceProviderContextBase srcContext)
            : base(srcContext)
        {
            // The factory returns an untyped repository for the entity type, so the cast throws
            // InvalidCastException if the repository registered for UserLogInfo does not implement
            // ILogRepository.
            repository = (ILogRepository)RepositoryFactory.GetRepository(typeof(UserLogInfo));
        }
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="start">查询开始时间</param>
        /// <param name="end">查询结束时间</param>
        /// <returns>查询结果ID:Postion；NULL为没有结果</returns>
        public Dictionary<long, int> QueryIndex(System.DateTime start, System.DateTime end)
        {
            // Only a strictly earlier start is queried; a start equal to or after end skips the
            // repository and returns null, as does a query that yields no rows.
            if (start < end)
            {
                LogContainer logContainer = repository.Query(0, LogType.None, start, end, LogColumn.Id | LogColumn.Type | LogColumn.RecordTime | LogColumn.OptName | LogColumn.Level | LogColumn.Summary | LogColumn.ContinueTime | LogColumn.Detail, LogHelper.GetAccessLevel(Context), string.Empty);
                if (logContainer != null && logContainer.Count > 0)
                {
                    Dictionary<long, int> result = new Dictionary<long, int>();
                    for (int i = 0; i < logContainer.Count; i++)
                    {
                        System.Data.DataRow logData = logContainer[i];
                        // Column 0 becomes the key as long and column 1 the value as int; a
                        // repeated id makes Dictionary.Add throw ArgumentException, and a column
                        // of another type makes the cast throw.
                        result.Add((long)logData[0], (int)logData[1]);
                    }
                    return result;
                }
            }
            return null;
        }
        /// <summary>
        /// 查找结果
        /// </summary>
        /// <param name="id">要查找的ID</param>
        /// <returns>返回的单位帐号</returns>
        public UserLogInfo QueryData(long id)
        {
            // The id is narrowed to int for the repository call, so an id outside the int range
            // does not reach the repository unchanged.
            LogContainer logContainer = repository.Query((int)id, LogColumn.Id | LogColumn.Type | LogColumn.RecordTime | LogColumn.OptName | LogColumn.Level | LogColumn.Summary | LogColumn.ContinueTime | LogColumn.Detail);
            return GetUserLogInfo(logContainer);
        }
        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="logType">日志类型</param>
        /// <param name="summary">概述</param>
        /// <param name="details">细节</param>
        public bool RecordUserLog(LogType logType, string summary, string details)
        {
            // The first argument is an empty string, and the operator text and access level come
            // from the current context; the method returns true unless RecordEvent throws.
            UserLogger.RecordEvent(string.Empty, LogHelper.GetOperatorStr(Context), logType, summary, details, LogHelper.GetAccessLevel(Context));
            return true;
        }

        /// <summary>
        /// Builds an entry from the first row only and ignores any further rows; a null or empty
        /// container yields null. Fields are read by position (0, 1, 3, 4, 5, 6, 8), so each cast
        /// depends on the repository returning its columns in that order and type.
        /// </summary>
        private static UserLogInfo GetUserLogInfo(LogContainer container)
        {
           if (container != null && container.Count > 0)
           {
               System.Data.DataRow data = container[0];
                UserLogInfo ruerLog = new UserLogInfo
                {
                    Id = (long)data[0],
                    LogType = (int)data[1],
                    OptName = (string)data[3],
                    Level = (int)data[4],
                    RecordTime = (System.DateTime)data[5],
                    Summary = (string)data[6],
                    Detail = (string)data[8],
                };

                return ruerLog;
            }
            return null;
        }
    }
}
