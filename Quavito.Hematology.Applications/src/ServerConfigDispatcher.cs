/*
 * Exposes the server configuration operations as a WCF service. Each call takes a client ID and is
 * forwarded to that client's IServerConfigService, obtained from ClientServiceProvider.Instance.
 * Two shapes recur. Hand-written methods fetch the service with GetServiceAndRefreshCallTimer,
 * return a fixed fallback when no service is found, and log any unsuccessful path from a finally
 * block. One-line methods hand a lambda and a value of their return type to
 * ClientServiceProvider.Instance.Call. Several methods convert between the DTO types callers use
 * and the types the service takes, through static ToDto and FromDto methods.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ServiceModel;

using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;

#endregion

namespace Quavito.Hematology.Applications
{
    /// <summary>
    /// PerCall gives each incoming request its own instance, and Multiple lets requests run at the
    /// same time. The class declares no fields, so no state passes from one call to the next
    /// through an instance of it.
    /// </summary>
    [ServiceBehavior(Name = "ServerConfigDispatcher", Namespace = "http://labservice.example/",
        ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.PerCall)]
    public class ServerConfigDispatcher:IServerConfigDispatchService
    {
        /// <summary>
        /// 查询直接传输
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public TransmitInfo QueryDirectTransmitState(string clientID)
        {
            // Declared outside the try so the finally block can log it. It is still null in the
            // log when no service was found for clientID or when the lookup itself threw.
            IServerConfigService serverConfigService = null;
            // Raised only once a service is in hand. The finally block logs whenever it is still
            // false, which covers the missing-service return and an exception from the lookup.
            var isSuccess = false;
            try
            {
                // Fetches the IServerConfigService for clientID. Every hand-written method in this
                // class starts with this same lookup, so a change to how services are found
                // touches all of them alike.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    // With no service, an empty TransmitInfo is returned rather than null, so the
                    // caller always receives an object.
                    return new TransmitInfo();
                }
                // The flag is raised before the forwarded call. An exception from
                // QueryDirectTransmitState therefore propagates without this method's log line;
                // only the lookup path is logged.
                isSuccess = true;
                // The service's TransmitInfo is passed back unchanged, with no conversion.
                return serverConfigService.QueryDirectTransmitState();
            }
            finally
            {
                // finally runs on every exit, including early returns and exceptions. The flag
                // keeps the normal path quiet, and an exception still propagates after the log
                // line is written.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.QueryDirectTransmitState:fail, clientID is {0}, service is {1}, isSuccess is {2}.",
                        clientID, serverConfigService, isSuccess);
                }
            }
        }

        /// <summary>
        /// 询问是否支持断开连接重连，true:支持；flase不支持；需对具体LIS协议/通讯方式的配置才可用
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public bool QueryIsSupportReConnectLIS(string clientID)
        {
            // Same layout as QueryDirectTransmitState: the reference is kept outside the try for
            // logging, and the flag marks the one path that is not logged.
            IServerConfigService serverConfigService = null;
            var isSuccess = false;
            try
            {
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    // false is both the service's "not supported" answer and the no-service
                    // result. The return value alone cannot tell them apart; only the log line
                    // marks the missing-service case.
                    return false;
                }
                // Set before the forwarded call, so only a failed lookup reaches the log below.
                isSuccess = true;
                return serverConfigService.QueryIsSupportReConnectLIS();
            }
            finally
            {
                if (!isSuccess)
                {
                    // The logged values are the client ID, the service reference (null when the
                    // lookup failed) and the flag, which is always false inside this branch.
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.QueryIsSupportReConnectLIS:fail, clientID is {0}, service is {1}, isSuccess is {2}.",
                        clientID, serverConfigService, isSuccess);
                }
            }
        }

        /// <summary>
        /// 询问仪器是否保存默认的Crp参数；true:支持；flase不支持
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public bool QueryIsSupportDefaultCrpParam(string clientID)
        {
            IServerConfigService serverConfigService = null;
            var isSuccess = false;
            try
            {
                // Looks up the client's service exactly as the two query methods above do.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    // Same rule as QueryIsSupportReConnectLIS: a missing service answers false and
                    // is logged.
                    return false;
                }
                isSuccess = true;
                // The service's bool is returned as is; true and false keep the meanings given in
                // the summary above.
                return serverConfigService.QueryIsSupportDefaultCrpParam();
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.QueryIsSaveDefaultCrpParam:fail, clientID is {0}, service is {1}, isSuccess is {2}.",
                        clientID, serverConfigService, isSuccess);
                }
            }
        }

        /// <summary>
        /// 获取基础数据配置
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public bool PollDisplayConfig(string clientID)
        {
            // Delegates to ClientServiceProvider.Call with a lambda on the client's
            // IServerConfigService and false as the last argument. Typing the lambda parameter
            // lets the compiler infer both generic type arguments of Call.
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.PollDisplayConfig(), false);
        }

        /// <summary>
        /// 设置直接传输
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="transmitInfo"></param>
        /// <returns></returns>
        public bool SetsDirectTransmitState(string clientID, TransmitInfo transmitInfo)
        {
            IServerConfigService serverConfigService = null;
            // Holds the service's answer so the log can show whether the call ran and was refused
            // (service set, res false) or never ran (service null).
            var res = false;
            // Raised only after the service accepts the update, so every other exit is logged.
            var isSuccess = false;
            try
            {
                // The lookup comes first; transmitInfo is not touched until a service exists.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return false;
                }
                // transmitInfo is handed to the service as given. No validation or null check
                // happens in this method.
                res = serverConfigService.SetsDirectTransmitState(transmitInfo);
                // A false answer returns early with the flag still false, so a refused update is
                // logged just like a missing service.
                if (!res)
                {
                    return false;
                }
                // Reached only when res is true, so the return below always yields true.
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    // The logged values separate the cases. A null service means the lookup
                    // failed. A service with res false means the update was refused or threw
                    // before res was assigned.
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.SetsDirectTransmitState:fail, clientID is {0}, transmitInfo is {1}, service is {2}, res is {3}, isSuccess is {4}.",
                        clientID, transmitInfo, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>   
        /// 查询结果访问时间范围
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public int QueryVisitTimeRange(string clientID)
        {
            // Same query layout: the service reference is kept for the log and the flag is set
            // before the forwarded call.
            IServerConfigService serverConfigService = null;
            var isSuccess = false;
            try
            {
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    // With no service, the method answers the constant 90 instead of a stored
                    // value. This fallback is fixed here, and SetVisitTimeRange does not change
                    // it.
                    return 90;
                }
                isSuccess = true;
                // The service's value is passed through with no range check, so zero or negative
                // values reach the caller unchanged.
                return serverConfigService.QueryVisitTimeRange();
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.QueryVisitTimeRange:fail, clientID is {0}, service is {1}, isSuccess is {2}.",
                        clientID, serverConfigService, isSuccess);
                }
            }
        }

        /// <summary>
        /// 设置结果访问时间范围
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        public bool SetVisitTimeRange(string clientID, int days)
        {
            IServerConfigService serverConfigService = null;
            // Keeps the service's answer for the log, where a false value together with a non-null
            // service marks a refused update.
            var res = false;
            var isSuccess = false;
            try
            {
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return false;
                }
                // days is forwarded unchecked. Any limit on the value, including zero or negative
                // numbers, is left to the service.
                res = serverConfigService.SetVisitTimeRange(days);
                if (!res)
                {
                    // A refused value leaves the flag unset, so it is logged together with the
                    // days that were offered.
                    return false;
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    // Logs the client ID, the days argument, the service, res and the flag, in
                    // that order.
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.SetVisitTimeRange:fail, clientID is {0}, days is {1}, service is {2}, res is {3}, isSuccess is {4}.",
                        clientID, days, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// 自动上传方式
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public AutoCommType QuerySampleAutoCommType(string clientID)
        {
            IServerConfigService serverConfigService = null;
            var isSuccess = false;
            try
            {
                // The lookup is identical to the other query methods; only the fallback differs.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    // The fallback comes from SampleManagementConfig.DefaultCommAfterAudit, so a
                    // missing service yields that configured default rather than an error or a
                    // zero enum value.
                    return SampleManagementConfig.DefaultCommAfterAudit;
                }
                isSuccess = true;
                // The flag is already set, so an exception from this call propagates without the
                // log line.
                return serverConfigService.QuerySampleAutoCommType();
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.QuerySampleAutoCommType:fail, clientID is {0}, service is {1}, isSuccess is {2}.",
                        clientID, serverConfigService, isSuccess);
                }
            }
        }

        /// <summary>
        /// 设置样本自动上传方式
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="SampleAutoCommType"></param>
        /// <returns></returns>
        public bool SetSampleAutoCommType(string clientID, AutoCommType SampleAutoCommType)
        {
            IServerConfigService serverConfigService = null;
            var res = false;
            var isSuccess = false;
            try
            {
                // Fetches the service before the enum value is used, as in every setter here.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return false;
                }
                // The enum value is forwarded unchanged, and the service's bool decides whether
                // the flag is raised.
                res = serverConfigService.SetSampleAutoCommType(SampleAutoCommType);
                if (!res)
                {
                    // Returning res here is the same as returning false, because this branch runs
                    // only when res is false.
                    return res;
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    // The logged values include the requested enum value, so a refused setting can
                    // be read back from the log.
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.SetSampleAutoCommType:fail, clientID is {0}, SampleAutoCommType is {1}, service is {2}, res is {3}, isSuccess is {4}.",
                        clientID, SampleAutoCommType, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// 是否自动上传室内质控
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public bool QueryIsAutoCommQC(string clientID)
        {
            IServerConfigService serverConfigService = null;
            var isSuccess = false;
            try
            {
                // Same lookup as the other query methods.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    // A missing service yields QCComConfig.DefaultAutoCommQC rather than a literal
                    // false, so the no-service answer follows that configured default.
                    return QCComConfig.DefaultAutoCommQC;
                }
                isSuccess = true;
                // The service's answer is returned unchanged once a service exists.
                return serverConfigService.QueryIsAutoCommQC();
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.QueryIsAutoCommQC:fail, clientID is {0}, service is {1}, isSuccess is {2}.",
                        clientID, serverConfigService, isSuccess);
                }
            }
        }

        /// <summary>
        /// 设置自动上传质控
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="isautoCommQC"></param>
        /// <returns></returns>
        public bool SetIsAutoCommQC(string clientID, bool isautoCommQC)
        {
            IServerConfigService serverConfigService = null;
            var res = false;
            var isSuccess = false;
            try
            {
                // Finds the service before forwarding the flag.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return false;
                }
                // The bool is forwarded as is. The returned res tells only whether the service
                // accepted the change, not the new setting.
                res = serverConfigService.SetIsAutoCommQC(isautoCommQC);
                if (!res)
                {
                    // A refusal is logged with isautoCommQC so the requested value is visible.
                    return false;
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.SetIsAutoCommQC:fail, clientID is {0}, isautoCommQC is {1}, service is {2}, res is {3}, isSuccess is {4}.",
                        clientID, isautoCommQC, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// 获取自动审核签名人
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public string QueryAutoAuditor(string clientID)
        {
            // Uses Call with string.Empty as the last argument. That is the same value
            // QueryCurLanguage returns when it finds no service.
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.QueryAutoAuditor(), string.Empty);
        }

        /// <summary>
        /// 获取当前语言
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public string QueryCurLanguage(string clientID)
        {
            IServerConfigService serverConfigService = null;
            var isSuccess = false;
            try
            {
                // Hand-written query with the same layout as QueryDirectTransmitState.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    // Returns string.Empty, so the caller receives a non-null string even when no
                    // service is registered for the client.
                    return string.Empty;
                }
                isSuccess = true;
                // The flag is set before this call, so only the lookup failure is logged.
                return serverConfigService.QueryCurLanguage();
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.QueryCurLanguage:fail, clientID is {0}, service is {1}, isSuccess is {2}.",
                        clientID, serverConfigService, isSuccess);
                }
            }
        }

        /// <summary>
        /// 设置自动审核签名人
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="auditor"></param>
        /// <returns></returns>
        public bool SetAutoAuditor(string clientID, string auditor)
        {
            IServerConfigService serverConfigService = null;
            var res = false;
            var isSuccess = false;
            try
            {
                // Finds the service before forwarding the auditor.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return false;
                }
                // auditor is passed through unchanged, so a null or empty string reaches the
                // service as given.
                res = serverConfigService.SetAutoAuditor(auditor);
                if (!res)
                {
                    // A refused auditor leaves the flag unset and is logged.
                    return false;
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    // Logs the client ID, the auditor argument, the service, res and the flag, in
                    // that order.
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.SetAutoAuditor:fail, clientID is {0}, days is {1}, service is {2}, res is {3}, isSuccess is {4}.",
                        clientID, auditor, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// 获取差值指数配置
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public UserWbcCounterConfigDTO GetWbcCounterConfig(string clientID)
        {
            IServerConfigService serverConfigService = null;
            // Typed as the service's UserWbcCounterConfig, not the DTO, because conversion happens
            // only after the result is known to be non-null. The log shows null when the service
            // returned nothing.
            UserWbcCounterConfig res = null;
            var isSuccess = false;
            try
            {
                // Finds the service before anything is converted.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return null;
                }
                res = serverConfigService.GetWbcCounterConfig();
                // A null configuration from the service returns null without conversion and is
                // logged. ToDto is therefore only given a non-null object.
                if (res == null)
                {
                    return null;
                }
                isSuccess = true;
                // The caller receives the DTO built by UserWbcCounterConfig.ToDto, not the object
                // the service returned.
                return UserWbcCounterConfig.ToDto(res);
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.GetWbcCounterConfig:fail, clientID is {0}, service is {1}, res is {2}, isSuccess is {3}.",
                        clientID, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// 设置差值指数配置
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool UpdateWbcCounterConfig(string clientID, UserWbcCounterConfigDTO config)
        {
            IServerConfigService serverConfigService = null;
            var res = false;
            var isSuccess = false;
            try
            {
                // Finds the service before converting the incoming DTO.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return false;
                }
                // The DTO is converted with UserWbcCounterConfig.FromDto before forwarding, so the
                // service only sees its own type. The conversion runs only after a service has
                // been found.
                res = serverConfigService.UpdateWbcCounterConfig(UserWbcCounterConfig.FromDto(config));
                if (!res)
                {
                    // A refused update is logged; the config itself is not among the logged
                    // values.
                    return false;
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.UpdateWbcCounterConfig:fail, clientID is {0}, service is {1}, res is {2}, isSuccess is {3}.",
                        clientID, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// 获取显示范围配置
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public UserDisplayConfigDTO GetUserDisplayConfig(string clientID)
        {
            IServerConfigService serverConfigService = null;
            UserDisplayConfig res = null;
            var isSuccess = false;
            try
            {
                // Same layout as GetWbcCounterConfig, for the display configuration.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return null;
                }
                // The service method is QueryDisplayCfg. The dispatcher exposes it as
                // GetUserDisplayConfig and converts the result with UserDisplayConfig.ToDto.
                res = serverConfigService.QueryDisplayCfg();
                // A null result is returned as null and logged, so ToDto never receives null here.
                if (res == null)
                {
                    return null;
                }
                isSuccess = true;
                // Conversion happens only after the flag is set, so an exception inside ToDto is
                // not logged by this method.
                return UserDisplayConfig.ToDto(res);
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.GetUserDisplayConfig:fail, clientID is {0}, service is {1}, res is {2}, isSuccess is {3}.",
                        clientID, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// 设置显示范围配置
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool UpdateUserDisplayConfig(string clientID, UserDisplayConfigDTO config)
        {
            IServerConfigService serverConfigService = null;
            var res = false;
            var isSuccess = false;
            try
            {
                // Finds the service first, as all setters do.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return false;
                }
                // SetDisplayCfg is the service counterpart. The DTO goes through
                // UserDisplayConfig.FromDto first, inside the try, so an exception from the
                // conversion is logged with res still false.
                res = serverConfigService.SetDisplayCfg(UserDisplayConfig.FromDto(config));
                if (!res)
                {
                    return false;
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.UpdateUserDisplayConfig:fail, clientID is {0}, service is {1}, res is {2}, isSuccess is {3}.",
                        clientID, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// 获取配置的名字格式
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public NameFormat GetNameFormatConfig(string clientID)
        {
            IServerConfigService serverConfigService = null;
            // Starts at NameFormat.Default, so the logged res shows Default when the lookup fails
            // or the service call throws. The no-service path returns this same value.
            var res = NameFormat.Default;
            var isSuccess = false;
            try
            {
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return NameFormat.Default;
                }

                // Unlike the query methods above, the flag is raised after this call. An exception
                // from GetDisplayNameFormat is therefore logged before it propagates.
                res = serverConfigService.GetDisplayNameFormat();
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    // Logs the client ID, the service, res and the flag.
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.GetUserDisplayConfig:fail, clientID is {0}, service is {1}, res is {2}, isSuccess is {3}.",
                        clientID, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// 设置配置的显示的名字格式
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="nameFormat"></param>
        /// <returns></returns>
        public bool UpdateDisplayNameFormatConfig(string clientID, NameFormat nameFormat)
        {
            IServerConfigService serverConfigService = null;
            var res = false;
            var isSuccess = false;
            try
            {
                // Finds the service before the name format is forwarded.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return false;
                }
                // The service method is UpdateDisplayNameFormat. A false answer leaves the flag
                // unset and is logged.
                res = serverConfigService.UpdateDisplayNameFormat(nameFormat);
                if (!res)
                {
                    return false;
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    // nameFormat is not among the logged values; only the client ID, service, res
                    // and flag are written.
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.UpdateDisplayNameFormatConfig:fail, clientID is {0}, service is {1}, res is {2}, isSuccess is {3}.",
                        clientID, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// 获取样本号格式化规格
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public SampleFormattingSpecification GetSampleFormattingSpecification(string clientID)
        {
            IServerConfigService serverConfigService = null;
            // A default specification is built on every call, before the lookup and even when the
            // service will supply one. The fallback return and the logged res therefore share this
            // object.
            var res = SampleFormattingSpecification.CreateDefault();
            var isSuccess = false;
            try
            {
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    // Returns that default object when no service is found.
                    return res;
                }

                // The flag is set after this call, so an exception here is logged with res still
                // holding the default built above.
                res = serverConfigService.GetSampleFormattingSpecification();
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.GetSampleFormattingSpecification:fail, clientID is {0}, service is {1}, res is {2}, isSuccess is {3}.",
                        clientID, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// 设置样本号格式化规格
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="specification"></param>
        /// <returns></returns>
        public bool UpdateSampleFormattingSpecification(string clientID, SampleFormattingSpecification specification)
        {
            IServerConfigService serverConfigService = null;
            var res = false;
            var isSuccess = false;
            try
            {
                // Finds the service before the specification is forwarded.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return false;
                }
            
                // No DTO conversion is applied; the same SampleFormattingSpecification type is
                // passed to the service as given.
                res = serverConfigService.UpdateSampleFormattingSpecification(specification);
                if (!res)
                {
                    // A refused specification returns false and is logged.
                    return false;
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.UpdateSampleFormattingSpecification:fail, clientID is {0}, service is {1}, res is {2}, isSuccess is {3}.",
                        clientID, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// 获取当前的语言
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public string GetCurrentCultureInfoName(string clientID)
        {
            IServerConfigService serverConfigService = null;
            // Starts empty, so both the no-service return and the logged res after a throwing call
            // show string.Empty.
            var res = string.Empty;
            var isSuccess = false;
            try
            {
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return string.Empty;
                }

                // Sets the flag after the call, so a throwing GetCurrentCultureInfoName is logged
                // before the exception leaves.
                res = serverConfigService.GetCurrentCultureInfoName();
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    // Logs the client ID, the service, res and the flag.
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.UpdateDisplayNameFormatConfig:fail, clientID is {0}, service is {1}, res is {2}, isSuccess is {3}.",
                        clientID, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        ///  查询形态学配置
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public MorphologyConfigDto QueryMorphologyCfg(string clientID)
        {
            IServerConfigService serverConfigService = null;
            var isSuccess = false;

            try
            {
                // Same lookup; a missing service returns null and is logged.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return null;
                }
                // The flag is raised before QueryMorphologyCfg and ToDto run, so exceptions from
                // either are not logged by this method.
                isSuccess = true;
                // The result goes straight to MorphologyConfig.ToDto without a null check here.
                // What happens on a null configuration is decided inside ToDto.
                MorphologyConfig config = serverConfigService.QueryMorphologyCfg();
                return MorphologyConfig.ToDto(config);
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.QueryMorphologyCfg:fail, clientID is {0}, service is {1}, isSuccess is {2}.",
                        clientID, serverConfigService, isSuccess);
                }
            }
        }

        /// <summary>
        /// 设置形态学配置
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="dto"></param>
        /// <returns></returns>
        public bool SetMorphologyCfg(string clientID, MorphologyConfigDto dto)
        {
            IServerConfigService serverConfigService = null;
            var res = false;
            var isSuccess = false;

            try
            {
                // Finds the service before converting the DTO.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return false;
                }
                // The DTO is converted with MorphologyConfig.FromDto only after a service is
                // found. A conversion exception leaves res false and is logged.
                res = serverConfigService.SetMorphologyCfg(MorphologyConfig.FromDto(dto));
                if (!res)
                {
                    // A refused configuration is logged like a missing service.
                    return false;
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.SetMorphologyCfg:fail, clientID is {0}, service is {1}, res is {2}, isSuccess is {3}.",
                        clientID, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// 获取刷新时间
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public TimeSpan GetFreshTime(string clientID)
        {
            IServerConfigService serverConfigService = null;
            var isSuccess = false;
            try
            {
                // Same lookup as the other query methods.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    // With no service, FreshTimeConfig.GetFreshTime() supplies the value. The
                    // fallback is obtained from that helper on each such call rather than fixed in
                    // this method.
                    return FreshTimeConfig.GetFreshTime();
                }
                isSuccess = true;
                // The flag is set first, so only the lookup failure is logged.
                return serverConfigService.GetFreshTime();
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.GetFreshTime:fail, clientID is {0}, service is {1}, isSuccess is {2}.",
                        clientID, serverConfigService, isSuccess);
                }
            }
        }

        /// <summary>
        /// 设置显示数据刷新时间
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        public bool SetFreshTime(string clientID, TimeSpan timeSpan)
        {
            IServerConfigService serverConfigService = null;
            var res = false;
            var isSuccess = false;
            try
            {
                // Finds the service before forwarding the span.
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientID);
                if (serverConfigService == null)
                {
                    return false;
                }
                // timeSpan is forwarded unchanged, including TimeSpan.Zero or negative spans. Any
                // limit is left to the service.
                res = serverConfigService.SetFreshTime(timeSpan);
                if (!res)
                {
                    // A refused span leaves the flag unset and is logged.
                    return false;
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.SetFreshTime:fail, clientID is {0}, service is {1}, res is {2}, isSuccess is {3}.",
                        clientID, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// 获取打印内容实验室名称
        /// </summary>
        public PrintLaboratoryParam GetLaboratoryName(string clientID)
        {
            // Uses explicit type arguments instead of a typed lambda parameter. The last argument
            // is a new PrintLaboratoryParam, evaluated on every call whether or not it is used.
            return ClientServiceProvider.Instance.Call<IServerConfigService, PrintLaboratoryParam>(clientID, (IServerConfigService s) => s.GetLaboratoryName(), new PrintLaboratoryParam());
        }

        /// <summary>
        /// 设置打印内容实验室名称
        /// </summary>
        /// <param name="name"></param>
        public bool SetLaboratoryName(string clientID, PrintLaboratoryParam name)
        {
            // name is captured by the lambda, so the service receives the object passed to this
            // method.
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.SetLaboratoryName(name), false);
        }

        /// <summary>
        /// 获取LIS结果保留的天数
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public int GetDaysToKeepLisOrder(string clientID)
        {
            // Passes 1 as the int value alongside the lambda, not 0 as GetMaxDaysToDisplayWorklist
            // does.
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.GetDaysToKeepLisOrder(), 1);
        }

        /// <summary>
        /// 设置LIS结果保留的天数
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        public bool SetDaysToKeepLisOrder(string clientID, int days)
        {
            // days is captured and forwarded without any check on its value.
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.SetDaysToKeepLisOrder(days), false);
        }

        /// <summary>
        /// 获取仪器搜索查询可以跨日的天数
        /// </summary>
        /// <param name="clientID"></param>
        /// <returns></returns>
        public int GetSearchSampleRange(string clientID)
        {
            // Same shape as GetDaysToKeepLisOrder, again with 1 as the last argument.
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.GetSearchSampleRange(), 1);
        }

        /// <summary>
        /// 设置仪器搜索查询可以跨日的天数
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="days"></param>
        /// <returns></returns>
        public bool SetSearchSampleRange(string clientID, int days)
        {
            // days is forwarded to SetSearchSampleRange unchanged.
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.SetSearchSampleRange(days), false);
        }

        /// <summary>
        /// 从服务端获取所有的下级界面快捷按钮的参数使用情况
        /// </summary>
        /// <returns></returns>
        public List<ShortcutFieldItemCollection> GetsShortcutConfig(string clientID)
        {
            // The cast on null is required: a bare null has no type, so without it the compiler
            // could not infer the list type argument of Call.
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.GetsShortcutConfig(), (List<ShortcutFieldItemCollection>)null);
        }

        /// <summary>
        /// 写入服务端下级界面快捷按钮的参数使用情况
        /// </summary>
        /// <param name="shortcuts"></param>
        public bool SetsShortcutConfig(string clientID, List<ShortcutFieldItemCollection> shortcuts)
        {
            // The list is captured by the lambda and forwarded to SetsShortcutConfig; false is the
            // bool value passed with it.
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.SetsShortcutConfig(shortcuts), false);
        }
        /// <summary>
        /// Forwards a log text for the shortcut setup to the service's RecordShortcutSetupLog, with
        /// false as the bool value.
        /// </summary>
        public bool RecordShortcutSetupLog(string clientid,string logStr)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.RecordShortcutSetupLog(logStr), false);
        }

        #region 列表显示

        /// <summary>
        /// Exposed as GetDsiplayCols while the service method is GetDisplayCols. The cast null
        /// supplies the list type for inference.
        /// </summary>
        public List<SampleListCol> GetDsiplayCols(string clientID)
        {
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.GetDisplayCols(), (List<SampleListCol>)null);
        }

        /// <summary>
        /// This getter passes true, not false, as the bool value with the lambda.
        /// </summary>
        public bool GetDisplayQcMonthType(string clientID)
        {
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.GetDisplayQcMonthType(), true);
        }

        /// <summary>
        /// allow is captured by the lambda and forwarded to UpdateDisplayQcMonthType.
        /// </summary>
        public bool UpdateDisplayQcMonthType(string clientID, bool allow)
        {
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.UpdateDisplayQcMonthType(allow), true);
        }

        /// <summary>
        /// Getter paired with UpdateSampleOrderSet; true is the bool value passed with the lambda.
        /// </summary>
        public bool GetSampleOrderSet(string clientID)
        {
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.GetSampleOrderSet(), true);
        }

        /// <summary>
        /// isUrgencySampleFirst is forwarded unchanged to UpdateSampleOrderSet.
        /// </summary>
        public bool UpdateSampleOrderSet(string clientID, bool isUrgencySampleFirst)
        {
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.UpdateSampleOrderSet(isUrgencySampleFirst), true);
        }

        /// <summary>
        /// Passes true as the bool value, like the other getters in this region.
        /// </summary>
        public bool GetDisplayPartialAudit(string clientID) {
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.GetDisplayPartialAudit(), true);
        }

        /// <summary>
        /// isSupport is forwarded; false is the bool value passed with the lambda.
        /// </summary>
        public bool UpdateDisplayPartialAudit(string clientID, bool isSupport) {
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.UpdateDisplayPartialAudit(isSupport), false);
        }

        /// <summary>
        /// cols is a dictionary keyed by SampleListCol, so each column appears at most once in one
        /// update, paired with one string.
        /// </summary>
        public bool UpdateDisplayCols(string clientID, Dictionary<SampleListCol, string> cols)
        {
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.UpdateDisplayCols(cols), false);
        }
        #endregion

        #region 常规参数配置 单位配置

        /// <summary>
        /// Forwards to the service's GetAllUnitSuits, with a cast null UnitSuitInfo giving the
        /// result type.
        /// </summary>
        public UnitSuitInfo GetParamAllUnitSuits(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetAllUnitSuits(), (UnitSuitInfo)null);
        }

        /// <summary>
        /// Forwards to GetDefaultInUnitSuit; the dispatcher name adds Param, but the call and
        /// result type are the same.
        /// </summary>
        public UnitSuitInfo GetParamDefaultInUnitSuit(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetDefaultInUnitSuit(), (UnitSuitInfo)null);
        }

        /// <summary>
        /// The service method is SetCustomUnits; unitSuitInfo is passed through as given.
        /// </summary>
        public bool SetCustomParamUnits(string clientid, UnitSuitInfo unitSuitInfo)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.SetCustomUnits(unitSuitInfo), false);
        }

        /// <summary>
        /// The cast null TATInfo lets the compiler infer the result type of Call.
        /// </summary>
        public TATInfo GetTATInfo(string clientid) {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetTATInfo(), (TATInfo)null);
        }

        /// <summary>
        /// info is forwarded to SetTATInfo unchanged.
        /// </summary>
        public bool SetTATInfo(string clientid, TATInfo info)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.SetTATInfo(info), false);
        }

        /// <summary>
        /// The last argument here is a new empty dictionary rather than null, created on every
        /// call; analyzeModeType is forwarded to GetCurrentUnits.
        /// </summary>
        public Dictionary<string, string> GetCurrentParamUnits(string clientid, AnalyzeModeGroup analyzeModeType)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetCurrentUnits(analyzeModeType), new Dictionary<string, string>());
        }

        #endregion


        #region 常规参数配置 各模式参数范围、显示项目配置

        /// <summary>
        /// Both dictionary getters in this region use a cast null so the string-to-string
        /// dictionary type can be inferred.
        /// </summary>
        public Dictionary<string, string> GetAllIvdSerialNos(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetAllIvdSerialNos(), (Dictionary<string, string>)null);
        }

        /// <summary>
        /// Forwards to GetQCSupportSerialNos with the same typed null as GetAllIvdSerialNos.
        /// </summary>
        public Dictionary<string, string> GetQCSupportSerialNos(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetQCSupportSerialNos(), (Dictionary<string, string>)null);
        }

        /// <summary>
        /// allSupportReagents is forwarded. Which reagent types come back for true or false is
        /// decided by the service.
        /// </summary>
        public ReagentType[] GetAllReagentTypes(string clientid, bool allSupportReagents)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetAllReagentTypes(allSupportReagents), (ReagentType[])null);
        }

        /// <summary>
        /// Both the flag and the report types are captured and forwarded in the same order to the
        /// service.
        /// </summary>
        public List<ReagentType> GetAllReagentTypesRelateToReportTypes(string clientid, bool isAllSupportReagents, List<ReportType> reportTypes) {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetAllReagentTypesRelateToReportTypes(isAllSupportReagents, reportTypes), (List<ReagentType>)null);
        }
        #endregion


        #region 常规参数配置  校正液, 获取机型对应的相关参数，如果不传入机型，取基础数据相关的参数

        /// <summary>
        /// All five filters are captured and forwarded in the same order to GetDisplayParams. The
        /// region heading says an absent instrument type falls back to base data, which is decided
        /// by the service.
        /// </summary>
        public List<string> GetDisplayParams(string clientid, List<ParamUseType> useTypes, List<CellSeriesType> seriesTypes, ItemType itemType, TestType testType, InstrumentType instrumentType)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetDisplayParams(useTypes, seriesTypes, itemType, testType, instrumentType), (List<string>)null);
        }

        /// <summary>
        /// Takes the same filters as GetDisplayParams except testType and instrumentType.
        /// </summary>
        public List<string> GetDisplayParamsIncludeCrp(string clientid, List<ParamUseType> useTypes, List<CellSeriesType> seriesTypes, ItemType itemType)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetDisplayParamsIncludeCrp(useTypes, seriesTypes, itemType), (List<string>)null);
        }

        /// <summary>
        /// Forwards to GetCrpSerialResearchParams with a typed null list.
        /// </summary>
        public List<string> GetCrpSerialResearchParams(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetCrpSerialResearchParams(), (List<string>)null);
        }

        public List<string> GetSaaSerialResearchParams(string clientid)
        {
            // Both type arguments are given explicitly, so the last argument can be a plain null
            // and the lambda parameter needs no type. The block body returns the service's list.
            return ClientServiceProvider.Instance.Call<IServerConfigService, List<string>>(clientid, (s) =>
            {
                return s.GetSaaSerialResearchParams();
            }, null);
        }

        /// <summary>
        /// Same shape as GetCrpSerialResearchParams, for the report parameters.
        /// </summary>
        public List<string> GetCrpSerialReportParams(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetCrpSerialReportParams(), (List<string>)null);
        }
        #endregion

        #region HbA1c设置

        /// <summary>
        /// testType is forwarded; false is the bool value passed with the lambda.
        /// </summary>
        public bool IsSupportTestType(string clientid, TestType testType)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.IsSupportTestType(testType), false);
        }

        /// <summary>
        /// Forwards to GetHbA1cReportParams with a typed null list.
        /// </summary>
        public List<string> GetHbA1cReportParams(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetHbA1cReportParams(), (List<string>)null);
        }

        /// <summary>
        /// The service already returns the DTO type here, so no ToDto conversion is applied, unlike
        /// SetA1cParamConfig, which converts.
        /// </summary>
        public A1cParamConfigDTO GetA1cParamConfig(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetA1cParamConfig(), (A1cParamConfigDTO)null);
        }

        /// <summary>
        /// Both parameter objects are captured and forwarded. 0d keeps the literal a double,
        /// matching the lambda's result type.
        /// </summary>
        public double CalculateA1cParameter(string clientid, ParamObject srcParamObj, ParamObject targetParamObj)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.CalculateA1cParameter(srcParamObj, targetParamObj), 0d);
        }

        public bool SetA1cParamConfig(string clientid, A1cParamConfigDTO configDto)
        {
            // Written out in full, unlike the one-line getters around it, so a failed conversion
            // or a refused update is logged.
            IServerConfigService serverConfigService = null;
            var res = false;
            var isSuccess = false;
            try
            {
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientid);
                if (serverConfigService == null)
                {
                    return false;
                }

                // A1cParamConfig.FromDto turns the DTO into the service's type. The conversion
                // happens only after a service is found, and inside the try, so a conversion
                // exception is logged.
                res = serverConfigService.SetA1cParamConfig(A1cParamConfig.FromDto(configDto));
                if (!res)
                {
                    // A refused configuration leaves the flag unset and is logged.
                    return false;
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.SetA1cParamConfig:fail, clientID is {0}, service is {1}, res is {2}, isSuccess is {3}.",
                        clientid, serverConfigService, res, isSuccess);
                }
            }
        }

        /// <summary>
        /// Returns the service's DTO directly; a cast null gives the result type.
        /// </summary>
        public A1cParamConfigDTO GetDefaultA1cParamConfig(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetDefaultA1cParamConfig(), (A1cParamConfigDTO)null);
        }

        #endregion

        #region 自定义项目设置

        public UserCustomParamConfigDto GetCustomParamConfig(string clientid)
        {
            // The getter returns the DTO type straight from the service, while
            // SetCustomParamConfig converts with UserCustomParamConfig.FromDto.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetCustomParamConfig(), (UserCustomParamConfigDto)null);
        }

        public bool SetCustomParamConfig(string clientid, UserCustomParamConfigDto configDto)
        {
            IServerConfigService serverConfigService = null;
            var res = false;
            var isSuccess = false;
            try
            {
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientid);
                if (serverConfigService == null)
                {
                    return false;
                }

                // The DTO is converted only after a service exists; a refusal or a conversion
                // exception is logged below.
                res = serverConfigService.SetCustomParamConfig(UserCustomParamConfig.FromDto(configDto));
                if (!res)
                {
                    return false;
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    // Logs the client ID, the service, res and the flag.
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.SetA1cParamConfig:fail, clientID is {0}, service is {1}, res is {2}, isSuccess is {3}.",
                        clientid, serverConfigService, res, isSuccess);
                }
            }
        }

        public bool RecordCustomParamLog(string clientid, string logStr)
        {
            // logStr is forwarded to RecordCustomParamLog with false as the bool value.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.RecordCustomParamLog(logStr), false);
        }

        public bool IsCustomFormulaExpressionValid(string clientid, string formula)
        {
            // formula is forwarded; the validity check itself is done by the service.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.IsCustomFormulaExpressionValid(formula), false);
        }
        
        #endregion

        #region cen 设置

        public CellaVisionOrderSetupConfigDto GetCellaVisionOrderSetup(string clientid)
        {
            // Returns the service's DTO without conversion, with a cast null for the result type.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetCellaVisionOrderSetup(), (CellaVisionOrderSetupConfigDto)null);
        }

        public BarcodePrintParameter GetBarcodePrintParameter(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetBarcodePrintParameter(), (BarcodePrintParameter)null);
        }

        /// <summary>
        /// Unlike GetBarcodePrintParameter, which passes null, this passes
        /// BarcodePrintParameter.Default as the last argument.
        /// </summary>
        public BarcodePrintParameter GetBarcodePrintDefaultParameter(string clientid)
        {
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetBarcodePrintDefaultParameter(), BarcodePrintParameter.Default);
        }


        public int GetCellaVisionDefaultWBCCount(string clientid)
        {
            // Passes 100 as the int value alongside the lambda.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetCellaVisionDefaultWBCCount(), 100);
        }

        public bool SetCellaVisionOrderStup(string clientid, CellaVisionOrderSetupConfigDto configDto)
        {
            IServerConfigService serverConfigService = null;
            var res = false;
            var isSuccess = false;
            try
            {
                serverConfigService = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IServerConfigService>(clientid);
                if (serverConfigService == null)
                {
                    return false;
                }

                // CellaVisionOrderSetupConfig.FromDto converts the DTO after the lookup. The
                // service method keeps the SetCellaVisionOrderStup spelling.
                res = serverConfigService.SetCellaVisionOrderStup(CellaVisionOrderSetupConfig.FromDto(configDto));
                if (!res)
                {
                    return false;
                }
                isSuccess = true;
                return res;
            }
            finally
            {
                if (!isSuccess)
                {
                    // Logs the client ID, the service, res and the flag when the lookup, the
                    // conversion or the update did not succeed.
                    GenericLogger<TraceLogger>.RecordInfo("ServerConfigDispatchService.SetCellaVisionOrderStup:fail, clientID is {0}, service is {1}, res is {2}, isSuccess is {3}.",
                     clientid, serverConfigService, res, isSuccess);
                }
            }
        }
        #endregion

        #region for ResidualSettingPage
        public List<string> GetRefRangeDisplayParam(string clientid)
        {
            // Forwards to GetRefRangeDisplayParam with a typed null list.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetRefRangeDisplayParam(), (List<string>)null);
        }

        public List<string> GetUnitSetDisplayParam(string clientid)
        {
            // Same shape as GetRefRangeDisplayParam, for the unit settings.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetUnitSetDisplayParam(), (List<string>)null);
        }
        #endregion

        #region for CustomParameterPage
        public List<string> GetCustomParamDisplayParams(string clientid)
        {
            // Forwards to GetCustomParamDisplayParams with a typed null list.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetCustomParamDisplayParams(), (List<string>)null);
        }
        #endregion
    


        #region 规则推荐设置

        public RuleOptions GetRuleOptions(string clientid)
        {
            // A cast null RuleOptions gives Call its result type.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetRuleOptions(), (RuleOptions)null);
        }

        public bool SetRuleOptions(string clientid, RuleOptions options)
        {
            // options is forwarded to SetRuleOptions unchanged.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.SetRuleOptions(options), false);
        }
        #endregion

        #region Sample Analyze

        public SampleAnalyzeSpecification GetSampleAnalyzeSpecification(string clientid)
        {
            // Returns the service's specification without conversion.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetSampleAnalyzeSpecification(), (SampleAnalyzeSpecification)null);
        }

        public bool SetSampleAnalyzeSpecification(string clientid, SampleAnalyzeSpecification specification)
        {
            // specification is forwarded as given; false is the bool value passed with it.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.SetSampleAnalyzeSpecification(specification), false);
        }

        #endregion

        #region AutoCommentSetting
        public AutoCommentSpecification GetAutoCommentSpecification(string clientid)
        {
            // Same getter shape, for the auto comment specification.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetAutoCommentSpecification(), (AutoCommentSpecification)null);
        }

        public bool SetAutoCommentSpecification(string clientid, AutoCommentSpecification specification)
        {
            // specification is forwarded to SetAutoCommentSpecification unchanged.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.SetAutoCommentSpecification(specification), false);
        }
        #endregion

        #region ProductReportSetting

        public ReportSpecification GetReportSpecification(string clientID)
        {
            // Returns the service's report specification with a typed null for inference.
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.GetReportSpecification(), (ReportSpecification)null);
        }

        public bool SetReportSpecification(string clientID, ReportSpecification specification)
        {
            // specification is forwarded as given.
            return ClientServiceProvider.Instance.Call(clientID, (IServerConfigService s) => s.SetReportSpecification(specification), false);
        }

        public List<List<SeriesGroupParam>> GetPartialAuditGroupParam(string clientid, List<string> parameters, List<ParamModel> paramModels, string[] reportOrderParams)
        {
            // All three inputs are captured and forwarded. The result is a list of groups, each
            // itself a list of SeriesGroupParam.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetPartialAuditGroupParam(parameters, paramModels, reportOrderParams), (List<List<SeriesGroupParam>>)null);
        }

        #endregion
    

        #region QueryService

        public AnalyzeModeGroup[] GetAnalyzeModeGroup(string clientid, List<string> analyzerIds)
        {
            // analyzerIds is forwarded; the result is an array, with a cast null array as the
            // typed value.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetAnalyzeModeGroup(analyzerIds), (AnalyzeModeGroup[])null);
        }

        public List<InstrumentClassInfo> GetInstrumentGroup(string clientid)
        {
            // Forwards to GetInstrumentGroup with a typed null list.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetInstrumentGroup(), (List<InstrumentClassInfo>)null);
        }

        public List<string> GetA1CDisplayParameters(string clientid)
        {
            // Forwards to GetA1CDisplayParameters with a typed null list.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetA1CDisplayParameters(), (List<string>)null);
        }

        #endregion
        #region QcControl
        public QCOufOfControlCfg GetQCOufOfControlSpecification(string clientid)
        {
            // Returns the service's configuration object without conversion.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetQCOufOfControlSpecification(), (QCOufOfControlCfg)null);
        }

        public bool SetQCOufOfControlSpecification(string clientid, QCOufOfControlCfg cfg)
        {
            // cfg is forwarded to SetQCOufOfControlSpecification unchanged.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.SetQCOufOfControlSpecification(cfg), false);
        }
        #endregion

        #region WorklistSetup 
        public int GetMaxDaysToDisplayWorklist(string clientid)
        {
            // The maximum, minimum and current day counts come from three separate service calls,
            // each passing 0. Nothing in these methods compares the three values.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetMaxDaysToDisplayWorklist(), 0);
        }
        public int GetMinDaysToDisplayWorklist(string clientid)
        {
            // Passes 0 as the int value, like the other two day-count getters.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetMinDaysToDisplayWorklist(), 0);

        }
        public int GetDaysToDisplayWorklist(string clientid)
        {
            // The current day count is read on its own; it is not checked against the minimum or
            // maximum read above.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetDaysToDisplayWorklist(), 0);
        }

        public bool SetDaysToDisplayWorklist(string clientid, int days)
        {
            // days is forwarded without being compared to the minimum or maximum.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.SetDaysToDisplayWorklist(days), false);
        }
        #endregion

        #region InstrumentSetup
        /// <summary>
        /// 获取工作列表支持的仪器类型
        /// </summary>
        /// <param name="clientid"></param>
        /// <returns></returns>
        public List<InstrumentType> GetWorklistSupportInstrumentType(string clientid)
        {
            // Passes a new empty list as the last argument, created on every call, rather than a
            // typed null.
            return ClientServiceProvider.Instance.Call(clientid, (IServerConfigService s) => s.GetWorklistSupportInstrumentType(), new List<InstrumentType>());
        }
        #endregion
    }
}
