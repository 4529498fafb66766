/*
 * Forwards log queries and user log recording from a client to that client's ILogApp, which it
 * looks up by client id through ClientServiceProvider. Each method follows the same pattern. It
 * looks up the service, which also refreshes the client's call timer, and returns null or false
 * when none is found. Otherwise it delegates. A finally block writes a trace entry when the lookup
 * did not succeed.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;


namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// Log应用服务分发器
    /// </summary>
    [ServiceBehavior(Name = "LogAppDispatchService", Namespace = "http://dispatch.example", ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.PerCall)]
    public class LogAppDispatcher : ILogAppDispatchService
    {
        /// <summary>
        /// 查询数据库的索引
        /// </summary>
        /// <param name="clientId">客户端Id</param>
        /// <param name="start">查询日期的开始时间</param>
        /// <param name="end">查询日期的结束时间</param>
        /// <returns>符合条件的数据库索引</returns>
        public Dictionary<long, int> QueryIndex(string clientId, DateTime start, DateTime end)
        {
            // Stays false until a service is found, so the finally block traces both a missing
            // service and an exception thrown by the lookup. An exception from logApp.QueryIndex
            // itself is not traced, because the flag is already true by then.
            bool isSuccess = false;
            try
            {
                ILogApp logApp;

                logApp = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ILogApp>(clientId);
                if (logApp == null)
                {
                    // No service for this client id: the caller gets null, and the finally block
                    // records the failure.
                    return null;
                }

                isSuccess = true;
                return logApp.QueryIndex(start, end);
            }
            finally
            {
                if (!isSuccess)
                {
                    // isSuccess is always false at this point, so the message always shows False.
                    GenericLogger<TraceLogger>.RecordInfo("LogAppDispatchService.QueryIndex:fail, clientid is {0}, isSuccess is {1}.", clientId, isSuccess);
                }
            }
        }

        /// <summary>
        /// 查询用户操作日志
        /// </summary>
        /// <param name="clientId">客户端Id</param>
        /// <param name="id">用户操作日志的Id</param>
        /// <returns>用户操作日志信息</returns>
        public UserLogInfo QueryData(string clientId, long id)
        {
            bool isSuccess = false;
            try
            {
                ILogApp logApp;

                logApp = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ILogApp>(clientId);
                if (logApp == null)
                {
                    return null;
                }

                isSuccess = true;
                // Delegates the lookup of entry id to the client's ILogApp; tracing follows the
                // same rule as QueryIndex.
                return logApp.QueryData(id);
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("LogAppDispatchService.QueryData:fail, clientid is {0}, isSuccess is {1}.", clientId, isSuccess);
                }
            }
        }

        #region ILogAppDispatchService Members

        /// <summary>
        /// Records a free-form entry of type OtherLog and returns false when no service is found
        /// for clientid.
        /// </summary>
        public bool RecordUserOtherLog(string clientid, string summary, string details)
        {
            bool isSuccess = false;
            try
            {
                ILogApp logApp;

                logApp = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<ILogApp>(clientid);
                if (logApp == null)
                {
                    return false;
                }

                isSuccess = true;
                return logApp.RecordUserLog(UserLogService.LogType.OtherLog, summary, details);
            }
            finally
            {
                if (!isSuccess)
                {
                    // The trace text names QueryData, so failures of this method appear under that
                    // name in the trace log.
                    GenericLogger<TraceLogger>.RecordInfo("LogAppDispatchService.QueryData:fail, clientid is {0}, isSuccess is {1}.", clientid, isSuccess);
                }
            }
        }

        #endregion
    }
}
