namespace Quavito.Hematology.Applications
{
    using System;
    using System.ServiceModel;

    using Quavito.Hematology.CommonTypes;

    /// <summary>
    /// 用户登录服务类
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
        Name = "UserLoginDispatchService",
        Namespace = "http://lab.example/",
        ConcurrencyMode = ConcurrencyMode.Single,
        InstanceContextMode = InstanceContextMode.PerCall)]
    public class UserLoginDispatcher : IUserLoginDispatchService
    {
        #region IUserLoginService 成员
        /// <summary>
        /// 自动登录。
        /// </summary>
        /// <param name="clientid">客户端id。</param>
        /// <param name="username">用户名。</param>
        /// <param name="signature">特征字符串。</param>
        /// <returns>登录结果。</returns>
        /// <remarks>
        /// <list type="table">
        /// <listheader>
        ///     <term>Term</term>
        ///     <description>Description</description>
        /// </listheader>
        /// <item>  
        ///     <term>Created Date</term>
        ///     <description>2009/10/26 </description>
        /// </item>
        /// <item>  
        ///     <term>Revision Date</term>
        ///     <description>2009/10/26 </description>
        /// </item>
        /// </list>
        /// </remarks>
        public UserReturnType AutoLogin(string clientid, string username, string signature)
        {
            // PerCall keeps no state between calls. Every method forwards to the IUserLoginService
            // that ClientServiceProvider holds for clientid. Unknown is passed as the default
            // result, the same value UserDispatcher returns when a client has no service.
            return ClientServiceProvider.Instance.Call<IUserLoginService, UserReturnType>(
                clientid,
                s => s.AutoLogin(username, signature),
                UserReturnType.Unknown);
        }

        /// <summary>
        /// 手工登录。
        /// </summary>
        /// <param name="clientid">客户端id。</param>
        /// <param name="username">用户名。</param>
        /// <param name="password">密码。</param>
        /// <param name="type">登录方式</param>
        /// <returns>登录结果。</returns>
        /// <remarks>
        /// <list type="table">
        /// <listheader>
        ///     <term>Term</term>
        ///     <description>Description</description>
        /// </listheader>
        /// <item>  
        ///     <term>Created Date</term>
        ///     <description>2009/10/26 </description>
        /// </item>
        /// <item>  
        ///     <term>Revision Date</term>
        ///     <description>2009/10/26 </description>
        /// </item>
        /// </list>
        /// </remarks>
        public UserReturnType Login(string clientid, string username, string password, LogOnType type)
        {
            // username, password and type are captured by the lambda and passed unchanged; this
            // class checks none of them.
            return ClientServiceProvider.Instance.Call<IUserLoginService, UserReturnType>(
                clientid,
                s => s.Login(username, password, type),
                UserReturnType.Unknown);
        }

        /// <summary>
        /// 验证用户
        /// </summary>
        /// <param name="clientid">客户端ID</param>
        /// <param name="username">用户名</param>
        /// <param name="password">密码</param>
        /// <returns>返回状态</returns>
        public UserReturnType ValidateUser(string clientid, string username, string password)
        {
            // Same forwarding as Login without a LogOnType; Unknown again is the default passed.
            return ClientServiceProvider.Instance.Call<IUserLoginService, UserReturnType>(
                clientid,
                s => s.ValidateUser(username, password),
                UserReturnType.Unknown);
        }

        /// <summary>
        /// 获取当前登录用户的用户信息
        /// </summary>
        /// <param name="clientid">客户端id</param>
        /// <returns>当前登录用户的用户信息</returns>
        public UserInfo GetsCurrentLoginUserInfo(string clientid)
        {
            // null is the default passed here, so callers must handle a missing user object.
            return ClientServiceProvider.Instance.Call<IUserLoginService, UserInfo>(
                clientid,
                s => s.GetsCurrentLoginUserInfo(),
                null);
        }

        /// <summary>
        /// 注销。
        /// </summary>
        /// <param name="clientid">客户端id。</param>
        /// <returns>注销结果。</returns>
        /// <remarks>
        /// <list type="table">
        /// <listheader>
        ///     <term>Term</term>
        ///     <description>Description</description>
        /// </listheader>
        /// <item>  
        ///     <term>Created Date</term>
        ///     <description>2009/10/26 </description>
        /// </item>
        /// <item>  
        ///     <term>Revision Date</term>
        ///     <description>2009/10/26 </description>
        /// </item>
        /// </list>
        /// </remarks>
        public UserReturnType Logout(string clientid)
        {
            // Unknown, never Succeed, is the default passed for a logout.
            return ClientServiceProvider.Instance.Call<IUserLoginService, UserReturnType>(
                clientid,
                s => s.Logout(),
                UserReturnType.Unknown);
        }

        /// <summary>
        /// 获取用户登录状态。
        /// </summary>
        /// <param name="clientid">客户端id。</param>
        /// <returns>用户登录状态。</returns>
        /// <remarks>
        /// <list type="table">
        /// <listheader>
        ///     <term>Term</term>
        ///     <description>Description</description>
        /// </listheader>
        /// <item>  
        ///     <term>Created Date</term>
        ///     <description>2009/10/26 </description>
        /// </item>
        /// <item>  
        ///     <term>Revision Date</term>
        ///     <description>2009/10/26 </description>
        /// </item>
        /// </list>
        /// </remarks>
        public UserStatus GetUserStatus(string clientid)
        {
            // Status is read as a property, not called as a method. Anonymous is the default
            // passed, rather than any logged-in status.
            return ClientServiceProvider.Instance.Call<IUserLoginService, UserStatus>(
                clientid,
                s => s.Status,                
                UserStatus.LogOff);
        }
        #endregion //IUserService 成员
    }
}
