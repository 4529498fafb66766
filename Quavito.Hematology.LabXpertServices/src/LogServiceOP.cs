/*
 * Wraps the log dispatch service for the client. It queries an index of log entries within a time
 * range, fetches one entry's details by ID, and records a user log entry from a summary and
 * details. The IDs that QueryIndex returns as keys have the Int64 type that QueryData takes. Each
 * call goes through the shared connection of the ClientServiceOP given at construction, with
 * CreateClient as the factory and a null or false default result.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.LabXpertServices
{
    /// <summary>
    /// 客户端的<seealso cref="LogAppDispatchService"/>客户端服务.
    /// </summary>
    public class LogServiceOP
    {
        /// <summary>
        /// 客户端服务.
        /// </summary>
        private ClientServiceOP clientService;

        /// <summary>
        /// 初始化类型<see cref="LogServiceOP"/>的实例.
        /// </summary>
        /// <param name="srcClientService">客户端服务</param>
        /// <exception cref="ArgumentNullException">当srcClientService为空时</exception>
        public LogServiceOP(ClientServiceOP srcClientService)
        {
            // A null connection owner is rejected here, so every method can use clientService
            // directly.
            if (srcClientService == null)
            {
                throw new System.ArgumentNullException("srcClientService");
            }

            this.clientService = srcClientService;
        }

        /// <summary>
        /// 查询日志索引[ID, 日志类型]
        /// </summary>
        /// <param name="start">起始时间</param>
        /// <param name="end">结束时间</param>
        /// <returns>ID和日志类型字典</returns>
        public Dictionary<Int64, int> QueryIndex(DateTime start, DateTime end)
        {
            // As documented, keys are log IDs and values are log types, and a key can be passed to
            // QueryData; null is the default result handed to Call.
            return this.clientService.ConnectionInternal.Call<LogAppDispatchServiceClient, DateTime, DateTime, Dictionary<Int64, int>>(
                CreateClient,
                c => c.QueryIndex,
                start,
                end,
                null);
        }


        /// <summary>
        /// 查询指定ID的日志详情
        /// </summary>
        /// <param name="id">日志ID</param>
        /// <returns>用户操作日志</returns>
        public UserLogInfo QueryData(Int64 id)
        {
            // The ID is sent unchanged, and null is the default result handed to Call, so callers
            // must test the returned entry.
            return this.clientService.ConnectionInternal.Call<LogAppDispatchServiceClient, Int64, UserLogInfo>(
                CreateClient,
                c => c.QueryData,
                id,
                null);
        }

        /// <summary>
        /// RecordUserOtherLog.
        /// </summary>
        /// <param name="summary">记录信息概述.</param>
        /// <param name="details">记录信息详情.</param>
        /// <returns><c>True</c> if success, otherwise, <c>False</c></returns>
        public bool RecordUserOtherLog(string summary, string details)
        {
            // Both strings are forwarded to the server unchanged, and false is the default result,
            // which matches the documented false on failure.
            return this.clientService.ConnectionInternal.Call<LogAppDispatchServiceClient, string, string, bool>(
                CreateClient,
                c => c.RecordUserOtherLog,
                summary,
                details,
                false);
        }

        /// <summary>
        /// 创建客户端
        /// </summary>
        /// <returns>WCF客户端。</returns>
        private static LogAppDispatchServiceClient CreateClient()
        {
            BasicHttpBindingExt binding = new BasicHttpBindingExt();
            // 104857600 bytes is 100 × 1024², that is 100 MiB, four times the 25 MiB limit set by
            // the LIS and print clients.
            binding.MaxReceivedMessageSize = 104857600L;
            var serviceAddress = ServiceModelHelper.CreateEndPoint(ConfigProvider.ReadConfig<ServiceClientConfig>(), "http://{0}:{1}/LabxpertServices/LogAppDispatchService");
            return (LogAppDispatchServiceClient)new LogAppDispatchServiceClient(binding, serviceAddress).AddBehavior(DataContractSerializerServiceOptBehavior.Instance);
        }
    }
}
