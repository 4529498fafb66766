/*
 * Each user-management call from a client is forwarded, by its client id, to the IUserService that
 * ClientServiceProvider resolves for that client, and that client's call timer is refreshed on the
 * way. Every method has the same shape: look up the service, call it only if the lookup returned
 * one, and in a finally block log a trace entry when the call did not succeed. If no service is
 * found, the method returns a default (Unknown, an empty list, null or false). A new dispatcher
 * instance serves each call, and the class keeps no state between calls.
 */
namespace Quavito.Hematology.Applications
{
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;

    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Logger;

    /// <summary>
    /// 用户服务中间件
    /// </summary>
    /// <remarks>
    /// <list type="table">
    /// <listheader>
    ///     <term>Term</term>
    ///     <description>Description</description>
    /// </listheader>
    /// <item>  
    ///     <term>Created Date</term>
    ///     <description>2009/10/23 </description>
    /// </item>
    /// <item>  
    ///     <term>Revision Date</term>
    ///     <description>2009/10/23 </description>
    /// </item>
    /// </list>
    /// </remarks>
    [ServiceBehavior(
        Name = "UserDispatchService",
        Namespace = "http://lab.example/",
        ConcurrencyMode = ConcurrencyMode.Multiple,
        InstanceContextMode = InstanceContextMode.PerCall)]
    public class UserDispatcher : IUserDispatchService
    {
        #region IUserService 成员

        /// <summary>
        /// 增加用户。
        /// </summary>
        /// <param name="clientid">客户端id。</param>
        /// <param name="userInfo">用户。</param>
        /// <returns>Return type.</returns>
        public UserReturnType Add(string clientid, UserInfo userInfo)
        {
            IUserService service = null;

            // Starts as Unknown, so a missing client service, or an exception from the lookup or
            // the call, leaves a non-Succeed value that the finally block logs.
            UserReturnType result = UserReturnType.Unknown;
            try
            {
                // Resolves the per-client user service and refreshes that client's call timer; a
                // null result means no service is found for this id, and the call is skipped.
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IUserService>(clientid);
                if (service != null)
                {
                    result = service.Add(userInfo);
                }
            }
            finally
            {
                // Runs on normal return and on exception alike. Any result other than Succeed is
                // logged, whether the service returned it or it is the untouched Unknown; an
                // exception still propagates after the log entry is written.
                if (result != UserReturnType.Succeed)
                {
                    GenericLogger<TraceLogger>.RecordInfo("UserDispatcher.Add:fail, clientid is {0}, userName is {1}, UserReturnType is {2}.", clientid, userInfo.UserName, result.ToString());
                }
            }

            return result;
        }
       
        /// <summary>
        ///  返回所有手动录入的用户.
        /// </summary>
        /// <param name="clientid">客户端ID.</param>
        /// <returns>所有手动录入的用户</returns>
        public IEnumerable<UserInfo> QueryAllManualAddUsers(string clientid)
        {
            IUserService service = null;

            bool isSuccess = false;
            // Starts as an empty list, so a client without a service gets an empty collection
            // rather than null.
            List<UserInfo> userInfo = new List<UserInfo>();
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IUserService>(clientid);
                if (service != null)
                {
                    // ToList enumerates the service's sequence inside the try, so an error raised
                    // while enumerating is also covered by the failure log before the result
                    // leaves this method.
                    userInfo = service.QueryAllManualAddUsers().ToList();
                    isSuccess = true;
                }
            }
            finally
            {
                // isSuccess is set only after the service call returns, so it stays false both
                // when no service was found and when the call threw.
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("UserDispatcher.QueryAllManualAddUsers:fail, id is {0} ", clientid);
                }
            }

            return userInfo;
        }

        /// <summary>
        /// 查询用户。
        /// </summary>
        /// <param name="clientid">客户端id。</param>
        /// <param name="userID">用户ID。</param>
        /// <returns>用户。</returns>
        public UserInfo Query(string clientid, string userID)
        {
            IUserService service = null;

            bool isSuccess = false;
            UserInfo userInfo = null;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IUserService>(clientid);
                if (service != null)
                {
                    // A null user from the service still counts as success and is not logged; only
                    // a missing service or an exception leaves isSuccess false.
                    userInfo = service.Query(userID);
                    isSuccess = true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("UserDispatcher.Query:fail, id is {0} ", clientid);
                }
            }

            return userInfo;
        }

        /// <summary>
        /// 更新用户。
        /// </summary>
        /// <param name="clientid">客户端id。</param>
        /// <param name="userInfo">用户。</param>
        /// <returns>Return type.</returns>
        public UserReturnType Update(string clientid, UserInfo userInfo)
        {
            IUserService service = null;

            // Same pattern as Add: Unknown survives only when the service is missing or the lookup
            // or call threw, and either case is logged below along with any non-Succeed result.
            UserReturnType result = UserReturnType.Unknown;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IUserService>(clientid);
                if (service != null)
                {
                    result = service.Update(userInfo);
                }
            }
            finally
            {
                if (result != UserReturnType.Succeed)
                {
                    GenericLogger<TraceLogger>.RecordInfo("UserDispatcher.Update:fail, clientid is {0}, userName is {1}, UserReturnType is {2}.", clientid, userInfo.UserName, result.ToString());
                }
            }

            return result;
        }

        /// <summary>
        /// 删除用户。
        /// </summary>
        /// <param name="clientid">客户端id。</param>
        /// <param name="userInfo">用户。</param>
        /// <returns>Return type.</returns>
        public UserReturnType Delete(string clientid, UserInfo userInfo)
        {
            IUserService service = null;

            // Unknown marks a delete that never reached a service; the finally block logs it
            // together with any non-Succeed result the service returns.
            UserReturnType result = UserReturnType.Unknown;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IUserService>(clientid);
                if (service != null)
                {
                    result = service.Delete(userInfo);
                }
            }
            finally
            {
                if (result != UserReturnType.Succeed)
                {
                    GenericLogger<TraceLogger>.RecordInfo("UserDispatcher.Delete:fail, clientid is {0}, userName is {1}, UserReturnType is {2}.", clientid, userInfo.UserName, result.ToString());
                }
            }

            return result;
        }

        /// <summary>
        /// 验证用户可执行操作。
        /// </summary>
        /// <param name="clientID">客户端ID。</param>
        /// <param name="func">受验证的功能代码。</param>
        /// <returns>是否可执行该操作。</returns>
        public bool Validate(string clientID, AuthCode func)
        {
            IUserService service = null;
            bool validateRes = false;
            bool isSuccess = false;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IUserService>(clientID);
                // Returning here still runs the finally block with isSuccess false, so a missing
                // service is logged, showing service as null and validateRes as false.
                if (service == null)
                {
                    return false;
                }

                // A denied operation (false) is a successful call and is not logged; only a
                // missing service or an exception produces a log entry.
                validateRes = service.Validate(func);
                isSuccess = true;
                return validateRes;
            }
            finally
            {
                if (!isSuccess)
                {
                    // Because validateRes is assigned only when the call returns, this entry
                    // always shows validateRes as false; the service field tells a missing service
                    // (null) apart from a call that threw.
                    GenericLogger<TraceLogger>.RecordInfo("UserServiceDispatcher.Validate:fail, clientID is {0}, func is {1}, service is {2}, validateRes is {3}, isSuccess is {4}.", clientID, func, service, validateRes, isSuccess);
                }
            }
        }

        /// <summary>
        /// 查询游客信息。
        /// </summary>
        /// <param name="clientID">客户端ID。</param>
        /// <returns>游客信息。</returns>
        public UserInfo GetGuest(string clientID)
        {
            IUserService service = null;

            bool isSuccess = false;
            // Stays null when no service is found; a null guest returned by the service is passed
            // through as a success without a log entry.
            UserInfo userInfo = null;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IUserService>(clientID);
                if (service != null)
                {
                    userInfo = service.GetGuest();
                    isSuccess = true;
                }
            }
            finally
            {
                if (!isSuccess)
                {
                    GenericLogger<TraceLogger>.RecordInfo("UserDispatcher.GetGuest:fail, id is {0} ", clientID);
                }
            }

            return userInfo;
        }

        /// <summary>
        /// 更新游客信息。
        /// </summary>
        /// <param name="clientID">客户端ID。</param>
        /// <param name="userInfo">用户信息。</param>
        /// <returns>用户注册结果。</returns>
        public UserReturnType UpdateGuest(string clientID, UserInfo userInfo)
        {
            IUserService service = null;

            // Unknown stays when no service is found, so the finally block logs the attempt; a
            // non-Succeed result from UpdateGuest is logged the same way.
            UserReturnType result = UserReturnType.Unknown;
            try
            {
                service = ClientServiceProvider.Instance.GetServiceAndRefreshCallTimer<IUserService>(clientID);
                if (service != null)
                {
                    result = service.UpdateGuest(userInfo);
                }
            }
            finally
            {
                if (result != UserReturnType.Succeed)
                {
                    GenericLogger<TraceLogger>.RecordInfo("UserDispatcher.UpdateGuest:fail, clientid is {0}, userName is {1}, UserReturnType is {2}.", clientID, userInfo.UserName, result.ToString());
                }
            }

            // The caller receives the raw service result, or Unknown when the client had no
            // service.
            return result;
        }
        #endregion
    }
}
